/*
 * Keeps four fault flags, each stored as 0 when cleared or as its own power of two when set (1, 2,
 * 4, 8). The bool properties set and read the flags one at a time, and Faults combines them into a
 * single bit mask.
 */
using System.Windows.Forms;
using RaltaLia.Drawing;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

using RaltaLia.RadarCommon;
using System.Resources;
using System.Xml.Serialization;
using RaltaLia.Radar.ScopeRts;

namespace RaltaLia.Radar.AnalogPulseRadar
{
	/// <summary>
	/// This class provides information about an instance of the class
	/// LVAprPpiFaults.
	/// </summary>
	public class LVAprPpiFaults
	{

		//***************************************************
		//Local variables
		//***************************************************

		protected int mFLT1 = 0;
		/// <summary>
		/// Each field holds either 0 or the single bit its setter assigns, which keeps the sum in
		/// Faults free of carries.
		/// </summary>
		protected int mFLT2 = 0;
		protected int mFLT3 = 0;
		protected int mFLT4 = 0;


		//***************************************************
		//Constructors
		//***************************************************
		public LVAprPpiFaults ()
		{
		}

		//***************************************************
		//Members
		//***************************************************
		public short Faults
		{
			get
			{
				// The flags use distinct bits, so adding them equals OR-ing them. For example,
				// with Fault1 and Fault3 set the result is 1 + 4 = 5, and with all four set it is
				// 15.
				return (short)(mFLT1 + mFLT2 + mFLT3 + mFLT4);
			}

		}

		public bool Fault1
		{
			get
			{
				if (mFLT1 == 0)
					return false;

				return true;
			}

			set
			{
				if (value)
					mFLT1 = 1;
				else
					mFLT1 = 0;
			}

		}

		public bool Fault2
		{
			get
			{
				if (mFLT2 == 0)
					return false;

				return true;
			}

			set
			{
				// Fault2 stores 2 rather than 1, giving it the second bit of the mask. Fault3 and
				// Fault4 likewise store 4 and 8.
				if (value)
					mFLT2 = 2;
				else
					mFLT2 = 0;
			}

		}

		public bool Fault3
		{
			get
			{
				if (mFLT3 == 0)
					return false;

				return true;
			}

			set
			{
				if (value)
					mFLT3 = 4;
				else
					mFLT3 = 0;
			}

		}

		public bool Fault4
		{
			get
			{
				if (mFLT4 == 0)
					return false;

				return true;
			}

			set
			{
				if (value)
					mFLT4 = 8;
				else
					mFLT4 = 0;
			}

		}

	}
}
