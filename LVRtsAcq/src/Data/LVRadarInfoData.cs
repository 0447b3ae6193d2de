/*
 * Reads an 8-byte radar status packet field by field, each property decoding its bytes again on
 * every read.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    public enum LVPrfMode
    {
        /// <summary>
        /// These numbers match byte 3, which PrfMode casts without checking, so other values come
        /// back as undefined members.
        /// </summary>
        Normal = 0,
        Staggered = 1
    }

    [Serializable]
    public class LVRadarInfoData:LVAcqData
    {
        private const int NB_BYTES = 8;

        public LVRadarInfoData()
            : base(LVAcqDataType.RADAR_INFO, NB_BYTES)
        {

        }


        public byte Rpm
        {
            get
            {
                return mData[0];
            }
        }

        public int Prf
        {
            get
            {
                // Big-endian from bytes 1-2; example: 0x03, 0xE8 gives 1000.
                return (mData[1]<<8 | mData[2]);
            }
        }

        public LVPrfMode PrfMode
        {
            get
            {
                return (LVPrfMode)mData[3];
            }
        }

        public int Mode
        {
            get
            {
                return mData[4];
            }
        }

        public Boolean PleaseWait
        {
            get
            {
                // Only the exact value 1 counts as true.
                return mData[5] == 1;
            }
        }

        public int DataMonitorSector
        {
            get
            {
                // Big-endian from bytes 6-7, not measured from 1023 like the azimuth fields.
                return (mData[6] << 8 | mData[7]);
            }
        }

        public override Object Clone()
        {
            return new LVRadarInfoData();
        }
    }
}
