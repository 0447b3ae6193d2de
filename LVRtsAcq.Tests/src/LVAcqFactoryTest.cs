/*
 * Unit tests for LVAcqFactory.CreateInstance: a bad DLL path must raise FileNotFoundException, the
 * DLL in the test's base directory must yield a factory, and that factory is then released and a
 * collection forced.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.BeldaVia.Tests
{
	[TestClass]
	public sealed class LVAcqFactoryTest
	{
		private IFactory mRtmAcqFactory;
		
		[TestMethod()]
		[ExpectedException(typeof(FileNotFoundException))]
		public void TestCreateComponent1()
		{
			// The test passes only if this call throws FileNotFoundException; in that case the
			// Assert below never runs.
			mRtmAcqFactory = LVAcqFactory.CreateInstance("C:\\dumb\\dumb\\dumb\\dumb\\LVRtsAcq.dll");
			Assert.IsNull(mRtmAcqFactory);
		}

		[TestMethod()]
		public void TestCreateComponent2()
		{
			string tCurrentDirPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			mRtmAcqFactory = LVAcqFactory.CreateInstance(tCurrentDirPath + "\\LVRtsAcq.dll");
			Assert.IsNotNull(mRtmAcqFactory);

			Console.WriteLine("Call from: " + AppDomain.CurrentDomain.FriendlyName + " of " + mRtmAcqFactory);
		}

		[TestMethod()]
		public void TestDestroyComponent()
		{
			string tCurrentDirPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			mRtmAcqFactory = LVAcqFactory.CreateInstance(tCurrentDirPath + "\\LVRtsAcq.dll");
			Assert.IsNotNull(mRtmAcqFactory);

			mRtmAcqFactory = null;

			// Trying to force garbage collector call
			GC.Collect();
            // Blocks until finalizers queued by the collection above have run.
            GC.WaitForPendingFinalizers();

			Assert.IsNull(mRtmAcqFactory);
		}
	}
}
