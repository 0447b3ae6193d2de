using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.GalveMex
{
    /// <summary>
    /// Adds no behaviour; all display logic comes from GalveMexAnalogic.
    /// </summary>
    public class GalveMexRPAA : GalveMexAnalogic
    {
        /// <summary>
        /// Passes both arguments straight to the base constructor unchanged.
        /// </summary>
        public GalveMexRPAA(IFactory acqFactory, string ahMainWnd) : base(acqFactory, ahMainWnd)
        {
        }
    }
}
