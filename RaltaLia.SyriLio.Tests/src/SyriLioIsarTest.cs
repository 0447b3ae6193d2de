/*
 * Unit tests for the static IsarCalculs helpers: signal scaling, distance limits, FFT sizing,
 * azimuth spans, amplitude packing, windowing and display values. TestInit runs before each test.
 * It derives a centre level, voltage scale, FFT point count and azimuth span from fixed settings,
 * then fills a 1024-entry array with synthetic I/Q samples. The amplitude, Hamming, Hanning and
 * GetAmplitude tests read these shared fields, so they depend on that setup having run. The other
 * tests call IsarCalculs with literal inputs and compare the results against closed-form
 * expectations.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Radar.InverseSyntheticApertureRadar;

namespace RaltaLia.SyriLio.Tests
{
    /// <summary>
    ///This is a test class for SyriLioIsarTest and is intended
    ///to contain all SyriLioIsarTest Unit Tests
    ///</summary>
    [TestClass()]
    public class SyriLioIsarTest
    {
        /// <summary>
        /// Holds 1024 entries, matching the 0..1023 range that TestGetIndexFromAzimut requires of
        /// every azimuth index.
        /// </summary>
        private IsarDataGraph[] acqData = new IsarDataGraph[1024];
        /// <summary>
        /// Set by TestInit and shared with the amplitude and windowing tests.
        /// </summary>
        double centerLevel;
        double voltageScale;
        int nbFFTPoints;
        int centerAzimut;
        int firstAzimut;
        int lastAzimut;

        #region Initialize and prepare test
        /// <summary>
        ///A test for TestInit
        ///</summary>
        [TestInitialize()]
        public void TestInit()
        {
            // The enum's integer value is passed on as the averaging count, which the scale
            // formulas checked in TestGetVoltage and TestGetCenterLevel multiply by.
            int nbAverage = (int)IsarSettings.AverageEnum.EightTimes;
            int index = (int)IsarSettings.AngleSpanEnum.CENTER;
            // TestGetNbFFTPoints shows the point count falling as the range grows, from 162 at 0.3
            // to 20 at 2.4.
            double distRange = 1;

            centerLevel = IsarCalculs.GetCenterLevel(nbAverage);
            voltageScale = IsarCalculs.GetVoltageScale(nbAverage);
            nbFFTPoints = IsarCalculs.GetNbFFTPoints(distRange);
            centerAzimut = IsarCalculs.GetCenterAzimut(index);
            // Per the azimuth tests with 128 points, first and last sit half the point count
            // either side of the centre.
            firstAzimut = IsarCalculs.GetFirstAzimut(centerAzimut, nbFFTPoints);
            lastAzimut = IsarCalculs.GetLastAzimut(centerAzimut, nbFFTPoints);

            InitAcqDataForTest();
        }

        private void InitAcqDataForTest()
        {
            double startI = 4002, startQ = 4096;
            for (int i = 0; i < acqData.Length; i++)
            {
                acqData[i] = new IsarDataGraph(startI, startQ);
                startI += 0.1;
                startQ -= 0.1;
            }
        }
        #endregion

        #region volt and center
        [TestMethod()]
        public void TestGetVoltage()
        {
            double voltage = 0;
            foreach (IsarSettings.AverageEnum valueEnum in Enum.GetValues(typeof(IsarSettings.AverageEnum)))
            {
                voltage = IsarCalculs.GetVoltageScale((int)valueEnum);
                // Requires the scale to equal 5 / (1024·n), so 5 divided by it gives back 1024·n.
                // For n = 2, the scale is 5/2048.
                Assert.AreEqual(1024 * ((int)valueEnum), 5 / voltage);
            }
        }

        [TestMethod()]
        public void TestGetCenterLevel()
        {
            double level = 0;
            foreach (IsarSettings.AverageEnum valueEnum in Enum.GetValues(typeof(IsarSettings.AverageEnum)))
            {
                level = IsarCalculs.GetCenterLevel((int)valueEnum);
                // Expected level is 512·n − 1; for n = 2 that is 1023.
                Assert.AreEqual(512 * ((int)valueEnum) - 1d, level);
            }
        }
        #endregion

        #region Distance
        [TestMethod()]
        public void TestGetOffsetDistance()
        {
            // All three expectations are the distance times 24.111… rounded. 0.3 gives 7.23, which
            // rounds to 7; 2.4 gives 57.87, which rounds to 58.
            int distance = IsarCalculs.GetOffsetDistance(.3);
            Assert.AreEqual(Math.Round(7.2333333333333325), distance);
            distance = IsarCalculs.GetOffsetDistance(1.0);
            Assert.AreEqual(Math.Round(24.111111111111111), distance);
            distance = IsarCalculs.GetOffsetDistance(2.4);
            Assert.AreEqual(Math.Round(57.866666666666660), distance);
        }

        [TestMethod()]
        public void TestGetMinDistance()
        {
            // All four cases agree with the first argument minus the second, clamped at zero. (0,
            // −20) gives 20 and (−20, 0) gives 0.
            int minDist = IsarCalculs.GetMinDistance(0, 20);
            Assert.AreEqual(0, minDist);

            minDist = IsarCalculs.GetMinDistance(0, -20);
            Assert.AreEqual(20, minDist);


            minDist = IsarCalculs.GetMinDistance(20, 0);
            Assert.AreEqual(20, minDist);

            minDist = IsarCalculs.GetMinDistance(-20, 0);
            Assert.AreEqual(0, minDist);
        }

        [TestMethod()]
        public void TestGetMaxDistance()
        {
            // All four cases agree with the sum of the first two arguments, capped at the third
            // minus one. 170 + 20 = 190 is capped to 169, while 170 − 20 = 150 is kept.
            int maxDist = IsarCalculs.GetMaxDistance(170, 20, 170);
            Assert.AreEqual(169, maxDist);

            maxDist = IsarCalculs.GetMaxDistance(170, -20, 170);
            Assert.AreEqual(150, maxDist);

            maxDist = IsarCalculs.GetMaxDistance(20, 170, 170);
            Assert.AreEqual(169, maxDist);

            maxDist = IsarCalculs.GetMaxDistance(-20, 170, 170);
            Assert.AreEqual(150, maxDist);
        }

        [TestMethod()]
        public void TestGetNbFFTPoints()
        {
            // The count stays between 20 and 256: zero range gives the upper bound, and
            // int.MaxValue gives the floor.
            int points = IsarCalculs.GetNbFFTPoints(0.3F);
            Assert.AreEqual(162, points);

            points = IsarCalculs.GetNbFFTPoints(2.4F);
            Assert.AreEqual(20, points);

            points = IsarCalculs.GetNbFFTPoints(0);
            Assert.AreEqual(256, points);

            points = IsarCalculs.GetNbFFTPoints(int.MaxValue);
            Assert.AreEqual(20, points);
        }

        [TestMethod()]
        public void TestGetFFTAjust()
        {
            int isarPoints = 128;
            double adjustFFT = IsarCalculs.GetFFTAjust(isarPoints, IsarSettings.WindowingEnum.None);
            // 256 / 128 = 2, and 2^20 = 1048576, so the unwindowed adjustment must be about
            // 20·log10(2) ≈ 6.02. Hamming adds 5 and Hanning adds 6.3 to it. Both sides are
            // truncated to int before comparison.
            Assert.AreEqual((int)Math.Pow(256 / isarPoints, 20), (int)Math.Pow(10, (adjustFFT)));

            adjustFFT = IsarCalculs.GetFFTAjust(isarPoints, IsarSettings.WindowingEnum.Hamming);
            Assert.AreEqual((int)Math.Pow(256 / isarPoints, 20), (int)Math.Pow(10, (adjustFFT - 5)));

            adjustFFT = IsarCalculs.GetFFTAjust(isarPoints, IsarSettings.WindowingEnum.Hanning);
            Assert.AreEqual((int)Math.Pow(256 / isarPoints, 20), (int)Math.Pow(10, (adjustFFT - 6.3)));
        }
        #endregion

        #region Azimut
        [TestMethod()]
        public void TestGetCenterAzimut()
        {
            int centerAzimut = IsarCalculs.GetCenterAzimut(90);
            // 0.3515625 is 360/1024, so the centre azimuth counts 1024 steps per turn. 90° gives
            // 256, and 360° gives 1024.
            Assert.AreEqual(90d, (centerAzimut * 0.3515625));

            centerAzimut = IsarCalculs.GetCenterAzimut(180);
            Assert.AreEqual(180d, (centerAzimut * 0.3515625));

            centerAzimut = IsarCalculs.GetCenterAzimut(270);
            Assert.AreEqual(270d, (centerAzimut * 0.3515625));
            
            centerAzimut = IsarCalculs.GetCenterAzimut(360);
            Assert.AreEqual(360d, (centerAzimut * 0.3515625));
        }

        [TestMethod()]
        public void TestGetFirstAzimut()
        {
            int isarPoints = 128;

            int centerAzimut = IsarCalculs.GetCenterAzimut(90);
            // With 128 points, first = centre − 64; at 90° that is 256 − 64 = 192.
            int firstAzimut = IsarCalculs.GetFirstAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut - isarPoints / 2, firstAzimut);

            centerAzimut = IsarCalculs.GetCenterAzimut(180);
            firstAzimut = IsarCalculs.GetFirstAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut - isarPoints / 2, firstAzimut);

            centerAzimut = IsarCalculs.GetCenterAzimut(270);
            firstAzimut = IsarCalculs.GetFirstAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut - isarPoints / 2, firstAzimut);

            centerAzimut = IsarCalculs.GetCenterAzimut(360);
            firstAzimut = IsarCalculs.GetFirstAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut - isarPoints / 2, firstAzimut);
        }

        [TestMethod()]
        public void TestGetLastAzimut()
        {
            int isarPoints = 128;

            int centerAzimut = IsarCalculs.GetCenterAzimut(90);
            // last = centre + 64; at 360° this gives 1088, past the end of acqData.
            int lastAzimut = IsarCalculs.GetLastAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut + isarPoints / 2, lastAzimut);

            centerAzimut = IsarCalculs.GetCenterAzimut(180);
            lastAzimut = IsarCalculs.GetLastAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut + isarPoints / 2, lastAzimut);

            centerAzimut = IsarCalculs.GetCenterAzimut(270);
            lastAzimut = IsarCalculs.GetLastAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut + isarPoints / 2, lastAzimut);

            centerAzimut = IsarCalculs.GetCenterAzimut(360);
            lastAzimut = IsarCalculs.GetLastAzimut(centerAzimut, isarPoints);
            Assert.AreEqual(centerAzimut + isarPoints / 2, lastAzimut);
        }

        [TestMethod()]
        public void TestGetIndexFromAzimut()
        {
            int index = 0;
            // Sweeps three full turns of 1024 steps, including negative values and values ≥ 1024.
            // Only the range of the result is checked, not which index comes back.
            for (int az = -1024; az < 2048; az++)
            {
                index = IsarCalculs.GetIndexFromAzimut(az);
                Assert.IsTrue(index >= 0 && index < 1024);
            }
        }

        [TestMethod()]
        public void TestGetAmplitudeArray()
        {
            double[] amplitudes = IsarCalculs.GetAmplitudeArray(firstAzimut, lastAzimut, centerLevel, voltageScale, acqData);
            int azIndex = firstAzimut;
            int ampIndex = 1;
            while (azIndex <= lastAzimut)
            {
                Assert.AreEqual(acqData[IsarCalculs.GetIndexFromAzimut(azIndex)].Q, amplitudes[ampIndex] / voltageScale + centerLevel);
                Assert.AreEqual(acqData[IsarCalculs.GetIndexFromAzimut(azIndex)].I, amplitudes[ampIndex + 1] / voltageScale + centerLevel);

                azIndex++;
                ampIndex += 2;
            }
        }
        #endregion

        #region Windowing and Fft
        [TestMethod()]
        public void TestSWAP()
        {
            // Four adjacent swaps carry the first element to the end, turning {1,2,3,4,5} into
            // {2,3,4,5,1}.
            double[] array = new double[] { 1, 2, 3, 4, 5 };
            double[] swappedArray = new double[] { 2, 3, 4, 5, 1 };
            IsarCalculs.Swap(array, 0, 1);
            IsarCalculs.Swap(array, 1, 2);
            IsarCalculs.Swap(array, 2, 3);
            IsarCalculs.Swap(array, 3, 4);
            CollectionAssert.AreEqual(swappedArray, array);
        }

        [TestMethod()]
        public void TestHamming()
        {
            double[] ampli = IsarCalculs.GetAmplitudeArray(firstAzimut, lastAzimut, centerLevel, voltageScale, acqData);
            // Keeps the unwindowed values so the per-sample weight can be recovered as a ratio.
            // Array.Copy throws if the amplitude array has fewer than 1024 elements.
            double[] ampli2 = new double[1024];
            Array.Copy(ampli, ampli2, 1024);

            IsarCalculs.Hamming(ampli, nbFFTPoints);

            for (int i = 0; i < nbFFTPoints; i++)
            {
                Assert.AreEqual(0.54, ampli[i * 2 + 1] / ampli2[i * 2 + 1] + 0.46 * Math.Cos(2 * Math.PI * i / nbFFTPoints), 0.000001);
                Assert.AreEqual(0.54, ampli[i * 2 + 2] / ampli2[i * 2 + 2] + 0.46 * Math.Cos(2 * Math.PI * i / nbFFTPoints), 0.000001);
            }
        }

        [TestMethod()]
        public void TestHanning()
        {
            double[] ampli = IsarCalculs.GetAmplitudeArray(firstAzimut, lastAzimut, centerLevel, voltageScale, acqData);
            double[] ampli2 = new double[1024];
            Array.Copy(ampli, ampli2, 1024);

            IsarCalculs.Hanning(ampli, nbFFTPoints);

            for (int i = 0; i < nbFFTPoints; i++)
            {
                // Hann weight 0.5 − 0.5·cos(2πi/N) is zero at i = 0, so the first windowed pair
                // becomes zero.
                Assert.AreEqual(0.5, ampli[i * 2 + 1] / ampli2[i * 2 + 1] + 0.5 * Math.Cos(2 * Math.PI * i / nbFFTPoints), 0.000001);
                Assert.AreEqual(0.5, ampli[i * 2 + 2] / ampli2[i * 2 + 2] + 0.5 * Math.Cos(2 * Math.PI * i / nbFFTPoints), 0.000001);
            }
        }
        #endregion

        #region FFT Visual Result
        [TestMethod()]
        public void TestGetColorLimit()
        {
            int firstLimit = -20;
            double perLimit = -2;

            // Limits fall linearly: i = 0 gives −20 and i = 15 gives −20 + 15·(−2) = −50.
            for (int i = 0; i < 16; i++)
            {
                double colorLimit = IsarCalculs.GetColorLimit(i, firstLimit, perLimit);
                Assert.AreEqual(firstLimit + (i * perLimit), colorLimit);
            }
        }

        [TestMethod()]
        public void TestGetAmplitude()
        {
            double[] ampli = IsarCalculs.GetAmplitudeArray(firstAzimut, lastAzimut, centerLevel, voltageScale, acqData);

            for (int i = 0; i < 256; i++)
            {
                double amplitude = IsarCalculs.GetAmplitude(i, ampli);
                // GetAmplitude must return 10·log10(Q² + I²) for pair i. Raising 10 to
                // amplitude/10 undoes the log. The loop reads pairs up to index 512.
                Assert.AreEqual((ampli[i * 2 + 1] * ampli[i * 2 + 1]) + (ampli[i * 2 + 2] * ampli[i * 2 + 2]), Math.Pow(10, amplitude / 10), 0.000001);
            }
        }

        [TestMethod()]
        public void TestGetInterpolateAmplitude()
        {
            double amp, amp2;
            double result;

            amp = -35.2;
            amp2 = -37.8;
            result = IsarCalculs.GetInterpolateAmplitude(amp, amp2);
            // Expects the arithmetic mean of the two values: (−35.2 + −37.8) / 2 = −36.5, compared
            // exactly.
            Assert.AreEqual(amp + amp2, result * 2);

            amp = 12.63;
            amp2 = 8.11;
            result = IsarCalculs.GetInterpolateAmplitude(amp, amp2);
            Assert.AreEqual(amp + amp2, result * 2);
        }
        #endregion
    }
}
