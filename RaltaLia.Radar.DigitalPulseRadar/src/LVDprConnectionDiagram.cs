/*
 * Shows the radar connection diagram in an interactive drawing panel with a pan and zoom context
 * menu. InitializeComponent builds the menu items and attaches a code, an id and a translation key
 * to each one. The constructor then sets the help file, creates the panel, names the embedded XML
 * diagram and resource file, runs InitializeControl, swaps placeholders for the logo, and wires
 * the menu to the panel. Clicks reach MenuItemClick by item id, and OnViewModeChanged mirrors the
 * panel's mouse mode into the check marks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Drawing;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.RadarCommon;
namespace RaltaLia.Radar.DigitalPulseRadar
{
	public class LVDprConnectionDiagram : LVDrawingDocument, ITranslatableContainer
	{
		private LVDrawingContextMenu mDrawingContextMenu;
		private LVCodePropertyProvider mCodePropertyProvider;
		private MenuItem menuItemSeparator1;
		private LVIdPropertyProvider mIdPropertyProvider;
		private LVLanguagePropertyProvider mLanguageProvider;
		private MenuItem mMenuItemPan;
		private MenuItem mMenuItemZoom;
		private MenuItem mMenuItemZoomWindow;
		private MenuItem mMenuItemHome;
		private MenuItem mMenuItemPreviousView;
		private IContainer components;
		public LVDprConnectionDiagram()
		{
			InitializeComponent();
			// InitializeComponent left both help namespaces empty, so the full path to the help
			// file is assigned here, after it has run.
			base.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\" + "Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\" + "Zallevia Didactic\\Helps\\LVRTS0.chm";
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
			mSchemasDisplayPanel = new LVInteractiveDisplayPanel(true);
			mXmlRessource = "RaltaLia.Radar.DigitalPulseRadar.Resources.XmlDiagrams.ConnectionDiagramFinal.xml";
			mRessourcesFile = "ConnectionDiagram_res";
			mSchemasDisplayPanel.MaxPreviousViews = 200;
			InitializeControl();
			// CreateZalleviaLogo finds its placeholders in layer 0 by name, so it runs after
			// InitializeControl.
			RadarApp.GetApp().CreatePc(mSchemasDisplayPanel, new PointF(2f, -7f), new SizeF(1.9f, 1.7f));
			CreateZalleviaLogo();
			// InitializeComponent set both providers to null, so they are attached only now,
			// before the menu is handed to the panel.
			mDrawingContextMenu.CodeProvider = mCodePropertyProvider;
			mDrawingContextMenu.IdProvider = mIdPropertyProvider;
			mSchemasDisplayPanel.ContextMenu = mDrawingContextMenu;
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).EnableItemEvents();
			((LVDrawingContextMenu)mSchemasDisplayPanel.ContextMenu).ItemClick += MenuItemClick;
			// Passes the two codes the menu items were tagged with, Default and Always; no item is
			// given None.
			mDrawingContextMenu.SetCode("Always, Default");
			mSchemasDisplayPanel.DrawingContextMenuPop += DrawingContextMenuPop;
			mSchemasDisplayPanel.SetZoomBounds(0.1f, 5f);
			Controls.Add(mSchemasDisplayPanel);
			RadarApp.GetApp().AssignCursor(mSchemasDisplayPanel);
			// The thread's UI culture name, such as fr-FR, is applied last, after every
			// translatable item exists.
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}
		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}
		/// <summary>
		/// For NONE, ZOOM and ZOOM_WINDOW exactly one of the three mode items ends up checked; any
		/// other mode leaves the check marks as they are.
		/// </summary>
		protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
		{
			switch (mM)
			{
			case LVInteractiveDisplayPanel.MouseMode.NONE:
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
		/// <summary>
		/// One embedded bitmap is loaded and shared by all four images. Each placeholder's index in
		/// layer 0 is looked up by name and overwritten in place, so the drawing order stays the
		/// same. All four images have the same size but sit at different diagram coordinates. If
		/// the resource name does not match, the stream is null and the Bitmap constructor throws.
		/// </summary>
		private void CreateZalleviaLogo()
		{
			Bitmap bmp = new Bitmap(GetType().Assembly.GetManifestResourceStream("RaltaLia.Radar.DigitalPulseRadar.Resources.zalleviaRTM.bmp"));
			RectangleF boundsLogo2 = new RectangleF(new PointF(4.543839f, -2.303611f), new SizeF(0.281261f, 0.05103f));
			RectangleF boundsLogo4 = new RectangleF(new PointF(6.34407f, -2.30437f), new SizeF(0.281261f, 0.05103f));
			RectangleF boundsLogo6 = new RectangleF(new PointF(8.158541f, -2.298224f), new SizeF(0.281261f, 0.05103f));
			RectangleF boundsLogo8 = new RectangleF(new PointF(9.03359f, -4.757559f), new SizeF(0.281261f, 0.05103f));
			int objectOrder = mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_0");
			int objectOrder2 = mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_1");
			int objectOrder3 = mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_2");
			int objectOrder4 = mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_3");
			mSchemasDisplayPanel.GetLayer(0)[objectOrder] = new LVBmpImage(boundsLogo2, bmp);
			mSchemasDisplayPanel.GetLayer(0)[objectOrder2] = new LVBmpImage(boundsLogo4, bmp);
			mSchemasDisplayPanel.GetLayer(0)[objectOrder3] = new LVBmpImage(boundsLogo6, bmp);
			mSchemasDisplayPanel.GetLayer(0)[objectOrder4] = new LVBmpImage(boundsLogo8, bmp);
		}
		/// <summary>
		/// Every item except the separator gets a Default code, an id read by MenuItemClick, its
		/// index, English text and a translation key. The separator gets only the Always code. The
		/// three providers are owned by components.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			mDrawingContextMenu = new LVDrawingContextMenu();
			mMenuItemPan = new MenuItem();
			mMenuItemZoom = new MenuItem();
			mMenuItemZoomWindow = new MenuItem();
			menuItemSeparator1 = new MenuItem();
			mMenuItemHome = new MenuItem();
			mMenuItemPreviousView = new MenuItem();
			mCodePropertyProvider = new LVCodePropertyProvider(components);
			mIdPropertyProvider = new LVIdPropertyProvider(components);
			mLanguageProvider = new LVLanguagePropertyProvider(components);
			SuspendLayout();
			mHelpProvider.HelpNamespace = "";
			mDrawingContextMenu.CodeProvider = null;
			mDrawingContextMenu.Codes = new string[3] { "None", "Always", "Default" };
			mDrawingContextMenu.IdProvider = null;
			mDrawingContextMenu.MenuItems.AddRange(new MenuItem[6] { mMenuItemPan, mMenuItemZoom, mMenuItemZoomWindow, menuItemSeparator1, mMenuItemHome, mMenuItemPreviousView });
			mDrawingContextMenu.ParentForm = null;
			mCodePropertyProvider.SetCode(mMenuItemPan, "Default");
			mIdPropertyProvider.SetId(mMenuItemPan, "PAN");
			mMenuItemPan.Index = 0;
			mMenuItemPan.Text = "Pan / Select";
			mLanguageProvider.SetTranslationID(mMenuItemPan, "LKEY_21");
			mCodePropertyProvider.SetCode(mMenuItemZoom, "Default");
			mIdPropertyProvider.SetId(mMenuItemZoom, "ZOOM");
			mMenuItemZoom.Index = 1;
			mMenuItemZoom.Text = "Zoom";
			mLanguageProvider.SetTranslationID(mMenuItemZoom, "LKEY_22");
			mCodePropertyProvider.SetCode(mMenuItemZoomWindow, "Default");
			mIdPropertyProvider.SetId(mMenuItemZoomWindow, "ZOOM_WINDOW");
			mMenuItemZoomWindow.Index = 2;
			mMenuItemZoomWindow.Text = "Zoom Window";
			mLanguageProvider.SetTranslationID(mMenuItemZoomWindow, "LKEY_23");
			mCodePropertyProvider.SetCode(menuItemSeparator1, "Always");
			menuItemSeparator1.Index = 3;
			menuItemSeparator1.Text = "-";
			mCodePropertyProvider.SetCode(mMenuItemHome, "Default");
			mIdPropertyProvider.SetId(mMenuItemHome, "HOME");
			mMenuItemHome.Index = 4;
			mMenuItemHome.Text = "Home";
			mLanguageProvider.SetTranslationID(mMenuItemHome, "LKEY_24");
			mCodePropertyProvider.SetCode(mMenuItemPreviousView, "Default");
			mIdPropertyProvider.SetId(mMenuItemPreviousView, "PREVIOUS_VIEW");
			mMenuItemPreviousView.Index = 5;
			mMenuItemPreviousView.Text = "Previous View";
			mLanguageProvider.SetTranslationID(mMenuItemPreviousView, "LKEY_25");
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(2381, 1044);
			Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			HelpFileName = "LVRTS0.chm";
			mHelpProvider.SetHelpKeyword(this, "Html\\Diagrams.htm");
			HelpKeyword = "Html\\Diagrams.htm";
			HelpNamespace = "";
			HelpNavigator = HelpNavigator.Topic;
			mHelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
			Name = "LVDprConnectionDiagram";
			mHelpProvider.SetShowHelp(this, true);
			ResumeLayout(false);
		}
		private void DrawingContextMenuPop(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// The event args are cast to LVModuleMenuEventArgs to read the clicked item's id. Only
		/// HOME, which calls AutoFitDrawing, and PREVIOUS_VIEW act here; PAN, ZOOM and ZOOM_WINDOW
		/// do nothing in this handler.
		/// </summary>
		private void MenuItemClick(object sender, EventArgs e)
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
