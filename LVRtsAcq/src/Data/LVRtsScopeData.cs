/*
 * Wraps a 7228-byte scope packet tagged SCOPE_ACQ and reports three channels; Clone copies every
 * byte into a new instance.
 */
using System;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVRtsScopeData : LVAcqData
    {
        private const int NB_BYTES = 7228;
        private const int NB_VALUES = 601;
        private const int NB_CHANNELS = 3;

        public LVRtsScopeData()
            : base(LVAcqDataType.SCOPE_ACQ, NB_BYTES)
        {
        }

        /// <summary>
        /// A fixed count that does not depend on the buffer contents.
        /// </summary>
        public int Count
        {
            get
            {
                return NB_CHANNELS;
            }
        }

        public override Object Clone()
        {
            LVRtsScopeData newData = new LVRtsScopeData();
            mData.CopyTo(newData.mData, 0);
            return newData;
        }

        public LVScopeChannelData this[int index]
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the live buffer, so writes through it change this object.
        /// </summary>
        public byte[] GetBuffer()
        {
            return mData;
        }
    }
}
