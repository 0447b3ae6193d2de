using System;
using RaltaLia.Acq;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// Computation of the measurement wizard. An acquisition (target, clutter or reference) fills an
	/// I/Q table [range sample][azimuth degree] from the RTM frames until every degree of the turn has
	/// one; Finish takes the clutter off the target (and the reference) and gives the amplitude and
	/// phase per degree at the cursor's sample, relative to the reference's mean amplitude if one was
	/// acquired.
	/// </summary>
	public class RadarImgAcqCompute
	{
		/// <summary>Azimuth positions of one turn, one per degree.</summary>
		public const int NB_AZIMUTHS = 360;

		protected float[][] mI, mQ;
		protected bool[] mFilled = new bool[NB_AZIMUTHS];
		protected int mFilledCount;
		protected bool mStarted, mCancel;

		public RadarImgAcqCompute()
		{
			IntializeAcqTables();
		}

		public AcqTypeEnum AcqType { get; protected set; }
		public bool TargetAcq { get; protected set; }
		public bool ClutterAcq { get; protected set; }
		public bool ReferenceAcq { get; protected set; }
		public float[][] TargetI { get; protected set; }
		public float[][] TargetQ { get; protected set; }
		public float[][] ClutterI { get; protected set; }
		public float[][] ClutterQ { get; protected set; }
		public float[][] ReferenceI { get; protected set; }
		public float[][] ReferenceQ { get; protected set; }
		/// <summary>Result per azimuth degree at IndexPosition (set by Finish).</summary>
		public float[] Amplitude { get; protected set; }
		public float[] Phase { get; protected set; }
		/// <summary>Range sample (0 to 169) of the time cursor.</summary>
		public int IndexPosition { get; set; }

		/// <summary>No acquisition done nor running.</summary>
		public void IntializeAcqTables()
		{
			TargetI = TargetQ = ClutterI = ClutterQ = ReferenceI = ReferenceQ = null;
			TargetAcq = ClutterAcq = ReferenceAcq = false;
			AcqType = AcqTypeEnum.None;
			Amplitude = new float[NB_AZIMUTHS];
			Phase = new float[NB_AZIMUTHS];
		}

		public void IntializeAcqTarget() { AcqType = AcqTypeEnum.Target; }
		public void IntializeAcqClutter() { AcqType = AcqTypeEnum.Clutter; }
		public void IntializeAcqReference() { AcqType = AcqTypeEnum.Reference; }

		/// <summary>Starts the acquisition afresh: empty table, no degree filled.</summary>
		public void ResetProcess()
		{
			mI = NewTable();
			mQ = NewTable();
			mFilled = new bool[NB_AZIMUTHS];
			mFilledCount = 0;
			mStarted = mCancel = false;
		}

		/// <summary>The next frame ends the acquisition without keeping it.</summary>
		public void CancelProcess()
		{
			mCancel = true;
		}

		/// <summary>Percentage of the turn's degrees acquired.</summary>
		public double GetPercentCompletion()
		{
			return 100.0 * mFilledCount / NB_AZIMUTHS;
		}

		/// <summary>
		/// Puts the frames in the table at their azimuth: Init for the first frames, Process while
		/// degrees are missing, End once the turn is complete (the table becomes the acquisition's),
		/// Cancel after CancelProcess (the earlier acquisition of that type stays).
		/// </summary>
		public ProcessStepEnum ProcessData(LVAcqData[] aData)
		{
			if (mCancel)
			{
				mCancel = false;
				AcqType = AcqTypeEnum.None;
				return ProcessStepEnum.Cancel;
			}
			ProcessStepEnum step = mStarted ? ProcessStepEnum.Process : ProcessStepEnum.Init;
			mStarted = true;
			foreach (LVAcqData acqData in aData)
			{
				RcsIsarAcqData data = acqData as RcsIsarAcqData;
				if (data == null || data.I == null)
					continue;
				int azimuth = ((int)data.Azimuth % NB_AZIMUTHS + NB_AZIMUTHS) % NB_AZIMUTHS;
				for (int i = 0; i < RcsIsarAcqData.NB_VALUES; i++)
				{
					mI[i][azimuth] = data.I[i];
					mQ[i][azimuth] = data.Q[i];
				}
				if (!mFilled[azimuth])
				{
					mFilled[azimuth] = true;
					mFilledCount++;
				}
			}
			if (mFilledCount < NB_AZIMUTHS)
				return step;
			switch (AcqType)
			{
				case AcqTypeEnum.Target: TargetI = mI; TargetQ = mQ; TargetAcq = true; break;
				case AcqTypeEnum.Clutter: ClutterI = mI; ClutterQ = mQ; ClutterAcq = true; break;
				case AcqTypeEnum.Reference: ReferenceI = mI; ReferenceQ = mQ; ReferenceAcq = true; break;
			}
			AcqType = AcqTypeEnum.None;
			return ProcessStepEnum.End;
		}

		/// <summary>Target (and reference) less clutter, then the amplitude and phase (degrees) at IndexPosition.</summary>
		public void Finish()
		{
			Subtract(TargetI, TargetQ);
			float reference = 1;
			if (ReferenceAcq)
			{
				Subtract(ReferenceI, ReferenceQ);
				reference = 0;
				for (int azimuth = 0; azimuth < NB_AZIMUTHS; azimuth++)
					reference += Magnitude(ReferenceI, ReferenceQ, azimuth) / NB_AZIMUTHS;
			}
			for (int azimuth = 0; azimuth < NB_AZIMUTHS; azimuth++)
			{
				Amplitude[azimuth] = Magnitude(TargetI, TargetQ, azimuth) / reference;
				Phase[azimuth] = (float)(Math.Atan2(TargetQ[IndexPosition][azimuth], TargetI[IndexPosition][azimuth]) * 180 / Math.PI);
			}
		}

		private float Magnitude(float[][] i, float[][] q, int azimuth)
		{
			return (float)Math.Sqrt(i[IndexPosition][azimuth] * i[IndexPosition][azimuth] + q[IndexPosition][azimuth] * q[IndexPosition][azimuth]);
		}

		private void Subtract(float[][] i, float[][] q)
		{
			for (int index = 0; index < RcsIsarAcqData.NB_VALUES; index++)
				for (int azimuth = 0; azimuth < NB_AZIMUTHS; azimuth++)
				{
					i[index][azimuth] -= ClutterI[index][azimuth];
					q[index][azimuth] -= ClutterQ[index][azimuth];
				}
		}

		private static float[][] NewTable()
		{
			float[][] table = new float[RcsIsarAcqData.NB_VALUES][];
			for (int i = 0; i < table.Length; i++)
				table[i] = new float[NB_AZIMUTHS];
			return table;
		}
	}
}
