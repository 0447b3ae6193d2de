/*
 * Checks that LVSMRtmFile works as a plain holder for a name and a type. The two constructor
 * arguments are read back through FileName and FileType. FileType is then reassigned twice, and
 * finally both properties are changed together, with both checked after every change. Each step is
 * written to the console before its asserts, so the log shows the values a failing assert
 * compared.
 */
using System;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using RaltaLia.SignalMaster;
using RaltaLia.SignalMaster.Exceptions;

namespace RaltaLia.LVMSMLib.Tests
{
    /// <summary>
    ///This is a test class for RaltaLia.SignalMaster.LVSMRtmFileTest and is intended
    ///to contain all RaltaLia.SignalMaster.LVSMRtmFileTest Unit Tests
    ///</summary>
    [TestClass()]
    public class LVSMRtmFileTest
    {
        /// <summary>
        /// The constructor call in the test assigns this, and the later steps change it only
        /// through its setters, so every check reads the same object.
        /// </summary>
        private LVSMRtmFile mRtmFile;

        [TestMethod()]
        public void TestSetGetFileName()
        {
            Console.Write("------- Test ------- \n[ \n");

            //Setter's Test

            string lTempName = @"c:\UnChemin\UnNomDeFichier.UneExtention";
            // Bitstream is set in the constructor, while the later steps switch to DLL, Binary and
            // back to Bitstream, so each assignment is a real change from the previous value.
            LVSMRtmFile.LVSMFileType lType = LVSMRtmFile.LVSMFileType.Bitstream;

            mRtmFile = new LVSMRtmFile(lTempName, lType);

            Console.Write("\t Construction de l'objet LVSMRtmFile avec arguments : \n");
            Console.Write("\t\t Argument 1 : " + lTempName + "\n");
            Console.Write("\t\t Argument 2 : " + Convert.ToString(lType) + "\n\n");

            Console.Write("\t Affichage des valeurs : \n");
            Console.Write("\t\t Nom de fichier : " + mRtmFile.FileName + "\n");
            Console.Write("\t\t Type de fichier : " + Convert.ToString(mRtmFile.FileType) + "\n\n");


            // String == in C# compares contents, so this passes on an equal value even if the
            // property hands back a different string instance.
            Assert.IsTrue(mRtmFile.FileName == lTempName);
            Assert.IsTrue(mRtmFile.FileType == lType);

            //Setter/Getter Test
            lType = LVSMRtmFile.LVSMFileType.DLL;
            mRtmFile.FileType = lType;

            Console.Write("\t Changement du type pour DLL \n\n");

            Console.Write("\t Affichage des valeurs : \n");
            Console.Write("\t\t Nom de fichier : " + mRtmFile.FileName + "\n");
            Console.Write("\t\t Type de fichier : " + Convert.ToString(mRtmFile.FileType) + "\n\n");


            // The name is checked again after the type change to show that the FileType setter
            // leaves FileName as it was.
            Assert.IsTrue(mRtmFile.FileName == lTempName);
            Assert.IsTrue(mRtmFile.FileType == lType);


            lType = LVSMRtmFile.LVSMFileType.Binary;
            mRtmFile.FileType = lType;

            Console.Write("\t Changement du type pour OUT \n\n");

            Console.Write("\t Affichage des valeurs : \n");
            Console.Write("\t\t Nom de fichier : " + mRtmFile.FileName + "\n");
            Console.Write("\t\t Type de fichier : " + Convert.ToString(mRtmFile.FileType) + "\n\n");


            Assert.IsTrue(mRtmFile.FileName == lTempName);
            Assert.IsTrue(mRtmFile.FileType == lType);

            // Both the type and the name change before the next pair of asserts, so the last
            // checks cover the two setters used one after the other on one object.
            lType = LVSMRtmFile.LVSMFileType.Bitstream;
            mRtmFile.FileType = lType;

            // This value has no path form, and the assert below expects FileName to return it
            // exactly as given.
            lTempName = "Une String !!!";
            mRtmFile.FileName = lTempName;

            Console.Write("\t Changement du type pour BIT et changement du nom de fichier pour : Une String !!! \n\n");

            Console.Write("\t Affichage des valeurs : \n");
            Console.Write("\t\t Nom de fichier : " + mRtmFile.FileName + "\n");
            Console.Write("\t\t Type de fichier : " + Convert.ToString(mRtmFile.FileType) + "\n\n");


            Assert.IsTrue(mRtmFile.FileName == lTempName);
            Assert.IsTrue(mRtmFile.FileType == lType);


            Console.Write("\n] \n-------  End   -------  \n \n");
        }
    }
}
