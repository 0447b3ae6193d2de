using System;

using RaltaLia.Instruments;
using RaltaLia.AcqInterfaces;


namespace RaltaLia.SyriLio.LVDataMonitor
{
	/// <summary>
	/// Classe principale d'un instrument
	/// </summary>
	public sealed class LVDataMonitor : LVInstrument, IInstrument
	{
		/// <summary>
		/// The form and settings are created here, so they exist before any caller asks for
		/// MainForm; f_Load is hooked before the form can load.
		/// </summary>
		public LVDataMonitor(IFactory acqFactory, string ahMainWnd) : base(acqFactory, ahMainWnd)
		{
			mSettings = new LVDataMonitorSettings();
			mMainForm = new LVDataMonitorMainFrm();
			mMainForm.Load += new EventHandler(f_Load);
			mSettings.Write();
		}

		// surcharge de l'owner
		public System.Windows.Forms.Form Owner
		{
			get { return mMainForm.Owner; }
			set { mMainForm.Owner = value; }
		}

		#region Proprietes IFormsApp

		/// <summary>
		/// retourne l'instance de la classe du  support acquisition
		/// </summary>
		public IFactory AcqFactory
		{
			get { return mAcqFactory; }
		}
		/// <summary>
		/// Retourne l'instance globale d'application.
		/// </summary>
		public static LVApp GetApp()
		{
			return (LVDataMonitor)LVApp.GetApp(typeof(LVDataMonitor));
		}
		#endregion

		#region Evenements GuiComponentsProxy
		public event InstrumentClosingHandler Closing;
		public event InstrumentLoadedHandler Loaded;
		/// <summary>
		/// Spins the message loop until someone subscribes to Loaded, so the event is never raised
		/// with no listener.
		/// </summary>
		private void f_Load(object sender, EventArgs e)
		{
			while (Loaded == null) System.Windows.Forms.Application.DoEvents();
			if (Loaded != null) Loaded(new LVInstrumentEventArgs(this));
		}
		#endregion

		#region Eléments de IDisposable
		/// <summary>
		/// Procédure de terminaison correcte de l'instrument, démontage des threads, 
		/// signalisation de fermeture aux abonnés...
		/// </summary>
		public override void Dispose()
		{
			// Subscribers are told of the close before the base class tears the instrument down.
			if (Closing != null) Closing(new LVInstrumentEventArgs(this));
			base.Dispose();
		}
		#endregion
	}
}
