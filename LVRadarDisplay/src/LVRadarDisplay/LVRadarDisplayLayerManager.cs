/*
 * Owns the drawing layers of the radar view and decides which of them are drawn. InitLayers
 * creates the layer set for the instrument type returned by GetApp, and mDisplayList holds the
 * active subset. Settings events for mode, surveillance and background call ActivateMode or
 * ActivateLayer to change that subset. Draw walks the list under mDisplayMutex, the same mutex
 * each of those changes takes, so a frame never sees the list half-edited. The manager must be
 * built after the application's settings exist, because the constructor subscribes to four of
 * them.
 */
using System;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.Drawing.D3D;
using RaltaLia.Drawing;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	
	public class LVRadarDisplayLayerManager
	{

		/// <summary>
		/// The numeric values are both the keys of mLayerList and the sort keys of mDisplayList, so
		/// they set the drawing order: Background first, Grid after the radar data layers, and the
		/// info text last.
		/// </summary>
		public enum Layer : int
		{
			Background,
			Ppi,
			Fft,
			Mtd,
			Surveillance,
			Grid,
			InfoDigital,
			InfoAnalog
		}

		private I3DDrawingEngine mDrawingEngine;
		/// <summary>
		/// Set while a frame is being drawn; it is guarded by mIsDrawingLock, not by the mutex.
		/// </summary>
		private bool mIsDrawing;
		/// <summary>
		/// Stays false until InitLayers finishes, and Draw refuses to run before then.
		/// </summary>
		private bool mIsReady;
		/// <summary>
		/// Every layer created for this instrument, keyed by the int value of Layer.
		/// </summary>
		private Hashtable mLayerList = new Hashtable();
		/// <summary>
		/// Active layers keyed by Layer; a SortedList keeps them in enum order no matter in what
		/// order they are activated.
		/// </summary>
		private SortedList mDisplayList = new SortedList(7);
		private Mutex mDisplayMutex = new Mutex();

		//needed for lock(mIsDrawingLock)
		private object mIsDrawingLock = new object();
		//---------------------------------------------------
		//       Begin Methods
		//---------------------------------------------------
		public LVRadarDisplayLayerManager(I3DDrawingEngine DrawingEngine)
		{
			this.mDrawingEngine = DrawingEngine;
			this.InitLayers();
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.MODE_ENUM].SettingChanged += new System.EventHandler(this.OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.ANALOGSURVILLANCE_ENUM].SettingChanged += new System.EventHandler(this.OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.BACKGROUND_ENUM].SettingChanged += new System.EventHandler(this.OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.BACKGROUNDCOLOR_ENUM].SettingChanged += new System.EventHandler(this.OnSettingChanged);			
		}

		/// <summary>
		/// Returns null for a layer that InitLayers did not create for this instrument type, such
		/// as Mtd on an analog display.
		/// </summary>
		public LVRadarLayer GetLayer(Layer layer)
		{
			return ((LVRadarLayer)this.mLayerList[((int)layer)]);
		}

		public void Draw(IDrawingEngine drawingEngine)
		{
			lock(this.mIsDrawingLock)
			{
				// A second call that arrives while a frame is in progress is dropped, not queued.
				if (this.mIsDrawing)
				{
					Trace.WriteLine("LVRadarDisplayLayerManager.Draw discarted.");
					return;
				}
				else if (!this.mIsReady)
				{
					Trace.WriteLine("Layers not ready.");
					return;
				}
				this.mIsDrawing = true;
			}
			// The mutex is held for the whole pass, so ActivateLayer cannot add or remove layers
			// during the iteration.
			this.mDisplayMutex.WaitOne();		
			for (int i = 0; i < this.mDisplayList.Count; i++)
			{
				((LVRadarLayer)this.mDisplayList.GetByIndex(i)).Draw(drawingEngine);
			}
			this.mDisplayMutex.ReleaseMutex();
			lock(this.mIsDrawingLock)
			{
				this.mIsDrawing = false;
			}
		}

		public void DeleteLayers() 
		{
			foreach (LVRadarLayer mLayer in this.mLayerList.Values)
			{
				if (mLayer != null)
				{
					mLayer.DeleteLayer();
				}
			}
		}

		public void RecreateLayers()
		{
			foreach (LVRadarLayer mLayer in this.mLayerList.Values)
			{
				if (mLayer != null)
				{
					mLayer.RecreateLayer();
				}
			}
		}

		#region Event Handling --------------------------------------
		/// <summary>
		/// Mode and surveillance changes both recompute the layer set from the current values of
		/// both settings, so a change to either one is enough to trigger it.
		/// </summary>
		protected void OnSettingChanged(object sender, System.EventArgs args)
		{
			int settingId = ((LVSetting)sender).Id;
			switch (settingId)
			{
				case LVRadarDisplaySettings.MODE_ENUM :
				case LVRadarDisplaySettings.ANALOGSURVILLANCE_ENUM:
					this.ActivateMode((LVRadarDisplaySettings.Mode)((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[LVRadarDisplaySettings.MODE_ENUM].Value, (EnabledDisabledEnum)((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[LVRadarDisplaySettings.ANALOGSURVILLANCE_ENUM].Value);
					break;
				case LVRadarDisplaySettings.BACKGROUND_ENUM:
					// The background layer can be switched only while a background color is set.
					// Without a color, an On value is forced back to Off and an error dialog is
					// shown.
					if (((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[LVRadarDisplaySettings.BACKGROUNDCOLOR_ENUM].Value.ToString() != "")
					{
						this.mDisplayMutex.WaitOne();							
						if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On)
						{
							this.ActivateLayer(Layer.Background, true);
						}
						else if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.Off)
						{
							this.ActivateLayer(Layer.Background, false);
						}
						this.mDisplayMutex.ReleaseMutex();
					}				
					else
					{
						if ((OnOffEnum)((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[LVRadarDisplaySettings.BACKGROUND_ENUM].Value != OnOffEnum.Off)
						{
							((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[LVRadarDisplaySettings.BACKGROUND_ENUM].SetValueFromUI(OnOffEnum.Off.ToString());
							LVErrorMessageBox noBackDialog = new LVErrorMessageBox(LVLanguage.GetText("LKEY_131",Assembly.GetExecutingAssembly()));
							noBackDialog.ShowDialog();
						}
					}
					break;
				case LVRadarDisplaySettings.BACKGROUNDCOLOR_ENUM:
					// Clearing the color while the background is on hides the layer first and then
					// sets the setting to Off.
					if (((LVSetting)sender).Value.ToString() == "" && (OnOffEnum)((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[LVRadarDisplaySettings.BACKGROUND_ENUM].Value != OnOffEnum.Off)
					{
						//Si la settings couleur du fonds devient vide et que le On/Off du fond est a On, on met le on off du fond a Off
						this.mDisplayMutex.WaitOne();							
						this.ActivateLayer(Layer.Background,false);
						this.mDisplayMutex.ReleaseMutex();
						((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[LVRadarDisplaySettings.BACKGROUND_ENUM].SetValueFromUI(OnOffEnum.Off.ToString());
					}
					break;
			}
			
		}

		#endregion

		/// <summary>
		/// In PPI mode, Ppi is the only one of the four data layers that is active. In MTD mode,
		/// Mtd and Fft are active when surveillance is disabled, and Surveillance alone is active
		/// when it is enabled. Any other mode value leaves the list unchanged.
		/// </summary>
		private void ActivateMode(LVRadarDisplaySettings.Mode mode, EnabledDisabledEnum surveillance)
		{
			this.mDisplayMutex.WaitOne();
			switch (mode)
			{
				case LVRadarDisplaySettings.Mode.PPI :
					this.ActivateLayer(Layer.Ppi,true);
					this.ActivateLayer(Layer.Mtd,false);
					this.ActivateLayer(Layer.Fft,false);
					this.ActivateLayer(Layer.Surveillance,false);
					break;
				case LVRadarDisplaySettings.Mode.MTD :
					if (surveillance == EnabledDisabledEnum.Disabled)
					{
						//on affiche la MTD
						ActivateLayer(Layer.Ppi,false);
						ActivateLayer(Layer.Mtd,true);
						ActivateLayer(Layer.Fft, true);
						ActivateLayer(Layer.Surveillance,false);
					}
					else
					{
						//on active la surveillance						
						ActivateLayer(Layer.Ppi,false);
						ActivateLayer(Layer.Mtd,false);
						ActivateLayer(Layer.Fft, false);
						ActivateLayer(Layer.Surveillance,true);
					}					
					break;
			}
			this.mDisplayMutex.ReleaseMutex();
		}

		/// <summary>
		/// Callers hold mDisplayMutex. Enabling a layer resets its display, resumes the acquisition
		/// thread of layers derived from LVRadarLayerAcq and adds the layer once. Disabling removes
		/// the layer, which does nothing if it is absent, and then suspends that thread.
		/// </summary>
		private void ActivateLayer(Layer layer, bool state)
		{
			if (state)
			{
				GetLayer(layer).ResetDisplay();
				if (GetLayer(layer).GetType().IsSubclassOf(typeof(LVRadarLayerAcq)))
				{
					((LVRadarLayerAcq)GetLayer(layer)).ResumeThread();
				}
				if (!this.mDisplayList.Contains(layer))
				{
					this.mDisplayList.Add(layer, GetLayer(layer));
				}
			}
			else
			{
				this.mDisplayList.Remove(layer);
				if (GetLayer(layer).GetType().IsSubclassOf(typeof(LVRadarLayerAcq)))
				{
					((LVRadarLayerAcq)GetLayer(layer)).SuspendThread();
				}
			}
		}

		/// <summary>
		/// Analog and tracking displays get info, background, Ppi and grid layers, and digital
		/// displays add Fft, Mtd and surveillance. Only grid, info and Ppi start active, and
		/// mIsReady is set even when the instrument matches none of these types.
		/// </summary>
		private void InitLayers()
		{	
			this.mDisplayMutex.WaitOne();
			if (LVRadarDisplay.GetApp() is LVRadarDisplayAnalogic || LVRadarDisplay.GetApp() is LVRadarDisplayTracking)
			{
				#region Analog and Tracking layers
				this.mLayerList.Add(((int)(Layer.InfoAnalog)), new LVRadarLayerInfoAnalog(this.mDrawingEngine));
				this.mLayerList.Add(((int)(Layer.Background)), new LVRadarLayerBackground(this.mDrawingEngine));	
				this.mLayerList.Add(((int)(Layer.Ppi)), new LVRadarLayerPolarPPI(this.mDrawingEngine));
				//MTD and Fft doesn't exist in Analog
				this.mLayerList.Add(((int)(Layer.Grid)), new LVRadarLayerGrid(this.mDrawingEngine));
				this.ActivateLayer(Layer.Grid,true);
				this.ActivateLayer(Layer.InfoAnalog,true);
				this.ActivateLayer(Layer.Ppi,true);
				#endregion
			}
			else if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
			{
				#region Digital layers
				this.mLayerList.Add(((int)(Layer.InfoDigital)), new LVRadarLayerInfoDigital(this.mDrawingEngine));
				this.mLayerList.Add(((int)(Layer.Background)), new LVRadarLayerBackground(this.mDrawingEngine));
				this.mLayerList.Add(((int)(Layer.Ppi)), new LVRadarLayerPolarPPI(this.mDrawingEngine));				
				this.mLayerList.Add(((int)(Layer.Fft)), new LVRadarLayerPolarMap(this.mDrawingEngine));				
				//Pour l'instant, on permet l'affichage de la Fft en mode cartesien
				((LVRadarLayerPolarMap)this.GetLayer(Layer.Fft)).CartesianPresent = true;							
				this.mLayerList.Add(((int)(Layer.Mtd)), new LVRadarLayerCartesianMTD(this.mDrawingEngine));
				this.mLayerList.Add(((int)(Layer.Surveillance)), new LVRadarLayerCartesianSurveillance(this.mDrawingEngine));
				this.mLayerList.Add(((int)(Layer.Grid)), new LVRadarLayerGrid(this.mDrawingEngine));
				this.ActivateLayer(Layer.Grid,true);
				this.ActivateLayer(Layer.InfoDigital,true);
				this.ActivateLayer(Layer.Ppi,true);
				#endregion
			}           			
			this.mIsReady = true;
			this.mDisplayMutex.ReleaseMutex();
		}
		
		private void KillLayers()
		{			
			foreach (LVRadarLayer mLayer in this.mLayerList.Values)
			{
				mLayer.Exit();
			}
		} 
		/// <summary>
		/// Stops the acquisition layers before all layers are released through DeleteLayers.
		/// </summary>
		public void Dispose()
		{
			foreach (LVRadarLayer mLayer in this.mLayerList.Values) 
			{
				if (mLayer is LVRadarLayerAcq)
				{
					((LVRadarLayerAcq)mLayer).Exit();
				}
			}
			this.DeleteLayers();
		} 
	}
}
