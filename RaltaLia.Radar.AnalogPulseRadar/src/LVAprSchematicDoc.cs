/*
 * Shows the schematic diagram, loaded from an embedded XML resource, in an interactive display
 * panel that can pan and zoom. Left double-clicks on three rectangles of the diagram, and the
 * matching context-menu items, open the RTM connection, MTI processor and display processor views
 * on the current module's form. Each time the context menu pops up, its item filter is rebuilt
 * from the objects under the cursor. Menu ids that are not handled here go to an optional fallback
 * handler passed to the internal constructor.
 */
using System;

using RaltaLia.Windows.GuiComponents;

using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Drawing;

using RaltaLia.RadarCommon;

namespace RaltaLia.Radar.AnalogPulseRadar
{
	/// <summary>
	/// Description résumée de LVAprSchematicDoc.
	/// </summary>
    public class LVAprSchematicDoc : LVDrawingDocument, ITranslatableContainer
	{
		private LVDrawingContextMenu mDrawingContextMenu;
		private System.Windows.Forms.MenuItem mMenuItemPan;
		private System.Windows.Forms.MenuItem mMenuItemZoom;
		private System.Windows.Forms.MenuItem mMenuItemZoomWindow;
		private System.Windows.Forms.MenuItem mMenuItemHome;
		private System.Windows.Forms.MenuItem mMenuItemPreviousView;
		private System.Windows.Forms.MenuItem mMenuItemSeparator1;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
		/// <summary>
		/// Variable requise par le concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RaltaLia.Windows.Forms.LVIdPropertyProvider mIdProvider;
		private RaltaLia.Windows.Forms.LVCodePropertyProvider mCodeProvider;
		private System.Windows.Forms.MenuItem menuItemRTMConn;
		private System.Windows.Forms.MenuItem menuItemMTIProc;
		private System.Windows.Forms.MenuItem menuItemDisplayProc;
		private AprMenuClickHandler mDefaultMenuClickHandler;

		const string APR_SCHEMATIC_XML = @"RaltaLia.Radar.AnalogPulseRadar.Resources.XmlDiagrams.APR_Schematic.xml";

		const string APR_SCHEMATIC_RES = "APR_Schematic_res";

        public LVAprSchematicDoc()
		{
			InitializeComponent();

			// The document and its help provider are both given the same compiled help file path
			// under the 32-bit Program Files folder.
			HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			// Registers this document's language provider in the shared table, keyed by the
			// document, so translation passes can find its translation IDs.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			mSchemasDisplayPanel = new LVInteractiveDisplayPanel(true);
			// The diagram resource names are assigned before InitializeControl is called, after
			// the panel has been created.
			mXmlRessource = APR_SCHEMATIC_XML;
			mRessourcesFile = APR_SCHEMATIC_RES;
			// The panel keeps up to 200 earlier views for Previous View to step back through.
			mSchemasDisplayPanel.MaxPreviousViews = 200;
			InitializeControl();

			mDrawingContextMenu.CodeProvider = mCodeProvider;
			mDrawingContextMenu.IdProvider   = mIdProvider;
			mSchemasDisplayPanel.ContextMenu = mDrawingContextMenu;
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).EnableItemEvents();
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).ItemClick += new EventHandler(MenuItemClick);
			mSchemasDisplayPanel.DrawingContextMenuPop += new EventHandler(DrawingContextMenuPop);
			// Zoom is limited to the range 0.1 to 5.0.
			mSchemasDisplayPanel.SetZoomBounds(0.1f,5.0f);
			Controls.Add(mSchemasDisplayPanel);

			RadarApp.GetApp().AssignCursor(mSchemasDisplayPanel);
            mSchemasDisplayPanel.InteractiveMouseClick += new EventHandler(mSchemasDisplayPanel_InteractiveMouseClick);
			// These IDs must match the ones tested in mSchemasDisplayPanel_InteractiveMouseClick
			// and DrawingContextMenuPop, or clicks on those rectangles will not reach the
			// handlers.
			PanelControl.InteractiveObjects.Add("RECTANGLE_22");
			PanelControl.InteractiveObjects.Add("RECTANGLE_27");
			PanelControl.InteractiveObjects.Add("RECTANGLE_28");

			//DO NOT REMOVE THIS ONE!!!
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

        /// <summary>
        /// Chains to the full constructor first and only then stores the fallback handler, so menu
        /// clicks before that point have no fallback.
        /// </summary>
        internal LVAprSchematicDoc(AprMenuClickHandler defaultMenuHandler)
            : this()
		{
            mDefaultMenuClickHandler = defaultMenuHandler;
		}

        /// <summary>
        /// Keeps exactly one of the three mode items checked, matching the panel's mouse mode. Any
        /// other mode leaves the check marks unchanged.
        /// </summary>
        protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
		{
			switch(mM)
			{

				case LVInteractiveDisplayPanel.MouseMode.Pan:
					mMenuItemPan.Checked = true;
					mMenuItemZoom.Checked = false;
					mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.Zoom:
					mMenuItemPan.Checked = false;
					mMenuItemZoom.Checked = true;
					mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.ZoomWindow:
					mMenuItemPan.Checked = false;
					mMenuItemZoom.Checked = false;
					mMenuItemZoomWindow.Checked = true;
					break;
				default:
					break;
			}
		}

		public ResourceManager GetRessMgr()
		{
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		private void mSchemasDisplayPanel_InteractiveMouseClick(object sender, EventArgs e)
		{
			// Only a left double-click on one of the three registered rectangles opens a view. Any
			// other button, event or ID does nothing.
			switch (((LVInteractionEventArgs)(e)).ID)
			{
				case "RECTANGLE_22":
					if (((LVInteractionEventArgs)(e)).Button == MouseButton.Left && ((LVInteractionEventArgs)(e)).Event == MouseEvent.DoubleClick)
					{
                        ((LVAprModuleFrm)(RadarApp.GetApp().CurrentModule as LVAprModule).Controls[0]).ShowRTMConnection();
					}
					break;

				case "RECTANGLE_27":
					if (((LVInteractionEventArgs)(e)).Button == MouseButton.Left && ((LVInteractionEventArgs)(e)).Event == MouseEvent.DoubleClick)
					{
                        ((LVAprModuleFrm)(RadarApp.GetApp().CurrentModule as LVAprModule).Controls[0]).ShowMtiProcDoc();
					}
					break;

				case "RECTANGLE_28":
					if (((LVInteractionEventArgs)(e)).Button == MouseButton.Left && ((LVInteractionEventArgs)(e)).Event == MouseEvent.DoubleClick)
					{
                        ((LVAprModuleFrm)(RadarApp.GetApp().CurrentModule as LVAprModule).Controls[0]).ShowDisplayProcDoc();
					}
					break;
			}
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mIdProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
			this.mMenuItemPan = new System.Windows.Forms.MenuItem();
			this.mMenuItemZoom = new System.Windows.Forms.MenuItem();
			this.mMenuItemZoomWindow = new System.Windows.Forms.MenuItem();
			this.mMenuItemHome = new System.Windows.Forms.MenuItem();
			this.mMenuItemPreviousView = new System.Windows.Forms.MenuItem();
			this.menuItemRTMConn = new System.Windows.Forms.MenuItem();
			this.menuItemMTIProc = new System.Windows.Forms.MenuItem();
			this.menuItemDisplayProc = new System.Windows.Forms.MenuItem();
			this.mDrawingContextMenu = new RaltaLia.Windows.Forms.LVDrawingContextMenu();
			this.mCodeProvider = new RaltaLia.Windows.Forms.LVCodePropertyProvider(this.components);
			this.mMenuItemSeparator1 = new System.Windows.Forms.MenuItem();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = "";
			// 
			// mMenuItemPan
			// 
			this.mCodeProvider.SetCode(this.mMenuItemPan, "Always");
			this.mIdProvider.SetId(this.mMenuItemPan, "View.Mode.PanSelect");
			this.mMenuItemPan.Index = 0;
			this.mMenuItemPan.Text = "Pan / Select";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemPan, "LKEY_21");
			// 
			// mMenuItemZoom
			// 
			this.mCodeProvider.SetCode(this.mMenuItemZoom, "Always");
			this.mIdProvider.SetId(this.mMenuItemZoom, "View.Mode.Zoom");
			this.mMenuItemZoom.Index = 1;
			this.mMenuItemZoom.Text = "Zoom";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemZoom, "LKEY_22");
			// 
			// mMenuItemZoomWindow
			// 
			this.mCodeProvider.SetCode(this.mMenuItemZoomWindow, "Always");
			this.mIdProvider.SetId(this.mMenuItemZoomWindow, "View.Mode.ZoomWindow");
			this.mMenuItemZoomWindow.Index = 2;
			this.mMenuItemZoomWindow.Text = "Zoom Window";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemZoomWindow, "LKEY_23");
			// 
			// mMenuItemHome
			// 
			this.mCodeProvider.SetCode(this.mMenuItemHome, "Default");
			this.mIdProvider.SetId(this.mMenuItemHome, "View.Home");
			this.mMenuItemHome.Index = 4;
			this.mMenuItemHome.Text = "Home";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemHome, "LKEY_24");
			// 
			// mMenuItemPreviousView
			// 
			this.mCodeProvider.SetCode(this.mMenuItemPreviousView, "Default");
			this.mIdProvider.SetId(this.mMenuItemPreviousView, "View.PreviousView");
			this.mMenuItemPreviousView.Index = 5;
			this.mMenuItemPreviousView.Text = "Previous View";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemPreviousView, "LKEY_25");
			// 
			// menuItemRTMConn
			// 
			this.mCodeProvider.SetCode(this.menuItemRTMConn, "RTMConn");
			this.mIdProvider.SetId(this.menuItemRTMConn, "RTMConn");
			this.menuItemRTMConn.Index = 8;
			this.menuItemRTMConn.Text = "View RTM Connections";
			this.mLanguageProvider.SetTranslationID(this.menuItemRTMConn, "LKEY_196");
			// 
			// menuItemMTIProc
			// 
			this.mCodeProvider.SetCode(this.menuItemMTIProc, "MTIProc");
			this.mIdProvider.SetId(this.menuItemMTIProc, "MTIProc");
			this.menuItemMTIProc.Index = 6;
			this.menuItemMTIProc.Text = "View MTI Processor";
			this.mLanguageProvider.SetTranslationID(this.menuItemMTIProc, "LKEY_195");
			// 
			// menuItemDisplayProc
			// 
			this.mCodeProvider.SetCode(this.menuItemDisplayProc, "DisplayProc");
			this.mIdProvider.SetId(this.menuItemDisplayProc, "DisplayProc");
			this.menuItemDisplayProc.Index = 7;
			this.menuItemDisplayProc.Text = "View Display Processor";
			this.mLanguageProvider.SetTranslationID(this.menuItemDisplayProc, "LKEY_197");
			// 
			// mDrawingContextMenu
			// 
			this.mDrawingContextMenu.CodeProvider = this.mCodeProvider;
			this.mDrawingContextMenu.Codes = new string[] {
        "None",
        "Always",
        "Default",
        "MTIProc",
        "DisplayProc",
        "RTMConn"};
			this.mDrawingContextMenu.IdProvider = this.mIdProvider;
			this.mDrawingContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemPan,
            this.mMenuItemZoom,
            this.mMenuItemZoomWindow,
            this.mMenuItemSeparator1,
            this.mMenuItemHome,
            this.mMenuItemPreviousView,
            this.menuItemMTIProc,
            this.menuItemDisplayProc,
            this.menuItemRTMConn});
			this.mDrawingContextMenu.ParentForm = null;
			// 
			// mMenuItemSeparator1
			// 
			this.mCodeProvider.SetCode(this.mMenuItemSeparator1, "Always");
			this.mMenuItemSeparator1.Index = 3;
			this.mMenuItemSeparator1.Text = "-";
			// 
			// LVAprSchematicDoc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1292, 972);
			this.DockPadding.All = 2;
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\Diagrams.htm");
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "LVAprSchematicDoc";
			this.mHelpProvider.SetShowHelp(this, true);
			this.mLanguageProvider.SetTranslationID(this, "LKEY_189");

		}
		#endregion

		/// <summary>
		/// The menu item click event
		/// </summary>
		private void MenuItemClick(object sender, EventArgs e)
		{
			// The ids come from the values set with mIdProvider in InitializeComponent. Pan, zoom,
			// Home and Previous View fall through to default.
			switch(((LVModuleMenuEventArgs)e).Id)
			{
				case "MTIProc":
					((LVAprModuleFrm)(RadarApp.GetApp().CurrentModule as LVAprModule).Controls[0]).ShowMtiProcDoc();
					break;

				case "DisplayProc":
					((LVAprModuleFrm)(RadarApp.GetApp().CurrentModule as LVAprModule).Controls[0]).ShowDisplayProcDoc();
					break;

				case "RTMConn":
					((LVAprModuleFrm)(RadarApp.GetApp().CurrentModule as LVAprModule).Controls[0]).ShowRTMConnection();
					break;

                    default:
                        // Without a fallback handler, clicks on unhandled ids are silently
                        // ignored.
                        if (mDefaultMenuClickHandler != null)
                            mDefaultMenuClickHandler.Invoke(sender,e);
                    break;

			}
		}

		/// <summary>
		/// Builds a comma-separated list of menu codes that matches the codes given to the items
		/// with mCodeProvider. "Always" is always included. Each special rectangle under the cursor
		/// adds its own code, and "Default" is added only when none of them is hit. For example, a
		/// right-click on RECTANGLE_27 yields "Always, MTIProc", while a right-click on empty space
		/// yields "Always, Default".
		/// </summary>
		private void DrawingContextMenuPop(object sender, EventArgs e)
		{
			string selectedIDCode = "Always";
			bool addDefault = true;
			for(int i = 0; i < ((LVContextMenuPopEventArgs)e).ObjectId.Length; i++)
			{
				if(((LVContextMenuPopEventArgs)e).ObjectId[i] == "RECTANGLE_22")
				{
					selectedIDCode += ", RTMConn";
					addDefault = false;
				}
				else if(((LVContextMenuPopEventArgs)e).ObjectId[i] == "RECTANGLE_27")
				{
					selectedIDCode += ", MTIProc";
					addDefault = false;
				}
				else if(((LVContextMenuPopEventArgs)e).ObjectId[i] == "RECTANGLE_28")
				{
					selectedIDCode += ", DisplayProc";
					addDefault = false;
				}
			}
			if(addDefault)
				selectedIDCode += ", Default";
			// The code list is applied to the menu on every popup, so the item filter from an
			// earlier popup does not carry over.
			mDrawingContextMenu.SetCode(selectedIDCode);
		}

        /// <summary>
        /// Resets the control, then reapplies translations using the global resource manager and
        /// the shared provider table.
        /// </summary>
        private void RedrawDocument()
        {
            ResetControl();
            this.OnTranslate(null, new LVTranslateEventArgs(LVLanguage.ResourceManager, LVLanguage.LanguagePropertyProviderHashtable));
        }
	}
}
