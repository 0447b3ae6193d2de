/*
 * Digital radar display that also drives the acquisition hardware. Its constructor fetches the
 * IRtmController instance as an IIo through the running application's acquisition factory, and
 * NewMap writes 1 to that controller's ScanNew parameter.
 */
using System.Security.Permissions;
using System.Reflection.Emit;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.AcqInterfaces;   
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.Localization;
namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// Summary description for LVRadarDisplayDigital.
	/// </summary>
	public class LVRadarDisplayDigital : LVRadarDisplay
	{
		private IIo mRtmIo;
		//------ begin Methods --------
		public LVRadarDisplayDigital(IFactory acqFactory, string ahMainWnd): base(acqFactory,ahMainWnd)
		{
			mRtmIo = (IIo) ((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController));
		}

		public void NewMap()
		{
			mRtmIo.Write(RtmParameter.ScanNew,1u);
		}
	}
}
