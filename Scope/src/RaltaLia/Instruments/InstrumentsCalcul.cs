#region
using System;
#endregion

namespace RaltaLia.Instruments
{
    public class InstrumentsCalcul
    {
        private bool direction;

        // the extremes of the signal
        private double max, min;

        // the first and last index of the whole periods
        private int startIndex;
        private int lastIndex;

        // the median average of signal
        private double median;

        // the inferior threshold
        private double seuilInf;

        // our superior threshold
        private double seuilSup;

        // the number of period we look at here
        private int nbPeriods;

        // The signal boundaries visualize by the curve
        private double xMin;
        private double xMax;

        /// <summary>
        /// Constructeur
        /// </summary>
        public InstrumentsCalcul()
        {
        }

        /// <summary>
        /// Calcul different parameter for the signal visulaize by the curve
        /// </summary>
        /// <param name="nbrPts"></param>
        /// <param name="points"></param>
        public void CalculParameter(int nbrPts, float[] points)
        {
            var thresholdCrossed = false;
            var nSeuilMin = -1;
            var nSeuilMax = 0;

            max = -9999.0;
            min = 9999.0;
            startIndex = -1;
            lastIndex = -1;
            nbPeriods = -1;

            // find the maximum and the minimum of the signal
            for (var i = 0; i < nbrPts; i++)
            {
                if (points[i] > max) max = points[i];
                if (points[i] < min) min = points[i];
            }

            // calculate the median average
            median = (max + min) / 2f;

            // calculate the different threshold in regard of the signal
            seuilInf = median - (max - min) / 4f;
            seuilSup = median + (max - min) / 4f;

            // test if signal crosses the inferior threshold
            for (var i = 0; i < nbrPts - 1; i++)
            {
                if ((points[i] < seuilInf && points[i + 1] >= seuilInf) || (points[i] > seuilInf && points[i + 1] <= seuilInf))
                {
                    nSeuilMin = i;
                    break;
                }
            }

            // test if signal crosses the Superior threshold
            for (var i = 0; i < nbrPts - 1; i++)
            {
                if ((points[i] < seuilSup && points[i + 1] >= seuilSup) || (points[i] > seuilSup && points[i + 1] <= seuilSup))
                {
                    nSeuilMax = i;
                    break;
                }
            }

            // Calcul the direction the signal
            // if direction= true, up signal
            direction = nSeuilMin < nSeuilMax;

            // calcul the number of period and the X first and last period
            for (var i = 0; i < nbrPts - 1; i++)
            {
                // if signal up
                if (direction)
                {
                    // test if the inferior threshold is crossed
                    if ((points[i] < seuilInf) && (points[i + 1] >= seuilInf)) thresholdCrossed = true;
                    // test if you crossed the median average
                    if (((points[i] < median) && (points[i + 1] >= median)) && thresholdCrossed)
                    {
                        // test if you are in the first period to get the X min
                        if (startIndex == -1)
                        {
                            startIndex = i;

                            // get the exact position if the X
                            xMin = i + (median - points[i]) / (points[i + 1] - points[i]);
                        }
                        // store the last point of the signal
                        lastIndex = i;
                        // get the exact position of X
                        xMax = i + (median - points[i]) / (points[i + 1] - points[i]);

                        nbPeriods++;
                        thresholdCrossed = false;
                    }
                }
                // else signal down
                else
                {
                    // test if the superior threshold is crossed
                    if ((points[i] > seuilSup) && (points[i + 1] <= seuilSup)) thresholdCrossed = true;
                    // test if you crossed the median average
                    if (((points[i] > median) && (points[i + 1] <= median)) && thresholdCrossed)
                    {
                        // test if you are in the first period to get the X min
                        if (startIndex == -1)
                        {
                            startIndex = i;
                            // get the exact position if the X
                            xMin = i + (points[i] - median) / (points[i] - points[i + 1]);
                        }
                        // store the last point of the signal
                        lastIndex = i;
                        // get the exact position of the signal
                        xMax = i + (points[i] - median) / (points[i] - points[i + 1]);
                        nbPeriods++;
                        thresholdCrossed = false;
                    }
                }
            }

            if (nbPeriods <= 0)
            {
                nbPeriods = 0;
                startIndex = 0;
                lastIndex = nbrPts - 1;
            }
        }

        public double GetLengthPeriod()
        {
            if (nbPeriods == 0) return 0;
            return (xMax - xMin) / nbPeriods;
        }

        public bool CalculACDCF(int nbrPts
            , float[] points
            , double acqPeriod
            , out double dc
            , out double rms
            , out double freq)
        {
            CalculParameter(nbrPts, points);
            dc = CalculDC(nbrPts, points);
            rms = CalculRMS(nbrPts, points);
            freq = CalculFrequency(acqPeriod);

            return nbPeriods > 0;
        }

        /// <summary>
        /// Calcul the dc of the signal
        /// </summary>
        /// <param name="nbrPts"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        public double CalculDC(int nbrPts, float[] points)
        {
            double dc;

            // if there's more than one period
            if (startIndex != lastIndex)
            {
                dc = 0;
                for (var i = startIndex; i < lastIndex; i++)
                    dc += points[i];
                dc /= lastIndex - startIndex;
            }
            else
            {
                dc = 0;
                for (var i = 0; i < nbrPts; i++)
                    dc += points[i];
                dc /= nbrPts;
            }

            return dc;
        }

        public double CalculRMS(int nbrPts, float[] points)
        {
            double rms;

            // if there's more than one period
            if (startIndex != lastIndex)
            {
                rms = 0;
                for (var i = startIndex; i < lastIndex; i++)
                    rms += points[i] * points[i];
                rms = Math.Sqrt(rms / (lastIndex - startIndex));
            }
            else
            {
                rms = 0;
                for (var i = 0; i < nbrPts; i++)
                    rms += points[i] * points[i];
                rms = Math.Sqrt(rms / nbrPts);
            }

            return rms;
        }

        private double CalculFrequency(double acqPeriod)
        {
            double freq;

            if (nbPeriods < 0) nbPeriods = 0;
            // if there's more than one period
            if (xMax - xMin != 0) freq = nbPeriods / (acqPeriod * (xMax - xMin));
            else freq = 0;

            return freq;
        }
    }
}
