using System.Threading;
using RaltaLia.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia;

namespace RaltaLia.Tests
{
    [TestClass]
    public class LVAppTest
    {
        [TestMethod]
        public void GetAppTest()
        {
            // Creating the instance is enough to register it; GetApp finds it by type alone.
            SomeLVApp testedApp = new SomeLVApp();

            object temp = LVApp.GetApp(typeof(SomeLVApp));

            Assert.IsTrue(temp is SomeLVApp);                       // The returned object must be from the same type
                                                                    // as the instance created previously

            Assert.IsTrue(object.ReferenceEquals(temp, testedApp)); // and must be the same object.

            // Disposing lets later tests in the run see no leftover SomeLVApp in the registry.
            testedApp.Dispose();

            testedApp = null;

            Thread.Sleep(2000); // Waits so the LVApp has time to close and to remove its reference.
        }

        /// <summary>
        /// Counts every live SomeLVApp, so instances left undisposed by another test can change the
        /// expected totals.
        /// </summary>
        [TestMethod]
        public void InstanceCountTest()
        {
            SomeLVApp app1 = new SomeLVApp();
            SomeLVApp app2 = new SomeLVApp();
            SomeLVApp app3 = new SomeLVApp();
            int nbApp;

            nbApp = LVApp.InstanceCount(typeof(SomeLVApp));
            Assert.IsTrue(nbApp == 3);

            // After disposing one of three instances the registry must report two, so Dispose has
            // to take the instance out of the count at once.
            app1.Dispose();
            nbApp = LVApp.InstanceCount(typeof(SomeLVApp));
            Assert.IsTrue(nbApp == 2);
        }
    }
}
