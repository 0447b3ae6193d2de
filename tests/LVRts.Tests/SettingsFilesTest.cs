/*
 * Writes the user and common settings through XMLLVRtsSettings into a fresh temp folder, writes an
 * admin file by hand, then checks that a new LVRtsSettings reads every value back.
 */
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.RadarCommon;

namespace RaltaLia.LVRts.Tests
{
    [TestClass]
    public class SettingsFilesTest
    {
        /// <summary>
        /// Options written to the user and common files are read back by the next start; the RTM
        /// address comes from the admin file under every name the modules use.
        /// </summary>
        [TestMethod]
        public void OptionsSurviveARestart()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LVRtsSettingsTest");
            // Deleting the folder first means the language check sees a newly created default file
            // rather than one left by an earlier run.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            // The user file sits in a subfolder that is gone after the delete, so creating the
            // file must also create that folder.
            XMLLVRtsSettings.userSettingsPath = Path.Combine(folder, "user", "UserSettings.xml");
            XMLLVRtsSettings.commonSettingsPath = Path.Combine(folder, "CommonSettings.xml");
            XMLLVRtsSettings.adminSettingsPath = Path.Combine(folder, "AdminSettings.xml");

            XMLLVRtsSettings.CreateXMLUserSettings();
            Assert.AreEqual("en", XMLLVRtsSettings.GetLanguage());
            XMLLVRtsSettings.SetLanguage("fr");
            XMLLVRtsSettings.CreateXMLCommonSettings();
            XMLLVRtsSettings.SetFaultManagerAddress("127.0.0.9");
            XMLLVRtsSettings.SetFaultManagerPortNumber(8123);
            XMLLVRtsSettings.SetEnableFaultManager(true);
            File.WriteAllText(XMLLVRtsSettings.adminSettingsPath, "<Settings><RtmAddress Value=\"127.0.0.2\" /></Settings>");

            LVRtsSettings settings = new LVRtsSettings();
            Assert.AreEqual("fr", settings[LVRtsSettings.Setting.Language].Value);
            Assert.AreEqual("127.0.0.9", settings[LVRtsSettings.Setting.FaultManagerAddress].Value);
            Assert.AreEqual(8123, settings[LVRtsSettings.Setting.PortNumber].Value);
            Assert.AreEqual(true, settings[LVRtsSettings.Setting.EnableFaultManager].Value);
            // The RTM address from the admin file appears under both setting names; these two are
            // compared through ToString rather than through Value.
            Assert.AreEqual("127.0.0.2", settings[LVRtsSettings.Setting.mIpDefault].ToString());
            Assert.AreEqual("127.0.0.2", settings[LVRtsSettings.Setting.RT9431_IpAdress].ToString());
        }
    }
}
