/*
 * Tests the data monitor instrument against an in-memory acquisition object that acts as the
 * factory, the RTM and the data provider at once. Setting changes are checked as the register
 * writes it records, the graphic screen's bars and thresholds are checked on a screen built alone,
 * and a prepared frame is fed through the provider to the screens that are shown. Each test gets a
 * new monitor, whose construction writes every setting, and its form is disposed afterwards.
 * Private fields of the screens and the form are read by reflection to reach the bar histograms.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.Windows.Forms;
using Setting = RaltaLia.SyriLio.LVDataMonitor.LVDataMonitorSettings.Setting;

namespace RaltaLia.SyriLio.LVDataMonitor.Tests
{
	[TestClass]
	public class LVDataMonitorTest
	{
		/// <summary>Acquisition server of the tests: its RTM keeps the writes, its provider repeats one frame.</summary>
		private class FakeAcquisition : IFactory, IIo, IAcqDataProvider
		{
			/// <summary>
			/// Every write in call order as (parameter, value) pairs; it is locked on write and
			/// read because the monitor's writes and the test's reads need not run on the same
			/// thread.
			/// </summary>
			public List<KeyValuePair<object, object>> Writes = new List<KeyValuePair<object, object>>();
			public LVAcqData[] Frames = new LVAcqData[0];

			/// <summary>
			/// Returns itself for every requested type, so the RTM and the data provider the
			/// monitor obtains are both this object.
			/// </summary>
			public object CreateInstance(Type interfaceType, object[] args) { return this; }
			public object GetInstanceOf(Type type) { return this; }
			public void Write(object param, object value) { lock (Writes) Writes.Add(new KeyValuePair<object, object>(param, value)); }
			/// <summary>
			/// Each call waits 20 ms and hands back the same Frames array, so a caller that reads
			/// in a loop keeps receiving one frame.
			/// </summary>
			public LVAcqData[] GetData() { System.Threading.Thread.Sleep(20); return Frames; }
			public object CreateMultiInstance(Type interfaceType, int index, object[] args) { throw new NotImplementedException(); }
			public object GetMultiInstanceOf(Type type, int index) { throw new NotImplementedException(); }
			public int GetNbInstance(Type type) { throw new NotImplementedException(); }
			public void RemoveInstance(Type type, int index) { throw new NotImplementedException(); }
			public object Read(object param) { throw new NotImplementedException(); }
			public void SetParameterInfoProvider(RaltaLia.Acq.Rtm.LVRtmParameterInfoProvider infoProvider) { throw new NotImplementedException(); }
			public void WriteFtdi(byte[] packet, string deviceId) { throw new NotImplementedException(); }
			public void WriteCP210X(byte[] packet, string deviceId) { throw new NotImplementedException(); }
			public byte[] ReadFtdi(string command, string deviceId, int nbBytes, ref int errorCode) { throw new NotImplementedException(); }
			public byte[] ReadCP210X(string command, string deviceId, int nbBytes, ref int errorCode) { throw new NotImplementedException(); }
		}

		private FakeAcquisition mAcquisition = new FakeAcquisition();
		private LVDataMonitor mMonitor;

		[TestInitialize]
		public void Start()
		{
			mMonitor = new LVDataMonitor(mAcquisition, "");
		}

		[TestCleanup]
		public void Stop()
		{
			mMonitor.MainForm.Dispose();
		}

		private static T Field<T>(object owner, string name)
		{
			// Only private instance fields declared on the runtime type are found; GetField with
			// these flags skips private fields of base classes, and a wrong name leaves GetValue
			// to fail on null.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private KeyValuePair<object, object> LastWrite()
		{
			// Takes the same lock as Write, so the count and the indexed entry agree.
			lock (mAcquisition.Writes) return mAcquisition.Writes[mAcquisition.Writes.Count - 1];
		}

		private void Set(Setting setting, object value)
		{
			// Settings are indexed by the Setting enum's integer value; assigning Value is what
			// produces the write that the tests inspect next.
			mMonitor.Settings[(int)setting].Value = value;
		}

		[TestMethod]
		public void SettingChangesAreWrittenToTheMonitorRegisters()
		{
			Assert.AreEqual(12, mAcquisition.Writes.Count, "every setting is written at start");
			Set(Setting.Monitor2SpectralComponent, 3);
			// Values reach the RTM as uint.
			Assert.AreEqual(new KeyValuePair<object, object>(RtmParameter.Monitor2SL, 3u), LastWrite());
			Set(Setting.Monitor2Prf, LVDataMonitorSettings.Prf.High);
			// The PRF shares Monitor2SL with the spectral component: with component 3 already set,
			// High writes 11 = 3 + 8, so High sets bit 3 and the component stays in the low bits.
			Assert.AreEqual(new KeyValuePair<object, object>(RtmParameter.Monitor2SL, 11u), LastWrite());
			Set(Setting.Azimuth, 60);
			// Azimuth is written one lower than shown: 60 becomes 59, and the default 1 becomes 0
			// in the reset test.
			Assert.AreEqual(new KeyValuePair<object, object>(RtmParameter.MonitorAzimuth, 59u), LastWrite());
			Set(Setting.OutputMode, LVDataMonitorSettings.OutputMode.Hold);
			Assert.AreEqual(new KeyValuePair<object, object>(RtmParameter.MonitorHold, 1u), LastWrite());
			Set(Setting.Monitor3Enabled, YesNoEnum.Yes);
			Assert.AreEqual(new KeyValuePair<object, object>(RtmParameter.Monitor3Enabled, 1u), LastWrite());
		}

		[TestMethod]
		public void ResetGivesBackTheDefaultsAndWritesThem()
		{
			Set(Setting.Azimuth, 60);
			Set(Setting.Monitor1Enabled, YesNoEnum.No);
			((LVDataMonitorMainFrm)mMonitor.MainForm).ResetSettings();
			// Reset restores the defaults (azimuth 1, monitor 1 enabled) and writes them out
			// again, the azimuth as 0u by the same offset of one.
			Assert.AreEqual(1, mMonitor.Settings[(int)Setting.Azimuth].Value);
			Assert.AreEqual(YesNoEnum.Yes, mMonitor.Settings[(int)Setting.Monitor1Enabled].Value);
			CollectionAssert.Contains(mAcquisition.Writes, new KeyValuePair<object, object>(RtmParameter.MonitorAzimuth, 0u));
		}

		[TestMethod]
		public void BarsShowAlarmsAndThresholdsWithinTheScale()
		{
			LVDataMonitorGraphicScreen screen = new LVDataMonitorGraphicScreen();
			// Lines of 0.75 V, 1.5 V, 0 V against thresholds of 1.83 V (off scale), -0.2 V and 0.75 V.
			screen.UpdateData(new LVDataMonitorChannel(new short[] { 16384, 32767, 0 }, new int[] { 40000, -4369, 16384 }));
			// Counts map to volts at 1.5 V per 32768, so 16384 gives 0.75 V and 32767 about 1.5 V;
			// thresholds 40000 and -4369 fall outside the 0 to 1.5 V range of the bars.
			LVGraphicBarHistogram bars = Field<LVGraphicBarHistogram>(screen, "mBars"), thresholds = Field<LVGraphicBarHistogram>(screen, "mEqualizer");
			Assert.IsTrue(screen.DataChanged);
			// A line bar is selected when it reaches its threshold: 0.75 V against 1.83 V is not,
			// 1.5 V against -0.2 V is, and 0 V against 0.75 V is not.
			Assert.AreEqual(0.75f, bars.GetBar(0).Value, 0.001f);
			Assert.IsFalse(bars.GetBar(0).IsSelected, "under its threshold");
			Assert.IsTrue(bars.GetBar(1).IsSelected, "at or over its threshold");
			// Threshold bars are clamped to the scale: 1.83 V is drawn at 1.5 and selected, while
			// -0.2 V is drawn at 0 and not selected.
			Assert.AreEqual(1.5f, thresholds.GetBar(0).Value, "an off-scale threshold stays at the top");
			Assert.IsTrue(thresholds.GetBar(0).IsSelected);
			Assert.AreEqual(0f, thresholds.GetBar(1).Value, "a negative threshold stays at zero");
			Assert.IsFalse(thresholds.GetBar(1).IsSelected);
			Assert.IsFalse(bars.GetBar(2).IsSelected);
		}

		[TestMethod]
		public void AcquiredFramesFeedTheShownMonitorsOnly()
		{
			// One frame of monitors 0 and 1, two lines each: 0.75 V and 1.5 V under thresholds of 1.5 V and 0 V.
			byte[] raw = new byte[44];
			raw[0] = 2;
			raw[1] = 2;
			for (int monitor = 0; monitor < 2; monitor++)
			{
				// Each monitor's block takes 20 bytes from 4 + 20 × monitor, with the monitor
				// number in its first byte, two sample values from offset 4 and a threshold of
				// 32767 from offset 8.
				int offset = 4 + 20 * monitor;
				raw[offset] = (byte)monitor;
				raw[offset + 4] = 0x40;
				raw[offset + 6] = 0x7F;
				raw[offset + 7] = 0xFF;
				BitConverter.GetBytes(32767).CopyTo(raw, offset + 8);
			}
			LVDataMonitorData frame = new LVDataMonitorData();
			frame.Assign(raw);
			// Every GetData call returns this frame, so the screens keep receiving the same data.
			mAcquisition.Frames = new LVAcqData[] { frame };
			bool loaded = false;
			((IInstrument)mMonitor).Loaded += e => loaded = true;
			// Loaded is subscribed before Show, so the event cannot be raised before the test
			// listens.
			mMonitor.MainForm.Show();
			LVDataMonitorDisplayWindow window = Field<LVDataMonitorDisplayWindow>(mMonitor.MainForm, "mDisplayWindow");
			LVDataMonitorGraphicScreen first = (LVDataMonitorGraphicScreen)window.DisplayPanelList[0], second = (LVDataMonitorGraphicScreen)window.DisplayPanelList[1];
			DateTime end = DateTime.Now.AddSeconds(10);
			// Pumps the test thread's messages with Application.DoEvents until the first screen's
			// second bar reaches 1.5 or ten seconds pass; if the wait times out, the asserts below
			// fail.
			while (Field<LVGraphicBarHistogram>(first, "mBars").GetBar(1).Value != 1.5f && DateTime.Now < end)
				Application.DoEvents();
			Assert.IsTrue(loaded);
			Assert.IsTrue(Field<LVGraphicBarHistogram>(first, "mBars").GetBar(1).IsSelected, "monitor 1 (shown) gets its lines");
			Assert.IsFalse(second.Visible);
			// A screen that is not shown is not updated, so its bars stay at 0.
			Assert.AreEqual(0f, Field<LVGraphicBarHistogram>(second, "mBars").GetBar(1).Value, "monitor 2 (hidden) gets none");
			Assert.AreEqual(1, window.getImage().Length, "one printed image per shown monitor");
			// Disabling monitor 1 through the settings hides its screen at once, with no further
			// message pumping.
			Set(Setting.Monitor1Enabled, YesNoEnum.No);
			Assert.IsFalse(first.Visible);
		}
	}
}
