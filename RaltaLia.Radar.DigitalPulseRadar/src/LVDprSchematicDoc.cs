/*
 * Shows a schematic diagram in an interactive display panel, with a right-click menu whose items
 * change with the objects under the cursor. The constructor builds the designer controls, fills in
 * the panel fields, then calls InitializeControl and wires the menu and its events.
 * DrawingContextMenuPop picks which items to show, and MenuItemClick carries out Home and Previous
 * View. OnViewModeChanged keeps the check marks on the mouse-mode items in step with the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RaltaLia.RadarCommon;
using RaltaLia.Drawing;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Radar.DigitalPulseRadar
{
	public class LVDprSchematicDoc : LVDrawingDocument, ITranslatableContainer
	{ 
		private LVCodePropertyProvider mCodePropertyProvider;
		private LVDrawingContextMenu mDrawingContextMenu;
		private System.Windows.Forms.MenuItem menuItemSeparator1;
		private LVIdPropertyProvider mIdPropertyProvider;
		private LVLanguagePropertyProvider mLanguageProvider;
		private System.Windows.Forms.MenuItem mMenuItemPan;
		private System.Windows.Forms.MenuItem mMenuItemZoom;
		private System.Windows.Forms.MenuItem mMenuItemZoomWindow;
		private System.Windows.Forms.MenuItem mMenuItemHome;
		private System.Windows.Forms.MenuItem mMenuItemPreviousView;
		private System.Windows.Forms.MenuItem mMenuItemViewCD;
		private System.Windows.Forms.MenuItem mMenuItemViewDPMP;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		public LVDprSchematicDoc()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";

			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);

			// The panel is created before InitializeControl, and before the menu wiring and zoom
			// setup below, because every one of those lines uses it.
			mSchemasDisplayPanel = new LVInteractiveDisplayPanel(true);

			mXmlRessource = "RaltaLia.Radar.DigitalPulseRadar.Resources.XmlDiagrams.DigitalPulseRadarFinal.xml";
			mRessourcesFile = "DigitalPulseRadar_res";

			// Caps the stored view history at 200 entries for Previous View.
			mSchemasDisplayPanel.MaxPreviousViews = 200;

			InitializeControl();

			//Assign the code providers
			//_________________________
			mDrawingContextMenu.CodeProvider = mCodePropertyProvider;
			mDrawingContextMenu.IdProvider= mIdPropertyProvider;

			mSchemasDisplayPanel.ContextMenu = mDrawingContextMenu;
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).EnableItemEvents();
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).ItemClick+=new EventHandler(MenuItemClick);

			// Before the first popup, only the items tagged "Always" or "Default" are shown, so
			// the two view items start hidden.
			mDrawingContextMenu.SetCode("Always, Default");
			mSchemasDisplayPanel.DrawingContextMenuPop+=new EventHandler(DrawingContextMenuPop);

			// Limits zoom to a scale between 0.1 and 5.0.
			mSchemasDisplayPanel.SetZoomBounds(0.1f,5.0f);

			this.Controls.Add(mSchemasDisplayPanel);

			RadarApp.GetApp().AssignCursor(mSchemasDisplayPanel);

			// These two ids are the only ones DrawingContextMenuPop checks, so they must stay in
			// step with it.
			this.mSchemasDisplayPanel.InteractiveObjects.Add("RECTANGLE_5");
			this.mSchemasDisplayPanel.InteractiveObjects.Add("RECTANGLE_6");

			// Runs last, so the translation ids set on every menu item already exist.
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}
        public System.Resources.ResourceManager GetRessMgr() 
	    { 			 
		    return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
	    }  

		/// <summary>
		/// Any other mouse mode leaves all three check marks as they were.
		/// </summary>
		protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
		{
			switch(mM)
			{
				case LVInteractiveDisplayPanel.MouseMode.TRANSLATE:
					mMenuItemPan.Checked = true;
					mMenuItemZoom.Checked = false;
					mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.ZOOM:
					mMenuItemPan.Checked = false;
					mMenuItemZoom.Checked = true;
					mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.ZOOM_WINDOW:
					mMenuItemPan.Checked = false;
					mMenuItemZoom.Checked = false;
					mMenuItemZoomWindow.Checked = true;
					break;
			}
		}

		#region Composant Designer code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mCodePropertyProvider = new RaltaLia.Windows.Forms.LVCodePropertyProvider(this.components);
			this.mMenuItemPan = new System.Windows.Forms.MenuItem();
			this.mMenuItemZoom = new System.Windows.Forms.MenuItem();
			this.mMenuItemZoomWindow = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator1 = new System.Windows.Forms.MenuItem();
			this.mMenuItemHome = new System.Windows.Forms.MenuItem();
			this.mMenuItemPreviousView = new System.Windows.Forms.MenuItem();
			this.mMenuItemViewCD = new System.Windows.Forms.MenuItem();
			this.mMenuItemViewDPMP = new System.Windows.Forms.MenuItem();
			this.mDrawingContextMenu = new RaltaLia.Windows.Forms.LVDrawingContextMenu();
			this.mIdPropertyProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			this.mHelpProvider.HelpNamespace = "";
			this.mCodePropertyProvider.SetCode(this.mMenuItemPan, "Always");
			this.mIdPropertyProvider.SetId(this.mMenuItemPan, "PAN");
			this.mMenuItemPan.Index = 0;
			this.mMenuItemPan.Text = "Pan / Select";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemPan, "LKEY_21");
			this.mCodePropertyProvider.SetCode(this.mMenuItemZoom, "Always");
			this.mIdPropertyProvider.SetId(this.mMenuItemZoom, "ZOOM");
			this.mMenuItemZoom.Index = 1;
			this.mMenuItemZoom.Text = "Zoom";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemZoom, "LKEY_22");
			this.mCodePropertyProvider.SetCode(this.mMenuItemZoomWindow, "Always");
			this.mIdPropertyProvider.SetId(this.mMenuItemZoomWindow, "ZOOM_WINDOW");
			this.mMenuItemZoomWindow.Index = 2;
			this.mMenuItemZoomWindow.Text = "Zoom Window";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemZoomWindow, "LKEY_23");
			this.mCodePropertyProvider.SetCode(this.menuItemSeparator1, "Always");
			this.menuItemSeparator1.Index = 3;
			this.menuItemSeparator1.Text = "-";
			this.mCodePropertyProvider.SetCode(this.mMenuItemHome, "Default");
			this.mIdPropertyProvider.SetId(this.mMenuItemHome, "HOME");
			this.mMenuItemHome.Index = 4;
			this.mMenuItemHome.Text = "Home";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemHome, "LKEY_24");
			this.mCodePropertyProvider.SetCode(this.mMenuItemPreviousView, "Default");
			this.mIdPropertyProvider.SetId(this.mMenuItemPreviousView, "PREVIOUS_VIEW");
			this.mMenuItemPreviousView.Index = 5;
			this.mMenuItemPreviousView.Text = "Previous View";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemPreviousView, "LKEY_25");
			this.mCodePropertyProvider.SetCode(this.mMenuItemViewCD, "ViewCD");
			this.mIdPropertyProvider.SetId(this.mMenuItemViewCD, "VIEW_CD");
			this.mMenuItemViewCD.Index = 6;
			this.mMenuItemViewCD.Text = "View RTM Connections";
			this.mLanguageProvider.SetTranslationID(this.mMenuItemViewCD, "LKEY_28");
			this.mCodePropertyProvider.SetCode(this.mMenuItemViewDPMP, "ViewDPMP");
			this.mIdPropertyProvider.SetId(this.mMenuItemViewDPMP, "VIEW_DPMP");
			this.mMenuItemViewDPMP.Index = 7;
            this.mMenuItemViewDPMP.Text = "View Digital PPI/MTD Processor";			  
            this.mLanguageProvider.SetTranslationID(this.mMenuItemViewDPMP, "LKEY_29");
			this.mDrawingContextMenu.CodeProvider = null;
			this.mDrawingContextMenu.Codes = new string[] {
															  "None",
															  "Always",
															  "Default",
															  "ViewCD",
															  "ViewDPMP"};
			this.mDrawingContextMenu.IdProvider = null;
			this.mDrawingContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.mMenuItemPan,
																								 this.mMenuItemZoom,
																								 this.mMenuItemZoomWindow,
																								 this.menuItemSeparator1,
																								 this.mMenuItemHome,
																								 this.mMenuItemPreviousView,
																								 this.mMenuItemViewCD,
																								 this.mMenuItemViewDPMP});
			this.mDrawingContextMenu.ParentForm = null;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1292, 972);
			this.DockPadding.All = 2;
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\Diagrams.htm");
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "LVDprSchematicDoc";
            this.mHelpProvider.SetShowHelp(this, true); 

		}

		#endregion

		/// <summary>
		/// Builds a comma-separated code list for the menu. If no object is hit, the list is
		/// "Always, Default". If only RECTANGLE_6 is hit, it is "Always, ViewCD", which drops Home
		/// and Previous View. If both rectangles are hit, it is "Always, ViewCD, ViewDPMP".
		/// </summary>
		private void DrawingContextMenuPop(object sender, System.EventArgs e)
		{
			string s = "Always";
			bool get_default = true;
			// The cast requires that the panel raise this event with LVContextMenuPopEventArgs, or
			// it throws InvalidCastException. A repeated id appends its code again.
			for(int i = 0; i != ((LVContextMenuPopEventArgs)e).ObjectId.Length; i++)
			{
				if (((LVContextMenuPopEventArgs)e).ObjectId[i] == "RECTANGLE_6")
				{
					s+= ", ViewCD";
					get_default = false;
				}
				else if (((LVContextMenuPopEventArgs)e).ObjectId[i] == "RECTANGLE_5")
				{
					s+= ", ViewDPMP";
					get_default = false;
				}
			}

			if (get_default)
			{
				s+=", Default";
			}

			mDrawingContextMenu.SetCode(s);
		}

		/// <summary>
		/// This switch handles only HOME and PREVIOUS_VIEW. It ignores ids such as PAN or VIEW_CD.
		/// </summary>
		private void MenuItemClick(object sender, System.EventArgs e)
		{
			switch (((LVModuleMenuEventArgs)e).Id)
			{
				case "HOME":
					AutoFitDrawing();
					break;
				case "PREVIOUS_VIEW":
					PreviousView();
					break;
			}
		}
	}
}
