/*
 * Sets English UI culture, then runs the updater check; with no assertions, the test fails only if
 * the call throws.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SoftwareUpdaterClient;
using System.Globalization;
using System.Threading;

namespace RaltaLia.SoftwareUpdaterClient.Tests
{
    /// <summary>
    /// Unit tests for the software updater client
    /// </summary>
    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestMethod1()
        {
            // Set before the check so it runs under English UI culture on this thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            LVSoftwareUpdater.CheckForUpdate(true, "lvsimems2", "2.1.*");
        }
    }
}
