/*
 * Builds and keeps a polar radar picture as one Direct3D vertex buffer per angular sector. Each
 * sector is split along its radius into ArcNumber arcs, and each arc is drawn as two triangles.
 * The constructor picks buffer usage from the device, builds all geometry through InitializeLayer
 * and BuildLayer with every vertex fully transparent, reads the display color and PPI mode, and
 * subscribes OnSettingChanged to several settings. Derived layers change only vertex colors,
 * through RefreshDisplay: they edit the CPU copy in mVertices and write it back into the locked
 * buffer. ResetDisplay blanks every sector and clears the pending-record list mUpdated, which
 * derived classes create and fill.
 */
using System;
using Microsoft.DirectX;

using Microsoft.DirectX.Direct3D;
 using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;
using System.Diagnostics;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	using Application = RaltaLia.Windows.Forms.Application;

	/// <summary>
	/// Summary description for LVRadarLayerPolar.
	/// </summary>
	public abstract class LVRadarLayerPolar : LVRadarLayerAcq
	{
		// layer polar sectors[number]
		protected VertexFormats           mLayerFormat;
		/// <summary>
		/// One buffer per sector, indexed by sector number. An entry is null if its creation failed
		/// or after a derived DeleteLayer, so every user checks for null first.
		/// </summary>
		protected VertexBuffer[]          mLayerVertex; 
		/// <summary>
		/// CPU copy of each sector's vertices, six per arc. Because mUsage includes WriteOnly,
		/// colors are changed here and the whole array is rewritten into the buffer rather than
		/// read back from it.
		/// </summary>
		protected CustomVertex.PositionColored[][] mVertices;
		protected Usage                   mUsage = 0;

		/// <summary>
		/// Maps raw cell values to display intensities; its Max is set by the intensity settings.
		/// </summary>
		protected LVPpiDataIntensityModulator mModulator;
		/// <summary>
		/// Queue of acquisition records waiting to be drawn. It is not created here, so a derived
		/// constructor must assign it before ResetDisplay runs, since ResetDisplay locks it.
		/// </summary>
		protected System.Collections.ArrayList mUpdated;
	    /// <summary>
	    /// ARGB integer of the display color; OnSettingChanged keeps it equal to mMapDisplayColor.
	    /// </summary>
	    protected int mDisplayColor;
		protected int mMapDisplayColor;

		/// <summary>
		/// Private to this class, so derived classes keep their own reference.
		/// </summary>
		private IDrawingEngine mDrawingEngine;

      /// <summary>
      /// Keep track of history option state
      /// </summary>  
      protected bool mHistoryEnabled;

      /// <summary>
      /// Keep track of freeze option state
      /// </summary>  
      protected bool mFreezeEnabled;

		/// <summary>
      /// Keep track of display mode 
      /// </summary>
      protected bool multicolorDisplay;

      /// <summary>
      /// Keep track of display mode 
      /// </summary>
      protected bool colorCoded;

		/// <summary>
		/// aDrawingEngine must be both an I3DDrawingEngine, for the device, and an
		/// LVRadarDisplayPanel, whose Height becomes the display size passed to InitializeLayer.
		/// </summary>
		public LVRadarLayerPolar(IDrawingEngine aDrawingEngine)
		{
			mDrawingEngine = aDrawingEngine;
			// mUsage must be final before InitializeLayer creates the buffers with it.
			mUsage = Usage.Dynamic | Usage.WriteOnly;

			// On a device that uses software vertex processing, buffers are also created with
			// SoftwareProcessing so that they match the device.
			if(((I3DDrawingEngine)aDrawingEngine).GetDevice().CreationParameters.Behavior.SoftwareVertexProcessing == true)
				mUsage |= Usage.SoftwareProcessing;

			InitializeLayer(aDrawingEngine, ((LVRadarDisplayPanel)aDrawingEngine).Height);

			// create modulator
			mModulator = new LVPpiDataIntensityModulator();

			// Both color fields start from the display color; the map color setting is not read
			// here.
			System.Drawing.Color displayColor = (System.Drawing.Color)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_DISPLAY_COLOR].Value;
			mDisplayColor = displayColor.ToArgb();;
			mMapDisplayColor = displayColor.ToArgb();

			//Set the display mode
			if((LVRadarDisplaySettings.PpiMode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_PPI_MODE].Value == LVRadarDisplaySettings.PpiMode.VariableColor)
			{
				// VariableColor means multicolor only, ColorCoded means multicolor and
				// color-coded, and any other mode means single color.
				multicolorDisplay = true;
				colorCoded = false;
			}
			else if((LVRadarDisplaySettings.PpiMode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_PPI_MODE].Value == LVRadarDisplaySettings.PpiMode.ColorCoded)
			{
				multicolorDisplay = true;
				colorCoded = true;
			}
			else
			{
				multicolorDisplay = false;
				colorCoded = false;
			}

			/*******************************************************************
		 	*
		 	* Gestion Settings
		 	*
		 	*******************************************************************/
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_DISPLAY_COLOR].SettingChanged += new EventHandler(OnSettingChanged);
			// Every subscription goes to the virtual OnSettingChanged, so a derived override sees
			// these changes too.
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_MAP_COLOR].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MtdIntensity].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiIntensity].SettingChanged += new EventHandler(OnSettingChanged);
        
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_HISTORY].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_FREEZE].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_PPI_MODE].SettingChanged += new EventHandler(OnSettingChanged);
		}

		/// <summary>
		/// Blanks every sector by setting all 6·ArcNumber vertex colors to transparent black (ARGB
		/// 0) and writing the array back; the geometry itself stays. Each sector has its own try
		/// block, so a failed lock on one sector does not stop the rest.
		/// </summary>
		public override void ResetDisplay()
		{
			int i = 0;
			int j = 0;
			int k;

			for(k = 0 ; k < LVRTSDisplayConstants.SectorNumber ; k++)
			{
				try
				{
					if(mLayerVertex[k] != null)
					{
						// An offset and size of 0 lock the whole buffer.
						GraphicsStream stm = mLayerVertex[k].Lock(0,0,0);
						for(i = 0 ; i < LVRTSDisplayConstants.ArcNumber ; ++i)
		    			{
							// Each arc owns six consecutive vertices; for example, arc 3 is
							// entries 18 to 23.
							j = i * 6;
					
							mVertices[k][j].Color        = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
							j++;
							mVertices[k][j].Color        = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
							j++;
							mVertices[k][j].Color        = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
							j++;
							mVertices[k][j].Color        = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
							j++;
							mVertices[k][j].Color        = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
							j++;
							mVertices[k][j].Color        = System.Drawing.Color.FromArgb(0,0,0, 0).ToArgb();
							j++;
						}

						stm.Write(mVertices[k]);
						mLayerVertex[k].Unlock();
					}
				}
				catch(Exception exc)
				{
					System.Diagnostics.Trace.WriteLine(exc.ToString());
				}
			}

			// Pending records are dropped as well; otherwise the next draw would repaint data from
			// before the reset.
			lock(mUpdated)
			{
				mUpdated.Clear();
			}
		}

		/// <summary>
		/// Converts degrees to radians: Cosinus(90) computes cos(π/2) ≈ 0, and Sinus(90) gives 1.
		/// </summary>
		protected double Cosinus(double iAngle)
		{
			return(Math.Cos(iAngle * 2.0 * 3.141592653589793 / 360.0));
		}

		protected double Sinus(double iAngle)
		{
			return(Math.Sin(iAngle * 2.0 * 3.141592653589793 / 360.0));
		}

		/// <summary>
		/// A derived class recolors sector num from its own pending data and writes mVertices[num]
		/// into vertexBuffer.
		/// </summary>
		protected abstract void RefreshDisplay(VertexBuffer vertexBuffer, int num);

		/// <summary>
		/// Dispatches on the sender's Id, so the sender must be an LVSetting.
		/// </summary>
		protected virtual void OnSettingChanged(object sender, EventArgs args)
		{
			switch(((LVSetting)sender).Id)
			{
				case LVRadarDisplaySettings.KEY_PPI_MODE:
				{
					//Set the display mode
					if((LVRadarDisplaySettings.PpiMode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_PPI_MODE].Value == LVRadarDisplaySettings.PpiMode.VariableColor)
					{
						multicolorDisplay = true;
						colorCoded = false;
					}
					else if((LVRadarDisplaySettings.PpiMode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_PPI_MODE].Value == LVRadarDisplaySettings.PpiMode.ColorCoded)
					{
						multicolorDisplay = true;
						colorCoded = true;
					}
					else
					{
						multicolorDisplay = false;
						colorCoded = false;
					}
				}break;
				// Display and map color mirror each other. Trace for a new color C: mDisplayColor
				// becomes C, and if the map color differs the map setting is set to C. If that
				// raises its change event, the handler sets mMapDisplayColor to C, finds
				// mDisplayColor already equal to C and writes nothing back, so the exchange ends
				// after one round.
				case LVRadarDisplaySettings.KEY_DISPLAY_COLOR :
				{
					System.Drawing.Color value = (System.Drawing.Color)((LVSetting)sender).Value;
					mDisplayColor = value.ToArgb();

					if(mMapDisplayColor != value.ToArgb())
					{
						LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_MAP_COLOR].Value = value;
						mMapDisplayColor = value.ToArgb();
					}
				}break;
				case LVRadarDisplaySettings.KEY_MAP_COLOR :
				{
					System.Drawing.Color value = (System.Drawing.Color)((LVSetting)sender).Value;
					mMapDisplayColor = value.ToArgb();

					if(mDisplayColor != value.ToArgb())
					{
						LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.KEY_DISPLAY_COLOR].Value = value;
						mDisplayColor = value.ToArgb();
					}
				}break;
				// Both intensity settings feed one modulator ceiling: Max = 255 − value × 2.49,
				// truncated. A value of 50 gives 255 − 124.5 = 130.5, stored as 130; a value of 0
				// gives 255.
				case (int)LVRadarDisplaySettings.Setting.MtdIntensity :
				case (int)LVRadarDisplaySettings.Setting.PpiIntensity :
				{
					mModulator.Max = (int)(255.0f - Convert.ToSingle(((LVSetting)sender).Value) * 2.49f);
				}break;
				case LVRadarDisplaySettings.KEY_HISTORY :
				{
					// A value that is neither On nor Off leaves the flag unchanged.
					if((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On)
						mHistoryEnabled = true;
					else if((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.Off)
						mHistoryEnabled = false;
				}break;
				case LVRadarDisplaySettings.KEY_FREEZE :
				{
					if((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On)
						mFreezeEnabled = true;
					else if((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.Off)
						mFreezeEnabled = false;
				}break;
			}
		}

		/// <summary>
		/// Fills the geometry of sector indice in normalized units. NewCenter halves with integer
		/// division: displaySize 600 gives 300/600 = 0.5, and 601 gives 300/601 ≈ 0.4992. Arc a
		/// spans radii a·NewCenter/ArcNumber to (a+1)·NewCenter/ArcNumber, between angles
		/// SectorAngle·s and SectorAngle·(s+1). Subtracting 0.5 afterwards moves the center near
		/// the origin.
		/// </summary>
		private void BuildLayer(object aVertexBuffer, int indice, int displaySize)
		{
			float NewCenter = (float)(displaySize/2) / (float)displaySize;
			int num = 0;
			int s = indice;
			try
			{ 
				// modify vertexbuffer contents
				VertexBuffer vbuf = (VertexBuffer)aVertexBuffer; 
				// Locks the whole buffer, with NoSystemLock.
				GraphicsStream stm = vbuf.Lock(0, 0, LockFlags.NoSystemLock); 

				for(int aIndice = 0 ; aIndice < LVRTSDisplayConstants.ArcNumber ; ++aIndice)
				{
					
					// Per arc, (inner, start angle), (outer, start), (outer, end) form one
					// triangle, and (outer, end), (inner, end), (inner, start) form the other.
					// Together they cover the arc's quad for the TriangleList render.
					mVertices[s][num].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle  * s) * ((double)aIndice * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * s) *   ((double)aIndice * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					// All vertices share the depth 0.5 − 0.00001.
					mVertices[s][num].Z = (float) (0.5F - 0.00001);					
					mVertices[s][num].X -= 0.5f;
					mVertices[s][num].Y -= 0.5f;
					// New geometry starts fully transparent, so nothing shows until a refresh
					// colors it.
					mVertices[s][num].Color        = System.Drawing.Color.FromArgb(0, 0, 0, 0).ToArgb();
					num++;
					
					mVertices[s][num].X =(float) (Cosinus(LVRTSDisplayConstants.SectorAngle * s) *         ((aIndice + 1.0) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Y =(float) (Sinus(LVRTSDisplayConstants.SectorAngle * s) * ((aIndice + 1.0) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Z = (float) (0.5F - 0.00001);
					mVertices[s][num].X -= 0.5f;
					mVertices[s][num].Y -= 0.5f;
					mVertices[s][num].Color        = System.Drawing.Color.FromArgb(0, 0, 0, 0).ToArgb();
					num++;
					
					mVertices[s][num].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * (s+1)) * ((aIndice + 1.0) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * (s+1)) *   ((aIndice + 1.0) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Z = (float) (0.5F - 0.00001);
					mVertices[s][num].X -= 0.5f;
					mVertices[s][num].Y -= 0.5f;
					mVertices[s][num].Color        = System.Drawing.Color.FromArgb(0, 0, 0, 0).ToArgb();
					num++;
					
					mVertices[s][num].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * (s+1)) * ((aIndice + 1.0) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * (s+1)) *   ((aIndice + 1.0) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Z = (float) (0.5F - 0.00001);
					mVertices[s][num].X -= 0.5f;
					mVertices[s][num].Y -= 0.5f;
					mVertices[s][num].Color        = System.Drawing.Color.FromArgb(0, 0, 0, 0).ToArgb();
					num++;
					
					mVertices[s][num].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * (s+1)) * ((aIndice) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * (s+1)) *   ((aIndice) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber) + NewCenter);
					mVertices[s][num].Z = (float) (0.5F - 0.00001);
					mVertices[s][num].X -= 0.5f;
					mVertices[s][num].Y -= 0.5f;
					mVertices[s][num].Color        = System.Drawing.Color.FromArgb(0, 0, 0, 0).ToArgb();
					num++;
					
					mVertices[s][num].X = (float) (Cosinus(LVRTSDisplayConstants.SectorAngle * s) *   ( (aIndice) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber ) + NewCenter);
					mVertices[s][num].Y = (float) (Sinus(LVRTSDisplayConstants.SectorAngle * s) *     ( (aIndice) * NewCenter / (double)LVRTSDisplayConstants.ArcNumber ) + NewCenter);
					mVertices[s][num].Z = (float) (0.5F - 0.00001);
					mVertices[s][num].X -= 0.5f;
					mVertices[s][num].Y -= 0.5f;
					mVertices[s][num].Color        = System.Drawing.Color.FromArgb(0, 0, 0, 0).ToArgb();
					num++;

				}

				// copy vertices
				stm.Write(mVertices[s]);
				vbuf.Unlock();

			}
			catch(Exception exc)
			{
				// A failure is traced and swallowed, and the buffer keeps whatever was already
				// written.
				Trace.WriteLine(exc.ToString());
			}
		}

		/// <summary>
		/// Replaces both arrays, so any colors drawn earlier are lost. The buffers are created in
		/// Pool.Default with 6·ArcNumber vertices each.
		/// </summary>
		protected void InitializeLayer(IDrawingEngine aDrawingEngine, int displaySize)
		{
			mLayerVertex            = new VertexBuffer[LVRTSDisplayConstants.SectorNumber];
			mLayerFormat    = VertexFormats.Diffuse | VertexFormats.Position; 

			Device                             device = ((I3DDrawingEngine)aDrawingEngine).GetDevice();
			
			int                  count;

			mVertices = new CustomVertex.PositionColored[LVRTSDisplayConstants.SectorNumber][];

			for(count = 0 ; count < LVRTSDisplayConstants.SectorNumber ; count++)
				mVertices[count] = new CustomVertex.PositionColored[6 * LVRTSDisplayConstants.ArcNumber];


			// A failure on one sector ends the loop, so later entries of mLayerVertex stay null
			// and their geometry is never built.
			try
			{ 
				for(count = 0 ; count < LVRTSDisplayConstants.SectorNumber ; count++)
				{ 
					// create vertexbuffer
					mLayerVertex[count] = new VertexBuffer(typeof(CustomVertex.PositionColored),                                      6 * LVRTSDisplayConstants.ArcNumber, device, mUsage,mLayerFormat, Microsoft.DirectX.Direct3D.Pool.Default); 

					// Geometry is written right after creation because the new buffer holds no
					// data yet.
					BuildLayer(mLayerVertex[count], count, displaySize);

				}

			}

			catch (Exception exc)
			{
				Trace.WriteLine(exc.ToString());
			}

		}
	}
}
