using System;
using System.Reflection;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio.BeldaVia;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// The RCS module (LVRts.exe rcs): the acquisition server, the RTM connection (stand-alone when
	/// asked or when it works offline) and the RCS main window.
	/// </summary>
	public class RcsModule : RtsModule
	{
		private RcsModuleFrm mModuleForm;

		public RcsModule()
		{
			LVLanguage.Translate += new EventHandler(OnTranslate);
		}

		public override int Initialize()
		{
			InitializeAcq();
			mModuleForm = new RcsModuleFrm();
			mModuleForm.SetStatusBarText(ConnectionMode, ((LVRtmFunctionality)mFunctionality).IP);
			mControls.Add(mModuleForm);
			return 0;
		}

		protected override void InitializeAcq()
		{
			mAcqFactory = new RtsAcqFactory();
			mFunctionality = new RcsFunctionality(mAcqFactory, ConnectionMode == ModuleConnectionMode.StandAlone);
			ConnectionMode = mFunctionality.ConnectionState == ConnectionState.SuccessfullyConnected ? ModuleConnectionMode.Communication : ModuleConnectionMode.StandAlone;
			mFunctionality.Start();
			mFunctionality.RequestMainForm += new LVRtmFunctionality.RequestMainFormHandler(OnRequestMainForm);
		}

		public override void Dispose()
		{
			LVLanguage.Translate -= new EventHandler(OnTranslate);
			if (mFunctionality != null)
			{
				mFunctionality.Stop();
				((RcsFunctionality)mFunctionality).Dispose();
			}
			if (mAcqFactory != null)
				((RtsAcqFactory)mAcqFactory).Dispose();
		}
	}

	/// <summary>RTM side of the RCS module: its name on the RTM display.</summary>
	public class RcsFunctionality : RcsIsarFunctionality
	{
		public RcsFunctionality(IFactory acqFactory, bool bStandAlone) : base(acqFactory, bStandAlone)
		{
		}

		public override string GetFunctionalityModuleName()
		{
			return LVLanguage.GetText("RaltaLia.LVRts.RcsModuleLCD", Assembly.GetExecutingAssembly());
		}
	}
}
