/*
 * Holds twelve MTI fault flags and packs them into one bit mask. Each flag lives in its own int
 * field, which the matching FaultN setter sets to either 0 or its weight, 2 to the power N-1. The
 * Faults getter adds all twelve fields into a short. Because the weights are distinct powers of
 * two, the sum works like a bitwise OR, so bit N-1 of Faults is set exactly when FaultN is true.
 */
using System;

namespace RaltaLia.Radar.AnalogPulseRadar
{

    /// <summary>
    /// A new instance starts with every flag false, since all int fields default to 0.
    /// </summary>
    public class LVAprMtiFaults
    {

        ///<summary>
        /// Constructor.
        ///</summary>
        public LVAprMtiFaults()
        {
        }

        /// <summary>
        /// Written through the properties, each field holds 0 or its flag's weight. A derived class
        /// can store other values; the getters still read any non-zero value as true, but Faults
        /// adds it as it is.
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

        /// <summary>
        /// Example: Fault1 and Fault3 true, the rest false, gives 1 + 4 = 5; all twelve true gives
        /// 4095, which fits in a short.
        /// </summary>
        public short Faults
        {
            get { return (short)(mFLT1 + mFLT2 + mFLT3 + mFLT4 + mFLT5 + mFLT6 + mFLT7 + mFLT8 + mFLT9 + mFLT10 + mFLT11 + mFLT12); }
        }

        /// <summary>
        /// True stores 1, bit 0 of Faults; the getter returns true for any non-zero field.
        /// </summary>
        public Boolean Fault1 
        { 
            get 
	        { 
                if (mFLT1 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                // False resets the field to 0 so the flag drops out of the Faults sum; setting the
                // same value again changes nothing.
                if (value == true) 
                    mFLT1 = 1; 
                else 
                    mFLT1 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 2, bit 1 of Faults.
        /// </summary>
        public Boolean Fault2 
        { 
            get 
	        { 
                if (mFLT2 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT2 = 2; 
                else 
                    mFLT2 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 4, bit 2 of Faults.
        /// </summary>
        public Boolean Fault3 
        { 
            get 
	        { 
                if (mFLT3 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT3 = 4; 
                else 
                    mFLT3 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 8, bit 3 of Faults.
        /// </summary>
        public Boolean Fault4 
        { 
            get 
	        { 
                if (mFLT4 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT4 = 8; 
                else 
                    mFLT4 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 16, bit 4 of Faults.
        /// </summary>
        public Boolean Fault5 
        { 
            get 
	        { 
                if (mFLT5 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT5 = 16; 
                else 
                    mFLT5 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 32, bit 5 of Faults.
        /// </summary>
        public Boolean Fault6 
        { 
            get 
	        { 
                if (mFLT6 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT6 = 32; 
                else 
                    mFLT6 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 64, bit 6 of Faults.
        /// </summary>
        public Boolean Fault7 
        { 
            get 
	        { 
                if (mFLT7 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT7 = 64; 
                else 
                    mFLT7 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 128, bit 7 of Faults.
        /// </summary>
        public Boolean Fault8 
        { 
            get 
	        { 
                if (mFLT8 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT8 = 128; 
                else 
                    mFLT8 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 256, bit 8 of Faults.
        /// </summary>
        public Boolean Fault9 
        { 
            get 
	        { 
                if (mFLT9 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT9 = 256; 
                else 
                    mFLT9 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 512, bit 9 of Faults.
        /// </summary>
        public Boolean Fault10 
        { 
            get 
	        { 
                if (mFLT10 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT10 = 512; 
                else 
                    mFLT10 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 1024, bit 10 of Faults.
        /// </summary>
        public Boolean Fault11 
        { 
            get 
	        { 
                if (mFLT11 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT11 = 1024; 
                else 
                    mFLT11 = 0; 
	        } 
        }

        /// <summary>
        /// True stores 2048, bit 11, the highest bit these flags set in Faults.
        /// </summary>
        public Boolean Fault12 
        { 
            get 
	        { 
                if (mFLT12 == 0)  
                    return false; 
                else 
                    return true; 
	        } 
	        set 
	        { 
                if (value == true) 
                    mFLT12 = 2048; 
                else 
                    mFLT12 = 0; 
	        } 
        }
    }
}
