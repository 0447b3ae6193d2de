using System;

namespace RaltaLia.Acq.Rtm
{
    /// <summary>
    /// Gives the RTM address and byte size of each parameter of a module, from the base addresses
    /// of its memory regions.
    /// </summary>
    [Serializable]
    public abstract class LVRtmParameterInfoProvider
    {
        protected ulong[] mBaseAddresses;

        protected LVRtmParameterInfoProvider(ulong[] baseAddresses)
        {
            mBaseAddresses = baseAddresses;
        }

        public abstract uint GetParamAddress(int param);

        public abstract int GetParamSize(int param);
    }
}
