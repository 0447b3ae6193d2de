/*
 * Feeds the radar image computation synthetic RTM frames, one per azimuth, and checks its turn
 * sequencing, cancellation and results. A full measurement takes a target turn, a clutter turn and
 * an optional reference turn. The result is target less clutter per azimuth, and a reference turn
 * scales the amplitude. The remaining tests cover the wizard's finish state after a cancelled
 * turn, the top origin of old settings and a saved measurement's round trip.
 */
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.Radar.Common.RcsIsar;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RcsIsar.Tests
{
	[TestClass]
	public class RcsIsarTest
	{
		/// <summary>An RTM frame at that azimuth whose 170 samples all have these raw I and Q values (511 = 0 V).</summary>
		private static LVAcqData[] Frame(int azimuth, int rawI, int rawQ)
		{
			byte[] raw = new byte[682];
			for (int i = 0; i < 170; i++)
			{
				// Little-endian 16-bit words; 767 is stored as bytes 0xFF, 0x02.
				raw[2 * i] = (byte)rawI;
				raw[2 * i + 1] = (byte)(rawI >> 8);
				raw[340 + 2 * i] = (byte)rawQ;
				raw[341 + 2 * i] = (byte)(rawQ >> 8);
			}
			raw[680] = (byte)azimuth;
			raw[681] = (byte)(azimuth >> 8);
			RcsIsarAcqData data = new RcsIsarAcqData();
			data.Assign(raw, 0, raw.Length);
			return new LVAcqData[] { data };
		}

		private static ProcessStepEnum Turn(RadarImgAcqCompute compute, int rawI, int rawQ)
		{
			// Each turn starts from a reset, then sends azimuths 0 to 359 and returns the step of
			// the last frame.
			compute.ResetProcess();
			ProcessStepEnum step = ProcessStepEnum.Init;
			for (int azimuth = 0; azimuth < 360; azimuth++)
				step = compute.ProcessData(Frame(azimuth, rawI, rawQ));
			return step;
		}

		[TestMethod]
		public void TargetAndClutterTurnsGiveTheTargetLessClutterPerAzimuth()
		{
			RadarImgAcqCompute compute = new RadarImgAcqCompute { IndexPosition = 84 };
			compute.IntializeAcqTarget();
			compute.ResetProcess();
			Assert.AreEqual(ProcessStepEnum.Init, compute.ProcessData(Frame(0, 767, 511)));
			// An azimuth of 361 is still answered with Process, and after frames at 0, 361 and 1
			// completion reads 2 of 360, about 0.556 %.
			Assert.AreEqual(ProcessStepEnum.Process, compute.ProcessData(Frame(361, 767, 511)));
			Assert.AreEqual(ProcessStepEnum.Process, compute.ProcessData(Frame(1, 767, 511)));
			Assert.AreEqual(100.0 * 2 / 360, compute.GetPercentCompletion(), 1e-9);
			Assert.AreEqual(ProcessStepEnum.End, Turn(compute, 767, 511));
			Assert.IsTrue(compute.TargetAcq);
			Assert.AreEqual(AcqTypeEnum.None, compute.AcqType);

			compute.IntializeAcqClutter();
			Assert.AreEqual(ProcessStepEnum.End, Turn(compute, 639, 639));
			// Raw 767 is 256 counts above 511 and reads 0.75 V; 639 is 128 counts above it and
			// reads 0.375 V.
			compute.Finish();

			// Target 0.75 V on I; clutter 0.375 V on I and Q.
			Assert.AreEqual(0.375 * System.Math.Sqrt(2), compute.Amplitude[200], 1e-4);
			// Target less clutter is I 0.375, Q −0.375, so the amplitude is 0.375·√2 ≈ 0.530 and
			// the phase is atan2(−0.375, 0.375) = −45°.
			Assert.AreEqual(-45, compute.Phase[200], 1e-3);
			Assert.AreEqual(0.375, compute.TargetI[10][0], 1e-4);
		}

		[TestMethod]
		public void CancelledReferenceIsNotKeptAndAnAcquiredOneScalesTheAmplitude()
		{
			RadarImgAcqCompute compute = new RadarImgAcqCompute { IndexPosition = 84 };
			compute.IntializeAcqTarget();
			Turn(compute, 767, 511);
			compute.IntializeAcqClutter();
			Turn(compute, 511, 511);

			compute.IntializeAcqReference();
			compute.ResetProcess();
			compute.ProcessData(Frame(0, 639, 511));
			// The turn is cancelled after one frame, so the next frame reports Cancel and no
			// reference is kept.
			compute.CancelProcess();
			Assert.AreEqual(ProcessStepEnum.Cancel, compute.ProcessData(Frame(1, 639, 511)));
			Assert.IsFalse(compute.ReferenceAcq);
			Assert.AreEqual(AcqTypeEnum.None, compute.AcqType);

			compute.IntializeAcqReference();
			Assert.AreEqual(ProcessStepEnum.End, Turn(compute, 639, 511));
			compute.Finish();
			// 0.75 V of target over the 0.375 V reference gives 2.
			Assert.AreEqual(2, compute.Amplitude[0], 1e-4);
		}

		/// <summary>The wizard with the progress form that a started turn opens.</summary>
		private class Wizard : RcsAquisitionWizard
		{
			public Wizard() : base(null) { acqForm = new RaltaLia.Windows.GuiComponents.ProgressBarForm(); }
			/// <summary>
			/// Exposes the protected finish button's state.
			/// </summary>
			public bool FinishEnabled { get { return finishButton.Enabled; } }
		}

		[TestMethod]
		public void CancelledTurnInTheWizardLeavesEarlierTargetAndClutterFinishable()
		{
			using (Wizard wizard = new Wizard())
			{
				RadarImgAcqCompute compute = wizard.AcqCompute;
				compute.IndexPosition = 84;
				compute.IntializeAcqTarget();
				Turn(compute, 767, 511);
				compute.IntializeAcqClutter();
				Turn(compute, 511, 511);
				compute.IntializeAcqReference();
				compute.ResetProcess();
				// Cancelled before any frame, so only UpdateData sees the cancelled turn.
				compute.CancelProcess();
				wizard.UpdateData(Frame(0, 639, 511));
				Assert.IsTrue(wizard.FinishEnabled);
			}
		}

		[TestMethod]
		public void OldSettingsAcceptTheirHighestOrigin()
		{
			// The maximum origin itself counts as valid.
			Assert.IsTrue(new RcsIsarOldSettingsData { Origin = RcsIsarOldSettingsData.ORIGIN_MAX_VALUE }.IsOriginValid());
		}

		[TestMethod]
		public void SavedMeasurementLoadsWithTheSameData()
		{
			RcsMeasurement measurement = new RcsMeasurement { Notes = "Plate 10 cm", IndexPosition = 84, TargetI = new[] { new[] { 0.5f, -0.25f } }, TargetQ = new[] { new[] { 0.125f, 1f } }, Amplitude = new[] { 1.5f, 2f }, Phase = new[] { -45f, 90f } };
			measurement.Settings.Average = 4;
			measurement.Settings.RefFlag = true;
			measurement.Settings.PlateWidth = 0.1f;
			// The stream is closed before the temporary file is deleted.
			string file = Path.GetTempFileName();
			measurement.Save(file);
			RcsMeasurement loaded;
			using (FileStream stream = File.OpenRead(file))
				loaded = RcsMeasurement.Load(stream);
			File.Delete(file);

			Assert.AreEqual("Plate 10 cm", loaded.Notes);
			Assert.AreEqual(84, loaded.IndexPosition);
			Assert.AreEqual(4, loaded.Settings.Average);
			Assert.IsTrue(loaded.Settings.RefFlag);
			// Floats are compared exactly, so the save must keep their exact value.
			Assert.AreEqual(0.1f, loaded.Settings.PlateWidth);
			CollectionAssert.AreEqual(measurement.TargetI[0], loaded.TargetI[0]);
			CollectionAssert.AreEqual(measurement.TargetQ[0], loaded.TargetQ[0]);
			CollectionAssert.AreEqual(measurement.Amplitude, loaded.Amplitude);
			CollectionAssert.AreEqual(measurement.Phase, loaded.Phase);
		}
	}
}
