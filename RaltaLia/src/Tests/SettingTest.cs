/*
 * Unit tests that drive a small Setting subclass through its string indexer, which hands back a
 * SettingModifier per property. They check that assigning a modifier's Value writes the property,
 * passes through WriteSetting and raises SettingsChanged. They check that the converters taken
 * from a modifier translate enum names, honour a narrowed list of allowed values, refuse integers
 * outside the Validation range and step with the mouse wheel. They also check that LVLanguage
 * looks keys up per assembly and raises Translate when the language changes. The nested Context
 * gives converter calls the modifier as their PropertyDescriptor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Localization;
using RaltaLia.Settings;

namespace RaltaLia.Tests
{
    /// <summary>
    /// Uses the DualSpectrum table, embedded in this assembly as
    /// RaltaLia.Tests.Resources.Translation.Strings.
    /// </summary>
    [TestClass]
    public class SettingTest
    {
        /// <summary>
        /// Every Translation attribute below names this table, so each key the tests check resolves
        /// against the same resources.
        /// </summary>
        private const string Table = "RaltaLia.Tests.Resources.Translation.Strings";

        /// <summary>
        /// Both has no Translation attribute, and the converter test still expects it to convert to
        /// the text "Both".
        /// </summary>
        public enum Cursor { [Translation(Table, "CursorsOff")] Off, [Translation(Table, "CursorsVertical")] Vertical, Both }

        /// <summary>
        /// Records the last property name given to WriteSetting, so a test can see that a
        /// modifier's Value assignment reaches it.
        /// </summary>
        private class SomeSetting : Setting
        {
            public string Written;

            /// <summary>
            /// The numbers 2 here and 1 on Level come with the category keys; the first test only
            /// checks that Cursors' resulting category string sorts ordinally before Level's.
            /// </summary>
            [Translation(Table, 2, "SettingCategoryDisplay", "CursorName", "CursorDesc")]
            [TypeConverter(typeof(EnumerationConverter))]
            public Cursor Cursors { get; set; }

            /// <summary>
            /// The mouse wheel test expects two notches without the flag to take the default 5 to
            /// 25, and one notch back with the flag to give 24. This matches steps of 10 and 1 and
            /// the upper bound 25 of the Validation range.
            /// </summary>
            [Translation(Table, 1, "SettingCategoryTrace1", "ColorName", "")]
            [TypeConverter(typeof(IntTypeConverter)), Step(10, 1), Validation(typeof(int), 0, 25, "0")]
            [DefaultValue(5)]
            public int Level { get; set; }

            /// <summary>
            /// Records the name before calling the base, so the base's own writing still runs after
            /// it.
            /// </summary>
            public override void WriteSetting(string propertyName)
            {
                Written = propertyName;
                base.WriteSetting(propertyName);
            }
        }

        [TestMethod]
        public void ModifierWritesAndTranslates()
        {
            SomeSetting setting = new SomeSetting();
            SettingModifier changed = null;
            // Subscribed before the assignment so the event that the assignment raises is
            // captured; if no event came, changed stays null and the later PropertyName read
            // throws instead of failing an assert.
            setting["Level"].SettingsChanged += (sender, args) => changed = args.Setting;

            setting["Level"].Value = 12;

            Assert.AreEqual(12, setting.Level);
            Assert.AreEqual("Level", setting.Written);
            Assert.AreEqual("Level", changed.PropertyName);
            // The expected display name is the property name itself, not the CursorName key.
            Assert.AreEqual("Cursors", setting["Cursors"].DisplayName);
            // Maps a displayed category name back to the key it came from.
            Assert.AreEqual("SettingCategoryDisplay", setting.GetCategoryKeyFromDisplayName("Display"));
            Assert.IsTrue(string.CompareOrdinal(setting["Cursors"].Category, setting["Level"].Category) < 0);
        }

        [TestMethod]
        public void EnumerationConverterUsesTranslationAndAllowedValues()
        {
            SomeSetting setting = new SomeSetting();
            SettingModifier cursors = setting["Cursors"];
            TypeConverter converter = cursors.Converter;

            Assert.AreEqual("Vertical", converter.ConvertToString(Cursor.Vertical));
            Assert.AreEqual("Both", converter.ConvertToString(Cursor.Both));
            Assert.AreEqual(Cursor.Off, converter.ConvertFromString("Off"));

            // Narrows the enum to two of its three members. GetStandardValues must be given a
            // Context that holds the modifier, or the converter could not see the narrowed list.
            cursors.AllowedEnumValues = new object[] { Cursor.Off, Cursor.Both };
            Assert.AreEqual(2, converter.GetStandardValues(new Context(cursors)).Count);
        }

        [TestMethod]
        public void NumericConverterRefusesOutOfRangeAndStepsWithin()
        {
            SomeSetting setting = new SomeSetting();
            SettingModifier level = setting["Level"];
            Context context = new Context(level);

            // ConvertFrom returns a boxed int, which AreEqual compares by value with 7.
            Assert.AreEqual(7, level.Converter.ConvertFrom(context, CultureInfo.InvariantCulture, "7"));
            // 26 is one above the Validation maximum of 25.
            Assert.ThrowsException<ArgumentOutOfRangeException>(() => level.Converter.ConvertFrom(context, CultureInfo.InvariantCulture, "26"));

            // A new setting's Level is the int default 0; applying defaults first makes the wheel
            // steps start from the DefaultValue.
            setting.ApplyDefaultValues();
            ((IStepConverter)level.Converter).MouseWheel(2, 0, 0, false, level);
            Assert.AreEqual(25, setting.Level);
            ((IStepConverter)level.Converter).MouseWheel(-1, 0, 0, true, level);
            Assert.AreEqual(24, setting.Level);
        }

        [TestMethod]
        public void MissingKeyGivesNullAndSetLanguageTranslates()
        {
            Assembly asm = typeof(SettingTest).Assembly;
            // The key is looked up in the given assembly's resources. A key that is absent, or an
            // assembly that lacks the table, gives null rather than an exception.
            Assert.AreEqual("Off", LVLanguage.GetText("CursorsOff", asm));
            Assert.IsNull(LVLanguage.GetText("NoSuchKey", asm));
            Assert.IsNull(LVLanguage.GetText("CursorsOff", typeof(LVLanguage).Assembly));

            // The language and the event are static, so both are restored in the finally block to
            // leave later tests unaffected even when an assert fails.
            string previous = LVLanguage.GetLanguage();
            EventArgs raised = null;
            EventHandler handler = (sender, args) => raised = args;
            LVLanguage.Translate += handler;
            try
            {
                LVLanguage.SetLanguage("fr");
                Assert.AreEqual("fr", LVLanguage.GetLanguage());
                // The handler receives EventArgs, so the subclass type of the raised arguments is
                // checked here.
                Assert.IsInstanceOfType(raised, typeof(LVTranslateEventArgs));
            }
            finally
            {
                LVLanguage.Translate -= handler;
                LVLanguage.SetLanguage(previous);
            }
        }

        /// <summary>
        /// A minimal ITypeDescriptorContext whose only data is the PropertyDescriptor; it has no
        /// container, instance or services, and OnComponentChanging always allows the change.
        /// </summary>
        private class Context : ITypeDescriptorContext
        {
            public Context(PropertyDescriptor descriptor) { PropertyDescriptor = descriptor; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => null;
            public object Instance => null;
            public object GetService(Type serviceType) => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }
    }
}
