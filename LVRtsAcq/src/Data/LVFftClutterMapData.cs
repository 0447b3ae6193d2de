/*
 * Reads a 132-byte clutter-map packet: a 4-byte header with sector, delta and size, then 64
 * two-byte cells, of which the indexer returns the first byte.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVFftClutterMapData : LVAcqData
    {
        private const int NB_BYTES = 132;

        public LVFftClutterMapData()
            : base(LVAcqDataType.CLUTTER_DATA, NB_BYTES)
        {
        }

        public override Object Clone()
        {
            LVFftClutterMapData newData = new LVFftClutterMapData();
            mData.CopyTo(newData.mData, 0);
            return newData;
        }

        public int Delta
        {
            get
            {
                return mData[2];
            }
        }

        public int Sector
        {
            get
            {
                // Big-endian from bytes 0-1; unlike the azimuth fields elsewhere, it is not
                // measured from 1023.
                return (mData[0] << 8) + mData[1];
            }
        }

        public int Size
        {
            get
            {
                return mData[3];
            }
        }

        public byte this[int index]
        {
            get
            {
                // Index 0 reads byte 4 and index 63 reads byte 130; the range is fixed at 64 and
                // does not follow Size.
                int offset = 2 * (2 + index);

                if (index >= 64 || index < 0)
                {
                    throw new Exception("Index hors du tableau!");
                }

                return mData[offset];
            }
        }
    }
}
