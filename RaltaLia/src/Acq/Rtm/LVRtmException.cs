using System;
using System.Runtime.Serialization;

namespace RaltaLia.Acq.Rtm
{
    /// <summary>
    /// Failure of the communication with the RTM; <see cref="Code"/> tells which.
    /// </summary>
    [Serializable]
    public class LVRtmException : Exception
    {
        public const int CONNECTION_FAILED = 1;
        public const int NOT_CONNECTED = 2;
        public const int CONNECTION_LOST = 3;

        private int mCode;

        public LVRtmException(int code, string message)
            : base(message)
        {
            mCode = code;
        }

        protected LVRtmException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            mCode = info.GetInt32("Code");
        }

        public int Code
        {
            get { return mCode; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Code", mCode);
        }
    }
}

namespace RaltaLia.Acq.Rtm
{
    /// <summary>An RTM error raised by the controller; Code as in LVRtmException.</summary>
    public class LVRtmExcpetionEventArgs : EventArgs
    {
        public LVRtmExcpetionEventArgs(int code)
        {
            Code = code;
        }

        public int Code { get; }
    }

    /// <summary>FPGA model id, as the RTM reports it.</summary>
    public enum FpgaModel { }

    /// <summary>Whether the RTM is the model the controller expects.</summary>
    public enum ValidationResult { Valid, Invalid }
}
