/*
 * Holds the editable parameters of a radar remote control as plain auto-properties on a Setting
 * subclass, with no logic beyond storage. Each property carries System.ComponentModel attributes
 * plus Translation, TypeConverter, Step and Validation attributes, so any code that inspects the
 * class by reflection gets its keys, converters and limits from these declarations. Properties are
 * grouped into regions for the 9620, 9602 and 9605 remote controls and a global group. Each group
 * passes its own number (3, 2, 1 or 0) and a shared key as the second and third Translation
 * arguments. Nested enums define the choice lists, and each enum member is tagged with its own
 * translation key.
 */
using System;
using System.ComponentModel;

using RaltaLia.Settings;

using RaltaLia.RadarCommon.Resources.Translation;

namespace RaltaLia.RadarCommon
{
    public class RemoteControlSettings : RaltaLia.Settings.Setting
    {
        /// <summary>
        /// Enum members take numeric values in declaration order from 0, so Position is 0, Speed 1
        /// and Trajectory 2. Inserting or reordering members shifts these numbers for any code that
        /// uses them.
        /// </summary>
        public enum Modes { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_126")]Position, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_127")]Speed, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_106")]Trajectory }
        public enum RFPowerMode  { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Standby")]Standby, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "On")]On }
        /// <summary>
        /// DisplayModes repeats the member names Position and Speed from Modes but is a separate
        /// type, so its values cannot be assigned to a Modes property without an explicit cast. Its
        /// Position member also uses a different translation key from Modes.Position.
        /// </summary>
        public enum DisplayModes { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_114")]Position, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_127")]Speed }
        /// <summary>
        /// Each Patterns member has a speed-factor constant of the same name below: Circle, Square,
        /// Infinite8 and Diagonal pair with CIRCLE, SQUARE, INFINITE8 and DIAGONAL.
        /// </summary>
        public enum Patterns { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_121")]Circle, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_122")]Square, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_124")]Infinite8, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "LKEY_123")]Diagonal }
        public enum AntennaRotationModes { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Manual")]Manual, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "PRF_Lock")]PRF_Lock, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Scan_Track")]Scan_Track }

        public enum Modes9620 { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Fixed")]Fixed, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Variable")]Variable, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "FM")]FM, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "External")]External }
        /// <summary>
        /// Members run from Hz12 at 0 to Hz288 at 4, and each translation key is the member's own
        /// name.
        /// </summary>
        public enum PRF_Frequency { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Hz12")]Hz12, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Hz18")]Hz18, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Hz144")]Hz144, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Hz216")]Hz216, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Hz288")]Hz288 }
        public enum ModesPRF { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Single")]Single, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Staggered")]Staggered }
        public enum Spans { [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Meters1_8")]Meters1_8, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Meters3_6")]Meters3_6, [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", "Meters7_2")]Meters7_2 }

        #region Human IHM constants

        /// <summary>
        /// These are public static fields without readonly or const. They are shared by every
        /// instance, and an assignment anywhere changes the value that all later readers see.
        /// </summary>
        public static float CIRCLE_SPEED_FACTOR     =  1.62f  ;
        public static float SQUARE_SPEED_FACTOR     = 10.20f  ;
        public static float INFINITE8_SPEED_FACTOR  =  0.81f  ;
        public static float DIAGONAL_SPEED_FACTOR   =  7.20f  ;

        #endregion

        #region Constructors

        /// <summary>
        /// The body assigns nothing. The DefaultValue attributes below are metadata only and do not
        /// themselves set 45, 3 or any other value on a new instance.
        /// </summary>
        public RemoteControlSettings() { }

        #endregion

        #region Components for Remote Control 9620
        /// <summary>
        /// Every property in the 9620 group passes 3 and RemoteParameter9620 to Translation,
        /// followed by its own name key and description key.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 3, "RemoteParameter9620", "RFPower", "RFPowerDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public RFPowerMode RFPower { get; set; }

        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 3, "RemoteParameter9620", "LKEY_107", "Mode9620Description")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Modes9620 Mode9620 { get; set; }

        /// <summary>
        /// Step receives 0.2 twice, and Validation receives 0.2 and 5.0 with the format "0.0". One
        /// decimal is enough to write every multiple of 0.2, for example 1.4.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 3, "RemoteParameter9620", "PulseWidth", "PulseWidthDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [Step(0.2, 0.2)]
        [Validation(typeof(double), 0.2, 5.0, "0.0", false)]
        public double PulseWidth { get; set; }

        /// <summary>
        /// The format "0.000" keeps three decimals, as fine as the 0.002 passed to Step, so a value
        /// such as 9.002 formats without rounding.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 3, "RemoteParameter9620", "FrequencyCarrier", "FrequencyCarrierDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [Step(0.1, 0.002)]
        [Validation(typeof(double), 8.000, 10.000, "0.000", false)]
        public double FrequencyCarrier { get; set; }

        /// <summary>
        /// Validation receives 0.025 and 2.55, and the second Step value is also 0.025. This makes
        /// 2.55 exactly 102 steps of 0.025.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 3, "RemoteParameter9620", "FrequencyFM", "FrequencyFMDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [Step(0.1, 0.025)]
        [Validation(typeof(double), 0.025, 2.55, "0.000", false)]
        public double FrequencyFM { get; set; }

        /// <summary>
        /// Deviation is an int with IntTypeConverter, so it holds whole numbers only. Validation
        /// receives 0 and 500 with the format "0".
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 3, "RemoteParameter9620", "Deviation", "DeviationDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntTypeConverter))]
        [Step(10, 1)]
        [Validation(typeof(int), 0, 500, "0", false)]
        public int Deviation { get; set; }
        #endregion

        #region Components for Remote Control 9602
        /// <summary>
        /// The 9602 group passes 2 and RemoteParameter9602 to Translation. Here the property is
        /// named FrequencyPRF, while its type and its fourth Translation argument are both named
        /// PRF_Frequency.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 2, "RemoteParameter9602", "PRF_Frequency", "PRF_FrequencyDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public PRF_Frequency FrequencyPRF { get; set; }

        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 2, "RemoteParameter9602", "PRF_Mode", "PRF_ModeDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public ModesPRF ModePRF { get; set; }

        /// <summary>
        /// The property name is singular and its enum type plural. The CLR default of the type is
        /// Manual, the member at 0.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 2, "RemoteParameter9602", "AntennaRotationModes", "AntennaRotationModesDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public AntennaRotationModes AntennaRotationMode { get; set; }

        /// <summary>
        /// DisplayMode offers only Position and Speed, unlike the global Mode, which also offers
        /// Trajectory.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 2, "RemoteParameter9602", "DisplayMode", "DisplayModeDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public DisplayModes DisplayMode { get; set; }

        /// <summary>
        /// Validation receives -15 and 15, the only negative lower figure among these properties,
        /// so the value is signed and both -6 and 6 lie in that range. The three attributes
        /// combined on one line act the same as three separate attribute lines.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 2, "RemoteParameter9602", "AntennaRotationSpeed", "AntennaRotationSpeedDescription")]
        [Localizable(true), Browsable(true), ReadOnly(false)]
        [TypeConverter(typeof(IntTypeConverter))]
        [Step(3, 1)]
        [Validation(typeof(int), -15, 15, "0", false)]
        public int AntennaRotationSpeed { get; set; }
        #endregion

        #region Components for Remote Control 9605
        /// <summary>
        /// The 9605 group passes 1 and RemoteParameter9605 to Translation. Origin is the only float
        /// property, so its Step and Validation arguments are float literals (2f, 0.1f, 0.0f,
        /// 100.0f) to match its type.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 1, "RemoteParameter9605", "Origin", "OriginDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Step(2f, 0.1f)]
        [Validation(typeof(float), 0.0f, 100.0f, "0.0", false)]
        public float Origin { get; set; }

        /// <summary>
        /// Span's choices are Meters1_8, Meters3_6 and Meters7_2, numbered 0 to 2. Span has no
        /// DefaultValue attribute.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 1, "RemoteParameter9605", "Span", "SpanDescription")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Spans Span { get; set; }
        #endregion

        #region Global
        /// <summary>
        /// The global group passes 0 and LKEY_125 to Translation. Unlike the remote-control groups,
        /// every property in it also has a DefaultValue attribute. OnOff is not declared in this
        /// class, and the default named here is its Off member.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "LKEY_131", "LKEY_132")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        [DefaultValue(OnOff.Off)]
        public OnOff Enable { get; set; }

        /// <summary>
        /// Mode uses LKEY_107 as its name key, the same key Mode9620 uses.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "LKEY_107", "LKEY_128")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        [DefaultValue(Modes.Position)]
        public Modes Mode { get; set; }

        /// <summary>
        /// The default is written as 45d so that the attribute stores a double; an int 45 would not
        /// compare equal to the double property value. Position_Y has identical attributes, and 45
        /// is the midpoint of the 0.0 to 90.0 passed to Validation.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "LKEY_109", "LKEY_115")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [DefaultValue(45d)]
        [Step(1.0, 0.2)]
        [Validation(typeof(double), 0.0, 90.0, "0.0", false)]
        public double Position_X { get; set; }

        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "LKEY_110", "LKEY_116")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [DefaultValue(45d)]
        [Step(1.0, 0.2)]
        [Validation(typeof(double), 0.0, 90.0, "0.0", false)]
        public double Position_Y { get; set; }

        /// <summary>
        /// Speed_X and Speed_Y share identical attributes, and DefaultValue 0 sits at the low end
        /// of the 0 to 30 given to Validation.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "LKEY_111", "LKEY_117")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntTypeConverter))]
        [DefaultValue(0)]
        [Step(5, 1)]
        [Validation(typeof(int), 0, 30, "0", false)]
        public int Speed_X { get; set; }

        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "LKEY_112", "LKEY_118")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntTypeConverter))]
        [DefaultValue(0)]
        [Step(5, 1)]
        [Validation(typeof(int), 0, 30, "0", false)]
        public int Speed_Y { get; set; }

        /// <summary>
        /// The default Circle is the Patterns member at numeric value 0.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "LKEY_113", "LKEY_119")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        [DefaultValue(Patterns.Circle)]
        public Patterns Pattern { get; set; }

        /// <summary>
        /// Speed passes 2 and 30 to Validation, whereas Speed_X and Speed_Y pass 0 and 30. Its
        /// DefaultValue of 3 lies inside the 2 to 30 range.
        /// </summary>
        [Translation("RaltaLia.RadarCommon.Resources.Translation.Strings", 0, "LKEY_125", "Speed", "LKEY_120")]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(IntTypeConverter))]
        [DefaultValue(3)]
        [Step(5, 1)]
        [Validation(typeof(int), 2, 30, "0", false)]
        public int Speed { get; set; }

        #endregion

        /// <summary>
        /// Has the shape of an event handler taking a sender and SettingEventArgs. The body only
        /// reads the setting's name into a local and changes no state on this object. A null args
        /// throws NullReferenceException.
        /// </summary>
        protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            string parameterName = args.Setting.Name;
        }
    }
}
