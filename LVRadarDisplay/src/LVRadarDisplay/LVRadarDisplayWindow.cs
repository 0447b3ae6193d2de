/*
 * Hosts the radar display panel in a docking window and gives it a right-click menu with Clear
 * (Display, Map), Center Cursor and New maps. Menu items carry Ids that the click handler switches
 * on. Popup handlers enable or disable items from the app type and the Mode and Surveillance
 * settings just before the menu shows. Clicks reset or adjust layers fetched from the panel's
 * LayerManager, and key presses on the window are passed on to the panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Drawing.D3D;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Resources;
using System.Reflection;
using RaltaLia.Acq;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    public class LVRadarDisplayWindow : DockContent, ITranslatableContainer
	{
		private LVDrawingContextMenu mDrawingContextMenu;
		private LVCodePropertyProvider mCodePropertyProvider;
		private LVIdPropertyProvider mIdPropertyProvider;
		private System.Windows.Forms.MenuItem menuClearDisplay;
		private System.Windows.Forms.MenuItem menuClearMap;
		private System.Windows.Forms.MenuItem menuCursorCenter;
		private System.Windows.Forms.MenuItem menuClear;
		private System.Windows.Forms.MenuItem menuNewMap;
		private LVLanguagePropertyProvider mLanguageProvider;
		/// <summary>
		/// Created in the constructor rather than in InitializeComponent, since it takes this
		/// window as its argument.
		/// </summary>
		private LVRadarDisplayPanel mDisplayPanel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public LVRadarDisplayWindow()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because the menu and providers assigned to the
			// panel below are created there.
			mDisplayPanel = new LVRadarDisplayPanel( this );
			// 
			// display
			// 
			this.SuspendLayout();
			mDisplayPanel.BackColor = System.Drawing.SystemColors.Window;
			mDisplayPanel.Location = new System.Drawing.Point(0, 0);
			mDisplayPanel.Name = "display";
			mDisplayPanel.TabIndex = 0;
			this.Controls.Add( mDisplayPanel );
			this.ResumeLayout(false);

			// Translation
			LVLanguage.LanguagePropertyProviderHashtable.Add( this, mLanguageProvider );
			// Links the menu to the code and Id providers that tag its items, then hands it to the
			// panel and hooks its events.
			mDrawingContextMenu.CodeProvider = this.mCodePropertyProvider;
			mDrawingContextMenu.IdProvider = this.mIdPropertyProvider;
			mDisplayPanel.ContextMenu = mDrawingContextMenu;
			((LVDrawingContextMenu)mDisplayPanel.ContextMenu).EnableItemEvents();
			((LVDrawingContextMenu)mDisplayPanel.ContextMenu).ItemClick += new EventHandler(this.MenuItemClick);
			((LVDrawingContextMenu)mDisplayPanel.ContextMenu).ItemPopup += new EventHandler(this.MenuItemPopup);
			((LVDrawingContextMenu)mDisplayPanel.ContextMenu).Popup += new EventHandler(this.MenuPopup);

			// Picks the menu code from the app variant; every item in this window is tagged
			// Always.
			if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
			{
				this.mDrawingContextMenu.SetCode("Digital");
			}
			else
			{
				this.mDrawingContextMenu.SetCode("Analogic");
			}
			// Called last, after every menu item and provider is set up.
			base.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}

		/// <summary>
		/// Translation resources come from this assembly.
		/// </summary>
		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}
		
		public LVRadarDisplayPanel DisplayPanel
		{
			get
			{
				return this.mDisplayPanel;
			}
			set
			{
				this.mDisplayPanel = value;
			}
		}
        
		public LVDrawingContextMenu DrawingContextMenu
		{
			get
			{
				return this.mDrawingContextMenu;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The panel is disposed before the components container and the base, whatever the
			// value of disposing.
			mDisplayPanel.Dispose();

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mCodePropertyProvider = new RaltaLia.Windows.Forms.LVCodePropertyProvider(this.components);
			this.menuClearDisplay = new System.Windows.Forms.MenuItem();
			this.menuClearMap = new System.Windows.Forms.MenuItem();
			this.menuCursorCenter = new System.Windows.Forms.MenuItem();
			this.menuClear = new System.Windows.Forms.MenuItem();
			this.menuNewMap = new System.Windows.Forms.MenuItem();
			this.mDrawingContextMenu = new RaltaLia.Windows.Forms.LVDrawingContextMenu();
			this.mIdPropertyProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode(this.menuClearDisplay, "Always");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.menuClearDisplay, "CLEARDISPLAY");
			// 
			// menuClearDisplay
			// 
			this.menuClearDisplay.Index = 0;
			this.menuClearDisplay.Text = "Display";
			this.mLanguageProvider.SetTranslationID(this.menuClearDisplay, "LKEY_141");
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode(this.menuClearMap, "Always");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.menuClearMap, "CLEARMAP");
			// 
			// menuClearMap
			// 
			this.menuClearMap.Index = 1;
			this.menuClearMap.Text = "Map";
			this.mLanguageProvider.SetTranslationID(this.menuClearMap, "LKEY_28");
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode(this.menuCursorCenter, "Always");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.menuCursorCenter, "SETCURSORCENTER");
			// 
			// menuCursorCenter
			// 
			this.menuCursorCenter.Index = 1;
			this.menuCursorCenter.Text = "Center Cursor";
			this.mLanguageProvider.SetTranslationID(this.menuCursorCenter, "LKEY_41");
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode(this.menuClear, "Always");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.menuClear, "CLEAR");
			// 
			// menuClear
			// 
			this.menuClear.Index = 0;
			this.menuClear.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.menuClearDisplay,
																				   this.menuClearMap});
			this.menuClear.Text = "Clear";
			this.mLanguageProvider.SetTranslationID(this.menuClear, "LKEY_26");
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode(this.menuNewMap, "Always");
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId(this.menuNewMap, "NEWMAP");
			// 
			// menuNewMap
			// 
			this.menuNewMap.Index = 2;
			this.menuNewMap.Text = "New maps";
			this.mLanguageProvider.SetTranslationID(this.menuNewMap, "LKEY_30");
			// 
			// mDrawingContextMenu
			// 
			this.mDrawingContextMenu.CodeProvider = this.mCodePropertyProvider;
			this.mDrawingContextMenu.Codes = new string[] {
															  "None",
															  "Digital",
															  "Analogic",
															  "Always"};
			this.mDrawingContextMenu.IdProvider = this.mIdPropertyProvider;
			this.mDrawingContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.menuClear,
																								this.menuCursorCenter,
																								this.menuNewMap});
			this.mDrawingContextMenu.ParentForm = this;
			// 
			// LVRadarDisplayWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(597, 556);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\Radar Display.htm");
			this.HelpKeyword = "Html\\Radar Display.htm";
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.HelpString = "";
			this.mHelpProvider.SetHelpString(this, "");
			this.MinimumSize = new System.Drawing.Size(50, 200);
			this.Name = "LVRadarDisplayWindow";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.mHelpProvider.SetShowHelp(this, true);
			this.TabText = "RadarDisplay";
			this.Text = "RadarDisplay";
			this.mLanguageProvider.SetTranslationID(this, "LKEY_42");
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKey_Down);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKey_Up);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// New maps is enabled only while Mode is MTD.
		/// </summary>
		private void MenuPopup(object sender, System.EventArgs e)
		{
			if ((LVRadarDisplaySettings.Mode)((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Mode].Value == LVRadarDisplaySettings.Mode.MTD)
			{
				this.menuNewMap.Enabled=true;
			}
			else
			{
				this.menuNewMap.Enabled=false;
			}
		}
		
		/// <summary>
		/// Runs when a submenu opens, and only CLEAR is handled. Map is enabled only for the
		/// digital app in MTD mode with Surveillance set to No; Display is enabled in every handled
		/// case.
		/// </summary>
		private void MenuItemPopup(object sender, System.EventArgs e)
		{
			LVRadarDisplaySettings.Mode mode = (LVRadarDisplaySettings.Mode) ((LVRadarDisplaySettings) LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Mode].Value;
			YesNoEnum surveillance = (YesNoEnum) ((LVRadarDisplaySettings) LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Surveillance].Value;
            
			if (((LVModuleMenuEventArgs) e).Id == "CLEAR")
			{
				if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
				{
					switch (mode)
					{
						case LVRadarDisplaySettings.Mode.PPI:
							this.menuClearDisplay.Enabled = true;
							this.menuClearMap.Enabled = false;
							break;
                        
						case LVRadarDisplaySettings.Mode.MTD:
							if (surveillance == YesNoEnum.No)
							{
								this.menuClearDisplay.Enabled = true;
								this.menuClearMap.Enabled = true;
							}
							else
							{
								this.menuClearDisplay.Enabled = true;
								this.menuClearMap.Enabled = false;
							}
							break;

						default:
							this.menuClearDisplay.Enabled = true;
							this.menuClearMap.Enabled = false;
							break;
					}
				}
				// Analogic and tracking apps never allow clearing the map. An app of any other
				// type leaves both items as they were.
				if ((LVRadarDisplay.GetApp() is LVRadarDisplayAnalogic) || (LVRadarDisplay.GetApp() is LVRadarDisplayTracking))
				{
					this.menuClearDisplay.Enabled = true;
					this.menuClearMap.Enabled = false;
				}
			}
		}
        
		/// <summary>
		/// Dispatches on the item Id. Mode and Surveillance are read at click time, so the layer
		/// that is reset matches the current settings.
		/// </summary>
		private void MenuItemClick(object sender, System.EventArgs e)
		{
			LVRadarDisplaySettings.Mode mode = (LVRadarDisplaySettings.Mode) ((LVRadarDisplaySettings) LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Mode].Value;
			YesNoEnum surveillance = (YesNoEnum) ((LVRadarDisplaySettings) LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Surveillance].Value;
            
			switch (((LVModuleMenuEventArgs) e).Id)
			{
				case "CLEARDISPLAY" :
					// PPI clears the PPI layer. MTD clears the MTD layer, or the surveillance
					// layer when Surveillance is on. Any other mode clears the surveillance layer.
					switch (mode)
					{
						case LVRadarDisplaySettings.Mode.PPI:
							((LVRadarLayerPolarPPI) this.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Ppi)).ResetDisplay();
							break;
                        
						case LVRadarDisplaySettings.Mode.MTD:
							if (surveillance == YesNoEnum.No)
							{
								((LVRadarLayerCartesianMTD) this.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Mtd)).ResetDisplay();
							}
							else
							{
								((LVRadarLayerCartesianSurveillance) this.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Surveillance)).ResetDisplay();
							}
							break;

						default:
							((LVRadarLayerCartesianSurveillance) this.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Surveillance)).ResetDisplay();
							break;
					}
					break;
                    
				// The map layer is fetched under Layer.Fft.
				case "CLEARMAP" :
					((LVRadarLayerPolarMap) this.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Fft)).ResetDisplay();
					break;
                    
				case "SETCURSORCENTER" :
					// Digital and analog apps keep their cursor in different info layers.
					if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
					{
						((LVRadarLayerInfoDigital) this.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.InfoDigital)).SetCursorCenter();
					}
					else
					{
						((LVRadarLayerInfoAnalog) this.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.InfoAnalog)).SetCursorCenter();
					}
					break;
                
				// Requires the app to be LVRadarDisplayDigital, or the cast throws; the item is
				// only enabled in MTD mode.
				case "NEWMAP" :
					((LVRadarDisplayDigital) LVRadarDisplay.GetApp()).NewMap();
					break;
			}
		}

		/// <summary>
		/// Key events are forwarded unchanged to the panel.
		/// </summary>
		private void OnKey_Down(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DisplayPanel.OnKey_Down(e);
		}

		private void OnKey_Up(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DisplayPanel.OnKey_Up(e);
		}
	}
}
