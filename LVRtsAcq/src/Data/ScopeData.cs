/*
 * Holds a 7220-byte scope packet: an 8-byte header, then three channels (channel 1, channel 2 and
 * external trigger) of 601 four-byte floats each, so 8 + 3 × 2404 = 7220. GetCurve decodes a
 * channel into floats using the sample count in header bytes 5-6, while the header and channel
 * byte accessors copy fixed-size blocks in or out. Clone goes through SetBuffer, so the copy has
 * its own bytes.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class ScopeData : LVAcqData
    {    
        public const int NB_BYTES = 7220;
        public const int DATA_SIZE = 4;

        public const int NB_MAX = 601;
        public const int NB_CHANNEL = 3;
        public const int DATA_HEADER = 8;

        public const int INDEX_DATA_SIZE_LSB = 5;
        public const int INDEX_DATA_SIZE_MSB = 6;

        public ScopeData()
            : base(LVAcqDataType.SCOPE_ACQ, NB_BYTES)
        {

        }

        public override Object Clone()
        {
            ScopeData newData = new ScopeData();
            newData.SetBuffer(GetBuffer());
            return newData;
        }

        /// <summary>
        /// Each channel getter decodes the buffer again and returns a new array.
        /// </summary>
        public float[] Channel1
        {
            get 
            {
                return GetCurve(0);
            }
        }

        public float[] Channel2
        {
            get
            {
                return GetCurve(1);
            }
        }

        public float[] ExtTrig
        {
            get
            {
                return GetCurve(2);
            }
        }

        /// <summary>
        /// Returns the live buffer, not a copy.
        /// </summary>
        public byte[] GetBuffer()
        {
            return mData;
        }

        public void SetBuffer(byte[] data)
        {
            // Requires exactly 7220 bytes; a null array fails on the Length read.
            if (data.Length != NB_BYTES)
            {
                throw new Exception("Invalid scope data!");
            }
            data.CopyTo(mData, 0);
        }

        public byte[] GetHeader()
        {
            byte[] header = new byte[ScopeData.DATA_HEADER];

            for (int index = 0; index < ScopeData.DATA_HEADER; index++)
            {
                header[index] = mData[index];
            }

            return header;
        }

        /// <summary>
        /// The header must hold at least 8 bytes; only bytes 0-7 of the buffer are replaced.
        /// </summary>
        public void SetHeader(byte[] header)
        {
            for (int index = 0; index < ScopeData.DATA_HEADER; index++)
            {
                mData[index] =  header[index];
            }
        }

        /// <summary>
        /// Channel index 0-2 selects a 2404-byte block at 8 + index × 2404, and channel 2 ends
        /// exactly at byte 7220; any other index runs outside the buffer.
        /// </summary>
        public byte[] GetChannelData(int index)
        {
            byte[] channel = new byte[NB_MAX * DATA_SIZE];

            for (int dataIndex = 0; dataIndex < (NB_MAX * DATA_SIZE); dataIndex++)
            {
                channel[dataIndex] = mData[ScopeData.DATA_HEADER + index*NB_MAX*DATA_SIZE + dataIndex];
            }

            return channel;
        }

        /// <summary>
        /// channelData must hold at least 2404 bytes; any extra bytes are ignored.
        /// </summary>
        public void SetChannelData(int index, byte[] channelData)
        {

            for (int dataIndex = 0; dataIndex < (NB_MAX * DATA_SIZE); dataIndex++)
            {
                mData[ScopeData.DATA_HEADER + index * NB_MAX * DATA_SIZE + dataIndex] = channelData[dataIndex];
            }
        }

        /// <summary>
        /// Zeros the whole 601-value block but leaves the sample count in the header unchanged.
        /// </summary>
        public void ClearChannelData(int index)
        {
            for (int dataIndex = 0; dataIndex < (NB_MAX * DATA_SIZE); dataIndex++)
            {
                mData[ScopeData.DATA_HEADER + index * NB_MAX * DATA_SIZE + dataIndex] = 0;
            }
        }

        private float[] GetCurve(int curve)
        {
            float val = 0f;

            // Sample count: byte 5 is the low byte and byte 6 the high byte, clamped
            // to 0..601.
            byte lsB = mData[INDEX_DATA_SIZE_LSB];
            byte msB = mData[INDEX_DATA_SIZE_MSB];
            short dataSize = (short)((msB << 8) | lsB);
            // A high byte of 0x80 or more makes the count negative, which yields an empty array;
            // example: low 0x2C and high 0x01 give 300 values.
            if (dataSize < 0)
            {
                dataSize = 0;
            }
            else if (dataSize > NB_MAX)
            {
                dataSize = NB_MAX;
            }
            float[] curveValues = new float[dataSize];
            
            int index;
            for (int i = 0; i < dataSize; i++)
            {
                // Channel stride here is the fixed 601 values, so the offsets match
                // GetChannelData whatever the header count.
                index = DATA_HEADER + (DATA_SIZE * (curve * NB_MAX + i));
                // Four bytes go into the float in stored order, so on a little-endian host each
                // value is a little-endian IEEE single.
                unsafe
                {
                    *((byte*)&val) = mData[index];
                    *(((byte*)&val) + 1) = mData[index + 1];
                    *(((byte*)&val) + 2) = mData[index + 2];
                    *(((byte*)&val) + 3) = mData[index + 3];
                }

                curveValues.SetValue(val, i);       
            }

            return curveValues;
        }
    }
}
