/*
 * Maps each RTS_20_MSG_TYPE parameter id to a 32-bit address and a width in bytes in the device
 * register space. GetParamAddress builds most addresses as mBaseAddress plus a fixed byte offset.
 * Other ids are returned directly relative to the scope, card-detection or tracker base, and one
 * id returns an absolute literal. GetParamSize gives the matching width, 2 or 4 bytes. The four
 * bases are set once in the constructor, and both switches must list the same ids: an id missing
 * from either one asserts in debug builds and falls back to offset 0 or size 0.
 */
using System;

using System.Diagnostics;


namespace RaltaLia.SyriLio
{
    public class LVRtsRttParameterInfoProvider_20 : RaltaLia.Acq.Rtm.LVRtmParameterInfoProvider
    {
        /// <summary>
        /// Public and mutable static. GetStartFlagOffset reads it at call time, so changing it
        /// changes that result for every caller. The literal returned for ADR_LAST_PULSE_COUNTER
        /// equals this value plus 20, but it is written out and does not follow changes here.
        /// </summary>
        public static UInt32 mStartAddress = 0x80000400;
        public static UInt32 mRGDWidth = 0x14;

        /// <summary>
        /// Base of the main parameter block. Every case in GetParamAddress that sets offset and
        /// breaks is added to this value, including tracker counters such as ADR_TRK_STATE.
        /// </summary>
        private UInt32 mBaseAddress;
        /// <summary>
        /// Base of the scope block, which holds four 32-bit words at +0, +4, +8 and +12.
        /// </summary>
        private UInt32 mScopeDataBaseAddress;
        /// <summary>
        /// Base of the card-detection block, which holds four 16-bit fields at +0, +2, +4 and +6.
        /// </summary>
        private UInt32 mCardDetectionBaseAddress;
        /// <summary>
        /// Base of the tracker setpoint and resolution block. Tracker ids that return directly are
        /// offsets from here, ranging from +0 to +70.
        /// </summary>
        private UInt32 mTrackerBaseAddress;

        #region Structures
        unsafe private str_data* mStrData;
        unsafe private str_radar_data_ptr* mRadarData;
        unsafe private str_scope* mScopeData;
        unsafe private str_mod_detect* mCardDetection;
        unsafe private str_tracker* mTrackerData;
        #endregion

        /// <summary>
        /// Reads the four bases by position from the inherited mBaseAddresses after the base
        /// constructor has run, so it needs at least four entries there. The order is: index 0
        /// main, 1 card detection, 2 scope, 3 tracker, which is not the order the fields are
        /// declared in. Each UInt64 is cast to UInt32, and in the default unchecked context only
        /// the low 32 bits survive, so 0x180000000 becomes 0x80000000.
        /// </summary>
        public LVRtsRttParameterInfoProvider_20(UInt64[] baseAddresses)
            : base(baseAddresses)
        {
            mBaseAddress = (UInt32)mBaseAddresses[0];
            mCardDetectionBaseAddress = (UInt32)mBaseAddresses[1];
            mScopeDataBaseAddress = (UInt32)mBaseAddresses[2];
            mTrackerBaseAddress = (UInt32)mBaseAddresses[3];
        }

        #region Infos sur les params
        /// <summary>
        /// Returns the absolute address of a parameter. A case either sets offset and breaks, so
        /// the shared return at the end adds mBaseAddress, or it returns at once from another base.
        /// Example: ADR_PCIE_LATENCY sets offset 24, so with mBaseAddress 0x1000 the result is
        /// 0x1018. GetParamSize gives 4 bytes for it, covering 0x1018 to 0x101B. Offsets are in
        /// bytes and spaced to match those widths: ADR_CP_BYTE_5 at 16 is 4 bytes wide, so
        /// ADR_CP_BYTE_6 follows at 20.
        /// </summary>
        public override uint GetParamAddress(int param)
        {
            int offset;

            switch (param)
            {
                // Offsets in the main block start at 4 here, because offsets 0 and 2 are taken by
                // ADR_TRK_STATE and ADR_TRK_ASSOCIATION_QUEUE_SIZE further down.
                case (int)RTS_20_MSG_TYPE.ADR_CONN_STATE:
                    offset = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_0:
                    offset = 6;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_1:
                    offset = 8;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_2:
                    offset = 10;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_3:
                    offset = 12;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_4:
                    offset = 14;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_5:
                    offset = 16;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_6:
                    offset = 20;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_LATENCY:
                    offset = 24;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_TOTAL_PROC_TIME:
                    offset = 28;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_COM_TIME:
                    offset = 32;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_TRANSFERT:
                    offset = 36;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_FED_BACK:
                    offset = 40;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_IQ_SCOPE_SELECTION:
                    offset = 42;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_TRACKING_MODE:
                    offset = 44;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_VELOCITY_SCALE:
                    offset = 46;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DISTANCE_SCALE:
                    offset = 48;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_ANGLE_OR_VELOCITY_SCALE:
                    offset = 50;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_MAX_DETECTION_NUMBER:
                    offset = 52;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PULSE_COUNT:
                    offset = 54;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SCATTER_GRAPH_SCALE:
                    offset = 56;
                    break;
                // Offset 58 is followed by 60, which belongs to ADR_TRK_NEW_UPDATE below. General
                // and tracker ids share the main block, so a new offset must be checked against
                // both groups.
                case (int)RTS_20_MSG_TYPE.ADR_SW_MINOR:
                    offset = 58;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_TRIGGER:
                    offset = 76;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_PREVIOUS_PULSES:
                    offset = 78;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_AFTER:
                    offset = 80;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_CLUTTER_DISTANCE:
                    offset = 82;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SPEED:
                    offset = 84;
                    break;
                // The four scope words are returned relative to mScopeDataBaseAddress, not
                // mBaseAddress, in 4-byte steps that match their 4-byte widths.
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_FREQ_LOW:
                    return mScopeDataBaseAddress;
                case (int)RTS_20_MSG_TYPE.ADR_SOPE_FREQ_HIGH:
                    return mScopeDataBaseAddress + 4;
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_MAX_LOW:
                    return mScopeDataBaseAddress + 8;
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_MAX_HIGH:
                    return mScopeDataBaseAddress + 12;
                // Unlike the other scope ids, the duration lives in the main block at offset 86,
                // right after ADR_SPEED at 84.
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_DURATION:
                    offset = 86;
                    break;
                // This absolute address ignores every base passed to the constructor. It equals
                // mStartAddress + 20, the same sum GetStartFlagOffset computes, and GetParamSize
                // reads it as 4 bytes.
                case (int)RTS_20_MSG_TYPE.ADR_LAST_PULSE_COUNTER:
                    return 0x80000414;

                //
                // détection de cartes
                //
                case (int)RTS_20_MSG_TYPE.ADR_CARD_DETECTION_MODE:
                    // Card-detection fields are 2 bytes each: state at +0, inverted state at +2,
                    // mode at +4 and reset command at +6. The cases are not listed in address
                    // order.
                    return mCardDetectionBaseAddress + 4;

                case (int)RTS_20_MSG_TYPE.ADR_CARD_STATE:
                    return mCardDetectionBaseAddress;

                case (int)RTS_20_MSG_TYPE.ADR_CARD_STATE_INVER:
                    return mCardDetectionBaseAddress + 2;

                case (int)RTS_20_MSG_TYPE.ADR_MODULE_RESET_COMMAND:
                    return mCardDetectionBaseAddress + 6;

                //
                // Tracker
                //

                case (int)RTS_20_MSG_TYPE.ADR_TRK_STATE:
                    // These tracker ids set offset, so they resolve against mBaseAddress and not
                    // mTrackerBaseAddress. Only the tracker cases that return directly use the
                    // tracker base.
                    offset = 0;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ASSOCIATION_QUEUE_SIZE:
                    offset = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_NEW_UPDATE:
                    offset = 60;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_PULSE_COUNT:
                    offset = 88;
                    break;

                // The low part at 62 is 2 bytes and the high part at 64 is 4 bytes, so together
                // they span 62 to 67 and end just before ADR_TRK_TIME at 68. ADR_TRK_PULSE_COUNT
                // is a separate field at 88.
                case (int)RTS_20_MSG_TYPE.ADR_TRK_PULSE_COUNT_LOW_PART:
                    offset = 62;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_PULSE_COUNT_HIGH_PART:
                    offset = 64;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_TIME:
                    offset = 68;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID:
                    offset = 72;
                    break;

                // From here, these tracker ids return relative to mTrackerBaseAddress.
                // ADR_TRK_INPUT_SETPOINT_ANGLE_SIZE is at +0 and 4 bytes wide, so
                // ADR_TRK_INPUT_SETPOINT_ANGLE_POS sits at +4 and the three ids take +6, +8 and
                // +10.
                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID_MAIN:
                    return mTrackerBaseAddress + 6;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID_SEC:
                    return mTrackerBaseAddress + 8;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID_TER:
                    return mTrackerBaseAddress + 10;

                // The range setpoints are not in address order: the size is at +12 (4 bytes), the
                // position at +16 and the increment at +18, with the speed fields filling +20 to
                // +30 around them.
                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_RNG_POS:
                    return mTrackerBaseAddress + 16;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_RNG_SIZE:
                    return mTrackerBaseAddress + 12;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_RNG_SIZE_INCRE:
                    return mTrackerBaseAddress + 18;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_ANGLE_POS:
                    return mTrackerBaseAddress + 4;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_ANGLE_SIZE:
                    return mTrackerBaseAddress;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_ANGLE_SIZE_INCRE:
                    return mTrackerBaseAddress + 34;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_SPEED_POS:
                    return mTrackerBaseAddress + 30;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_SPEED_SIZE:
                    return mTrackerBaseAddress + 20;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_SPEED_SIZE_INCRE:
                    return mTrackerBaseAddress + 24;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_LAST_ALGO_MSG_NUMBER:
                    return mTrackerBaseAddress + 26;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_LAST_HIST_MSG_NUMBER:
                    return mTrackerBaseAddress + 28;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_SPEED_RESOLUTION:
                    return mTrackerBaseAddress + 22;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_DISTANCE_RESOLUTION:
                    return mTrackerBaseAddress + 32;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ANGLE_RESOLUTION:
                    return mTrackerBaseAddress + 36;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_UNIT_ANGLE:
                    return mTrackerBaseAddress + 64;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_COLLECTION_SIZE:
                    return mTrackerBaseAddress + 60;

                // These ids go back to the main block: the counters and queue sizes from 92 up to
                // 104 are consecutive 2-byte fields, with the queue size at 92 coming before the
                // count at 94.
                case (int)RTS_20_MSG_TYPE.ADR_TRK_DETECT_COUNT:
                    offset = 94;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_DETECT_QUEUE_SIZE:
                    offset = 92;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ASSOCIATION_MADE:
                    offset = 96;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_DTA_QUEUE_SIZE:
                    offset = 98;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ACTION_TRIGGER:
                    offset = 100;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_AVAILABLE_EXTERNAL_PULSE_QUEUE:
                    offset = 102;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_AVAILABLE_FFT512_QUEUE:
                    offset = 104;
                    break;

                // The highest tracker-base offset, at +70 with a width of 2 bytes.
                case (int)RTS_20_MSG_TYPE.ADR_TRK_USER_PARAM:
                    return mTrackerBaseAddress + 70;

                // Debug.Assert is compiled only in debug builds. In release an unknown id gets
                // offset 0 and so returns mBaseAddress itself, the same address as ADR_TRK_STATE.
                default:
                    Debug.Assert(false, "Adresse de l'élément non définie");
                    offset = 0;
                    break;
            }


            // The sum is computed on uint, so a base plus offset above 0xFFFFFFFF wraps modulo
            // 2^32 in the default unchecked context.
            return mBaseAddress + (uint)offset;
        }

        /// <summary>
        /// Returns the width in bytes of the field that GetParamAddress finds for the same id,
        /// which is 2 or 4 for every listed id. Widths and offsets must agree: widening a field
        /// without moving the next field's offset makes neighbouring fields overlap.
        /// </summary>
        public override int GetParamSize(int param)
        {
            int size;

            switch (param)
            {
                case (int)RTS_20_MSG_TYPE.ADR_CONN_STATE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_0:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_1:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_2:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_3:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_4:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_5:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CP_BYTE_6:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_LATENCY:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_TOTAL_PROC_TIME:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_COM_TIME:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_TRANSFERT:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PCIE_FED_BACK:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_IQ_SCOPE_SELECTION:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_TRACKING_MODE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_VELOCITY_SCALE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DISTANCE_SCALE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_ANGLE_OR_VELOCITY_SCALE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_MAX_DETECTION_NUMBER:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_PULSE_COUNT:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SCATTER_GRAPH_SCALE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SW_MINOR:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_TRIGGER:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_PREVIOUS_PULSES:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_AFTER:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_DTA_CLUTTER_DISTANCE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SPEED:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_FREQ_LOW:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SOPE_FREQ_HIGH:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_MAX_LOW:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_MAX_HIGH:
                    size = 4;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_SCOPE_DURATION:
                    size = 2;
                    break;
                // The absolute pulse counter at mStartAddress + 20 is read as one 32-bit value.
                case (int)RTS_20_MSG_TYPE.ADR_LAST_PULSE_COUNTER:
                    size = 4;
                    break;



                //
                // détection de cartes
                //
                case (int)RTS_20_MSG_TYPE.ADR_CARD_DETECTION_MODE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CARD_STATE:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_CARD_STATE_INVER:
                    size = 2;
                    break;
                case (int)RTS_20_MSG_TYPE.ADR_MODULE_RESET_COMMAND:
                    size = 2;
                    break;

                //
                // Tracker
                //
                case (int)RTS_20_MSG_TYPE.ADR_TRK_STATE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ASSOCIATION_QUEUE_SIZE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_NEW_UPDATE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_PULSE_COUNT:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_PULSE_COUNT_LOW_PART:
                    size = 2;
                    break;

                // The high part is 4 bytes wide while the low part is 2, which matches the 2-byte
                // gap from 62 to 64 in GetParamAddress.
                case (int)RTS_20_MSG_TYPE.ADR_TRK_PULSE_COUNT_HIGH_PART:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_TIME:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID_MAIN:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID_SEC:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ID_TER:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_RNG_POS:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_RNG_SIZE:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_RNG_SIZE_INCRE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_ANGLE_POS:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_ANGLE_SIZE:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_ANGLE_SIZE_INCRE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_SPEED_POS:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_SPEED_SIZE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_INPUT_SETPOINT_SPEED_SIZE_INCRE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_LAST_ALGO_MSG_NUMBER:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_LAST_HIST_MSG_NUMBER:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_SPEED_RESOLUTION:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_DISTANCE_RESOLUTION:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ANGLE_RESOLUTION:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_UNIT_ANGLE:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_COLLECTION_SIZE:
                    size = 4;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_DETECT_COUNT:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_DETECT_QUEUE_SIZE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ASSOCIATION_MADE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_DTA_QUEUE_SIZE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_ACTION_TRIGGER:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_AVAILABLE_EXTERNAL_PULSE_QUEUE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_AVAILABLE_FFT512_QUEUE:
                    size = 2;
                    break;

                case (int)RTS_20_MSG_TYPE.ADR_TRK_USER_PARAM:
                    size = 2;
                    break;

                // Unknown ids assert in debug builds and return size 0 in release.
                default:
                    Debug.Assert(false, "Grosseur de l'élément non défini");
                    size = 0;
                    break;
            }

            return size;
        }

        /// <summary>
        /// Computes mStartAddress + 20 as an int by casting the uint first. In the default
        /// unchecked context 0x80000400 becomes -2147482624, so the result is -2147482604. That
        /// value has the same bit pattern as 0x80000414 but is negative when read as a signed
        /// number.
        /// </summary>
        static public int GetStartFlagOffset()
        {
            return (int)mStartAddress + 20;
        }
        #endregion
    }
}
