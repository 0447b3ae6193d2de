using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// One channel of a scope frame.
    /// </summary>
    [Serializable]
    public class LVScopeChannelData
    {
    }
}
