/*
 * Exposes the translated texts as static properties, each reading its key through one shared
 * ResourceManager on every access instead of caching the text.
 */
using System.Resources;

namespace RaltaLia.RadarCommon.Resources.Translation
{
    /// <summary>
    /// Translation table of the radar common part (Strings.resx); a key without a text gives null.
    /// </summary>
    internal class Strings
    {
        /// <summary>
        /// The base name must match the embedded resource's qualified name; if it does not, every
        /// getter throws MissingManifestResourceException.
        /// </summary>
        internal static readonly ResourceManager ResourceManager = new ResourceManager("RaltaLia.RadarCommon.Resources.Translation.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// No culture is passed, so the text follows the calling thread's current UI culture,
        /// falling back to the neutral resources.
        /// </summary>
        internal static string ActivateLabel { get { return ResourceManager.GetString("ActivateLabel"); } }
        internal static string ApplyFaultManagerSettingsWarning { get { return ResourceManager.GetString("ApplyFaultManagerSettingsWarning"); } }
        internal static string CannotFindLVRTSPassword { get { return ResourceManager.GetString("CannotFindLVRTSPassword"); } }
        internal static string IpAddressLabel { get { return ResourceManager.GetString("IpAddressLabel"); } }
        /// <summary>
        /// Each key string must match its resource entry exactly; a changed key yields null rather
        /// than an error.
        /// </summary>
        internal static string LKEY_104 { get { return ResourceManager.GetString("LKEY_104"); } }
        internal static string LKEY_108 { get { return ResourceManager.GetString("LKEY_108"); } }
        internal static string LKEY_184 { get { return ResourceManager.GetString("LKEY_184"); } }
        internal static string LKEY_342 { get { return ResourceManager.GetString("LKEY_342"); } }
        internal static string LKEY_990 { get { return ResourceManager.GetString("LKEY_990"); } }
        internal static string LKEY_992 { get { return ResourceManager.GetString("LKEY_992"); } }
        internal static string ModuleNotSupportedDefaultError { get { return ResourceManager.GetString("ModuleNotSupportedDefaultError"); } }
    }
}
