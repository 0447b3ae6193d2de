/*
 * Defines the digital pulse radar module's seven settings, each with its default, translation
 * keys, choice enums and validators, and sends their values to the acquisition controller as
 * 32-bit words. Write() pushes every setting in turn through Write(setting). Write(setting) maps
 * the setting's id to an RtmParameter and converts the value to a uint. Each change reported
 * through OnSettingsChanged writes only the setting that changed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using RaltaLia.Acq;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.Acq.Rtm;
using RaltaLia.RadarCommon;
using RaltaLia.X;

namespace RaltaLia.Radar.DigitalPulseRadar
{
	public class LVRtsDprModuleSettings : LVCommonSettings
	{
		/// <summary>
		/// The controller is fetched again from the current module's factory on every
		/// single-setting write.
		/// </summary>
		private IIo mRtmIo;

		/// <summary>
		/// This indexer is typed by the enum and forwards the enum's integer value to the base
		/// indexer.
		/// </summary>
		public LVSetting this[LVRtsDprModuleSettings.Setting s]
		{
			get{return base[(int)s];}
		}
		/// <summary>
		/// The underlying integers are what reach the controller, so Off, On and Hold are sent as
		/// 0, 1 and 2.
		/// </summary>
		public enum HoldOnOffEnum
		{[Description("LKEY_187")] Off=0, [Description("LKEY_186")] On=1, [Description("LKEY_185")] Hold=2,};
		public enum OnOffResetEnum { [Description("LKEY_166")] Off=0, [Description("LKEY_180")] On=1, [Description("LKEY_181")] Reset=2,};
		/// <summary>
		/// The controller receives Inverted as 0 and Normal as 1.
		/// </summary>
		public enum COP{ [Description("LKEY_183")]Inverted=0, [Description("LKEY_182")]Normal=1, };

		/// <summary>
		/// The settings are added in a different order from the Setting enum, and each one carries
		/// its enum value as its id.
		/// </summary>
		public LVRtsDprModuleSettings()
		{
			mSettings.Add(
				new LVComboBoxSetting(HoldOnOffEnum.On, (int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate,"LKEY_158", "LKEY_163", "LKEY_159", typeof(HoldOnOffEnum),
				new LVSettingCategory[]{new LVSettingCategory("General")}
				, null
				, null
				));

			mSettings.Add(
				new LVComboBoxSetting(LVRtsDprModuleSettings.COP.Normal, (int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity,"LKEY_165", "LKEY_163", "LKEY_251", typeof(COP),
				new LVSettingCategory[]{new LVSettingCategory("General")}
				, null
				, null
				));

			mSettings.Add(
				new LVComboBoxSetting(OnOffEnum.Off, (int)LVRtsDprModuleSettings.Setting.Stc, "LKEY_155","LKEY_163", "LKEY_156",typeof(OnOffEnum),
				new LVSettingCategory[]{new LVSettingCategory("General")}
				, null
				, null
				));

			// PpiGain defaults to 0.5 and must be a float from 0 to 10.
			mSettings.Add(
				new LVSetting(0.5f,(int)LVRtsDprModuleSettings.Setting.PpiGain,"LKEY_70", "LKEY_163", "LKEY_157", typeof(float),
				new LVSettingCategory[]{new LVSettingCategory("General")}
				, null
				, new IValidater[]{new LVTypeValidater(typeof(float)), new LVDomainValidater(0.0f, 10.0f)}
				));

			mSettings.Add(
				new LVComboBoxSetting(OnOffEnum.Off, (int)LVRtsDprModuleSettings.Setting.Noise, "LKEY_150", "LKEY_164", "LKEY_151", typeof(OnOffEnum),
				new LVSettingCategory[]{new LVSettingCategory("General")}
				, null
				, null
				));

			// NoiseLevel is entered as a value from 0 to 100 and is scaled down before it is
			// written.
			mSettings.Add(
				new LVSetting(0.0f, (int)LVRtsDprModuleSettings.Setting.NoiseLevel, "LKEY_267", "LKEY_164", "LKEY_152", typeof(float),
				new LVSettingCategory[]{new LVSettingCategory("General")}
				, null
				, new IValidater[]{new LVTypeValidater(typeof(float)), new LVDomainValidater(0.0f, 100.0f)}
				));

			// Faults is built with an empty validator array and gets no category or translation
			// keys here.
			mSettings.Add(
				new LVSetting(new LVDprFaults(),(int)LVRtsDprModuleSettings.Setting.Faults, typeof(LVDprFaults), new IValidater[0]));
		}
		public override void Write()
		{
			Write(this[Setting.BaselineAdjustementUpdate]);
			Write(this[Setting.PpiGain]);
			Write(this[Setting.Noise]);
			Write(this[Setting.NoiseLevel]);
			Write(this[Setting.Stc]);
			Write(this[Setting.Faults]);
			Write(this[Setting.ComparatorOutputPolarity]);
		}
		public override unsafe void Write(LVSetting setting)
		{
			mRtmIo = (RaltaLia.Acq.IIo)(RadarApp.GetApp().CurrentModule).AcqFactory.GetInstanceOf(typeof(RaltaLia.Acq.Rtm.IRtmController));
			// Only failures inside this block are caught, so an exception thrown by the controller
			// lookup above reaches the caller.
			try
			{
				LVRtsDprModuleSettings.Setting s = (LVRtsDprModuleSettings.Setting)setting.Id;
				switch(s)
				{
					case Setting.BaselineAdjustementUpdate:
						mRtmIo.Write(RtmParameter.Baseline,(uint)((OnOffEnum)setting.Value));
						break;
					case Setting.PpiGain:
						float gain = (float)setting.Value;
						// The float's IEEE 754 bit pattern is sent rather than a converted
						// integer, so 0.5 becomes 0x3F000000 and not 0.
						uint gainBits = *((uint*)&gain);
						mRtmIo.Write(RtmParameter.PpiGain , gainBits );
						break;
					case Setting.Noise:
						mRtmIo.Write(RtmParameter.Noise, (uint)(OnOffEnum)setting.Value);
						break;
					case Setting.NoiseLevel:
						float noiseLevel = (float)setting.Value;
						// An entry of 50 becomes 0.5f here, which is sent as 0x3F000000.
						noiseLevel = noiseLevel / 100;
						uint noiseLevelBits = *((uint*)&noiseLevel);
						mRtmIo.Write(RtmParameter.NoiseLevel , noiseLevelBits);
						break;
					case Setting.Stc:
						mRtmIo.Write(RtmParameter.Stc, (uint)(OnOffEnum)setting.Value);
						break;
					case Setting.Faults:
						mRtmIo.Write(RtmParameter.StatusMask, (uint)((LVDprFaults)setting.Value).Faults);
						break;
					case Setting.ComparatorOutputPolarity:
						mRtmIo.Write(RtmParameter.ComparatorOutputPolarity, (uint)(COP)setting.Value);
						break;
				}
			}
			catch(Exception e)
			{
				// A failed cast or write is only traced, so the stored setting keeps its new value
				// even though the controller may not have it.
				Trace.WriteLine(e.Message);
			}
		}
		protected override void OnSettingsChanged(object sender, EventArgs args)
		{
			// The sender is the setting that changed, so only that one value is sent to the
			// controller.
			Write((LVSetting)sender);
		}
		/// <summary>
		/// These values act as the setting ids and as the indices passed to the base indexer.
		/// </summary>
		public enum Setting
		{ 
			NoiseLevel, 
			Noise, 
			ComparatorOutputPolarity, 
			PpiGain, 
			BaselineAdjustementUpdate, 
			Stc, 
			Faults,
		};
	}
}
