/*
 * Shows a clutter map as colors on the polar sector geometry of its base class. UpdateData queues
 * incoming LVFftClutterMapData records in mUpdated. Each Draw first runs UpdateForDraw, which
 * turns records into intensity rows (drawList) paired with target sectors (indiceList) under
 * mUpdatedDrawLock. Draw then writes each row into its sector's vertex colors through
 * RefreshDisplay and renders all sectors. When the show-map setting is off, incoming records are
 * discarded, and switching it off also blanks the display.
 */
using System;
using System.Collections;
using System.Threading;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;

using RaltaLia.Acq;
using RaltaLia.SyriLio.BeldaVia.Data;

using RaltaLia;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	using Application = RaltaLia.Windows.Forms.Application;

	/// <summary>
	/// Summary description for LVRadarLayerPolarMap.
	/// </summary>
	public class LVRadarLayerPolarMap : LVRadarLayerPolar
	{
		/// <summary>
		/// Follows KEY_SHOW_MAP; while false, UpdateForDraw drops incoming records.
		/// </summary>
		private bool mDisplayMap;

		private bool mCartesianPresent = false;

		/// <summary>
		/// Parallel queues consumed from the front: drawList[n] is a row of ArcNumber intensities,
		/// and indiceList[n] is the sector that row belongs to.
		/// </summary>
		private struct WrapperUpdatedDraw
		{
			public ArrayList indiceList;
			public ArrayList drawList;
		}

		private WrapperUpdatedDraw mUpdatedDraw;

		/// <summary>
		/// Instances serve only as lock targets guarding mUpdatedDraw, which UpdateForDraw, Draw,
		/// RefreshDisplay, CreateCellMap and ResetDisplay all share.
		/// </summary>
		private class WrapperUpdatedDrawLock
		{
			public int dummy;
		}

		private WrapperUpdatedDrawLock mUpdatedDrawLock = new WrapperUpdatedDrawLock();
		/// <summary>
		/// The base class's reference is private, so this class keeps its own for RecreateLayer.
		/// </summary>
		IDrawingEngine						mDrawingEngine;

		public LVRadarLayerPolarMap(IDrawingEngine aDrawingEngine)
			:base(aDrawingEngine)
		{
			mDrawingEngine = aDrawingEngine;

			// mUpdated is created here, after the base constructor has run.
			mUpdated = new ArrayList();
			mUpdated.Clear();

			mUpdatedDraw.drawList = new ArrayList(1024);
			mUpdatedDraw.indiceList = new ArrayList();

			if((OnOffEnum)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_SHOW_MAP].Value == OnOffEnum.On)
			{
				mDisplayMap = true;
			}
			else
			{
				mDisplayMap = false;
			}

			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_SHOW_MAP].SettingChanged += new EventHandler(OnSettingChanged);
		}

		/// <summary>
		/// Disposes each sector buffer and sets it to null, so a repeat call skips it and
		/// RefreshDisplay's null check skips it until RecreateLayer runs.
		/// </summary>
		public override void DeleteLayer()
		{
			for(int count = 0 ; count < mLayerVertex.Length ; count++)
			{
				if(mLayerVertex[count] != null)
				{
					mLayerVertex[count].Dispose();
					mLayerVertex[count] = null;
				}
			}
		}

		/// <summary>
		/// Rebuilds every buffer and its geometry; all colors restart transparent.
		/// </summary>
		public override void RecreateLayer()
		{
			InitializeLayer(mDrawingEngine,((LVRadarDisplayPanel)mDrawingEngine).Height);
		}

			

		public override void Draw(IDrawingEngine aDrawingEngine)
		{
			System.GC.Collect();

            UpdateForDraw();

			lock(mUpdatedDrawLock)
			{
				// The count is taken once. Each pass refreshes from the head and then removes it,
				// because RefreshDisplay always reads drawList[0].
				int to = mUpdatedDraw.drawList.Count;
					
				for(int j = 0 ; j < to ; j++)
				{
					RefreshDisplay(mLayerVertex[(int)mUpdatedDraw.indiceList[0]], (int)mUpdatedDraw.indiceList[0]);
					mUpdatedDraw.drawList.RemoveAt(0);
					mUpdatedDraw.indiceList.RemoveAt(0);
				}
			}

			for(int count = 0 ; count < LVRTSDisplayConstants.SectorNumber ; count++)
			{
				((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertex[count], mLayerFormat, 2 * LVRTSDisplayConstants.ArcNumber, null, PrimitiveType.TriangleList, true);
			}
		}

		public bool CartesianPresent
		{
			set
			{
				mCartesianPresent = value;
			}
		}

		/// <summary>
		/// The base call blanks the vertices and clears mUpdated; rows already converted but not
		/// yet drawn are then discarded.
		/// </summary>
		public override void ResetDisplay()
		{
			base.ResetDisplay();

			lock(mUpdatedDrawLock)
			{
				mUpdatedDraw.drawList.Clear();
				mUpdatedDraw.indiceList.Clear();
			}
		}
		/// <summary>
		/// Builds a checkerboard of 64 groups × 16 rows = 1024 rows and writes them straight into
		/// buffers 0 to 1023, without using indiceList. Block width comes from KEY_VECTOR_COUNT ×
		/// 100: 180 gives 4 arcs, 360 gives 2, and 720 or anything else gives 1. With width 4,
		/// first-group rows light entries 0–3, 8–11 and so on at 255; the next group starts off, so
		/// 4–7, 12–15 and so on are lit.
		/// </summary>
		protected void CreateCellMap()
		{ 
			// Create a reset map...
			int[] sectorData = new int[LVRTSDisplayConstants.ArcNumber];
			int mVertexCounter;

			bool flag = true;
			bool firstAlley = false;

			int decim = (int)((float)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_VECTOR_COUNT].Value * 100.0f);

			switch(decim)
			{
				case 180 :
				{
					mVertexCounter = 4;
				} break;
				case 360 :
				{
					mVertexCounter = 2;
				} break;
				case 720 :
				{
					mVertexCounter = 1;
				} break;
				default :
				{
					mVertexCounter = 1;
				} break;
			}

			int i;

			for(i = 0 ; i < 64 ; i++)
			{
				if(firstAlley == false)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}

				for(int j = 0 ; j < 16 ; j++)
				{
					for(int k = 0 ; k < 64 / mVertexCounter ; k++)
					{
						for(int aCounter = 0 ; aCounter < mVertexCounter ; aCounter++)
						{
							if(flag == true)
							{
								sectorData[k * mVertexCounter + aCounter] = 255;
							}
						}

						if(flag == true)
						{
							flag = false;
						}
						else
						{
							flag = true;
						}
					}

					lock(mUpdatedDrawLock)
					{
						mUpdatedDraw.drawList.Add(new ArrayList(LVRTSDisplayConstants.ArcNumber));
						((ArrayList)mUpdatedDraw.drawList[mUpdatedDraw.drawList.Count - 1]).AddRange(sectorData);
					}

					// sectorData is reused, so it is cleared after its copy has been queued.
					for(int x = 0 ; x < LVRTSDisplayConstants.ArcNumber ; x++)
					{
						sectorData[x] = 0;
					}

					if(firstAlley == false)
					{
						flag = true;
					}
					else
					{
						flag = false;
					}
				}
		
				// Flips the starting phase for the next group, so neighboring groups are offset by
				// one block.
				if(firstAlley == false)
				{
					firstAlley = true;
				}
				else
				{
					firstAlley = false;
				}
			}

			for(i = 0 ; i < 1024 ; i++)
			{
				RefreshDisplay(mLayerVertex[i], i);
				lock(mUpdatedDrawLock)
				{
					mUpdatedDraw.drawList.RemoveAt(0);
				}
			}
		}

		protected override IAcqDataProvider InitializeAcq()
		{
			IBasicAcqDataProvider dataProvider = (IBasicAcqDataProvider)((RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
			dataProvider.InitDataReception(typeof(LVFftClutterMapData), 64);
			return dataProvider;
		}

		/// <summary>
		/// Needs at least one row in drawList. It writes drawList[0] into sector num and leaves the
		/// row for the caller to remove. A nonzero value v gives (v &lt;&lt; 24) + mDisplayColor,
		/// i.e. v in the alpha byte added to the display color integer; for example, v = 128 adds
		/// 0x80000000. Zero gives 0, which is transparent. FromArgb requires v between 0 and 255.
		/// All six vertices of an arc get the same color, and a null buffer is skipped.
		/// </summary>
		protected override void RefreshDisplay(VertexBuffer vertexBuffer, int num)
		{
			int s = num;
			int vertexIndex = 0;
            
			if(vertexBuffer != null)
			{
				GraphicsStream stm = vertexBuffer.Lock(0, 0, LockFlags.None);

				for(int i = 0 ; i < LVRTSDisplayConstants.ArcNumber ; i++)
				{
					vertexIndex = i * 6;

					lock(mUpdatedDrawLock)
					{
						if(((int)((ArrayList)mUpdatedDraw.drawList[0])[i]) != 0)
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb((int)((ArrayList)mUpdatedDraw.drawList[0])[i],0,0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
						}

						vertexIndex++;

						if(((int)((ArrayList)mUpdatedDraw.drawList[0])[i]) != 0)
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb((int)((ArrayList)mUpdatedDraw.drawList[0])[i],0,0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
						}

						vertexIndex++;

						if(((int)((ArrayList)mUpdatedDraw.drawList[0])[i]) != 0)
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb((int)((ArrayList)mUpdatedDraw.drawList[0])[i],0,0, 0).ToArgb() + mDisplayColor;
						}
						else
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
						}

						vertexIndex++;

						if(((int)((ArrayList)mUpdatedDraw.drawList[0])[i]) != 0)
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb((int)((ArrayList)mUpdatedDraw.drawList[0])[i],0,0, 0).ToArgb() +mDisplayColor;
						}
						else
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
						}
						
						vertexIndex++;

						if(((int)((ArrayList)mUpdatedDraw.drawList[0])[i]) != 0)
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb((int)((ArrayList)mUpdatedDraw.drawList[0])[i],0,0, 0).ToArgb() +mDisplayColor;
						}
						else
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
						}

						vertexIndex++;

						if(((int)((ArrayList)mUpdatedDraw.drawList[0])[i]) != 0)
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb((int)((ArrayList)mUpdatedDraw.drawList[0])[i],0,0, 0).ToArgb() +mDisplayColor;
						}
						else
						{
							mVertices[s][vertexIndex].Color = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
						}

						vertexIndex++;
					}
				}

				stm.Write(mVertices[s]);
				vertexBuffer.Unlock();
			}
		}

		/// <summary>
		/// Queues each record under the lock. Every element must be an LVFftClutterMapData or the
		/// cast throws; an empty array does nothing.
		/// </summary>
		protected override void UpdateData(LVAcqData[] aData)
		{
			if(aData.Length == 0)
			{
				return;
			}

			for(int j = 0 ; j < aData.Length; j++)
			{
				lock(mUpdated) 
				{
					mUpdated.Add((LVFftClutterMapData)aData[j]);
				}
			}
		}

		protected void UpdateForDraw()
		{
			int[] winData = new int[LVRTSDisplayConstants.ArcNumber];
			int currentInd;
			int updatesNb;

			lock(mUpdated)
			{
				updatesNb = mUpdated.Count;
			}

			int v;

			//If the display map is not on
			if(!mDisplayMap && updatesNb > 0)
			{
				// With the map off the queue is emptied. updatesNb was counted before that, but
				// the loop below then finds the list empty and queues nothing.
				lock(mUpdated)
				{
					mUpdated.Clear();
				}
			}

			if(updatesNb < 1)
			{
				return;
			}

			lock(mUpdated)
			{
				for(int k = 0 ; k < mUpdated.Count; k++)
				{
                    // Sector numbers run opposite to buffer indices; a result out of range goes to
                    // the last sector.
                    currentInd = (LVRTSDisplayConstants.SectorNumber - 1) - ((LVFftClutterMapData)mUpdated[0]).Sector;

					if(currentInd < 0 || currentInd >= LVRTSDisplayConstants.SectorNumber)
					{
						currentInd = LVRTSDisplayConstants.SectorNumber - 1;
					}

					// Queues Delta + 1 rows per record, decrementing the index before each one and
					// wrapping at 0. With N = SectorNumber, Sector 0 starts at N−1, so Delta 1
					// queues rows for N−2 and N−3. Sector N−1 starts at 0, which wraps to N−1 and
					// then goes to N−2.
					for(int i2 = 0 ; i2 <= ((LVFftClutterMapData)mUpdated[0]).Delta ; i2++)
					{
						if(currentInd == 0)
						{
							currentInd = LVRTSDisplayConstants.SectorNumber - 1;
						}
						else
						{
							currentInd--;
						}
                        
						// Spreads Size bins over 64 entries: each modulated bin fills 64/Size
						// consecutive entries, so with Size 16, bin 2 fills entries 8–11. Size
						// must be nonzero.
						for(int w = 0 ; w < ((LVFftClutterMapData)mUpdated[0]).Size ; w++)
						{
							for(v = 0 ; v < 64 / ((LVFftClutterMapData)mUpdated[0]).Size ; v++)
							{
		
								winData[w * (64 / ((LVFftClutterMapData)mUpdated[0]).Size) + v] = mModulator[(int)((LVFftClutterMapData)mUpdated[0])[w]];
							}
						}

						lock(mUpdatedDrawLock)
						{
							// AddRange copies winData, so reusing winData for the next row does
							// not alter rows already queued.
							mUpdatedDraw.drawList.Add(new ArrayList(LVRTSDisplayConstants.ArcNumber));
							((ArrayList)mUpdatedDraw.drawList[mUpdatedDraw.drawList.Count - 1]).AddRange(winData);
							mUpdatedDraw.indiceList.Add(currentInd);
						}
					}
		                    
					// The record is removed from the head only after all its rows are queued.
					mUpdated.RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// The base handles the shared settings first. Turning the map off also blanks the vertices
		/// and clears both queues through ResetDisplay.
		/// </summary>
		protected override void OnSettingChanged(object sender, EventArgs args)
		{
			base.OnSettingChanged(sender, args);

			if(((LVSetting)sender).Id == LVRadarDisplaySettings.KEY_SHOW_MAP)
			{
				if((OnOffEnum)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_SHOW_MAP].Value == OnOffEnum.Off)
				{
					mDisplayMap = false;
					ResetDisplay();
				}
				else
				{
					mDisplayMap = true;
				}
			}
		}

	}
}
