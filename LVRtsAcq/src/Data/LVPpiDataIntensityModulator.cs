/*
 * Maintains a 256-entry byte lookup table that maps input levels to display intensities. Setting
 * Min or Max rebuilds the whole table through Initialize, and the indexer only reads it.
 */
using System;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    public class LVPpiDataIntensityModulator
    {
        protected byte[] mData;
        protected int mMax;
        protected int mMin;

        public LVPpiDataIntensityModulator()
        {
            mData = new byte[256];
            // mMin is set directly before the Max setter runs, because that setter calls
            // Initialize and needs Min already in place.
            mMin = 3;
            Max = 127;
        }

        public int Max
        {
            get
            {
                return mMax;
            }
            set
            {
                mMax = value;
                Initialize();
            }
        }

        public int Min
        {
            get
            {
                return mMin;
            }
            set
            {
                mMin = value;
                Initialize();
            }
        }

        /// <summary>
        /// Valid indexes are 0-255; any other index throws from the array access.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                // Atention, pas de controles des valeurs que peut prendre index...
                return mData[index];
            }
        }


        protected void Initialize()
        {
            float val;
            for (int i = 0; i <= 255; i++)
            {
                val = i;
                int min = this.mMin;
                // Example: with Min = 3 the curve reaches C1 = 64 at i = Min.
                float C1 = 16.0f * (1 + min);


                if (i > 255 || i < 0)
                {
                    throw new Exception("Index hors du tableau!");
                }

                // Below Min the curve rises by 16 per step from 0: i = 1 gives 32 and i = 2 gives
                // 48.
                if (i < min)
                {
                    if (i == 0)
                    {
                        val = 0;
                    }
                    else
                    {
                        val = (C1 / (1 + min)) * (1 + i);
                    }
                }
                else
                {
                    if (i > 136)
                    {
                        val = 255;
                    }
                    else
                    {
                        // Linear from C1 at i = Min up to 255 at i = 136; Min must stay below 136
                        // so that the divisor stays positive.
                        val = i - min;
                        val /= 136 - min;
                        val = C1 + (val * (255 - C1));
                    }
                }

                // Scales the whole curve by (255 - Max) / 102; with Max = 127 the factor is about
                // 1.255, so i = 3 gives 80, while i = 136 exceeds 255 and is clamped.
                val *= (255 - mMax) / 102.0f;

                if (val > 255)
                {
                    mData[i] = 255;
                }
                else
                {
                    // The cast truncates, so 40.2 becomes 40.
                    mData[i] = (byte)val;
                }
            }
        }
    }
}
