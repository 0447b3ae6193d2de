using System;
using System.Collections.Generic;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;

namespace RaltaLia.Radar.DigitalPulseRadar
{
	/// <summary>
	/// Functionality of the digital pulse radar: connects to the RTM (or runs stand-alone),
	/// checks the DPR cards and writes the module settings at start.
	/// </summary>
	public class LVDprFunctionality : RtsFunctionality, IDisposable
	{
		public LVDprFunctionality(IFactory acqFactory) : this(acqFactory, false)
		{
		}

		/// <param name="bStandAlone">The module runs without an RTM (address 127.0.0.1).</param>
		public LVDprFunctionality(IFactory acqFactory, bool bStandAlone)
		{
			model9431Available.Clear();
			model9431Available.Add("9431-10");
			model9431Available.Add("9431-20");
			model9431Available.Add("9431-30");
			CreateController(acqFactory, bStandAlone);
			if (bStandAlone)
				msIp = "127.0.0.1";
			else
			{
				msIp = ((LVRtsSettings)RadarApp.GetApp().Settings)[LVRtsSettings.Setting.mIpDefault].ToString();
				model = GetXmlAdminSettings().GetDefaultRtmModel();
				ValidateRtmType(Controller.GetType());
			}
			ConnectToRtm();
			mController.SetParameterInfoProvider(mInfoProvider);
		}

		public void Dispose()
		{
			try
			{
				Controller.Disconnect();
				mController = null;
			}
			catch
			{
			}
		}

		/// <summary>Starts the acquisition and, with an RTM, writes every module setting to it.</summary>
		public override void Start()
		{
			base.Start();
			if (msIp != "127.0.0.1")
				RadarApp.GetApp().CurrentModule.Settings.Write();
		}

		public override int GetFunctionalityStartFlagOffset()
		{
			return LVRtsDprParameterInfoProvider.GetStartFlagOffset();
		}

		public override string GetFunctionalityModuleName()
		{
			return Resources.Translation.Strings.RaltaLia_LVRts_LVRtsDprModuleLCD;
		}

		/// <summary>
		/// Reads the DPR register map's base addresses (fixed ones stand-alone) and sets the required
		/// cards 9630, 9631 and 9632 (a 9635 table stands for a 9632).
		/// </summary>
		protected override void Initialize()
		{
			uint[] memInfoBase = msIp != "127.0.0.1" ? Controller.ReadMemory(LVRtsDprParameterInfoProvider.mStartAddress, 5) : new uint[] { 1, 2, 3, 4 };
			mInfoProvider = new LVRtsDprParameterInfoProvider(new ulong[] { memInfoBase[0], memInfoBase[2], memInfoBase[3] });
			mController.SetParameterInfoProvider(mInfoProvider);
			cardsRequired.Clear();
			cardsRequired.Add(RtmParameter.Card9630);
			cardsRequired.Add(RtmParameter.Card9631);
			cardsRequired.Add(RtmParameter.Card9632);
			equivalentCards.Clear();
			equivalentCards.Add(Cards.CARD_9632, new List<Cards> { Cards.CARD_9635 });
		}
	}
}
