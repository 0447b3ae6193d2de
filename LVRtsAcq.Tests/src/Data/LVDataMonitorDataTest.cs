/*
 * Builds a raw monitor frame by hand, feeds it to LVDataMonitorData.Assign and checks that the
 * decoder reports the right monitor and value counts and rescales every sample. The frame is a
 * 4-byte header, then, for each monitor, a 4-byte header, NB_DATA 16-bit condition samples and
 * NB_DATA 32-bit dynamic samples. Expected values are recomputed with the same formulas used to
 * write the bytes, then scaled by 1.5 / Int16.MaxValue.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.BeldaVia.Data.Tests
{
    /// <summary>
    /// Classe de test du décodeur de données des moniteurs
    /// </summary>
    [TestClass]
    public class LVDataMonitorDataTest
    {
        // nombre de moniteur à génerer
        public const int NB_MONITORS = 2;
        // nombre de valeur par moniteur
        public const int NB_DATA = 32;

        [TestMethod]
        public unsafe void TestDataMonitorDataTest()
        {
            byte[] l_data_raw;
            int l_nb_it;
            LVDataMonitorData l_monitor;

            
            l_monitor = new LVDataMonitorData();
            // The array is larger than needed: only the first l_nb_it bytes are filled and passed
            // to Assign. With 2 monitors of 32 values that is 4 + 2 * (4 + 32 * 2 + 32 * 4) = 396
            // bytes.
            l_data_raw = new Byte[1168];
            l_nb_it = 0;

            // indique le nombre de moniteur dans le flux
            l_data_raw[l_nb_it++] = NB_MONITORS;
            // The second header byte is the number of values per monitor, and the last two header
            // bytes stay zero.
            l_data_raw[l_nb_it++] = NB_DATA;
            l_data_raw[l_nb_it++] = 0;
            l_data_raw[l_nb_it++] = 0;

            // formattage des données condition en 16 bits et dynamique en 32 bits
            for (int i = 0; i < NB_MONITORS; i++)
            {
                // Each monitor block starts with its index in the first byte, followed by three
                // zero bytes.
                l_data_raw[l_nb_it++] = (Byte)i;
                l_data_raw[l_nb_it++] = 0;
                l_data_raw[l_nb_it++] = 0;
                l_data_raw[l_nb_it++] = 0;

                // condition
                for (int j = 0; j < NB_DATA; j++)
                {
                    // The step is 65536 / 32 = 2048, so samples run from -32767 (j = 0) to 30721
                    // (j = 31) and stay within Int16.
                    Int16 fft_data = (Int16)(-32767 + j * ((UInt16.MaxValue + 1) / NB_DATA));
                    // Byte [1] is written first, which puts the high byte first on a little-endian
                    // host, unlike the dynamic values below.
                    l_data_raw[l_nb_it++] = ((byte*)&fft_data)[1];
                    l_data_raw[l_nb_it++] = ((byte*)&fft_data)[0];                    
                }
                
                // dynamique
                for (int j = 0; j < NB_DATA; j++)
                {
                    // Doubling pushes the values outside the 16-bit range, for example 65534 for j
                    // = 0 and -61442 for j = 31. They are written in the host's native byte order.
                    Int32 threashold_data = 2 * (32767 - j * ((UInt16.MaxValue + 1) / NB_DATA));
                    l_data_raw[l_nb_it++] = ((byte*)&threashold_data)[0];
                    l_data_raw[l_nb_it++] = ((byte*)&threashold_data)[1];
                    l_data_raw[l_nb_it++] = ((byte*)&threashold_data)[2];
                    l_data_raw[l_nb_it++] = ((byte*)&threashold_data)[3];
                }
            }
            
            l_monitor.Assign(l_data_raw,0,l_nb_it);

            // verifie si le nombre de moniteur est le bon
            Assert.IsTrue(l_monitor.NbMonitor == NB_MONITORS,"Erreur sur le nombre de moniteurs.");
            // verifie le nmbre de donnees
            Assert.IsTrue(l_monitor.NbValues == NB_DATA,"Erreur sur le nombre de données contenues dans les moniteurs.");

            for (int i = 0; i < l_monitor.NbMonitor; i++)
            {
                LVDataMonitorChannel l_monitor_data = l_monitor[i];

                for (int j = 0; j < l_monitor.NbValues; j++)
                {
                    float[] fft_value = l_monitor_data.FftValues;                    
                    float[] threshold_value = l_monitor_data.ThresholdValues;
                    bool[] alarm_value = l_monitor_data.AlarmValues;

                    // valide les valeurs
                    Assert.IsTrue(fft_value[j] == 
                        (1.5f * (float)((-32767 + j * ((UInt16.MaxValue + 1) / l_monitor.NbValues)) / (float)Int16.MaxValue)),
                        "Erreur lors de la validation des données Fft à l'itération "+j+".");

                    // For j = 0 the raw threshold 65534 gives 1.5 * 65534 / 32767 = 3.0.
                    Assert.IsTrue(threshold_value[j] ==
                        (1.5f * (float)((2 * (32767 - j * ((UInt16.MaxValue + 1) / l_monitor.NbValues))) / (float)Int16.MaxValue)),
                        "Erreur lors de la validation des données Threshold à l'itération " + j + ".");
                }
            }
        }
    }
}
