/*
 * Decodes a surveillance packet in which byte 0 gives the report count, byte 2 a delta and bytes
 * 0-1 a sector. The indexer walks the reports one by one from byte 20, because each report's
 * length depends on its action byte, and builds an LVSurveillanceReport from the requested one.
 * Status and the indexer build new objects on each read and leave the buffer unchanged.
 */
using System;
using System.Drawing;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    /// <summary>
    /// Surveillance packet: a header with 8 status words, then variable-length track reports
    /// starting at byte 20.
    /// </summary>
    [Serializable]
    public class LVSurveillanceData : LVAcqData
    {
        /// <summary>
        /// 388 = a 20-byte header plus 23 reports of 16 bytes.
        /// </summary>
        private const int NB_BYTES = 388;
        private const int NB_MAX = 8;

        public LVSurveillanceData()
            : base(LVAcqDataType.SURVEILLANCE, NB_BYTES)
        {
        }

        public override Object Clone()
        {
            LVSurveillanceData newData = new LVSurveillanceData();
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

        public int SurveillanceCount
        {
            get
            {
                return mData[0];
            }
        }

        public int Sector
        {
            get
            {
                // Big-endian from bytes 0-1, measured as a distance from 1023; byte 0 is also the
                // count that SurveillanceCount returns.
                return Math.Abs((mData[0] << 8 | mData[1]) - 1023);
            }
        }

        /// <summary>
        /// Eight big-endian signed words read from bytes 4-19; a new array is built on every
        /// read.
        /// </summary>
        public short[] Status
        {
            get
            {
                short[] results = new short[NB_MAX];

                unsafe
                {
                    short val;
                    int offset;
                    for (int i = 0; i < NB_MAX; i++)
                    {
                        // Word i sits at byte 4 + 2i, so word 7 ends at byte 19, just before the
                        // reports.
                        offset = 4 + 2 * i;
                        *((byte*)&val) = mData[offset + 1];
                        *(((byte*)&val) + 1) = mData[offset];
                        results[i] = val;
                    }
                }

                return results;
            }
        }

        public LVSurveillanceReport this[int index]
        {
            get
            {
                int _offSet = 20;

                // The count comes from byte 0, so at most 255 reports can be addressed.
                if (index >= SurveillanceCount || index < 0)
                {
                    throw new Exception("Index hors du tableau!");
                }

                // On recupere les offsets...
                for (int i = 0; i < index; i++)
                {
                    if (_offSet + 4 >= mData.Length)
                    {
                        throw new Exception("Index hors du tableau!");
                    }
                    // Add reports take 16 bytes and any other action takes 8. Example: reports Add
                    // then Remove put report 2 at 20 + 16 + 8 = 44.
                    _offSet += ((mData[_offSet + 4] == (int)LVReportAction.Add) ? 16 : 8);
                }

                // A full 16 bytes must remain even when the target report is an 8-byte one.
                if (_offSet + 16 > mData.Length)
                {
                    throw new Exception("Index hors du tableau!");
                }

                // X sits big-endian at report bytes 12-13 and Y at 14-15; example: 0x00, 0x64
                // reads as 100.
                short coordX, coordY;
                unsafe
                {
                    *((byte*)&coordX) = mData[_offSet + 13];// LSB
                    *(((byte*)&coordX) + 1) = mData[_offSet + 12]; // MSB
                    *((byte*)&coordY) = mData[_offSet + 15];// LSB
                    *(((byte*)&coordY) + 1) = mData[_offSet + 14]; // MSB
                }


                // The id is big-endian from bytes 0-3, orientation is big-endian from bytes 8-9,
                // track is byte 10 and state is byte 11, passed in the order the
                // LVSurveillanceReport constructor expects.
                return new LVSurveillanceReport((mData[_offSet] << 24)
                                                + (mData[_offSet + 1] << 16)
                                                + (mData[_offSet + 2] << 8)
                                                + mData[_offSet + 3],
                                               (LVReportAction)mData[_offSet + 4],
                                               (mData[_offSet + 8] << 8) + mData[_offSet + 1 + 8],
                                               mData[_offSet + 2 + 8],
                                               mData[_offSet + 3 + 8],
                                               new PointF(coordX, coordY)
                                              );
            }
        }
    }
}
