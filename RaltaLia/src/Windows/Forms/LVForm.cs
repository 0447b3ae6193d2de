using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Localization;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Form with .chm help members and translation of the texts registered in its LVLanguagePropertyProvider.</summary>
    public class LVForm : Form
    {
        protected HelpProvider mHelpProvider = new HelpProvider();
        private string mHelpKeyword, mHelpString;
        private HelpNavigator mHelpNavigator = HelpNavigator.Topic;

        /// <summary>Keeps the designed layout: under Mono the substitute fonts would scale the children (AutoScaleBaseSize).</summary>
        public LVForm()
        {
            AutoScale = false;
        }

        /// <summary>The 32-bit program files folder, without a trailing backslash.</summary>
        public static string GetProgramFilesX86Dir()
        {
            string folder = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            return (string.IsNullOrEmpty(folder) ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) : folder).TrimEnd('\\', '/');
        }

        public string HelpNamespace
        {
            get { return mHelpProvider.HelpNamespace; }
            set { mHelpProvider.HelpNamespace = value; }
        }

        public string HelpFileName { get; set; }

        public string HelpKeyword
        {
            get { return mHelpKeyword; }
            set { mHelpKeyword = value; mHelpProvider.SetHelpKeyword(this, value); }
        }

        public HelpNavigator HelpNavigator
        {
            get { return mHelpNavigator; }
            set { mHelpNavigator = value; mHelpProvider.SetHelpNavigator(this, value); }
        }

        public string HelpString
        {
            get { return mHelpString; }
            set { mHelpString = value; mHelpProvider.SetHelpString(this, value); }
        }

        /// <summary>Switches the UI culture of the thread and translates this form.</summary>
        public void SetLanguage(string culture)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            OnTranslate(this, EventArgs.Empty);
        }

        /// <summary>
        /// A modal form that hides itself in its Closing handler, cancelling the close to be shown
        /// again, ends its ShowDialog and re-enables its owner, as on Windows: under Mono the cancelled
        /// close would leave the owner disabled.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (Modal && !Visible) e.Cancel = false;
        }

        /// <summary>
        /// A modal form hidden by its own code closes (setting its DialogResult, even to the same value,
        /// raises the close), so that its owner is re-enabled on every show. Under Mono only the end of
        /// ShowDialog would close it: not at all without a DialogResult, and never again once the form
        /// was ended by Close().
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (!value && Modal) DialogResult = DialogResult == DialogResult.None ? DialogResult.Cancel : DialogResult;
        }

        /// <summary>Applies the translated texts; overrides add their own texts and call the base.</summary>
        public virtual void OnTranslate(object sender, EventArgs e)
        {
            LVLanguagePropertyProvider.Translate(this);
        }
    }

    /// <summary>
    /// Holds the translation key of each text of a container (form, panel, document). The container
    /// registers it in LVLanguage.LanguagePropertyProviderHashtable; its OnTranslate sets every
    /// target's Text to the key's text in the container's table (GetRessMgr), and it runs again
    /// whenever LVLanguage switches the language.
    /// </summary>
    public class LVLanguagePropertyProvider : Component
    {
        private Dictionary<object, string> mKeys = new Dictionary<object, string>();

        static LVLanguagePropertyProvider()
        {
            // DockContent (stubs/Docking) cannot reference this assembly: it asks for its translation here.
            DockContent.TranslateContent += (sender, e) => Translate(sender);
        }

        public LVLanguagePropertyProvider()
        {
            LVLanguage.Translate += OnLanguageTranslate;
        }

        public LVLanguagePropertyProvider(IContainer container) : this() { container.Add(this); }

        /// <summary>A new language: the containers registered with this provider translate themselves.</summary>
        private void OnLanguageTranslate(object sender, EventArgs e)
        {
            foreach (DictionaryEntry entry in new Hashtable(LVLanguage.LanguagePropertyProviderHashtable))
                if (entry.Value == this)
                {
                    if (entry.Key is DockContent content) content.OnTranslate(sender, e);
                    else if (entry.Key is LVForm form) form.OnTranslate(sender, e);
                    else Translate(entry.Key);
                }
        }

        protected override void Dispose(bool disposing)
        {
            LVLanguage.Translate -= OnLanguageTranslate;
            base.Dispose(disposing);
        }

        public void SetTranslationID(object target, string key) { mKeys[target] = key; }
        public string GetTranslationID(object target) { return mKeys.TryGetValue(target, out string key) ? key : ""; }

        /// <summary>Sets the Text of every target registered for the container whose key has a text.</summary>
        public static void Translate(object container)
        {
            LVLanguagePropertyProvider provider = LVLanguage.LanguagePropertyProviderHashtable[container] as LVLanguagePropertyProvider;
            if (provider == null) return;
            ResourceManager manager = container is ITranslatableContainer translatable ? translatable.GetRessMgr() : LVLanguage.GetTranslateResManager(container.GetType().Assembly);
            if (manager == null) return;
            foreach (KeyValuePair<object, string> pair in provider.mKeys)
            {
                string text;
                try { text = manager.GetString(pair.Value, Thread.CurrentThread.CurrentUICulture); }
                catch (MissingManifestResourceException) { return; }
                if (text == null) continue;
                PropertyInfo property = pair.Key.GetType().GetProperty("Text", typeof(string));
                if (pair.Key is Control control && control.InvokeRequired) control.BeginInvoke(new Action(() => property.SetValue(pair.Key, text, null)));
                else property?.SetValue(pair.Key, text, null);
            }
        }
    }

    /// <summary>Control updates that may come from another thread.</summary>
    public static class LVThreadSafe
    {
        public static void Refresh(Control control)
        {
            if (control.InvokeRequired) control.BeginInvoke(new Action(control.Refresh));
            else control.Refresh();
        }

        public static void SetText(Control control, string text)
        {
            SetProperty(control, "Text", text);
        }

        /// <summary>
        /// Sets a property to wrap[0] + text of key 0 + wrap[1] + ... + text of the last key + wrap[n]
        /// (e.g. an Rtf string), the texts read from the ResourceManager of the strings class.
        /// </summary>
        public static void SetPropertyFromResKey(Control control, Type stringsClass, string[] resKeys, string[] wrap, string propertyName)
        {
            ResourceManager manager = (ResourceManager)stringsClass.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null, null);
            System.Text.StringBuilder value = new System.Text.StringBuilder(wrap[0]);
            for (int i = 0; i < resKeys.Length; i++) value.Append(manager.GetString(resKeys[i])).Append(wrap[i + 1]);
            SetProperty(control, propertyName, value.ToString());
        }

        private static void SetProperty(Control control, string propertyName, object value)
        {
            PropertyInfo property = control.GetType().GetProperty(propertyName);
            if (control.InvokeRequired) control.Invoke(new Action(() => property.SetValue(control, value, null)));
            else property.SetValue(control, value, null);
        }
    }

    /// <summary>Lists the cultures the program is translated into and selects one.</summary>
    public class LVLanguageComboBox : ComboBox
    {
        public LVLanguageComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public LVCultureInfo SelectedCultureInfo { get { return SelectedItem as LVCultureInfo; } }

        /// <summary>Lists English (the built-in texts) and every culture having a satellite folder under basePath, then selects the current one.</summary>
        public void GenerateLanguage(string basePath, string currentCulture)
        {
            Items.Clear();
            Items.Add(new LVCultureInfo(new CultureInfo("en")));
            foreach (string folder in System.IO.Directory.GetDirectories(basePath))
            {
                string name = System.IO.Path.GetFileName(folder);
                CultureInfo culture = Array.Find(CultureInfo.GetCultures(CultureTypes.AllCultures), c => c.Name != "" && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
                if (culture != null && culture.Name != "en") Items.Add(new LVCultureInfo(culture));
            }
            SetLanguage(currentCulture);
        }

        /// <summary>Selects the culture of that name, or its neutral language.</summary>
        public void SetLanguage(string culture)
        {
            foreach (LVCultureInfo item in Items)
                if (item.CultureInfo.Name == culture) { SelectedItem = item; return; }
            foreach (LVCultureInfo item in Items)
                if (culture != null && culture.StartsWith(item.CultureInfo.Name + "-")) { SelectedItem = item; return; }
        }
    }
}
