using System.Resources;

namespace RaltaLia.Radar.AnalogPulseRadar.Resources.Translation
{
    /// <summary>
    /// Translation table of the analog pulse radar module (Strings.resx); a key without a text gives null.
    /// </summary>
    internal class Strings
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager("RaltaLia.Radar.AnalogPulseRadar.Resources.Translation.Strings", typeof(Strings).Assembly);

        internal static string Faults { get { return ResourceManager.GetString("Faults"); } }
        internal static string ConnectRemoteFaultController { get { return ResourceManager.GetString("ConnectRemoteFaultController"); } }
        internal static string RaltaLia_LVRts_LVRtsAprModuleLCD { get { return ResourceManager.GetString("RaltaLia.LVRts.LVRtsAprModuleLCD"); } }
        internal static string RaltaLia_LVRts_RpaaModuleLCD { get { return ResourceManager.GetString("RaltaLia.LVRts.RpaaModuleLCD"); } }
    }
}
