using System;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Provider of one fixed data type that may have to request each acquisition.
    /// </summary>
    public abstract class LVDedicatedAcqDataProvider : LVBasicAcqDataProvider
    {
        protected abstract override void InitDataReception(Type dataType, int bufferSize);

        /// <summary>
        /// Asks the hardware for the next acquisition.
        /// </summary>
        protected abstract void RequestData();

        public abstract override LVAcqData[] GetData();

        /// <summary>
        /// Returns the frames received within <paramref name="timeOut"/> ms; empty on time-out.
        /// </summary>
        protected LVAcqData[] GetData(int timeOut)
        {
            return (LVAcqData[])mDataBuffer.ReadAll(timeOut).ToArray(mDataType);
        }
    }
}
