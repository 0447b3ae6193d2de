using RaltaLia.LVSignalMaster;
using RaltaLia.SignalMaster.Enumerations;
using RaltaLia.SignalMaster.Management;
using RaltaLia.SignalMaster.Exceptions;
using RaltaLia.SignalMaster.LVSMConnection;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RaltaLia.LVMSMLib.Tests
{
    /// <summary>
    ///This is a test class for LVFlashROMTest and is intended
    ///to contain all LVFlashROMTest Unit Tests
    ///</summary>
    [TestClass()]
    public class LVFlashROMTest 
    {
        /// <summary>
        /// Has no initialize, cleanup or test methods, so MSTest runs nothing from this class.
        /// </summary>
        public LVSignalMasterTest mSM;
        public LVFlashROM mFlashROM;
    }
}
