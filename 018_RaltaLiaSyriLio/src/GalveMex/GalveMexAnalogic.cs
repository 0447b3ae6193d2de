using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.Windows.Forms;

namespace RaltaLia.SyriLio.GalveMex
{
    /// <summary>
    /// Analog variant; adds no behaviour of its own beyond the base display.
    /// </summary>
    public class GalveMexAnalogic : GalveMex
    {
        /// <summary>
        /// Arguments pass straight to the base constructor unchanged.
        /// </summary>
        public GalveMexAnalogic(IFactory acqFactory, string ahMainWnd) :
            base(acqFactory, ahMainWnd)
        {
        }
    }
}
