/*
 * Holds a 4-byte position packet and reads an azimuth from its first two bytes.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVAzimuthData : LVAcqData
    {
        private const int NB_BYTES = 4;

        public LVAzimuthData()
            : base(LVAcqDataType.PPI_POS, NB_BYTES)
        {
        }

        public int Azimuth
        {
            get
            {
                // Big-endian value from bytes 0-1, taken as a distance from 1023; example: 0x01,
                // 0x00 gives 256, so |256 - 1023| = 767.
                return Math.Abs((mData[0]<<8 | mData[1]) - 1023);
            }
        }

        public override object Clone()
        {
            LVAzimuthData newData = new LVAzimuthData();
            mData.CopyTo(newData.mData, 0);
            return newData;
        }
    }
}
