using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Raw acquisition frame; subclasses decode <see cref="mData"/>. Copied by value across remoting.
    /// </summary>
    [Serializable]
    public abstract class LVAcqData : ICloneable
    {
        protected byte[] mData;
        private LVAcqDataType mDataType;

        public LVAcqData(LVAcqDataType type, int nbBytes)
        {
            mDataType = type;
            mData = new byte[nbBytes];
        }

        public LVAcqDataType DataType
        {
            get { return mDataType; }
        }

        public abstract object Clone();

        /// <summary>
        /// Copies a whole frame into the data.
        /// </summary>
        public virtual void Assign(byte[] rawData)
        {
            Array.Copy(rawData, 0, mData, 0, Math.Min(rawData.Length, mData.Length));
        }

        /// <summary>
        /// Copies <paramref name="length"/> bytes from <paramref name="sourceIndex"/> to the start of
        /// the data; bytes past them keep their value, bytes past the data size are dropped.
        /// </summary>
        public virtual void Assign(byte[] rawData, int sourceIndex, int length)
        {
            Array.Copy(rawData, sourceIndex, mData, 0, Math.Min(length, mData.Length));
        }
    }
}
