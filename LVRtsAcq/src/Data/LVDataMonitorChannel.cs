/*
 * Holds one monitor's raw FFT points and thresholds and converts them on demand to scaled floats
 * and per-point alarm flags; every property builds a new array on each read.
 */
using System;

namespace RaltaLia.SyriLio.BeldaVia.Data
{
    [Serializable]
    public class LVDataMonitorChannel
    {
        private short[] mFftPoints;
        private int[] mThresholdPoints;

        /// <summary>
        /// Keeps references to the given arrays without copying them.
        /// </summary>
        public LVDataMonitorChannel(short[] fftPoints, int[] thresholdPoints)
        {
            mFftPoints = fftPoints;
            mThresholdPoints = thresholdPoints;
        }

        public bool[] AlarmValues
        {
            get
            {
                // The length comes from the FFT points, so the threshold array must be at least as
                // long or the loop throws.
                int nbValues = mFftPoints.Length;
                bool[] results = new bool[nbValues];
                float[] fftValues = FftValues;
                float[] thresholdValues = ThresholdValues;


                for (int i = 0; i < nbValues; i++)
                {
                    // A point alarms when its FFT value reaches or exceeds its threshold; equal
                    // values count as an alarm.
                    results[i] = thresholdValues[i] <= fftValues[i];
                }

                return results;
            }
        }

        public float[] FftValues
        {
            get
            {
                int nbValues = mFftPoints.Length;
                float[] results = new float[nbValues];
                Array.Copy(mFftPoints, 0, results, 0, nbValues);
                for (int i = 0; i < results.Length; i++)
                {
                    // Full scale 32767 maps to 1.5; example: 16384 gives about 0.75 and -32767
                    // gives -1.5.
                    results[i] = (results[i]/32767.0f) * (1.5f);
                }

                return results;
            }
        }


        public float[] ThresholdValues
        {
            get
            {
                int nbValues = mThresholdPoints.Length;
                float[] results = new float[nbValues];
                // Thresholds use the same scale as FFT values, so the two compare directly; a
                // threshold above 32767 scales past 1.5.
                Array.Copy(mThresholdPoints, 0, results, 0, nbValues);
                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = (results[i] / 32767.0f) * (1.5f);
                }
                return results;
            }
        }
    }
}
