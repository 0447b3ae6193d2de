/*
 * Event data that carries one azimuth value as a float; the value can still be changed after
 * construction.
 */
using System;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class LVAzimutEventArgs : System.EventArgs
	{
		private float mAzimut;
		
		public LVAzimutEventArgs(float aAzimut)
		{
			mAzimut = aAzimut;
		}

		public float Azimut
		{
			get
			{
				return mAzimut;
			}
			set
			{
				mAzimut = value;
			}
		}
	}
}
