namespace RaltaLia.Instruments.Scope
{
    /// <summary>
    /// Trigger of the scope: source and slope of the edge searched, its level (in the source's
    /// volts) and the delay (in samples) the search starts from.
    /// </summary>
    public class ScopeTrigger
    {
        public ScopeNewSettings.SourceEnum TriggerSource { get; set; }
        public ScopeNewSettings.SlopeEnum TriggerSlope { get; set; }
        public float TriggerLevel { get; set; }
        public int TriggerDelay { get; set; }
    }
}
