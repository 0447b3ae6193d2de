/*
 * Maps integer parameter indices to 32-bit addresses and byte widths in a device memory map, with
 * a matching pair of methods for each. GetParamAddress adds a fixed byte offset to the main base
 * address for most indices. A few indices resolve against the scope-data or card-detection bases
 * instead, and one index resolves to a fixed absolute address. GetParamSize returns the 2- or
 * 4-byte width for the same indices, so a caller needs both calls to read or write one parameter.
 * Undefined indices trip a debug assertion and fall back to offset 0 or size 0. This define keeps
 * the Debug.Assert calls below compiled in every build configuration, because Debug.Assert is
 * conditional on the DEBUG symbol.
 */
#define DEBUG

using System.Diagnostics;

using RaltaLia.Acq.Rtm;

namespace RaltaLia.SyriLio
{
    public class RtsChirpParameterInfoProvider_20 : LVRtmParameterInfoProvider
    {
        /// <summary>
        /// Public, static and writable, so any code can change it, and GetStartFlagOffset reads its
        /// value at call time.
        /// </summary>
        public static uint mStartAddress = 0x80000400;

        private uint mBaseAddress;
        private uint mScopeDataBaseAddress;
        private uint mCardDetectionBaseAddress;

        unsafe private str_data* mStrData;
        unsafe private str_radar_data_ptr* mRadarData;
        unsafe private str_scope* mScopeData;
        unsafe private str_mod_detect* mCardDetection;

        /// <summary>
        /// The list must hold at least three entries, in this order: index 0 is the main parameter
        /// block, index 1 is card detection and index 2 is scope data.
        /// </summary>
        public RtsChirpParameterInfoProvider_20(ulong[] baseAddresses)
            : base(baseAddresses)
        {
            // Each ulong is cast to uint, so only its low 32 bits are kept.
            mBaseAddress = (uint)mBaseAddresses[0];
            mCardDetectionBaseAddress = (uint)mBaseAddresses[1];
            mScopeDataBaseAddress = (uint)mBaseAddresses[2];
        }

        /// <summary>
        /// The address is computed by looking up a byte offset from the main base, so param 6 gives
        /// offset 16 and returns mBaseAddress + 16. Offsets are not in index order; for example, 13
        /// maps to 94 while 14 maps to 92.
        /// </summary>
        public override uint GetParamAddress(int param)
        {
            int offset;

            switch (param)
            {
                case 0: offset = 4; break; //                InitPhase
                case 1: offset = 6; break; //                PulseRepRate
                case 2: offset = 8; break; //                FreqSlope
                case 3: offset = 10; break; //               NumberOfPulses
                case 4: offset = 12; break; //               PulseDuration
                case 5: offset = 14; break; //               SigOffset
                case 6: offset = 16; break; //               CarrierFreqeuncy
                case 7: offset = 20; break; //               ChirpAmplitude
                case 8: offset = 24; break; //               RadarDelay
                case 9: offset = 28; break; //               LogicOutputsDelay
                case 10: offset = 32; break; //              TrigMux
                case 11: offset = 36; break; //              TrigOut
                // Index 12 has no slot. After the assertion, the method continues with offset 0,
                // giving the same address as index 44.
                case 12:
                    Debug.Assert(false, "Adresse de l'élément non définie");
                    offset = 0;
                    break;
                case 13: offset = 94; break; //             FreqValidDelayStart  
                case 14: offset = 92; break; //             ChirpValidDelayStart
                case 15: offset = 96; break; //             ChirpValidDelayStop
                case 16: offset = 98; break; //             ChirpValidDelayBlanking
                case 17: offset = 100; break; //            ChirpValidDelayRamp
                case 18: offset = 102; break; //            ChirpValidDelaySettling
                case 19: offset = 104; break; //            ChirpValidDelayLength
                case 20: offset = 40; break; //             FreqSelectReference
                case 21: offset = 42; break; //             FreqSelectI
                case 22: offset = 44; break; //             FreqSelectExt
                case 23: offset = 46; break; //             FreqSelectExtDiv
                case 24: offset = 48; break; //             MainClkSteer
                case 25: offset = 50; break; //             MainClkSteer2
                case 26: offset = 52; break; //             MainOutEnable
                case 27: offset = 54; break; //             MainOutGain
                case 28: offset = 56; break; //             pll_lock_alarm_register_value
                case 29: offset = 58; break; //             sh_count_param
                case 30: offset = 76; break; //             fast_amp_value
                case 31: offset = 78; break; //             dac_modulation_control_sine_steps
                case 32: offset = 80; break; //             dac_modulation_control_sine_delay
                case 33: offset = 82; break; //             carrier_delay_param
                case 34: offset = 84; break; //             video_delay_param
                // Indices 35 to 38 return directly from the scope-data base at steps of 4 bytes.
                // This skips the main-base addition at the end of the method.
                case 35: return mScopeDataBaseAddress;
                case 36: return mScopeDataBaseAddress + 4;
                case 37: return mScopeDataBaseAddress + 8;
                case 38: return mScopeDataBaseAddress + 12;
                case 39: offset = 86; break; //             sample_rate_param
                // This literal is the same value as the initial mStartAddress plus 20: 0x80000400
                // + 0x14 = 0x80000414. It does not follow later changes to mStartAddress.
                case 40: return 0x80000414;
                // Card-detection entries are not ordered by index: 42 sits at the base, 43 at +2
                // and 41 at +4.
                case 41: return mCardDetectionBaseAddress + 4;
                case 42: return mCardDetectionBaseAddress;
                case 43: return mCardDetectionBaseAddress + 2;
                case 44: offset = 0; break; //               undefined
                case 45: offset = 2; break; //               global_state
                case 46: offset = 60; break; //              output_disable_amplitude
                case 47: offset = 88; break; //              reference_pll_register_field
                case 48: offset = 62; break; //              pll_register_value
                case 49: offset = 64; break; //              spi_command
                case 50: offset = 68; break; //              dac_amp_max_value
                case 51: offset = 72; break; //              dac_amp_min_value
                // Any index outside 0 to 51, including a negative one, asserts and then returns
                // the main base address itself.
                default:
                    Debug.Assert(false, "Adresse de l'élément non définie");
                    offset = 0;
                    break;
            }

            // Only the cases that set offset and break reach this line. Cases that return early
            // keep their own base.
            return mBaseAddress + ( uint )offset;

        }

        /// <summary>
        /// The widths pair with the offsets above, so a 4-byte entry leaves a 4-byte gap before the
        /// next one. For example, index 6 is 4 bytes at offset 16 and index 7 starts at offset 20.
        /// </summary>
        public override int GetParamSize(int param)
        {
            // Starting at 0 means index 12 and unknown indices report a width of 0 after their
            // assertion.
            int paramSize = 0;

            switch (param)
            {
                case 0: paramSize = 2; break; //                InitPhase
                case 1: paramSize = 2; break; //                PulseRepRate
                case 2: paramSize = 2; break; //                FreqSlope
                case 3: paramSize = 2; break; //                NumberOfPulses
                case 4: paramSize = 2; break; //                PulseDuration
                case 5: paramSize = 2; break; //                SigOffset
                case 6: paramSize = 4; break; //                CarrierFreqeuncy
                case 7: paramSize = 4; break; //                ChirpAmplitude
                case 8: paramSize = 4; break; //                RadarDelay
                case 9: paramSize = 4; break; //                LogicOutputsDelay
                case 10: paramSize = 4; break; //               TrigMux
                case 11: paramSize = 4; break; //               TrigOut
                case 12:
                    Debug.Assert(false, "Grosseur de l'élément non défini");
                    break;
                case 13: paramSize = 2; break; //              FreqValidDelayStart  
                case 14: paramSize = 2; break; //              ChirpValidDelayStart
                case 15: paramSize = 2; break; //              ChirpValidDelayStop
                case 16: paramSize = 2; break; //              ChirpValidDelayBlanking
                case 17: paramSize = 2; break; //              ChirpValidDelayRamp
                case 18: paramSize = 2; break; //              ChirpValidDelaySettling
                case 19: paramSize = 2; break; //              ChirpValidDelayLength
                case 20: paramSize = 2; break; //              FreqSelectReference
                case 21: paramSize = 2; break; //              FreqSelectI
                case 22: paramSize = 2; break; //              FreqSelectExt
                case 23: paramSize = 2; break; //              FreqSelectExtDiv
                case 24: paramSize = 2; break; //              MainClkSteer
                case 25: paramSize = 2; break; //              MainClkSteer2
                case 26: paramSize = 2; break; //              MainOutEnable
                case 27: paramSize = 2; break; //              MainOutGain
                case 28: paramSize = 2; break; //              pll_lock_alarm_register_value
                case 29: paramSize = 2; break; //              sh_count_param
                case 30: paramSize = 2; break; //              fast_amp_value
                case 31: paramSize = 2; break; //              dac_modulation_control_sine_steps
                case 32: paramSize = 2; break; //              dac_modulation_control_sine_delay
                case 33: paramSize = 2; break; //              carrier_delay_param
                case 34: paramSize = 2; break; //              video_delay_param
                case 35: paramSize = 2; break; //              ADC_valid_param
                // The scope entries 36 to 38 are 4 bytes wide, matching the 4-byte spacing of
                // their addresses in GetParamAddress.
                case 36: paramSize = 4; break; //              ADC Frame address
                case 37: paramSize = 4; break; //              ADC ReUpdate address
                case 38: paramSize = 4; break; //              ADC Check address
                case 39: paramSize = 2; break; //              sample_rate_param
                case 40: paramSize = 4; break; //              Power supply voltage
                case 41: paramSize = 2; break; //              PLL Lock status
                case 42: paramSize = 2; break; //              PLL register field
                case 43: paramSize = 2; break; //              PLL Lock control 2
                case 44: paramSize = 2; break; //              undefined
                case 45: paramSize = 2; break; //              global_state
                case 46: paramSize = 2; break; //              output_disable_amplitude
                case 47: paramSize = 2; break; //              reference_pll_register_field   
                case 48: paramSize = 2; break; //              pll_register_value
                // Indices 49 to 51 are 4 bytes wide, matching the 4-byte spacing of their offsets
                // 64, 68 and 72.
                case 49: paramSize = 4; break; //              spi_command
                case 50: paramSize = 4; break; //              dac_amp_max_value
                case 51: paramSize = 4; break; //              dac_amp_min_value
                default:
                    Debug.Assert(false, "Grosseur de l'élément non défini");
                    break;
            }

            return paramSize;
        }

        /// <summary>
        /// Returns the address bits of mStartAddress + 20 as an int. Under the default unchecked
        /// context, 0x80000414 has its top bit set, so the result is negative.
        /// </summary>
        public static int GetStartFlagOffset()
        {
            return (int)mStartAddress + 20;
        }
    }
}
