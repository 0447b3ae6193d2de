using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.BeldaVia.Data.Tests
{
    /// <summary>
    /// Classe de test du décodeur du CG
    /// </summary>
    [TestClass]
    public class LVRtsScopeDataTest
    {
        /// <summary>
        /// The class holds no state, so this constructor has nothing to initialize.
        /// </summary>
        public LVRtsScopeDataTest()
        {            
        }

        /// <summary>
        /// Description : Teste le traitement de données
        /// </summary>
        [TestMethod]
        public void TestLVRtsScopeData()
        {
        }
    }
}
