/*
 * Builds the module's list of typed settings and sends changes to the Rtm controller. Each setting
 * is tagged with an integer id taken from the Setting enum. The base class raises
 * OnSettingsChanged with the changed LVSetting as sender, and that handler forwards it to Write.
 * Write looks up the controller once and caches it in mRtmIo. Only the GetData setting is written
 * to the controller; every other id just logs a trace line. The color, Scale and Persistence
 * entries carry the "OScope" category, which the settings form uses to pick the entries it shows.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels.Tcp;

using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia.Data.Rtt;

using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;

using RaltaLia.Windows.Forms;



namespace RaltaLia.Instruments.LVOScope
{
	public class LVOScopeModuleSettings : LVCommonSettings
	{
		public enum Scale
		{
			#region Valeurs d'énumération
			[Description("LKEY_13")]
			_0_5,
			[Description("LKEY_14")]
			_1_0,
			[Description("LKEY_15")]
			_2_0
			#endregion
		}

		public enum Persistence
		{
			#region Valeurs d'énumération
			[Description("LKEY_52")]
			Off = 1,
			[Description("LKEY_53")]
			_6_Traces = 6,
			[Description("LKEY_54")]
			_12_Traces = 12,
			[Description("LKEY_55")]
			_18_Traces = 18,
			[Description("LKEY_56")]
			_24_Traces  = 24
			#endregion
			}

		/// <summary>
		/// Each member, cast to int, is both the id given to one LVSetting in the constructor and
		/// the key used by the typed indexer, so adding a member needs a matching mSettings entry.
		/// </summary>
		public enum Setting
		{
			#region Valeurs d'énumération
			GetData,
			Range,
			RangeGateDistance,
			Scale,
			Status,
			Azimuth,
			CurveColor,
			GridColor,
			AxisColor,
			BackgroundColor,
			Persistence
			#endregion
		}

		/// <summary>
		/// Null until the first Write, which fills it from the application's acquisition factory
		/// and reuses it afterwards.
		/// </summary>
		protected IIo mRtmIo;

		public LVOScopeModuleSettings()
		{
			mSettings.Add(new LVSetting(0, (int) Setting.GetData, typeof(int)));
			mSettings.Add(new LVSetting(LVTrackerInfoData.TrackerRange.Range7_2, (int) Setting.Range, typeof(LVTrackerInfoData.TrackerRange)));
			mSettings.Add(new LVSetting(0.0f, (int) Setting.RangeGateDistance, typeof(float)));
			mSettings.Add(new LVComboBoxSetting(Scale._1_0, (int) Setting.Scale, "LKEY_17", "LKEY_16", "LKEY_18", typeof(Scale), new LVSettingCategory[] { new LVSettingCategory("OScope")}));			
			mSettings.Add(new LVSetting(LVTrackerInfoData.TrackerStatus.Manual, (int) Setting.Status, typeof(LVTrackerInfoData.TrackerStatus)));
			mSettings.Add(new LVSetting(0, (int) Setting.Azimuth, typeof(int)));			
			mSettings.Add(new LVSetting(System.Drawing.Color.Turquoise, (int) Setting.CurveColor, "LKEY_24", "LKEY_19", "LKEY_25", typeof(System.Drawing.Color), new LVSettingCategory[] { new LVSettingCategory("OScope") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }));
			mSettings.Add(new LVSetting(System.Drawing.Color.Gray, (int) Setting.GridColor, "LKEY_37", "LKEY_19", "LKEY_38", typeof(System.Drawing.Color), new LVSettingCategory[] { new LVSettingCategory("OScope") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }));
			mSettings.Add(new LVSetting(System.Drawing.Color.White, (int) Setting.AxisColor, "LKEY_22", "LKEY_19", "LKEY_23", typeof(System.Drawing.Color), new LVSettingCategory[] { new LVSettingCategory("OScope") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }));
			mSettings.Add(new LVSetting(System.Drawing.Color.Black, (int) Setting.BackgroundColor, "LKEY_20", "LKEY_19", "LKEY_21", typeof(System.Drawing.Color), new LVSettingCategory[] { new LVSettingCategory("OScope") }, null, new IValidater[] { new LVTypeValidater(typeof(System.Drawing.Color)) }));
			mSettings.Add(new LVComboBoxSetting(Persistence.Off, (int) Setting.Persistence, "LKEY_57", "LKEY_16", "LKEY_58", typeof(Persistence), new LVSettingCategory[] { new LVSettingCategory("OScope")}));			
		}

		public new LVSetting this[Setting s]
		{
			get { return base[(int) s]; }
		}

		public override void Write()
		{
			Write(this[Setting.GetData]);
		}

		public override void Write(LVSetting aSetting)
		{
			if (null == mRtmIo)
			{
				mRtmIo = 
					(IIo) ((LVOScope.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController)));
			}

			try
			{
				if ((int) Setting.GetData == aSetting.Id)
				{
					// The int value is cast to uint in the default unchecked context, so a
					// negative value such as -1 would arrive as 4294967295.
					mRtmIo.Write(RtmParameter.DynamicSpillCompensationMinAmplitude, (uint) ((int) aSetting.Value));
				}
				else
				{
					Trace.WriteLine("Paramètre ne s'écrivant pas sur le Rtm.");
				}
			}
			catch (Exception e)
			{
				// Errors from the write are only traced and not rethrown; the controller lookup
				// above sits outside this try, so its exceptions still reach the caller.
				Trace.WriteLine(e.Message);
			}
		}

		protected override void OnSettingsChanged(object sender, EventArgs e)
		{
			Write((LVSetting) sender);
		}
	}
}
