/*
 * Holds an 8-byte packet carrying two 4-byte float values, which are read through the indexer.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVTrmsData : LVAcqData
    {
        private const int NB_BYTES = 8;//!! 4 bytes per value

        public LVTrmsData()
            : base(LVAcqDataType.TRMS, NB_BYTES)
        {
        }

        public int Length
        {
            get
            {
                return 2;
            }
        }

        public float this[int index]
        {
            get
            {
                float x = 0.0f;

                // Index 0 reads bytes 0-3 and index 1 reads bytes 4-7; Length gives the 2 valid
                // indexes, and nothing here checks the index beyond the array access itself.
                int offset = index * 4;

                // Bytes go into the float in stored order, so on a little-endian host the values
                // are little-endian IEEE singles.
                unsafe
                {
                    *((byte*)&x) = mData[offset];
                    *(((byte*)&x) + 1) = mData[offset + 1];
                    *(((byte*)&x) + 2) = mData[offset + 2];
                    *(((byte*)&x) + 3) = mData[offset + 3];
                }


                return x;
            }
        }

        public override Object Clone()
        {
            return null;
        }
    }
}
