using System;
using System.Net;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.BeldaVia.Tests
{
    /// <summary>
    /// A functionality connects to the RTM stand-in (own loopback address), validates it, sets its
    /// start flag and clears it on Stop; at 127.0.0.1 it stays offline.
    /// </summary>
    [TestClass]
    public class LVRtmFunctionalityTest
    {
        /// <summary>
        /// CreateInstance ignores its arguments and calls the parameterless constructor; every
        /// other lookup reports that no instance exists.
        /// </summary>
        private class Factory : IFactory
        {
            public object CreateInstance(Type type, object[] args) { return Activator.CreateInstance(type); }
            public object GetInstanceOf(Type type) { return null; }
            public object CreateMultiInstance(Type type, int count, object[] args) { return null; }
            public object GetMultiInstanceOf(Type type, int index) { return null; }
            public int GetNbInstance(Type type) { return 0; }
            public void RemoveInstance(Type type, int index) { }
        }

        private class Functionality : LVRtmFunctionality
        {
            public Functionality(string ip)
            {
                // The controller is created first, and msIp is assigned before ConnectToRtm so
                // that call targets the address the test passed in.
                CreateController(new Factory(), false);
                msIp = ip;
                ConnectToRtm();
            }

            /// <summary>
            /// Offset 3 selects the start flag that the test reads back at 0x8000000C.
            /// </summary>
            public override int GetFunctionalityStartFlagOffset() { return 3; }
        }

        [TestMethod]
        public void ConnectsValidatesAndFlagsTheRtm()
        {
            RtmBox.RtmBox box = new RtmBox.RtmBox();
            box.Start(IPAddress.Parse("127.0.0.3"), LV9431_10Controller.RTM_PORT);
            try
            {
                Functionality functionality = new Functionality("127.0.0.3");
                Assert.AreEqual(ConnectionState.SuccessfullyConnected, functionality.ConnectionState);
                Assert.AreEqual(ValidationResult.Valid, functionality.Controller.ValidateRTM("127.0.0.3", "OMAP-L138", 0, (FpgaModel)0x6516));
                Assert.AreEqual(ValidationResult.Invalid, functionality.Controller.ValidateRTM("127.0.0.3", "SMC6XX-1", 0x1A39, (FpgaModel)0x25300E));
                // Connecting sets the start flag to 1, and Stop clears it again.
                Assert.AreEqual(1u, box.Memory[0x8000000C]);
                functionality.Stop();
                Assert.AreEqual(0u, box.Memory[0x8000000C]);
                functionality.Controller.Disconnect();
            }
            finally
            {
                box.Stop();
            }
            // This runs after box.Stop in the finally block, so nothing answers at 127.0.0.1.
            Assert.AreEqual(ConnectionState.NoCardConnected, new Functionality("127.0.0.1").ConnectionState);
        }
    }
}
