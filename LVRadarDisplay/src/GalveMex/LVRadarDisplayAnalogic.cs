/*
 * Subclasses the radar display without adding any behaviour; its constructor only forwards both
 * arguments to the base class.
 */
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.Windows.Forms;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    public class LVRadarDisplayAnalogic : LVRadarDisplay
    {
        public LVRadarDisplayAnalogic(IFactory acqFactory, string ahMainWnd) :
            base(acqFactory, ahMainWnd)
        {
        }
    }
}
