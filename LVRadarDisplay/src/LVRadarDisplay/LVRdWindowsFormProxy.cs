using System;
using System.Windows.Forms;
using RaltaLia.Instruments; // IInstrument library

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// The derivation class from the cross domain marshall class MarshalByRefObject.
	/// Simulator has to give an instance of this class in InitializeInstrument method.
	/// IWindowsFormProxy's methods have to be implemented, particularly, GetRealObject,
	/// which is introduced to handle a Windows form object from different Appdomain.
	/// Here, the Windows form object is the radar display main form.
	/// </summary>
	public class LVRdWindowsFormProxy : MarshalByRefObject, IWindowsFormProxy
	{
		/// <summary>
		/// Instrument main windows form object.
		/// </summary>
		private Form mInstrumentMainForm; 
		/// <summary>
		///  When instrument is closing this flag is on.
		///  It prevents to call form's Translate method because it may be already disposed.
		///  During closing an instrument, the host sometimes calls a proxy function such as SetLanguage.
		/// </summary>
		private bool mInstrumentIsClosing;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="f">Instrument's windows form object which is to be shown.</param>
		public LVRdWindowsFormProxy(Form f)
		{
			mInstrumentMainForm = f;
			// The closing flag is set from the form's own Closing event, so calls from the host
			// that arrive while the form is closing skip Translate.
			f.Closing += new System.ComponentModel.CancelEventHandler(f_Closing);
			mInstrumentIsClosing = false;
		}
		
		/// <summary>
		/// Owner of windows form which the proxy has.
		/// </summary>
		public System.Windows.Forms.Form Owner
		{
			set
			{
				mInstrumentMainForm.Owner = value;
			}
		}

		/// <summary>
		/// Close
		/// </summary>
		public void Close()
		{
			((LVRadarDisplayMainFrm)mInstrumentMainForm).releaseParent();

			// releaseParent runs before Close so that the form is detached from its parent before
			// it closes.
			mInstrumentMainForm.Close();
		}

		/// <summary>
		/// Activate
		/// </summary>
		public void Activate()
		{
		}

		/// <summary>
		/// GetRealObject
		/// </summary>
		/// <returns>Instrument's windows form object.</returns>
		public object GetRealObject()
		{
			return mInstrumentMainForm;
		}
		
		/// <summary>
		/// Set language and refresh the Windows form, on the form's thread.
		/// </summary>
		public void SetLanguage(string language)
		{
			if (!mInstrumentIsClosing) // When Form is already closing, cannot refresh Form.
				mInstrumentMainForm.Invoke(new Action(() => ((LVRadarDisplayMainFrm)mInstrumentMainForm).Translate(language)));
		}
		
		/// <summary>
		/// Reset Instrument Settings, on the form's thread
		/// </summary>
		public void ResetSettings()
		{
			mInstrumentMainForm.Invoke(new Action(((LVRadarDisplayMainFrm)mInstrumentMainForm).ResetSettings));
		}

		/// <summary>
		/// Show
		/// </summary>
		public void Show()
		{
			mInstrumentMainForm.Show();
		}

		/// <summary>This will make it so that as long as the instrument exists, no
		/// timeouts will be used to destroy it.</summary>
		public override object InitializeLifetimeService()
		{
			// A null lease means the remoting proxy never expires while the host holds it, so host
			// calls still reach the form long after it was created.
			return null;
		}

		private void f_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			mInstrumentIsClosing = true;
		}
	}
}
