/*
 * Builds a document window that shows a connection diagram from an embedded XML resource, with a
 * context menu offering pan, zoom, zoom window, home and previous view. The constructor runs the
 * designer setup, then creates the interactive display panel and records the XML and resource
 * names. It then draws the PC shape, overlays four logo bitmaps, wires the context menu and adds
 * the panel to the form. Menu clicks go to an optional handler passed to the internal constructor,
 * and view-mode changes keep the three mode items' check marks in sync.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Drawing;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.RadarCommon;

namespace RaltaLia.Radar.AnalogPulseRadar
{
	/// <summary>
	/// Apr connection diagram document.
	/// </summary>
	/// 
	public class LVAprConnectionDiagramDoc : LVDrawingDocument, ITranslatableContainer
	{
		/// <summary>
		/// Tags each menu item with one of the codes listed in the context menu's Codes array;
		/// SetCode on the menu later picks the active codes.
		/// </summary>
		private LVCodePropertyProvider mCodePropertyProvider;
		private LVDrawingContextMenu mDrawingContextMenu;
		private LVIdPropertyProvider mIdPropertyProvider;
		private MenuItem mMenuItemPan;
		private MenuItem mMenuItemZoom;
		private MenuItem mMenuItemZoomWindow;
		private MenuItem mMenuItemHome;
		private MenuItem mMenuItemPreviousView;
		private MenuItem mMenuItemSeparator1;
		private LVLanguagePropertyProvider mLanguageProvider;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Stays null when the public constructor is used, in which case menu clicks do nothing.
		/// </summary>
		private AprMenuClickHandler					mDefaultMenuClickHandler;

		#region AppelationNames
		/// <summary>
		/// Manifest resource name of the diagram XML, stored in mXmlRessource by the constructor.
		/// </summary>
		const string  APR_CONNECTIONS_XML		= "RaltaLia.Radar.AnalogPulseRadar.Resources.XmlDiagrams.APR_Connections.xml";
		const string  APR_CONNECTIONS_RES		= "APR_Connections_res";
		#endregion

		/// <summary>
		/// The separator takes Index 3, so Home and Previous View take 4 and 5, matching the order
		/// given to AddRange. The help namespaces set empty here are replaced in the constructor.
		/// </summary>
		private void InitializeComponent( )
		{
			this.components = new System.ComponentModel.Container( );
			this.mCodePropertyProvider = new LVCodePropertyProvider( this.components );
			this.mMenuItemPan = new System.Windows.Forms.MenuItem( );
			this.mMenuItemZoom = new System.Windows.Forms.MenuItem( );
			this.mMenuItemZoomWindow = new System.Windows.Forms.MenuItem( );
			this.mMenuItemHome = new System.Windows.Forms.MenuItem( );
			this.mMenuItemPreviousView = new System.Windows.Forms.MenuItem( );
			this.mMenuItemSeparator1 = new System.Windows.Forms.MenuItem( );
			this.mDrawingContextMenu = new RaltaLia.Windows.Forms.LVDrawingContextMenu( );
			this.mIdPropertyProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider( this.components );
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider( this.components );
			this.SuspendLayout( );
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = "";
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode( this.mMenuItemPan, "Always" );
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId( this.mMenuItemPan, "View.Mode.PanSelect" );
			// 
			// mMenuItemPan
			// 
			this.mMenuItemPan.Index = 0;
			this.mMenuItemPan.Text = "Pan / Select";
			// 
			// mLanguageProvider
			// 
			this.mLanguageProvider.SetTranslationID( this.mMenuItemPan, "LKEY_21" );
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode( this.mMenuItemZoom, "Always" );
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId( this.mMenuItemZoom, "View.Mode.Zoom" );
			// 
			// mMenuItemZoom
			// 
			this.mMenuItemZoom.Index = 1;
			this.mMenuItemZoom.Text = "Zoom";
			// 
			// mLanguageProvider
			// 
			this.mLanguageProvider.SetTranslationID( this.mMenuItemZoom, "LKEY_22" );
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode( this.mMenuItemZoomWindow, "Always" );
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId( this.mMenuItemZoomWindow, "View.Mode.ZoomWindow" );
			// 
			// mMenuItemZoomWindow
			// 
			this.mMenuItemZoomWindow.Index = 2;
			this.mMenuItemZoomWindow.Text = "Zoom Window";
			// 
			// mLanguageProvider
			// 
			this.mLanguageProvider.SetTranslationID( this.mMenuItemZoomWindow, "LKEY_23" );
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode( this.mMenuItemHome, "Default" );
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId( this.mMenuItemHome, "View.Home" );
			// 
			// mMenuItemHome
			// 
			this.mMenuItemHome.Index = 4;
			this.mMenuItemHome.Text = "Home";
			// 
			// mLanguageProvider
			// 
			this.mLanguageProvider.SetTranslationID( this.mMenuItemHome, "LKEY_24" );
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode( this.mMenuItemPreviousView, "Default" );
			// 
			// mIdPropertyProvider
			// 
			this.mIdPropertyProvider.SetId( this.mMenuItemPreviousView, "View.PreviousView" );
			// 
			// mMenuItemPreviousView
			// 
			this.mMenuItemPreviousView.Index = 5;
			this.mMenuItemPreviousView.Text = "Previous View";
			// 
			// mLanguageProvider
			// 
			this.mLanguageProvider.SetTranslationID( this.mMenuItemPreviousView, "LKEY_25" );
			// 
			// mCodePropertyProvider
			// 
			this.mCodePropertyProvider.SetCode( this.mMenuItemSeparator1, "Always" );
			// 
			// mMenuItemSeparator1
			// 
			this.mMenuItemSeparator1.Index = 3;
			this.mMenuItemSeparator1.Text = "-";
			// 
			// mDrawingContextMenu
			// 
			this.mDrawingContextMenu.CodeProvider = this.mCodePropertyProvider;
			this.mDrawingContextMenu.Codes = new string[] {
															  "None",
															  "Always",
															  "Default"};
			this.mDrawingContextMenu.IdProvider = this.mIdPropertyProvider;
			this.mDrawingContextMenu.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
																								 this.mMenuItemPan,
																								 this.mMenuItemZoom,
																								 this.mMenuItemZoomWindow,
																								 this.mMenuItemSeparator1,
																								 this.mMenuItemHome,
																								 this.mMenuItemPreviousView} );
			this.mDrawingContextMenu.ParentForm = null;
			// 
			// this
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 2740, 1044 );
			this.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ) );
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword( this, "Html\\Diagrams.htm" );
			this.HelpKeyword = "Html\\Diagrams.htm";
			this.HelpNamespace = "";
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.mHelpProvider.SetHelpNavigator( this, System.Windows.Forms.HelpNavigator.Topic );
			this.Name = "LVAprConnectionDiagramDoc";
			this.mHelpProvider.SetShowHelp( this, true );
			// 
			// mLanguageProvider
			// 
			this.mLanguageProvider.SetTranslationID( this, "LKEY_191" );
			this.ResumeLayout( false );

		}

		public LVAprConnectionDiagramDoc()
			: base()
		{			
			InitializeComponent();

			// Points both the form and its help provider at a help file under the 32-bit program
			// files folder.
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\LVRTS0.chm";
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\LVRTS0.chm";
			// Registers this form's language provider so later translation passes can reach its
			// items.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);

			// Initialize controls and variables.
			this.mSchemasDisplayPanel = new LVInteractiveDisplayPanel(true);
			// These names are assigned before InitializeControl is called below.
			this.mXmlRessource	= APR_CONNECTIONS_XML;
			this.mRessourcesFile = APR_CONNECTIONS_RES;

			// Associate to a max number of zooms in memory
			this.mSchemasDisplayPanel.MaxPreviousViews = 200;
			// Initialize the components on this form
			this.InitializeControl();

			// Draw the PC
			RadarApp radarApp = RadarApp.GetApp();
			// Places the PC at (2, -7) with size 1.9 by 1.7; RedrawDocument repeats these values,
			// so change both together.
			radarApp.CreatePc(mSchemasDisplayPanel, new PointF(2f, -7f), new SizeF(1.9f, 1.7f));
			CreateZalleviaLogo();
			
			// Re-assigns the same providers set in InitializeComponent before the menu is attached
			// to the panel.
			this.mDrawingContextMenu.CodeProvider = this.mCodePropertyProvider;
			this.mDrawingContextMenu.IdProvider = this.mIdPropertyProvider;

			this.mSchemasDisplayPanel.ContextMenu = this.mDrawingContextMenu;
			((LVDrawingContextMenu)this.mSchemasDisplayPanel.ContextMenu).EnableItemEvents();
			mSchemasDisplayPanel.DrawingContextMenuPop += new EventHandler(this.DrawingContextMenuPop);
			((LVDrawingContextMenu)this.mSchemasDisplayPanel.ContextMenu).ItemClick += new EventHandler(this.MenuItemClick);
			// Starts with the Always and Default codes active, the same string
			// DrawingContextMenuPop sets on each popup.
			this.mDrawingContextMenu.SetCode("Always, Default");
			// Add restrictions
			mSchemasDisplayPanel.SetZoomBounds(0.1f, 5f);

			this.Controls.Add(mSchemasDisplayPanel);
			// Assign the cursor for Csh
			radarApp.AssignCursor(mSchemasDisplayPanel);

			// Applies the current UI culture only after every item and the panel exist.
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
			
		}

		internal LVAprConnectionDiagramDoc(AprMenuClickHandler defaultMenuHandler) : this()
		{
			mDefaultMenuClickHandler = defaultMenuHandler;
		}

		public System.Resources.ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Passes the sender and arguments to the handler unchanged.
		/// </summary>
		private void MenuItemClick(Object sender, EventArgs e)
		{
			if (mDefaultMenuClickHandler != null)
				mDefaultMenuClickHandler(sender, e);
		}

		/// <summary>
		/// Loads one bitmap and places it in four fixed rectangles, each 0.281261 by 0.05103. Each
		/// image is stored at the layer-0 position returned for BMPIMAGE_0 to BMPIMAGE_3, replacing
		/// whatever was there.
		/// </summary>
		private void CreateZalleviaLogo()
		{

			Bitmap zalleviaLogo		= new Bitmap(this.GetType().Assembly.GetManifestResourceStream("RaltaLia.Radar.AnalogPulseRadar.Resources.zalleviaRTM.bmp"));
			RectangleF rectZalleviaOne = new RectangleF(new PointF(4.543839f, -2.303611f), new SizeF(0.281261f, 0.05103f));
			RectangleF rectZalleviaTwo = new RectangleF(new PointF(6.34407f, -2.30437f), new SizeF(0.281261f, 0.05103f));
			RectangleF rectZalleviaThree = new RectangleF(new PointF(8.158541f, -2.298224f), new SizeF(0.281261f, 0.05103f));
			RectangleF rectZalleviaFour = new RectangleF(new PointF(9.03359f, -4.757559f), new SizeF(0.281261f, 0.05103f));
			int iZOrderZalleviaI = this.mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_0");
			int iZOrderZalleviaIi = this.mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_1");
			int iZOrderZalleviaIii = this.mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_2");
			int iZOrderZalleviaIv = this.mSchemasDisplayPanel.GetLayer(0).GetObjectOrder("BMPIMAGE_3");
			this.mSchemasDisplayPanel.GetLayer(0)[iZOrderZalleviaI] = new LVBmpImage(rectZalleviaOne, zalleviaLogo);
			this.mSchemasDisplayPanel.GetLayer(0)[iZOrderZalleviaIi] = new LVBmpImage(rectZalleviaTwo, zalleviaLogo);
			this.mSchemasDisplayPanel.GetLayer(0)[iZOrderZalleviaIii] = new LVBmpImage(rectZalleviaThree, zalleviaLogo);
			this.mSchemasDisplayPanel.GetLayer(0)[iZOrderZalleviaIv] = new LVBmpImage(rectZalleviaFour, zalleviaLogo);
		}

		/// <summary>
		/// Pan, Zoom and ZoomBox each check exactly one of the three mode items; any other mode
		/// leaves the check marks as they are.
		/// </summary>
		protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
		{
			switch (mM)
			{
				case LVInteractiveDisplayPanel.MouseMode.Pan: //Mouse Pan
					this.mMenuItemPan.Checked = true;
					this.mMenuItemZoom.Checked = false;
					this.mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.Zoom:
					this.mMenuItemPan.Checked = false;
					this.mMenuItemZoom.Checked = true;
					this.mMenuItemZoomWindow.Checked = false;
					break;
				case LVInteractiveDisplayPanel.MouseMode.ZoomBox:
					this.mMenuItemPan.Checked = false;
					this.mMenuItemZoom.Checked = false;
					this.mMenuItemZoomWindow.Checked = true;
					break;
			}
		}

		private void DrawingContextMenuPop(object sender, EventArgs e)
		{
			String codes = "Always";
			codes +=  ", Default";
			this.mDrawingContextMenu.SetCode(codes);
		}

		/// <summary>
		/// Resets the panel, redraws the PC with the constructor's position and size, then re-runs
		/// translation with the shared resource manager and provider table.
		/// </summary>
		private void RedrawDocument()
		{
			ResetControl();
			RadarApp.GetApp().CreatePc(this.mSchemasDisplayPanel, new PointF(2f, -7f), new SizeF(1.9f, 1.7f));
			OnTranslate(null, new LVTranslateEventArgs(LVLanguage.ResourceManager, LVLanguage.LanguagePropertyProviderHashtable));
		}
	}
}
