/*
 * Holds a 4-byte counter packet and exposes its count as a float.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVPulseCounterData : LVAcqData
    {
        private const int NB_BYTES = 4;

        public LVPulseCounterData()
            : base(LVAcqDataType.PULSE_COUNTER, NB_BYTES)
        {
        }

        public float Value
        {
            get
            {
                // Bytes 0-3 fill the int in order, so on a little-endian host byte 0 is the least
                // significant; the int is then widened to float, which is exact only up to 2^24.
                int value = 0;
                unsafe
                {
                    *((byte*)&value) = mData[0];
                    *(((byte*)&value) + 1) = mData[1];
                    *(((byte*)&value) + 2) = mData[2];
                    *(((byte*)&value) + 3) = mData[3];
                }
                return value;
            }
        }

        public override Object Clone()
        {
            return null;
        }
    }
}
