using System;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaLia.Instruments;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.LVDataMonitor
{
	/// <summary>
	/// Classe proxy de l'instrument vers la couche de présentation
	/// </summary>
	/// <remarks>
	/// Sert à changer d'AppDomain les méthodes de la fenêtre principale, 
	/// ainsi que changer d'assemblée
	/// </remarks>
	public class LVDataMonitorFormProxy : MarshalByRefObject, IWindowsFormProxy
	{
		/// <summary>
		/// Procédure deleguué d'appel de changemnt de Language 
		/// </summary>
		/// <param name="language"></param>
		public delegate void SetLanguageGoodThread(string language);

		/// <summary>
		/// la fenetre Instrument Main Form
		/// </summary>
		private Form mInstrumentMainForm;
		/// <summary>
		/// Set once the form starts closing; it is never reset, so translation stays off from then
		/// on.
		/// </summary>
		private bool mInstrumentIsClosing;

		#region Constructeur
		/// <summary>
		/// Subscribing to Closing here means the proxy learns of any close, including ones it did
		/// not start.
		/// </summary>
		public LVDataMonitorFormProxy(Form f)
		{
			// Lie le formulaire en localisant le formulaire
			this.mInstrumentMainForm = f;

			// Abonnement au formulaire pour repercuter en sortie de l'instument
			this.mInstrumentMainForm.Closing += new System.ComponentModel.CancelEventHandler(this.f_Closing);

			this.mInstrumentIsClosing = false;
		}
		#endregion

		#region Proprietes

		/// <summary>
		/// Affecte l'application mère à la fenetre
		/// </summary>
		public Form Owner
		{
			set { this.mInstrumentMainForm.Owner = value; }
		}
		#endregion

		#region Methodes de IWindowsFormProxy
		/// <summary>
		/// Left empty; callers get no effect from it.
		/// </summary>
		public void Activate()
		{
		}
		/// <summary>
		/// Fermeture supplementaire de la fenetre
		/// </summary>
		public void Close()
		{
			((LVDataMonitorMainFrm)this.mInstrumentMainForm).releaseParent();
			// releaseParent is called before Close so the form is detached from its parent before
			// it closes.
			this.mInstrumentMainForm.Close();
		}

		/// <summary>
		/// Recupere le main form
		/// </summary>
		/// <returns>retourne la fenetre de l'instrument (Main form)</returns>
		public object GetRealObject()
		{
			return this.mInstrumentMainForm;
		}

		/// <summary>
		/// Affecte la langue locale de l'application
		/// </summary>
		/// <param name="language">Language Id(ex : fr-CH)</param>
		public void SetLanguage(string language)
		{
			// Calls from another thread or AppDomain are re-posted onto the form's thread, and the
			// call then comes back through the else branch.
			if (this.mInstrumentMainForm.InvokeRequired)
			{
				this.mInstrumentMainForm.Invoke(new SetLanguageGoodThread(this.SetLanguage),
					new object[] { language });
			}
			else
			{
				// Translation is skipped once closing has begun, to avoid updating controls being
				// torn down.
				if (!this.mInstrumentIsClosing)
				{
					((LVDataMonitorMainFrm)this.mInstrumentMainForm).Translate(language);
				}
			}
		}

		/// <summary>
		/// Affecte les parametres par defaut a l'application
		/// </summary>
		public void ResetSettings()
		{
			((LVDataMonitorMainFrm)this.mInstrumentMainForm).ResetSettings();
		}

		/// <summary>
		/// Methode d'appel de la fenetre de l'instrument.
		/// </summary>
		public void Show()
		{
			this.mInstrumentMainForm.Show();
		}

		/// <summary>
		/// Cycle de vie du proxy... Illimité pour l'instant
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// Retourne null pour que le service de gestion
			// du cycle de vie soit infini
			return null;
		}
		#endregion

		#region Gestion des évènements
		/// <summary>
		/// Passes -2 as the insert-after handle and 67 as flags to SetWindowPos, with the form's
		/// current position and size.
		/// </summary>
		internal void KeepInstrumentOnTop(object sender, EventArgs e)
		{
			// Affiche la main form par-dessus les autres fenêtres 
			RaltaLia.SyriLio.LVDataMonitor.Win32.SetWindowPos((uint)(int)this.mInstrumentMainForm.Handle,
				-2, this.mInstrumentMainForm.Location.X,
				this.mInstrumentMainForm.Location.Y, this.mInstrumentMainForm.Width,
				this.mInstrumentMainForm.Height, 67u);
		}

		/// <summary>
		/// Only records the state; the close is never cancelled.
		/// </summary>
		private void f_Closing(object sender, CancelEventArgs e)
		{
			// mémorise l'état de fermeture de l'appli
			this.mInstrumentIsClosing = true;
		}
		#endregion
	}
}
