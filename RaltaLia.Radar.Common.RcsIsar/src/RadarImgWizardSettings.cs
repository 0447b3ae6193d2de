/*
 * Stores whether each of four traces (I, Q, amplitude and phase) is shown and which colour each is
 * drawn in, as plain get/set properties on a Setting subclass. Attributes on each property give a
 * property grid its translation resource and key, category and category order, plus the default
 * value and type converter where set. State properties go in the trace-state category and colour
 * properties in the colour category. All fields get their starting values in their declarations
 * and the constructor adds nothing, so a new object has every trace On.
 */
using RaltaLia.Settings;
using System.Drawing;
using System.ComponentModel;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// this object inherit from the Setting class and is used to save attributes from the RadarImgWizardSettingsPanel class
	/// </summary>
	/// <see cref="RadarImgWizardSettingsPanel"/>
	public class RadarImgWizardSettings : Setting
	{

        /// <summary>
		/// Traces state enumeration type
		/// </summary>
		public enum WizardTraceStateEnum
		{	
			/// <summary>
			/// Off and On have the explicit values 0 and 1, and each has its own key in the same
			/// string resource for its displayed text.
			/// </summary>
			[TranslationAttribute( "RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings","WizardTraceOff")]	
			Off=0, 
			[TranslationAttribute( "RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", "WizardTraceOn")]
			On=1, 
		}//WizardTraceStateEnum Enumeration

		#region Constants

		// define the position order for each category in the Propertygrid
		protected const int CATEGORY_TRACE_ORDER = 2;
		/// <summary>
		/// The colour category gets the lower order value (1) and the trace-state category gets 2,
		/// so swapping these changes which group the grid lists first.
		/// </summary>
		protected const int CATEGORY_COLOR_ORDER = 1;

		/// <summary>
		/// These strings are passed as the category argument of every property's
		/// TranslationAttribute, grouping the four state properties under one category and the four
		/// colour properties under the other.
		/// </summary>
		protected const string CATEGORY_TRACE_STATE = "WizardCategoryTrace";
		protected const string CATEGORY_TRACE_COLOR = "WizardCategoryColor";

		#endregion 

		#region Attributes

		/// <summary>
		/// All four states start On, which matches the DefaultValue(On) on their properties.
		/// Changing an initializer without also changing its DefaultValue makes the grid's idea of
		/// the default disagree with the real starting value.
		/// </summary>
		protected WizardTraceStateEnum traceStateI = WizardTraceStateEnum.On;
		protected WizardTraceStateEnum traceStateQ = WizardTraceStateEnum.On;
		protected WizardTraceStateEnum traceStateAmplitude = WizardTraceStateEnum.On;
		protected WizardTraceStateEnum traceStatePhase = WizardTraceStateEnum.On;

		/// <summary>
		/// The colour properties carry no DefaultValue attribute, so these initializers are the
		/// only place the starting colours are set.
		/// </summary>
		protected Color traceColorI = Color.Red;
		protected Color traceColorQ = Color.Blue;
		protected Color traceColorAmplitude = Color.Black;
		protected Color traceColorPhase = Color.Green;

		#endregion 

		#region Contructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public RadarImgWizardSettings()
		{
		}

		#endregion 

		#region I Trace State properties

        /// <summary>
        /// CATEGORY_TRACE_ORDER and CATEGORY_TRACE_STATE place this property in the trace-state
        /// group, and "WizardSettingTraceI" is its own key for translated text.
        /// </summary>
        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_TRACE_ORDER, CATEGORY_TRACE_STATE, "WizardSettingTraceI", "")]
		[DefaultValue( WizardTraceStateEnum.On ), Localizable(true), Browsable(true), ReadOnly(false), TypeConverter(typeof(EnumerationConverter))]
		public WizardTraceStateEnum TraceStateI
		{
			get { return traceStateI ; }
			// The setter stores any value without checks, so an integer cast to
			// WizardTraceStateEnum outside 0 and 1 is kept as is.
			set { traceStateI = value; }
		}

		#endregion 

		#region Q Trace State properties

        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_TRACE_ORDER, CATEGORY_TRACE_STATE, "WizardSettingTraceQ", "")]
		[DefaultValue( WizardTraceStateEnum.On ), Localizable(true), Browsable(true), ReadOnly(false), TypeConverter(typeof(EnumerationConverter))]
		public WizardTraceStateEnum TraceStateQ
		{
			get { return traceStateQ ; }
			set { traceStateQ = value; }
		}

		#endregion 

		#region Amplitude Trace State properties

        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_TRACE_ORDER, CATEGORY_TRACE_STATE, "WizardSettingTraceAmplitude", "")]
		[DefaultValue( WizardTraceStateEnum.On ), Localizable(true), Browsable(true), ReadOnly(false), TypeConverter(typeof(EnumerationConverter))]
		public WizardTraceStateEnum TraceStateAmplitude
		{
			get { return traceStateAmplitude ; }
			set { traceStateAmplitude = value; }
		}

		#endregion 

		#region Phase Trace State properties

        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_TRACE_ORDER, CATEGORY_TRACE_STATE, "WizardSettingTracePhase", "")]
		[DefaultValue( WizardTraceStateEnum.On ), Localizable(true), Browsable(true), ReadOnly(false), TypeConverter(typeof(EnumerationConverter))]
		public WizardTraceStateEnum TraceStatePhase
		{
			get { return traceStatePhase ; }
			set { traceStatePhase = value; }
		}

		#endregion 
	
		#region I Trace Color Properties

        /// <summary>
        /// CATEGORY_COLOR_ORDER and CATEGORY_TRACE_COLOR put this colour in the colour group, ahead
        /// of the trace-state group by order value.
        /// </summary>
        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_COLOR_ORDER, CATEGORY_TRACE_COLOR, "WizardSettingTraceIColor", "")]
		[Localizable(true), Browsable(true), ReadOnly(false),TypeConverter(typeof(System.Drawing.Color))]
		public Color TraceColorI
		{
			get {return traceColorI;}
			set {traceColorI =value;}
		}

		#endregion 

		#region Q Trace Color Properties

        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_COLOR_ORDER, CATEGORY_TRACE_COLOR, "WizardSettingTraceQColor", "")]
		[Localizable(true), Browsable(true), ReadOnly(false),TypeConverter(typeof(System.Drawing.Color))]
		public Color TraceColorQ
		{
			get {return traceColorQ;}
			set {traceColorQ =value;}
		}

		#endregion 

		#region Amplitude Trace Color Properties

        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_COLOR_ORDER, CATEGORY_TRACE_COLOR, "WizardSettingTraceAmplitudeColor", "")]
		[Localizable(true), Browsable(true), ReadOnly(false),TypeConverter(typeof(System.Drawing.Color))]
		public Color TraceColorAmplitude
		{
			get {return traceColorAmplitude;}
			set {traceColorAmplitude =value;}
		}

		#endregion 

		#region Phase Trace Color Properties

        [TranslationAttribute("RaltaLia.Radar.Common.RcsIsar.Resources.Translation.Strings", CATEGORY_COLOR_ORDER, CATEGORY_TRACE_COLOR, "WizardSettingTracePhaseColor", "")]
		[Localizable(true), Browsable(true), ReadOnly(false),TypeConverter(typeof(System.Drawing.Color))]
		public Color TraceColorPhase
		{
			get {return traceColorPhase;}
			// Like the other colour setters, this one accepts any Color, including Color.Empty,
			// without checks.
			set {traceColorPhase =value;}
		}

		#endregion 
	}//RadarImgWizardSettings class
}
