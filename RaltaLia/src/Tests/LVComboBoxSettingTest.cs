/*
 * Unit tests for LVComboBoxSetting held in an LVSettings collection. Each test builds a setting
 * from an initial value, an id, names, a description, a value type, a list of LVSettingElement
 * choices and one category. It adds the setting, fetches it back by id, and checks the id and
 * value. The first test uses string choices; the second uses float choices and also checks
 * ToFloat.
 */
using System;
using RaltaLia.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia;

namespace RaltaLia.Tests
{
    [TestClass]
    public class LVComboBoxSettingTest
    {
        /// <summary>
        /// Ids for the settings under test; both tests use only String as the id.
        /// </summary>
        private enum SettingsTest
        {
            String,
            Int,
            Float,
            NotPresent
        }
        [TestMethod]
        public void TestLVComboBoxSetting()
        {
            LVSettings testSettings = new LVSettings();

            // The initial value equals the first element's value, so the stored Value is expected
            // to come back as that same string.
            testSettings.Add(new LVComboBoxSetting("LVSettingTestString",
                                                    (int)SettingsTest.String,
                                                    "ComboBoxSettingTest",
                                                    "Test",
                                                    "Test of LVComboBoxSetting class",
                                                    typeof(string),
                                                    new LVSettingElement[] { new LVSettingElement("LVSettingTestString", "LVSettingTestString"),
                                                                        new LVSettingElement("LVSettingTestInt", "LVSettingTestInt"),
                                                                        new LVSettingElement("LVSettingTestFloat", "LVSettingTestFloat")},
                                                            new LVSettingCategory[] { new LVSettingCategory("Test")},
                                                            null,
                                                            null));

            // The indexer yields the base setting type, so this cast is needed to reach combo-box
            // members; it throws InvalidCastException if another setting type sits under that id.
            LVComboBoxSetting setting = (LVComboBoxSetting)testSettings[(int)SettingsTest.String];

            Assert.IsTrue(setting.Id == (int)SettingsTest.String);
            Assert.IsTrue((string)setting.Value == "LVSettingTestString");
        }

        [TestMethod]
        public void TestToFloat()
        {
            LVSettings testSettings = new LVSettings();

            // Here the value is the float 1.8f, matching the first element, and the value type is
            // typeof(float), so ToFloat is expected to return 1.8f.
            testSettings.Add(new LVComboBoxSetting(1.8f,
                                                    (int)SettingsTest.String,
                                                    "ComboBoxSettingTest",
                                                    "Test",
                                                    "Test of LVComboBoxSetting class",
                                                    typeof(float),
                                                    new LVSettingElement[] { new LVSettingElement("_1_8", 1.8f),
                                                                        new LVSettingElement("_3_6", 3.6f),
                                                                        new LVSettingElement("_7_2", 7.2f)},
                                                            new LVSettingCategory[] { new LVSettingCategory("Test") },
                                                            null,
                                                            null));

            LVComboBoxSetting setting = (LVComboBoxSetting)testSettings[(int)SettingsTest.String];

            Assert.IsTrue(setting.Id == (int)SettingsTest.String);
            // Exact == comparison of floats holds because the same literal is stored and compared
            // with no arithmetic in between.
            Assert.IsTrue((float)setting.Value == 1.8f);
            Assert.IsTrue(setting.ToFloat() == 1.8f);
        }
    }
}
