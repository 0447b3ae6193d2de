using Microsoft.VisualStudio.TestTools.UnitTesting;

using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.BeldaVia.Tests
{
	[TestClass]
	public class LVRtmAcqFactoryTest
	{
		private IFactory mRtmAcqFactory;
		/// <summary>
		/// Nothing sets this flag to true, so CreateInstance runs before every test in the class.
		/// </summary>
		private bool mIsInitialized = false;
		
		[TestInitialize()]
		public void Init()
		{
			if(false == this.mIsInitialized)
			{
				// we use the file here to be sure the file has been updated since stubbed.
				mRtmAcqFactory = LVAcqFactory.CreateInstance("C:\\Tempo\\COMPILE\\LVRts\\LVRtsAcq\\LVRtsAcq.dll");
			}
		}
	}
}
