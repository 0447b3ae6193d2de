using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.GalveMex
{
    /// <summary>
    /// Adds no behaviour of its own; everything comes from GalveMex.
    /// </summary>
    public class GalveMexTracking : GalveMex
    {
        public GalveMexTracking(RaltaLia.AcqInterfaces.IFactory acqFactory, string ahMainWnd)
            : base(acqFactory, ahMainWnd)
        {
        }
    }
}
