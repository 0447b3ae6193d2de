using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments;
using RaltaLia.Instruments.LVOScope;
using RaltaLia.SyriLio;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.LVOScopeRts;
using Rtt = RaltaLia.SyriLio.BeldaVia.Data.Rtt;

namespace LVOScope.Tests
{
    /// <summary>
    /// LVOScopeRts started by its Main, as the main program starts it, against the acquisition server (own
    /// application domain, on port 9001: the program reads the server its argument names, not its default 9000)
    /// fed by the RTM stand-in.
    /// </summary>
    [TestClass]
    public class LVOScopeTest
    {
        private static RtmBox.RtmBox sBox;
        /// <summary>
        /// One provider instance serves both sides: the server resolves parameters with it and the
        /// first test looks up the request address with it, so both use the same address.
        /// </summary>
        private static LVRtsDprParameterInfoProvider sInfoProvider = new LVRtsDprParameterInfoProvider(new ulong[] { 0x80000000, 0x80000480, 0x80000B00 });
        private static Thread sProgram;
        /// <summary>
        /// Set by the Loaded handler; the first test reads it without waiting.
        /// </summary>
        private static ManualResetEvent sLoaded = new ManualResetEvent(false);

        private static RaltaLia.Instruments.LVOScope.LVOScope App { get { return RaltaLia.Instruments.LVOScope.LVOScope.GetApp(); } }
        private static LVOScopeModuleForm Form { get { return (LVOScopeModuleForm)App.Module.ModuleForm; } }
        private static LVOScopeModuleSettings Settings { get { return (LVOScopeModuleSettings)App.Module.Settings; } }

        /// <summary>Waits up to half a minute for a fixed port that another program on this machine may hold.</summary>
        private static void WaitFree(int port)
        {
            // Thirty tries one second apart, about 30 s in all.
            for (int i = 0; i < 30; i++)
                try
                {
                    TcpListener listener = new TcpListener(IPAddress.Loopback, port);
                    // Binding and releasing at once only shows the port is free at that moment.
                    listener.Start();
                    listener.Stop();
                    return;
                }
                catch (SocketException) { Thread.Sleep(1000); }
            // A busy port makes the run inconclusive instead of failed.
            Assert.Inconclusive("Port " + port + " is held by another program");
        }

        [ClassInitialize]
        public static void StartProgram(TestContext context)
        {
            // Every fixed port is checked before anything binds one.
            WaitFree(9001);
            WaitFree(9035);
            WaitFree(LV9431_10Controller.RTM_PORT);
            sBox = new RtmBox.RtmBox();
            sBox.Start(LV9431_10Controller.RTM_PORT);
            // The new domain loads assemblies from this test's directory, so it can find LVRtsAcq.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            // The factory is built with tracker operation and port 9001, the port in the remoting
            // URL that follows.
            AppDomain.CreateDomain("LVRtsAcq", null, setup).CreateInstanceAndUnwrap("LVRtsAcq", typeof(RtsAcqFactory).FullName,
                false, 0, null, new object[] { new object[] { RtsOperation.Tracker, 9001 } }, null, null);
            IFactory factory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:9001/LVRtsAcq.rem");
            IRtmController rtm = (IRtmController)factory.CreateInstance(typeof(IRtmController), null);
            rtm.Connect("127.0.0.1");
            ((IIo)rtm).SetParameterInfoProvider(sInfoProvider);
            // Port 0 makes the system pick a free port; the listener is stopped so the server can
            // bind that number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            rtm.OpenAcqPort(port);

            sProgram = new Thread(() => LVOScopeRtsModule.Main(new string[] { "tcp://localhost:9001/LVRtsAcq.rem", "0" }));
            sProgram.SetApartmentState(ApartmentState.STA);
            sProgram.Start();
            // Subscribed while the form loads, as the main program does through the instrument's factory.
            for (int i = 0; App == null && i < 3000; i++) Thread.Sleep(10);
            App.Loaded += e => sLoaded.Set();
            // Waits at most 5 s and asserts nothing; the first test checks the event.
            sLoaded.WaitOne(5000);
        }

        [ClassCleanup]
        public static void StopStandIn()
        {
            // The box is null if initialisation stopped at a busy port.
            sBox?.Stop();
        }

        private static T OnWindow<T>(Func<T> job)
        {
            // Invoke blocks until the job has run on the window thread and returns its result as
            // object.
            return (T)Form.Invoke(job);
        }

        /// <summary>True once the condition holds, false if it still fails after 5 s.</summary>
        private static bool Until(Func<bool> condition)
        {
            // Up to 50 × 100 ms, then one last check whose result is returned.
            for (int i = 0; i < 50 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        /// <summary>Number of pixels of that colour in the print image of the graph and info panel.</summary>
        private static int CountPixels(Color color)
        {
            return OnWindow(() =>
            {
                using (Bitmap image = Form.GraphicPanel.PrintOScopeGraphicPanel())
                {
                    // Locking as 32-bit ARGB makes each pixel one int that compares directly with
                    // Color.ToArgb; only exact matches count.
                    BitmapData data = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    int[] pixels = new int[image.Width * image.Height];
                    Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                    image.UnlockBits(data);
                    return pixels.Count(pixel => pixel == color.ToArgb());
                }
            });
        }

        [TestMethod]
        public void ShowsTracesAndTrackerInfoOfTheStandIn()
        {
            Assert.IsTrue(sLoaded.WaitOne(0), "Loaded not raised");
            Assert.IsTrue(Until(() => CountPixels((Color)Settings[LVOScopeModuleSettings.Setting.CurveColor].Value) > 200), "No trace drawn");
            // The stand-in's tracker is locked on a target within the 1.8 km range.
            Assert.AreEqual(LVTrackerInfoData.TrackerStatus.Locked, Settings[LVOScopeModuleSettings.Setting.Status].Value);
            Assert.AreEqual(LVTrackerInfoData.TrackerRange.Range1_8, Settings[LVOScopeModuleSettings.Setting.Range].Value);
            float gate = (float)Settings[LVOScopeModuleSettings.Setting.RangeGateDistance].Value;
            Assert.IsTrue(gate > 0 && gate < 1.8f, "Range gate " + gate);
            Assert.IsTrue(CountPixels(LVOScopeGraphicPanel.STATUS_LOCKED) > 100, "No locked range gate drawn");
            // The 150 ms request reached the RTM.
            uint request = 0;
            Assert.IsTrue(Until(() => sBox.Memory.TryGetValue(sInfoProvider.GetParamAddress((int)Rtt.RtmParameter.OscopeCardRequest), out request) && request == 1u));
        }

        [TestMethod]
        public void CurveColourSettingRecoloursTheTraces()
        {
            // The assignment expression returns the colour, so it fits OnWindow's Func<T>.
            OnWindow(() => Settings[LVOScopeModuleSettings.Setting.CurveColor].Value = Color.Red);
            Assert.IsTrue(Until(() => CountPixels(Color.Red) > 200));
        }

        [TestMethod]
        public void MagnifiedValuesWindowShowsTheRangeGate()
        {
            Form mnv = OnWindow(() =>
            {
                ((MenuItem)Form.Menu.MenuItems[1].MenuItems[1]).PerformClick();
                return Application.OpenForms["LVOScopeInfoCloseUp"];
            });
            Assert.IsTrue(mnv.Visible);
            // The range gate value follows the tracker frames (the first control is its label).
            Assert.IsTrue(Until(() => OnWindow(() => mnv.Controls[0].Text == Math.Round((float)Settings[LVOScopeModuleSettings.Setting.RangeGateDistance].Value, 2).ToString("0.00") + " ")));
        }

        [TestMethod]
        public void ZCloseFromTheHostRaisesClosingAndEndsTheProgram()
        {
            Type closed = null;
            App.Closing += e => closed = e.InstrumentType;
            // The proxy comes from a fresh factory, the same way the host closes an instrument.
            IWindowsFormProxy proxy = (IWindowsFormProxy)new LVOScopeFactory().CreateInstance(typeof(IWindowsFormProxy), null);
            // Returns 0 only to give OnWindow a result type.
            OnWindow(() => { proxy.Close(); return 0; });
            // Main returns once its form closes, so the thread ends within 5 s.
            Assert.IsTrue(sProgram.Join(5000), "Program still running");
            Assert.AreEqual(typeof(RaltaLia.Instruments.LVOScope.LVOScope), closed);
        }
    }
}
