using System;
using System.Collections;
using System.Drawing;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;


using RaltaLia.SyriLio.BeldaVia.Data;

using RaltaLia.Acq;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	///  Specific class for PolarPPI layer
	/// </summary>
	public class LVRadarLayerPolarPPI : LVRadarLayerPolar
	{

		private IDrawingEngine mDrawingEngine;

		#region Specifics

		/// <summary>
		///  Azimut of the standard radar
		/// </summary>
		protected float mRadarAzimut;

		/// <summary>
		///  Azimut indicator on the PPI
		/// </summary>
		protected VertexBuffer mAzimutIndicator;

		/// <summary>
		///  List of vertices of the indicator
		/// </summary>
		protected CustomVertex.PositionColored[] mVerticesIndicator;

		/// <summary>
		///  Azimut indication color
		/// </summary>
		protected Color mIndicatorColor;

		/// <summary>
		///  Show / Hide the Azimut Indicator
		/// </summary>
		protected bool mIndicatorShow = true;

		/// <summary>
		///  Last refreshed sector, -1 when none
		/// </summary>
		protected int mLastAzimuth = -1;

		/// <summary>
		///  Show, hide the azimuth sector
		/// </summary>
		protected bool showAzimuthIndicator = true;

		#endregion

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="aDrawingEngine">
		///  The drawing engine for this layer
		/// </param>
		public LVRadarLayerPolarPPI(IDrawingEngine aDrawingEngine) : base(aDrawingEngine)
		{
			
			mDrawingEngine = aDrawingEngine;

			mIndicatorColor = SYRILIODisplayConstants.AzimuthIndicatorColor;

			mUpdated = new ArrayList();
			mUpdated.Clear();

			BuildIndicator(aDrawingEngine);

			// Setting 6 is the azimuth marker show/hide flag; it is read here once at startup and
			// then kept up to date through OnSettingChanged.
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Azimuth_Speed].SettingChanged += new EventHandler(OnSettingChanged);

			if (((LVRadarDisplaySettings.ShowHide)(LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Azimuth_Speed]).Value) == LVRadarDisplaySettings.ShowHide.Hide)
			{
				showAzimuthIndicator = false;
			}
			else
			{
				showAzimuthIndicator = true;
			}
		}


		#region "layer methods"

		/// <summary>
		///  Draw the layer on the screen
		/// </summary>
		/// <param name="aDrawingEngine">
		///  The drawing engine for this layer
		/// </param>
		public override void Draw(IDrawingEngine aDrawingEngine)
		{
			System.GC.Collect();

			lock (mUpdated)
			{
				int i, e;

				e = mUpdated.Count;

				// The count is read once under the lock, and UpdateData must take the same lock to
				// add, so items queued during this draw wait for the next Draw call.
				for (i = 0; i < e; i++)
				{
					// Each pass handles the oldest queued sweep at index 0 and then removes it;
					// RefreshDisplay and the refresh methods read mUpdated[0], so the removal has
					// to come after the refresh or the next sector's data would be drawn here.
					this.RefreshDisplay(mLayerVertex[((LVPpiData)(mUpdated[0])).Azimuth], ((LVPpiData)(mUpdated[0])).Azimuth);

					mUpdated.RemoveAt(0);
				}
			} //END lock (mUpdated)

			// Every sector is rendered on every frame, not only the ones refreshed above; each one
			// carries 2 * ArcNumber triangles because an arc cell is 6 vertices, which makes two
			// triangles.
			for (int i = 0; i < SYRILIODisplayConstants.SectorNumber; i++)
			{
			  ((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertex[i], mLayerFormat, 2 * SYRILIODisplayConstants.ArcNumber, null, PrimitiveType.TriangleList, true);
			}  

			if (showAzimuthIndicator)
			{
				if ((mAzimutIndicator != null) && mIndicatorShow)
				{
					((I3DDrawingEngine)aDrawingEngine).Render(mAzimutIndicator, CustomVertex.PositionColored.Format,
											  1, null, PrimitiveType.TriangleList, false);
				}//END ((mAzimutIndicator != null) && mIndicatorShow)
			}
		}//END Draw(IDrawingEngine aDrawingEngine)
		
		public override void ResetDisplay()
		{
			// A reset clears the gap-fill reference so that the first sector after it does not
			// refresh a stale range.
			mLastAzimuth = -1;

			base.ResetDisplay();
		}//END ResetDisplay()

		
		public override void DeleteLayer()
		{
			if (mAzimutIndicator != null)
			{
				mAzimutIndicator.Dispose();
				mAzimutIndicator = null;
			}
			
			for (int i = 0; i < mLayerVertex.Length; i++)
			{
				if (mLayerVertex[i] != null)
				{
					mLayerVertex[i].Dispose();
					mLayerVertex[i] = null;
				}
			}
			
			mLastAzimuth = -1;
		}//END DeleteLayer()

		public override void RecreateLayer()
		{
			BuildIndicator(mDrawingEngine);

			InitializeLayer(mDrawingEngine, ((LVRadarDisplayPanel)mDrawingEngine).Height);
			
			mLastAzimuth = -1;
		}//END RecreateLayer()

		#endregion

		/// <summary>
		///  update indicator
		/// </summary>
		protected void UpdateIndicator()
		{
			//Azimut indicator is a triangle
			if (mAzimutIndicator != null)
			{
				GraphicsStream stm = mAzimutIndicator.Lock(0, 0,
					LockFlags.NoOverwrite);

				mVerticesIndicator[0].Color = mIndicatorColor.ToArgb();
				// The marker is a triangle: two base corners at radius 0.515, 1.3 degrees on each
				// side of the azimuth, and a tip at radius 0.5, so it points inward from just
				// outside the sweep edge.
				mVerticesIndicator[0].X = (float)(0.515f * Cosinus(mRadarAzimut - 1.3f));
				mVerticesIndicator[0].Y = (float)(0.515f * Sinus(mRadarAzimut - 1.3f));
				mVerticesIndicator[0].Z = 0.49996f;

				mVerticesIndicator[1].Color = mIndicatorColor.ToArgb();
				mVerticesIndicator[1].X = (float)(0.515f * Cosinus(mRadarAzimut + 1.3f));
				mVerticesIndicator[1].Y = (float)(0.515f * Sinus(mRadarAzimut + 1.3f));
				mVerticesIndicator[1].Z = 0.49996f;
				
				mVerticesIndicator[2].Color = mIndicatorColor.ToArgb();
				mVerticesIndicator[2].X = (float)(0.5f * Cosinus(mRadarAzimut));
				mVerticesIndicator[2].Y = (float)(0.5f * Sinus(mRadarAzimut));
				mVerticesIndicator[2].Z = 0.49996f;


				stm.Write(mVerticesIndicator);
				mAzimutIndicator.Unlock();
			}//END (mAzimutIndicator != null)
		}//END UpdateIndicator()
		
		/// <summary>
		///  Update the date received
		/// </summary>
		/// <param name="aData">
		///  the data to update
		/// </param>
		protected override void UpdateData(LVAcqData[] aData)
		{
			for (int i = 0; i < aData.Length; i++)
			{
				lock (mUpdated)
				{
					mUpdated.Add((LVPpiData)aData[i]);
				} //END lock (mUpdated)
			}//END for (int i = 0 ; i < aData.Length ; i ++)
		}//END UpdateData(LVAcqData[] data)

		protected override IAcqDataProvider InitializeAcq()
		{
			IBasicAcqDataProvider iSDP = (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
			
			iSDP.InitDataReception(typeof(LVPpiData), 1024);
			
			return iSDP;
		}//END InitializeAcq()

		#region "Refresh functions"
		
		/// <summary>
		///  Select the right refresh method
		/// </summary>
		/// <param name="vertexBuffer">
		///  The vertice buffer to refresh
		/// </param>
		/// <param name="num">
		///  The sector number
		/// </param>
		protected override void RefreshDisplay(VertexBuffer vertexBuffer, int num)
		{
			int nbSector = SYRILIODisplayConstants.NbFilledSector;

			if (!mFreezeEnabled)
			{
				if (mHistoryEnabled)
				{
					if (mLastAzimuth > -1)
					{
						//Heavy rotation
						if (mLastAzimuth > num && ((mLastAzimuth - nbSector) < num))
						{		
							//Updating in reverse order
							for (int j = mLastAzimuth - 1; j > num; j--)
							{
								if (multicolorDisplay)
								{
									RefreshDisplayMultiColorHistory(mLayerVertex[j], j);
								}
								else
								{
									RefreshDisplayHistory(mLayerVertex[j], j);
								}
							}//END for (int j = mLastAzimuth - 1; j > num; j --)
						}//END (mLastAzimuth > num) && (mLastAzimuth - nbSector < num)
						else if (!(mLastAzimuth == num) && SYRILIODisplayConstants.SectorNumber - num + mLastAzimuth < nbSector)
						{
							//Going down to begin of the list
							for (int j = mLastAzimuth - 1; j >= 0; j--)
							{
								if (multicolorDisplay)
								{
									RefreshDisplayMultiColorHistory(mLayerVertex[j], j);
								}
								else
								{
									RefreshDisplayHistory(mLayerVertex[j], j);
								}
							}//END for (...)

							//Resume at end of list
							for (int j = SYRILIODisplayConstants.SectorNumber - 1; j > num; j--)
							{
								if (multicolorDisplay)
								{
									RefreshDisplayMultiColorHistory(mLayerVertex[j], j);
								}
								else
								{
									RefreshDisplayHistory(mLayerVertex[j], j);
								}
							}//END for (...)
						}//END else if (...)
					}

					if (multicolorDisplay)
					{
						RefreshDisplayMultiColorHistory(vertexBuffer, num);
					}
					else
					{
						RefreshDisplayHistory(vertexBuffer, num);
					}
	
					// mLastAzimuth is the reference point for the gap fill on the next call; -1
					// turns the gap fill off for that call.
					mLastAzimuth = num;
				}
				else
				{
					if (mLastAzimuth > -1)
					{
						//Heavy rotation
						if (mLastAzimuth > num && ((mLastAzimuth - nbSector) < num))
						{		
							//Updating in reverse order
							for (int j = mLastAzimuth - 1; j > num; j--)
							{
								if (multicolorDisplay)
								{
									RefreshDisplayMultiColor(mLayerVertex[j], j);
								}
								else
								{
									RefreshDisplayNormal(mLayerVertex[j], j);
								}
							}//END for (int j = mLastAzimuth - 1; j > num; j --)
						}//END (mLastAzimuth > num) && (mLastAzimuth - nbSector < num)
						else if (!(mLastAzimuth == num) && SYRILIODisplayConstants.SectorNumber - num + mLastAzimuth < nbSector)
						{
							//Going down to begin of the list
							for (int j = mLastAzimuth - 1; j >= 0; j--)
							{
								if (multicolorDisplay)
								{
									RefreshDisplayMultiColor(mLayerVertex[j], j);
								}
								else
								{
									RefreshDisplayNormal(mLayerVertex[j], j);
								}
							}//END for (...)

							//Resume at end of list
							for (int j = SYRILIODisplayConstants.SectorNumber - 1; j > num; j--)
							{
								if (multicolorDisplay)
								{
									RefreshDisplayMultiColor(mLayerVertex[j], j);
								}
								else
								{
									RefreshDisplayNormal(mLayerVertex[j], j);
								}
							}//END for (...)
						}//END else if (...)
					}

					if (multicolorDisplay)
					{
						RefreshDisplayMultiColor(vertexBuffer, num);
					}
					else
					{
						RefreshDisplayNormal(vertexBuffer, num);
					}
					
					mLastAzimuth = num;
				}
			}
			else
			{
				// While frozen no sector is rewritten, and clearing the last azimuth stops the
				// first refresh after the freeze from filling the whole gap.
				mLastAzimuth = -1;
			}//END !mFreezeEnabled

			lock (mUpdated)
			{
				// The azimuth is taken from the queued head, which is the sweep being drawn, and
				// turned into degrees; for example, sector 90 of 360 gives 90.0.
				mRadarAzimut = (((LVPpiData)(mUpdated[0])).Azimuth) * 360.0f / SYRILIODisplayConstants.SectorNumber;
			}//END lock (mUpdated)
			
			UpdateIndicator();
		}//END RefreshDisplay(...)


		/// <summary>
		///  Refresh sector with the standard method
		/// </summary>
		/// <param name="vertexBuffer">
		///  The vertice buffer to refresh
		/// </param>
		/// <param name="num">
		///  The sector number
		/// </param>
		protected void RefreshDisplayNormal(VertexBuffer vertexBuffer, int num)
		{
			int vertNum = num;
			int bufNum = 0;

			if (vertexBuffer != null)
			{
				GraphicsStream stm = vertexBuffer.Lock(0, 0,
												 LockFlags.None);

				for (int i = 0; i < SYRILIODisplayConstants.ArcNumber; i++)
				{

					// Each arc cell has 6 vertices in a row, so cell i starts at vertex 6 * i, and
					// all six get the same colour.
					bufNum = 6 * i;

					lock (mUpdated)
					{
						// A zero echo value gives a fully transparent vertex. Any other value uses
						// the modulator entry as alpha, added to the base display colour.
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
					}
				}//END for (int i = 0 ; i < ArcNumber ; i ++)

				// The whole vertex array for the sector is written back, so the cached mVertices
				// always matches the GPU buffer.
				stm.Write(mVertices[vertNum]);
				vertexBuffer.Unlock();
			}//END (vertexBuffer != null)

		}//END RefreshDisplayNormal(int num)

		protected System.Drawing.Color GetMultiColor(int aValue)
		{
			// Echo values are grouped in steps of 8 to pick a palette entry: 0 is black, 8 to 15
			// use entry 1, and anything past the end of the palette uses the last entry.
			int valueMulti = (aValue / 8);

			if (colorCoded) //colorcoded
			{
				if (aValue == 0)
				{
					return Color.Black;
				}
				else if (valueMulti<SYRILIODisplayConstants.MultiColors.Length) 
				{						
					// The range check uses the length of MultiColors even for the ColorCoded
					// table, so both tables need at least that many entries.
					return SYRILIODisplayConstants.ColorCoded[valueMulti];
				}
				else
				{
					return SYRILIODisplayConstants.ColorCoded[SYRILIODisplayConstants.MultiColors.Length-1];
				}
			}//END colorCoded
			else //relativeRadar
			{
				if (aValue == 0)
				{
					return Color.Black;
				}
				else if (valueMulti<SYRILIODisplayConstants.MultiColors.Length) 
				{						
					return SYRILIODisplayConstants.MultiColors[valueMulti];
				}
				else
				{
					return SYRILIODisplayConstants.MultiColors[SYRILIODisplayConstants.MultiColors.Length-1];
				}
			}//END relativeRadar
		}//END GetMultiColor(int aValue)

		protected bool IsHigherColor(System.Drawing.Color aColor, System.Drawing.Color aRefColor)
		{
			int iColorPos = -1;
			int iRefColorPos = -1;

			// Black never wins. Colours that are not in MultiColors keep position -1, so any
			// listed colour ranks higher than an unlisted one.
			if (aColor == System.Drawing.Color.Black)
			{
				return false;
			}

			for (int i = 0; i < SYRILIODisplayConstants.MultiColors.Length; i++)
			{
				if (aColor == SYRILIODisplayConstants.MultiColors[i])
				{
					iColorPos = i;
				}

				if (aRefColor == SYRILIODisplayConstants.MultiColors[i])
				{
					iRefColorPos = i;
				}
			}

			if (iColorPos > iRefColorPos)
			{
				return true;
			}
			else
			{
				return false;
			}
		}//END IsHigherColor(System.Drawing.Color aColor, System.Drawing.Color aRefColor)

		/// <summary>
		///  Refresh sector with the multi color method, without history
		/// </summary>
		/// <param name="vertexBuffer">
		///  The vertice buffer to refresh
		/// </param>
		/// <param name="num">
		///  The sector number
		/// </param>
		protected void RefreshDisplayMultiColor(VertexBuffer vertexBuffer, int num)
		{

			int vertNum = num;
			int bufNum = 0;

			System.Drawing.Color aColor;

			if (vertexBuffer != null)
			{
				GraphicsStream stm = vertexBuffer.Lock(0, 0,
												 LockFlags.None);

				for (int i = 0; i < SYRILIODisplayConstants.ArcNumber; i++)
				{

					bufNum = 6 * i;

					lock (mUpdated)
					{
						aColor = GetMultiColor(((LVPpiData)(mUpdated[0]))[i]);

						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = aColor.ToArgb();
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = aColor.ToArgb();
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = aColor.ToArgb();
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = aColor.ToArgb();
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = aColor.ToArgb();
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
						if (((LVPpiData)(mUpdated[0]))[i] != 0)
						{
							mVertices[vertNum][bufNum].Color = aColor.ToArgb();
						}
						else
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb(0, 0, 0, 0).ToArgb();
						}
					
						bufNum++;
					}
				}//END for (int i = 0 ; i < ArcNumber ; i ++)

				stm.Write(mVertices[vertNum]);
				vertexBuffer.Unlock();
			}//END (vertexBuffer != null)

		}//END RefreshDisplayMultiColor(VertexBuffer vertexBuffer, int num)

		/// <summary>
		///  Refresh sector with the multi color with history method
		/// </summary>
		/// <param name="vertexBuffer">
		///  The vertice buffer to refresh
		/// </param>
		/// <param name="num">
		///  The sector number
		/// </param>
		protected void RefreshDisplayMultiColorHistory(VertexBuffer vertexBuffer, int num)
		{

			int vertNum = num;
			int bufNum = 0;

			System.Drawing.Color aColor;

			if (vertexBuffer != null)
			{
				GraphicsStream stm = vertexBuffer.Lock(0, 0,
												 LockFlags.None);

				for (int i = 0; i < SYRILIODisplayConstants.ArcNumber; i++)
				{

					bufNum = 6 * i;

					lock (mUpdated)
					{
						aColor = GetMultiColor(((LVPpiData)(mUpdated[0]))[i]);
					}

					// With history on, a vertex only moves up the palette order and keeps its
					// strongest colour until a reset.
					if (IsHigherColor(aColor, System.Drawing.Color.FromArgb(mVertices[vertNum][bufNum].Color)))
					{
						mVertices[vertNum][bufNum].Color = aColor.ToArgb();
					}
					
					bufNum++;
					if (IsHigherColor(aColor, System.Drawing.Color.FromArgb(mVertices[vertNum][bufNum].Color)))
					{
						mVertices[vertNum][bufNum].Color = aColor.ToArgb();
					}

					bufNum++;
					if (IsHigherColor(aColor, System.Drawing.Color.FromArgb(mVertices[vertNum][bufNum].Color)))
					{
						mVertices[vertNum][bufNum].Color = aColor.ToArgb();
					}

					bufNum++;
					if (IsHigherColor(aColor, System.Drawing.Color.FromArgb(mVertices[vertNum][bufNum].Color)))
					{
						mVertices[vertNum][bufNum].Color = aColor.ToArgb();
					}

					bufNum++;
					if (IsHigherColor(aColor, System.Drawing.Color.FromArgb(mVertices[vertNum][bufNum].Color)))
					{
						mVertices[vertNum][bufNum].Color = aColor.ToArgb();
					}

					bufNum++;
					if (IsHigherColor(aColor, System.Drawing.Color.FromArgb(mVertices[vertNum][bufNum].Color)))
					{
						mVertices[vertNum][bufNum].Color = aColor.ToArgb();
					}

					bufNum++;
					
				}//END for (int i = 0 ; i < ArcNumber ; i ++)

				stm.Write(mVertices[vertNum]);
				vertexBuffer.Unlock();
			}//END (vertexBuffer != null)

		}//END RefreshDisplayMultiColorHistory(...)
		
		/// <summary>
		///  Refresh sector with the history method
		/// </summary>
		/// <param name="vertexBuffer">
		///  The vertice buffer to refresh
		/// </param>
		/// <param name="num">
		///  The sector number
		/// </param>
		protected void RefreshDisplayHistory(VertexBuffer vertexBuffer, int num)
		{

			int vertNum = num;
			int bufNum = 0;

			if (vertexBuffer != null)
			{
				GraphicsStream stm = vertexBuffer.Lock(0, 0,
												 LockFlags.None);

				for (int i = 0; i < SYRILIODisplayConstants.ArcNumber; i++)
				{

					bufNum = 6 * i;

					lock (mUpdated)
					{
						// Dividing the unsigned ARGB value by 0x1000000 gives its alpha byte, so a
						// vertex is only brightened, never dimmed, while history is on.
						if ((int)mModulator[((LVPpiData)(mUpdated[0]))[i]] > (int)((uint)mVertices[vertNum][bufNum].Color / 0x1000000))
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
					
						bufNum++;
						if ((int)mModulator[((LVPpiData)(mUpdated[0]))[i]] > (int)((uint)mVertices[vertNum][bufNum].Color / 0x1000000))
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
					
						bufNum++;
						if ((int)mModulator[((LVPpiData)(mUpdated[0]))[i]] > (int)((uint)mVertices[vertNum][bufNum].Color / 0x1000000))
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
					
						bufNum++;
						if ((int)mModulator[((LVPpiData)(mUpdated[0]))[i]] > (int)((uint)mVertices[vertNum][bufNum].Color / 0x1000000))
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
					
						bufNum++;
						if ((int)mModulator[((LVPpiData)(mUpdated[0]))[i]] > (int)((uint)mVertices[vertNum][bufNum].Color / 0x1000000))
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
					
						bufNum++;
						if ((int)mModulator[((LVPpiData)(mUpdated[0]))[i]] > (int)((uint)mVertices[vertNum][bufNum].Color / 0x1000000))
						{
							mVertices[vertNum][bufNum].Color = Color.FromArgb((int)mModulator[((LVPpiData)(mUpdated[0]))[i]], 0, 0, 0).ToArgb() + mDisplayColor;
						}
					
						bufNum++;
					}
				}//END for (int i = 0 ; i < ArcNumber ; i ++)

				stm.Write(mVertices[vertNum]);
				vertexBuffer.Unlock();
			}//END (vertexBuffer != null)

		}//END RefreshDisplayHistory(VertexBuffer vertexBuffer, int num)

		#endregion

		#region "Azimut indicator methods"

		/// <summary>
		///  Build the azimut indicator
		/// </summary>
		/// <param name="aDrawingEngine">
		///  the drawing engine
		/// </param>
		protected void BuildIndicator(IDrawingEngine aDrawingEngine)
		{
			// The buffer is in Pool.Default, so it is lost when the device is lost; DeleteLayer
			// and RecreateLayer dispose and rebuild it for that reason.
			mAzimutIndicator = 
				new VertexBuffer(
					typeof(CustomVertex.PositionColored),
					3,
					((I3DDrawingEngine)aDrawingEngine).GetDevice(), 
					mUsage,
					CustomVertex.PositionColored.Format,
					Pool.Default);
			
			GraphicsStream stm = mAzimutIndicator.Lock(0, 0,
				LockFlags.NoOverwrite);
			
			mVerticesIndicator = new CustomVertex.PositionColored[3];

			mVerticesIndicator[0].Color = mIndicatorColor.ToArgb();
			// All three vertices start at the same point, so the triangle has no area and nothing
			// shows until UpdateIndicator first runs.
			mVerticesIndicator[0].X = (float)(0.515f * Cosinus(90.0));
			mVerticesIndicator[0].Y = (float)(0.515f * Sinus(90.0));
			mVerticesIndicator[0].Z = 0.49996f;

			mVerticesIndicator[1].Color = mIndicatorColor.ToArgb();
			mVerticesIndicator[1].X = (float)(0.515f * Cosinus(90.0));
			mVerticesIndicator[1].Y = (float)(0.515f * Sinus(90.0));
			mVerticesIndicator[1].Z = 0.49996f;
				
			mVerticesIndicator[2].Color = mIndicatorColor.ToArgb();
			mVerticesIndicator[2].X = (float)(0.5f * Cosinus(90.0));
			mVerticesIndicator[2].Y = (float)(0.5f * Sinus(90.0));
			mVerticesIndicator[2].Z = 0.49996f;
			
			stm.Write(mVerticesIndicator);
			mAzimutIndicator.Unlock();
		}//END BuildIndicator()

		#endregion

		protected override void OnSettingChanged(object sender, EventArgs args)
		{
			base.OnSettingChanged(sender, args);

			if (((LVSetting)sender).Id == (int)LVRadarDisplaySettings.Setting.Azimuth_Speed)
			{
				if ((LVRadarDisplaySettings.ShowHide)((LVSetting)sender).Value == LVRadarDisplaySettings.ShowHide.Hide)
				{
					showAzimuthIndicator = false;
				}
				else
				{
					showAzimuthIndicator = true;
				}
			}
		}//END OnSettingChanged(...)

	}//END Class LVRadarLayerPolarPPI

}//END Namespace RaltaLia.SyriLio.LVRadarDisplay
