/*
 * Sends a DLL file to a connected RTM and loads it through the LVMCUDLL manager; a second test
 * then unloads it and deletes the file. Init and Final create and tear down a LVSignalMasterTest
 * helper around each test, and both tests call LockElan on it before any file transfer. Neither
 * test catches exceptions, so a failure in PutFile, Load, Unload or RemoveFile propagates and
 * fails the test.
 */
using System;
using RaltaLia.SignalMaster.Management;
using RaltaLia.SignalMaster.Exceptions;
using RaltaLia.SignalMaster.LVSMConnection;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RaltaLia.LVMSMLib.Tests
{
    /// <summary>
    ///This is a test class for LVMCUDLLTest and is intended
    ///to contain all LVMCUDLLTest Unit Tests
    ///</summary>
    [TestClass()]
    public class LVMCUDLLTest 
    {
        public LVSignalMasterTest mSMT;
        public LVMCUDLL mMCUDLL;


        /// <summary>
        ///Initialize the instance
        ///</summary>
        [TestInitialize]
        public void Init()
        {
            mSMT = new LVSignalMasterTest();
            // The cast assumes SetUp returns an LVMCUDLL for LVSM_MCU_DLL; any other type would
            // throw InvalidCastException in Init.
            mMCUDLL = (LVMCUDLL)mSMT.SetUp(LVSMManagerType.LVSM_MCU_DLL);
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
        ///Test for the file downloading
        ///</summary>
        [TestMethod()]
        public void Testload()
        {
            
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                // LockElan runs before PutFile in both tests, and the file steps follow it in the
                // same order each time.
                mSMT.LockElan();
                UInt32 lID;
                String lPath = "c:\\work\\LV.NET\\Cs\\LVMSMLib\\Tests\\Files\\LVElan.dll";
                String lName = "smelan.dll";
                // Copies the local file to the controller under the name smelan.dll; Load below
                // refers to the file by that name, not by the local path.
                mMCUDLL.PutFile(lPath, lName);
                Console.Write("\t FSPut du fichier : \n");
                Console.Write("\t\t " + lPath + "\n");
                Console.Write("\t\t Avec le nom : " + lName + "\n\n");
                // Load returns a UInt32 ID, which this test only prints.
                lID=mMCUDLL.Load(lName);
                Console.Write("\t Load de " + lName + "\n");
                Console.Write("\t Le ID retourné est : " + Convert.ToString(lID )+ "\n\n");
            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM n'a pu être effectuée");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }

        /// <summary>
        ///Test for the file downloading and unloading
        ///</summary>
        [TestMethod()]
        public void TestUnload()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                mSMT.LockElan();
                UInt32 lID;
                String lPath = "C:\\tempo\\Compile\\LVRtsFile\\LVElan.dll";
                String lName = "smelan.dll";
                mMCUDLL.PutFile(lPath, lName);
                Console.Write("\t FSPut du fichier : \n");
                Console.Write("\t\t " + lPath + "\n");
                Console.Write("\t\t Avec le nom : " + lName + "\n\n");
                lID = mMCUDLL.Load(lName);
                Console.Write("\t Load de " + lName + "\n");
                Console.Write("\t Le ID retourné est : " + Convert.ToString(lID) + "\n\n");
                // Cleanup reverses the setup: the ID returned by Load is unloaded first, then the
                // file is removed under the same name it was stored with.
                mMCUDLL.Unload(lID);
                Console.Write("\t Unload du ID : " + Convert.ToString(lID) + "\n\n");
                mMCUDLL.RemoveFile(lName);
                Console.Write("\t delete du nom : " + lName + "\n\n");
                
            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM n'a pu être effectuée");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }
    }
}
