using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class RcsIsarAcqData : LVAcqData
    {
        private const int NB_BYTES_DATA = 682;
        public const int NB_VALUES = 170;
        private const int NB_BYTES_I = 340;
        private const int NB_BYTES_Q = 340;
        private const int NB_BYTES_AZIMUTH = 2;
        /// <summary>
        /// Serves both as the branch threshold and as the divisor in the volt conversion, while the
        /// midpoint itself is the literal 511.
        /// </summary>
        private const float HALF_RTM_MAX_VALUE = 512.0F;
        
        public const float VOLTAGE_MAX_VALUE = 1.5f;
        public const float VOLTAGE_MIN_VALUE = -1.5f;

        /// <summary>
        /// These arrays are null until Assign runs, or until a decoded packet is cloned. The
        /// getters hand out these same arrays, so a caller that writes to them changes this packet.
        /// </summary>
        private float[] dataI;
        private float[] dataQ;
        private float azimuth;

        private short[] dataIShort;
        private short[] dataQShort;


        public RcsIsarAcqData()
            : base(LVAcqDataType.RCSIsar_ACQ, NB_BYTES_DATA)
        {
        }

        /// <summary>
        /// Copies the raw bytes and, when this packet is decoded, decodes the copy the same way.
        /// </summary>
        public override object Clone()
        {
            RcsIsarAcqData newData = new RcsIsarAcqData();
            mData.CopyTo(newData.mData, 0);
            if (dataI != null)
            {
                newData.InitializeDataArrays();
            }
            return newData;
        }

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

        public short[] IShort
        {
            get
            {
                return dataIShort;
            }
        }


        public short[] QShort
        {
            get
            {
                return dataQShort;
            }
        }

        public float Azimuth
        {
            get
            {
                return azimuth;
            }
        }

        /// <summary>
        /// Decoding runs through this overload and through Clone of a decoded packet.
        /// </summary>
        public override void Assign(byte[] rawData, int sourceIndex, int length)
        {
            base.Assign(rawData, sourceIndex, length);
            InitializeDataArrays();
        }

        /// <summary>
        /// Fills the volt arrays, the raw arrays, and the little-endian azimuth.
        /// </summary>
        private void InitializeDataArrays()
        {
            int index = 0;
            dataI = GetValuesFromRawData(index);
            dataIShort = GetShortFromRawData(index);
            index = NB_BYTES_I;
            dataQ = GetValuesFromRawData(index);
            dataQShort = GetShortFromRawData(index);
            index = NB_BYTES_I + NB_BYTES_Q;
            // The azimuth is kept as its raw signed word, with no scaling or folding.
            azimuth = GetShortValueFromIndex(index);
        }

        private float[] GetValuesFromRawData(int startIndex)
        {
            int index = 0;
            float[] values = new float[NB_VALUES];
            for (int i = 0; i < NB_VALUES; i++)
            {
                index = startIndex + 2 * i;
                values[i] = GetShortValueFromIndex(index);
                
                // Raw values sit around a midpoint of 511: 0 gives about -1.497, 511 gives 0, and
                // 1023 gives 1.5.
                if (values[i] < HALF_RTM_MAX_VALUE) 
                {
                    values[i] = (( (511.0F - values[i]) * VOLTAGE_MIN_VALUE / HALF_RTM_MAX_VALUE));
                }
                else
                {
                    // A raw value of 512 gives 1 * 1.5 / 512, about 0.0029, which is the smallest
                    // positive output.
                    values[i] = (( (values[i] - 511.0F) * VOLTAGE_MAX_VALUE / HALF_RTM_MAX_VALUE));
                }
            }
            return values;
        }

        private short[] GetShortFromRawData(int startIndex)
        {
            int index = 0;
            short[] values = new short[NB_VALUES];
            for (int i = 0; i < NB_VALUES; i++)
            {
                index = startIndex + 2 * i;
                values[i] = GetShortValueFromIndex(index);
            }
            return values;
        }

        private short GetShortValueFromIndex(int index)
        {
            byte lowByte = mData[index];
            byte highByte = mData[index + 1];
            return ConvertBytesToShort(highByte, lowByte);
        }

        /// <summary>
        /// Combines two bytes into a signed 16-bit value, so raw values of 0x8000 and above come
        /// out negative.
        /// </summary>
        private short ConvertBytesToShort(byte highByte, byte lowByte)
        {
            // For example, high byte 0x01 and low byte 0xFF give 511.
            return (short)((highByte << 8) | lowByte);
        }

    }
}
