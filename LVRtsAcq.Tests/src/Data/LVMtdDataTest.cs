using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SyriLio.BeldaVia.Data;
using System.Drawing;

namespace RaltaLia.SyriLio.BeldaVia.Data.Tests
{
    /// <summary>
    /// Classe de test du decodeur MTD
    /// </summary>
    [TestClass]
    public class LVMtdDataTest
    {
        protected int NB_REPORTS = 8;

        public LVMtdDataTest()
        {
        }

        /// <summary>
        /// Description : Teste le traitement de données MTD (Moving Target Detector)
        /// </summary>
        [TestMethod]
        public unsafe void TestMtdData()
        {            
            // 4 octets pour l'index le tableau + NB_REPORTS * taille des rapports (12 octets si le rapport est de type 1)
            byte[] l_test_data = new byte[4 + NB_REPORTS * 12];
            // Odd indices are add/mod reports of 12 bytes; even indices are 8-byte reports, so 84
            // of the 104 bytes are filled.
            LVMtdData l_mtd_data = new LVMtdData();
            int l_it = 0;

            l_test_data[0] = (byte)NB_REPORTS;
            l_it = 4;

            for (int i = 0; i < NB_REPORTS; i++)
            {
                l_test_data[l_it] = 0;
                l_test_data[l_it + 1] = 0;
                l_test_data[l_it + 2] = 0;
                // The report id is a big-endian 32-bit word, so only its low byte at offset 3 is
                // set.
                l_test_data[l_it + 3] = (byte)i;

                // rapporte un contact
                l_test_data[l_it + 4] = (byte)(i % 2);

                l_test_data[l_it + 5] = 0;
                l_test_data[l_it + 6] = 0;
                l_test_data[l_it + 7] = 0;

                // si il s'agit de 'ajout ou modification alors il faut initialiser un rapport
                if (l_test_data[l_it + 4] == 1)
                {
                    // type du rapport
                    l_test_data[l_it + 5] = (byte)((i + 1) % 2);
                    // The step is 65536 / 8 = 8192; for i = 1, x = -24575 and y = 24575, so y is
                    // always the negation of x.
                    Int16 x = (Int16)( -32767 + i * ((UInt16.MaxValue + 1) / NB_REPORTS));
                    Int16 y = (Int16)(32767 - i * ((UInt16.MaxValue + 1) / NB_REPORTS));

                    l_test_data[l_it + 9] = ((byte*)&x)[0];
                    // Coordinates are stored high byte first: x at offsets 8-9 and y at offsets
                    // 10-11.
                    l_test_data[l_it + 8] = ((byte*)&x)[1];
                    l_test_data[l_it + 11] = ((byte*)&y)[0];
                    l_test_data[l_it + 10] = ((byte*)&y)[1];
                    l_it += 12;
                }
                else
                {
                    // Bytes 5-7 of a shorter report stay zero, and the next report starts right
                    // after them.
                    l_it += 8;
                }
            }

            // The whole array is passed, so the bytes after the last report stay zero in the
            // decoded frame.
            l_mtd_data.Assign(l_test_data, 0, l_test_data.Length);

            // assert la taille des données
            Assert.IsTrue(
                l_mtd_data.MTDReportCount == NB_REPORTS);

            for (int i = 0; i < NB_REPORTS; i++)
            {
                // assert l'id du rapport
                Assert.IsTrue(
                    l_mtd_data[i].Id == i);
              
                // assert l'action
                Assert.IsTrue(
                    l_mtd_data[i].Action == (LVReportAction)(i % 2));
                
                // Only add/mod reports carry a type and coordinates, so they are checked only for
                // those reports.
                if (l_mtd_data[i].Action == LVReportAction.Add)
                {
                    // assert le type du rapport
                    Assert.IsTrue((int)l_mtd_data[i].ReportType == (i + 1) % 2);

                    // assert les coordonnées
                    PointF l_point = l_mtd_data[i].Coordinates;
                    Assert.IsTrue(
                        l_point.X == -32767 + i * ((UInt16.MaxValue + 1) / NB_REPORTS));
                    // Y is checked as -x because y was encoded as 32767 - step * i.
                    Assert.IsTrue(
                        l_mtd_data[i].Coordinates.Y == -(-32767 + i * ((UInt16.MaxValue + 1) / NB_REPORTS)));
                }
            }
           
        }
    }
}
