using System;
using System.IO;
using System.Net;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio.BeldaVia.Data.Apr;
using static RaltaLia.Radar.AnalogPulseRadar.LVRtsAprModuleSettings;

namespace RaltaLia.Radar.AnalogPulseRadar.Tests
{
    /// <summary>
    /// The APR module connected to the RTM stand-in (own loopback address): its settings land in
    /// their registers, and its cards are checked by their registers.
    /// </summary>
    [TestClass]
    public class AprModuleTest
    {
        /// <summary>
        /// Every type lookup gets the functionality's controller, so the module and the
        /// functionality share one connection; the multi-instance members return null, zero or
        /// nothing.
        /// </summary>
        private class Factory : IFactory
        {
            public LVAprFunctionality Functionality;
            /// <summary>
            /// Builds with the parameterless constructor; args are dropped.
            /// </summary>
            public object CreateInstance(Type type, object[] args) { return Activator.CreateInstance(type); }
            public object GetInstanceOf(Type type) { return Functionality.Controller; }
            public object CreateMultiInstance(Type type, int count, object[] args) { return null; }
            public object GetMultiInstanceOf(Type type, int index) { return null; }
            public int GetNbInstance(Type type) { return 0; }
            public void RemoveInstance(Type type, int index) { }
        }

        private static RtmBox.RtmBox sBox;
        private static RadarApp sApp;

        [ClassInitialize]
        public static void Start(TestContext context)
        {
            string folder = Path.Combine(Path.GetTempPath(), "AprModuleTest");
            Directory.CreateDirectory(folder);
            XMLLVRtsSettings.userSettingsPath = Path.Combine(folder, "UserSettings.xml");
            XMLLVRtsSettings.commonSettingsPath = Path.Combine(folder, "CommonSettings.xml");
            XMLLVRtsSettings.adminSettingsPath = Path.Combine(folder, "AdminSettings.xml");
            XMLLVRtsSettings.CreateXMLUserSettings();
            XMLLVRtsSettings.CreateXMLCommonSettings();
            // The admin file sets only the RTM address, the same loopback address the box is
            // started on below.
            File.WriteAllText(XMLLVRtsSettings.adminSettingsPath, "<Settings><RtmAddress Value=\"127.0.0.5\" /></Settings>");
            sBox = new RtmBox.RtmBox();
            sBox.Start(IPAddress.Parse("127.0.0.5"), LV9431_10Controller.RTM_PORT);
            sApp = new RadarApp();
        }

        [ClassCleanup]
        public static void Stop()
        {
            sBox.Stop();
            sApp.Dispose();
        }

        /// <summary>A new current APR module whose functionality connects through a local factory.</summary>
        private static LVAprFunctionality Connect(out LVAprModule module)
        {
            sApp.CurrentModule = module = new LVAprModule();
            Factory factory = new Factory();
            // The field is not public, so the factory is set by reflection; the functionality is
            // stored into the factory after it is built because GetInstanceOf reads it from there.
            typeof(LVModule).GetField("mAcqFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, factory);
            return factory.Functionality = new LVAprFunctionality(factory);
        }

        private static uint Register(RtmParameter parameter)
        {
            // This is the word layout the box uses for its card registers: parameter 41 reads the
            // word at 0x80000004 + 164 = 0x800000A8. A register never written throws
            // KeyNotFoundException rather than reading 0.
            return sBox.Memory[0x80000004 + 4 * (uint)parameter];
        }

        [TestMethod]
        public void SettingsAreWrittenToTheirRegisters()
        {
            LVAprFunctionality functionality = Connect(out LVAprModule module);
            LVCommonSettings settings = module.Settings;
            // RainLevel is in percent and lands as the float bits of its fraction: 50 becomes
            // 0.5f.
            settings[(int)Setting.RainLevel].Value = 50f;
            Assert.AreEqual(BitConverter.ToUInt32(BitConverter.GetBytes(0.5f), 0), Register(RtmParameter.InterferenceLevel));
            settings[(int)Setting.FlagStc].Value = STC.STC2;
            Assert.AreEqual(2u, Register(RtmParameter.FlStc));
            settings[(int)Setting.VidIntegrator].Value = OnOffEnum.On;
            Assert.AreEqual(2u, Register(RtmParameter.VidIntegrator));
            // The comparator output polarity is held as its enum and written as 1 (normal) or 0.
            settings.Write();
            Assert.AreEqual(1u, Register(RtmParameter.PpiVaIgcL));
            settings[k_SetingID_ModeCOP].Value = COP.Inverted;
            Assert.AreEqual(0u, Register(RtmParameter.PpiVaIgcL));
            functionality.Dispose();
        }

        [TestMethod]
        public void CardsAreCheckedByTheirRegisters()
        {
            LVAprFunctionality functionality = Connect(out _);
            Assert.AreEqual(ConnectionState.SuccessfullyConnected, functionality.ConnectionState);
            CollectionAssert.AreEqual(new object[] { (Cards)9630, (Cards)9631, Cards.CARD_9632 }, functionality.CardsRequiredFound.ToArray());
            functionality.Dispose();
            // The 9635 in place of the 9632: its equivalent is found.
            sBox.Memory[0x80000004 + 4 * (uint)RtmParameter.Card9632] = 2;
            functionality = Connect(out _);
            Assert.IsTrue(functionality.CardsRequiredFound.Contains(Cards.RTM9635));
            functionality.Dispose();
            // Restored to 1 so later connections find the 9632 again.
            sBox.Memory[0x80000004 + 4 * (uint)RtmParameter.Card9632] = 1;
        }
    }
}
