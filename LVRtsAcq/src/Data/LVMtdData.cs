/*
 * Decodes an MTD packet made of a 4-byte header, whose byte 0 gives the report count, followed by
 * variable-length reports. The indexer walks the reports from byte 4, stepping by each one's
 * length, and builds an LVMtdReport from the requested one, so reading report n costs n steps.
 */
using System;
using System.Drawing;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVMtdData : LVAcqData
    {
        private const int NB_BYTES = 1732;
        private const int NB_MAX = 144;

        public LVMtdData()
            : base(LVAcqDataType.MTD, NB_BYTES)
        {
        }

        public override Object Clone()
        {
            LVMtdData newData = new LVMtdData();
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

        public int MTDReportCount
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
                // Big-endian from bytes 0-1, taken as a distance from 1023; byte 0 is also the
                // value that MTDReportCount returns.
                return Math.Abs((mData[0] << 8 | mData[1]) - 1023);
            }
        }

        public LVMtdReport this[int index]
        {
            get
            {
                int _offSet = 4;

                if (index >= MTDReportCount || index < 0)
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
                    // Byte 4 of each report is its action: Add reports take 12 bytes and any other
                    // value takes 8. Example: reports Add then Remove put report 2 at 4 + 12 + 8 =
                    // 24.
                    _offSet += ((mData[_offSet + 4] == (int)LVReportAction.Add) ? 12 : 8);
                }

                // A full 12 bytes must remain even when the target is an 8-byte report.
                if (_offSet + 12 > mData.Length)
                {
                    throw new Exception("Index hors du tableau!");
                }

                // Stored big-endian, with X at report bytes 8-9 and Y at 10-11; example: 0xFF,
                // 0x38 reads as -200.
                short coordX, coordY;
                unsafe
                {
                    *((byte*)&coordX) = mData[_offSet + 9];// LSB
                    *(((byte*)&coordX) + 1) = mData[_offSet + 8]; // MSB
                    *((byte*)&coordY) = mData[_offSet + 11];// LSB
                    *(((byte*)&coordY) + 1) = mData[_offSet + 10]; // MSB
                }

                // The id is a big-endian 32-bit value from bytes 0-3; bytes 4 and 5 are cast to
                // action and type without range checks, so unknown values pass through as
                // undefined enum members.
                return new LVMtdReport((mData[_offSet] << 24)
                                        + (mData[_offSet + 1] << 16)
                                        + (mData[_offSet + 2] << 8)
                                        + mData[_offSet + 3],
                                        (LVReportAction)mData[_offSet + 4],
                                        (LVMtdReport.Type)mData[_offSet + 5],
                                        new PointF(coordX, coordY)
                                      );
            }
        }
    }
}
