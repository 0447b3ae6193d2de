using System.Drawing;

namespace RaltaLia.Windows.GuiComponents.Properties
{
    /// <summary>Pictures of the framework, embedded under RaltaLia.Windows.GuiComponents.Properties.&lt;name&gt;.png.</summary>
    public static class Resources
    {
        /// <summary>Logo printed at the head of pages (blank placeholder).</summary>
        public static Bitmap zalleviaLogo
        {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("RaltaLia.Windows.GuiComponents.Properties.zalleviaLogo.png")); }
        }
    }
}
