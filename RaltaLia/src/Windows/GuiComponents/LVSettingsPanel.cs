/*
 * Shows settings in a docked property grid by wrapping each setting in a custom PropertyDescriptor
 * inside a PropertyBag. Derived panels override InitializePropertyGrid to build the bag, usually
 * through ActivateSection. OnTranslate rebuilds the bag and hands it to the grid on the grid's
 * thread, so every text is read again in the current UI culture. Descriptors fetch their texts
 * through the panel's GetText and choose a TypeConverter from the setting: an explicit type name,
 * a list of combo elements, or a translated enum. Values are read from and written to the
 * LVSetting directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>
    /// Docked panel showing LVSettings in a property grid. Derived panels fill a PropertyBag in
    /// InitializePropertyGrid with ActivateSection; each translation rebuilds it in the current
    /// language (names, categories, descriptions and choices are keys of the panel's table).
    /// </summary>
    public class LVSettingsPanel : DockContent
    {
        protected PropertyGrid propertyGrid = new PropertyGrid();

        public LVSettingsPanel()
        {
            propertyGrid.Dock = DockStyle.Fill;
            Controls.Add(propertyGrid);
        }

        /// <summary>The bag of settings to show; null while the application is not ready.</summary>
        protected virtual PropertyBag InitializePropertyGrid()
        {
            // The base panel shows nothing until a derived panel returns a bag.
            return null;
        }

        /// <summary>Puts into the bag every setting of that category.</summary>
        protected void ActivateSection(LVCommonSettings settings, PropertyBag bag, LVSettingCategory category)
        {
            // A setting is added when the category appears anywhere in its Categories array.
            foreach (LVSetting setting in settings)
                if (Array.IndexOf(setting.Categories, category) >= 0) bag.Properties.Add(new LVSettingDescriptor(setting, this));
        }

        /// <summary>Makes the shown setting of that name and category read-only or editable.</summary>
        public void SetSettingReadOnly(bool readOnly, string name, string category)
        {
            // Acts only on the bag shown now; OnTranslate builds new descriptors whose ReadOnly
            // starts false, so this call must be repeated after each translation.
            if (!(propertyGrid.SelectedObject is PropertyBag bag)) return;
            foreach (PropertyDescriptor descriptor in bag.Properties)
                if (descriptor is LVSettingDescriptor lvDescriptor && lvDescriptor.Setting.Name == name && lvDescriptor.Setting.Category == category) lvDescriptor.ReadOnly = readOnly;
        }

        public void RefreshGrid()
        {
            LVThreadSafe.Refresh(propertyGrid);
        }

        public override void OnTranslate(object sender, EventArgs e)
        {
            base.OnTranslate(sender, e);
            // The bag is built on the calling thread; only the assignment to the grid is
            // marshalled.
            PropertyBag bag = InitializePropertyGrid();
            // BeginInvoke does not wait, so the grid may still show the old bag when OnTranslate
            // returns.
            if (propertyGrid.InvokeRequired) propertyGrid.BeginInvoke(new Action(() => propertyGrid.SelectedObject = bag));
            else propertyGrid.SelectedObject = bag;
        }

        /// <summary>Text of a key in the panel's table, the key itself when it has none.</summary>
        internal string GetText(string key)
        {
            if (key == null) return null;
            // Uses the panel's own manager when it implements ITranslatableContainer, otherwise
            // the one for the panel's assembly.
            ResourceManager manager = this is ITranslatableContainer container ? container.GetRessMgr() : LVLanguage.GetTranslateResManager(GetType().Assembly);
            // A null manager, a missing entry or a missing resource yields the key itself; for
            // example, "Speed" with no entry displays as "Speed".
            try { return manager?.GetString(key, CultureInfo.CurrentUICulture) ?? key; }
            catch (MissingManifestResourceException) { return key; }
        }
    }

    /// <summary>One LVSetting as a property of a PropertyBag; writing it goes through the setting's validaters.</summary>
    internal class LVSettingDescriptor : PropertyDescriptor
    {
        private LVSettingsPanel mPanel;
        private TypeConverter mConverter;

        /// <summary>
        /// The property name "Setting" + Id stands in for DisplayName only when Setting.Name is
        /// null, the one case where GetText returns null.
        /// </summary>
        public LVSettingDescriptor(LVSetting setting, LVSettingsPanel panel) : base("Setting" + setting.Id, null)
        {
            Setting = setting;
            mPanel = panel;
            // Type.GetType with throwOnError true makes an unknown converter name throw while the
            // bag is built. Otherwise the combo elements come next, then enums; any other type
            // uses base.Converter.
            if (setting.TypeConverter != null) mConverter = (TypeConverter)Activator.CreateInstance(Type.GetType(setting.TypeConverter, true));
            else if (setting is LVComboBoxSetting combo && combo.Elements != null) mConverter = new ElementConverter(combo.Elements, panel);
            else if (PropertyType.IsEnum) mConverter = new DescriptionEnumConverter(PropertyType, panel);
        }

        public LVSetting Setting { get; }
        public bool ReadOnly { get; set; }

        public override string DisplayName { get { return mPanel.GetText(Setting.Name) ?? Name; } }
        public override string Category { get { return mPanel.GetText(Setting.Category) ?? base.Category; } }
        public override string Description { get { return mPanel.GetText(Setting.Description); } }
        public override TypeConverter Converter { get { return mConverter ?? base.Converter; } }
        public override Type ComponentType { get { return typeof(PropertyBag); } }
        public override bool IsReadOnly { get { return ReadOnly; } }
        /// <summary>
        /// A non-null value's runtime type wins over Setting.Type; with both null the type is
        /// object, so the constructor chooses no enum converter.
        /// </summary>
        public override Type PropertyType { get { return Setting.Value?.GetType() ?? Setting.Type ?? typeof(object); } }
        public override object GetValue(object component) { return Setting.Value; }
        /// <summary>
        /// The component argument is ignored; the value goes straight to the setting.
        /// </summary>
        public override void SetValue(object component, object value) { Setting.Value = value; }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }

        public override object GetEditor(Type editorBaseType)
        {
            // Only UITypeEditor requests get the setting's editor, as a new instance on each call.
            return Setting.EditorType != null && editorBaseType == typeof(UITypeEditor) ? Activator.CreateInstance(Setting.EditorType) : base.GetEditor(editorBaseType);
        }

        /// <summary>Enum shown by the translated [Description] key of each member (its name when it has none).</summary>
        private class DescriptionEnumConverter : EnumConverter
        {
            private LVSettingsPanel mPanel;

            public DescriptionEnumConverter(Type type, LVSettingsPanel panel) : base(type) { mPanel = panel; }

            private string Label(object value)
            {
                // An enum value with no member name, such as a flag combination, gets "" here,
                // finds no field and is shown by ToString.
                FieldInfo field = EnumType.GetField(Enum.GetName(EnumType, value) ?? "");
                DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                // The [Description] text is a key and is translated through the panel.
                return description == null ? value.ToString() : mPanel.GetText(description.Description);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                return destinationType == typeof(string) && value != null && value.GetType() == EnumType ? Label(value) : base.ConvertTo(context, culture, value, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // Reverse lookup by translated label; if two members share a label, the first in
                // GetValues order wins. An unmatched string goes to EnumConverter, which parses
                // member names.
                foreach (object member in Enum.GetValues(EnumType))
                    if (Label(member) == value as string) return member;
                return base.ConvertFrom(context, culture, value);
            }
        }

        /// <summary>Choice among the elements of an LVComboBoxSetting, shown by their keys.</summary>
        private class ElementConverter : TypeConverter
        {
            private LVSettingElement[] mElements;
            private LVSettingsPanel mPanel;

            public ElementConverter(LVSettingElement[] elements, LVSettingsPanel panel)
            {
                mElements = elements;
                mPanel = panel;
            }

            private string Label(LVSettingElement element)
            {
                // Enum keys are translated through their [Description]; any other key shows its
                // ToString.
                return element.Key is Enum ? new DescriptionEnumConverter(element.Key.GetType(), mPanel).ConvertToString(element.Key) : element.Key.ToString();
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// Exclusive values make the grid offer only the drop-down list and no free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string); }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The grid receives element values and displays them through ConvertTo as their
                // labels.
                return new StandardValuesCollection(Array.ConvertAll(mElements, element => element.Value));
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // Matches by Equals on Value; a value not in the list falls back to the base
                // conversion.
                LVSettingElement element = Array.Find(mElements, e => Equals(e.Value, value));
                return destinationType == typeof(string) && element != null ? Label(element) : base.ConvertTo(context, culture, value, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // Takes the first element whose label equals the text.
                LVSettingElement element = Array.Find(mElements, e => Label(e) == value as string);
                return element != null ? element.Value : base.ConvertFrom(context, culture, value);
            }
        }
    }
}
