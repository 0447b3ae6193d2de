/*
 * Reads a raw byte buffer back as an array of floats, one per 4 bytes. It is built as a
 * point-array acquisition record sized NB_BYTES, and Clone copies its bytes into a fresh record.
 */
using System;
using System.Linq;

namespace RaltaLia.SyriLio.LVOScopeRts
{
    [Serializable()]
    public class LVOScopeData : RaltaLia.Acq.LVAcqData
    {
        private const int NB_BYTES = 2048;
        private const int NB_MAX = 512;
        
        public LVOScopeData()
        : base(RaltaLia.Acq.LVAcqDataType.PointArray, NB_BYTES )
        {
        }

        public float[] Points
        {
            get
            {
                float lFloat=0;
                // Rounds up, so a 2048-byte buffer gives 512 points.
                float[] lPoints = new float[(int)(Math.Ceiling(mData.Length / 4.0))];
                for (int i = 0; i < mData.Length; i = i + 4)
                {
                    // Copies the four bytes straight into the float's memory, so they are read in
                    // the machine's own byte order.
                    unsafe
                    {
                        *((byte*)&lFloat) = mData[i];
                        *((byte*)&lFloat + 1) = mData[i + 1];
                        *((byte*)&lFloat + 2) = mData[i + 2];
                        *((byte*)&lFloat + 3) = mData[i + 3];
                    }
                    lPoints.SetValue(lFloat, (i / 4));

                }
                return lPoints;
            }
        }

        public override object Clone()
        {
            LVOScopeData lData = new LVOScopeData();
            // Copies only as many bytes as both buffers hold.
            Array.Copy(mData, lData.mData, Math.Min(mData.Length, lData.mData.Length));
            return lData;
        } 

    }
}
