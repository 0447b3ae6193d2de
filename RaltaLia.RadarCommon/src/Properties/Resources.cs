using System.Drawing;

namespace RaltaLia.RadarCommon.Properties
{
    /// <summary>Images of the radar common part (blank placeholders).</summary>
    internal class Resources
    {
        /// <summary>The PC drawn in the schematics.</summary>
        internal static Bitmap PC
        {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("RaltaLia.RadarCommon.Properties.PC.png")); }
        }
    }
}
