/*
 * Writes remote-control settings through the RTM path and reads them back. The settings files are
 * moved to a temp folder, and the admin file points the RTM address at a local box on 127.0.0.4.
 * An RTS acquisition factory connects its RTM to that box, and the application's current module is
 * set to one holding that factory before RemoteControlIO is used. The RTM is disconnected and the
 * box stopped in a finally block.
 */
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio.BeldaVia;

namespace RaltaLia.LVRts.Tests
{
    [TestClass]
    public class RemoteControlTest
    {
        private class RtmModule : LVModule
        {
            /// <summary>
            /// Takes the test's factory, and InitializeAcq does nothing, so no acquisition objects
            /// of its own are built.
            /// </summary>
            public RtmModule(IFactory factory) { mAcqFactory = factory; }
            protected override void InitializeAcq() { }
        }

        /// <summary>
        /// Settings written through the RTM reach the 9620 transmitter (FTDI) and the 9602
        /// synchronizer on the RTM box, and their parameter reads decode to the same settings.
        /// </summary>
        [TestMethod]
        public void WritesReachTheDevicesAndReadsDecodeThem()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LVRtsRemoteControlTest");
            XMLLVRtsSettings.userSettingsPath = Path.Combine(folder, "UserSettings.xml");
            XMLLVRtsSettings.commonSettingsPath = Path.Combine(folder, "CommonSettings.xml");
            XMLLVRtsSettings.adminSettingsPath = Path.Combine(folder, "AdminSettings.xml");
            XMLLVRtsSettings.CreateXMLUserSettings();
            XMLLVRtsSettings.CreateXMLCommonSettings();
            // The admin file names the same RTM address the box listens on and the RTM connects
            // to.
            File.WriteAllText(XMLLVRtsSettings.adminSettingsPath, "<Settings><RtmAddress Value=\"127.0.0.4\" /></Settings>");
            RtmBox.RtmBox box = new RtmBox.RtmBox();
            box.Start(IPAddress.Parse("127.0.0.4"), LV9431_10Controller.RTM_PORT);
            // A free local port, found by binding to port 0, goes to the factory together with
            // RtsOperation.Digital.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            IFactory factory = new RtsAcqFactory(new object[] { RtsOperation.Digital, port });
            IRtmController rtm = (IRtmController)factory.CreateInstance(typeof(IRtmController), null);
            rtm.Connect("127.0.0.4");
            new RadarApp().CurrentModule = new RtmModule(factory);
            try
            {
                RemoteControlSettings settings = new RemoteControlSettings
                {
                    RFPower = RemoteControlSettings.RFPowerMode.On, Mode9620 = RemoteControlSettings.Modes9620.FM, Deviation = 250,
                    FrequencyPRF = RemoteControlSettings.PRF_Frequency.Hz144, AntennaRotationMode = RemoteControlSettings.AntennaRotationModes.Scan_Track, AntennaRotationSpeed = 15
                };
                RemoteControlIO io = new RemoteControlIO(settings);
                // Settings are written one at a time, by property name.
                foreach (string setting in new[] { "RFPower", "Mode9620", "Deviation", "FrequencyPRF", "AntennaRotationMode", "AntennaRotationSpeed" })
                    io.Write(setting);
                // error starts at -1, so the check that follows shows that Read set it to 0.
                int error = -1;
                ArrayList transmitter = io.Read("9620", ref error);
                Assert.AreEqual(0, error);
                Assert.AreEqual(settings.RFPower, transmitter[0]);
                Assert.AreEqual(settings.Mode9620, transmitter[1]);
                // Only items 0, 1 and 5 of the 9620 reply are checked: RF power, mode and the
                // deviation of 250.
                Assert.AreEqual(250, transmitter[5]);
                error = -1;
                ArrayList synchronizer = io.Read("9602", ref error);
                Assert.AreEqual(0, error);
                // ModePRF and DisplayMode are never set, so the reply must return the values the
                // settings object already holds.
                CollectionAssert.AreEqual(new object[] { settings.FrequencyPRF, settings.ModePRF, settings.AntennaRotationMode, settings.DisplayMode, 15 }, synchronizer);
            }
            finally
            {
                rtm.Disconnect();
                box.Stop();
            }
        }
    }
}
