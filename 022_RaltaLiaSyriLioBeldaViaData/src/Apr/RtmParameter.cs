namespace RaltaLia.SyriLio.BeldaVia.Data.Apr
{
    /// <summary>
    /// Members take implicit values 0 upward, so inserting or reordering members shifts every value
    /// after it.
    /// </summary>
    public enum RtmParameter
    {
        RainMode,
        NoiseMode,
        SeaMode,
        SeaDir,
        RainTeta,
        RainDeltaTeta,
        RainLevel,
        NoiseLevel,
        SeaLevel,
        RainR,
        RainDeltaR,
        GainMti,
        Model9605,
        Enable,
        ModePattern,
        Position_X,
        Position_Y,
        Speed_X,
        Speed_Y,
        Speed,
        FlagStc,
        FlagMti,
        Range,
        FlagIagc,
        AutoDetecMode,
        FlagMtiAntilog,
        VidIntegratorMode,
        NbrIntegratorPulse,
        FlagLogLin,
        FauteMti,
        ThPpi,
        PpiDisplayMode,
        FautePpi,
        StartEventCntr,
        ResetEventCntr,     //Poursuit les mesures jusqu'à réception de l'arrêt (novembre 2008)
        ScopeRefreshData, //1 = Resfresh enabled 0 = refresh is off
        ScopeTimeBase,
        ScopeTestPoints,
        ExternalTrigTestPoint,  //Dec 2008
        InterfaceReady,//1 = Interface is running then the Functionnality is launched
        FunctionnalityStartFlag,//Envoyer au debutdes Functionnalité pour indiqué qu'il ne faut pas traiter les données 9620 tant que l'interface est pas prête
        Card9630,
        Card9631,
        Card9632,
        RequestRmsValues,
        RequestPulseCounter,
        Delay,
        PulseCounterMode,
        Clamping,
        STCWeighing,
        IAGCThreshold,
        ComparatorOutputPolarity,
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
    };
}
