/*
 * Draws surveillance targets on a Cartesian radar layer as small arrow-shaped Direct3D markers,
 * each with a text tag naming its track. Two acquisition threads feed it through UpdateData:
 * surveillance reports are queued in mUpdated, and azimuth reports move the sweep angle and, with
 * history on, advance a ring of per-sweep vertex lists. On each Draw, UpdateForDraw drains the
 * queue into mUpdatedForDraw and applies track deletions and removals, and RefreshDisplay turns
 * each added report into a vertex buffer and tag in the current sweep's list. Older markers of the
 * same track lose their tag and are dimmed, and DrawIteration renders the lists oldest sweep
 * first. Every access to mLayerVertexList holds a lock on that list, because the azimuth thread
 * clears slots in ChangeIteration while drawing reads them.
 */
using RaltaLia.Acq;
using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;
using RaltaLia.SyriLio.BeldaVia.Data;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System;
using System.Collections;
using System.Drawing;
using System.Threading;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class LVRadarLayerCartesianSurveillance : LVRadarLayerCartesian
	{
		/// <summary>
		/// Distance from the marker centre to its tip and to its two rear wings, in the same units
		/// as the centred X and Y.
		/// </summary>
		private const float TARGET_RADIUS = 0.02209709957f;
		/// <summary>
		/// Distance from the centre to the notch vertex behind the marker; being shorter than
		/// TARGET_RADIUS, it gives the four points an arrowhead shape.
		/// </summary>
		private const float TARGET_TAIL_RADIUS = 0.005f;
		/// <summary>
		/// Z value written to every marker vertex, both when a marker is built and when it is
		/// dimmed.
		/// </summary>
		private const float TARGET_DEPTH = 0.49994f;

		/// <summary>
		/// One colour per track index, copied from SurveillanceColor in the constructor; Track
		/// values index it directly, so a track outside 0..7 throws in RefreshDisplay and
		/// MakeColorDarker.
		/// </summary>
		private System.Drawing.Color[] mTargetColor;
		/// <summary>
		/// Scratch array of four vertices reused by RefreshDisplay and MakeColorDarker; both fill
		/// and write it while holding the lock on mLayerVertexList, which keeps the two from mixing
		/// their values.
		/// </summary>
		private Microsoft.DirectX.Direct3D.CustomVertex.PositionColored[] mVertices;
		/// <summary>
		/// One added target ready to become a marker: X and Y are already mapped by UpdateForDraw,
		/// and indice is the target's bearing sector.
		/// </summary>
		protected struct dataUpdate
		{
			public double X;
			public double Y;
			public int indice;
			public int Orientation;
			public int Track;
			public int State;
			public int Id;
		}
		/// <summary>
		/// Holds the Direct3D resources of one drawn marker plus the values MakeColorDarker needs
		/// to rebuild it; Id matches Remove reports, and track groups markers for tag hiding and
		/// deletion.
		/// </summary>
		private class WrapperVertexBuffer
		{
			public Microsoft.DirectX.Direct3D.VertexBuffer vertexBuffer;
			public System.Drawing.PointF Coordinates;
			public int Orientation;
			public Microsoft.DirectX.Direct3D.Mesh targetText;
			public int Id;
			public int track;
			public bool showTag;
			public WrapperVertexBuffer()
			{
			}
		}

		/// <summary>
		/// Set by BuildLayer and replaced by every RefreshDisplay, so it references the most
		/// recently created marker; DeleteLayer disposes only that wrapper's resources.
		/// </summary>
		private LVRadarLayerCartesianSurveillance.WrapperVertexBuffer mLayerVertex;
		/// <summary>
		/// Targets produced by UpdateForDraw, then consumed and emptied by Draw.
		/// </summary>
		private ArrayList mUpdatedForDraw;
		private RaltaLia.Drawing.IDrawingEngine mDrawingEngine;

		private float mBitmapSizeCenter = 0.015625f; //(0,5(or 0,46875 shift)/2^5)


		/// <summary>
		/// Raised from UpdateForDraw with the status array of the newest queued surveillance
		/// report.
		/// </summary>
		public event EventHandler TrackStatusChanged;

		public LVRadarLayerCartesianSurveillance(IDrawingEngine aDrawingEngine)
			: base(aDrawingEngine, "Surveillance")
		{
			mDrawingEngine = aDrawingEngine;

			mLayerFormat = (VertexFormats.Diffuse | VertexFormats.Xyz);

			mTargetColor = new Color[8];
			for (int i = 0; i < 8; i++)
			{
				mTargetColor[i] = LVRTSDisplayConstants.SurveillanceColor[i];
			}

			mVertices = new CustomVertex.PositionColored[4];


			// mUpdated is the queue filled by UpdateData on the surveillance thread and drained by
			// UpdateForDraw.
			mUpdated = new ArrayList();
			mUpdated.Clear();
			mUpdatedForDraw = new ArrayList();
			mUpdatedForDraw.Clear();


			//Build the layers
			BuildLayer();

			// Subscribes to the Freeze setting so that switching freeze off wipes the stored
			// markers in OnSettingChanged.
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Freeze].SettingChanged += new EventHandler(OnSettingChanged);

		}

		public override void DeleteLayer()
		{
			base.DeleteLayer();
			// Each resource is disposed and its reference set to null, so a second call skips what
			// was already released.
			if (mLayerVertex.vertexBuffer != null)
			{
				mLayerVertex.vertexBuffer.Dispose();
				mLayerVertex.vertexBuffer = null;
			}
			if (mLayerVertex.targetText != null)
			{
				mLayerVertex.targetText.Dispose();
				mLayerVertex.targetText = null;
			}

		}

		public override void RecreateLayer()
		{
			base.RecreateLayer();
			// Rebuilds the initial vertex buffer after the base class has recreated its own
			// resources.
			BuildLayer();
		}

		public override void Draw(RaltaLia.Drawing.IDrawingEngine aDrawingEngine)
		{
			// Pending reports are converted first, so markers built in this call are drawn in the
			// same frame.
			UpdateForDraw();

			lock (mUpdatedForDraw)
				{
					for (int j = 0; j < mUpdatedForDraw.Count; j++)
					{
						RefreshDisplay((dataUpdate)mUpdatedForDraw[j], ((dataUpdate)mUpdatedForDraw[j]).indice, aDrawingEngine);
					}
					// Emptied after building, so each queued target produces exactly one marker.
					mUpdatedForDraw.RemoveRange(0, mUpdatedForDraw.Count);
				}


			// With history on, the lists form a ring and the oldest sweep is the slot after the
			// current one; drawing runs from there to the end, then from 0 up to the current slot,
			// so newer sweeps are drawn over older ones. Example: with 4 iterations and current 1,
			// the order is 2, 3, 0, 1.
			if (mHistoryEnabled)
			{
				// When mCurrentIteration is the last slot, startIteration equals mIterationNb and
				// the first loop draws nothing; the second loop then covers every slot in order.
				int startIteration = mCurrentIteration + 1;
				if (mCurrentIteration >= mIterationNb)
				{
					startIteration = 0;
				}

				for (int j = startIteration; j < mIterationNb; j++)
				{
					DrawIteration(j, aDrawingEngine);
				}
				for (int j = 0; j <= mCurrentIteration; j++)
				{
					DrawIteration(j, aDrawingEngine);
				}
			}
			else
			{
				// Without history only the current slot is drawn.
				DrawIteration(mCurrentIteration, aDrawingEngine);
			}



			// The azimuth indicator is drawn last, over the markers, as one triangle.
			if ((mAzimutIndicator != null) && mIndicatorShow)
			{
				((RaltaLia.Drawing.D3D.I3DDrawingEngine)aDrawingEngine).Render(mAzimutIndicator, VertexFormats.Diffuse | VertexFormats.Xyz, 1, null, PrimitiveType.TriangleList, false);
			}
		}

		public override void ResetDisplay()
		{
			base.ResetDisplay();
			// Every marker's buffer and tag in all history slots are disposed before the lists are
			// cleared, so the Direct3D resources are released and not only dropped from the lists.
			for (int i = 0; i < mIterationNb; i++)
			{
				lock (mLayerVertexList)
				{
					foreach (WrapperVertexBuffer vertex in mLayerVertexList[i])
					{
						vertex.vertexBuffer?.Dispose();
						vertex.targetText?.Dispose();
					}
					mLayerVertexList[i].Clear();
				}
			}
		}

		/// <summary>
		/// Draws one history slot in two passes: all marker fans first, then the tags of markers
		/// that still show them, so text lies over the shapes. Each four-vertex fan is rendered as
		/// two triangles.
		/// </summary>
		protected void DrawIteration(int aIteration, RaltaLia.Drawing.IDrawingEngine aDrawingEngine)
		{
			lock (mLayerVertexList)
			{
				for (int i = 0; i < mLayerVertexList[aIteration].Count; i++)
				{
					((RaltaLia.Drawing.D3D.I3DDrawingEngine)aDrawingEngine).Render(((WrapperVertexBuffer)(mLayerVertexList[aIteration][i])).vertexBuffer, mLayerFormat, 2, null,Microsoft.DirectX.Direct3D.PrimitiveType.TriangleFan, false);
				}
			}
			lock (mLayerVertexList)
			{
				for (int i = 0; i < mLayerVertexList[aIteration].Count; i++)
				{
					if (((WrapperVertexBuffer)(mLayerVertexList[aIteration][i])).showTag)
						((RaltaLia.Drawing.D3D.I3DDrawingEngine)aDrawingEngine).DisplayText(((WrapperVertexBuffer)(mLayerVertexList[aIteration][i])).targetText);
				}
			}
		}

		protected override void UpdateData(LVAcqData[] aData)
		{
			// The acquisition thread's name selects how the data is read; data arriving on any
			// other thread is ignored.
			switch (Thread.CurrentThread.Name)
			{
				case "Surveillance":
					// While frozen, surveillance data is dropped rather than queued.
					if (!mFreezeEnabled)
					{
						lock (mUpdated)
						{
							for (int i = 0; i < aData.Length; i++)
							{
								// Every item is cast to LVSurveillanceData, so data of another
								// type throws here.
								mUpdated.Add((LVSurveillanceData)aData[i]);
							}
						}
					}
					break;
				case "Azimuth":
					if (aData.Length > 0)
					{
						int prevAzimut = mRadarAzimut;
						// Converts the sector value into degrees: the raw value times 360 /
						// SectorNumber, truncated to int.
						mRadarAzimut = (int)(((LVAzimuthData)aData[0]).Azimuth * (360f / LVRTSDisplayConstants.SectorNumber));

						// A new sweep is counted when the azimuth value wraps round. Example: a wrap
						// from 359 back to 0 calls ChangeIteration, but 10 to 11 does not.
						if (mHistoryEnabled && (prevAzimut > mRadarAzimut))
						{
							ChangeIteration();
						}
					}

					break;
			}
		}

		protected void OnSettingChanged(object sender, EventArgs args)
		{
			// When Freeze is switched off, every stored marker is disposed and cleared, so the
			// display restarts from data received after the freeze.
			if ((((LVSetting)sender).Id == (int)LVRadarDisplaySettings.Setting.Freeze) && ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.Off))
			{
				for (int i = 0; i < mIterationNb; i++)
				{
					lock (mLayerVertexList)
					{
						foreach (WrapperVertexBuffer vertex in mLayerVertexList[i])
						{
							vertex.vertexBuffer?.Dispose();
							vertex.targetText?.Dispose();
						}
						mLayerVertexList[i].Clear();
					}
				}
			}
			// The base handler runs for every setting change, including this one.
			base.OnSettingChanged(sender, args);
		}
		protected void UpdateForDraw()
		{
			int lNbData;
			double x;
			double y;
			int indice;
			dataUpdate lDataUpdate;

			// The count is taken once, so reports queued during this pass wait for the next one.
			lock (mUpdated)
			{
				lNbData = mUpdated.Count;
			}

			// Only the newest report's status array is used: it is passed to listeners, and each
			// track index j whose status is 0 has its markers deleted from all slots.
			if ((TrackStatusChanged != null) && (lNbData > 0))
			{
				lock (mUpdated)
				{
					TrackStatusChanged(this, new LVTrackStatusEventArgs(((LVSurveillanceData)mUpdated[lNbData - 1]).Status));
					for (int j = 0; j < ((LVSurveillanceData)mUpdated[lNbData - 1]).Status.Length; j++)
					{
						if (((LVSurveillanceData)mUpdated[lNbData - 1]).Status[j] == 0)
						{
							DeleteTrack(j);
						}
					}
				}
			}

			for (int i = 0; i < lNbData; i++)
			{
				lock (mUpdated)
				{
					for (int j = 0; j < ((LVSurveillanceData)mUpdated[i]).SurveillanceCount; j++)
					{
						if (((LVSurveillanceData)mUpdated[i])[j].Action == LVReportAction.Add)
						{
							// Raw coordinates are scaled by 1/32767.5 and later shifted by (v + 1)
							// / 2. Example: X = 16383.75 gives 0.5 here and 0.75 after the shift;
							// X = 0 ends at 0.5.
							x = ((LVSurveillanceData)mUpdated[i])[j].Coordinates.X / 32767.5f;
							y = ((LVSurveillanceData)mUpdated[i])[j].Coordinates.Y / 32767.5f;

							// Atan2 in degrees lies in (-180, 180]. Positive angles are truncated;
							// all others give 360 plus the truncated angle. Example: -90.7 gives
							// 360 + (-90) = 270, and exactly 0 takes the second branch and gives
							// 360.
							if (Math.Atan2(y, x) * (180 / Math.PI) == 0) indice = 0;
							
							if (Math.Atan2(y, x) * (180 / Math.PI) > 0)
							{
								indice = (int)(Math.Atan2(y, x) * (180 / Math.PI));
							}
							else
							{
								indice = 180 + (180 + (int)(Math.Atan2(y, x) * (180 / Math.PI)));
							}

							x = (x + 1) / 2;
							y = (y + 1) / 2;

							{
								// A bearing of 0..359 is scaled to a sector index by SectorNumber
								// / 360, so 90 degrees becomes a quarter of SectorNumber; the
								// value 360 is mapped to 1023 instead.
								if (indice != 360) lDataUpdate.indice = (int)(indice * (LVRTSDisplayConstants.SectorNumber / 360f));
								else lDataUpdate.indice = 1023;

								// Every field of the local struct is assigned before it is queued,
								// which C# requires before the struct can be read.
								lDataUpdate.State = ((LVSurveillanceData)mUpdated[i])[j].State;
								lDataUpdate.Track = ((LVSurveillanceData)mUpdated[i])[j].Track;
								lDataUpdate.Orientation = ((LVSurveillanceData)mUpdated[i])[j].Orientation;
								lDataUpdate.X = x;
								lDataUpdate.Y = y;
								lDataUpdate.Id = ((LVSurveillanceData)mUpdated[i])[j].Id;

								lock (mUpdatedForDraw)
								{
									// The struct is boxed into the ArrayList as a copy, so the
									// next loop pass can reuse lDataUpdate without changing queued
									// entries.
									mUpdatedForDraw.Add(lDataUpdate);
								}
							}

						}
						else if (((LVSurveillanceData)mUpdated[i])[j].Action == LVReportAction.Remove && !mHistoryEnabled)
						{
							// Remove reports act only when history is off, and only on the current
							// slot: every marker with the report's Id is disposed and removed. The
							// loop runs backwards so RemoveAt does not shift entries not yet
							// visited.
							int maxCount = 0;
							lock (mLayerVertexList)
							{
								maxCount = mLayerVertexList[mCurrentIteration].Count;
							}

							for (int k = maxCount - 1; k >= 0; k--)
							{
								lock (mLayerVertexList)
								{
									if (((WrapperVertexBuffer)(mLayerVertexList[mCurrentIteration][k])).Id == ((LVSurveillanceData)mUpdated[i])[j].Id)
									{
										((WrapperVertexBuffer)(mLayerVertexList[mCurrentIteration][k])).vertexBuffer?.Dispose();
										((WrapperVertexBuffer)(mLayerVertexList[mCurrentIteration][k])).targetText?.Dispose();
										mLayerVertexList[mCurrentIteration].RemoveAt(k);
									}
								}
							}
						}
					}
				}
			}

			// Only the data read above is dropped. Data that arrived after lNbData was read
			// stays queued.
			lock (mUpdated)
			{
				mUpdated.RemoveRange(0, lNbData);
			}
			//Indicator
			UpdateIndicator();
		}

		protected override IAcqDataProvider InitializeAcq()
		{
			IBasicAcqDataProvider lAcq = null;

			// Creates one provider per acquisition thread, chosen by thread name, for surveillance
			// data or for azimuth data; for any other name it returns null.
			switch (Thread.CurrentThread.Name)
			{
				case "Surveillance":
					lAcq = (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
					lAcq.InitDataReception(typeof(LVSurveillanceData), 96);
					break;
				case "Azimuth":
					lAcq = (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
					lAcq.InitDataReception(typeof(LVAzimuthData), 1);
					break;
			}
			return lAcq;
		}

		/// <summary>
		/// Builds one marker for a queued target and adds it to the current slot. The tag reads 'T'
		/// plus the track number and is placed at the centred target position, shifted by
		/// mBitmapSizeCenter and raised by 0.037.
		/// </summary>
		protected void RefreshDisplay(dataUpdate refreshData, int indice, IDrawingEngine aDrawingEngine)
		{
			mLayerVertex = new WrapperVertexBuffer();
			mLayerVertex.vertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored), 4,
				((RaltaLia.Drawing.D3D.I3DDrawingEngine)aDrawingEngine).GetDevice(),
				mUsage, mLayerFormat, Microsoft.DirectX.Direct3D.Pool.Default);

			mLayerVertex.targetText = ((RaltaLia.Drawing.D3D.I3DDrawingEngine)aDrawingEngine).CreateText("T"+refreshData.Track.ToString(), Color.FromArgb(255,255,255,0),
				(float)(refreshData.X - mBitmapSizeCenter -0.5), (float)(refreshData.Y - mBitmapSizeCenter -0.5)+0.037f);
			mLayerVertex.Coordinates.X = (float)refreshData.X;
			mLayerVertex.Coordinates.Y = (float)refreshData.Y;
			mLayerVertex.Orientation = refreshData.Orientation;
			mLayerVertex.Id = refreshData.Id;

			mLayerVertex.showTag = true;
			mLayerVertex.track = refreshData.Track;

			int iVertex = 0;
			// Older markers of the same track are hidden and dimmed before Add, so only the new
			// marker keeps its tag and full colour.
			DontShowTag(mLayerVertex.track);
			lock (mLayerVertexList)
			{
				iVertex = mLayerVertexList[mCurrentIteration].Add(mLayerVertex);
				VertexBuffer layerBuffer = ((WrapperVertexBuffer)(mLayerVertexList[mCurrentIteration][iVertex])).vertexBuffer;
				// Offset 0 and size 0 lock the whole buffer.
				GraphicsStream data = layerBuffer.Lock(0, 0, LockFlags.NoOverwrite);

				// The four fan vertices are the tip along Orientation, a wing at +135 degrees, a
				// short notch behind at +180 and a wing at +225, all around the centre (X - 0.5, Y
				// - 0.5). Example: Orientation 0 at X = Y = 0.5 puts the tip at about (0.0221, 0)
				// and the notch at (-0.005, 0).
				float x = (float)(Math.Cos(Geometry.DegreeToRadian(refreshData.Orientation)) * TARGET_RADIUS) + (float)(refreshData.X - 0.5f);
				float y = (float)(Math.Sin(Geometry.DegreeToRadian(refreshData.Orientation)) * TARGET_RADIUS) + (float)(refreshData.Y - 0.5f);
				mVertices[0].Color = mTargetColor[refreshData.Track].ToArgb();
				mVertices[0].X = x;
				mVertices[0].Y = y;
				mVertices[0].Z = TARGET_DEPTH;

				x = (float)(Math.Cos(Geometry.DegreeToRadian(refreshData.Orientation + 135)) * TARGET_RADIUS) + (float)(refreshData.X - 0.5f);
				y = (float)(Math.Sin(Geometry.DegreeToRadian(refreshData.Orientation + 135)) * TARGET_RADIUS) + (float)(refreshData.Y - 0.5f);
				mVertices[1].Color = mTargetColor[refreshData.Track].ToArgb();
				mVertices[1].X = x;
				mVertices[1].Y = y;
				mVertices[1].Z = TARGET_DEPTH;

				x = (float)(Math.Cos(Geometry.DegreeToRadian(refreshData.Orientation + 180)) * TARGET_TAIL_RADIUS) + (float)(refreshData.X - 0.5f);
				y = (float)(Math.Sin(Geometry.DegreeToRadian(refreshData.Orientation + 180)) * TARGET_TAIL_RADIUS) + (float)(refreshData.Y - 0.5f);
				mVertices[2].Color = mTargetColor[refreshData.Track].ToArgb();
				mVertices[2].X = x;
				mVertices[2].Y = y;
				mVertices[2].Z = TARGET_DEPTH;

				x = (float)(Math.Cos(Geometry.DegreeToRadian(refreshData.Orientation + 225)) * TARGET_RADIUS) + (float)(refreshData.X - 0.5f);
				y = (float)(Math.Sin(Geometry.DegreeToRadian(refreshData.Orientation + 225)) * TARGET_RADIUS) + (float)(refreshData.Y - 0.5f);
				mVertices[3].Color = mTargetColor[refreshData.Track].ToArgb();
				mVertices[3].X = x;
				mVertices[3].Y = y;
				mVertices[3].Z = TARGET_DEPTH;


				// All four vertices are written in one call before Unlock returns the buffer to
				// the device.
				data.Write(mVertices);
				layerBuffer.Unlock();
			}
		}
		/// <summary>
		/// Creates the initial target vertex buffer
		/// </summary>
		private void BuildLayer()
		{

			// Uses the same four-vertex layout, usage flags and default pool as the marker buffers
			// made in RefreshDisplay, created on the drawing engine's device.
			mLayerVertex = new WrapperVertexBuffer();
			mLayerVertex.vertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored), 4,
			((RaltaLia.Drawing.D3D.I3DDrawingEngine)mDrawingEngine).GetDevice(),
			mUsage, mLayerFormat, Microsoft.DirectX.Direct3D.Pool.Default);
			mLayerVertex.Coordinates = new System.Drawing.PointF(0, 0);

		}
		/// <summary>
		/// Moves to the next history iteration and clears it
		/// </summary>
		private void ChangeIteration()
		{
			// Called from the azimuth thread when the sweep wraps. It advances the slot with
			// wraparound and disposes whatever that slot held, which is the oldest sweep. Example:
			// with 3 iterations, slot 2 moves to 0.
			if (!mHistoryEnabled)
				return;
			int nextIteration = mCurrentIteration + 1;
			if (nextIteration > (mIterationNb - 1))
			{
				nextIteration = 0;
			}
			mCurrentIteration = nextIteration;

			//Remove the old values

			lock (mLayerVertexList)
			{
				for (int i = 0; i < mLayerVertexList[mCurrentIteration].Count; i++)
				{
					((WrapperVertexBuffer)(mLayerVertexList[mCurrentIteration][i])).vertexBuffer?.Dispose();
					((WrapperVertexBuffer)(mLayerVertexList[mCurrentIteration][i])).targetText?.Dispose();
				}
				mLayerVertexList[mCurrentIteration].Clear();
			}
		}
		/// <summary>
		/// remove the out line vertex where track == aTrack
		/// </summary>
		/// <param name="aTrack"></param>
		private void DeleteTrack(int aTrack)
		{
			// Walks every slot backwards so RemoveAt leaves unvisited indexes intact; the nested
			// lock on the same list is allowed because Monitor locks are reentrant.
			for (int i = 0; i < mIterationNb; i++)
			{
				int listCount;
				lock (mLayerVertexList)
				{
					listCount = mLayerVertexList[i].Count;
				for (int j = listCount - 1; j >= 0; j--)
				{
					{
						if (((WrapperVertexBuffer)(mLayerVertexList[i][j])).track == aTrack)
						{
							lock (mLayerVertexList)
							{
								((WrapperVertexBuffer)(mLayerVertexList[i][j])).vertexBuffer?.Dispose();
								((WrapperVertexBuffer)(mLayerVertexList[i][j])).targetText?.Dispose();
								mLayerVertexList[i].RemoveAt(j);
							}
						}
					}
				}
				}
			}
		}
		/// <summary>
		/// Remove tag for the last track, simply pass the bool at false
		/// </summary>
		/// <param name="aTrack"></param>
		private void DontShowTag(int aTrack)
		{
			// Applies to every marker of the track in every slot; markers already dimmed are
			// dimmed again, which rewrites them with the same darker colour because the factor is
			// applied to the base colour.
			for (int i = 0; i < mIterationNb; i++)
			{
				int listCount;
				lock (mLayerVertexList)
				{
					listCount = mLayerVertexList[i].Count;
				for (int j = 0; j < listCount; j++)
				{
					lock (mLayerVertexList)
					{
						if (((WrapperVertexBuffer)(mLayerVertexList[i][j])).track == aTrack)
						{
							((WrapperVertexBuffer)(mLayerVertexList[i][j])).showTag = false;
							MakeColorDarker(i, j);
						}
					}
				}
				}
			}
		}
		/// <summary>
		/// Make the older pin-point darker so that we know it isn't the last on the track
		/// </summary>
		/// <param name="aIteration"></param>
		/// <param name="aIndice"></param>
		private void MakeColorDarker(int aIteration, int aIndice)
		{
			// Factor 0.65 scales each colour channel and truncates the result. Example: a channel
			// of 200 becomes 130. Color.FromArgb with three arguments sets alpha to 255.
			int track = 0;
			float x = 0.0f;
			float y = 0.0f;
			float factor = 0.0f;

			lock (mLayerVertexList)
			{
					// The geometry is rebuilt from the stored Orientation and Coordinates, the
					// same values RefreshDisplay used, so the dimmed marker keeps its shape and
					// place.
					int aOrientation = ((WrapperVertexBuffer)(mLayerVertexList[aIteration][aIndice])).Orientation;
					track = ((WrapperVertexBuffer)(mLayerVertexList[aIteration][aIndice])).track;
					x = ((WrapperVertexBuffer)(mLayerVertexList[aIteration][aIndice])).Coordinates.X;
					y = ((WrapperVertexBuffer)(mLayerVertexList[aIteration][aIndice])).Coordinates.Y;
					factor = 0.65f;

					{
						VertexBuffer layerBuffer = ((WrapperVertexBuffer)(mLayerVertexList[aIteration][aIndice])).vertexBuffer;
						GraphicsStream data = layerBuffer.Lock(0, 0, LockFlags.NoOverwrite);

						float vertXp = (float)(Math.Cos(Geometry.DegreeToRadian(aOrientation)) * TARGET_RADIUS) + x - 0.5f;
						float vertYp = (float)(Math.Sin(Geometry.DegreeToRadian(aOrientation)) * TARGET_RADIUS) + y - 0.5f;
						mVertices[0].Color = (Color.FromArgb((int)(mTargetColor[track].R * factor), (int)(mTargetColor[track].G * factor), (int)(mTargetColor[track].B * factor))).ToArgb();
						mVertices[0].X = vertXp;
						mVertices[0].Y = vertYp;
						mVertices[0].Z = TARGET_DEPTH;

						vertXp = (float)(Math.Cos(Geometry.DegreeToRadian(aOrientation + 135)) * TARGET_RADIUS) + x - 0.5f;
						vertYp = (float)(Math.Sin(Geometry.DegreeToRadian(aOrientation + 135)) * TARGET_RADIUS) + y - 0.5f;
						mVertices[1].Color = (Color.FromArgb((int)(mTargetColor[track].R * factor), (int)(mTargetColor[track].G * factor), (int)(mTargetColor[track].B * factor))).ToArgb();
						mVertices[1].X = vertXp;
						mVertices[1].Y = vertYp;
						mVertices[1].Z = TARGET_DEPTH;

						vertXp = (float)(Math.Cos(Geometry.DegreeToRadian(aOrientation + 180)) * TARGET_TAIL_RADIUS) + x - 0.5f;
						vertYp = (float)(Math.Sin(Geometry.DegreeToRadian(aOrientation + 180)) * TARGET_TAIL_RADIUS) + y - 0.5f;
						mVertices[2].Color = (Color.FromArgb((int)(mTargetColor[track].R * factor), (int)(mTargetColor[track].G * factor), (int)(mTargetColor[track].B * factor))).ToArgb();
						mVertices[2].X = vertXp;
						mVertices[2].Y = vertYp;
						mVertices[2].Z = TARGET_DEPTH;

						vertXp = (float)(Math.Cos(Geometry.DegreeToRadian(aOrientation + 225)) * TARGET_RADIUS) + x - 0.5f;
						vertYp = (float)(Math.Sin(Geometry.DegreeToRadian(aOrientation + 225)) * TARGET_RADIUS) + y - 0.5f;
						mVertices[3].Color = (Color.FromArgb((int)(mTargetColor[track].R * factor), (int)(mTargetColor[track].G * factor), (int)(mTargetColor[track].B * factor))).ToArgb();
						mVertices[3].X = vertXp;
						mVertices[3].Y = vertYp;
						mVertices[3].Z = TARGET_DEPTH;

						data.Write(mVertices);
						layerBuffer.Unlock();
					}
			}


		}

	}
}
