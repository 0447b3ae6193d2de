/*
 * MSTest tests that run LVRessource queries and user changes against a live RTM and print the
 * results to the console. Before each test, Init builds a fresh LVSignalMasterTest fixture and
 * opens an lvsmEAccess connection through it, which yields the resource under test. After each
 * test, Final tears the fixture down. Each test prints an opening banner and runs its calls only
 * when the fixture reports an RTM. Any LVSMException is printed and then fails the test.
 * Successful results are printed but never compared with expected values.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.SignalMaster.Management;
using RaltaLia.SignalMaster.Exceptions;

namespace RaltaLia.LVMSMLib.Tests
{
    [TestClass()]
    public class LVRessourceTest
    {
         /// <summary>
         /// Fixture that owns the connection; its mGotRtm flag decides whether each test talks to
         /// hardware or only prints the no-RTM message.
         /// </summary>
         public LVSignalMasterTest mSMT;
         /// <summary>
         /// Resource handle returned by SetUp; the tests call it only inside the mGotRtm branch.
         /// </summary>
         public LVRessource mRessource;

        public LVRessourceTest()
        {
        }

        /// <summary>
        /// MSTest runs this before every test method, so no test reuses another test's connection.
        /// </summary>
        [TestInitialize()]
        public void Init()
        {
            mSMT = new LVSignalMasterTest();
            // The manager type chosen here applies to every test in the class.
            mRessource = mSMT.SetUp(RaltaLia.SignalMaster.LVSMConnection.LVSMManagerType.lvsmEAccess);
        }
        /// <summary>
        /// MSTest runs this after every test method, including one that failed an assertion, so the
        /// fixture is torn down each time.
        /// </summary>
        [TestCleanup()]
        public void Final()
        {
            mSMT.TearDown();
        }
        #region Test
        [TestMethod()]
        public void TestGetLock()
        {
            Console.Write("------- Test ------- \n[ \n");
            // With no RTM the test prints a notice and passes without any assertion, so a green
            // result does not prove the hardware path ran.
            if (mSMT.mGotRtm)
            {
                // GetLock fills this through ref; the initial lvsmUnlocked is what gets printed if
                // the call leaves the argument unassigned.
                LVRessource.LockStatus lLockStatus = LVRessource.LockStatus.lvsmUnlocked;
                try
                {
                    mRessource.GetLock(ref lLockStatus);
                }
                catch (LVSMException ex)
                {
                    Console.Write("\t ### Exception : " + ex.Message + "\n \n");
                    // Assert.IsFalse(true) always fails and throws, so the status line and closing
                    // banner are skipped after an exception.
                    Assert.IsFalse(true);
                }
                Console.Write("\t RTM is " + Convert.ToString(lLockStatus) +"\n");
            }
            else
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            // The closing banner is reached in both branches unless a failed assertion has already
            // thrown.
            Console.Write("] \n-------  End   -------  \n \n");
        }
        [TestMethod()]
        public void TestGetMode()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                LVRessource.ConnectionMode lMode = LVRessource.ConnectionMode.lvsmExclusive;
                try
                {
                    // On success the mode obtained here is only printed, not checked.
                    mRessource.GetMode(ref lMode);
                }
                catch (LVSMException ex)
                {
                    Console.Write("\t ### Exception : " + ex.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Mode de Connection avec le RTM : " + Convert.ToString(lMode) + "\n");
            }
            else
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            Console.Write("] \n-------  End   -------  \n \n");
        }
        [TestMethod()]
        public void TestGetType()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                LVRessource.SignalMasterType lSMType = LVRessource.SignalMasterType.lvsmIOModule;
                try
                {
                    // This call passes a ref argument, so it is LVRessource's own GetType and not
                    // System.Object.GetType, which takes no arguments.
                    mRessource.GetType(ref lSMType);
                }
                catch (LVSMException ex)
                {
                    Console.Write("\t ### Exception : " + ex.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Type de RTM : " + Convert.ToString(lSMType) + "\n");
            }
            else
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            Console.Write("] \n-------  End   -------  \n \n");
        }
        [TestMethod()]
        public void TestGetVersion()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                LVRessource.VersionType lVersionType =  LVRessource.VersionType.lvsmMCUFirmware;
                // One LVSMVersion instance is passed by ref to every query, and each block prints
                // it straight after its own call.
                RaltaLia.SignalMaster.DataStructure.LVSMVersion lVersion = new RaltaLia.SignalMaster.DataStructure.LVSMVersion();
                // All nine queries share this single try, so the first LVSMException skips every
                // later query and fails the test.
                try
                {

                    // Queries run in a fixed order: DSP application, DSP firmware, FPGA
                    // application, FPGA firmware, hardware, host drivers, host API, MCU drivers,
                    // then MCU firmware.
                    lVersionType = LVRessource.VersionType.lvsmDSPApplication;
                    mRessource.GetVersion(lVersionType,ref lVersion);
                    // Prints major and minor joined by a dot, so major 2 and minor 5 print as
                    // "2.5". The descriptor and build appear on their own lines below.
                    Console.Write("\t Version du DSP Current : " + Convert.ToString(lVersion.GetMajor()) + "."+ Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : "+ lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild())+ "\n \n");


                    // Each block below repeats the same steps: set the version kind, query it into
                    // the shared object, then print the major.minor, descriptor and build lines.
                    lVersionType = LVRessource.VersionType.lvsmDSPFirmware;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du DSP Firmware : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");

                    lVersionType = LVRessource.VersionType.lvsmFPGAApplication;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du FPGA Current : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");

                    lVersionType = LVRessource.VersionType.lvsmFPGAFirmware;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du FPGA Firmware : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");

                    lVersionType = LVRessource.VersionType.lvsmHardware;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du Hardware : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");


                    lVersionType = LVRessource.VersionType.lvsmHostDrivers;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du Host Communication Driver : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");

                    lVersionType = LVRessource.VersionType.lvsmHostAPI;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du Host Signal Master API : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");

                    lVersionType = LVRessource.VersionType.lvsmMCUDrivers;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du MCU Communication Driver : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");


                    lVersionType = LVRessource.VersionType.lvsmMCUFirmware;
                    mRessource.GetVersion(lVersionType, ref lVersion);
                    Console.Write("\t Version du MCU Firmware : " + Convert.ToString(lVersion.GetMajor()) + "." + Convert.ToString(lVersion.GetMinor()) + "\n");
                    Console.Write("\t \t Description : " + lVersion.GetDescriptor() + "\n");
                    Console.Write("\t \t Build : " + Convert.ToString(lVersion.GetBuild()) + "\n \n");
                }
                catch (LVSMException ex)
                {
                    Console.Write("\t ### Exception : " + ex.Message + "\n \n");
                    Assert.IsFalse(true);
                }

            }
            else
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            Console.Write("] \n-------  End   -------  \n \n");
        }

        [TestMethod()]
        public void TestSetBaudRate ()
        {
        }

        [TestMethod()]
        public void TestSetUsers()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                // Both SetUser calls share one try, so if the first throws, the second user is
                // never set.
                try{
                    // Two users are set one after the other. If both succeed, the resource is left
                    // with "SMELAN" as the last user set.
                    String lUserID = "SMC6XX-1";
                    mRessource.SetUser(lUserID);
                    // This confirmation is literal text printed whenever SetUser returns. It is
                    // not read back from the device.
                    Console.Write("\t Nouvel Utilisateur : SMC6XX-1\n");
                    lUserID = "SMELAN";
                    mRessource.SetUser(lUserID);
                    Console.Write("\t Nouvel Utilisateur : SMELAN\n\n");
                }
                catch(LVSMException ex)
                {
                    Console.Write("\t ### Exception : " + ex.Message + "\n \n");
                    // Fails the test on the first LVSMException from either SetUser call.
                    Assert.IsFalse(true);
                }
            }
            else
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            Console.Write("] \n-------  End   -------  \n \n");
        }
        [TestMethod()]
        public void TestGetUsers()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                string lUsers = "";
                try
                {
                    // The returned string is printed exactly as received, with no parsing or
                    // check.
                    lUsers = mRessource.GetUsers();
                }
                catch (LVSMException ex)
                {
                    Console.Write("\t ### Exception : " + ex.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                // Runs only when GetUsers returned without an exception.
                Console.Write("\t Utilisateurs : " + lUsers + "\n");

            }
            else
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            // Same closing banner as the other tests. It is skipped when the assertion above has
            // thrown.
            Console.Write("] \n-------  End   -------  \n \n");
        }
        #endregion
    }
}
