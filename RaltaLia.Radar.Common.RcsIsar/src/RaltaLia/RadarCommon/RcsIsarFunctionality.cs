/*
 * Builds the RTS functionality for the RCS/ISAR module. The constructor registers the two 9431
 * model names and creates the controller. It takes the RTM address from the loopback address when
 * stand-alone, otherwise from settings. For an LV9431_20Controller it also sets the file paths and
 * validates the type, then connects. A one-second Windows Forms timer then polls the current
 * module until the connection drops, and Dispose disconnects the controller.
 */
using System;
using System.IO;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.X;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.Settings;
using RaltaLia.Acq.Data;
using RaltaLia.Localization;
using RaltaLia.AcqInterfaces;
using RaltaLia.Radar.Common.RcsIsar;

namespace RaltaLia.RadarCommon
{
	public abstract class RcsIsarFunctionality : RtsFunctionality, IDisposable
	{
		private System.Windows.Forms.Timer mTimer;

		public RcsIsarFunctionality(RaltaLia.AcqInterfaces.IFactory acqFactory) : this(acqFactory, false)
		{
		}

		public RcsIsarFunctionality(RaltaLia.AcqInterfaces.IFactory acqFactory, bool bStandAlone)
		{
			mTimer = new System.Windows.Forms.Timer();

			// Clearing first leaves the list holding exactly these two entries, however it was
			// filled before.
			model9431Available.Clear();
			model9431Available.Add("9431-20");
			model9431Available.Add("9431-30");

            this.CreateController(acqFactory, bStandAlone);

			LVRtsSettings oRtsSettings = (LVRtsSettings)RadarApp.GetApp().Settings;

            if (bStandAlone)
            {
				msIp = "127.0.0.1";    
			}
			else
            {
                // Paths and RTM validation are set only here, and only for the LV9431_20Controller
                // type, while ConnectToRtm runs in every case.
                msIp = oRtsSettings[LVRtsSettings.Setting.RT9431_IpAdress].ToString();
                model = this.GetXmlAdminSettings().GetDefaultRtmModel();
                if (this.Controller.GetType() == typeof(LV9431_20Controller))
                {
                    // Relative to the working directory; on Windows this gives "..\9431-20
                    // Files\RTM_9622.bit".
                    msBitPath = ".."+Path.DirectorySeparatorChar+"9431-20 Files"+Path.DirectorySeparatorChar+"RTM_9622.bit";
                    msOutPath = ".."+Path.DirectorySeparatorChar+"9431-20 Files"+Path.DirectorySeparatorChar+"RTM-RCS-ISAR.out";
                    msDllPath = ".."+Path.DirectorySeparatorChar+"9431-20 Files"+Path.DirectorySeparatorChar+"ServerRTM-RCS-ISAR";
                    msFirmwarePath = ".."+Path.DirectorySeparatorChar+"9431-20 Files"+Path.DirectorySeparatorChar+"LVRTMServer-arm";
                    
                    this.ValidateRtmType(this.Controller.GetType());
                }
            }
            // Connects to the RTM
            this.ConnectToRtm();
			((IIo)this.Controller).SetParameterInfoProvider(this.mInfoProvider);

			mTimer.Tick += OnTimer;
			// Milliseconds, so OnTimer runs about once per second on the UI thread.
			mTimer.Interval = 1000;
			mTimer.Start();
		}

		public void Dispose()
		{
			// An exception from Disconnect is discarded, and mController is then left set.
			try
			{
				((IRtmController)mController).Disconnect();
				mController = null;
			}
			catch
			{
			}
		}

		private void OnTimer(Object sender, EventArgs eArgs)
		{
			RadarApp oApp = RadarApp.GetApp();

			if (oApp != null)
			{
				RtsModule oRtsModule = (RtsModule)oApp.CurrentModule;

                // Reads the state through the app's current module rather than this instance.
                if (((LVRtmFunctionality)oRtsModule.Functionality).ConnectionState == RaltaLia.Acq.ConnectionState.DISCONNECTED)
                {
					((RcsIsarModuleFrm)((RtsModule)RadarApp.GetApp().CurrentModule).ModuleForm).SetStatusBarText(ModuleConnectionMode.READ, "127.0.0.1");

					// Polling ends here; nothing shown restarts the timer.
					mTimer.Stop();

					return;
				}

				// The firmware query's result is unused; only a CloseAppRequest is acted on, and
				// other exceptions are ignored.
				try
				{
					((RcsIsarFunctionality)oRtsModule.Functionality).Controller.FirmwareVersion();
                }
				catch (Exception eEx)
                {
					if (typeof(CloseAppRequest).IsInstanceOfType(eEx))
					{
						((Form)oRtsModule.ModuleForm).Close();
					}
				}
			}
		}
	}
}
