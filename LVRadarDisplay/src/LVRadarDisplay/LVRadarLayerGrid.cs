/*
 * Builds and draws a radar grid as Direct3D line lists: concentric range rings split into straight
 * sector segments, and 72 short angle ticks every 5 degrees just outside the outer ring. The
 * constructor takes the device from the drawing engine, picks buffer usage flags and calls
 * InitializeLayer, which fills both vertex buffers that Draw then renders. BuildRangeRings sets
 * ringNumber, which Draw also uses as its line count, so the two stay in step. DeleteLayer frees
 * both buffers, RecreateLayer rebuilds them, and a change to the RangeRings setting rebuilds only
 * the rings.
 */
using System;
using System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using RaltaLia;
using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;


namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// Radar Grid onto wich the data is displayed
	/// </summary>
	public class LVRadarLayerGrid : LVRadarLayer
	{
		private VertexFormats mGradationFormat;
		private VertexFormats mRangeRingsFormat;

		private VertexBuffer mGradationVertex;
		private VertexBuffer mRangeRingsVertex;

		private Device mDevice;
		/// <summary>
		/// Ring count from the last BuildRangeRings call; Draw renders GridSectorNumber *
		/// ringNumber lines, which matches the 2 * GridSectorNumber * ringNumber vertices that call
		/// allocated.
		/// </summary>
		private int ringNumber;

		private Microsoft.DirectX.Direct3D.Usage usage;

		private LVRadarDisplayPanel mDisplayPanel;
		private IDrawingEngine mDrawingEngine;

		//--------------------------------------------------------------------------
		public LVRadarLayerGrid(IDrawingEngine aDrawingEngine)
		{
			mDrawingEngine = aDrawingEngine;
			mDisplayPanel = (LVRadarDisplayPanel)aDrawingEngine;
			mDevice = ((I3DDrawingEngine)aDrawingEngine).GetDevice();

			// Both buffers are filled once per build and only written from the CPU, so they are
			// created write-only and dynamic.
			usage = Microsoft.DirectX.Direct3D.Usage.WriteOnly | Microsoft.DirectX.Direct3D.Usage.Dynamic;

			// A device created for software vertex processing needs its buffers flagged for
			// software processing as well, or they cannot be used with it.
			if (mDevice.CreationParameters.Behavior.SoftwareVertexProcessing)
				usage |= Microsoft.DirectX.Direct3D.Usage.SoftwareProcessing;
			// The panel height is the display size for the ring radii, though it cancels out
			// there, so rings always end at radius 0.5.
			InitializeLayer(aDrawingEngine, mDisplayPanel.Height);
			//rebuild the range rings
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].SettingChanged += new EventHandler(OnSettingChanged);
		}

		//--------------------------------------------------------------------------
		public override void DeleteLayer()
		{
			// Null checks and resetting to null let DeleteLayer run twice without disposing a
			// buffer again.
			if (this.mRangeRingsVertex != null)
			{
				mRangeRingsVertex.Dispose();
				mRangeRingsVertex = null;
			}
			if (this.mGradationVertex != null)
			{
				mGradationVertex.Dispose();
				mGradationVertex = null;
			}
		}

		//--------------------------------------------------------------------------
		public override void RecreateLayer()
		{
			// Builds fresh buffers in the default pool, after DeleteLayer has released the old
			// ones.
			InitializeLayer(this.mDrawingEngine, mDisplayPanel.Height);
		}

		//--------------------------------------------------------------------------
		public override void Draw(IDrawingEngine aDrawingEngine)
		{
			((I3DDrawingEngine)aDrawingEngine).Render(mRangeRingsVertex, mRangeRingsFormat,
				LVRTSDisplayConstants.GridSectorNumber * ringNumber, null, PrimitiveType.LineList, false);
			((I3DDrawingEngine)aDrawingEngine).Render(mGradationVertex, mGradationFormat, 72, null, PrimitiveType.LineList, false);
		}

		//--------------------------------------------------------------------------
		protected void OnSettingChanged(object sender, System.EventArgs args)
		{
			//display of ranges into the layer
			//rebuild the range rings
			if (((LVSetting)sender).Id == (int)LVRadarDisplaySettings.Setting.RangeRings)
			{
				// BuildRangeRings reads the Range and RangeRings settings again itself, so the
				// values passed here do not change its result.
				BuildRangeRings(mDisplayPanel.Height,
					(int)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat(),
					LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].ToInt());

			}
		}

		//--------------------------------------------------------------------------
		private void InitializeLayer(IDrawingEngine aDrawingEngine, int displaySize)
		{ 
			mRangeRingsFormat = VertexFormats.Position | VertexFormats.Diffuse;

			BuildRangeRings(displaySize, (int)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat(),
				LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].ToInt());

			mGradationFormat = VertexFormats.Position | VertexFormats.Diffuse;
			//create the angle graduation
			mGradationVertex = new VertexBuffer((typeof(CustomVertex.PositionColored)), 144, 
				mDevice, usage, mGradationFormat, Microsoft.DirectX.Direct3D.Pool.Default);

			// Filled once here; only RecreateLayer replaces the angle tick buffer.
			BuildGradation(mGradationVertex);
		}

		//--------------------------------------------------------------------------
		private void BuildGradation(object aVertexBuffer)
		{
			// Inner end of each tick sits on the outer range ring, which also has radius 0.5.
			float radius = 0.5f;
			if (aVertexBuffer != null)
			{
				VertexBuffer lVertexBuffer = ((VertexBuffer)aVertexBuffer);
				GraphicsStream lStream = lVertexBuffer.Lock(0, 0, Microsoft.DirectX.Direct3D.LockFlags.NoOverwrite);
				CustomVertex.PositionColored[] lVertices = new CustomVertex.PositionColored[144];

				int j = 0;
				// Each pass writes two vertices, one tick line, because i also advances inside the
				// body; 144 vertices give 72 ticks, matching the count Draw passes.
				for (int i = 0; i < 144; i++)
				{
					lVertices[i].Color = System.Drawing.Color.FromArgb(255, 0, 255, 255).ToArgb();
					lVertices[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(j * 5)) * radius);
					lVertices[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(j * 5)) * radius);
					lVertices[i].Z = 0.49997f;
					i++;
					lVertices[i].Color = System.Drawing.Color.FromArgb(255, 0, 255, 255).ToArgb();
					// Outer end is 0.012 further out, so for j = 18 the tick runs from (0, 0.5) to
					// (0, 0.512) at 90 degrees.
					lVertices[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(j * 5)) * (radius + 0.012f));
					lVertices[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(j * 5)) * (radius + 0.012f));
					lVertices[i].Z = 0.49997f;
					j++;
				}

				lStream.Write(lVertices);
				lVertexBuffer.Unlock();
			}
		}

		//--------------------------------------------------------------------------
		private void BuildRangeRings(int displaySize, float range, int scale)
		{
			if (mRangeRingsVertex != null)
				mRangeRingsVertex.Dispose();
			// Integer ring count: range 50 with 5 rings gives 5000 / (int)(5000 / 5) = 5000 / 1000
			// = 5, and range 10 with 3 rings gives 1000 / 333 = 3.
			ringNumber = ((int)(LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100) /
							(int)(LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100 /
							LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].ToInt()));
			mRangeRingsVertex = new VertexBuffer((typeof(CustomVertex.PositionColored)), 2 * LVRTSDisplayConstants.GridSectorNumber *
				ringNumber, mDevice, usage, mRangeRingsFormat, Microsoft.DirectX.Direct3D.Pool.Default);
			// Reduces to 0.5 / ringNumber, so with 5 rings each ring is 0.1 further out and the
			// last reaches 0.5.
			float tmpradius = (displaySize / 2f) / displaySize / ringNumber;

			VertexBuffer lVertexBuffer = mRangeRingsVertex;
			GraphicsStream lStream = lVertexBuffer.Lock(0, 0, Microsoft.DirectX.Direct3D.LockFlags.NoOverwrite);
			CustomVertex.PositionColored[] lVertices = new CustomVertex.PositionColored[2 * LVRTSDisplayConstants.GridSectorNumber * ringNumber];

			int i = 0;
			// Inner rings k = 1 to ringNumber - 1 are drawn in dark green; the outermost ring is
			// added by the next loop in bright green.
			for (int k = 1; k < ringNumber; k++)
			{
				for (int j = 0; j < LVRTSDisplayConstants.GridSectorNumber; j++)
				{
					lVertices[i].Color = System.Drawing.Color.FromArgb(255, 0, 100, 0).ToArgb();
					// Each segment joins the sector angle j to the angle of j - 1, so j = 0 links
					// to the negative angle and closes the circle; the step uses integer division
					// of 360 by GridSectorNumber.
					lVertices[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * j)) * (tmpradius * k));
					lVertices[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * j)) * (tmpradius * k));
					lVertices[i].Z = 0.49997f;
					i++;
					lVertices[i].Color = System.Drawing.Color.FromArgb(255, 0, 100, 0).ToArgb();
					lVertices[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * (j - 1))) * (tmpradius * k));
					lVertices[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * (j - 1))) * (tmpradius * k));
					lVertices[i].Z = 0.49997f;
					i++;
				}
			}

			// These vertices fill the buffer exactly: (ringNumber - 1) inner rings plus this one,
			// each with 2 * GridSectorNumber vertices.
			for (int j = 0; j < LVRTSDisplayConstants.GridSectorNumber; j++)
			{
				lVertices[i].Color = System.Drawing.Color.FromArgb(255, 0, 255, 0).ToArgb();
				lVertices[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * j)) * (tmpradius * ringNumber));
				lVertices[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * j)) * (tmpradius * ringNumber));
				lVertices[i].Z = 0.49997f;
				i++;
				lVertices[i].Color = System.Drawing.Color.FromArgb(255, 0, 255, 0).ToArgb();
				lVertices[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * (j - 1))) * (tmpradius * ringNumber));
				lVertices[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(360 / LVRTSDisplayConstants.GridSectorNumber * (j - 1))) * (tmpradius * ringNumber));
				lVertices[i].Z = 0.49997f;
				i++;
			}

			lStream.Write(lVertices);
			lVertexBuffer.Unlock();
		}

		//--------------------------------------------------------------------------
		private double Cosinus(double iAngle)
		{
			// Converts degrees to radians first, so an input of 180 gives cos(π) = -1.
			return Math.Cos(iAngle * 2 * Math.PI / 360);
		}

		//--------------------------------------------------------------------------
		private double Sinus(double iAngle)
		{
			return Math.Sin(iAngle * 2 * Math.PI / 360);
		}
	}
}
