using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.BeldaVia.Data.Tests
{
    /// <summary>
    /// Classe de test du decodeur PPI
    /// </summary>
    [TestClass]
    public class LVPpiDataTest
    {
        public LVPpiDataTest()
        {            
        }
        
        /// <summary>
        /// Description : Permet de décoder et valider les données des PPI
        /// </summary>
        [TestMethod]
        public void TestPpiData()
        {
            // 4 header bytes plus 64 two-byte samples make up 132 bytes.
            int l_data_size = 132;
            byte[] l_test_data=new byte[l_data_size];
            LVPpiData l_ppi_data=new LVPpiData();
            
            // le tag identificatif pour les données PPI
            l_test_data[0] = 0;            
            // The header is checked as the 32-bit tag value 0x00000100 in little-endian order.
            l_test_data[1] = 1;
            l_test_data[2] = 0;
            l_test_data[3] = 0;

            for (int i = 0; i < 64; i++)
            {
                // Samples are little-endian; i * 4 peaks at 252, so the high byte stays zero.
                l_test_data[4 + 2 * i] = (byte)(i * 4);
                l_test_data[4 + 2 * i + 1] = 0;
            }

            l_ppi_data.Assign(l_test_data,0,l_data_size);

            for (int i = 0; i < 64; i++)
            {
                Assert.IsTrue(l_ppi_data[i]==(i*4));
            }
        }
    }
}
