/*
 * Runs live tests of the SignalMaster library against whatever devices answer a UDP broadcast, so
 * the results depend on the network the tests run on. Each test builds a transport template aimed
 * at the broadcast address with a 1000 connection timeout. It calls Detect or DetectV2 to fill a
 * 25-slot array and then uses only the first rtmNb entries: it opens the shared connection, may
 * create a Ressource manager to read or change the lock, and closes again. Library exceptions are
 * printed and turned into a failure. When Detect returns 0, the loops never run and the test
 * passes with only the counts printed. SetUp, TearDown and LockElan depend on each other through
 * the m-prefixed fields: SetUp must run first to fill them, and TearDown reads mGotRtm and mRtmNb
 * to decide what to undo.
 */
using System;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using RaltaLia.SignalMaster;
using RaltaLia.SignalMaster.Exceptions;
using RaltaLia.SignalMaster.DataStructure;
using RaltaLia.SignalMaster.Management;

namespace RaltaLia.LVMSMLib.Tests
{
    /// <summary>
    ///This is a test class for LVSignalMasterTest and is intended
    ///to contain all LVSignalMasterTest Unit Tests
    ///</summary>
    [TestClass()]
    public class LVSignalMasterTest
    {
        /// <summary>
        /// SetUp creates this library object and single connection, and reuses the connection for
        /// every detected device in turn.
        /// </summary>
        private LVSignalMaster mSM;
        private LVSMConnection mConnection;
        /// <summary>
        /// SetUp creates these managers from the connection to the first device it finds Unlocked.
        /// If no such device is found, they keep their earlier values, which are null on a fresh
        /// instance.
        /// </summary>
        public LVDSP mDSP;
        public LVEthernetConfig mEthernetConfig;
        public LVFPGA mFPGA;
        public LVFlashROM mFlashROM;
        public LVMCUDLL mMCUDLL;
        /// <summary>
        /// Holds the Ressource manager of the last device SetUp opened. That is the locked device
        /// when mGotRtm is true, and LockElan and TearDown call it directly.
        /// </summary>
        public LVRessource mRessource;
        /// <summary>
        /// Number of valid entries Detect put in mTransportArray; TearDown closes the connection
        /// only when this is above zero.
        /// </summary>
        int mRtmNb;
        /// <summary>
        /// Capacity passed to Detect, equal to the length SetUp gives mTransportArray.
        /// </summary>
        int mRtmMax;
        /// <summary>
        /// Set only when SetUp locked a device, so TearDown unlocks only a device that SetUp itself
        /// locked.
        /// </summary>
        public bool mGotRtm;
        /// <summary>
        /// Search template handed to Detect; the devices found come back as separate transports in
        /// mTransportArray.
        /// </summary>
        LVSMTransport mTemplate;
        LVSMTransport[] mTransportArray;

        /// <summary>
        /// The TestInitialize attribute makes MSTest run this before each test method in the class;
        /// it prints a banner and sets up nothing.
        /// </summary>
        [TestInitialize()]
        public void Init()
        {
            Console.Write("------- Set Up ------- \n[ \n");

            Console.Write("] \n-------  End   -------  \n \n");
        }
        //
        // Use TestCleanup to run code after each test has run
        [TestCleanup()]
        public void Final()
        {
            // Runs after each test method and releases nothing, so every test closes its own
            // connections inside its loop.
            Console.Write("------- Tear Down ------- \n[ \n");

            Console.Write("] \n-------  End   -------  \n \n");
        }

        /// <summary>
        /// Broadcasts a UDP discovery and prints the IPv4 address of each device found. The test
        /// fails only if Detect throws an LVSMException.
        /// </summary>
        [TestMethod()]
        public void TestDetect()
        {
            Console.Write("------- Test ------- \n[ \n");

            // Starting at 0 keeps the loop below from running if Detect throws before assigning.
            int rtmNb = 0;
            int rtmMax = 25;

            LVSignalMaster sm = LVSignalMaster.CreateInstance();
            Console.Write("\t Création de l'objet LVSignalMaster \n\n");

            LVSMTransport lTemplate;
            // The caller allocates this array, and Detect's return value says how many entries are
            // valid. The loop reads only indexes below rtmNb, so slots past that are never
            // touched.
            LVSMTransport[] lTransportArray = new LVSMTransport[rtmMax];

            lTemplate = new LVSMTransport();
            lTemplate.SetType(LVSMTransport.TransportType.UDP);
            lTemplate.SetConnectionTimeOut(1000);
            // All-ones is the IPv4 limited broadcast address, so the discovery request goes to
            // every host on the local segment instead of to one device.
            byte[] lAddressBroadcast = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            lTemplate.SetHisIPAdd(lAddressBroadcast);

            try
            {
                rtmNb = LVSignalMaster.Detect(lTemplate, lTransportArray, rtmMax);
            }
            catch (LVSMException lExec)
            {
                Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                // Assert.IsFalse(true) always fails; the exception text is written first because
                // the assert carries no message of its own.
                Assert.IsFalse(true);
            }

            Console.Write("\t Nombre de RTM maximal détecté(s) : " + Convert.ToString(rtmMax) + "\n");
            Console.Write("\t Nombre de RTM détecté(s) sur le réseau : " + Convert.ToString(rtmNb) + "\n\n");

            for (int i = 0; i < rtmNb; i++)
            {
                byte[] lIpAddress;
                lIpAddress = lTransportArray[i].GetHisIPAdd();

                // Formats the four address bytes as dotted decimal; for example, bytes 192, 168,
                // 1, 10 print as 192.168.1.10.
                Console.Write("\t \t " + Convert.ToString(lIpAddress[0]) + "." + Convert.ToString(lIpAddress[1]) + "." +
                              Convert.ToString(lIpAddress[2]) + "." + Convert.ToString(lIpAddress[3]) + "\n");
            }

            Console.Write("\n] \n-------  End   -------  \n \n");
        }
        #region "Test Méthodes V2"

        /// <summary>
        /// Runs the same discovery through DetectV2, which fills LVSMDetectInfo records instead of
        /// transports, and prints each record's description fields.
        /// </summary>
        [TestMethod()]
        public void TestDetectV2()
        {
            Console.Write("------- Test ------- \n[ \n");

            int rtmNb = 0;
            int rtmMax = 25;

            LVSignalMaster sm = LVSignalMaster.CreateInstance();
            Console.Write("\t Création de l'objet LVSignalMaster \n\n");

            LVSMTransport lTemplate;
            LVSMDetectInfo[] lTransportArray = new LVSMDetectInfo[rtmMax];

            lTemplate = new LVSMTransport();
            lTemplate.SetType(LVSMTransport.TransportType.UDP);
            lTemplate.SetConnectionTimeOut(1000);
            byte[] lAddressBroadcast = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            lTemplate.SetHisIPAdd(lAddressBroadcast);

            try
            {
                // DetectV2 takes the same template and capacity as Detect and likewise returns how
                // many records it filled.
                rtmNb = LVSignalMaster.DetectV2(lTemplate, lTransportArray, rtmMax);
            }
            catch (LVSMException lExec)
            {
                Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                Assert.IsFalse(true);
            }

            Console.Write("\t Nombre de RTM maximal détecté(s) : " + Convert.ToString(rtmMax) + "\n");
            Console.Write("\t Nombre de RTM détecté(s) sur le réseau : " + Convert.ToString(rtmNb) + "\n\n");

            for (int i = 0; i < rtmNb; i++)
            {
                byte[] lIpAddress;
                // GetIPAdd on a detect record gives the device address, where the Detect tests
                // call GetHisIPAdd on a transport.
                lIpAddress = lTransportArray[i].GetIPAdd();

                Console.Write("\t\t " + Convert.ToString(lIpAddress[0]) + "." + Convert.ToString(lIpAddress[1]) + "." +
                              Convert.ToString(lIpAddress[2]) + "." + Convert.ToString(lIpAddress[3]));
                Console.Write("\t [" + lTransportArray[i].GetRtmType().ToString() + "]\n\n");

                // These getters are only printed, never asserted. They sit outside any try, so an
                // exception from one of them, including a null result hitting ToString, fails the
                // test.
                Console.Write("\t \t GetAddressSize :" + lTransportArray[i].GetAddressSize().ToString() + "\n");
                Console.Write("\t \t GetDspBootMode :" + lTransportArray[i].GetDspBootMode().ToString() + "\n");
                Console.Write("\t \t GetDspClock :" + lTransportArray[i].GetDspClock().ToString() + "\n");
                Console.Write("\t \t GetDspClockMode :" + lTransportArray[i].GetDspClockMode().ToString() + "\n");
                Console.Write("\t \t GetDspEndianess :" + lTransportArray[i].GetDspEndianess().ToString() + "\n");
                Console.Write("\t \t GetDspId :" + lTransportArray[i].GetDspId().ToString() + "\n");
                Console.Write("\t \t GetDspJtagSource :" + lTransportArray[i].GetDspJtagSource().ToString() + "\n");
                Console.Write("\t \t GetDspMap :" + lTransportArray[i].GetDspMap().ToString() + "\n");
                Console.Write("\t \t GetDspType :" + lTransportArray[i].GetDspType().ToString() + "\n");
                Console.Write("\t \t GetFpgaBoot :" + lTransportArray[i].GetFpgaBoot().ToString() + "\n");
                Console.Write("\t \t GetFpgaModel :" + lTransportArray[i].GetFpgaModel().ToString() + "\n");
                Console.Write("\t \t GetLock :" + lTransportArray[i].GetLock().ToString() + "\n");
                Console.Write("\t \t GetLockOwner :" + lTransportArray[i].GetLockOwner().ToString() + "\n");
                Console.Write("\t \t Name :" + lTransportArray[i].GetName() + "\n");

                Console.Write("\n\n");
            }

            Console.Write("\n] \n-------  End   -------  \n \n");
        }
        #endregion
        /// <summary>
        /// For each detected device, opens the one shared connection, prints the type Open
        /// reported, and closes it again before moving on.
        /// </summary>
        [TestMethod()]
        public void TestOpenClose()
        {
            Console.Write("------- Test ------- \n[ \n");

            LVSignalMaster sm;
            LVSMConnection lConnection;
            int rtmNb = 0;
            int rtmMax = 25;

            sm = LVSignalMaster.CreateInstance();
            Console.Write("\t Création de l'objet LVSignalMaster \n");

            // The connection comes from the instance, while Detect is called statically on the
            // class.
            lConnection = sm.CreateConnection();
            Console.Write("\t Création de l'objet LVSMConnection \n\n");

            LVSMTransport lTemplate;
            LVSMTransport[] lTransportArray = new LVSMTransport[rtmMax];

            lTemplate = new LVSMTransport();
            lTemplate.SetType(LVSMTransport.TransportType.UDP);
            lTemplate.SetConnectionTimeOut(1000);
            byte[] lAddressBroadcast = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            lTemplate.SetHisIPAdd(lAddressBroadcast);

            try
            {
                rtmNb = LVSignalMaster.Detect(lTemplate, lTransportArray, rtmMax);
            }
            catch (LVSMException lExec)
            {
                Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                Assert.IsFalse(true);
            }

            Console.Write("\t Nombre de RTM maximal détecté(s) : " + Convert.ToString(rtmMax) + "\n");
            Console.Write("\t Nombre de RTM détecté(s) sur le réseau : " + Convert.ToString(rtmNb) + "\n");

            LVSMConnection.SignalMasterType lType = LVSMConnection.SignalMasterType.None;

            for (int i = 0; i < rtmNb; i++)
            {
                // lType is passed by ref and Open reports the device type through it. Resetting it
                // to None on every pass keeps the previous device's type from being printed if
                // Open leaves it unchanged.
                lType = LVSMConnection.SignalMasterType.None;

                try
                {
                    lConnection.Open(lTransportArray[i], ref lType);
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                byte[] lIpAddress;
                // The address is read from the detected transport, so the log names the device
                // this pass opened.
                lIpAddress = lTransportArray[i].GetHisIPAdd();

                Console.Write("\n \t\t Ouverture d'une connexion de type " + Convert.ToString(lType) + " avec : " +
                              Convert.ToString(lIpAddress[0]) + "." + Convert.ToString(lIpAddress[1]) + "." +
                              Convert.ToString(lIpAddress[2]) + "." + Convert.ToString(lIpAddress[3]) + "\n");

                try
                {
                    // Closing inside the loop lets the same lConnection object be opened again for
                    // the next device.
                    lConnection.Close();
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                Console.Write("\t\t Fermeture de la connexion\n \n");
            }

            Console.Write("\n] \n-------  End   -------  \n \n");
        }

        /// <summary>
        /// Works like TestOpenClose, but while connected it also creates a Ressource manager and
        /// prints the device's lock state without changing it.
        /// </summary>
        [TestMethod()]
        public void TestLocked()
        {
            Console.Write("------- Test ------- \n[ \n");

            LVSignalMaster sm;
            LVSMConnection lConnection;
            int rtmNb = 0;
            int rtmMax = 25;

            sm = LVSignalMaster.CreateInstance();
            Console.Write("\t Création de l'objet LVSignalMaster \n");

            lConnection = sm.CreateConnection();
            Console.Write("\t Création de l'objet LVSMConnection \n\n");

            LVSMTransport lTemplate;
            LVSMTransport[] lTransportArray = new LVSMTransport[rtmMax];

            lTemplate = new LVSMTransport();
            lTemplate.SetType(LVSMTransport.TransportType.UDP);
            lTemplate.SetConnectionTimeOut(1000);
            byte[] lAddressBroadcast = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            lTemplate.SetHisIPAdd(lAddressBroadcast);

            LVRessource.LockStatus lStatus;
            LVRessource lRessource;

            try
            {
                rtmNb = LVSignalMaster.Detect(lTemplate, lTransportArray, rtmMax);
            }
            catch (LVSMException lExec)
            {
                Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                Assert.IsFalse(true);
            }

            Console.Write("\t Nombre de RTM maximal détecté(s) : " + Convert.ToString(rtmMax) + "\n");
            Console.Write("\t Nombre de RTM détecté(s) sur le réseau : " + Convert.ToString(rtmNb) + "\n");

            LVSMConnection.SignalMasterType lType = LVSMConnection.SignalMasterType.None;

            for (int i = 0; i < rtmNb; i++)
            {
                lType = LVSMConnection.SignalMasterType.None;

                try
                {
                    lConnection.Open(lTransportArray[i], ref lType);
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                byte[] lIpAddress;
                lIpAddress = lTransportArray[i].GetHisIPAdd();

                Console.Write("\n \t\t Ouverture d'une connexion de type " + Convert.ToString(lType) + " avec : " +
                              Convert.ToString(lIpAddress[0]) + "." + Convert.ToString(lIpAddress[1]) + "." +
                              Convert.ToString(lIpAddress[2]) + "." + Convert.ToString(lIpAddress[3]) + "\n");

                // CreateInstance takes a manager kind and returns a general type, which is cast
                // here to the concrete manager.
                lRessource = (LVRessource)lConnection.CreateInstance(LVSMConnection.LVSMManagerType.Ressource);

                // A ref argument must be assigned before the call, and GetLock writes the device's
                // current lock state into it.
                lStatus = LVRessource.LockStatus.Unlocked;
                try
                {
                    lRessource.GetLock(ref lStatus);
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                Console.Write("\t\t RTM Statut : " + Convert.ToString(lStatus) + "\n");

                try
                {
                    lConnection.Close();
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                Console.Write("\t\t Fermeture de la connexion\n \n");
            }

            Console.Write("\n] \n-------  End   -------  \n \n");
        }


        /// <summary>
        /// Reads the lock state of each device. Only on devices found Unlocked does it lock,
        /// reread, unlock and reread, so a device already held elsewhere is left as it was.
        /// </summary>
        [TestMethod()]
        public void TestLockUnlock()
        {
            Console.Write("------- Test ------- \n[ \n");

            LVSignalMaster sm;
            LVSMConnection lConnection;
            int rtmNb = 0;
            int rtmMax = 25;

            sm = LVSignalMaster.CreateInstance();
            Console.Write("\t Création de l'objet LVSignalMaster \n");

            lConnection = sm.CreateConnection();
            Console.Write("\t Création de l'objet LVSMConnection \n\n");

            LVSMTransport lTemplate;
            LVSMTransport[] lTransportArray = new LVSMTransport[rtmMax];

            lTemplate = new LVSMTransport();
            lTemplate.SetType(LVSMTransport.TransportType.UDP);
            lTemplate.SetConnectionTimeOut(1000);
            byte[] lAddressBroadcast = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            lTemplate.SetHisIPAdd(lAddressBroadcast);

            LVRessource.LockStatus lStatus;
            LVRessource lRessource;

            try
            {
                rtmNb = LVSignalMaster.Detect(lTemplate, lTransportArray, rtmMax);
            }
            catch (LVSMException lExec)
            {
                Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                Assert.IsFalse(true);
            }

            Console.Write("\t Nombre de RTM maximal détecté(s) : " + Convert.ToString(rtmMax) + "\n");
            Console.Write("\t Nombre de RTM détecté(s) sur le réseau : " + Convert.ToString(rtmNb) + "\n");

            LVSMConnection.SignalMasterType lType = LVSMConnection.SignalMasterType.None;

            for (int i = 0; i < rtmNb; i++)
            {
                lType = LVSMConnection.SignalMasterType.None;

                try
                {
                    lConnection.Open(lTransportArray[i], ref lType);
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                byte[] lIpAddress;
                lIpAddress = lTransportArray[i].GetHisIPAdd();

                Console.Write("\n \t\t Ouverture d'une connexion de type " + Convert.ToString(lType) + " avec : " +
                              Convert.ToString(lIpAddress[0]) + "." + Convert.ToString(lIpAddress[1]) + "." +
                              Convert.ToString(lIpAddress[2]) + "." + Convert.ToString(lIpAddress[3]) + "\n");

                lRessource = (LVRessource)lConnection.CreateInstance(LVSMConnection.LVSMManagerType.Ressource);

                lStatus = LVRessource.LockStatus.Unlocked;
                try
                {
                    lRessource.GetLock(ref lStatus);
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                Console.Write("\t\t RTM Statut : " + Convert.ToString(lStatus) + "\n");

                // Limiting the lock and unlock steps to Unlocked devices keeps the test from
                // releasing a lock it did not take.
                if (lStatus == LVRessource.LockStatus.Unlocked)
                {
                    try
                    {
                        lRessource.Lock();
                    }
                    catch (LVSMException lExec)
                    {
                        Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                        Assert.IsFalse(true);
                    }

                    Console.Write("\t\t Lock du RTM \n");

                    // The status is reset before each reread so that the printed value comes from
                    // GetLock and not from the previous step. None of these states is asserted; a
                    // working device logs Unlocked, then its locked value, then Unlocked again.
                    lStatus = LVRessource.LockStatus.Unlocked;
                    try
                    {
                        lRessource.GetLock(ref lStatus);
                    }
                    catch (LVSMException lExec)
                    {
                        Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    Console.Write("\t\t RTM Statut : " + Convert.ToString(lStatus) + "\n");

                    try
                    {
                        lRessource.Unlock();
                    }
                    catch (LVSMException lExec)
                    {
                        Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                        Assert.IsFalse(true);
                    }

                    Console.Write("\t\t Unlock du RTM \n");

                    lStatus = LVRessource.LockStatus.Unlocked;
                    try
                    {
                        lRessource.GetLock(ref lStatus);
                    }
                    catch (LVSMException lExec)
                    {
                        Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    Console.Write("\t\t RTM Statut : " + Convert.ToString(lStatus) + "\n");
                }

                // Close runs whether or not the lock branch was taken, so every opened device is
                // closed before the next Open.
                try
                {
                    lConnection.Close();
                }
                catch (LVSMException lExec)
                {
                    Console.Write("\t ### Exception : " + lExec.Message + "\n \n");
                    Assert.IsFalse(true);
                }

                Console.Write("\t\t Fermeture de la connexion\n \n");
            }

            Console.Write("\n] \n-------  End   -------  \n \n");
        }

        /// <summary>
        /// Finds the first detected device that is not locked, locks it, creates its managers and
        /// returns the one matching iType. Nothing here catches exceptions, so a failure in Detect,
        /// Open, GetLock or Lock reaches the caller.
        /// </summary>
        public LVSMManager SetUp(LVSMConnection.LVSMManagerType iType)
        {
            Console.Write("------- Set Up ------- \n[ \n");
            mRtmNb = 0;
            mRtmMax = 25;

            // Cleared before the search, so a TearDown after a SetUp that locked nothing will not
            // call Unlock.
            mGotRtm = false;


            mSM = LVSignalMaster.CreateInstance();
            Console.Write("\t Création de l'objet LVSignalMaster \n");

            mConnection = mSM.CreateConnection();
            Console.Write("\t Création de l'objet LVSMConnection \n\n");

            // A fresh array on every call, so entries from an earlier SetUp never count toward
            // mRtmNb.
            mTransportArray = new LVSMTransport[mRtmMax];

            mTemplate = new LVSMTransport();
            mTemplate.SetType(LVSMTransport.TransportType.UDP);
            mTemplate.SetConnectionTimeOut(1000);
            byte[] lAddressBroadcast = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            mTemplate.SetHisIPAdd(lAddressBroadcast);
            // Only SetUp sets a baud rate on the template; the tests above detect without one.
            mTemplate.SetBaud(57600);

            mRtmNb = LVSignalMaster.Detect(mTemplate, mTransportArray, mRtmMax);

            Console.Write("\t Nombre de RTM détecté(s) sur le réseau : " + Convert.ToString(mRtmNb) + "\n\n");

            // Example with three devices, where device 0 is not Unlocked and device 1 is. The loop
            // opens device 0, reads its status and prints a blank line. It then opens device 1 on
            // the same connection, locks it, creates the five other managers and breaks. Device 2
            // is never opened.
            for (int i = 0; i < mRtmNb; i++)
            {
                LVRessource.LockStatus lStatus = LVRessource.LockStatus.Unlocked;
                LVSMConnection.SignalMasterType lType = LVSMConnection.SignalMasterType.None;

                mConnection.Open(mTransportArray[i], ref lType);

                byte[] lIpAddress = mTransportArray[i].GetHisIPAdd();
                Console.Write("\t Ouverture d'une connection avec le RTM : " + Convert.ToString(lIpAddress[0]) + "." + Convert.ToString(lIpAddress[1]) +
                              "." + Convert.ToString(lIpAddress[2]) + "." + Convert.ToString(lIpAddress[3]) + "\n");

                mRessource = (LVRessource)mConnection.CreateInstance(LVSMConnection.LVSMManagerType.Ressource);

                // The status was initialised to Unlocked above only to satisfy the ref rule;
                // GetLock overwrites it before the test below.
                mRessource.GetLock(ref lStatus);
                Console.Write("\t \t Le RTM est : " + Convert.ToString(lStatus) + "\n");
                if (lStatus == LVRessource.LockStatus.Unlocked)
                {
                    mGotRtm = true;
                    mRessource.Lock();
                    Console.Write("\t \t LOCK du RTM \n \n");

                    // All of these managers come from mConnection while it is open to the device
                    // just locked.
                    mDSP = (LVDSP)mConnection.CreateInstance(LVSMConnection.LVSMManagerType.DSP);
                    Console.Write("\t Creation de l'objet LVDSP \n");

                    mEthernetConfig = (LVEthernetConfig)mConnection.CreateInstance(LVSMConnection.LVSMManagerType.EthernetConfig);
                    Console.Write("\t Creation de l'objet LVEthernetConfig \n");

                    mFPGA = (LVFPGA)mConnection.CreateInstance(LVSMConnection.LVSMManagerType.FPGA);
                    Console.Write("\t Creation de l'objet LVFPGA \n");

                    mFlashROM = (LVFlashROM)mConnection.CreateInstance(LVSMConnection.LVSMManagerType.FlashROM);
                    Console.Write("\t Creation de l'objet LVFlashROM \n");

                    mMCUDLL = (LVMCUDLL)mConnection.CreateInstance(LVSMConnection.LVSMManagerType.MCUDLL);
                    Console.Write("\t Creation de l'objet LVMCUDLL \n");
                    // The break stops the search at the first free device, so one SetUp call locks
                    // at most one device.
                    break;
                }
                Console.Write("\n");
            }

            Console.Write("] \n-------  End   -------  \n \n");

            // The switch returns a field even when no device was locked. In that case it gives
            // mRessource of the last device opened, or whatever the other fields held before,
            // which is null on a fresh instance. Any kind not listed falls back to mRessource.
            switch (iType)
            {
                case LVSMConnection.LVSMManagerType.DSP:
                    return mDSP;

                case LVSMConnection.LVSMManagerType.EthernetConfig:
                    return mEthernetConfig;

                case LVSMConnection.LVSMManagerType.FlashROM:
                    return mFlashROM;

                case LVSMConnection.LVSMManagerType.FPGA:
                    return mFPGA;

                case LVSMConnection.LVSMManagerType.MCUDLL:
                    return mMCUDLL;

                case LVSMConnection.LVSMManagerType.Ressource:
                    return mRessource;

                default:
                    return mRessource;
            }

        }

        /// <summary>
        /// Undoes SetUp in reverse order: unlock first, then close. Close runs whenever any device
        /// was detected, because SetUp opened the connection in that case even if it locked
        /// nothing.
        /// </summary>
        public void TearDown()
        {
            Console.Write("------- Tear Down ------- \n[ \n");

            // Unlocking before Close keeps the reverse of SetUp's Open then Lock order, while the
            // connection the manager came from is still open.
            if (mGotRtm)
            {
                mRessource.Unlock();
                Console.Write("\t UNLOCK du RTM \n \n");
            }
            if (mRtmNb > 0)
            {
                mConnection.Close();
                Console.Write("\t Fermeture de la connection avec le RTM \n \n");
            }

            Console.Write("] \n-------  End   -------  \n \n");
        }

        /// <summary>
        /// Locks the device again under the user name SMELAN through mRessource, so SetUp must have
        /// run first; if mRessource is still null, the first call throws NullReferenceException.
        /// The user is set before Lock so that Lock runs with it already in place.
        /// </summary>
        public void LockElan()
        {
            mRessource.SetUser("SMELAN");
            Console.Write("\t Mode Utilisateur : SMELAN\n");
            mRessource.Lock();
            Console.Write("\t Lock du SMELAN \n\n");
        }
    }
}
