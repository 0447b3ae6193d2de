/*
 * Abstract base for a Direct3D radar display layer in Cartesian coordinates, backed by an
 * acquisition provider that receives LVMtdData. The constructor fetches the device, picks
 * vertex-buffer usage flags, then builds 32 per-iteration vertex lists and a three-vertex azimuth
 * indicator buffer, and subscribes to the History and Freeze settings. UpdateIndicator rewrites
 * that triangle from mRadarAzimut, which this class only reads. DeleteLayer and RecreateLayer
 * release and rebuild the indicator buffer. Turning History off empties every iteration list and
 * restarts the iteration counter.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using RaltaLia.Acq;
using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public abstract class LVRadarLayerCartesian : LVRadarLayerAcq
	{
		/// <summary>
		/// Set only by the History setting; when it is turned off, the stored iterations are also
		/// wiped.
		/// </summary>
		protected bool mHistoryEnabled;

		protected bool mFreezeEnabled;

		protected Usage mUsage;

		protected ArrayList mUpdated;

		protected VertexFormats mLayerFormat;

		/// <summary>
		/// One vertex list per iteration slot, mIterationNb entries, indexed by mCurrentIteration.
		/// </summary>
		protected ArrayList[] mLayerVertexList;

		protected Device mDevice;

		protected ResourceManager resourceManager;

		protected int mIterationNb;

		protected int mCurrentIteration;

		/// <summary>
		/// Treated as degrees: Cosinus and Sinus convert it to radians before use.
		/// </summary>
		protected int mRadarAzimut;

		protected VertexBuffer mAzimutIndicator;

		protected CustomVertex.PositionColored[] mVerticesIndicator;

		protected bool mIndicatorShow = true;

		protected Color mIndicatorColor;

		private IDrawingEngine mDrawingEngine;

		public LVRadarLayerCartesian(IDrawingEngine aDrawingEngine, string aThreadName)
			: base(new string[2] { aThreadName, "Azimuth" })
		{
			mDrawingEngine = aDrawingEngine;
			mIndicatorColor = LVRTSDisplayConstants.AzimuthIndicatorColor;
			// Must be set before InitializeLayer, which sizes mLayerVertexList from it.
			mIterationNb = 32;
			mCurrentIteration = 0;
			mDevice = ((I3DDrawingEngine)aDrawingEngine).GetDevice();
			// mUsage has to be final before InitializeLayer runs, because BuildIndicator creates
			// the indicator buffer with these flags.
			mUsage = Usage.Dynamic | Usage.WriteOnly;
			// A device doing vertex processing in software needs buffers flagged for it too.
			if (mDevice.CreationParameters.Behavior.SoftwareVertexProcessing)
			{
				mUsage |= Usage.SoftwareProcessing;
			}
			InitializeLayer(aDrawingEngine, ((LVRadarDisplayPanel)aDrawingEngine).Height);
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.History].SettingChanged += OnSettingChanged;
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Freeze].SettingChanged += OnSettingChanged;
		}

		public override void DeleteLayer()
		{
			// The buffer lives in Pool.Default, so it is released here, and the null marks it for
			// RecreateLayer.
			if (mAzimutIndicator != null)
			{
				mAzimutIndicator.Dispose();
				mAzimutIndicator = null;
			}
		}

		public override void RecreateLayer()
		{
			if (mAzimutIndicator == null)
			{
				// Rebuilding also replaces mLayerVertexList with empty lists, so any stored
				// history is lost.
				InitializeLayer(mDrawingEngine, ((LVRadarDisplayPanel)mDrawingEngine).Height);
			}
		}

		public override void ResetDisplay()
		{
			// Clears under a lock on the list itself, so code that also locks mUpdated cannot
			// interleave with the clear.
			lock (mUpdated)
			{
				mUpdated.Clear();
			}
		}

		protected override IAcqDataProvider InitializeAcq()
		{
			IBasicAcqDataProvider basicAcqDataProvider = (IBasicAcqDataProvider)((LVRadarDisplay)LVApp.GetApp(typeof(LVRadarDisplay))).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
			basicAcqDataProvider.InitDataReception(typeof(LVMtdData), 96);
			return basicAcqDataProvider;
		}

		/// <summary>
		/// Walks every pixel of BmpSource. Pixels whose ARGB equals the one tested value become
		/// fully transparent in BmpDest; all others are copied unchanged. BmpDest must be at least
		/// as large as BmpSource.
		/// </summary>
		protected void MakeBmpTransparent(Bitmap BmpSource, ref Bitmap BmpDest)
		{
			for (int i = 0; i < BmpSource.Width; i++)
			{
				for (int j = 0; j < BmpSource.Height; j++)
				{
					if (BmpSource.GetPixel(i, j).ToArgb() == -16777216)
					{
						BmpDest.SetPixel(i, j, Color.FromArgb(0, 0, 0, 0));
					}
					else
					{
						BmpDest.SetPixel(i, j, BmpSource.GetPixel(i, j));
					}
				}
			}
		}

		protected void UpdateIndicator()
		{
			if (mAzimutIndicator != null)
			{
				// Each call overwrites all three vertices from the start of the buffer.
				GraphicsStream val = mAzimutIndicator.Lock(0, 0, LockFlags.NoOverwrite);
				mVerticesIndicator[0].Color = mIndicatorColor.ToArgb();
				// The two outer vertices sit at radius 0.515, 1.3 degrees either side of the
				// azimuth. The tip sits at radius 0.5 on the azimuth. For an azimuth of 90, the
				// tip is (0, 0.5).
				mVerticesIndicator[0].X = (float)(0.515f * Cosinus(mRadarAzimut - 1.3f));
				mVerticesIndicator[0].Y = (float)(0.515f * Sinus(mRadarAzimut - 1.3f));
				mVerticesIndicator[0].Z = 0.49996f;
				mVerticesIndicator[1].Color = mIndicatorColor.ToArgb();
				mVerticesIndicator[1].X = (float)(0.515f * Cosinus(mRadarAzimut + 1.3f));
				mVerticesIndicator[1].Y = (float)(0.515f * Sinus(mRadarAzimut + 1.3f));
				mVerticesIndicator[1].Z = 0.49996f;
				mVerticesIndicator[2].Color = mIndicatorColor.ToArgb();
				mVerticesIndicator[2].X = (float)(0.5 * Cosinus(mRadarAzimut));
				mVerticesIndicator[2].Y = (float)(0.5 * Sinus(mRadarAzimut));
				mVerticesIndicator[2].Z = 0.49996f;
				val.Write(mVerticesIndicator);
				mAzimutIndicator.Unlock();
			}
		}

		protected virtual void OnSettingChanged(object sender, EventArgs args)
		{
			switch (((LVSetting)sender).Id)
			{
			case (int)LVRadarDisplaySettings.Setting.History:
				// Values other than On or Off leave the flags untouched.
				if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On)
				{
					mHistoryEnabled = true;
					break;
				}
				if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.Off)
				{
					mHistoryEnabled = false;
					// Every slot is emptied and the counter returns to 0, so history restarts from
					// the first slot when re-enabled.
					for (int i = 0; i < mIterationNb; i++)
					{
						mLayerVertexList[i].Clear();
					}
					mCurrentIteration = 0;
				}
				break;
			case (int)LVRadarDisplaySettings.Setting.Freeze:
				if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On)
				{
					mFreezeEnabled = true;
					break;
				}
				if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.Off)
				{
					mFreezeEnabled = false;
				}
				break;
			}
		}

		private void InitializeLayer(IDrawingEngine aDrawingEngine, int displaySize)
		{
			mLayerVertexList = new ArrayList[mIterationNb];
			for (int i = 0; i < mIterationNb; i++)
			{
				mLayerVertexList[i] = new ArrayList();
			}
			mLayerFormat = VertexFormats.Position | VertexFormats.Diffuse | VertexFormats.Texture1;
			((I3DDrawingEngine)aDrawingEngine).GetDevice();
			resourceManager = new ResourceManager("RaltaLia.LVRts.LVRadarDisplay.LVRadarDisplay", GetType().Assembly);
			BuildIndicator(aDrawingEngine);
		}

		private void BuildIndicator(IDrawingEngine aDrawingEngine)
		{
			// The triangle starts degenerate: vertices 0 and 1 are identical at 90 degrees until
			// the first UpdateIndicator.
			mAzimutIndicator = new VertexBuffer(typeof(CustomVertex.PositionColored), 3, ((I3DDrawingEngine)aDrawingEngine).GetDevice(), mUsage, VertexFormats.Diffuse | VertexFormats.Position, Pool.Default);
			GraphicsStream val = mAzimutIndicator.Lock(0, 0, LockFlags.NoOverwrite);
			mVerticesIndicator = new CustomVertex.PositionColored[3];
			mVerticesIndicator[0].Color = mIndicatorColor.ToArgb();
			mVerticesIndicator[0].X = (float)(0.515f * Cosinus(90.0));
			mVerticesIndicator[0].Y = (float)(0.515f * Sinus(90.0));
			mVerticesIndicator[0].Z = 0.49996f;
			mVerticesIndicator[1].Color = mIndicatorColor.ToArgb();
			mVerticesIndicator[1].X = (float)(0.515f * Cosinus(90.0));
			mVerticesIndicator[1].Y = (float)(0.515f * Sinus(90.0));
			mVerticesIndicator[1].Z = 0.49996f;
			mVerticesIndicator[2].Color = mIndicatorColor.ToArgb();
			mVerticesIndicator[2].X = (float)(0.5 * Cosinus(90.0));
			mVerticesIndicator[2].Y = (float)(0.5 * Sinus(90.0));
			mVerticesIndicator[2].Z = 0.49996f;
			val.Write(mVerticesIndicator);
			mAzimutIndicator.Unlock();
		}

		private double Cosinus(double iAngle)
		{
			// Degrees to radians: 180 gives π, so the result is -1.
			return Math.Cos(iAngle * 2.0 * Math.PI / 360.0);
		}

		private double Sinus(double iAngle)
		{
			return Math.Sin(iAngle * 2.0 * Math.PI / 360.0);
		}
	}
}
