/*
 * Lets remote callers drive the instrument's main form through IWindowsFormProxy by passing show,
 * close, owner and language calls on to the wrapped form. A handler on the form's Closing event
 * records that shutdown has begun, and SetLanguage skips translation from that point on.
 */
namespace RaltaLia.Instruments.LVOScope
{
    using RaltaLia;
    using RaltaLia.AcqInterfaces;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class LVOScopeFormProxy : MarshalByRefObject, IWindowsFormProxy
    {
        private bool mInstrumentIsClosing;
        private Form mInstrumentMainForm;

        public LVOScopeFormProxy(Form f)
        {
            this.mInstrumentMainForm = f;
            f.Closing += new CancelEventHandler(this.f_Closing);
            this.mInstrumentIsClosing = false;
        }

        /// <summary>
        /// Close and SetLanguage cast the form to LVOScopeModuleForm, so wrapping any other form
        /// type makes them throw InvalidCastException.
        /// </summary>
        public void Close()
        {
            // Release object before close it.
             ((LVOScopeModuleForm)mInstrumentMainForm ).releaseParent();

             mInstrumentMainForm.Close();
        }

        public object GetRealObject()
        {
            return this.mInstrumentMainForm;
        }
        public void SetLanguage(string language)
        {
            if (!this.mInstrumentIsClosing)
            {
                ((LVOScopeModuleForm)this.mInstrumentMainForm).Translate(language);
            }
        }

        public void ResetSettings()
        {
        }

        public void Show()
        {
            this.mInstrumentMainForm.Show();
        }

        /// <summary>
        /// A null lease keeps this proxy reachable by remote clients for as long as the process
        /// runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public Form Owner
        {
            set
            {
                this.mInstrumentMainForm.Owner = value;
            }
        }

        public void Activate()
        {
            throw new NotImplementedException();
        }

        private void f_Closing(object sender, CancelEventArgs e)
        {
            this.mInstrumentIsClosing = true;
        }

        /// <summary>
        /// Matches the EventHandler signature so it can be attached to an event; it passes the
        /// form's current position and size to SetWindowPos.
        /// </summary>
        internal void KeepInstrumentOnTop(object sender, EventArgs e)
        {
            Win32.SetWindowPos((uint) this.mInstrumentMainForm.Handle, -2, this.mInstrumentMainForm.Location.X, this.mInstrumentMainForm.Location.Y, this.mInstrumentMainForm.Width, this.mInstrumentMainForm.Height, 0x43);
        }
    }
}
