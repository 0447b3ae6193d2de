/*
 * Loads an FPGA bitstream and a DSP program onto a connected RTM, then checks through DSP memory
 * that the program responds. Init builds the helper, casts SetUp's result for LVSM_DSP to LVDSP,
 * and takes the FPGA manager from the helper's mFPGA field; Final tears the helper down. The
 * single test loads the FPGA first and the DSP second, then polls one DSP word until it reads 0.
 * Next it writes 1 to that word, reads it back and waits five seconds before cleanup.
 */
using System;
using RaltaLia.SignalMaster.Management;
using RaltaLia.SignalMaster.Exceptions;
using RaltaLia.SignalMaster.LVSMConnection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Threading;

namespace RaltaLia.LVMSMLib.Tests
{
    /// <summary>
    ///This is a test class for LVFilesUploadTest and is intended
    ///to contain all LVFilesUploadTest Unit Tests
    ///</summary>
    [TestClass()]
    public class LVFilesUploadTest
    {
        public LVSignalMasterTest mSMT;
        public LVDSP mDSP;
        public LVFPGA mFPGA;

        /// <summary>
        ///Initialize the instance
        ///</summary>
        [TestInitialize]
        public void Init()
        {
            mSMT = new LVSignalMasterTest();
            mDSP = (LVDSP)mSMT.SetUp(LVSMManagerType.LVSM_DSP);
            // mFPGA is read from the helper after SetUp has run, rather than cast from SetUp's
            // return value like mDSP.
            mFPGA = mSMT.mFPGA;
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
        ///Test all necessary files before V1.4.0 :
        ///     LVAnalogCo.bit in the FPGA
        ///     LVAnalogco.out in the DSP
        ///and read/write the DSP to evaluate if the files are running
        ///</summary>
        [TestMethod()]
        public void TestLoadLVAnalogCO()
        {
            Console.Write("------- Test ------- \n[ \n");
            if (mSMT.mGotRtm)
            {
                //The Files
                String lFPAFile ="c:\\work\\LV.NET\\Cs\\LVMSMLib\\Tests\\Files\\LVAnalogCo.bit";

                // Upload of the files
                try
                {
                    // The FPGA file is loaded before the DSP program; a failure here ends the test
                    // before the DSP load.
                    mFPGA.Load(lFPAFile);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t L'application suivant a été chargée Dans le FPGA : \n");
                Console.Write("\t\t " + lFPAFile + "\n\n");

                String lTIFile = "c:\\work\\LV.NET\\Cs\\LVMSMLib\\Tests\\Files\\LVAnalogco.out";
                try
                {
                    mDSP.Load(LVDSP.FileFormat.LVSM_DSP_FMT_OUT, lTIFile);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t L'application suivant a été chargée dans le DSP : \n");
                Console.Write("\t\t " + lTIFile + "\n\n");

                // Write at the address
                UInt32[] lValue = new UInt32[1];
                lValue[0] = 1;
                UInt32[] lRegion;

                //waiting to be ready
                try
                {
                    // Only element 0 of the returned array is used, as the value of the word at
                    // 0x80000000.
                    lRegion = mDSP.Read(1, 0x80000000);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    // lRegion is used after the try/catch, so the compiler needs it definitely
                    // assigned here; the Assert.IsFalse(true) right after always throws, so the
                    // 100 is never tested by the loop.
                    lRegion = new UInt32[1];
                    lRegion[0] = 100;
                    Assert.IsFalse(true);
                }
                // The loop re-reads with no pause between reads and continues until the word reads
                // 0 or a read throws.
                while (lRegion[0] != 0)
                {
                    try
                    {
                        lRegion = mDSP.Read(1, 0x80000000);
                    }
                    catch (LVSMException e)
                    {
                        Console.Write("\t ### Exception : " + e.Message + "\n \n");
                        Assert.IsFalse(true);
                    }
                }

                try
                {
                    // Writes 1 only after the word has read 0, then reads it back; the printed
                    // value shows what the DSP holds at that moment, and nothing asserts on it.
                    mDSP.Write(0x80000000, lValue);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    Assert.IsFalse(true);
                }
                Console.Write("\t Ecriture d'un 1 à l'adresse 0x80000000 \n");
                try
                {
                    lRegion = mDSP.Read(1, 0x80000000);
                }
                catch (LVSMException e)
                {
                    Console.Write("\t ### Exception : " + e.Message + "\n \n");
                    lRegion = new UInt32[1];
                    lRegion[0] = 100;
                    Assert.IsFalse(true);
                }
                Console.Write("\t Lecture de l'adresse 0x80000000 : " + Convert.ToString(lRegion[0]) + "\n\n");
                Console.Write("\t Attente de 5 secondes avant la deconnexion\n\n");
                // Keeps the connection open for five seconds before Final runs TearDown, as the
                // printed message announces.
                Thread.Sleep(5000);

            }
            else
            {
                Console.Write("\t Aucune connection avec un RTM a été éffectuée (Il est possible qu'il n'y est pas de RTM sur le reseau)\n");
            }
            Console.Write("] \n-------  End   -------  \n \n");
        }
    }
}
