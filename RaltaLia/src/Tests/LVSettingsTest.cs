/*
 * Unit tests for the LVSettings collection. Settings with string, int and float values are added
 * under distinct ids and fetched back through the int indexer. The tests check that each lookup
 * returns the matching value and that an id never added yields null. They also check that changing
 * Value through the indexer is visible through a reference taken earlier.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia;

namespace RaltaLia.Tests
{
    [TestClass]
    public class LVSettingsTest
    {
        private enum SettingsTest
        {
            String,
            Int,
            Float,
            NotPresent
        }

        [TestMethod]
        public void TestLVSettings()
        {
            LVSettings testSettings = new LVSettings();

            // No validators are passed here, only the value type.
            testSettings.Add(new LVSetting("LVSettingsTest",
                                            (int)SettingsTest.String,
                                            typeof(string),
                                            null));

            testSettings.Add(new LVSetting(23654,
                                            (int)SettingsTest.Int,
                                            typeof(int),
                                            null));

            testSettings.Add(new LVSetting(-14.657f,
                                            (int)SettingsTest.Float,
                                            typeof(float),
                                            null));

            LVSetting setting = testSettings[(int)SettingsTest.String];

            Assert.IsTrue(setting.Id == (int)SettingsTest.String);
            Assert.IsTrue((string)setting.Value == "LVSettingsTest");

            setting = testSettings[(int)SettingsTest.Int];

            Assert.IsTrue(setting.Id == (int)SettingsTest.Int);
            Assert.IsTrue((int)setting.Value == 23654);

            setting = testSettings[(int)SettingsTest.Float];

            Assert.IsTrue(setting.Id == (int)SettingsTest.Float);
            Assert.IsTrue((float)setting.Value == -14.657f);

            // NotPresent was never added, so the indexer is expected to return null rather than
            // throw.
            setting = testSettings[(int)SettingsTest.NotPresent];

            Assert.IsNull(setting);
        }

        [TestMethod]
        public void TestLVSettingsModifyString()
        {
            LVSettings testSettings = new LVSettings();

            testSettings.Add(new LVSetting("LVSettingsTest",
                                            (int)SettingsTest.String,
                                            typeof(string),
                                            null));

            LVSetting setting = testSettings[(int)SettingsTest.String];

            Assert.IsTrue(setting.Id == (int)SettingsTest.String);
            Assert.IsTrue((string)setting.Value == "LVSettingsTest");

            // Writing through the indexer and then reading the earlier setting variable checks
            // that the collection hands out the same object each time, not a copy.
            testSettings[(int)SettingsTest.String].Value = "LVSettingsTestModified";

            Assert.IsTrue(setting.Id == (int)SettingsTest.String);
            Assert.IsTrue((string)setting.Value == "LVSettingsTestModified");

            setting = testSettings[(int)SettingsTest.String];
            Assert.IsTrue(setting.Id == (int)SettingsTest.String);
            Assert.IsTrue((string)setting.Value == "LVSettingsTestModified");
        }
    }
}
