/*
 * Unit tests of setting validation: a value the validators refuse throws LVValidaterException,
 * leaves the stored value in place and reports no change, while a combo-box setting keeps its key
 * matched to its value.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia;

namespace RaltaLia.Tests
{
    [TestClass]
    public class LVCommonSettingsTest
    {
        private class SomeSettings : LVCommonSettings
        {
            public LVSetting Changed;

            public SomeSettings()
            {
                mSettings.Add(new LVSetting(50, 7, typeof(int), new LVTypeValidater(typeof(int)), new LVDomainValidater(0, 100)));
            }

            protected override void OnSettingsChanged(object sender, EventArgs args)
            {
                Changed = (LVSetting)sender;
            }
        }

        [TestMethod]
        public void RefusedValueIsNotStoredNorReported()
        {
            SomeSettings settings = new SomeSettings();

            settings[7].Value = 60;
            // The overridden OnSettingsChanged records its sender, so an accepted value is
            // reported with the setting itself.
            Assert.AreSame(settings[7], settings.Changed);

            settings.Changed = null;
            // 101 lies outside the 0–100 domain given in the constructor.
            Assert.ThrowsException<LVValidaterException>(() => settings[7].Value = 101);
            Assert.AreEqual(60, settings[7].Value);
            Assert.IsNull(settings.Changed);
        }

        [TestMethod]
        public void ComboBoxKeyFollowsValueAndRefusesOthers()
        {
            LVComboBoxSetting setting = new LVComboBoxSetting(1.8f, 27, null, null, null, typeof(float),
                new LVSettingElement[] { new LVSettingElement(OnOffEnum.Off, 1.8f), new LVSettingElement(OnOffEnum.On, 3.6f) },
                null, null, null);

            setting.Value = 3.6f;
            Assert.AreEqual(OnOffEnum.On, setting.Key);
            Assert.AreEqual(1, (int)setting.Key);
            // 2.0 matches neither element value, 1.8 or 3.6, so it is refused.
            Assert.ThrowsException<LVValidaterException>(() => setting.Value = 2.0f);
        }
    }
}
