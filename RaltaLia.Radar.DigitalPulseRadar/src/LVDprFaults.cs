/*
 * Holds thirteen fault flags and two function flags, each kept as an int that is either 0 or its
 * own power of two from 1 to 16384. Each boolean property sets and tests one flag, and Faults adds
 * all fifteen fields into a single bit mask.
 */
namespace RaltaLia.Radar.DigitalPulseRadar
{
	public class LVDprFaults
	{
		/// <summary>
		/// Each field holds 0 or the weight its setter writes: mFLT1 carries 1 and mFLT2 carries 2,
		/// doubling up to mFCT2 at 16384.
		/// </summary>
		protected int mFLT1;

		protected int mFLT2;

		protected int mFLT3;

		protected int mFLT4;

		protected int mFLT5;

		protected int mFLT6;

		protected int mFLT7;

		protected int mFLT8;

		protected int mFLT9;

		protected int mFLT10;

		protected int mFLT11;

		protected int mFLT12;

		protected int mFLT13;

		protected int mFCT1;

		protected int mFCT2;

		/// <summary>
		/// Because each setter writes a different power of two, the sum equals a bitwise OR. Fault1
		/// and Fault3 together give 1 + 4 = 5, and all fifteen set give 32767, the largest positive
		/// short.
		/// </summary>
		public short Faults
		{
			get
			{
				return (short)(mFLT1 + mFLT2 + mFLT3 + mFLT4 + mFLT5 + mFLT6 + mFLT7 + mFLT8 + mFLT9 + mFLT10 + mFLT11 + mFLT12 + mFLT13 + mFCT1 + mFCT2);
			}
		}

		/// <summary>
		/// The getter treats any nonzero field as set, and the setter writes the flag's weight,
		/// here 1, or 0. Every other property follows this pattern with its own weight.
		/// </summary>
		public bool Fault1
		{
			get
			{
				if (mFLT1 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT1 = 1;
				}
				else
				{
					mFLT1 = 0;
				}
			}
		}

		public bool Fault2
		{
			get
			{
				if (mFLT2 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT2 = 2;
				}
				else
				{
					mFLT2 = 0;
				}
			}
		}

		public bool Fault3
		{
			get
			{
				if (mFLT3 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT3 = 4;
				}
				else
				{
					mFLT3 = 0;
				}
			}
		}

		public bool Fault4
		{
			get
			{
				if (mFLT4 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT4 = 8;
				}
				else
				{
					mFLT4 = 0;
				}
			}
		}

		public bool Fault5
		{
			get
			{
				if (mFLT5 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT5 = 16;
				}
				else
				{
					mFLT5 = 0;
				}
			}
		}

		public bool Fault6
		{
			get
			{
				if (mFLT6 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT6 = 32;
				}
				else
				{
					mFLT6 = 0;
				}
			}
		}

		public bool Fault7
		{
			get
			{
				if (mFLT7 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT7 = 64;
				}
				else
				{
					mFLT7 = 0;
				}
			}
		}

		public bool Fault8
		{
			get
			{
				if (mFLT8 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT8 = 128;
				}
				else
				{
					mFLT8 = 0;
				}
			}
		}

		public bool Fault9
		{
			get
			{
				if (mFLT9 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT9 = 256;
				}
				else
				{
					mFLT9 = 0;
				}
			}
		}

		public bool Fault10
		{
			get
			{
				if (mFLT10 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT10 = 512;
				}
				else
				{
					mFLT10 = 0;
				}
			}
		}

		public bool Fault11
		{
			get
			{
				if (mFLT11 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT11 = 1024;
				}
				else
				{
					mFLT11 = 0;
				}
			}
		}

		public bool Fault12
		{
			get
			{
				if (mFLT12 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT12 = 2048;
				}
				else
				{
					mFLT12 = 0;
				}
			}
		}

		public bool Fault13
		{
			get
			{
				if (mFLT13 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFLT13 = 4096;
				}
				else
				{
					mFLT13 = 0;
				}
			}
		}

		/// <summary>
		/// The two function flags continue the fault sequence, Function1 at 8192 and Function2 at
		/// 16384, the two highest bits of the mask.
		/// </summary>
		public bool Function1
		{
			get
			{
				if (mFCT1 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFCT1 = 8192;
				}
				else
				{
					mFCT1 = 0;
				}
			}
		}

		public bool Function2
		{
			get
			{
				if (mFCT2 != 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					mFCT2 = 16384;
				}
				else
				{
					mFCT2 = 0;
				}
			}
		}

		/// <summary>
		/// All fields start at 0, so a new instance reports Faults as 0 and every flag as false.
		/// </summary>
		public LVDprFaults()
		{
		}
	}
}
