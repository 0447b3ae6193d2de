/*
 * Reads and changes the Ethernet settings of a connected RTM through the LVEthernetConfig manager.
 * MSTest runs Init before and Final after each test, so every test gets a fresh LVSignalMasterTest
 * helper: its SetUp supplies the manager and its TearDown ends the session. Each test first checks
 * mGotRtm and, without a controller, only prints a notice. TestGetIP, TestGetMac and TestGetOption
 * only read; TestSetOption passes four options to SetThisOption to flip and flip back, and
 * TestSetIP writes a fixed local address, then restores the saved one in a finally block. Any
 * LVSMException is printed, then turned into a test failure.
 */
using System;
using RaltaLia.LVSignalMaster;
using RaltaLia.SignalMaster.Enumerations;
using RaltaLia.SignalMaster.Management;
using RaltaLia.SignalMaster.Exceptions;
using RaltaLia.SignalMaster.LVSMConnection;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RaltaLia.LVMSMLib.Tests
{
    /// <summary>
    ///This is a test class for LVEthernetConfigTest and is intended
    ///to contain all LVEthernetConfigTest Unit Tests
    ///</summary>
    [TestClass()]
    public class LVEthernetConfigTest 
    {

        /// <summary>
        /// Helper for connection handling; Init replaces it before each test, so no state carries
        /// over from one test to the next.
        /// </summary>
        public LVSignalMasterTest mSMT;
        /// <summary>
        /// Manager under test, obtained from mSMT.SetUp; every test reaches the controller only
        /// through this object.
        /// </summary>
        public LVEthernetConfig mEthernetConfig;

        /// <summary>
        ///Initialize the instance
        ///</summary>
        [TestInitialize]
        public void Init()
        {
            mSMT = new LVSignalMasterTest();
            // Casting SetUp's result assumes it returns an LVEthernetConfig for
            // LVSM_ETHERNET_CONFIG; any other type would fail with InvalidCastException in Init,
            // before any test body runs.
            mEthernetConfig = (LVEthernetConfig)mSMT.SetUp(LVSMManagerType.LVSM_ETHERNET_CONFIG);
        }

        /// <summary>
        ///Clean up after the execution of your test
        ///</summary>
        [TestCleanup]
        public void Final()
        {
            // MSTest runs this after every test, including ones whose assertion threw, so the
            // helper's TearDown is reached in each case.
            mSMT.TearDown();
        }



        /// <summary>
        ///To test the GetIP Function
        ///</summary>
        [TestMethod()]
        public void TestGetIP()
        {
            Console.Write("------- Test ------- \n[ \n");
            // mGotRtm gates all controller access: when it is false the branch below is skipped,
            // nothing is asserted and the test counts as passed.
            if (mSMT.mGotRtm)
            {
                // One four-byte buffer is reused for all six address types, one byte per dotted
                // part. The values are read from it after each call, so the test relies on GetIP
                // filling the array it is given.
                Byte[] lIp = new Byte[4];
                try 
                {
                    // Each GetIP call has its own try block, so the console shows which lookups
                    // completed before an exception, and the exception message names the failing
                    // step.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_DNS1, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    // Assert.IsFalse(true) always throws AssertFailedException and ends the test
                    // here, so the print below never runs after a failed call.
                    Assert.IsFalse(true);
                }
                // Convert.ToString on a Byte gives decimal text, so bytes 192, 168, 0, 1 print as
                // 192.168.0.1.
                Console.Write("\t Adresse IP DNS1 : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                    + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) +"\n");
                try
                {
                    // Overwrites the DNS1 bytes in the same buffer; from here on the DNS1 address
                    // exists only in the console output.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_DNS2, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP DNS2 : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                    + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                try
                {
                    // LOCAL is the controller's own address, the same type that TestSetIP later
                    // changes and restores.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_LOCAL, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP Local : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                try
                {
                    // The netmask comes back in the same four-byte form and prints the same way,
                    // for example 255.255.255.0.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_NETMASK, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP NetMask : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                try
                {
                    // The GATEWAY type is printed under the label Router.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_GATEWAY, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP Router : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                try
                {
                    // SYSLOG is the last lookup; its print ends with an extra newline to close the
                    // group.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_SYSLOG, lIp); 
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP SysLog : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n\n");
            }
            else
            {
                // Same no-controller notice that every test in the class prints instead of
                // failing.
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }






        /// <summary>
        ///To test the GetMac Function
        ///</summary>
        [TestMethod()]
        public void TestGetMac()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                // Six bytes are allocated for the MAC address, which is read from this array after
                // GetMac returns.
                Byte[] lMac = new Byte[6];
                try
                {
                    mEthernetConfig.GetMac(lMac);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                // Each byte is printed in decimal and joined with dots, not in hexadecimal colon
                // form: a byte 0x1A prints as 26.
                Console.Write("\t Adresse MAC : " + Convert.ToString(lMac[0]) + "." + Convert.ToString(lMac[1]) + "."
                                               + Convert.ToString(lMac[2]) + "." + Convert.ToString(lMac[3]) + "."
                                               + Convert.ToString(lMac[4]) + "." + Convert.ToString(lMac[5]) + "\n\n");
            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }






        /// <summary>
        ///To test the GetOption Function
        ///</summary>
        [TestMethod()]
        public void TestGetOption()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                LVEthernetConfig.OptionType lOptionType;
                // lValue starts at 0 because C# requires definite assignment before the lValue>0
                // test, and the compiler cannot see that the catch block always throws.
                Int32 lValue = 0;
                String lEnabled;

                // The four options are read one after another with the same pattern; changing
                // their order only changes the order of the printed lines.
                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_AUTODETECT;
                try
                {
                    lValue = mEthernetConfig.GetOption(lOptionType);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                // Any positive value counts as enabled, and zero or a negative value as disabled:
                // a returned 1 prints " est activé", while 0 prints " est désactivé".
                if (lValue>0)
                    lEnabled = " est activé";
                else
                    lEnabled = " est désactivé";
                Console.Write("\t L'option Auto Detect" + lEnabled + "\n\n");

                // lValue is reused. A failed GetOption throws out of the test through the Assert,
                // so the previous option's value is never what this check sees.
                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_DHCP;
                try
                {
                    lValue = mEthernetConfig.GetOption(lOptionType);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                if (lValue > 0)
                    lEnabled = " est activé";
                else
                    lEnabled = " est désactivé";
                Console.Write("\t L'option DHCP" + lEnabled + "\n\n");

                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_HOST_IP;
                try
                {
                    lValue = mEthernetConfig.GetOption(lOptionType);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                if (lValue > 0)
                    lEnabled = " est activé";
                else
                    lEnabled = " est désactivé";
                Console.Write("\t L'option Host IP" + lEnabled + "\n\n");

                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_HOST_SERIAL;
                try
                {
                    lValue = mEthernetConfig.GetOption(lOptionType);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                if (lValue > 0)
                    lEnabled = " est activé";
                else
                    lEnabled = " est désactivé";
                Console.Write("\t L'option Host Serial" + lEnabled + "\n\n");
                
            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }







        /// <summary>
        ///To test the SetOption Function
        ///</summary>
        [TestMethod()]
        public void TestSetOption()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                LVEthernetConfig.OptionType lOptionType;

                // Each option is announced, then handed to SetThisOption, which changes it and
                // puts it back before the next option starts; the options are handled one at a
                // time in this order.
                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_AUTODETECT;
                Console.Write("Option Auto Detect : \n");
                SetThisOption(lOptionType);

                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_DHCP;
                Console.Write("Option DHCP : \n");
                SetThisOption(lOptionType);

                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_HOST_IP;
                Console.Write("Option Host IP : \n");
                SetThisOption(lOptionType);

                // HOST_SERIAL comes last. Once SetThisOption returns, all four options hold 1 or
                // 0, depending on whether each was read as enabled at the start.
                lOptionType = LVEthernetConfig.OptionType.LVSM_ETHERNET_CFG_OPTION_TYPE_HOST_SERIAL;
                Console.Write("Option Host Serial : \n");
                SetThisOption(lOptionType);
                
            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }






        /// <summary>
        ///To test the SetIP Function
        ///</summary>
        [TestMethod()]
        public void TestSetIP()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                // lIp is both the input to SetIP and the output of GetIP, so the current address
                // has to be copied into lOldIp before it is overwritten.
                Byte[] lIp = new Byte[4];
                Byte[] lOldIp = new Byte[4];

                try
                {
                    // Reads the current LOCAL address first; this value is what the finally block
                    // later writes back.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_LOCAL, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                // An element-by-element copy into a separate array; if lOldIp referred to the same
                // array as lIp, the original would be lost when the test address is written into
                // lIp.
                lOldIp[0] = lIp[0];
                lOldIp[1] = lIp[1];
                lOldIp[2] = lIp[2];
                lOldIp[3] = lIp[3];
                lIp[0] = 172;
                lIp[1] = 16;
                lIp[2] = 181;
                lIp[3] = 111;
                // The outer try/finally makes the restore steps run whether the set-and-verify
                // steps below succeed or throw.
                try
                {
                try
                {
                    // Sets the controller's own address; the GetIP call after it reads the value
                    // back into lIp so the console shows what the controller reports.
                    mEthernetConfig.SetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_LOCAL, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Assignation de l'adresse : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                try
                {
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_LOCAL, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                }
                finally
                {
                // Writes the saved address back so the controller keeps its network address after
                // the test, even if an earlier step fails.
                lIp[0] = lOldIp[0];
                lIp[1] = lOldIp[1];
                lIp[2] = lOldIp[2];
                lIp[3] = lOldIp[3];
                // If restoring fails, the assertion throws from inside the finally block, and that
                // failure replaces any exception already raised by the steps above.
                try
                {
                    mEthernetConfig.SetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_LOCAL, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Assignation de l'adresse : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                try
                {
                    // Reads the address once more so the console shows the restored value after
                    // the one that was set.
                    mEthernetConfig.GetIP(LVEthernetConfig.IpType.LVSM_ETHERNET_CFG_IP_TYPE_LOCAL, lIp);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Adresse IP : " + Convert.ToString(lIp[0]) + "." + Convert.ToString(lIp[1]) + "."
                                                     + Convert.ToString(lIp[2]) + "." + Convert.ToString(lIp[3]) + "\n");
                }

            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }


        /// <summary>
        /// Reads the option's current value, sets it to the opposite state, reads it, sets it back
        /// and reads it again, printing each step. The first read chooses the branch: a positive
        /// value is written as 0 then 1, anything else as 1 then 0. So a start of 1 goes 1, 0, 1
        /// and a start of 0 goes 0, 1, 0. Restoring writes 1 or 0, not the raw value read, so a
        /// start of 2 ends as 1 and a negative start ends as 0. An LVSMException is printed and
        /// becomes a test failure at that step.
        /// </summary>
        private void SetThisOption(LVEthernetConfig.OptionType iType)
        {
                // Starts at 0 for definite assignment; the catch after the first read always
                // throws, so the branch below never runs on this initial value.
                int lValue = 0;
                String lEnabled;

                LVEthernetConfig.OptionType lOptionType = iType;
                try
                {
                    lValue = mEthernetConfig.GetOption(lOptionType);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                // Enabled branch: disable first, read back, then enable again.
                if (lValue > 0)
                {
                    lEnabled = " est activé";
                    Console.Write("\t\t L'option" + lEnabled + "\n\n");
                    try
                    {
                        // Writes 0 to turn the option off; the read that follows shows the state
                        // the controller then reports.
                        mEthernetConfig.SetOption(lOptionType, 0);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    Console.Write("\t\t L'option est changé pour : désactivé\n");
                    try
                    {
                        lValue = mEthernetConfig.GetOption(lOptionType);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    if (lValue > 0)
                        lEnabled = " est activé";
                    else
                        lEnabled = " est désactivé";
                    Console.Write("\t\t L'option" + lEnabled + "\n\n");
                    try
                    {
                        // Writes 1 to put an enabled option back on, completing the round trip.
                        mEthernetConfig.SetOption(lOptionType, 1);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    Console.Write("\t\t L'option est changé pour : activé\n");
                    try
                    {
                        lValue = mEthernetConfig.GetOption(lOptionType);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    if (lValue > 0)
                        lEnabled = " est activé";
                    else
                        lEnabled = " est désactivé";
                    Console.Write("\t\t L'option" + lEnabled + "\n\n");

                }
                else
                {
                    // Disabled branch, also taken for negative values: enable first, read back,
                    // then disable again.
                    lEnabled = " est désactivé";
                    Console.Write("\t\t L'option" + lEnabled + "\n\n");
                    try
                    {
                        mEthernetConfig.SetOption(lOptionType, 1);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    Console.Write("\t\t L'option est changé pour : activé\n");
                    try
                    {
                        lValue = mEthernetConfig.GetOption(lOptionType);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    if (lValue > 0)
                        lEnabled = " est activé";
                    else
                        lEnabled = " est désactivé";
                    Console.Write("\t\t L'option =" + lEnabled + "\n\n");
                    try
                    {
                        // Writes 0 to return the option to off, its state on entry when the first
                        // read was 0 or less.
                        mEthernetConfig.SetOption(lOptionType, 0);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    Console.Write("\t\t L'option est changé pour : désactivé\n");
                    try
                    {
                        // The final read is only printed; the values are not compared with what
                        // was written, so an LVSMException is the only way this helper fails the
                        // test.
                        lValue = mEthernetConfig.GetOption(lOptionType);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                    if (lValue > 0)
                        lEnabled = " est activé";
                    else
                        lEnabled = " est désactivé";
                    Console.Write("\t\t L'option" + lEnabled + "\n\n");

                }
            }

    }
}
