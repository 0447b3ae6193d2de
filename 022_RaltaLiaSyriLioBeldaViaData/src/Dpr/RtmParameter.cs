namespace RaltaLia.SyriLio.BeldaVia.Data.Dpr
{
    /// <summary>
    /// Each member takes its value from its position, starting at zero with Threshold, so
    /// inserting, removing or reordering members renumbers every member after it and changes any
    /// stored or exchanged numeric value.
    /// </summary>
    public enum RtmParameter
    {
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
        /// <summary>
        /// Position_X through Span also appear in the Rtt enum, but each enum numbers its own
        /// members, so the same name has different numeric values in the two enums.
        /// </summary>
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
        Span
    }
}
