/*
 * Holds the oscilloscope settings that a property grid edits: channel 1, channel 2, the external
 * and math channels, display, memory view, time base and X-Y sampling. Each value lives in a
 * private field with a pass-through property, so reads and writes have no side effects and no
 * checks. Most enum members and grid properties carry Translation attributes that pair
 * ResourceFile with resource keys; grid properties also get a category order. Several enums encode
 * a physical unit in their numeric values. Derived classes must implement both Write overloads.
 * SetReadOnly and IsAtLeastOneChannelOff work through the base class's string-keyed indexer rather
 * than the fields.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using RaltaLia;
using RaltaLia.Settings;

namespace RaltaLia.Instruments.Scope
{
    /// <summary>
    /// Base class for the oscilloscope settings shown in a property grid. Each browsable property
    /// pairs a field initializer with a DefaultValue attribute, so changing one default means
    /// changing both, or the grid will treat the value as modified.
    /// </summary>
    public abstract class ScopeNewSettings : Setting
    {
        /// <summary>
        /// Passed as the first argument to every Translation attribute in this class, including
        /// those on nested enum members, so a change to the resource location is made here once;
        /// being private, it cannot be used outside this class.
        /// </summary>
        private const string ResourceFile = "RaltaLia.Instruments.Scope.Resources.Translation.Strings";

        /// <summary>
        /// Category order values fall from 14 for channel 1 to 1 for cursor data. The Translation
        /// attributes below receive them as the category order.
        /// </summary>
        public const int CatChannel1Order = 14;
        public const int CatChannel2Order = 13;
        public const int CatChannel3Order = 12;
        public const int CatChannel4Order = 11;
        public const int CatChannel5Order = 10;
        public const int CatChannel6Order = 9;
        public const int CatChannel7Order = 8;
        public const int CatChannel8Order = 7;
        /// <summary>
        /// TimeBase and XYSampling both use this order value of 6, so their two categories share a
        /// rank and differ only by category key.
        /// </summary>
        public const int CatTimeBaseOrder = 6;
        public const int CatTriggerOrder = 5;
        public const int CatAcquisitionOrder = 4;
        /// <summary>
        /// Display uses order 3 for X-Y mode, display mode, persistence and averaging; Show uses
        /// order 2 for memories, last acquisition and current data.
        /// </summary>
        public const int CatDisplayOrder = 3;
        public const int CatShowOrder = 2;
        public const int CatShowCursorDataOrder = 1;

        /// <summary>
        /// Category names are resource keys looked up in ResourceFile. The trailing comments give
        /// the English text.
        /// </summary>
        public const string CAT_CHANNEL_1 = "LKEY_37"; //"Channel 1";
        public const string CAT_CHANNEL_2 = "LKEY_43"; //"Channel 2";
        /// <summary>
        /// CAT_CHANNEL_EXT and CAT_CHANNEL_MATH are paired with CatChannel2Order below, so three
        /// categories carry order 13 and are told apart only by their keys.
        /// </summary>
        public const string CAT_CHANNEL_EXT = "LKEY_189"; //"Channel Ext";
        public const string CAT_CHANNEL_MATH = "LKEY_103"; //"Channel Math";
        public const string CAT_DISPLAY = "LKEY_177"; //"Display";
        public const string CAT_SHOW = "LKEY_97"; //"Show";
        public const string CAT_TIME_BASE = "LKEY_89"; //"Time Base";
        /// <summary>
        /// Used by XYSampling as both its category key and its label key.
        /// </summary>
        public const string CAT_XY_SAMPLING = "LKEY_170"; //"X-Y Sampling";
        public const string CAT_TRIG = "LKEY_92"; //"Trig";

        /// <summary>
        /// Initial values here must match the DefaultValue attribute on each property.
        /// </summary>
        private OnOffEnum ch1Input = OnOffEnum.On;
        private OnOffEnum ch1Invert = OnOffEnum.Off;
        /// <summary>
        /// Scale._5_mV is 5, meaning 5 mV per division, the smallest real scale in the enum.
        /// </summary>
        private Scale ch1Scale = Scale._5_mV;
        private AcDcEnum ch1Coupling = AcDcEnum.DC;

        /// <summary>
        /// Channel 2 starts with the same defaults as channel 1: input On, Invert Off, 5 mV per
        /// division, DC coupling.
        /// </summary>
        private OnOffEnum ch2Input = OnOffEnum.On;
        private OnOffEnum ch2Invert = OnOffEnum.Off;
        private Scale ch2Scale = Scale._5_mV;
        private AcDcEnum ch2Coupling = AcDcEnum.DC;

        /// <summary>
        /// The external channel starts Off, unlike channels 1 and 2, which matches the
        /// DefaultValue(OnOffEnum.Off) on ChExtVisible.
        /// </summary>
        private OnOffEnum chExtVisible = OnOffEnum.Off;
        private Scale chExtScale = Scale._5_mV;
        private AcDcEnum chExtCoupling = AcDcEnum.DC;

        private ChannelMath chMathFonction = ChannelMath.None;

        private OnOffEnum xyMode = OnOffEnum.Off;

        private DisplayModeEnum displayMode = DisplayModeEnum.Normal;

        private PersistenceEnum persistence = PersistenceEnum.Off;

        private Averaging average = Averaging.Off;

        private ViewMemoriesEnum viewMemories = ViewMemoriesEnum.Off;

        /// <summary>
        /// Starts On, while enabledLastAcq below starts Disabled; the two fields are separate and
        /// neither setter changes the other.
        /// </summary>
        private OnOffEnum showLastAcq = OnOffEnum.On;
        private CurrentDataEnum currentData = CurrentDataEnum.LastAcquisition;

        /// <summary>
        /// TimeBaseEnum._1_ms is 1 000 000 ns per division; timeBaseVal holds the same default as
        /// 0.001 s.
        /// </summary>
        private TimeBaseEnum timeBase = TimeBaseEnum._1_ms;

        /// <summary>
        /// XYSamplingEnum._20_ms is 1 000 000 units of 20 ns, which gives 20 000 000 ns, or 20 ms.
        /// </summary>
        private XYSamplingEnum xySampling = XYSamplingEnum._20_ms;

        /// <summary>
        /// Holds the time base in seconds. 0.001 matches the default TimeBaseEnum._1_ms, which is 1
        /// 000 000 ns.
        /// </summary>
        private float timeBaseVal = 0.001f;
        /// <summary>
        /// Holds the scale in volts. 0.005 matches the default Scale._5_mV, which is stored as 5
        /// mV.
        /// </summary>
        private float scaleValCh1 = 0.005f;
        /// <summary>
        /// Channel 2's volt value follows the same rule as channel 1's: if ch2Scale started at
        /// Scale._1_V (1000 mV), the matching value here would be 1.0.
        /// </summary>
        private float scaleValCh2 = 0.005f;

        /// <summary>
        /// Trace positions start at 0 and have no range check here.
        /// </summary>
        private float position1;
        private float positionX;
        private float position2;
        private float positionMath;

        /// <summary>
        /// All three enable flags start Disabled, and their properties have no DefaultValue
        /// attribute.
        /// </summary>
        private EnabledDisabledEnum mem1Enabled = EnabledDisabledEnum.Disabled;
        private EnabledDisabledEnum mem2Enabled = EnabledDisabledEnum.Disabled;
        private EnabledDisabledEnum enabledLastAcq = EnabledDisabledEnum.Disabled;

        /// <summary>
        /// These six positions and trigPosition start at 0f, the default for float, because they
        /// have no initializer.
        /// </summary>
        private float positionM1Ch1;
        private float positionXM1;
        private float positionM1Ch2;
        private float positionM2Ch1;
        private float positionXM2;
        private float positionM2Ch2;
        private float trigPosition;

        /// <summary>
        /// Has no initializer, so it starts at default(DisplayModeEnum), which is 0, or Normal, the
        /// same as displayMode.
        /// </summary>
        private DisplayModeEnum lastDisplayMode;

        /// <summary>
        /// Starts at RefreshModeEnum.Stopped, the member with value 0.
        /// </summary>
        private RefreshModeEnum refreshMode;

        /// <summary>
        /// All initial values come from the field initializers, which in C# run before the Setting
        /// base constructor is called, so the base constructor already sees them set.
        /// </summary>
        public ScopeNewSettings() : base()
        {
        }

        /// <summary>
        /// The members take the implicit values 0 through 4 in declaration order, so inserting or
        /// reordering members changes their numbers.
        /// </summary>
        public enum CursorsEnum
        {
            [Translation(ResourceFile, "LKEY_83")]
            None,
            [Translation(ResourceFile, "LKEY_84")]
            Horizontal,
            [Translation(ResourceFile, "LKEY_85")]
            Vertical,
            [Translation(ResourceFile, "LKEY_208")]
            BothH,
            [Translation(ResourceFile, "LKEY_209")]
            BothV,
        }

        /// <summary>
        /// Normal is 0, so it is the value of any field of this type that is not initialized.
        /// </summary>
        public enum DisplayModeEnum
        {
            [Translation(ResourceFile, "LKEY_179")]
            Normal,
            [Translation(ResourceFile, "LKEY_180")]
            Dots,
        }

        /// <summary>
        /// There is no Flags attribute, so Both is its own member with value 3, even though 3
        /// equals Memory1 | Memory2 numerically.
        /// </summary>
        public enum ViewMemoriesEnum
        {
            [Translation(ResourceFile, "LKEY_212")]
            Off,
            [Translation(ResourceFile, "LKEY_213")]
            Memory1,
            [Translation(ResourceFile, "LKEY_214")]
            Memory2,
            [Translation(ResourceFile, "LKEY_215")]
            Both
        }

        /// <summary>
        /// Off is 0 and On is 1. The translation keys are the plain words rather than LKEY numbers.
        /// </summary>
        public enum OnOffEnum
        {
            [Translation(ResourceFile, "Off")]
            Off,
            [Translation(ResourceFile, "On")]
            On
        }

        /// <summary>
        /// AC is 0 and DC is 1, so an uninitialized field of this type would be AC, not the DC used
        /// as the default here.
        /// </summary>
        public enum AcDcEnum
        {
            [Translation(ResourceFile, "AC")]
            AC,
            [Translation(ResourceFile, "DC")]
            DC
        }

        /// <summary>
        /// None is 0, the default for chMathFonction.
        /// </summary>
        public enum ChannelMath
        {
            [Translation(ResourceFile, "LKEY_80")]
            None,
            [Translation(ResourceFile, "LKEY_81")]
            Ch1PlusCh2,
            [Translation(ResourceFile, "LKEY_82")]
            Ch1LessCh2
        }

        /// <summary>
        /// Values are in millivolts per division, so _1_V = 1000 and _5_V = 5000. CUSTOM = -1 is
        /// not a scale, so exclude it before using the number.
        /// </summary>
        public enum Scale
        {
            /// <summary>
            /// Dividing the value by 1000 gives volts: _200_mV is 200, which gives 0.2 V, just as
            /// _5_mV gives the 0.005 stored in scaleValCh1.
            /// </summary>
            [Translation(ResourceFile, "LKEY_47")]
            _5_mV = 5,
            [Translation(ResourceFile, "LKEY_48")]
            _10_mV = 10,
            [Translation(ResourceFile, "LKEY_49")]
            _20_mV = 20,
            [Translation(ResourceFile, "LKEY_109")]
            _50_mV = 50,
            [Translation(ResourceFile, "LKEY_50")]
            _100_mV = 100,
            [Translation(ResourceFile, "LKEY_51")]
            _200_mV = 200,
            [Translation(ResourceFile, "LKEY_52")]
            _500_mV = 500,
            [Translation(ResourceFile, "LKEY_53")]
            _1_V = 1000,
            [Translation(ResourceFile, "LKEY_54")]
            _2_V = 2000,
            [Translation(ResourceFile, "LKEY_55")]
            _5_V = 5000,
            /// <summary>
            /// Custom uses the same resource key, LKEY_240, as the Custom members of TimeBaseEnum
            /// and XYSamplingEnum.
            /// </summary>
            [Translation(ResourceFile, "LKEY_240")]
            Custom = -1
        };

        /// <summary>
        /// Values are in nanoseconds per division, so _1_ms = 1 000 000 and _200_ns = 200. _2_us is
        /// declared after _50_us, so its numeric value, not its place in the list, gives its rank.
        /// CUSTOM = -1 is not a time.
        /// </summary>
        public enum TimeBaseEnum
        {
            /// <summary>
            /// The range runs from 200 ns per division up to _200_ms at 200 000 000, well inside
            /// the int range.
            /// </summary>
            [Translation(ResourceFile, "LKEY_56")]
            _200_ns = 200,
            [Translation(ResourceFile, "LKEY_57")]
            _500_ns = 500,
            [Translation(ResourceFile, "LKEY_58")]
            _1_us = 1000,
            [Translation(ResourceFile, "LKEY_60")]
            _5_us = 5000,
            [Translation(ResourceFile, "LKEY_61")]
            _10_us = 10000,
            [Translation(ResourceFile, "LKEY_62")]
            _20_us = 20000,
            [Translation(ResourceFile, "LKEY_63")]
            _50_us = 50000,
            [Translation(ResourceFile, "LKEY_59")]
            _2_us = 2000,
            [Translation(ResourceFile, "LKEY_64")]
            _100_us = 100000,
            [Translation(ResourceFile, "LKEY_65")]
            _200_us = 200000,
            /// <summary>
            /// At 347 222 it sits between _200_us and _500_us both in numeric value and in
            /// declaration order, and its resource key is a literal name rather than an LKEY
            /// number.
            /// </summary>
            [Translation(ResourceFile, "ChirpSpecialTimebase")]
            ChirpSpecial = 347222,
            [Translation(ResourceFile, "LKEY_66")]
            _500_us = 500000,
            [Translation(ResourceFile, "LKEY_67")]
            _1_ms = 1000000,
            [Translation(ResourceFile, "LKEY_68")]
            _2_ms = 2000000,
            [Translation(ResourceFile, "LKEY_69")]
            _5_ms = 5000000,
            [Translation(ResourceFile, "LKEY_70")]
            _10_ms = 10000000,
            [Translation(ResourceFile, "LKEY_71")]
            _20_ms = 20000000,
            [Translation(ResourceFile, "LKEY_72")]
            _50_ms = 50000000,
            [Translation(ResourceFile, "LKEY_73")]
            _100_ms = 100000000,
            [Translation(ResourceFile, "LKEY_74")]
            _200_ms = 200000000,
            [Translation(ResourceFile, "LKEY_240")]
            Custom = -1
        };

        /// <summary>
        /// Each unit is 20 ns. _20_us = 1000 gives 1000 × 20 ns = 20 µs, and _1_s = 50 000 000
        /// gives 1 s. CUSTOM = -1 is not a time.
        /// </summary>
        public enum XYSamplingEnum
        {
            /// <summary>
            /// 250 units × 20 ns = 5000 ns = 5 µs.
            /// </summary>
            [Translation(ResourceFile, "LKEY_110")]
            _5_us = 250,
            [Translation(ResourceFile, "LKEY_111")]
            _10_us = 500,
            [Translation(ResourceFile, "LKEY_112")]
            _20_us = 1000,
            [Translation(ResourceFile, "LKEY_113")]
            _50_us = 2500,
            [Translation(ResourceFile, "LKEY_114")]
            _100_us = 5000,
            [Translation(ResourceFile, "LKEY_115")]
            _200_us = 10000,
            [Translation(ResourceFile, "LKEY_116")]
            _500_us = 25000,
            [Translation(ResourceFile, "LKEY_117")]
            _1_ms = 50000,
            [Translation(ResourceFile, "LKEY_118")]
            _2_ms = 100000,
            [Translation(ResourceFile, "LKEY_119")]
            _5_ms = 250000,
            [Translation(ResourceFile, "LKEY_120")]
            _10_ms = 500000,
            [Translation(ResourceFile, "LKEY_121")]
            _20_ms = 1000000,
            [Translation(ResourceFile, "LKEY_122")]
            _50_ms = 2500000,
            [Translation(ResourceFile, "LKEY_123")]
            _100_ms = 5000000,
            [Translation(ResourceFile, "LKEY_124")]
            _200_ms = 10000000,
            [Translation(ResourceFile, "LKEY_125")]
            _500_mS = 25000000,
            [Translation(ResourceFile, "LKEY_126")]
            _1_s = 50000000,
            /// <summary>
            /// 100 000 000 units × 20 ns = 2 000 000 000 ns = 2 s, the largest value in the enum.
            /// </summary>
            [Translation(ResourceFile, "LKEY_127")]
            _2_s = 100000000,
            [Translation(ResourceFile, "LKEY_240")]
            Custom = -1
        };

        /// <summary>
        /// Each value is the trace count minus one, so _8Trace = 7 and _16Trace = 15. Off = 0 means
        /// a single trace. PersistenceEnum uses the same numbers and labels.
        /// </summary>
        public enum Averaging
        {
            /// <summary>
            /// Add one to get the trace count: _4Trace is 3, so 4 traces are used.
            /// </summary>
            [Translation(ResourceFile, "LKEY_182")]
            Off = 0,
            [Translation(ResourceFile, "LKEY_183")]
            _2Trace = 1,
            [Translation(ResourceFile, "LKEY_184")]
            _4Trace = 3,
            [Translation(ResourceFile, "LKEY_185")]
            _8Trace = 7,
            [Translation(ResourceFile, "LKEY_98")]
            _16Trace = 15
        }

        /// <summary>
        /// Uses the same count-minus-one coding and resource keys as Averaging.
        /// </summary>
        public enum PersistenceEnum
        {
            /// <summary>
            /// Because the numbers match Averaging member for member, casting through int between
            /// the two enums keeps the same trace count.
            /// </summary>
            [Translation(ResourceFile, "LKEY_182")]
            Off = 0,
            [Translation(ResourceFile, "LKEY_183")]
            _2Trace = 1,
            [Translation(ResourceFile, "LKEY_184")]
            _4Trace = 3,
            [Translation(ResourceFile, "LKEY_185")]
            _8Trace = 7,
            [Translation(ResourceFile, "LKEY_98")]
            _16Trace = 15
        }

        /// <summary>
        /// Rising is 0 and Falling is 1.
        /// </summary>
        public enum SlopeEnum
        {
            [Translation(ResourceFile, "LKEY_78")]
            Rising,
            [Translation(ResourceFile, "LKEY_79")]
            Falling
        }

        /// <summary>
        /// Ch1 is 0, Ch2 is 1 and Ext is 2, in declaration order.
        /// </summary>
        public enum SourceEnum
        {
            [Translation(ResourceFile, "LKEY_75")]
            Ch1,
            [Translation(ResourceFile, "LKEY_76")]
            Ch2,
            [Translation(ResourceFile, "LKEY_77")]
            Ext
        }

        /// <summary>
        /// LastAcquisition is 0, which matches the default given to currentData.
        /// </summary>
        public enum CurrentDataEnum
        {
            [Translation(ResourceFile, "LKEY_86")]
            LastAcquisition,
            [Translation(ResourceFile, "LKEY_87")]
            Memory1,
            [Translation(ResourceFile, "LKEY_88")]
            Memory2
        }

        /// <summary>
        /// The Translation arguments are resource file, category order, category key, label key,
        /// and an empty description.
        /// </summary>
        [Translation(ResourceFile, CatChannel1Order, CAT_CHANNEL_1, "LKEY_186", "")] //Input 
        [DefaultValue(OnOffEnum.On)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOffEnum Ch1Input
        {
            // As with every accessor in this class, the setter stores whatever it gets, with no
            // validation or change notification, and an integer cast to the enum is stored even if
            // no member matches it.
            get { return ch1Input; }
            set { ch1Input = value; }
        }

        [Translation(ResourceFile, CatChannel1Order, CAT_CHANNEL_1, "LKEY_39", "")] //Invert 
        [DefaultValue(OnOffEnum.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOffEnum Ch1Invert
        {
            get { return ch1Invert; }
            set { ch1Invert = value; }
        }

        /// <summary>
        /// Setting Ch1Scale does not update scaleValCh1; for _50_mV, which is 50, the matching volt
        /// value would be 0.05.
        /// </summary>
        [Translation(ResourceFile, CatChannel1Order, CAT_CHANNEL_1, "LKEY_41", "")] //Scale 
        [DefaultValue(Scale._5_mV)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Scale Ch1Scale
        {
            get { return ch1Scale; }
            set { ch1Scale = value; }
        }

        [Translation(ResourceFile, CatChannel1Order, CAT_CHANNEL_1, "LKEY_42", "")] //Coupling 
        [DefaultValue(AcDcEnum.DC)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public AcDcEnum Ch1Coupling
        {
            get { return ch1Coupling; }
            set { ch1Coupling = value; }
        }

        /// <summary>
        /// Channel 2 reuses channel 1's label keys (LKEY_186, LKEY_39, LKEY_41, LKEY_42) under
        /// order 13 and CAT_CHANNEL_2, so only the category differs between the two groups.
        /// </summary>
        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_2, "LKEY_186", "")] //Input 
        [DefaultValue(OnOffEnum.On)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOffEnum Ch2Input
        {
            get { return ch2Input; }
            set { ch2Input = value; }
        }

        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_2, "LKEY_39", "")] //Invert 
        [DefaultValue(OnOffEnum.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOffEnum Ch2Invert
        {
            get { return ch2Invert; }
            set { ch2Invert = value; }
        }

        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_2, "LKEY_41", "")] //Scale 
        [DefaultValue(Scale._5_mV)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Scale Ch2Scale
        {
            get { return ch2Scale; }
            set { ch2Scale = value; }
        }

        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_2, "LKEY_42", "")] //Coupling 
        [DefaultValue(AcDcEnum.DC)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public AcDcEnum Ch2Coupling
        {
            get { return ch2Coupling; }
            set { ch2Coupling = value; }
        }

        /// <summary>
        /// The external-channel properties reuse CatChannel2Order with their own category key
        /// CAT_CHANNEL_EXT.
        /// </summary>
        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_EXT, "LKEY_186", "")] //Input 
        [DefaultValue(OnOffEnum.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOffEnum ChExtVisible
        {
            // Labelled with the same Input key, LKEY_186, as Ch1Input and Ch2Input, but its
            // default is Off rather than On.
            get { return chExtVisible; }
            set { chExtVisible = value; }
        }

        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_EXT, "LKEY_41", "")] //Scale 
        [DefaultValue(Scale._5_mV)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Scale ChExtScale
        {
            get { return chExtScale; }
            set { chExtScale = value; }
        }

        /// <summary>
        /// Uses the label key LKEY_96, not the LKEY_42 used for the other channels' coupling.
        /// </summary>
        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_EXT, "LKEY_96", "")] //Coupling 
        [DefaultValue(AcDcEnum.DC)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public AcDcEnum ChExtCoupling
        {
            get { return chExtCoupling; }
            set { chExtCoupling = value; }
        }

        /// <summary>
        /// The math channel also reuses CatChannel2Order, under CAT_CHANNEL_MATH.
        /// </summary>
        [Translation(ResourceFile, CatChannel2Order, CAT_CHANNEL_MATH, "LKEY_104", "")] //Function 
        [DefaultValue(ChannelMath.None)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public ChannelMath ChMathFonction
        {
            // Defaults to ChannelMath.None, the 0 member.
            get { return chMathFonction; }
            set { chMathFonction = value; }
        }

        [Translation(ResourceFile, CatDisplayOrder, CAT_DISPLAY, "LKEY_91", "")] //X-Y Mode
        [DefaultValue(OnOffEnum.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOffEnum XYMode
        {
            // Sits under CAT_DISPLAY at order 3 and defaults to Off.
            get { return xyMode; }
            set { xyMode = value; }
        }

        [Translation(ResourceFile, CatDisplayOrder, CAT_DISPLAY, "LKEY_178", "")] //Mode
        [DefaultValue(DisplayModeEnum.Normal)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public DisplayModeEnum DisplayMode
        {
            get { return displayMode; }
            set { displayMode = value; }
        }
        [Translation(ResourceFile, CatDisplayOrder, CAT_DISPLAY, "LKEY_181", "")] //Persistence
        [DefaultValue(PersistenceEnum.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public PersistenceEnum Persistence
        {
            get { return persistence; }
            set { persistence = value; }
        }

        /// <summary>
        /// The label key is the literal string "Averaging" rather than an LKEY number.
        /// </summary>
        [Translation(ResourceFile, CatDisplayOrder, CAT_DISPLAY, "Averaging", "")] //Averaging
        [DefaultValue(Averaging.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public Averaging Average
        {
            get { return average; }
            set { average = value; }
        }

        [Translation(ResourceFile, CatShowOrder, CAT_SHOW, "LKEY_100", "")] //Memories
        [DefaultValue(ViewMemoriesEnum.Off)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public ViewMemoriesEnum ViewMemories
        {
            // Defaults to ViewMemoriesEnum.Off under CAT_SHOW at order 2.
            get { return viewMemories; }
            set { viewMemories = value; }
        }

        [Translation(ResourceFile, CatShowOrder, CAT_SHOW, "LKEY_102", "")] //Last Acquisition
        [DefaultValue(OnOffEnum.On)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public OnOffEnum ShowLastAcq
        {
            get { return showLastAcq; }
            set { showLastAcq = value; }
        }

        [Translation(ResourceFile, CatShowOrder, CAT_SHOW, "LKEY_107", "")] //Current Data
        [DefaultValue(CurrentDataEnum.LastAcquisition)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public CurrentDataEnum CurrentData
        {
            // Defaults to LastAcquisition, the first member of CurrentDataEnum.
            get { return currentData; }
            set { currentData = value; }
        }

        [Translation(ResourceFile, CatTimeBaseOrder, CAT_TIME_BASE, "LKEY_90", "")] //Horizontal Scale
        [DefaultValue(TimeBaseEnum._1_ms)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public TimeBaseEnum TimeBase
        {
            // Setting TimeBase leaves TimeBaseVal unchanged; for _2_ms, which is 2 000 000 ns, the
            // matching seconds value would be 0.002.
            get { return timeBase; }
            set { timeBase = value; }
        }

        /// <summary>
        /// CAT_XY_SAMPLING serves as both the category key and the label key.
        /// </summary>
        [Translation(ResourceFile, CatTimeBaseOrder, CAT_XY_SAMPLING, CAT_XY_SAMPLING, "")]
        [DefaultValue(XYSamplingEnum._20_ms)]
        [Localizable(true)]
        [Browsable(true)]
        [ReadOnly(false)]
        [TypeConverter(typeof(EnumerationConverter))]
        public XYSamplingEnum XYSampling
        {
            // The stored value counts 20 ns units, not the microseconds used by
            // CustomSamplingUnitEnum.
            get { return xySampling; }
            set { xySampling = value; }
        }

        /// <summary>
        /// Position and enable properties carry no Translation or TypeConverter attributes, unlike
        /// the settings above.
        /// </summary>
        public float Position1
        {
            // Stores any float, including negative values, NaN or infinity. With no DefaultValue
            // attribute, no value counts as the default.
            get { return position1; }
            set { position1 = value; }
        }

        public float PositionX
        {
            get { return positionX; }
            set { positionX = value; }
        }

        public float Position2
        {
            get { return position2; }
            set { position2 = value; }
        }

        public float PositionMath
        {
            get { return positionMath; }
            set { positionMath = value; }
        }

        /// <summary>
        /// Mem1Enabled, Mem2Enabled and EnabledLastAcq are separate from ViewMemories and
        /// ShowLastAcq; no setter here changes another property.
        /// </summary>
        public EnabledDisabledEnum Mem1Enabled
        {
            get { return mem1Enabled; }
            set { mem1Enabled = value; }
        }

        public EnabledDisabledEnum Mem2Enabled
        {
            get { return mem2Enabled; }
            set { mem2Enabled = value; }
        }

        public EnabledDisabledEnum EnabledLastAcq
        {
            get { return enabledLastAcq; }
            set { enabledLastAcq = value; }
        }

        public float PositionM1Ch1
        {
            get { return positionM1Ch1; }
            set { positionM1Ch1 = value; }
        }

        public float PositionXM1
        {
            get { return positionXM1; }
            set { positionXM1 = value; }
        }

        public float PositionM1Ch2
        {
            get { return positionM1Ch2; }
            set { positionM1Ch2 = value; }
        }

        public float PositionM2Ch1
        {
            get { return positionM2Ch1; }
            set { positionM2Ch1 = value; }
        }

        public float PositionXM2
        {
            get { return positionXM2; }
            set { positionXM2 = value; }
        }

        public float PositionM2Ch2
        {
            get { return positionM2Ch2; }
            set { positionM2Ch2 = value; }
        }

        /// <summary>
        /// Starts at 0f like the other positions and has no range check.
        /// </summary>
        public float TrigPosition
        {
            get { return trigPosition; }
            set { trigPosition = value; }
        }

        /// <summary>
        /// Kept alongside TimeBase. Setting one here never updates the other.
        /// </summary>
        public float TimeBaseVal
        {
            get { return timeBaseVal; }
            set { timeBaseVal = value; }
        }

        public float ScaleValCh1
        {
            // Holds volts, while Ch1Scale counts millivolts; neither setter updates the other, so
            // 0.1 here pairs with Scale._100_mV only if both are set.
            get { return scaleValCh1; }
            set { scaleValCh1 = value; }
        }

        public float ScaleValCh2
        {
            // Same volt convention as ScaleValCh2's channel 1 counterpart, starting at 0.005 to
            // match the Scale._5_mV default.
            get { return scaleValCh2; }
            set { scaleValCh2 = value; }
        }

        /// <summary>
        /// Unlike the other enums here, its members have no Translation attributes. Stopped is 0,
        /// Refresh is 1 and ContinuousRefresh is 2.
        /// </summary>
        public enum RefreshModeEnum
        {
            Stopped,
            Refresh,
            ContinuousRefresh
        }

        public RefreshModeEnum RefreshMode
        {
            // Has no DefaultValue or Translation attributes and starts at Stopped.
            get { return refreshMode; }
            set { refreshMode = value; }
        }

        /// <summary>
        /// Multipliers to nanoseconds, matching TimeBaseEnum units: 2 ms/div is 2 × 1 000 000 = 2
        /// 000 000 ns.
        /// </summary>
        public enum CustomTimeBaseUnitEnum
        {
            /// <summary>
            /// The enum's underlying type is int, so multiplying by SecondsPerDiv fits only up to 2
            /// s per division: 2 × 1 000 000 000 = 2 000 000 000, while 3 s would exceed
            /// int.MaxValue (2 147 483 647).
            /// </summary>
            [Translation(ResourceFile, "LKEY_193")]
            MicroSecondsPerDiv = 1000,      // Display unit μs/div
            [Translation(ResourceFile, "LKEY_194")]
            MilliSecondsPerDiv = 1000000,   // Display unit ms/div
            [Translation(ResourceFile, "LKEY_195")]
            SecondsPerDiv = 1000000000      // Display unit s/div
        }

        /// <summary>
        /// Multipliers to microseconds: 3 ms is 3 × 1000 = 3000 µs.
        /// </summary>
        public enum CustomSamplingUnitEnum
        {
            /// <summary>
            /// These are microseconds, while XYSamplingEnum counts 20 ns units, so 1 µs is 50
            /// units: 3 ms is 3 × 1000 = 3000 µs, which is 150 000 units.
            /// </summary>
            [Translation(ResourceFile, "LKEY_196")]
            MicroSeconds = 1,
            [Translation(ResourceFile, "LKEY_197")]
            MilliSeconds = 1000,
            [Translation(ResourceFile, "LKEY_198")]
            Seconds = 1000000
        }

        /// <summary>
        /// Multipliers to millivolts, matching Scale units: 2 V/div is 2 × 1000 = 2000 mV.
        /// </summary>
        public enum CustomScaleUnitEnum
        {
            /// <summary>
            /// The millivolt count is used as is: 50 mV/div gives 50 × 1 = 50, the value of
            /// Scale._50_mV.
            /// </summary>
            [Translation(ResourceFile, "LKEY_191")]
            MilliVoltDiv = 1,     // Display unit mV/div
            [Translation(ResourceFile, "LKEY_192")]
            VoltDiv = 1000        // Display unit V/div
        }

        /// <summary>
        /// Each concrete subclass must implement this overload and the string overload below,
        /// because the class is abstract.
        /// </summary>
        public abstract void Write();

        /// <summary>
        /// Takes a setting name string.
        /// </summary>
        public abstract void Write(string setting);

        /// <summary>
        /// The setting is looked up by its string name, so it must match a property name exactly.
        /// Renaming a property breaks callers that pass the old name.
        /// </summary>
        public void SetReadOnly(string setting, bool readOnly)
        {
            // Changes the ReadOnly flag on the entry returned by the base-class indexer. The
            // ReadOnly(false) attributes on the properties are fixed metadata and are not changed
            // by this call.
            this[setting].ReadOnly = readOnly;
        }

        /// <summary>
        /// Reads the inputs through the string-keyed store, not the fields, so it depends on the
        /// names "Ch1Input" and "Ch2Input" and on Value holding an OnOffEnum for the cast. Returns
        /// true when either input is Off.
        /// </summary>
        protected bool IsAtLeastOneChannelOff()
        {
            // The || operator short-circuits, so when Ch1Input is Off the Ch2Input entry is never
            // read: Ch1 On and Ch2 Off gives true, and both On gives false.
            return (((OnOffEnum) (this["Ch1Input"].Value) == OnOffEnum.Off) ||
                    ((OnOffEnum)(this["Ch2Input"].Value) == OnOffEnum.Off));
        }
    }
}
