/*
 * Base instrument for the radar display. Its constructor records the concrete subclass type,
 * builds the matching settings object, creates and shows the main window, and raises Loaded once
 * that window loads. The recorded type is static, so the static GetApp lookup serves whichever
 * subclass was constructed last. Dispose raises Closing before the base cleanup runs.
 */
using System;
using System.Security.Permissions;
using System.Diagnostics;
using System.Reflection.Emit;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Instruments;
using RaltaLia.AcqInterfaces;   
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// Summary description for LVRadarDisplay.
	/// </summary>
	public abstract class LVRadarDisplay : LVInstrument, IInstrument
	{
		protected static Type mCurrentRadarDisplayType;

		//------ begin Event --------
		public event InstrumentLoadedHandler Loaded;
		public event InstrumentClosingHandler Closing;

		//------ begin Methods --------
		public LVRadarDisplay(IFactory acqFactory, string ahMainWnd): base(acqFactory,ahMainWnd)
		{
			mCurrentRadarDisplayType = this.GetType();
			// Settings are chosen by the subclass's short type name, and analog and RPAA share one
			// settings class; any other name assigns nothing here.
			switch (mCurrentRadarDisplayType.Name)
			{
				case "LVRadarDisplayDigital":
					mSettings = new LVRadarDisplaySettingsDigital();
					break;
				case "LVRadarDisplayTracking":
					mSettings = new LVRadarDisplaySettingsTracking();
					break;
				case "LVRadarDisplayAnalogic":
				case "LVRadarDisplayRPAA":
					mSettings = new LVRadarDisplaySettingsAnalogic();
					break;
			}
			
			try
			{
				this.mMainForm=new LVRadarDisplayMainFrm(new LVRadarDisplayWindow());
				this.mMainForm.Load += new System.EventHandler(this.f_Load);
				if (mCurrentRadarDisplayType.Name == "LVRadarDisplayAnalogic" || mCurrentRadarDisplayType.Name == "LVRadarDisplayRPAA")
				{
					((LVRadarDisplayMainFrm)mMainForm).hideMenuTrackStatusPanel();
				}
				mSettings.Write();
				this.mMainForm.Show();
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				// Calling the load handler here means Loaded is still raised when building or
				// showing the window throws.
				this.f_Load(this,null);
			}
		}

		public System.Windows.Forms.Form Owner
		{
			get
			{
				return mMainForm.Owner;
			}
			set
			{
				mMainForm.Owner = value;
			}
	
		}

		public IFactory AcqFactory
		{
			get
			{
				return mAcqFactory;
			}
		}

		/// <summary>
		/// Returns null when no display has been constructed yet or when no application is
		/// registered for the recorded type.
		/// </summary>
		public static LVApp GetApp()
		{
			if (mCurrentRadarDisplayType != null)
			{
				if ((LVRadarDisplay)LVApp.GetApp(mCurrentRadarDisplayType) != null)
				{
					return (LVRadarDisplay)LVApp.GetApp(mCurrentRadarDisplayType);
				}
			}
			return null;
		}

		private void f_Load(object sender, EventArgs e)
		{
			// Pumps window messages until some handler has subscribed to Loaded, so the event is
			// not raised while nobody is listening.
			while (Loaded == null)
			{
				System.Windows.Forms.Application.DoEvents();
			}

			if (Loaded != null)
			{
				Loaded(new LVInstrumentEventArgs(this));
			}
		}

		public override void Dispose()
		{
			if (Closing != null)
			{
				Closing(new LVInstrumentEventArgs(this));
			}
			base.Dispose();
		}
	}
}
