/*
 * Holds the real-time scope settings for one acquisition module type and pushes the time-related
 * ones to the hardware. The constructor narrows the allowed time bases by module type, routes the
 * change events of most settings to OnSettingsChanged, and sets the initial visibility. Each
 * change first goes to Write(string). Write looks up the connected acquisition controller and
 * derives one period from either the time base or the XY sampling. It then writes that period or
 * the refresh state to the register set matching the module type, and Chirp modules also drive the
 * chirp controller. After the write, the handler recomputes the derived scale values and the
 * visibility and read-only flags that depend on XY mode, channel state, averaging, persistence and
 * memories.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.SyriLio;
using RaltaLia.Settings;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.ScopeRts;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data.Apr;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.SyriLio.BeldaVia.Data.Rtt;

using System.Diagnostics;

using RaltaLia.Instruments.Scope;

namespace RaltaLia.Instruments.Scope
{
	/// <summary>
	/// Adds custom scale, custom time base, custom sampling, trigger and cursor values, kept in
	/// plain fields, to the base scope settings. The base indexer this[name] reaches them by
	/// property name, which is how UpdateInterface toggles their visibility.
	/// </summary>
	public class ScopeRtsNewSettings : ScopeNewSettings
	{
		#region PROPERTIES

		/// <summary>
		/// The initial values match the DefaultValue attributes below (MilliVoltDiv, 5), so a fresh
		/// instance starts at the declared defaults.
		/// </summary>
		private ScopeNewSettings.CustomScaleUnitEnum ch1CustomScaleUnit = ScopeNewSettings.CustomScaleUnitEnum.MilliVoltDiv;
		private float ch1CustomScaleValue = 5;

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 14, "LKEY_37", "LKEY_99", "")]
		[DefaultValue(CustomScaleUnitEnum.MilliVoltDiv)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		public ScopeNewSettings.CustomScaleUnitEnum Ch1CustomScaleUnit
		{
			get { return this.ch1CustomScaleUnit; }
			set { this.ch1CustomScaleUnit = value; }
		}

		/// <summary>
		/// Validation bounds the entry to -9999..9999 and shows one decimal.
		/// </summary>
		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 14, "LKEY_37", "LKEY_99", "")]
		[DefaultValue(5f)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(10f, 1f)]
		[Validation(typeof(float), -9999f, 9999f, "0.0")]
		public float Ch1CustomScaleValue
		{
			get { return this.ch1CustomScaleValue; }
			set { this.ch1CustomScaleValue = value; }
		}

		/// <summary>
		/// Channel 2 mirrors channel 1. These fields only become visible while Ch2Scale is Custom.
		/// </summary>
		private ScopeNewSettings.CustomScaleUnitEnum ch2CustomScaleUnit = ScopeNewSettings.CustomScaleUnitEnum.MilliVoltDiv;
		private float ch2CustomScaleValue = 5;

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 13, "LKEY_43", "LKEY_99", "")]
		[DefaultValue(CustomScaleUnitEnum.MilliVoltDiv)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		public ScopeNewSettings.CustomScaleUnitEnum Ch2CustomScaleUnit
		{
			get { return this.ch2CustomScaleUnit; }
			set { this.ch2CustomScaleUnit = value; }
		}

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 13, "LKEY_43", "LKEY_99", "")]
		[DefaultValue(5f)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(10f, 1f)]
		[Validation(typeof(float), -9999f, 9999f, "0.0")]
		public float Ch2CustomScaleValue
		{
			get { return this.ch2CustomScaleValue; }
			set { this.ch2CustomScaleValue = value; }
		}

		/// <summary>
		/// Write combines these into a custom period: the value times the unit enum's integer. For
		/// example, 0.2 with a unit whose integer were 1000 gives 200, which is then divided by 1e9
		/// before being sent.
		/// </summary>
		private ScopeNewSettings.CustomTimeBaseUnitEnum customTimeBaseUnit = ScopeNewSettings.CustomTimeBaseUnitEnum.MicroSecondsPerDiv;
		private float customTimeBaseValue = 0.2f;

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 6, "LKEY_89", "LKEY_101", "")]
		[DefaultValue(CustomTimeBaseUnitEnum.MicroSecondsPerDiv)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		public ScopeNewSettings.CustomTimeBaseUnitEnum CustomTimeBaseUnit
		{
			get { return this.customTimeBaseUnit; }
			set { this.customTimeBaseUnit = value; }
		}

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 6, "LKEY_89", "LKEY_101", "")]
		[DefaultValue(0.2f)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(10f, 1f)]
		[Validation(typeof(float), -9999f, 9999f, "0.000")]
		public float CustomTimeBaseValue
		{
			get { return this.customTimeBaseValue; }
			set { this.customTimeBaseValue = value; }
		}

		/// <summary>
		/// In Write, a custom XY sampling becomes value times unit integer times 50. With the
		/// default 5 and a unit integer U, that is 250·U.
		/// </summary>
		private ScopeNewSettings.CustomSamplingUnitEnum customSamplingUnit = ScopeNewSettings.CustomSamplingUnitEnum.MicroSeconds;
		private float customSamplingValue = 5;

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 6, "LKEY_170", "LKEY_239", "")]
		[DefaultValue(CustomSamplingUnitEnum.MicroSeconds)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		public ScopeNewSettings.CustomSamplingUnitEnum CustomSamplingUnit
		{
			get { return this.customSamplingUnit; }
			set { this.customSamplingUnit = value; }
		}

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 6, "LKEY_170", "LKEY_239", "")]
		[DefaultValue(5f)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(10f, 1f)]
		[Validation(typeof(float), -9999f, 9999f, "0.0")]
		public float CustomSamplingValue
		{
			get { return this.customSamplingValue; }
			set { this.customSamplingValue = value; }
		}

		private ScopeNewSettings.SourceEnum trigSource = ScopeNewSettings.SourceEnum.Ch1;

		[Translation("RaltaLia.Instruments.Scope.Resources.Translation.Strings", 5, "LKEY_92", "LKEY_93", "")]
		[DefaultValue(ScopeNewSettings.SourceEnum.Ch1)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		public ScopeNewSettings.SourceEnum TrigSource
		{
			get { return this.trigSource; }
			set { this.trigSource = value; }
		}

		/// <summary>
		/// UpdateReadOnly locks the trigger level in XY mode, and the trigger slope too.
		/// </summary>
		private float trigLevel = 0;

		[Translation("RaltaLia.Instruments.Scope.Resources.Translation.Strings", 5, "LKEY_92", "LKEY_94", "")]
		[DefaultValue(0f)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Step(10f, 1f)]
		[Validation(typeof(float), -9999f, 9999f, "0.0")]
		public float TrigLevel
		{
			get { return this.trigLevel; }
			set { this.trigLevel = value; }
		}

		private SlopeEnum trigSlope = SlopeEnum.Rising;

		[Translation("RaltaLia.Instruments.Scope.Resources.Translation.Strings", 5, "LKEY_92", "LKEY_95", "")]
		[DefaultValue(SlopeEnum.Rising)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		public ScopeNewSettings.SlopeEnum TrigSlope
		{
			get { return this.trigSlope; }
			set { this.trigSlope = value; }
		}

		private ScopeNewSettings.CursorsEnum cursors = ScopeNewSettings.CursorsEnum.None;

		[Translation("RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings", 2, "LKEY_97", "LKEY_106", "")]
		[DefaultValue(ScopeNewSettings.CursorsEnum.None)]
		[Localizable(true), Browsable(true), ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		public ScopeNewSettings.CursorsEnum Cursors
		{
			get { return this.cursors; }
			set { this.cursors = value; }
		}
		#endregion

		/// <summary>
		/// Chooses the allowed time-base list in the constructor and the register set Write
		/// targets. It is assigned only in the constructor.
		/// </summary>
		RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType moduleType;
		/// <summary>
		/// Null when the one-argument constructor is used. In that case Write skips the chirp
		/// connection check.
		/// </summary>
		RaltaLia.SyriLio.BeldaVia.IChirpController chirpController;

		#region CTOR

		/// <summary>
		/// The allowed values are restricted first, then every handler is attached, and
		/// UpdateInterface runs last. chirpController is still null throughout this body, because
		/// the two-argument constructor assigns it only after this body returns.
		/// </summary>
		public ScopeRtsNewSettings(RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType type)
		{
			this.moduleType = type;

			// Modify settings
			if (this.moduleType == RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Chirp)
			{
				// The Chirp list runs from 100 us to 5 ms plus ChirpSpecial, exactly the cases
				// GetChirpTimeBase encodes.
				this["TimeBase"].AllowedEnumValues = new object[] { ScopeNewSettings.TimeBaseEnum._100_us, ScopeNewSettings.TimeBaseEnum._200_us, ScopeNewSettings.TimeBaseEnum._500_us, ScopeNewSettings.TimeBaseEnum._1_ms, ScopeNewSettings.TimeBaseEnum._2_ms, ScopeNewSettings.TimeBaseEnum._5_ms, ScopeNewSettings.TimeBaseEnum.ChirpSpecial };
			}
			else
			{
				// Only this list includes Custom, the value that makes the custom time-base fields
				// visible in UpdateInterface.
				this["TimeBase"].AllowedEnumValues = new object[] { ScopeNewSettings.TimeBaseEnum._200_ns, ScopeNewSettings.TimeBaseEnum._500_ns,
				    ScopeNewSettings.TimeBaseEnum._1_us, ScopeNewSettings.TimeBaseEnum._2_us, ScopeNewSettings.TimeBaseEnum._5_us, ScopeNewSettings.TimeBaseEnum._10_us, 
				    ScopeNewSettings.TimeBaseEnum._20_us, ScopeNewSettings.TimeBaseEnum._50_us, ScopeNewSettings.TimeBaseEnum._100_us, ScopeNewSettings.TimeBaseEnum._200_us, 
				    ScopeNewSettings.TimeBaseEnum._500_us, ScopeNewSettings.TimeBaseEnum._1_ms,ScopeNewSettings.TimeBaseEnum._2_ms, ScopeNewSettings.TimeBaseEnum._5_ms, 
				    ScopeNewSettings.TimeBaseEnum._10_ms, ScopeNewSettings.TimeBaseEnum._20_ms, ScopeNewSettings.TimeBaseEnum._50_ms, ScopeNewSettings.TimeBaseEnum._100_ms,
				    ScopeNewSettings.TimeBaseEnum._200_ms, ScopeNewSettings.TimeBaseEnum.Custom };
			}
			
			// Ch1
			this["Ch1Input"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Ch1Invert"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Ch1Scale"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Ch1Coupling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// Ch2
			this["Ch2Input"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Ch2Invert"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Ch2Scale"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Ch2Coupling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// extensions de canal
			this["ChExtVisible"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["ChExtScale"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["ChExtCoupling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			// The external channel scale is limited to fixed steps from 5 mV to 5 V. No Custom is
			// offered, so it has no custom scale fields.
			this["ChExtScale"].AllowedEnumValues = new object[] { ScopeNewSettings.Scale._5_mV, ScopeNewSettings.Scale._10_mV, ScopeNewSettings.Scale._20_mV, ScopeNewSettings.Scale._50_mV, ScopeNewSettings.Scale._100_mV, ScopeNewSettings.Scale._200_mV, ScopeNewSettings.Scale._500_mV, ScopeNewSettings.Scale._1_V, ScopeNewSettings.Scale._2_V, ScopeNewSettings.Scale._5_V };

			// Channel math
			this["ChMathFonction"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// XY mode
			this["XYMode"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// Display
			this["DisplayMode"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			// These display settings never reach the hardware. For them the handler only refreshes
			// read-only flags; for example, Average and Persistence lock each other.
			this["Average"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Persistence"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["ViewMemories"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["ShowLastAcq"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["Cursors"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["CurrentData"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// Base temps
			this["TimeBase"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			// The time-base names here and the XY sampling names below are the ones Write turns
			// into a new conversion period.
			this["CustomTimeBaseValue"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["CustomTimeBaseUnit"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// XY SamplingRate
			this["XYSampling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["CustomSamplingValue"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["CustomSamplingUnit"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

			// Trigger
			this["TrigSource"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["TrigLevel"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			this["TrigSlope"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			
			// Refresh
			this["RefreshMode"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
			
			// Handlers fire only on later changes, so without this call the visibility would not
			// reflect the initial values until the first change.
			this.UpdateInterface();
			
		}

		/// <summary>
		/// The Chirp branches of Write call RefreshScope and ScopeTimebase on the controller stored
		/// here.
		/// </summary>
		public ScopeRtsNewSettings(RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType type, IChirpController chirpCtrl)
			: this(type)
		{
			this.chirpController = chirpCtrl;
		}
		#endregion

		#region FONCTION UTILITAIRE
			/// <summary>
			/// Restores a fixed starting state through the indexer. This includes the derived
			/// values TimeBaseVal (0.001, next to TimeBase 1 ms) and ScaleValCh1/Ch2 (0.005, next
			/// to the 5 mV scales).
			/// </summary>
			public void ResetSettings()
		{
			// Ch1
			this["Ch1Input"].Value = ScopeNewSettings.OnOffEnum.On;
			this["Ch1Invert"].Value = ScopeNewSettings.OnOffEnum.Off;
			this["Ch1Scale"].Value = ScopeNewSettings.Scale._5_mV;
			this["Ch1Coupling"].Value = ScopeNewSettings.AcDcEnum.AC;
			this["Position1"].Value = 0.5f;
			this["PositionX"].Value = 0.5f;

			// Ch2
			this["Ch2Input"].Value = ScopeNewSettings.OnOffEnum.On;
			this["Ch2Invert"].Value = ScopeNewSettings.OnOffEnum.Off;
			this["Ch2Scale"].Value = ScopeNewSettings.Scale._5_mV;
			this["Ch2Coupling"].Value = ScopeNewSettings.AcDcEnum.AC;
			this["Position2"].Value = 0.5f;

			// Base temps
			this["TimeBase"].Value = ScopeNewSettings.TimeBaseEnum._1_ms;
			this["XYSampling"].Value = ScopeNewSettings.XYSamplingEnum._20_ms;

			// Extensions
			this["ChExtVisible"].Value = ScopeNewSettings.OnOffEnum.Off;
			this["ChExtScale"].Value = ScopeNewSettings.Scale._5_mV;
			this["TrigSource"].Value = ScopeNewSettings.SourceEnum.Ch1;
			this["TrigLevel"].Value = 0f;
			this["TrigSlope"].Value = ScopeNewSettings.SlopeEnum.Rising;
			this["ChExtCoupling"].Value = ScopeNewSettings.AcDcEnum.AC;
			this["TrigPosition"].Value = 0.5f;
			this["ViewMemories"].Value = ScopeNewSettings.ViewMemoriesEnum.Off;
			this["ShowLastAcq"].Value = ScopeNewSettings.OnOffEnum.On;

			// Memories
			this["Mem1Enabled"].Value = EnabledDisabledEnum.Disabled;
			this["Mem2Enabled"].Value = EnabledDisabledEnum.Disabled;
			this["EnabledLastAcq"].Value = EnabledDisabledEnum.Disabled;
			this["PositionM1Ch1"].Value = 0.5f;
			this["PositionM1Ch2"].Value = 0.5f;
			this["PositionM2Ch1"].Value = 0.5f;
			this["PositionM2Ch2"].Value = 0.5f;

			// Channel Math
			this["ChMathFonction"].Value = ChannelMath.None;
			this["PositionMath"].Value = 0.5f;

			// Cursors
			this["Cursors"].Value = ScopeNewSettings.CursorsEnum.None;
			this["CurrentData"].Value = ScopeNewSettings.CurrentDataEnum.LastAcquisition;
			
			// Affichage
			this["XYMode"].Value = ScopeNewSettings.OnOffEnum.Off;
			this["DisplayMode"].Value = ScopeNewSettings.DisplayModeEnum.Normal;
			this["Persistence"].Value = ScopeNewSettings.PersistenceEnum.Off;

			// ScopeTimeBase
			this["TimeBaseVal"].Value = 0.001f;
			this["ScaleValCh1"].Value = 0.005f;
			this["ScaleValCh2"].Value = 0.005f;

		}

		/// <summary>
		/// Sets visibility, then read-only flags. Each custom pair shows only while its selector is
		/// Custom, TimeBase shows while XY is Off, and XYSampling shows while XY is On.
		/// </summary>
		public void UpdateInterface()
		{
			this["Ch1CustomScaleUnit"].Visible = (this.Ch1Scale == RaltaLia.Instruments.Scope.ScopeNewSettings.Scale.Custom);
			this["Ch1CustomScaleValue"].Visible = (this.Ch1Scale == RaltaLia.Instruments.Scope.ScopeNewSettings.Scale.Custom);

			this["Ch2CustomScaleUnit"].Visible = (this.Ch2Scale == RaltaLia.Instruments.Scope.ScopeNewSettings.Scale.Custom);
			this["Ch2CustomScaleValue"].Visible = (this.Ch2Scale == RaltaLia.Instruments.Scope.ScopeNewSettings.Scale.Custom);

			this["ChExtVisible"].Visible = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.Off);
			this["ChExtScale"].Visible = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.Off);
			this["ChExtCoupling"].Visible = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.Off);

			this["TimeBase"].Visible = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.Off);
			this["XYSampling"].Visible = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);

			// The custom time-base fields need both Custom and XY Off, because in XY mode Write
			// uses the sampling period instead.
			this["CustomTimeBaseUnit"].Visible = (this.TimeBase == RaltaLia.Instruments.Scope.ScopeNewSettings.TimeBaseEnum.Custom && this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.Off);
			this["CustomTimeBaseValue"].Visible = (this.TimeBase == RaltaLia.Instruments.Scope.ScopeNewSettings.TimeBaseEnum.Custom && this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.Off);
			
			this["CustomSamplingUnit"].Visible = (this.XYSampling == RaltaLia.Instruments.Scope.ScopeNewSettings.XYSamplingEnum.Custom && this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);
			this["CustomSamplingValue"].Visible = (this.XYSampling == RaltaLia.Instruments.Scope.ScopeNewSettings.XYSamplingEnum.Custom && this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);

			this.UpdateReadOnly();
		}

		/// <summary>
		/// The flags depend only on the current values, so running this twice gives the same
		/// result. OnSettingsChanged relies on that when it calls it again after UpdateInterface.
		/// </summary>
		public void UpdateReadOnly()
		{
			// Channel Input
			this["Ch1Input"].ReadOnly = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);
			this["Ch2Input"].ReadOnly = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);
		
			this["ChExtCoupling"].ReadOnly = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);
			// Channel math locks when IsAtLeastOneChannelOff reports true or when XY mode is on.
			this["ChMathFonction"].ReadOnly = this.IsAtLeastOneChannelOff() || (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);

			// Under the same channel condition, XY mode cannot be toggled.
			this["XYMode"].ReadOnly = this.IsAtLeastOneChannelOff();

			// Average is read-only when 'Persistence <> OFF'
			this["Average"].ReadOnly = ((this.Persistence != RaltaLia.Instruments.Scope.ScopeNewSettings.PersistenceEnum.Off) ? true : false);
			// Persistence is read-only when 'Average <> OFF'
			this["Persistence"].ReadOnly = ((this.Average != RaltaLia.Instruments.Scope.ScopeNewSettings.Averaging.Off) ? true : false);

			// ViewMemories is read-only when XY=ON or ( Mem1=Disabled and Mem2=Disabled)
			this["ViewMemories"].ReadOnly = ((this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On) || ((this.Mem1Enabled == EnabledDisabledEnum.Disabled) && (this.Mem2Enabled == EnabledDisabledEnum.Disabled)));
			// ShowLastAcq follows EnabledLastAcq the way ViewMemories follows the two memory
			// flags.
			this["ShowLastAcq"].ReadOnly = ( (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On) || (this.EnabledLastAcq == EnabledDisabledEnum.Disabled));

			this["TrigLevel"].ReadOnly = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);
			this["TrigSlope"].ReadOnly = (this.XYMode == RaltaLia.Instruments.Scope.ScopeNewSettings.OnOffEnum.On);
			
		}
		#endregion

		#region GESTIONNAIRE D'EVENEMENTS

		/// <summary>
		/// Sends the change to the hardware first, so Write reads the value just set. It is the
		/// handler for every subscription made in the constructor.
		/// </summary>
		public void OnSettingsChanged(object sender, RaltaLia.Settings.SettingEventArgs args)
		{
			this.Write(args.Setting.PropertyName);
			int value;
			switch (args.Setting.PropertyName)
			{
				case "Ch1Scale":
					// The scale enum's integer is divided by 1000. For example, an enum whose
					// integer is 200 gives ScaleValCh1 = 0.2.
					value = ((int)this["Ch1Scale"].Value) ;
					ScaleValCh1 = value / 1000.0f;
					this.UpdateInterface();
					break;
				case "Ch2Scale":
					value = ((int)this["Ch2Scale"].Value) ;
					ScaleValCh2 = value / 1000.0f;
					this.UpdateInterface();
					break;
				
				// Here time base and XY sampling changes only affect the visibility of their
				// Custom fields. The register write already happened in Write above.
				case "TimeBase":
				case "XYSampling":
					this.UpdateInterface();
					break;
					//XY mode
				case "XYMode":
					this.UpdateInterface();
					break;
			}

			// Runs for every setting, which covers those without a case, such as Average,
			// Persistence and Ch1Input, whose changes alter read-only flags.
			this.UpdateReadOnly();
		}
		#endregion

		#region Fonction d'écriture

		/// <summary>
		/// Writes every setting the hardware holds: the sampling period, then the refresh state.
		/// </summary>
		public override void Write()
		{
			this.Write("TimeBase");
			this.Write("RefreshMode");
		}

		/// <summary>
		/// Re-sends only the refresh state. For a running scope this also recomputes TimeBaseVal
		/// and, on Chirp, asks the controller to refresh.
		/// </summary>
		public void Refresh()
		{
			this.Write("RefreshMode");
		}

		/// <summary>
		/// Every call rebuilds the period from the current settings, whichever setting is named. It
		/// then sends either the refresh state or that period. A failed controller lookup, a
		/// disconnected controller or a disconnected chirp controller makes it return without
		/// writing.
		/// </summary>
		public override void Write(string setting)
		{
			RaltaLia.Acq.IIo acqModule = null;
			bool exist = true;

			RaltaLia.LVModule module;

			try
			{
				// The module lookup and the factory call are both inside the try. An exception is
				// traced and leaves exist false.
				module = RaltaLia.Instruments.Scope.Scope.GetApp().Module;

				acqModule = (RaltaLia.Acq.IIo)module.AcqFactory.GetInstanceOf(typeof(IRtmController));
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				exist = false;
			}

			// exist is tested first, so the null acqModule from a failed lookup is never
			// dereferenced.
			if ((!exist) || (!((IRtmController)acqModule).IsConnected)) 
				return;

			// Pour le chirp, vérifier le statut du controlleur
			if (this.chirpController != null)
				if (!this.chirpController.IsConnected)
					return;

			// The enum's integer is the period itself. For Custom it becomes value times unit
			// integer; for example, 0.2 with a unit integer of 1000 gives 200.
			float timeBase = (int)this.TimeBase;
			if (timeBase == (int)ScopeNewSettings.TimeBaseEnum.Custom)
			{
				timeBase = this.CustomTimeBaseValue * (int)this.CustomTimeBaseUnit;
			}

			float xySampling = (int)this.XYSampling;
			if (xySampling == (int)ScopeNewSettings.XYSamplingEnum.Custom)
			{
				// The custom sampling period carries an extra factor of 50. For example, 5 with a
				// unit integer of 1000 gives 250000.
				xySampling = this.CustomSamplingValue * (int)this.CustomSamplingUnit * 50;
			}

			// tempsBase is the one period the hardware receives: the time base outside XY mode,
			// and the sampling period in XY mode.
			float tempsBase;
			if (this.XYMode == ScopeNewSettings.OnOffEnum.Off)
			{
				tempsBase = timeBase;
			}
			else
			{
				tempsBase = xySampling;
			}

			int mode;
			float val;
			uint rtmVal;
			try
			{
				switch (setting)
				{
					case "RefreshMode":
						// Any mode other than Stopped sends 1. Only a running scope updates
						// TimeBaseVal, so a stopped one keeps its last value.
						if (this.RefreshMode != ScopeNewSettings.RefreshModeEnum.Stopped)
						{
							mode = 1;
							// The period is divided by 1e9. For example, 1000000 gives 0.001, the
							// value ResetSettings pairs with TimeBase 1 ms.
							this.TimeBaseVal = tempsBase / 1000000000.0f;
						}
						else
							mode = 0;
						switch (this.moduleType)
						{
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Apr:
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Rpaa:
								// Apr and Rpaa share the Apr register map.
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.Rtm_Refresh, (uint)mode);
								break;
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Chirp:	
								// Chirp uses the Apr refresh register and asks the chirp
								// controller to refresh only when starting. Stopping skips the
								// controller.
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.Rtm_Refresh, (uint)mode);
								if (mode == 0)
									break;
								this.chirpController.RefreshScope();
								break;
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Dpr:
								// Dpr and Rtt each use their own register map for the same refresh
								// value.
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Dpr.RtmParameter.Dpr_RefreshMode, (uint)mode);
								break;
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Rtt:
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Rtt.RtmParameter.Rtt_RefreshMode, (uint)mode);
								break;
						}
						break;
					// XYMode is listed here because switching it changes which period tempsBase
					// holds.
					case "TimeBase":
					case "CustomTimeBaseValue":
					case "CustomTimeBaseUnit":
					case "XYSampling":
					case "CustomSamplingValue":
					case "CustomSamplingUnit":
					case "XYMode":
						val = tempsBase / 1000000000.0f;
						// The float's bits are reinterpreted as a uint rather than rounded, so the
						// register receives the single-precision encoding. GetBytes and ToUInt32
						// use the same byte order, which keeps the bits intact.
						rtmVal = BitConverter.ToUInt32(BitConverter.GetBytes(val), 0);
						switch (this.moduleType)
						{
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Apr:
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Rpaa:
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.Rtm_AdcConversionPeriod, rtmVal);
								break;
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Chirp:
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Apr.RtmParameter.Rtm_AdcConversionPeriod, rtmVal);
								// Chirp also gets a code for the selected TimeBase. Custom and XY
								// values don't enter that code.
								byte chirpTimeBase = this.GetChirpTimeBase();
								this.chirpController.ScopeTimebase(chirpTimeBase);
								break;
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Dpr:
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Dpr.RtmParameter.Dpr_AdcConversionPeriod, rtmVal);
								break;
							case RaltaLia.SyriLio.ScopeRts.ScopeRtsModule.ModuleType.Rtt:
								acqModule.Write(RaltaLia.SyriLio.BeldaVia.Data.Rtt.RtmParameter.Rtt_AdcConversionPeriod, rtmVal);
								break;
						}
						break;
					default:
						// Other names, such as trigger or display settings, are not written to the
						// hardware here and only log a line.
						Trace.WriteLine("Paramètre ne s'écrivant pas sur le Rtm.");
						break;
				}
			}
			catch (Exception ex)
			{
				// A failed register write is traced and swallowed. The settings keep their new
				// values even if the hardware did not take them.
				Trace.WriteLine(ex.Message);
			}

		}
		/// <summary>
		/// Maps the chirp time-base choices to codes 8 to 14 in list order. _100_us and any value
		/// outside the chirp list, including Custom, fall to 8.
		/// </summary>
		private byte GetChirpTimeBase()
		{
			RaltaLia.Instruments.Scope.ScopeNewSettings.TimeBaseEnum tb = (RaltaLia.Instruments.Scope.ScopeNewSettings.TimeBaseEnum)this["TimeBase"].Value;
			switch (tb)
			{
				case TimeBaseEnum._200_us:
					return 9;
				case TimeBaseEnum._500_us:
					return 10;
				case TimeBaseEnum._1_ms:
					return 11;
				case TimeBaseEnum._2_ms:
					return 12;
				case TimeBaseEnum._5_ms:
					return 13;
				case TimeBaseEnum.ChirpSpecial:
					return 14;
				case TimeBaseEnum._100_us:
				default:
					return 8;
			}
		}

		#endregion
	}
}
