using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.Instruments;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;

namespace RaltaLia.SyriLio.LVRadarDisplay.Tests
{
	/// <summary>The digital display on the acquisition server (in process), whose RTM controller talks to the RTM stand-in.</summary>
	[TestClass]
	public class LVRadarDisplayTest
	{
		private static RtmBox.RtmBox sBox = new RtmBox.RtmBox();
		private static LVRtsDprParameterInfoProvider sInfoProvider = new LVRtsDprParameterInfoProvider(new ulong[] { 0x80000000, 0x80000480, 0x80000B00 });
		private static LVRadarDisplayDigital sDisplay;

		[ClassInitialize]
		public static void Start(TestContext context)
		{
			sBox.Start(IPAddress.Parse("127.0.0.4"), LV9431_10Controller.RTM_PORT);
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			// The factory runs in this process, unlike the remoting setup of the other tests.
			RtsAcqFactory factory = new RtsAcqFactory(new object[] { RtsOperation.Digital, port });
			((IRtmController)factory.CreateInstance(typeof(IRtmController), null)).Connect("127.0.0.4");
			((IIo)factory.GetInstanceOf(typeof(IIo))).SetParameterInfoProvider(sInfoProvider);
			// The form's Load waits for a Loaded subscriber, as the starting program is.
			Timer subscriber = new Timer { Interval = 10 };
			// The tick arrives through the message loop while the form loads. The timer stops
			// itself first, so only one subscriber is added.
			subscriber.Tick += (sender, e) => { subscriber.Stop(); ((IInstrument)LVApp.GetApp(typeof(LVRadarDisplayDigital))).Loaded += args => { }; };
			subscriber.Start();
			// Must follow subscriber.Start, because the form's Load waits for a subscriber.
			sDisplay = new LVRadarDisplayDigital(factory, "");
		}

		[ClassCleanup]
		public static void Stop()
		{
			// The form is disposed before the display, and the RTM box is stopped last.
			sDisplay.MainForm.Dispose();
			sDisplay.Dispose();
			sBox.Stop();
		}

		[TestMethod]
		public void PpiFrameLightsItsSectorAtTheEchoRange()
		{
			// Sector 100 (raw azimuth 923) with one echo, in range cell 31.
			byte[] raw = new byte[132];
			// Azimuth goes high byte first in bytes 0–1: 923 = 0x039B. Cells are 2 bytes each from
			// offset 4, so cell 31 is at 66 and 132 = 4 + 2 × 64.
			raw[0] = 923 >> 8;
			raw[1] = 923 & 0xFF;
			raw[4 + 2 * 31] = 200;
			LVPpiData frame = new LVPpiData();
			frame.Assign(raw);
			LVRadarDisplayPanel panel = ((LVRadarDisplayMainFrm)sDisplay.MainForm).DisplayPanel;
			LVRadarLayerPolarPPI ppi = (LVRadarLayerPolarPPI)panel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Ppi);
			// UpdateData is private, so it is called through reflection.
			typeof(LVRadarLayerPolarPPI).GetMethod("UpdateData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ppi, new object[] { new LVAcqData[] { frame } });
			ppi.Draw(panel);

			// mLayerVertex is private to the base class, so GetField has to be called on
			// LVRadarLayerPolar and not on the derived type.
			VertexBuffer sector = ((VertexBuffer[])typeof(LVRadarLayerPolar).GetField("mLayerVertex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ppi))[100];
			Microsoft.DirectX.GraphicsStream stream = sector.Lock(0, 0, LockFlags.None);
			// Six vertices per range cell: cell 31 covers vertices 186–191.
			int[] colors = new int[6 * LVRTSDisplayConstants.ArcNumber];
			for (int i = 0; i < colors.Length; i++)
				colors[i] = ((CustomVertex.PositionColored)stream.Read(typeof(CustomVertex.PositionColored))).Color;
			sector.Unlock();
			for (int i = 6 * 31; i < 6 * 32; i++)
			{
				// Only RGB is compared, and the alpha byte is checked separately.
				Assert.AreEqual(Color.LawnGreen.ToArgb() & 0xFFFFFF, colors[i] & 0xFFFFFF, "the echo cell has the display colour");
				Assert.AreNotEqual(0, colors[i] >> 24, "and is not transparent");
			}
			Assert.AreEqual(0, colors[6 * 30], "cells without echo stay transparent");
			Assert.AreEqual(0, colors[6 * 32]);
		}

		[TestMethod]
		public void RangeChangeIsWrittenToTheRtm()
		{
			LVSetting range = sDisplay.Settings[(int)LVRadarDisplaySettings.Setting.Range];
			range.Value = 3.6f;
			// The value is read right after the set, so the write must reach the RTM before Value
			// returns: 3.6 → 1, 7.2 → 2.
			Assert.AreEqual(1u, sBox.Memory[sInfoProvider.GetParamAddress((int)RtmParameter.RANGE)]);
			range.Value = 7.2f;
			Assert.AreEqual(2u, sBox.Memory[sInfoProvider.GetParamAddress((int)RtmParameter.RANGE)]);
		}

		[TestMethod]
		public void DetectionModeIsRefusedOnlyWhenFixedThresholdMeetsTheClutterMap()
		{
			sDisplay.Settings[LVRadarDisplaySettings.MAPTYPE_ENUM].Value = LVRadarDisplaySettings.MapType.ClutterMap;
			sDisplay.Settings[LVRadarDisplaySettings.CLUTTERMAP_ENUM].Value = OnOffEnum.On;
			sDisplay.Settings[LVRadarDisplaySettings.DETECTIONMODE_ENUM].Value = LVRadarDisplaySettings.DetectionMode.CFAR;
			Assert.AreEqual(LVRadarDisplaySettings.MapType.ClutterMap, sDisplay.Settings[LVRadarDisplaySettings.MAPTYPE_ENUM].Value, "CFAR leaves the map as it is");
			Assert.AreEqual(OnOffEnum.On, sDisplay.Settings[LVRadarDisplaySettings.CLUTTERMAP_ENUM].Value);
			// The refused FixedThreshold still turns the clutter map off, as the next assert
			// shows.
			Assert.ThrowsException<LVValidaterException>(() => sDisplay.Settings[LVRadarDisplaySettings.DETECTIONMODE_ENUM].Value = LVRadarDisplaySettings.DetectionMode.FixedThreshold);
			Assert.AreEqual(OnOffEnum.Off, sDisplay.Settings[LVRadarDisplaySettings.CLUTTERMAP_ENUM].Value, "the fixed threshold turns the clutter map off");
		}
	}
}
