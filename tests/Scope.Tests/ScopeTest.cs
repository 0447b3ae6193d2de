/*
 * Drives the scope window of an APR module with no instrument attached: a remoting proxy takes the
 * place of the acquisition factory, reports the controller as connected and records every Write
 * call. The tests push synthetic curves into the form as 601-sample arrays. Results are read from
 * the panel's formatted labels, from private panel fields through reflection, and from the
 * recorded writes. The class initializer builds one module, form and settings object that every
 * test except the shutdown test shares, so several tests put back the settings they change. The
 * shutdown test uses its own module, with a second proxy whose read blocks and then fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments;
using RaltaLia.Instruments.Scope;
using RaltaLia.SyriLio.ScopeRts;
using RaltaLia.Windows.Forms;
using Apr = RaltaLia.SyriLio.BeldaVia.Data.Apr;

namespace RaltaLia.Instruments.Scope.Tests
{
    /// <summary>The scope window of the APR module, fed with curves as the acquisition thread feeds it.</summary>
    [TestClass]
    public class ScopeTest
    {
        /// <summary>Acquisition factory whose RTM controller (IIo) is connected and records the writes.</summary>
        private class RecordingFactory : RealProxy, IRemotingTypeInfo
        {
            /// <summary>
            /// Argument arrays of each Write call, in call order; tests read the last entry.
            /// Created is what CreateInstance returns, and stays null unless set.
            /// </summary>
            public List<object[]> Writes = new List<object[]>();
            public object Created;

            public RecordingFactory() : base(typeof(IFactory)) { }

            public string TypeName { get; set; }

            /// <summary>
            /// Returning true lets the transparent proxy be cast to any type, as with the IFactory
            /// casts in Start and in the shutdown test.
            /// </summary>
            public bool CanCastTo(Type fromType, object o) { return true; }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                // GetInstanceOf returns this same proxy and CreateInstance returns Created. Every
                // other call returns a boxed bool that is true only for the IsConnected getter, so
                // other bool-returning calls get false.
                object result = call.MethodName == "GetInstanceOf" ? GetTransparentProxy() : call.MethodName == "CreateInstance" ? Created : (object)(call.MethodName == "get_IsConnected");
                if (call.MethodName == "Write")
                    Writes.Add(call.Args);
                // No out arguments are returned.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>Acquisition provider of LVRts whose read waits until released, then fails as when LVRts has exited.</summary>
        private class VanishingProvider : RealProxy
        {
            /// <summary>
            /// Reading tells the test that GetData has been entered; Release holds the call there
            /// until the test lets it go.
            /// </summary>
            public ManualResetEvent Reading = new ManualResetEvent(false), Release = new ManualResetEvent(false);

            public VanishingProvider() : base(typeof(RaltaLia.Acq.IBasicAcqDataProvider)) { }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                // Calls other than GetData return null at once.
                if (call.MethodName != "GetData")
                    return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                Reading.Set();
                Release.WaitOne();
                // Putting the exception in the ReturnMessage makes the proxy throw it on the
                // calling thread, as a closed remote connection would.
                return new ReturnMessage(new RemotingException("Connection closed"), call);
            }
        }

        private class TestModule : ScopeRtsModule
        {
            /// <summary>
            /// Uses a zero handle and puts the given factory into mAcqFactory, so the module's
            /// calls through that field reach the proxy.
            /// </summary>
            public TestModule(IFactory factory) : base(IntPtr.Zero, ModuleType.Apr, "tcp://localhost:1/none.rem") { mAcqFactory = factory; }
        }

        /// <summary>
        /// Shared by every test except the shutdown test, which builds its own module.
        /// </summary>
        private static RecordingFactory sFactory;
        private static ScopeRtsNewSettings sSettings;
        private static ScopeModuleForm sForm;

        [ClassInitialize]
        public static void Start(TestContext context)
        {
            sFactory = new RecordingFactory();
            TestModule module = new TestModule((IFactory)sFactory.GetTransparentProxy());
            module.Initialize();
            new Scope(module, "tcp://localhost:1/none.rem", "");
            sSettings = (ScopeRtsNewSettings)module.ScopeNewSettings;
            sForm = (ScopeModuleForm)module.ModuleForm;
            sForm.Show();
            // Lets the form be created and its pending messages be handled before any test runs.
            Application.DoEvents();
            // HostReadsTheReportTablesAndResetsTheSettings puts Position1 back to this value after
            // resetting the settings.
            sSettings["Position1"].Value = 0.5f;
            sSettings["Position2"].Value = 0.5f;
        }

        [ClassCleanup]
        public static void Stop()
        {
            sForm.Close();
        }

        private static ScopeGraphicPanel Panel { get { return sForm.ScopeGraphicPanel; } }

        /// <summary>601 samples per channel: f(i) on Ch1, g(i) on Ch2, nothing on Ext.</summary>
        private static void Feed(Func<int, float> ch1, Func<int, float> ch2)
        {
            // The third array stays all zeros and feeds the Ext channel.
            float[] p1 = new float[601], p2 = new float[601];
            for (int i = 0; i < 601; i++) { p1[i] = ch1(i); p2[i] = ch2(i); }
            sForm.UpdateData(p1, p2, new float[601]);
            // Handles the messages queued by the update, so the labels are current when the test
            // reads them.
            Application.DoEvents();
        }

        /// <summary>
        /// The period is 100 samples: i = 25 gives the full amplitude and i = 50 gives zero.
        /// </summary>
        private static float Sine(int i, float amplitude) { return amplitude * (float)Math.Sin(2 * Math.PI * i / 100); }

        /// <summary>
        /// Uses the current culture, so a label written with a decimal comma still parses.
        /// </summary>
        private static float Number(string text) { return float.Parse(text, CultureInfo.CurrentCulture); }

        private static object Field(string name)
        {
            // GetField returns null for an unknown name, so GetValue then throws
            // NullReferenceException if the panel field is renamed.
            return typeof(ScopeGraphicPanel).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Panel);
        }

        [TestMethod]
        public void TriggerSearchFindsTheEdgeOfTheSlopeOrShowsFromTheStart()
        {
            // Ch1 falls through 0 V at sample 200, rises through it again only at sample 400.
            sSettings["TrigLevel"].Value = 0f;
            sSettings["TrigSlope"].Value = ScopeNewSettings.SlopeEnum.Rising;
            Feed(i => Math.Abs(i - 300) / 100f - 1, i => 0);
            // With the Rising slope the test expects no trigger and a horizontal axis that starts
            // at sample 0.
            Assert.IsFalse((bool)Field("isTriggered"));
            Assert.AreEqual(0f, ((LVGraphicLinAxis[])Field("curveHAxis"))[0].Min);

            sSettings["TrigSlope"].Value = ScopeNewSettings.SlopeEnum.Falling;
            // No new Feed happens here; changing the slope alone re-evaluates the curve already
            // held. Sample 200 is exactly 0 V and sample 201 is -0.01 V, the first sample below
            // the level, so the axis starts at 201.
            Assert.IsTrue((bool)Field("isTriggered"));
            Assert.AreEqual(201f, ((LVGraphicLinAxis[])Field("curveHAxis"))[0].Min);
        }

        [TestMethod]
        public void AutoScaleChoosesTheSmallestScaleHoldingEachTrace()
        {
            Feed(i => Sine(i, 1f), i => Sine(i, 0.3f));
            Panel.DoAutoScale();
            // Peaks of 1 V and 0.3 V are expected to give 500 mV and 100 mV.
            Assert.AreEqual(ScopeNewSettings.Scale._500_mV, sSettings.Ch1Scale);
            Assert.AreEqual(ScopeNewSettings.Scale._100_mV, sSettings.Ch2Scale);
        }

        [TestMethod]
        public void VerticalCursorsReadTimeFrequencyAndTheChannelsAtEachCursor()
        {
            sSettings["TimeBase"].Value = ScopeNewSettings.TimeBaseEnum._1_ms;
            sSettings["Cursors"].Value = ScopeNewSettings.CursorsEnum.Vertical;
            Feed(i => Sine(i, 1f), i => Sine(i, 0.5f));
            // With a 1 ms time base, the test expects the cursors to sit 4 ms apart; 250 Hz is 1 /
            // 4 ms.
            Assert.AreEqual(4f, Number(Panel.TextLabelTimeDiff));
            Assert.AreEqual(250f, Number(Panel.TextLabelTimeFreq));
            // The 0.011 tolerance allows for each of the three labels being rounded on its own.
            Assert.AreEqual(Number(Panel.TextLabelCh1C2) - Number(Panel.TextLabelCh1C1), Number(Panel.TextLabelCh1Diff), 0.011);
        }

        [TestMethod]
        public void ChannelReadoutsGiveRmsAverageAndFrequency()
        {
            sSettings["TimeBase"].Value = ScopeNewSettings.TimeBaseEnum._1_ms;
            // Makes the readouts come from the latest feed rather than from a memory.
            sSettings["CurrentData"].Value = ScopeNewSettings.CurrentDataEnum.LastAcquisition;
            Feed(i => Sine(i, 1f), i => 0.25f + Sine(i, 0.5f));
            // The RMS of a 1 V sine is 1/√2 ≈ 0.707. Samples 0 to 599 span six whole periods, so
            // the average is about 0.
            Assert.AreEqual(0.707f, Number(Panel.TextLabelCh1RMS), 0.01);
            Assert.AreEqual(0f, Number(Panel.TextLabelCh1AVG), 0.01);
            Assert.AreEqual(0.25f, Number(Panel.TextLabelCh2AVG), 0.01);
            // 100 samples a period, 30 samples a 1 ms division: 300 Hz.
            Assert.AreEqual(300f, Number(Panel.TextLabelCh1Freq), 1);
        }

        [TestMethod]
        public void AveragingOverTwoTracesShowsTheirMean()
        {
            sSettings["CurrentData"].Value = ScopeNewSettings.CurrentDataEnum.LastAcquisition;
            sSettings["Average"].Value = ScopeNewSettings.Averaging._2Trace;
            Feed(i => 0f, i => 1f);
            Feed(i => 0f, i => 0f);
            // The mean of 1 V and 0 V is 0.5 V.
            Assert.AreEqual(0.5f, Number(Panel.TextLabelCh2AVG), 0.01);
            // Turns averaging off again so that later feeds are not mixed with earlier ones.
            sSettings["Average"].Value = ScopeNewSettings.Averaging.Off;
        }

        [TestMethod]
        public void ReadoutsOfMemory1ComeFromTheStoredTrace()
        {
            sSettings["CurrentData"].Value = ScopeNewSettings.CurrentDataEnum.LastAcquisition;
            Feed(i => Sine(i, 1f), i => Sine(i, 1f));
            // Index 0 stores into Memory1, which later gives back this 1 V trace.
            Panel.StoreMemory(0);
            sSettings["Mem1Enabled"].Value = RaltaLia.EnabledDisabledEnum.Enabled;
            Feed(i => Sine(i, 0.5f), i => Sine(i, 0.5f));
            // The new 0.5 V sine gives 0.5/√2 ≈ 0.354.
            Assert.AreEqual(0.354f, Number(Panel.TextLabelCh1RMS), 0.01);

            sSettings["CurrentData"].Value = ScopeNewSettings.CurrentDataEnum.Memory1;
            // Switching CurrentData alone makes the readout come from the stored 1 V trace.
            Assert.AreEqual(0.707f, Number(Panel.TextLabelCh1RMS), 0.01);
            sSettings["CurrentData"].Value = ScopeNewSettings.CurrentDataEnum.LastAcquisition;
        }

        [TestMethod]
        public void EachMemoryIsShownByItsOwnEnable()
        {
            Feed(i => Sine(i, 1f), i => Sine(i, 1f));
            Panel.StoreMemory(0);
            // Both memories hold the same trace, so only their enables differ.
            Panel.StoreMemory(1);
            sSettings["ViewMemories"].Value = ScopeNewSettings.ViewMemoriesEnum.Both;
            sSettings["Mem1Enabled"].Value = RaltaLia.EnabledDisabledEnum.Disabled;
            sSettings["Mem2Enabled"].Value = RaltaLia.EnabledDisabledEnum.Enabled;
            Feed(i => Sine(i, 0.5f), i => Sine(i, 0.5f));
            // The first curve of each memory is expected to draw only when its own enable is set.
            Assert.IsFalse(((LVGraphicPointCurve[])Field("curveM1Ch"))[0].DoDraw);
            Assert.IsTrue(((LVGraphicPointCurve[])Field("curveM2Ch"))[0].DoDraw);
            sSettings["Mem2Enabled"].Value = RaltaLia.EnabledDisabledEnum.Disabled;
            sSettings["ViewMemories"].Value = ScopeNewSettings.ViewMemoriesEnum.Off;
        }

        [TestMethod]
        public void TimeBaseChangeWritesTheAdcPeriodInSeconds()
        {
            sSettings["TimeBase"].Value = ScopeNewSettings.TimeBaseEnum._200_us;
            // The last recorded write is the one made by the time base change above.
            object[] write = sFactory.Writes[sFactory.Writes.Count - 1];
            Assert.AreEqual(Apr.RtmParameter.Rtm_AdcConversionPeriod, write[0]);
            // The value travels as a uint that carries the bits of a float. GetBytes and ToSingle
            // turn those bits back into 0.0002 s, which is 200 µs.
            Assert.AreEqual(0.0002f, BitConverter.ToSingle(BitConverter.GetBytes((uint)write[1]), 0));
            sSettings["TimeBase"].Value = ScopeNewSettings.TimeBaseEnum._1_ms;
        }

        [TestMethod]
        public void ContinuousRefreshTurnsTheRtmRefreshOnThenOff()
        {
            // Each call toggles the mode, and the test expects the mode to be Stopped when it
            // starts.
            sForm.StartContinousRefresh();
            Assert.AreEqual(ScopeNewSettings.RefreshModeEnum.ContinuousRefresh, sSettings.RefreshMode);
            CollectionAssert.AreEqual(new object[] { Apr.RtmParameter.Rtm_Refresh, 1u }, sFactory.Writes[sFactory.Writes.Count - 1]);

            sForm.StartContinousRefresh();
            Assert.AreEqual(ScopeNewSettings.RefreshModeEnum.Stopped, sSettings.RefreshMode);
            CollectionAssert.AreEqual(new object[] { Apr.RtmParameter.Rtm_Refresh, 0u }, sFactory.Writes[sFactory.Writes.Count - 1]);
        }

        [TestMethod]
        public void AcquisitionStoppedAtCloseEndsQuietlyWhenLVRtsExitsDuringARead()
        {
            object unhandled = null;
            // Records an exception left unhandled on any thread, including the module's
            // acquisition thread.
            UnhandledExceptionEventHandler record = (sender, e) => unhandled = e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += record;
            VanishingProvider provider = new VanishingProvider();
            // CreateInstance on this factory hands out the blocking provider. This module is
            // separate from the shared one and is never initialized.
            TestModule module = new TestModule((IFactory)new RecordingFactory { Created = provider.GetTransparentProxy() }.GetTransparentProxy());
            module.StartThreads();
            // Waits up to 5 s until a thread is inside GetData, and fails if none arrives.
            Assert.IsTrue(provider.Reading.WaitOne(5000));
            module.Dispose();
            // The read is released only after disposal, so GetData throws while the module is
            // shutting down.
            provider.Release.Set();
            // Gives the thread 500 ms to handle the exception before the handler is removed.
            Thread.Sleep(500);
            AppDomain.CurrentDomain.UnhandledException -= record;
            Assert.IsNull(unhandled);
        }

        [TestMethod]
        public void HostReadsTheReportTablesAndResetsTheSettings()
        {
            Feed(i => Sine(i, 1f), i => Sine(i, 1f));
            ScopeFormProxy proxy = new ScopeFormProxy(sForm);
            string instrument = null, name = null;
            ArrayList settings = new ArrayList(), data = new ArrayList();
            proxy.GetTableSetting(ref instrument, ref name, ref settings);
            proxy.GetTableData(ref data);
            Assert.AreEqual("Scope", instrument);
            // The test expects 16 entries in each table. Entry 3 of the data table holds the Ch1
            // RMS value that the label shows.
            Assert.AreEqual(16, settings.Count);
            Assert.AreEqual(16, data.Count);
            Assert.AreEqual(Number(Panel.TextLabelCh1RMS), ((LVRecordData)data[3]).Value);

            sSettings["Ch1Scale"].Value = ScopeNewSettings.Scale._2_V;
            proxy.ResetSettings();
            // ResetSettings takes Ch1Scale from 2 V back to 5 mV.
            Assert.AreEqual(ScopeNewSettings.Scale._5_mV, sSettings.Ch1Scale);
            // Puts Position1 back to the 0.5 that Start set.
            sSettings["Position1"].Value = 0.5f;
        }
    }
}
