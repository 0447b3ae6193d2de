using System;
using System.Diagnostics;
using System.Threading;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.Instruments;
using RaltaLia.Localization;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio.BeldaVia;

namespace RaltaLia.Radar.DigitalPulseRadar
{
	/// <summary>
	/// The digital pulse radar module: its settings, the acquisition (server on port 9000) and RTM
	/// functionality, the main window and the instruments it starts.
	/// </summary>
	public class LVDprModule : RtsModule
	{
		private LVDprModuleFrm mModuleForm;

		public LVDprModule()
		{
			// Type.GetType gives null for an instrument whose assembly is not there.
			mKnownInstruments.Add(new KnownInstrumentType(Type.GetType("RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplayDigital, LVRadarDisplay")));
			mKnownInstruments.Add(new KnownInstrumentType(Type.GetType("RaltaLia.Instruments.Scope.Scope, Scope")));
			mKnownInstruments.Add(new KnownInstrumentType(Type.GetType("RaltaLia.SyriLio.LVDataMonitor.LVDataMonitor, LVDataMonitor")));
			mSettings = new LVRtsDprModuleSettings();
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		/// <summary>Stops the functionality, closes the instruments' windows, then disconnects and ends the acquisition.</summary>
		public override void Dispose()
		{
			Thread.Sleep(500);
			if (mFunctionality != null)
				mFunctionality.Stop();
			if (mModuleForm != null)
				mModuleForm.Hide();
			foreach (KnownInstrumentType knownInstrument in mKnownInstruments)
				foreach (object remoteObject in knownInstrument.RemoteObjects)
					if (remoteObject is IWindowsFormProxy)
					{
						try
						{
							mWaitForClosingEvent.Reset();
							mWaitForClose.Reset();
							((IWindowsFormProxy)remoteObject).Close();
							mWaitForClose.Set();
							mWaitForClosingEvent.WaitOne();
						}
						catch (Exception ex)
						{
							Trace.WriteLine("LVDprModule : " + ex.Message);
						}
						break;
					}
			if (mFunctionality != null)
				((LVDprFunctionality)mFunctionality).Dispose();
			if (mAcqFactory != null)
			{
				((RtsAcqFactory)mAcqFactory).Dispose();
				mAcqFactory = null;
			}
		}

		/// <summary>
		/// Starts the acquisition, then creates the main window; with a 9431-30 RTM or stand-alone it
		/// gets the remote-control panel of the devices found.
		/// </summary>
		public override int Initialize()
		{
			InitializeAcq();
			mModuleForm = new LVDprModuleFrm();
			mModuleForm.IsStandAlone = ConnectionMode == ModuleConnectionMode.StandAlone;
			if (mFunctionality.isRtm9431_30() || mModuleForm.IsStandAlone)
			{
				bool remoteControlTable = false, radarTransmitter = false, radarSynchronizer = false, dualChannelSampler = false;
				if (!mModuleForm.IsStandAlone)
				{
					LV9431_10Controller controller = ((LVRtmFunctionality)mFunctionality).Controller;
					controller.VerifyConnectedUSBDevice();
					remoteControlTable = mFunctionality.CardsRequiredFound.Contains(Cards.RTM9635);
					radarTransmitter = controller.RadarTransmitter != null;
					radarSynchronizer = controller.RadarSychronizerAntennaController != null;
					dualChannelSampler = controller.DualChannelSampler != null;
				}
				mModuleForm.InitializeRemoteControlParameter(remoteControlTable, radarTransmitter, radarSynchronizer, dualChannelSampler);
				mModuleForm.WriteSettings();
				mModuleForm.InitializeRemoteDeviceSettings();
			}
			mModuleForm.SetStatusBarText(ConnectionMode, ((LVRtsSettings)RadarApp.GetApp().Settings)[LVRtsSettings.Setting.ConnectionString].ToString());
			mControls.Add(mModuleForm);
			if (!mModuleForm.IsStandAlone && (mModuleForm.RadarSynchronizer || mModuleForm.RadarTransmitter || mModuleForm.DualChannelSampler))
				mModuleForm.StartThreadReadRemoteControl();
			return 0;
		}

		/// <summary>
		/// Creates the acquisition server (port 9000) and the functionality; no RTM or missing cards
		/// make the module stand-alone, no connection at all closes the application.
		/// </summary>
		protected override void InitializeAcq()
		{
			mAcqFactory = new RtsAcqFactory(new object[] { RtsOperation.Digital, 9000 });
			mFunctionality = new LVDprFunctionality(mAcqFactory, ConnectionMode == ModuleConnectionMode.StandAlone);
			if (mFunctionality.ConnectionState == ConnectionState.NoConnectionAvailable)
				throw new CloseAppRequest();
			if (mFunctionality.ConnectionState == ConnectionState.NoCardRequired || mFunctionality.ConnectionState == ConnectionState.NoCardConnected)
				ConnectionMode = ModuleConnectionMode.StandAlone;
			if (mFunctionality.ConnectionState == ConnectionState.SuccessfullyConnected)
				ConnectionMode = ModuleConnectionMode.Communication;
			mFunctionality.ConnectionStateChanged += new EventHandler(OnConnectionStateChanged);
			mFunctionality.Start();
			((LVRtmFunctionality)mFunctionality).RequestMainForm += new LVRtmFunctionality.RequestMainFormHandler(OnRequestMainForm);
		}

		private void OnConnectionStateChanged(object sender, EventArgs e)
		{
			if (mFunctionality.ConnectionState == ConnectionState.NoCardConnected)
			{
				mModuleForm.SetStatusBarTextThreadSafe(ModuleConnectionMode.StandAlone, "");
				mModuleForm.IsStandAlone = true;
			}
			else if (mFunctionality.ConnectionState == ConnectionState.SuccessfullyConnected)
				mModuleForm.SetStatusBarTextThreadSafe(ModuleConnectionMode.Communication, ((LVRtsSettings)RadarApp.GetApp().Settings)[LVRtsSettings.Setting.ConnectionString].ToString());
		}
	}
}
