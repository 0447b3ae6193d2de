using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class SarAcqData : LVAcqData
    {
        private const int NB_BYTES_DATA = 1388;
        public const int NB_VALUES = 347;
        private const int NB_BYTES_I = 694;
        private const int NB_BYTES_Q = 694;

        private float[] dataI;
        private float[] dataQ;
        /// <summary>
        /// Public and mutable; a change only affects arrays built afterwards.
        /// </summary>
        public float MAX_VALUE = 1.5f ;
        public float MIN_VALUE = -1.5f;

        public SarAcqData()
            : base(LVAcqDataType.SAR_ACQ, NB_BYTES_DATA)
        {
        }

        public override object Clone()
        {
            SarAcqData newData = new SarAcqData();
            mData.CopyTo(newData.mData, 0);
            newData.InitializeDataArrays();
            return newData;
        }

        /// <summary>
        /// Returns the array itself, which every rebuild replaces with a new one.
        /// </summary>
        public float[] I
        {
            get
            {
                return dataI;
            }
        }


        public float[] Q
        {
            get
            {
                return dataQ;
            }
        }

        public byte[] RawData
        {
            get
            {
                return mData;
            }
        }

        public override void Assign(byte[] rawData, int sourceIndex, int length)
        {
            base.Assign(rawData, sourceIndex, length);
            InitializeDataArrays();
        }

        public override void Assign(byte[] rawData)
        {
            base.Assign(rawData);
            InitializeDataArrays();
        }

        public void InitializeDataArrays()
        {
            int index = 0;
            dataI = GetValuesFromRawData(index);
            index = NB_BYTES_I;
            dataQ = GetValuesFromRawData(index);
        }

        private float[] GetValuesFromRawData(int startIndex)
        {
            int index = 0;
            float[] values = new float[NB_VALUES];
            for (int i = 0; i < NB_VALUES; i++)
            {
                index = startIndex + 2 * i;
                values[i] = GetShortValueFromIndex(index);
                if (values[i] <= 32767)
                {
                    values[i] = (values[i]) / 32767;
                }
                else
                {
                    values[i] = (values[i]-65536) / 32767;
                }

                // Maps -1..1 onto MIN_VALUE..MAX_VALUE, which with ±1.5 reduces to 1.5 × v.
                // Example: raw 0x4000 = 16384 gives about 0.5, and then 0.75.
                values[i] = (values[i]+1) * (MAX_VALUE-MIN_VALUE) / 2 + MIN_VALUE;
            }
            return values;
        }

        private short GetShortValueFromIndex(int index)
        {
            // Low byte first: bytes 0x00, 0x40 give 0x4000 = 16384.
            byte lowByte = mData[index];
            byte highByte = mData[index + 1];
            return ConvertBytesToShort(highByte, lowByte);
        }

        private short ConvertBytesToShort(byte highByte, byte lowByte)
        {
            return (short)((highByte << 8) | lowByte);
        }
    }
}
