using System;

namespace RaltaLia.SyriLio
{
    /// <summary>
    /// Addresses of the APR parameters (Data.Apr.RtmParameter): one 32-bit register each, in enum
    /// order from 4 bytes past the main base address (the first word is the connection state).
    /// </summary>
    [Serializable]
    public class LVRtsAprParameterInfoProvider : RaltaLia.Acq.Rtm.LVRtmParameterInfoProvider
    {
        public static UInt32 mStartAddress = 0x80000400;

        /// <param name="baseAddresses">Main, card detection and scope base addresses.</param>
        public LVRtsAprParameterInfoProvider(UInt64[] baseAddresses)
            : base(baseAddresses)
        {
        }

        public override uint GetParamAddress(int param)
        {
            return (UInt32)mBaseAddresses[0] + 4 + 4 * (uint)param;
        }

        public override int GetParamSize(int param)
        {
            return 4;
        }

        static public int GetStartFlagOffset()
        {
            return (int)mStartAddress + 20;
        }
    }

    /// <summary>
    /// APR parameters on the RTS 2.0 (LV9431-20) RTM; same layout.
    /// </summary>
    [Serializable]
    public class LVRtsAprParameterInfoProvider_20 : LVRtsAprParameterInfoProvider
    {
        public LVRtsAprParameterInfoProvider_20(UInt64[] baseAddresses)
            : base(baseAddresses)
        {
        }
    }

    /// <summary>
    /// Addresses of the DPR parameters (Data.Dpr.RtmParameter), laid out as the APR ones.
    /// </summary>
    [Serializable]
    public class LVRtsDprParameterInfoProvider : LVRtsAprParameterInfoProvider
    {
        public LVRtsDprParameterInfoProvider(UInt64[] baseAddresses)
            : base(baseAddresses)
        {
        }
    }
}
