/*
 * Registers the analog pulse radar's processing settings with their defaults, localization keys,
 * UI categories and validators, and pushes their values to the RTM controller. Every setting the
 * constructor adds is keyed by the int value of a Setting member, and the indexer, the switch in
 * Write(LVSetting) and the id constants all rely on that same numbering. When a setting changes,
 * OnSettingsChanged sends only that setting, while Write() sends a fixed list one after another.
 * Write(LVSetting) looks the controller up again on each call, turns the value into a uint and
 * writes it to one RtmParameter. Levels and floats are sent as IEEE 754 bit patterns and enums as
 * their numbers; failures inside the switch are logged, not thrown.
 */
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.BeldaVia.Data.Apr;
using static RaltaLia.SyriLio.LVRtsAprParameterInfoProvider;
using RaltaLia.RadarCommon;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace RaltaLia.Radar.AnalogPulseRadar
{
    /// <summary>
    /// Keeps its settings in the inherited mSettings list and maps each one onto an RTM controller
    /// parameter.
    /// </summary>
    public class LVRtsAprModuleSettings : LVCommonSettings
	{
		/// <summary>
		/// Each setting is added with its default value, its Setting id cast to int, three
		/// localization keys, its value type, and the categories Analog_Ppi and AnalogRPAA_Ppi.
		/// Numeric ones also get a type validator and a domain validator.
		/// </summary>
		public LVRtsAprModuleSettings()
        {
			// The comparator polarity defaults to Normal, which the COP enum defines as 1.
			mSettings.Add(new LVComboBoxSetting(COP.Normal, (int)Setting.ComparatorOutputPolarity, "LKEY_165", "LKEY_239", "LKEY_251",
				typeof(COP), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// The fault settings hold LVAprMtiFaults and LVAprPpiFaults objects rather than
			// numbers, with an empty validator array and no keys or categories. Write sends only
			// their Faults value.
			mSettings.Add(new LVSetting(new LVAprMtiFaults(), (int)Setting.FaultMti, typeof(LVAprMtiFaults), new IValidater[0]));
			mSettings.Add(new LVSetting(new LVAprPpiFaults(), (int)Setting.FaultPpi, typeof(LVAprPpiFaults), new IValidater[0]));
			// The event counters default to 0 and are checked only for being int, with no range.
			mSettings.Add(new LVSetting(0, (int)Setting.StartEventCntr, typeof(int), new LVTypeValidater(typeof(int))));
			mSettings.Add(new LVSetting(0, (int)Setting.ResetEventCntr, typeof(int), new LVTypeValidater(typeof(int))));

			// OnOffEnum is found by assembly-qualified name through Type.GetType, which returns
			// null instead of throwing when the name can't be resolved.
			mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Delay, "LKEY_194", "LKEY_30", "LKEY_278",
				Type.GetType("RaltaLia.OnOffEnum, RaltaLia"), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// MTI gain defaults to 1.0 within 0 to 10. Unlike the level settings, Write sends it
			// without dividing by 100.
			mSettings.Add(new LVSetting(1.0f, (int)Setting.GainMti, "LKEY_131", "LKEY_30", "LKEY_132", typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0.0f, 10.0f)));

			mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.Clamping, "LKEY_243", "LKEY_30", "LKEY_244",
				Type.GetType("RaltaLia.OnOffEnum, RaltaLia"), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// The integrator pulse count defaults to _8, and its enum value 8 is the number the
			// controller receives.
			mSettings.Add(new LVComboBoxSetting(IntegratorPulseNbr._8, (int)Setting.NbrIntegratorPulse, "LKEY_146", "LKEY_30", "LKEY_147",
				typeof(IntegratorPulseNbr), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.VidIntegrator, "LKEY_193", "LKEY_30", "LKEY_144",
				Type.GetType("RaltaLia.OnOffEnum, RaltaLia"), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// The default selects the log amplifier branch, value 0.
			mSettings.Add(new LVComboBoxSetting(FlagLogLin.BrancheAmpliLogSelectionne, (int)Setting.FlagLogLin, "LKEY_148", "LKEY_30", "LKEY_149",
				typeof(FlagLogLin), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// The IAGC threshold defaults to 0.0366 within 0 to 1.5. After writing it, Write reads
			// it back and may replace this value with what the controller holds.
			mSettings.Add(new LVSetting(0.0366f, (int)Setting.IAGCThreshold, "LKEY_249", "LKEY_30", "LKEY_250", typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 1.5f)));

			mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.FlagIagc, "LKEY_137", "LKEY_30", "LKEY_138",
				Type.GetType("RaltaLia.OnOffEnum, RaltaLia"), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// MTI antilog is the only on/off flag in this list that defaults to On.
			mSettings.Add(new LVComboBoxSetting(OnOffEnum.On, (int)Setting.FlagMtiAntilog, "LKEY_141", "LKEY_30", "LKEY_142",
				Type.GetType("RaltaLia.OnOffEnum, RaltaLia"), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

            mSettings.Add(new LVComboBoxSetting(AutoDetecMode.Off, (int)Setting.AutoDetecMode, "LKEY_139", "LKEY_30", "LKEY_140",
				typeof(AutoDetecMode), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			mSettings.Add(new LVComboBoxSetting(OnOffEnum.Off, (int)Setting.FlagMti, "LKEY_135", "LKEY_30", "LKEY_136", Type.GetType("RaltaLia.OnOffEnum, RaltaLia"),
				new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// STC weighing defaults to 1.0 within 0 to 10 and, like MTI gain, is sent as raw float
			// bits with no scaling.
			mSettings.Add(new LVSetting(1.0f, (int)Setting.STCWeighing, "LKEY_245", "LKEY_30", "LKEY_246", typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0.0f, 10.0f)));

			mSettings.Add(new LVComboBoxSetting(STC.Off, (int)Setting.FlagStc, "LKEY_133", "LKEY_30", "LKEY_134", typeof(STC), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// Pulse counting defaults to Count, value 0; Pfa is 1.
			mSettings.Add(new LVComboBoxSetting(PulseCounterMode.Count, (int)Setting.PulseCounterMode, "LKEY_236", "LKEY_239", "LKEY_240",
				typeof(PulseCounterMode), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			// Sea and rain angles are ints limited to 0 to 360. They share the second key LKEY_20
			// with the other sea, rain and noise settings below.
			mSettings.Add(new LVSetting(180, (int)Setting.SeaDir, "LKEY_115", "LKEY_20", "LKEY_116",
				typeof(int), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }, 
				null, new LVTypeValidater(typeof(int)), new LVDomainValidater(0, 360)));

			// Levels are floats in 0 to 100 that Write divides by 100 before sending, so this
			// range reaches the controller as 0 to 1.
			mSettings.Add(new LVSetting(0f, (int)Setting.SeaLevel, "LKEY_125", "LKEY_20", "LKEY_126",
				typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 100f)));

			mSettings.Add(new LVComboBoxSetting(SeaMode.Off, (int)Setting.SeaMode, "LKEY_113", "LKEY_20", "LKEY_114",
				typeof(SeaMode), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			mSettings.Add(new LVSetting(20, (int)Setting.RainDeltaTeta, "LKEY_119", "LKEY_20", "LKEY_120",
				typeof(int), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }, 
				null, new LVTypeValidater(typeof(int)), new LVDomainValidater(0, 360)));

			mSettings.Add(new LVSetting(180, (int)Setting.RainTeta, "LKEY_117", "LKEY_20", "LKEY_118",
				typeof(int), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(int)), new LVDomainValidater(0, 360)));

			// The rain range settings default to 50, which Write sends as 0.5.
			mSettings.Add(new LVSetting(50f, (int)Setting.RainDeltaR, "LKEY_129", "LKEY_20", "LKEY_130",
				typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 100f)));

			mSettings.Add(new LVSetting(50f, (int)Setting.RainR, "LKEY_127", "LKEY_20", "LKEY_128",
				typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 100f)));

			mSettings.Add(new LVSetting(0f, (int)Setting.RainLevel, "LKEY_121", "LKEY_20", "LKEY_122",
				typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 100f)));

			mSettings.Add(new LVComboBoxSetting(RainMode.Off, (int)Setting.RainMode, "LKEY_109", "LKEY_20", "LKEY_110", typeof(RainMode),
				new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));

			mSettings.Add(new LVSetting(0f, (int)Setting.NoiseLevel, "LKEY_123", "LKEY_20", "LKEY_124", typeof(float), new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") },
				null, new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 100f)));

			mSettings.Add(new LVComboBoxSetting(NoiseMode.Off, (int)Setting.NoiseMode, "LKEY_111", "LKEY_20", "LKEY_112", typeof(NoiseMode),
				new LVSettingCategory[] { new LVSettingCategory("Analog_Ppi"), new LVSettingCategory("AnalogRPAA_Ppi") }));
        }

        /// <summary>
        /// Each change is forwarded to Write with that setting alone, so edits reach the controller
        /// one at a time. The cast of sender to LVSetting happens outside Write's try block, so a
        /// sender of another type throws InvalidCastException to the caller.
        /// </summary>
        protected override void OnSettingsChanged(object sender, EventArgs args)
        {
            Write((LVSetting)sender);
        }

        /// <summary>
        /// Reads through the base int indexer; this works only because each setting was registered
        /// under the int of the same member.
        /// </summary>
        public LVSetting this[Setting s]
		{
			get { return base[(int)s]; }
		}

		/// <summary>
		/// Sends the listed settings in this order, each through Write(LVSetting) with its own
		/// controller lookup and its own try block, so an exception in one switch case does not
		/// stop the rest.
		/// </summary>
		public override void Write()
		{
			Write(this[Setting.ComparatorOutputPolarity]);
			Write(this[Setting.RainLevel]);
			Write(this[Setting.NoiseLevel]);
			Write(this[Setting.SeaLevel]);
			Write(this[Setting.RainR]);
			Write(this[Setting.RainDeltaR]);
			Write(this[Setting.GainMti]);
			Write(this[Setting.RainMode]);
			Write(this[Setting.NoiseMode]);
			Write(this[Setting.SeaMode]);
			Write(this[Setting.SeaDir]);
			Write(this[Setting.RainTeta]);
			Write(this[Setting.RainDeltaTeta]);
			Write(this[Setting.FlagStc]);
			Write(this[Setting.FlagMti]);
			Write(this[Setting.FlagIagc]);
			Write(this[Setting.AutoDetecMode]);
			Write(this[Setting.FlagMtiAntilog]);
			Write(this[Setting.FlagLogLin]);
			// The fault words and both event counters go out with the rest, so a full write also
			// pushes the current StartEventCntr and ResetEventCntr values.
			Write(this[Setting.FaultMti]);
			Write(this[Setting.FaultPpi]);
			Write(this[Setting.StartEventCntr]);
			Write(this[Setting.ResetEventCntr]);
			Write(this[Setting.NbrIntegratorPulse]);
			Write(this[Setting.Delay]);
			Write(this[Setting.PulseCounterMode]);
			Write(this[Setting.Clamping]);
			Write(this[Setting.STCWeighing]);
			// The IAGC threshold is written last; its read-back can change its own value after
			// everything else is sent.
			Write(this[Setting.IAGCThreshold]);
		}

		/// <summary>
		/// Converts one setting to the uint its RTM parameter takes and writes it. Settings with no
		/// case, and exceptions from the casts or the controller, end up only as a Trace line.
		/// </summary>
		public override void Write(LVSetting setting)
		{
			// The controller comes from the current module's acquisition factory on every call and
			// is kept in mRtmIo. This line is outside the try block, so a failed lookup or cast to
			// IIo reaches the caller.
			mRtmIo = (IIo)RadarApp.GetApp().CurrentModule.AcqFactory.GetInstanceOf(typeof(IRtmController));

            try
            {
                // Scratch variables: nIntermTab holds enum and int values, and the float and uint
                // pairs hold values sent as their bit pattern.
                uint nIntermTab;
                float floatevolutif;
                uint nfloatevolutif;
                float floatIAGCTh;
                uint nfloatIGACTh;

                // The int id is cast back to Setting, so an id with no matching case goes to
                // default.
                switch ((Setting)setting.Id)
                {
                    // Example: RainLevel 50 becomes 0.5f, whose IEEE 754 bits 0x3F000000 are
                    // written as the uint, not the number 0 or 50.
                    case Setting.RainLevel:
                        // The (float) cast unboxes, so Value has to hold a boxed float; a boxed
                        // int or double throws InvalidCastException, which the catch below logs.
                        floatevolutif = (float)setting.Value / 100;
                        nfloatevolutif = BitConverter.ToUInt32(BitConverter.GetBytes(floatevolutif), 0);
                        mRtmIo.Write(RtmParameter.InterferenceLevel, nfloatevolutif);
                        break;
                    case Setting.NoiseLevel:
                        floatevolutif = (float)setting.Value / 100;
                        nfloatevolutif = BitConverter.ToUInt32(BitConverter.GetBytes(floatevolutif), 0);
                        mRtmIo.Write(RtmParameter.NoiseLevel, nfloatevolutif);
                        break;
                    case Setting.SeaLevel:
                        floatevolutif = (float)setting.Value / 100;
                        nfloatevolutif = BitConverter.ToUInt32(BitConverter.GetBytes(floatevolutif), 0);
                        mRtmIo.Write(RtmParameter.ClutterLevel, nfloatevolutif);
                        break;
                    case Setting.RainR:
                        floatevolutif = (float)setting.Value / 100;
                        nfloatevolutif = BitConverter.ToUInt32(BitConverter.GetBytes(floatevolutif), 0);
                        mRtmIo.Write(RtmParameter.ThRainR, nfloatevolutif);
                        break;
                    case Setting.RainDeltaR:
                        floatevolutif = (float)setting.Value / 100;
                        nfloatevolutif = BitConverter.ToUInt32(BitConverter.GetBytes(floatevolutif), 0);
                        mRtmIo.Write(RtmParameter.ThRainDeltaR, nfloatevolutif);
                        break;
                    // MTI gain goes unscaled, so 1.0 is written as 0x3F800000.
                    case Setting.GainMti:
                        floatevolutif = (float)(setting.Value);
                        nfloatevolutif = BitConverter.ToUInt32(BitConverter.GetBytes(floatevolutif), 0);
                        mRtmIo.Write(RtmParameter.MtiGain, nfloatevolutif);
                        break;
                    // Values here are boxed enums or ints. Unboxing to int works because these
                    // enums are int-based, and the number sent is the enum's value, so
                    // RainMode.Ste sends 2.
                    case Setting.RainMode:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.InterferenceMode, nIntermTab);
                        break;
                    case Setting.NoiseMode:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.NoiseMode, nIntermTab);
                        break;
                    case Setting.SeaMode:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.ClutterMode, nIntermTab);
                        break;
                    // Angles are sent as whole degrees. Inside the 0 to 360 domain the uint cast
                    // keeps the number, but a negative int would wrap, so -1 would become
                    // 0xFFFFFFFF.
                    case Setting.SeaDir:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.ClutterDir, nIntermTab);
                        break;
                    case Setting.RainTeta:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.ThRainTeta, nIntermTab);
                        break;
                    case Setting.RainDeltaTeta:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.ThRainDeltaTeta, nIntermTab);
                        break;
                    case Setting.FlagStc:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.FlStc, nIntermTab);
                        break;
                    case Setting.FlagMti:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.FlMti, nIntermTab);
                        break;
                    case Setting.FlagIagc:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.FlIagc, nIntermTab);
                        break;
                    case Setting.AutoDetecMode:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.AutoDetectMode, nIntermTab);
                        break;
                    case Setting.FlagMtiAntilog:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.MtiAntiLogMode, nIntermTab);
                        break;
                    // The video integrator is mapped, not passed through: Off (0) writes 0x00 and
                    // On (1) writes 0x02. Any other value writes nothing.
                    case Setting.VidIntegrator:
                        if ((int)setting.Value == 0)
                        {
                            mRtmIo.Write(RtmParameter.VidIntegrator, 0x00u);
                        }
                        else if ((int)setting.Value == 1)//On
                        {
                            mRtmIo.Write(RtmParameter.VidIntegrator, 0x02u);
                        }
                        break;
                    case Setting.NbrIntegratorPulse:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.NbrIntegratorPulse, nIntermTab);
                        break;
                    case Setting.FlagLogLin:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.FlLogLin, nIntermTab);
                        break;
                    // The fault objects are sent as their Faults value cast to uint.
                    case Setting.FaultMti:
                        nIntermTab = (uint)((LVAprMtiFaults)setting.Value).Faults;
                        mRtmIo.Write(RtmParameter.FaultRptIMti, nIntermTab);
                        break;
                    case Setting.FaultPpi:
                        nIntermTab = (uint)((LVAprPpiFaults)setting.Value).Faults;
                        mRtmIo.Write(RtmParameter.FaultRptPpi, nIntermTab);
                        break;
                    case Setting.StartEventCntr:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.StartEventCntr, nIntermTab);
                        break;
                    case Setting.ResetEventCntr:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.ResetEventCntr, nIntermTab);
                        break;
                    case Setting.Delay:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.PpiVaDelay, nIntermTab);
                        break;
                    case Setting.PulseCounterMode:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.PulseCounterMode, nIntermTab);
                        break;
                    case Setting.Clamping:
                        nIntermTab = (uint)(int)setting.Value;
                        mRtmIo.Write(RtmParameter.PpiClampGain, nIntermTab);
                        break;
                    // Same float-bit encoding as GainMti, carried in nIntermTab.
                    case Setting.STCWeighing:
                        floatevolutif = (float)(setting.Value);
                        nIntermTab = BitConverter.ToUInt32(BitConverter.GetBytes(floatevolutif), 0);
                        mRtmIo.Write(RtmParameter.PpiStcWeighing, nIntermTab);
                        break;
                    // Writes, then reads back. If the controller returns a different word, Value
                    // is replaced by that word read as a float, so the stored threshold follows
                    // the controller; if the bits come back unchanged, Value is left alone.
                    case Setting.IAGCThreshold:
                        floatIAGCTh = (float)(setting.Value);
                        nfloatIGACTh = BitConverter.ToUInt32(BitConverter.GetBytes(floatIAGCTh), 0);
                        mRtmIo.Write(RtmParameter.PpiVaIaGCThreshold, nfloatIGACTh);
                        uint readTh = (uint)mRtmIo.Read(RtmParameter.PpiVaIaGCThreshold);
                        // The comparison is on raw bits, so any difference, even in the lowest
                        // bit, triggers the update.
                        if (readTh != nfloatIGACTh)
                        {
                            setting.Value = BitConverter.ToSingle(BitConverter.GetBytes(readTh), 0);
                        }
                        break;
                    // COP goes straight to uint: Normal sends 1 and Inverted sends 0.
                    case Setting.ComparatorOutputPolarity:
                        mRtmIo.Write(RtmParameter.PpiVaIgcL, (uint)(COP)setting.Value);
                        break;

                    // Model9605 is sent as its OnOffEnum value.
                    case Setting.Model9605:
                        mRtmIo.Write(RtmParameter.PpiVaModel9605, (uint)(OnOffEnum)setting.Value);
                        break;

                    // Settings with no RTM parameter only write a trace message.
                    default:
                        Trace.WriteLine("Paramètre ne s'écrivant pas sur le Rtm.");
                        break;
                }
            }
            catch (Exception e)
            {
                // Only the message is traced, so the caller does not learn that the write failed
                // and the setting keeps its value.
                Trace.WriteLine(e.Message);
            }
		}
		/// <summary>
		/// Setting ids under the names the main window's reset and status bar read, in the order of the constructor.
		/// </summary>
		public const int k_SetingID_ModeCOP = (int)Setting.ComparatorOutputPolarity, k_SettingID_MtiFaults = (int)Setting.FaultMti,
			k_SettingID_PpiFaults = (int)Setting.FaultPpi, k_SettingID_StartEventCntr = (int)Setting.StartEventCntr,
			k_SettingID_ResetEventCntr = (int)Setting.ResetEventCntr, k_SetingID_Delay = (int)Setting.Delay,
			k_SetingID_GainMti = (int)Setting.GainMti, k_SetingID_Clamping = (int)Setting.Clamping,
			k_SettingID_IntegratorSetting = (int)Setting.NbrIntegratorPulse, k_SetingID_VidIntegrator = (int)Setting.VidIntegrator,
			k_SetingID_Log_Lin = (int)Setting.FlagLogLin, k_SetingID_IAGCThreshold = (int)Setting.IAGCThreshold,
			k_SetingID_IagcOnOff = (int)Setting.FlagIagc, k_SetingID_MtiAntilogOnOff = (int)Setting.FlagMtiAntilog,
			k_SetingID_AutoDetec = (int)Setting.AutoDetecMode, k_SetingID_MTIOnOff = (int)Setting.FlagMti,
			k_SetingID_STCWeighing = (int)Setting.STCWeighing, k_SetingID_STC = (int)Setting.FlagStc,
			k_SetingID_CompteurImpulsions = (int)Setting.PulseCounterMode, k_SetingID_SeaDir = (int)Setting.SeaDir,
			k_SetingID_SeaLevel = (int)Setting.SeaLevel, k_SetingID_ModeMer = (int)Setting.SeaMode,
			k_SetingID_RainDeltaTeta = (int)Setting.RainDeltaTeta, k_SetingID_RainTeta = (int)Setting.RainTeta,
			k_SetingID_RainDeltaR = (int)Setting.RainDeltaR, k_SetingID_RainR = (int)Setting.RainR,
			k_SetingID_RainLevel = (int)Setting.RainLevel, k_SetingID_ModePluie = (int)Setting.RainMode,
			k_SetingID_NoiseLevel = (int)Setting.NoiseLevel, k_SetingID_ModeBruit = (int)Setting.NoiseMode;

		/// <summary>
		/// Settings the settings panel watches: the STC mode, and the STC weighing it makes read-only in STC2.
		/// </summary>
		public enum Param { ESTC = Setting.FlagStc, STC_MAX = Setting.STCWeighing }

		/// <summary>
		/// Settings switched on the MTI processor diagram; PPIGAIN is the gain its knob sets.
		/// </summary>
		public enum ModuleSettings
		{
			/// <summary>
			/// Each member equals a Setting value, so its int is the same id that the indexer and
			/// Write use.
			/// </summary>
			PPIGAIN = Setting.GainMti, STC = Setting.FlagStc, MTIRUNNING = Setting.FlagMti, THRESHOLD = Setting.AutoDetecMode,
			FLATTARGETS = Setting.FlagMtiAntilog, INTEGRATORPULSENBR = Setting.NbrIntegratorPulse, FASTTIMECONSTANT = Setting.FlagIagc,
			FLAGLOGLIN = Setting.FlagLogLin, FIRSTSTAGEGAIN = Setting.Clamping, FAST = Setting.Delay, BBNOISESUPERPRESSION = Setting.VidIntegrator
		}

		#region Enums

		/// <summary>
		/// Ids are the implicit values 0 to 30 in declaration order and are the keys used in
		/// mSettings. Inserting or reordering members shifts every id, along with the constants and
		/// enums built from them.
		/// </summary>
		public enum Setting
		{
			Delay,
			GainMti,
			Clamping,
			NbrIntegratorPulse,
			VidIntegrator,
			FlagLogLin,
			IAGCThreshold,
			FlagIagc,
			FlagMtiAntilog,
			AutoDetecMode,
			FlagMti,
			STCWeighing,
			FlagStc,
			ComparatorOutputPolarity,
			PulseCounterMode,
			SeaDir,
			SeaLevel,
			SeaMode,
			RainDeltaTeta,
			RainTeta,
			RainDeltaR,
			RainR,
			RainLevel,
			RainMode,
			NoiseLevel,
			NoiseMode,
			FaultMti,
			FaultPpi,
			StartEventCntr,
			ResetEventCntr,
			Model9605,
		}

		/// <summary>
		/// Description values are localization keys for the combo boxes. The numeric values are
		/// what Write sends, so changing a number changes what the controller receives.
		/// </summary>
		public enum AutoDetecMode
		{
			[Description("LKEY_166")]
			Off = 0x00,

			[Description("LKEY_173")]
			Ftc = 0x01,

			[Description("LKEY_174")]
			Cfar = 0x02
		}

		/// <summary>
		/// Log branch is 0 and IAGC branch is 1, sent unchanged to FlLogLin.
		/// </summary>
		public enum FlagLogLin
		{
			[Description("LKEY_178")]
			BrancheAmpliLogSelectionne = 0,

			[Description("LKEY_179")]
			BrancheIagcSelectionne = 1
		}

		/// <summary>
		/// Inverted is 0 and Normal is 1, written unchanged to PpiVaIgcL.
		/// </summary>
		public enum COP
		{
			[Description("LKEY_183")]
			Inverted = 0,

			[Description("LKEY_182")]
			Normal = 1
        }

		/// <summary>
		/// The values are the pulse counts themselves, 4 and 8, not indexes.
		/// </summary>
		public enum IntegratorPulseNbr
		{
			[Description("LKEY_198")]
			_4 = 0x04,

			[Description("LKEY_199")]
			_8 = 0x08
		}

		/// <summary>
		/// Off shares LKEY_166 with the Off members of the other mode enums.
		/// </summary>
		public enum NoiseMode
		{
			[Description("LKEY_166")]
			Off = 0x00,

			[Description("LKEY_169")]
			Interference = 0x01,

			[Description("LKEY_170")]
			Noise = 0x02
		}

		public enum PulseCounterMode
		{
			[Description("LKEY_237")]
			Count = 0,

			[Description("LKEY_238")]
			Pfa = 1
		}

		public enum RainMode
		{
			[Description("LKEY_166")]
			Off = 0x00,

			[Description("LKEY_167")]
			Rain = 0x01,

			[Description("LKEY_168")]
			Ste = 0x02
		}

		/// <summary>
		/// STC1 and STC2 use their own names as descriptions instead of localization keys.
		/// </summary>
		public enum STC
		{
			[Description("LKEY_166")]
			Off = 0x00,

			[Description("STC1")]
			STC1 = 0x01,

			[Description("STC2")]
			STC2 = 0x02
		}

		/// <summary>
		/// Off is 0, RayLeigh 1 and LogNormal 2, sent as ClutterMode.
		/// </summary>
		public enum SeaMode
		{
			[Description("LKEY_166")]
			Off = 0x00,

			[Description("LKEY_171")]
			RayLeigh = 0x01,

			[Description("LKEY_172")]
			LogNormal = 0x02
		}
        #endregion

        #region Private Fields
        /// <summary>
        /// Reassigned by every Write(LVSetting) call before it is used.
        /// </summary>
        private IIo mRtmIo;

        #endregion
    }

	/// <summary>
	/// Ids of the fault settings the fault form reads.
	/// </summary>
	public enum LVAprSettings { LVAPRMtiFaults = LVRtsAprModuleSettings.Setting.FaultMti, LVAPRPpiFaults = LVRtsAprModuleSettings.Setting.FaultPpi }
}
