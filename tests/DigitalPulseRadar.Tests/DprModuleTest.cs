using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.Drawing;
using RaltaLia.LVRts;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio.BeldaVia;

namespace RaltaLia.Radar.DigitalPulseRadar.Tests
{
    /// <summary>
    /// The DPR module connected to the RTM stand-in (own address 127.0.0.6): its settings and probes
    /// reach the RTM's registers (DPR map: word 1 + parameter from 0x80000000).
    /// </summary>
    [TestClass]
    public class DprModuleTest
    {
        private class Module : LVDprModule
        {
            /// <summary>
            /// The subclass reaches the protected factory and functionality fields: the factory is
            /// set at construction, and Connect builds and starts the functionality by hand.
            /// </summary>
            public Module(IFactory factory) { mAcqFactory = factory; }
            public void Connect() { mFunctionality = new LVDprFunctionality(mAcqFactory); mFunctionality.Start(); }
            /// <summary>
            /// Left empty so the module opens no acquisition on its own; Connect opens it instead.
            /// </summary>
            protected override void InitializeAcq() { }
        }

        private static RtmBox.RtmBox sBox = new RtmBox.RtmBox();
        private static Module sModule;

        /// <summary>
        /// The DPR map puts parameter n at 0x80000004 + 4n; reading a word that was never written
        /// throws KeyNotFoundException.
        /// </summary>
        private static uint Register(SyriLio.BeldaVia.Data.Dpr.RtmParameter parameter) { return sBox.Memory[0x80000004 + 4 * (uint)parameter]; }

        [ClassInitialize]
        public static void Start(TestContext context)
        {
            string folder = Path.Combine(Path.GetTempPath(), "DprModuleTest");
            Directory.CreateDirectory(folder);
            XMLLVRtsSettings.userSettingsPath = Path.Combine(folder, "UserSettings.xml");
            XMLLVRtsSettings.commonSettingsPath = Path.Combine(folder, "CommonSettings.xml");
            XMLLVRtsSettings.adminSettingsPath = Path.Combine(folder, "AdminSettings.xml");
            XMLLVRtsSettings.CreateXMLUserSettings();
            XMLLVRtsSettings.CreateXMLCommonSettings();
            File.WriteAllText(XMLLVRtsSettings.adminSettingsPath, "<Settings><RtmAddress Value=\"127.0.0.6\" /></Settings>");
            sBox.Start(IPAddress.Parse("127.0.0.6"), LV9431_10Controller.RTM_PORT);
            // Binding to port 0 lets the system choose a free port; the listener is stopped right
            // away so the factory can take that number.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            LVRtsApp app = new LVRtsApp();
            app.CurrentModule = sModule = new Module(new RtsAcqFactory(new object[] { RtsOperation.Digital, port }));
            sModule.Connect();
        }

        [ClassCleanup]
        public static void Stop()
        {
            ((RtsAcqFactory)sModule.AcqFactory).Dispose();
            sBox.Stop();
        }

        /// <summary>
        /// Connected with its cards found, the module writes its settings: PPI gain and noise level
        /// (percent) as float bits, baseline hold, and faults with the training functions as the status mask.
        /// </summary>
        [TestMethod]
        public void SettingsAreWrittenToTheRtm()
        {
            Assert.AreEqual(ConnectionState.SuccessfullyConnected, ((LVDprFunctionality)sModule.Functionality).ConnectionState);
            LVCommonSettings settings = sModule.Settings;
            settings[(int)LVRtsDprModuleSettings.Setting.PpiGain].Value = 2.5f;
            // Percent again: 25 is written as 0.25f, while the gain of 2.5 is written unchanged.
            settings[(int)LVRtsDprModuleSettings.Setting.NoiseLevel].Value = 25f;
            settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value = LVRtsDprModuleSettings.HoldOnOffEnum.Hold;
            // The faults value is changed, then assigned back through Value, which is how the
            // other settings reach their registers.
            LVDprFaults faults = (LVDprFaults)settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value;
            faults.Fault2 = faults.Function1 = true;
            settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value = faults;
            Assert.AreEqual(BitConverter.ToUInt32(BitConverter.GetBytes(2.5f), 0), Register(SyriLio.BeldaVia.Data.Dpr.RtmParameter.PpiGain));
            Assert.AreEqual(BitConverter.ToUInt32(BitConverter.GetBytes(0.25f), 0), Register(SyriLio.BeldaVia.Data.Dpr.RtmParameter.NoiseLevel));
            Assert.AreEqual(2u, Register(SyriLio.BeldaVia.Data.Dpr.RtmParameter.Baseline));
            // 8194 is 0x2002: bits 1 and 13, one bit for each of the two flags set above.
            Assert.AreEqual(8194u, Register(SyriLio.BeldaVia.Data.Dpr.RtmParameter.StatusMask));
        }

        /// <summary>
        /// A probe dropped on a test point of the MTD/PPI diagram sets the scope multiplexer to that
        /// test point (probe 1 in the high half word).
        /// </summary>
        [TestMethod]
        public void ProbeOnATestPointSetsTheScopeMultiplexer()
        {
            LVDprMtdPpiProcDoc document = new LVDprMtdPpiProcDoc();
            LVInteractiveDisplayPanel panel = document.PanelControl;
            // The panel gets its size before AutoFitDrawing, so the fit and ToScreen both work on
            // a known 800 by 600 area.
            panel.Size = new System.Drawing.Size(800, 600);
            document.AutoFitDrawing();
            LVVectorObject testPoint = document.GetObject("TestPoint_6");
            System.Drawing.RectangleF bounds = (System.Drawing.RectangleF)typeof(LVVectorObject).GetProperty("Bounds", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(testPoint);
            // The test point's centre in drawing coordinates is turned into panel pixels by the
            // non-public ToScreen, so the click lands on that object.
            System.Drawing.PointF point = (System.Drawing.PointF)typeof(LVInteractiveDisplayPanel).GetMethod("ToScreen", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { new System.Drawing.PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2) });
            // Probe 1 is picked up first, then a left press and release at that pixel drop it; the
            // protected mouse handlers are called by reflection because no real mouse is involved.
            panel.DragProbe(1);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, (int)point.X, (int)point.Y, 0);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { click });
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { click });
            // Probe 1 takes the high half word, so the test point's value 15 appears as 15 << 16 =
            // 0xF0000 and the low half stays 0.
            Assert.AreEqual(15u << 16, Register(SyriLio.BeldaVia.Data.Dpr.RtmParameter.DprScopeTestPointMux));
            document.Dispose();
        }

        /// <summary>
        /// The faults form gives the fault manager one fault per check box, named group;check box,
        /// and a state the fault manager sets reaches the check box and the module's faults.
        /// </summary>
        [TestMethod]
        public void FaultsFormListsItsFaultsAndTakesTheirStates()
        {
            LVDprFaultsForm form = new LVDprFaultsForm();
            LVFaultManager.Server.Fault[] faults = form.GetFaultList().FaultGroups[0].Faults;
            // Thirteen check boxes sit in one group; index 12 is the thirteenth box, hence
            // mCheckBoxFault13.
            Assert.AreEqual(13, faults.Length);
            Assert.AreEqual("mGroupBox;mCheckBoxFault13", faults[12].Id);
            // Index 10 is check box 11, so an Active state for it must show in the form's list and
            // turn on Fault11 in the module's faults.
            form.SetFaults(new LVFaultManager.Server.FaultStates { States = new[] { new System.Collections.Generic.KeyValuePair<string, LVFaultManager.Server.State>(faults[10].Id, LVFaultManager.Server.State.Active) } });
            Assert.AreEqual(LVFaultManager.Server.State.Active, form.GetFaultList().FaultGroups[0].Faults[10].State);
            Assert.IsTrue(((LVDprFaults)sModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value).Fault11);
            form.Dispose();
        }
    }
}
