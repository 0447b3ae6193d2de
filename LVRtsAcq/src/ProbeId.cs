namespace RaltaLia.SyriLio.Global.Common
{
    /// <summary>
    /// Probes of the chirp (9616) scope and spectrum, as the idProbe of SetProbe/RemoveProbe.
    /// </summary>
    public enum ProbeId
    {
        ScopeProbe1,
        ScopeProbe2,
        ScopeExternalTrig,
        SpectrumProbe1,
        SpectrumProbe2
    }
}
