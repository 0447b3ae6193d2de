/*
 * Exercises the DSP manager against a live controller. Init builds a LVSignalMasterTest helper and
 * casts what its SetUp returns for LVSM_DSP to LVDSP. TestLoad then loads a fixed .out file into
 * the DSP, but only when the helper reports that an RTM was reached. Final tears the helper down
 * after each test. Without an RTM the test only prints a notice and passes.
 */
using System;
using RaltaLia.LVSignalMaster;
using RaltaLia.SignalMaster.Enumerations;
using RaltaLia.SignalMaster.Exceptions;
using RaltaLia.SignalMaster.LVSMConnection;
using RaltaLia.SignalMaster.TCPInterface;
using RaltaLia.SignalMaster.UDPInterface;
using RaltaLia.SignalMaster.UIManagement;
using RaltaLia.SignalMaster.Management;
using Microsoft.VisualStudio.TestTools.UnitTesting;


namespace RaltaLia.LVMSMLib.Tests
{
    /// <summary>
    ///This is a test class for LVDSPTest and is intended
    ///to contain all LVDSPTest Unit Tests
    ///</summary>
    [TestClass()]
    public class LVDSPTest
    {
        public LVSignalMasterTest mSMT;
        public LVDSP mDSP;

        /// <summary>
        ///Initialize the instance
        ///</summary>
        [TestInitialize]
        public void Init()
        {
            mSMT = new LVSignalMasterTest();
            // The cast assumes SetUp returns an LVDSP for LVSM_DSP; any other type would throw
            // InvalidCastException in Init, before the test body runs.
            mDSP = (LVDSP)mSMT.SetUp(LVSMManagerType.LVSM_DSP);
        }

        /// <summary>
        ///Clean up after the execution of your test
        ///</summary>
        [TestCleanup]
        public void Final()
        {
            mSMT.TearDown();
        }

        /// <summary>
        ///Test the LVDSP Load Function
        ///</summary>
        [TestMethod()]
        public void TestLoad()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                String lRTMFile ="c:\\work\\LV.NET\\Cs\\LVMSMLib\\Tests\\Files\\rtm_9624_2.out";
                try
                {
                    mDSP.Load(LVDSP.FileFormat.LVSM_DSP_FMT_OUT, lRTMFile);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    // Assert.IsFalse(true) always throws AssertFailedException, so a library
                    // exception fails the test and the success lines below are skipped.
                    Assert.IsFalse(true);
                }
                Console.Write("\t L'application suivant a été chargée dans le DSP : \n");
                Console.Write("\t\t " + lRTMFile + "\n\n");
            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }
    }
}
