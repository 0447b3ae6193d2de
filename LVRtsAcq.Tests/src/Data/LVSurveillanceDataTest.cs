/*
 * Assembles a surveillance frame byte by byte, decodes it with LVSurveillanceData.Assign and
 * checks the report count, the status table and each report's fields. The frame holds a report
 * count in its first byte, then eight 16-bit statuses, then NB_REPORTS records. Each record is 8
 * bytes, extended to 16 bytes when its action byte is 1. Odd-indexed reports carry orientation,
 * track, state and coordinates, while even ones stop after the first 8 bytes.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SyriLio.BeldaVia.Data;
using System.Drawing;

namespace RaltaLia.SyriLio.BeldaVia.Data.Tests
{
    /// <summary>
    /// Classe de test du déodeur de la surveillance
    /// </summary>
    [TestClass]
    public class LVSurveillanceDataTest
    {
        /// <summary>
        /// This sets both the record count written into the frame and the number of statuses and
        /// records checked after decoding.
        /// </summary>
        protected int NB_REPORTS = 8;

        public LVSurveillanceDataTest()
        {            
        }

        /// <summary>
        /// Description : Test le décodage des données de surveillance
        /// </summary>
        [TestMethod]
        public unsafe void TestLVSurveillanceData()
        {
            // 5 mots de 32 bits pour l'entête et les statuts + NB_REPORTS * 4 mots pour les rapports
            byte[] l_test_data = new byte[4 * (5 + NB_REPORTS * 4)];
            LVSurveillanceData l_surveillance_data = new LVSurveillanceData();

            // nombre de rapports
            l_test_data[0] = (byte)NB_REPORTS;

            // valeur
            l_test_data[4] = 0;
            // Bytes 4 to 19 hold eight statuses of two bytes each, high byte first, so pair k
            // decodes to k: bytes 6 and 7 give 1, and bytes 18 and 19 give 7.
            l_test_data[5] = 0;
            l_test_data[6] = 0;
            l_test_data[7] = 1;
            l_test_data[8] = 0;
            l_test_data[9] = 2;
            l_test_data[10] = 0;
            l_test_data[11] = 3;
            l_test_data[12] = 0;
            l_test_data[13] = 4;
            l_test_data[14] = 0;
            l_test_data[15] = 5;
            l_test_data[16] = 0;
            l_test_data[17] = 6;
            l_test_data[18] = 0;
            l_test_data[19] = 7;


            // Records start after the 4-byte count and the 16 bytes of statuses.
            int l_it = 20;

            for (int i = 0; i < NB_REPORTS; i++)
            {
                // The record id is a 32-bit big-endian word, and only its low byte is set.
                l_test_data[l_it + 0] = 0;
                l_test_data[l_it + 1] = 0;
                l_test_data[l_it + 2] = 0;
                l_test_data[l_it + 3] = (byte)i;

                // contact
                l_test_data[l_it + 4] = (byte)((i % 2));

                // si il s'agit de 'ajout ou modification alors il faut initialiser un contact
                if (l_test_data[l_it+4] == 1)
                {                   
                    // Bytes 0x01 and 0x11 form the orientation 0x0111 = 273. The next byte is the
                    // track (i) and the last one is the state (0).
                    l_test_data[l_it + 0 + 8] = 0x1;
                    l_test_data[l_it + 1 + 8] = 0x11;                   
                    l_test_data[l_it + 2 + 8] = (byte)i;
                    l_test_data[l_it + 3 + 8] = 0x0;
                    // The step is 65536 / 8 = 8192, so y is always -x: for i = 1, x = -24575 and y
                    // = 24575.
                    Int16 x = (Int16)(-32767 + i * ((UInt16.MaxValue + 1) / NB_REPORTS));
                    Int16 y = (Int16)(32767 - i * ((UInt16.MaxValue + 1) / NB_REPORTS));

                    l_test_data[l_it + 4 + 8] = ((byte*)&x)[1];
                    l_test_data[l_it + 5 + 8] = ((byte*)&x)[0];
                    l_test_data[l_it + 6 + 8] = ((byte*)&y)[1];
                    l_test_data[l_it + 7 + 8] = ((byte*)&y)[0];
                    l_it += 16;
                }
                else
                {
                    // Records whose action byte is 0 use only the id word and the action word.
                    l_it += 8;
                }
            }

            // The full array length is passed. With four 16-byte and four 8-byte records, only 116
            // of the 148 bytes are written and the rest stay zero.
            l_surveillance_data.Assign(l_test_data, 0, l_test_data.Length);

            // assert la taille des données
            Assert.IsTrue(
                l_surveillance_data.SurveillanceCount == NB_REPORTS);

            // assert les statuts
            Assert.AreEqual(8, l_surveillance_data.Status.Length);
            for (int i = 0; i < NB_REPORTS; i++)
            {
                Assert.IsTrue(l_surveillance_data.Status[i] == i);
            }
            
            for (int i = 0; i < NB_REPORTS; i++)
            {
                // assert l'id du rapport
                Assert.IsTrue(l_surveillance_data[i].Id == i);

                // assert l'action
                Assert.IsTrue(
                    (int)l_surveillance_data[i].Action == (i % 2));

                if (l_surveillance_data[i].Action == LVReportAction.Add)
                {
                    // assert l'orientation
                    Assert.IsTrue(l_surveillance_data[i].Orientation == 273);

                    // assert la piste
                    Assert.IsTrue(l_surveillance_data[i].Track == i);

                    // assert l'état
                    Assert.IsTrue(l_surveillance_data[i].State == 0);

                    // assert les coordonnées
                    PointF l_coord = l_surveillance_data[i].Coordinates;
                    Assert.IsTrue(l_coord.X == -32767 + i * ((UInt16.MaxValue + 1) / NB_REPORTS));
                    // Y is checked as the negation of the X formula, since y was built as 32767 -
                    // i * 8192.
                    Assert.IsTrue(l_surveillance_data[i].Coordinates.Y == -(-32767 + i * ((UInt16.MaxValue + 1) / NB_REPORTS)));
                }
            }
        }
    }   
}
