/*
 * Exposes the scope's main form to another process through remoting. Calls arrive on this
 * MarshalByRefObject and are passed to the form, several of them after a cast to ScopeModuleForm.
 * The constructor hooks the form's Closing event, which sets a flag that makes SetLanguage ignore
 * calls once closing has begun.
 */
using System;
using System.Windows.Forms;

using System.Collections;
using System.ComponentModel;

namespace RaltaLia.Instruments.Scope
{
    /// <summary>
    /// Description résumée de ScopeFormProxy.
    /// </summary>
    public class ScopeFormProxy : MarshalByRefObject, IWindowsFormProxy, IDataInstrumentProxy
    {
        #region Variables locales
        /// <summary>
        /// Set only by f_Closing and never cleared, so once the form starts closing the proxy stays
        /// in that state.
        /// </summary>
        bool mInstrumentIsClosing;
        Form mInstrumentMainForm;
        #endregion // Variables locales

        #region Constructeurs et finaliseur
        public ScopeFormProxy(Form f)
        {
            mInstrumentMainForm = f;
            f.Closing += new CancelEventHandler(f_Closing);
            mInstrumentIsClosing = false;
        }
        #endregion // Constructeurs et finaliseur

        #region Propriétés
        public Form Owner
        {
            set { mInstrumentMainForm.Owner = value; }
        }
        #endregion // Propriétés

        #region Fonctions de la propriété IInstrumentProxy
        /// <summary>
        /// releaseParent is called on the form before it closes; a form that is not a
        /// ScopeModuleForm makes the cast throw InvalidCastException.
        /// </summary>
        public void Close()
        {
            ((ScopeModuleForm)mInstrumentMainForm).releaseParent();
            mInstrumentMainForm.Close();
        }

        /// <summary>
        /// Form derives from MarshalByRefObject through Component, so a remote caller gets a proxy
        /// to the form, not a copy.
        /// </summary>
        public object GetRealObject()
        {
            return mInstrumentMainForm;
        }

        public void SetLanguage(String language)
        {
            if (!mInstrumentIsClosing)
            {
                RaltaLia.Localization.LVLanguage.SetLanguage(language);
                // Besides switching the shared localization language, stores it in the
                // application's Language setting through the base integer indexer.
                RaltaLia.Instruments.Scope.Scope.GetApp().Settings[(int)ScopeAppSettings.Setting.Language].Value = language;
            }
        }

        public void ResetSettings()
        {
            ((ScopeModuleForm)mInstrumentMainForm).ResetSettings();
        }

        public void Show()
        {
            mInstrumentMainForm.Show();
        }

        public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            ((ScopeModuleForm)mInstrumentMainForm).GetTableSetting(ref instrument, ref instrumentName, ref setting);
        }

        public void GetTableSettingPart2(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            throw new NotImplementedException();
        }

        public void GetTableData(ref ArrayList data)
        {
            ((ScopeModuleForm)mInstrumentMainForm).GetTableData(ref data);
        }

        public void GetTableDataPart2(ref ArrayList data)
        {
            throw new NotImplementedException();
        }

        public void SetMWGain(int port, int gain)
        {
            ((ScopeModuleForm)mInstrumentMainForm).SetMWGain(port, gain);
        }

        public void SetRFPower(bool rfPower)
        {

        }
        #endregion

        #region Méthodes de IInstrumentProxy réimplémentées

        // Implemented to avoid an unwanted call of GC
        // which could be disconnect the Proxy to the main ProcessAcq one time
        // see MSDN book :
        // "Lifetime Services" onglet, page 3 :
        // "Note  You can override the InitializeLifetimeService method
        // to customize the lifetime service of your object"

        public override Object InitializeLifetimeService()
        {
            return null;
        }
        #endregion

        public void Activate()
        {
            throw new NotImplementedException();
        }

        private void f_Closing(object sender, CancelEventArgs e)
        {
            mInstrumentIsClosing = true;
        }

        /// <summary>
        /// Its signature matches EventHandler, so it can be attached directly to an event.
        /// </summary>
        internal void KeepInstrumentOnTop(object sender, EventArgs e)
        {
            // HWND_NOTOPMOST puts the window above all non-topmost windows and clears any
            // always-on-top state; with SWP_NOSIZE and SWP_NOMOVE the position and size arguments
            // are ignored, and SWP_SHOWWINDOW makes the window visible.
            const int HWND_NOTOPMOST = -2;
            const uint SWP_NOSIZE = 0x0001;
            const uint SWP_NOMOVE = 0x0002;
            const uint SWP_SHOWWINDOW = 0x0040;

            Win32.SetWindowPos(
                (uint)(int)mInstrumentMainForm.Handle,
                HWND_NOTOPMOST,
                mInstrumentMainForm.Location.X,
                mInstrumentMainForm.Location.Y,
                mInstrumentMainForm.Width,
                mInstrumentMainForm.Height,
                SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
        }
    }
}
