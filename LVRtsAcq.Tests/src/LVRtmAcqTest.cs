using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;

namespace RaltaLia.SyriLio.BeldaVia.Tests
{
	[TestClass]
	public class LVRtmAcqTest
	{		
		public LVRtmAcqTest()
		{			
		}

		[TestMethod()]
		public void TestPpiDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVPpiData tData = new LVPpiData();
			// The buffer is keyed by the runtime Type of tData, so the same pattern serves every
			// data class; the second argument is 32 in every test here.
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			// Only LVRtmException is caught here, so any other exception from Connect or
			// OpenAcqPort fails the test; after a caught error the read loop still runs.
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			for(int i = 0; i < 3; i++)
			{
				try
				{					
					// The cast sits inside the try, so an InvalidCastException from a buffer
					// returning another type is reported the same way as a read failure.
					tData = (LVPpiData)tDataBuffer.Read(2000);
					Console.WriteLine("Data received...");
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		[TestMethod()]
		public void TestFftDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVFftClutterMapData tData = new LVFftClutterMapData();
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			// One read only for the clutter map data, against three for most other types.
			for(int i = 0; i < 1; i++)
			{
				try
				{					
					tData = (LVFftClutterMapData)tDataBuffer.Read(2000);
					Console.WriteLine("Data received...");
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		[TestMethod()]
		public void TestMtdDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVMtdData tData = new LVMtdData();
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			for(int i = 0; i < 3; i++)
			{
				try
				{					
					tData = (LVMtdData)tDataBuffer.Read(2000);
					Console.WriteLine("Data received...");
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		[TestMethod()]
		public void TestSurveillanceDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVSurveillanceData tData = new LVSurveillanceData();
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			for(int i = 0; i < 3; i++)
			{
				try
				{					
					// Each successful read replaces tData; the value is not otherwise used.
					tData = (LVSurveillanceData)tDataBuffer.Read(2000);
					Console.WriteLine("Data received...");
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		[TestMethod()]
		public void TestInfoDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVRadarInfoData tData = new LVRadarInfoData();
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			for(int i = 0; i < 3; i++)
			{
				try
				{					
					tData = (LVRadarInfoData)tDataBuffer.Read(2000);
					Console.WriteLine("Data received...");
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		[TestMethod()]
		public void TestDataMonitorDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVDataMonitorData tData = new LVDataMonitorData();
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			for(int i = 0; i < 3; i++)
			{
				try
				{					
					// Results depend on the controller delivering data on port 8095; a failure in
					// any iteration is logged and the next iteration still runs.
					tData = (LVDataMonitorData)tDataBuffer.Read(2000);
					Console.WriteLine("Data received...");
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		[TestMethod()]
		public void TestRtsScopeDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVRtsScopeData tData = new LVRtsScopeData();
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			for(int i = 0; i < 3; i++)
			{
				try
				{					
					tData = (LVRtsScopeData)tDataBuffer.Read(2000);
					Console.WriteLine("Data received...");
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}

		[TestMethod()]
		public void AzimuthDataReception()
		{
			LV9431_10Controller tAcqController = new LV9431_10Controller();
			LVAzimuthData tData = new LVAzimuthData();
			LVAcqDataBuffer tDataBuffer = new LVAcqDataBuffer(tData.GetType(), 32);
			tAcqController.AddBuffer(tDataBuffer);
			try
			{
				tAcqController.Connect("127.0.0.1");
				tAcqController.OpenAcqPort(8095);
			}
			catch(LVRtmException e)
			{
				Console.WriteLine(e.Message);
			}

			// A single read; its Azimuth value is the only received field any test prints.
			for(int i = 0; i < 1; i++)
			{
				try
				{					
					tData = (LVAzimuthData)tDataBuffer.Read(2000);
					// If Read or the cast throws, this line is skipped and only the exception
					// message is printed.
					Console.WriteLine("Data received... Azimuth : " + tData.Azimuth);
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
				}
			}
		}
	}
}
