/*
 * Names the Dpr parameters as one enum whose members take implicit int values counted from zero in
 * declaration order, so each value depends on its position.
 */
namespace RaltaLia.SyriLio.BeldaVia.Data.Dpr
{
    public enum RtmParameter
    {
        /// <summary>
        /// Threshold is 0 and each later member adds one; Span, the sixty-first, is 60, so
        /// inserting or reordering a member shifts every value after it.
        /// </summary>
        Threshold,
        OperationMode,
        StcFlag,
        DcAdjFlag,
        Range,
        Fault,
        AlarmCounterRequest,
        PrimitiveRequest,
        MtdMapType,
        MapRequest,
        ClutterMapManFlag,
        FftManFlag,
        ClutterMapThreshold,
        FftThreshold,
        MonitorHold,
        MonitorAzimuth,
        MonitorAzimuthEnable,
        Monitor1Enabled,
        Monitor1SL,
        Monitor2Enabled,
        Monitor2SL,
        Monitor3Enabled,
        Monitor3SL,
        InterfaceReady,
        /// <summary>
        /// FunctionnalityStartFlag is 24 here but 0 in the Rcs enum, so values do not carry across
        /// the two types.
        /// </summary>
        FunctionnalityStartFlag,
        PpiDisplayMode,
        SurveillanceFlag,
        PpiModeGain,
        MonitorRefreshData,
        ScopeRefreshData,
        ScopeTimeBase,
        ScopeTestPoints,
        ExternalTrigTestPoint,
        ShouldWait,
        Card9630,
        Card9631,
        Card9632,
        Noise,
        NoiseLevel,
        NewMap,
        ComparatorOutputPolarity,
        Enable,
        ModePattern,
        Position_X,
        Position_Y,
        Speed_X,
        Speed_Y,
        Speed,
        RFPower,
        Mode9620,
        PulseWidth,
        FrequencyCarrier,
        FrequencyFM,
        Deviation,
        FrequencyPRF,
        ModePRF,
        AntennaRotationMode,
        DisplayMode,
        AntennaRotationSpeed,
        Origin,
        Span,
        // Registers that the callers write; appended so the values above keep their numbers.
        ALARM_DAMPING, AXIS_SPEED_X, AXIS_SPEED_Y, BackgroundSwitch, Baseline, CLUTTER_MAP_MAN_THRESHOLD,
        /// <summary>
        /// C# treats case-only twins such as THRESHOLD and Threshold or ENABLE and Enable as
        /// separate members with separate values.
        /// </summary>
        CLUTTER_MAP_THRESHOLD, Dpr_AdcConversionPeriod, Dpr_RefreshMode,
        DprExternalTrigMux, DprScopeTestPointMux, ENABLE, FFT_MAP_MAN_THRESHOLD, FFT_MAP_THRESHOLD,
        GOTO_X, GOTO_Y, MAP_REQUEST, MAP_TYPE, MODE, MOTION_CONFIG, MOTION_SPEED, PPI_DISP_MODE, PpiGain,
        PRIMITIV_DETECTION, RANGE, ScanNew, StatusMask, Stc, SURVEILLANCE, THRESHOLD,
    }
}
