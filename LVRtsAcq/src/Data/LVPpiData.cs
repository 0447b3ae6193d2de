/*
 * Reads a 132-byte PPI packet made of an azimuth in bytes 0-1 followed by 64 two-byte cells from
 * byte 4 on, of which the indexer returns only the first byte.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVPpiData : LVAcqData
    {
        private const int NB_BYTES = 132;
        private const int NB_POINTS = 64;

        public LVPpiData()
            : base(LVAcqDataType.PPI_ACQ, NB_BYTES)
        {
        }

        public int Azimuth
        {
            get
            {
                // Same decoding as LVAzimuthData: a big-endian value measured as a distance from
                // 1023.
                return Math.Abs((mData[0] << 8 | mData[1]) - 1023);
            }
        }

        public override Object Clone()
        {
            LVPpiData newData = new LVPpiData();
            mData.CopyTo(newData.mData, 0);
            return newData;
        }

        public int Size
        {
            get
            {
                return NB_POINTS;
            }
        }

        public byte this[int index]
        {
            get
            {
                // Index 0 reads byte 4 and index 63 reads byte 130; the second byte of each cell
                // is never read.
                int offset = 2*(2 + index);

                if (index >= Size || index < 0)
                {
                    throw new Exception("Index hors du tableau!");
                }

                return mData[offset];
            }
        }
    }
}
