/*
 * Gives the scope toolbar's bitmaps by name from one embedded table, through a single
 * ResourceManager created with the class. Each property looks its image up on every read and casts
 * it to Bitmap, so a name missing from the table gives null.
 */
using System.Drawing;
using System.Resources;

namespace RaltaLia.Instruments.Scope.Properties
{
    /// <summary>Images of the scope's toolbar (table RaltaLia.Instruments.Scope.Properties.Resources).</summary>
    internal class Resources
    {
        private static ResourceManager resourceMan = new ResourceManager("RaltaLia.Instruments.Scope.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap print { get { return (Bitmap)resourceMan.GetObject("print"); } }
        internal static Bitmap refresh { get { return (Bitmap)resourceMan.GetObject("refresh"); } }
        internal static Bitmap cont_refresh { get { return (Bitmap)resourceMan.GetObject("cont_refresh"); } }
        internal static Bitmap autoscal { get { return (Bitmap)resourceMan.GetObject("autoscal"); } }
        internal static Bitmap memory1 { get { return (Bitmap)resourceMan.GetObject("memory1"); } }
        internal static Bitmap memory2 { get { return (Bitmap)resourceMan.GetObject("memory2"); } }
    }
}
