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
