using System;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Provider created in the acquisition server for a client: receives the frames of one data
    /// type from the RTM into its buffer and hands them out.
    /// </summary>
    public class LVBasicAcqDataProvider : MarshalByRefObject, IBasicAcqDataProvider
    {
        /// <summary>
        /// Longest wait of GetData, so a client loop never blocks for good.
        /// </summary>
        private const int READ_TIME_OUT = 1000;

        public IBufferController mBufferController;
        public IIo mIIo;
        public LVAcqDataBuffer mDataBuffer;
        public Type mDataType;
        public bool mIsReady;

        public LVBasicAcqDataProvider()
        {
        }

        /// <param name="acqFactory">Factory holding the RTM controller.</param>
        public LVBasicAcqDataProvider(IFactory acqFactory)
        {
            mBufferController = (IBufferController)acqFactory.GetInstanceOf(typeof(IRtmController));
            mIIo = (IIo)acqFactory.GetInstanceOf(typeof(IRtmController));
        }

        void IBasicAcqDataProvider.InitDataReception(Type dataType, int bufferSize)
        {
            InitDataReception(dataType, bufferSize);
        }

        protected virtual void InitDataReception(Type dataType, int bufferSize)
        {
            mDataType = dataType;
            mDataBuffer = new LVAcqDataBuffer(dataType, bufferSize, true);
            mBufferController.AddBuffer(mDataBuffer);
            mIsReady = true;
        }

        /// <summary>
        /// Returns the frames received since the last call; empty before InitDataReception or
        /// when none came within a second.
        /// </summary>
        public virtual LVAcqData[] GetData()
        {
            if (!mIsReady)
                return new LVAcqData[0];
            return (LVAcqData[])mDataBuffer.ReadAll(READ_TIME_OUT).ToArray(mDataType);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
