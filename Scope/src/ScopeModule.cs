/*
 * Base class for scope modules. It stores the parent window handle and the settings objects given
 * to its constructors. Initialize builds a ScopeModuleForm from that same handle and settings and
 * adds it to the module's Controls. SettingsForm reaches the settings panel by casting ModuleForm.
 * Many of the overridden hooks are empty, leaving derived classes to supply behavior.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Instruments;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.Scope
{
    public abstract class ScopeModule : LVModule, RaltaLia.IInitializable
    {
        protected ScopeNewSettings scopeNewSettings;
        protected ScopeColorSettings colorSettings;
        protected IntPtr mParentWindow;

        public abstract override void StartInstrument(Type instrument);

        protected abstract override void InitializeAcq();

        /// <summary>
        /// With this overload the module always gets a new default ScopeColorSettings.
        /// </summary>
        public ScopeModule(IntPtr hParent, ScopeNewSettings settings)
        {
            mParentWindow = hParent;
            scopeNewSettings = settings;
            colorSettings = new ScopeColorSettings();
        }

        /// <summary>
        /// With this overload the supplied color settings instance is stored as given.
        /// </summary>
        public ScopeModule(IntPtr hParent, ScopeNewSettings settings, ScopeColorSettings aColorSettings)
        {
            mParentWindow = hParent;
            scopeNewSettings = settings;
            colorSettings = aColorSettings;
        }

        public ScopeNewSettingsPanel SettingsForm
        {
            get
            {
                // Throws InvalidCastException if ModuleForm is not a ScopeModuleForm.
                return ((ScopeModuleForm)ModuleForm).ScopeSettingsPanel;
            }
        }

        public ScopeNewSettings ScopeNewSettings
        {
            get
            {
                return scopeNewSettings;
            }
        }

        public ScopeColorSettings ColorSettings
        {
            get
            {
                return colorSettings;
            }
        }

        public override void Dispose()
        {
        }

        public virtual void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Always returns 0. Each call creates and adds another ScopeModuleForm.
        /// </summary>
        public virtual int Initialize()
        {
            ScopeModuleForm scopeModuleForm = new ScopeModuleForm(mParentWindow, scopeNewSettings);
            Controls.Add(scopeModuleForm);
            return 0;
        }

        public virtual void SetMWGain(int port, int gain)
        {
        }

        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
        {
        }

        protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
        {
        }

        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {
        }
    }
}
