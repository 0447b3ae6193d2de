using System;
using System.Collections.Generic;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class DualSpectrumData:LVAcqData
    {
        private enum DataType : int
        {
            Data_CH1_I = 0,
            Data_CH1_Q = DATA_SIZE_BYTES_I,
            Data_CH2_I = 2*DATA_SIZE_BYTES_I,
            Data_CH2_Q = 2 * DATA_SIZE_BYTES_I + DATA_SIZE_BYTES_Q,
        };

        public const int NB_BYTES = 4096;

        public const int NB_DATA_PER_CHANNEL = 512;
        public const int NB_CHANNEL = 2;

        /// <summary>
        /// Works out to 4096 / 4 / 512 = 2 bytes per sample.
        /// </summary>
        public const int DATA_SIZE_BYTES_I = NB_BYTES / 4 / NB_DATA_PER_CHANNEL;
        public const int DATA_SIZE_BYTES_Q = DATA_SIZE_BYTES_I;

        /// <summary>
        /// The four arrays start as zeros and only SetBuffer refills them; the properties hand out
        /// these same arrays, so callers see them change on the next SetBuffer.
        /// </summary>
        private float[] ch1_I = new float[NB_DATA_PER_CHANNEL];
        private float[] ch1_Q = new float[NB_DATA_PER_CHANNEL];
        private float[] ch2_I = new float[NB_DATA_PER_CHANNEL];
        private float[] ch2_Q = new float[NB_DATA_PER_CHANNEL];

        public DualSpectrumData()
            :base(LVAcqDataType.SCOPE_ACQ, NB_BYTES)
        {
        }

        public override Object Clone()
        {
            DualSpectrumData newData = new DualSpectrumData();
            newData.SetBuffer(GetBuffer());
            return newData;
        }

        public float[] CH1_I
        {
            get
            {
                return ch1_I;
            }
        }

        public float[] CH1_Q
        {
            get
            {
                return ch1_Q;
            }
        }

        public float[] CH2_I
        {
            get
            {
                return ch2_I;
            }
        }

        public float[] CH2_Q
        {
            get
            {
                return ch2_Q;
            }
        }

        /// <summary>
        /// Returns the internal buffer itself, not a copy; writing into it does not update the
        /// float arrays.
        /// </summary>
        public byte[] GetBuffer()
        {
            return mData;
        }



        public void SetBuffer(byte[] data)
        {
            // Only exactly 4096 bytes are accepted; a null array fails on the Length read.
            if (data.Length != NB_BYTES)
            {
                throw new Exception("Invalid Dual Spectrum data! Received " + data.Length.ToString() + " bytes instead of " + NB_BYTES.ToString());
            }
            data.CopyTo(mData, 0);
            BuildDataArrays();
        }

        private void BuildDataArrays()
        {
            short data16bits = 0;

            // Each point takes 8 bytes in the order CH1 I, CH1 Q, CH2 I, CH2 Q, so 512 points fill
            // all 4096 bytes.
            for (int pointIndex = 0; pointIndex < NB_DATA_PER_CHANNEL; pointIndex++)
            {
                // Low byte first; the cast to short restores the sign, and dividing by 32768 maps
                // the value into -1 up to just under 1. Example: bytes 0x00, 0xC0 give 0xC000 =
                // -16384, hence -0.5.
                data16bits = (short)((mData[8 * pointIndex+1] << 8) + mData[8 * pointIndex]);
                ch1_I[pointIndex] = data16bits/32768.0f;

                data16bits = (short)((mData[8 * pointIndex + 3] << 8) + mData[8 * pointIndex +2]);
                ch1_Q[pointIndex] = data16bits / 32768.0f;

                data16bits = (short)((mData[8 * pointIndex + 5] << 8) + mData[8 * pointIndex + 4]);
                ch2_I[pointIndex] = data16bits / 32768.0f;

                data16bits = (short)((mData[8 * pointIndex + 7] << 8) + mData[8 * pointIndex + 6]);
                ch2_Q[pointIndex] = data16bits / 32768.0f;
            }
        }
    }
}
