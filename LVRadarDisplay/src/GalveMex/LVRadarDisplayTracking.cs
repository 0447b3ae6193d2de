using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    /// <summary>
    /// Adds no behaviour of its own; everything comes from LVRadarDisplay.
    /// </summary>
    public class LVRadarDisplayTracking : LVRadarDisplay
    {
        public LVRadarDisplayTracking(RaltaLia.AcqInterfaces.IFactory acqFactory, string ahMainWnd)
            : base(acqFactory, ahMainWnd)
        {
        }
    }
}
