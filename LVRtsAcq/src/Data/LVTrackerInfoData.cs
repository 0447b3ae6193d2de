/*
 * Decodes a 12-byte tracker packet: a range-gate float in bytes 0-3, status flags in byte 5, a
 * range code in byte 7 and an azimuth in bytes 8-9. Range and RangeValue decode the same code
 * byte, one as an enum and the other as a number, so the two must change together. Status combines
 * the three flag properties into a single value.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVTrackerInfoData : LVAcqData
    {
        public enum TrackerStatus
        {
            Manual,
            Scan,
            Locked
        }

        public enum TrackerRange
        {
            Range1_8,
            Range3_6,
            Range7_2
        }
        private const int NB_BYTES = 12;
        private const float RANGE1_8 = 1.8f;
        private const float RANGE3_6 = 3.6f;
        private const float RANGE7_2 = 7.2f;

        public LVTrackerInfoData()
            : base(LVAcqDataType.TRACKER_INFO, NB_BYTES)
        {
        }

        public TrackerRange Range
        {
            get
            {
                // Codes 0, 1 and 2 select the three ranges; any other code falls back to Range1_8.
                TrackerRange d = TrackerRange.Range1_8;

                if (mData[7] == 0)
                {
                    d = TrackerRange.Range1_8;
                }
                else if (mData[7] == 1)
                {
                    d = TrackerRange.Range3_6;
                }
                else if (mData[7] == 2)
                {
                    d = TrackerRange.Range7_2;
                }
                return d;
            }
        }

        public int Azimuth
        {
            get
            {
                // Same rule as the other azimuths: a big-endian value taken as a distance from
                // 1023.
                return Math.Abs((mData[8] << 8 | mData[9]) - 1023);
            }
        }

        public float RangeValue
        {
            get
            {
                // Mirrors Range: code 1 gives 3.6, code 2 gives 7.2, and 0 or any unknown code
                // gives 1.8.
                float d = RANGE1_8;

                if (mData[7] == 0)
                {
                    d = RANGE1_8;
                }
                else if (mData[7] == 1)
                {
                    d = RANGE3_6;
                }
                else if (mData[7] == 2)
                {
                    d = RANGE7_2;
                }
                return d;
            }
        }

        public float RangeGateDistance
        {
            get
            {
                // Bytes 0-3 are copied into the float in order, so on a little-endian host they
                // are read as a little-endian IEEE single.
                float d;
                unsafe
                {
                    *((byte*)&d) = mData[0];
                    *(((byte*)&d) + 1) = mData[1];
                    *(((byte*)&d) + 2) = mData[2];
                    *(((byte*)&d) + 3) = mData[3];
                }
                return d;
            }
        }

        public TrackerStatus Status
        {
            get
            {
                // Lock has priority, then Manual, then Scan, and with no flag set the result still
                // defaults to Locked. Example: byte 5 = 6 sets both Manual and Scan, which gives
                // Manual.
                TrackerStatus status = TrackerStatus.Locked;
                if (PointerStatusLock)
                {
                    status = TrackerStatus.Locked;
                }
                else if (PointerStatusMan)
                {
                    status = TrackerStatus.Manual;
                }
                else if (PointerStatusScan)
                {
                    status = TrackerStatus.Scan;
                }
                return status;
            }
        }

        public Boolean PointerStatusLock
        {
            get
            {
                // Bit 0 of byte 5 is lock, bit 1 manual and bit 2 scan; the bits are independent,
                // so several can be set at once.
                return (mData[5] & 1) == 1;
            }
        }

        public Boolean PointerStatusMan
        {
            get
            {
                return (mData[5] & 2) == 2;
            }
        }

        public Boolean PointerStatusScan
        {
            get
            {
                return (mData[5] & 4) == 4;
            }
        }

        public override Object Clone()
        {
            return new LVTrackerInfoData();
        }
    }
}
