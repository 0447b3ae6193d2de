using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    /// <summary>
    /// Adds no behaviour; all display logic comes from LVRadarDisplayAnalogic.
    /// </summary>
    public class LVRadarDisplayRPAA : LVRadarDisplayAnalogic
    {
        /// <summary>
        /// Passes both arguments straight to the base constructor unchanged.
        /// </summary>
        public LVRadarDisplayRPAA(IFactory acqFactory, string ahMainWnd) : base(acqFactory, ahMainWnd)
        {
        }
    }
}
