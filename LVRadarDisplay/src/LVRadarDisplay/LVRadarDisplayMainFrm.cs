/*
 * Hosts the main window of the radar display module. A docking panel holds the radar display
 * window, a settings panel, a track status panel and a color scale panel, with a menu and a status
 * bar around it. The constructor builds the form and its print document, looks up the acquisition
 * I/O, calls Initialize, creates the dockable panels, applies the user's language and attaches the
 * native window to the host application's window. Resize messages, maximize/restore and the
 * display window's SizeChanged all lead to ResetRadarOnScreen, which rewrites the Direct3D world
 * transform so the radar image stays square and centered. Menu popups and clicks dispatch on
 * string item IDs and branch on the running application subtype and on the Mode and Surveillance
 * settings. Printing captures the render target, crops it, inverts it and scales it under a logo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.Remoting.Lifetime;

using WeifenLuo.WinFormsUI.Docking;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.RadarCommon;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using System.Resources;
using RaltaLia.Windows.GuiComponents.Properties;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    /// <summary>
    /// Summary description for LVRadarDisplayMainFrm.
    /// </summary>
    public class LVRadarDisplayMainFrm : RTSModuleFrm, ITranslatableContainer
    {

        private MenuItem menuColorScale;
        /// <summary>
        /// Created in the constructor and shown modally when the OPTIONS menu item is clicked.
        /// </summary>
        protected LVRadarDisplayOptionsPanel mOptionsPanel;
        /// <summary>
        /// Panel containing all of the dockable panels
        /// </summary>
        private DockPanel mDockPanel = null;
        /// <summary>
        /// The constructor fills this with the form's X/Y and client size. Each WM_ENTERSIZEMOVE
        /// then overwrites Width and Height with the display window's client size, and
        /// WM_EXITSIZEMOVE compares against that snapshot to decide whether a re-layout is needed.
        /// </summary>
        private System.Drawing.Rectangle mResizeBoundsDifference;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container mComponents = null;

        #region WM_MESSSAGES

        /// <summary>
        /// Window message identifiers handled in WndProc. The enter/exit pair brackets an
        /// interactive move or resize.
        /// </summary>
        private const int WM_EXITSIZEMOVE = 0x0232;
        private const int WM_ENTERSIZEMOVE = 0x0231;
        private const int WM_SIZE = 0x0005;

        /// <summary>
        /// WParam value that WM_SIZE carries when the window has just been maximized. WParam 0
        /// means a plain restore or resize.
        /// </summary>
        private const int SIZE_MAXIMIZED = 2;
        #endregion


        private LVRadarDisplayWindow mDisplayWindow;
        private LVRadarDisplaySettingsPanel mSettingsPanel;
        private LVTrackStatusPanel mTrackStatusPanel;
        private ColorDisplayScaleForm colorScalePanel;
        /// <summary>
        /// Scale factors from the square radar area to the device's display mode.
        /// ResetRadarOnScreen computes them and the read-only properties below expose them.
        /// </summary>
        private float heightViewRatio;
        private float widthViewRatio;
        /// <summary>
        /// Translation factors, also computed by ResetRadarOnScreen, that shift the scaled image so
        /// it is centered in the display window.
        /// </summary>
        private float heightTranslationViewRatio;
        private float widthTranslationViewRatio;

        #region protected

        private StatusBar statusBar;

        /// <summary>
        /// Set when WM_SIZE reports a maximize, so the next WM_SIZE with WParam 0 (restore)
        /// triggers exactly one re-layout and clears it again.
        /// </summary>
        private bool mWindowMaximized;

        /// <summary>
        /// Size of the default printer page, recorded each time print preview opens.
        /// </summary>
        private float paperHeight;
        private float paperWidth;

        private LVModuleMenu mMainMenu;
        private LVIdPropertyProvider mIdPropertyProvider;
        private System.ComponentModel.IContainer components;
        private MenuItem menuFile;
        private MenuItem menuPrint;
        private MenuItem menuPrintPreview;
        private MenuItem menuPrintSetup;
        private MenuItem menuExit;
        private MenuItem menuView;
        private MenuItem menuProperties;
        private MenuItem menuSurveillance;
        private MenuItem menuTools;
        private MenuItem menuOptions;
        private LVLanguagePropertyProvider mLanguageProvider;
        private MenuItem menuEdit;
        private MenuItem menuNewMap;
        private MenuItem menuCursorCenter;
        private MenuItem menuClear;
        private MenuItem menuClearDisplay;
        private MenuItem menuClearMap;
        private MenuItem menuFileSeparator;
        private MenuItem menuHelp;
        private MenuItem menuContents;
        private System.Drawing.Printing.PrintDocument printScreenshot;
        /// <summary>
        /// Acquisition controller fetched from the application's factory in the constructor, held
        /// through its IIo interface.
        /// </summary>
        private IIo mRtmIo;

        /// <summary>
        /// Initializes a new instance of the <see cref="LVRadarDisplayMainFrm"/>
        /// class.
        /// </summary>
        /// <param name="aDisplayWindow">Window wich contains that form.</param>
        public LVRadarDisplayMainFrm(LVRadarDisplayWindow aDisplayWindow)
        {
            // Stored first because the constructor subscribes to this window's SizeChanged, and
            // ResetRadarOnScreen reads its size.
            mDisplayWindow = aDisplayWindow;

            InitializeComponent();

            // Both the form and the help provider get the full help file path. InitializeComponent
            // resets HelpNamespace to an empty string, so this has to run after it.
            HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\LVRTS0.chm"; 
            mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + @"\Festo Didactic\Helps\LVRTS0.chm";

            // Enabling custom events for menu items
            mMainMenu.EnableItemEvents();

            // Added to prevent tabs on panels(settings and inf).
            mDockPanel.DockTabStatusToolWindow = true;

            // Any size change of the display window re-centers the radar, including docking,
            // floating or closing it inside the dock panel.
            mDisplayWindow.SizeChanged += new System.EventHandler(OnStickUnstickCloseStateChanged);

            // Initial snapshot of the form geometry. Only Width and Height are refreshed later, on
            // WM_ENTERSIZEMOVE.
            this.mResizeBoundsDifference = new System.Drawing.Rectangle(
                Bounds.X,
                Bounds.Y,
                ClientSize.Width,
                ClientSize.Height);

            // The print document has zero margins. Print, print preview and page setup all share
            // it, and its PrintPage event renders the screenshot.
            printScreenshot = new System.Drawing.Printing.PrintDocument();
            printScreenshot.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            printScreenshot.PrintPage +=
                new System.Drawing.Printing.PrintPageEventHandler(this.pd_PrintPage_Screenshot);
            mOptionsPanel = new LVRadarDisplayOptionsPanel();
            // Translation subscribe to event
            LVLanguage.Translate += new EventHandler(LVLanguage_Translate);
            // The cast requires the running application to be an LVRadarDisplay. Any other type
            // throws InvalidCastException here.
            this.mRtmIo = ((IIo)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.GetInstanceOf(typeof(IRtmController)));
            // Must call Initialize function before addon are laded.
            // Addon might require the form to be completely initialized. 
            Initialize();
            // The panels are created after Initialize. Each gets a translation key so the
            // SetLanguage call below also translates its caption.
            mSettingsPanel = new LVRadarDisplaySettingsPanel();
            mLanguageProvider.SetTranslationID(mSettingsPanel, "LKEY_19");
            mTrackStatusPanel = new LVTrackStatusPanel();
            mLanguageProvider.SetTranslationID(mTrackStatusPanel, "LKEY_20");
            colorScalePanel = new ColorDisplayScaleForm();
            mLanguageProvider.SetTranslationID(colorScalePanel, "LKEY_145");
            // Registers this form's language provider so LVLanguage can find the translation IDs
            // set on its menu items and panels. Adding the same form twice to the Hashtable throws
            // ArgumentException.
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
            string theLanguage = GetLVRtsLanguage();
            // When the user settings file yields no language value, the module falls back to
            // English.
            if (theLanguage == null)
            {
                theLanguage = "en";
            }
            SetLanguage(theLanguage);

            // Reading Handle forces the native window to exist. The host application's window is
            // then set as this window's parent handle, which releaseParent later clears back to
            // zero.
            IntPtr newParentHandle = LVRadarDisplay.GetApp().GetWndParent();
            Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, newParentHandle);

            // Visibility and activation handlers are attached last, once the panels and native
            // parent are in place.
            this.VisibleChanged += LVRadarDisplayMainFrm_VisibleChanged;
            this.Activated += LVRadarDisplayMainFrm_Activated;
            this.Deactivate += LVRadarDisplayMainFrm_Deactivate;
        }

        /// <summary>
        /// Get the current language of the LVRTS application
        /// </summary>
        /// <returns>The language string</returns>
        private string GetLVRtsLanguage()
        {
            // Reads the Value attribute of the Language element under Settings from
            // UserSettings.xml, found in the current user's roaming application data folder.
            string appSettingsPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Zallevia Didactic\\LVRTS\\UserSettings.xml";
            return (Util.LVXmlFileSettings.GetAttribute(appSettingsPath, "Settings", "Language", "Value"));
        }

        /// <summary>
        /// Undoes the constructor's SetWindowLong by setting the parent handle back to zero.
        /// </summary>
        public void releaseParent()
        {
            Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
        }

        // Translation
        #region TranslationSupport

        /// <summary>
        /// This function implements the ITranslatableContainer interface
        /// </summary>
        public void Translate(string language)
        {
            // Switches the language for the whole LVLanguage system, not only this form.
            LVLanguage.SetLanguage(language);
        }

        #endregion

        /// <summary>
        /// Writes default values into the application's shared Settings table. Range, geography,
        /// rings, alpha, freeze, history, map file and refresh timer are reset for every
        /// application type. The remaining settings depend on the subtype: analog and tracking get
        /// VRM/EBL defaults, while digital gets detection, map and mode defaults. Any other subtype
        /// only receives the common block.
        /// </summary>
        public void ResetSettings()
        {
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].Value = 1.8f;
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.UseGeography].Value = OnOffEnum.Off;
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].Value = 1;
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.BackgroundAlpha].Value = 40;
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Freeze].Value = OnOffEnum.Off;
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.History].Value = OnOffEnum.Off;
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.GeographyFileName].Value = "Airport.bmp";
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RefreshTimer].Value = 85;

            // Both casts require the application to be an LVRadarDisplay. The analog and tracking
            // subtypes share one set of defaults.
            if (((LVRadarDisplay)LVRadarDisplay.GetApp()) is LVRadarDisplayAnalogic || ((LVRadarDisplay)LVRadarDisplay.GetApp()) is LVRadarDisplayTracking)
            {
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.DisplayColor].Value = Color.LawnGreen;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiThreshold].Value = 0.12f;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiIntensity].Value = 50;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiDisplayMode].Value = LVRadarDisplaySettings.PpiMode.VariableIntensity;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = 0;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Vrm].Value = OnOffEnum.Off;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.EblPosition].Value = 0;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Ebl].Value = OnOffEnum.Off;

            }
            else if (((LVRadarDisplay)LVRadarDisplay.GetApp()) is LVRadarDisplayDigital)
            {
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.DisplayColor].Value = Color.LawnGreen;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiThreshold].Value = 0.12f;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiIntensity].Value = 50;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiDisplayMode].Value = LVRadarDisplaySettings.PpiMode.VariableIntensity;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Surveillance].Value = OnOffEnum.Off;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.AlarmCounter].Value = OnOffEnum.Off;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.ClutterMapManThreshold].Value = LVRadarDisplaySettings.DetectionMode.CFAR;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.FftMapManThreshold].Value = LVRadarDisplaySettings.DetectionMode.CFAR;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.ClutterMapThreshold].Value = (float)1.5;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.FftMapThreshold].Value = (float)1.5;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MapDisplayColor].Value = Color.LawnGreen;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Primitives].Value = OnOffEnum.Off;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MtdThreshold].Value = 0f;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MapRequest].Value = OnOffEnum.Off;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MapType].Value = LVRadarDisplaySettings.MapType.FftMap0;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MtdIntensity].Value = 50;
                LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Mode].Value = LVRadarDisplaySettings.Mode.PPI;
            }
        }

        /// <summary>
        /// Get the Message Ressource Manager used by this forms class
        /// </summary>
        /// <returns>The Message Ressource Manager</returns>

        public System.Resources.ResourceManager GetRessMgr()
        {
            // Returns the translation resource manager for the assembly this form is compiled
            // into.
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        #region Properties
        public LVRadarDisplayPanel DisplayPanel
        {
            // Forwarded from the display window on each call. WndProc checks it for null before
            // any re-layout.
            get { return mDisplayWindow.DisplayPanel; }
        }

        /// <summary>
        /// Write-only. The text goes straight to the status bar.
        /// </summary>
        public string StatusText
        {
            set { statusBar.Text = value; }
        }

        /// <summary>
        /// Gets the LVRadarDisplayWindow.
        /// </summary>
        public LVRadarDisplayWindow DisplayWindow
        {
            get { return mDisplayWindow; }
        }

        /// <summary>
        /// Gets the LVRadarDisplaySettingsPanel.
        /// </summary>
        public LVRadarDisplaySettingsPanel SettingsPanel
        {
            get { return mSettingsPanel; }
        }

        public RaltaLia.Drawing.D3D.I3DDrawingEngine DrawingEngine
        {
            // The same object as DisplayPanel, seen through its drawing-engine interface.
            // ResetRadarOnScreen and printing use its Direct3D device.
            get { return DisplayPanel; }
        }

        public float HeightViewRatio
        {
            get { return heightViewRatio; }
        }

        public float WidthViewRatio
        {
            get { return widthViewRatio; }
        }

        public float WidthTranslationViewRatio
        {
            get { return widthTranslationViewRatio; }
        }

        public float HeightTranslationViewRatio
        {
            get { return this.heightTranslationViewRatio; }
        }
        #endregion

        /// <summary>
        /// This function is used to force this class to remain alive forever
        /// </summary>
        /// <returns>Null object</returns>
        public override object InitializeLifetimeService()
        {
            // A null lease tells .NET remoting that this object's lifetime lease never expires, so
            // a remote proxy to the form stays valid.
            return null;
        }

        #endregion


        public void ResetRadarScreen()
        {
            // Public entry point for other classes to re-center and re-scale the radar image.
            ResetRadarOnScreen();
        }

        public void hideMenuTrackStatusPanel()
        {
            // Hides only the View menu's Surveillance item. The track status panel itself keeps
            // whatever visibility it has.
            menuSurveillance.Visible = false;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The display window is disposed on every call, whether or not disposing is true. The
            // application object is disposed before base.Dispose, so closing this form also tears
            // down the application.
            mDisplayWindow.Dispose();
            if (disposing)
            {
                if (mComponents != null)
                {
                    mComponents.Dispose();
                }
            }

            LVRadarDisplay app = (LVRadarDisplay)LVRadarDisplay.GetApp();
            if (app != null)
            {
                app.Dispose();
            }

            base.Dispose(disposing);

        }


        /// <summary>
        /// Handles three sizing messages and then always passes the message on to the base form,
        /// including when a case breaks out early.
        /// </summary>
        protected override void WndProc(ref Message message)
        {

            switch (message.Msg)
            {
                case WM_ENTERSIZEMOVE:
                    {
                        // Takes the display window's client size at the start of a drag, for
                        // comparison when the drag ends.
                        this.mResizeBoundsDifference.Height = mDisplayWindow.ClientSize.Height;
                        this.mResizeBoundsDifference.Width = mDisplayWindow.ClientSize.Width;
                    }
                    break;
                case WM_EXITSIZEMOVE:
                    {
                        if (mDisplayWindow.DisplayPanel != null)
                        {
                            // Leaves without re-layout when the width is unchanged and either
                            // WParam is neither 0 nor maximized, or the height is also unchanged.
                            // For example, a plain move keeps both sizes equal to the snapshot, so
                            // this break skips the reset. The break exits the switch, and
                            // base.WndProc still runs.
                            if ((((int)message.WParam != 0 && SIZE_MAXIMIZED != (int)message.WParam)
                                   || mResizeBoundsDifference.Height - mDisplayWindow.ClientSize.Height == 0)
                              && mResizeBoundsDifference.Width - mDisplayWindow.ClientSize.Width == 0)
                            {
                                break;
                            }

                            //*From MSDN: To preserve the aspect ratio of the window during sizing, an application should 
                            //*process the WM_SIZING message, because that is the only message that enables 
                            //*the application to determine the corner or side being dragged.

                            //Checking if the the aspect ratio of the radar have been compromised
                            if (mDisplayWindow.ClientSize.Width > mDisplayWindow.ClientSize.Height)
                            {
                                ResetRadarOnScreen();
                            }
                            else
                            {
                                ResetRadarOnScreen();

                            }
                        }
                    }
                    break;
                case WM_SIZE:
                    {
                        if (mDisplayWindow.DisplayPanel != null)
                        {
                            // Maximizing produces no enter/exit-size-move pair, so the re-layout
                            // happens here instead.
                            if (SIZE_MAXIMIZED == (int)message.WParam)
                            {
                                mWindowMaximized = true;
                                if (mDisplayWindow.ClientSize.Width > mDisplayWindow.ClientSize.Height)
                                {

                                    ResetRadarOnScreen();

                                }
                                else
                                {
                                    ResetRadarOnScreen();

                                }
                            }
                            // A restore is handled only when coming out of maximized. Other
                            // resizes are handled when the drag ends.
                            if (0 == (int)message.WParam && mWindowMaximized)
                            {
                                mWindowMaximized = false;
                                ResetRadarOnScreen();


                            }
                        }
                        break;
                    }
            }
            base.WndProc(ref message);
        }

        /// <summary>
        /// Handler for the display window's SizeChanged event, wired in the constructor.
        /// </summary>
        protected void OnStickUnstickCloseStateChanged(object sender, EventArgs e)
        {
            this.ResetRadarOnScreen();
        }

        #region Windows Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVRadarDisplayMainFrm));
            this.mDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.mMainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
            this.mIdPropertyProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.menuView = new System.Windows.Forms.MenuItem();
            this.menuProperties = new System.Windows.Forms.MenuItem();
            this.menuSurveillance = new System.Windows.Forms.MenuItem();
            this.menuColorScale = new System.Windows.Forms.MenuItem();
            this.menuPrint = new System.Windows.Forms.MenuItem();
            this.menuPrintPreview = new System.Windows.Forms.MenuItem();
            this.menuPrintSetup = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuTools = new System.Windows.Forms.MenuItem();
            this.menuOptions = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuClear = new System.Windows.Forms.MenuItem();
            this.menuClearDisplay = new System.Windows.Forms.MenuItem();
            this.menuClearMap = new System.Windows.Forms.MenuItem();
            this.menuCursorCenter = new System.Windows.Forms.MenuItem();
            this.menuNewMap = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuContents = new System.Windows.Forms.MenuItem();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuFileSeparator = new System.Windows.Forms.MenuItem();
            this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = "";
            // 
            // mDockPanel
            // 
            this.mDockPanel.ActiveAutoHideContent = null;
            this.mDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mDockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.mDockPanel.DockTabStatusDocument = false;
            this.mDockPanel.DockTabStatusToolWindow = false;
            this.mDockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.mDockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.mDockPanel.Location = new System.Drawing.Point(0, 0);
            this.mDockPanel.MinimumSize = new System.Drawing.Size(50, 200);
            this.mDockPanel.Name = "mDockPanel";
            this.mDockPanel.Size = new System.Drawing.Size(864, 559);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.mDockPanel.Skin = dockPanelSkin1;
            this.mDockPanel.TabIndex = 0;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 559);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(864, 22);
            this.statusBar.TabIndex = 2;
            // 
            // mMainMenu
            // 
            this.mMainMenu.IdProvider = this.mIdPropertyProvider;
            this.mMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuView,
            this.menuTools,
            this.menuHelp});
            // 
            // mIdPropertyProvider
            // 
            this.mIdPropertyProvider.SetId(this.menuView, "VIEW");
            // 
            // menuView
            // 
            this.menuView.Index = 2;
            this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuProperties,
            this.menuSurveillance,
            this.menuColorScale});
            this.menuView.Text = "&View";
            this.mLanguageProvider.SetTranslationID(this.menuView, "LKEY_18");
            // 
            // menuProperties
            // 
            this.menuProperties.Checked = true;
            this.mIdPropertyProvider.SetId(this.menuProperties, "PROPERTIES");
            this.menuProperties.Index = 0;
            this.menuProperties.Text = "&Properties";
            this.mLanguageProvider.SetTranslationID(this.menuProperties, "LKEY_121");
            // 
            // menuSurveillance
            // 
            this.mIdPropertyProvider.SetId(this.menuSurveillance, "SURVEILLANCE");
            this.menuSurveillance.Index = 1;
            this.menuSurveillance.Text = "&Surveillance";
            this.mLanguageProvider.SetTranslationID(this.menuSurveillance, "LKEY_125");
            // 
            // menuColorScale
            // 
            this.mIdPropertyProvider.SetId(this.menuColorScale, "ColorScale");
            this.menuColorScale.Index = 2;
            this.menuColorScale.Text = "Color Scale";
            this.mLanguageProvider.SetTranslationID(this.menuColorScale, "LKEY_145");
            // 
            // menuPrint
            // 
            this.mIdPropertyProvider.SetId(this.menuPrint, "PRINT");
            this.menuPrint.Index = 0;
            this.menuPrint.Text = "&Print";
            this.mLanguageProvider.SetTranslationID(this.menuPrint, "LKEY_21");
            // 
            // menuPrintPreview
            // 
            this.mIdPropertyProvider.SetId(this.menuPrintPreview, "PRINTPREVIEW");
            this.menuPrintPreview.Index = 1;
            this.menuPrintPreview.Text = "P&rint Preview";
            this.mLanguageProvider.SetTranslationID(this.menuPrintPreview, "LKEY_22");
            // 
            // menuPrintSetup
            // 
            this.mIdPropertyProvider.SetId(this.menuPrintSetup, "PRINTSETUP");
            this.menuPrintSetup.Index = 2;
            this.menuPrintSetup.Text = "Print &Setup";
            this.mLanguageProvider.SetTranslationID(this.menuPrintSetup, "LKEY_23");
            // 
            // menuExit
            // 
            this.mIdPropertyProvider.SetId(this.menuExit, "EXIT");
            this.menuExit.Index = 4;
            this.menuExit.Text = "&Exit";
            this.mLanguageProvider.SetTranslationID(this.menuExit, "LKEY_24");
            // 
            // menuTools
            // 
            this.mIdPropertyProvider.SetId(this.menuTools, "TOOLS");
            this.menuTools.Index = 3;
            this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuOptions});
            this.menuTools.Text = "&Tools";
            this.mLanguageProvider.SetTranslationID(this.menuTools, "LKEY_25");
            // 
            // menuOptions
            // 
            this.mIdPropertyProvider.SetId(this.menuOptions, "OPTIONS");
            this.menuOptions.Index = 0;
            this.menuOptions.Text = "&Options...";
            this.mLanguageProvider.SetTranslationID(this.menuOptions, "LKEY_31");
            // 
            // menuEdit
            // 
            this.mIdPropertyProvider.SetId(this.menuEdit, "EDIT");
            this.menuEdit.Index = 1;
            this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuClear,
            this.menuCursorCenter,
            this.menuNewMap});
            this.menuEdit.Text = "&Edit";
            this.mLanguageProvider.SetTranslationID(this.menuEdit, "LKEY_123");
            // 
            // menuClear
            // 
            this.mIdPropertyProvider.SetId(this.menuClear, "CLEAR");
            this.menuClear.Index = 0;
            this.menuClear.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuClearDisplay,
            this.menuClearMap});
            this.menuClear.Text = "&Clear";
            this.mLanguageProvider.SetTranslationID(this.menuClear, "LKEY_26");
            // 
            // menuClearDisplay
            // 
            this.mIdPropertyProvider.SetId(this.menuClearDisplay, "CLEARDISPLAY");
            this.menuClearDisplay.Index = 0;
            this.menuClearDisplay.Text = "&Display";
            this.mLanguageProvider.SetTranslationID(this.menuClearDisplay, "LKEY_122");
            // 
            // menuClearMap
            // 
            this.mIdPropertyProvider.SetId(this.menuClearMap, "CLEARMAP");
            this.menuClearMap.Index = 1;
            this.menuClearMap.Text = "&Map";
            this.mLanguageProvider.SetTranslationID(this.menuClearMap, "LKEY_124");
            // 
            // menuCursorCenter
            // 
            this.mIdPropertyProvider.SetId(this.menuCursorCenter, "SETCURSORCENTER");
            this.menuCursorCenter.Index = 1;
            this.menuCursorCenter.Text = "Center c&ursor";
            this.mLanguageProvider.SetTranslationID(this.menuCursorCenter, "LKEY_29");
            // 
            // menuNewMap
            // 
            this.mIdPropertyProvider.SetId(this.menuNewMap, "NEWMAP");
            this.menuNewMap.Index = 2;
            this.menuNewMap.Text = "New &maps";
            this.mLanguageProvider.SetTranslationID(this.menuNewMap, "LKEY_30");
            // 
            // menuHelp
            // 
            this.mIdPropertyProvider.SetId(this.menuHelp, "HELP");
            this.menuHelp.Index = 4;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContents});
            this.menuHelp.Text = "&Help";
            this.mLanguageProvider.SetTranslationID(this.menuHelp, "LKEY_136");
            // 
            // menuContents
            // 
            this.mIdPropertyProvider.SetId(this.menuContents, "CONTENTS");
            this.menuContents.Index = 0;
            this.menuContents.Text = "&Contents and Index...";
            this.mLanguageProvider.SetTranslationID(this.menuContents, "LKEY_132");
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPrint,
            this.menuPrintPreview,
            this.menuPrintSetup,
            this.menuFileSeparator,
            this.menuExit});
            this.menuFile.Text = "&File";
            this.mLanguageProvider.SetTranslationID(this.menuFile, "LKEY_32");
            // 
            // menuFileSeparator
            // 
            this.menuFileSeparator.Index = 3;
            this.menuFileSeparator.Text = "-";
            // 
            // LVRadarDisplayMainFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(864, 581);
            this.Controls.Add(this.mDockPanel);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Radar Display.htm");
            this.HelpKeyword = "Html\\Radar Display.htm";
            this.HelpNamespace = "";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.mHelpProvider.SetHelpString(this, "");
            this.HelpString = "";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.IsMdiContainer = true;
            this.Menu = this.mMainMenu;
            this.Name = "LVRadarDisplayMainFrm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "LVRadar";
            this.mLanguageProvider.SetTranslationID(this, "LKEY_34");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.LVRadarDisplayMainFrm_Closing);
            this.Load += new System.EventHandler(this.LVRadarMainFrm_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Occurs when the user selects a menu item from a Windows Forms
        /// control, or the Click method of the 
        /// <see cref="T:System.Windows.Forms.MenuItem"/> is invoked  where
        /// the menu item click causes an event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="RaltaLia.Windows.Forms.LVModuleMenuEventArgs"/> 
        /// that contains the event data.</param>
        protected override void OnMenuPopUp(object sender, EventArgs e)
        {
            // The event args must be LVModuleMenuEventArgs. The Id is the string assigned through
            // mIdPropertyProvider in InitializeComponent.
            string theId = ((LVModuleMenuEventArgs)e).Id;
            // The current display mode and surveillance flag are read from the shared settings on
            // every popup, so menu state follows live setting changes.
            LVRadarDisplaySettings.Mode zoneChoose = (LVRadarDisplaySettings.Mode)((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Mode].Value;
            YesNoEnum isSurveillance = (YesNoEnum)((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Surveillance].Value;

            switch (theId)
            {
                // New maps is enabled only in the digital subtype while the mode is MTD. The
                // analog and tracking subtypes always disable it.
                case "EDIT":
                    if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
                    {
                        if (zoneChoose == LVRadarDisplaySettings.Mode.MTD)
                        {
                            this.menuNewMap.Enabled = true;
                        }
                        else
                        {
                            this.menuNewMap.Enabled = false;
                        }
                    }
                    if (LVRadarDisplay.GetApp() is LVRadarDisplayAnalogic || LVRadarDisplay.GetApp() is LVRadarDisplayTracking)
                    {
                        this.menuNewMap.Enabled = false;
                    }
                    break;
                case "VIEW":
                    // Panels can be closed with their own close button, which only hides them
                    // (HideOnClose). The check marks are therefore refreshed from the panels'
                    // actual state each time the View menu opens.
                    if (mSettingsPanel.IsHidden)
                    {
                        menuProperties.Checked = false;
                    }
                    else
                    {
                        menuProperties.Checked = true;
                    }

                    if (mTrackStatusPanel.IsHidden == false)
                    {
                        menuSurveillance.Checked = true;
                    }
                    else
                        menuSurveillance.Checked = false;

                    if (colorScalePanel.IsHidden == false)
                    {
                        menuColorScale.Checked = true;
                    }
                    else
                        menuColorScale.Checked = false;

                    break;
                // Clear Display stays enabled in every mode. Clear Map is enabled only in MTD mode
                // with surveillance off, which matches the layer CLEARDISPLAY picks for that case.
                case "CLEAR":
                    if (zoneChoose == LVRadarDisplaySettings.Mode.PPI)
                    {
                        menuClearDisplay.Enabled = true;
                        menuClearMap.Enabled = false;
                    }
                    else if (zoneChoose == LVRadarDisplaySettings.Mode.MTD && isSurveillance == YesNoEnum.No)
                    {
                        menuClearDisplay.Enabled = true;
                        menuClearMap.Enabled = true;
                    }
                    else
                    {
                        menuClearDisplay.Enabled = true;
                        menuClearMap.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Occurs when the user selects a menu item from a Windows Forms
        /// control, or the Click method of the 
        /// <see cref="T:System.Windows.Forms.MenuItem"/> is invoked  where
        /// the menu item click causes an event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="RaltaLia.Windows.Forms.LVModuleMenuEventArgs"/> 
        /// that contains the event data.</param>
        protected override void OnMenuItemClick(object sender, EventArgs e)
        {

            // Same Id and settings lookup as OnMenuPopUp. Ids not handled here fall through to the
            // base class.
            string theId = ((LVModuleMenuEventArgs)e).Id;
            LVRadarDisplaySettings.Mode zoneChoose = (LVRadarDisplaySettings.Mode)((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Mode].Value;
            YesNoEnum isSurveillance = (YesNoEnum)((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Surveillance].Value;

            switch (theId)
            {
                case "PRINT":


                    // The dialog edits the shared print document's printer settings. Print then
                    // raises PrintPage, which runs pd_PrintPage_Screenshot.
                    PrintDialog printDlg = new PrintDialog();
                    printDlg.Document = printScreenshot;
                    printScreenshot.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
                    DialogResult result = printDlg.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        printScreenshot.Print();
                    }

                    break;
                case "PRINTPREVIEW":


                    // The preview renders through the same PrintPage handler as a real print.
                    PrintPreviewDialog ppd = new PrintPreviewDialog();
                    ppd.Document = printScreenshot;
                    printScreenshot.PrintController = new System.Drawing.Printing.StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
                    // Records the default page size of the selected printer when preview opens.
                    this.paperHeight = ppd.Document.PrinterSettings.DefaultPageSettings.Bounds.Height;
                    this.paperWidth = ppd.Document.PrinterSettings.DefaultPageSettings.Bounds.Width;
                    // Makes the preview an owned form of this window before it is shown modally.
                    this.AddOwnedForm(ppd);
                    ppd.ShowDialog();

                    break;
                case "PRINTSETUP":

                    // Margins can't be edited and their minimum is zero. Changes land on
                    // printScreenshot's page settings and apply to later prints.
                    PageSetupDialog setup = new PageSetupDialog();

                    setup.MinMargins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                    setup.AllowMargins = false;
                    setup.Document = printScreenshot;
                    setup.ShowDialog();

                    break;
                case "EXIT":
                    // Closes the application's main form, which is not necessarily this form.
                    LVRadarDisplay.GetApp().MainForm.Close();
                    break;

                case "PROPERTIES":
                    {
                        // Toggles the settings panel and keeps the menu check mark in step with
                        // it.
                        if (mSettingsPanel.IsHidden)
                        {
                            menuProperties.Checked = true;
                            mSettingsPanel.Show();
                        }
                        else
                        {
                            menuProperties.Checked = false;
                            mSettingsPanel.Hide();
                        }
                        break;
                    }

                case "SURVEILLANCE":
                    {
                        if (mTrackStatusPanel.IsHidden)
                        {
                            menuSurveillance.Checked = true;
                            // The track status panel is shown inside this form's dock panel.
                            mTrackStatusPanel.Show(mDockPanel);
                        }
                        else
                        {
                            menuSurveillance.Checked = false;
                            mTrackStatusPanel.Hide();
                        }
                        break;
                    }
                case "ColorScale":
                    {
                        if (colorScalePanel.IsHidden)
                        {
                            menuColorScale.Checked = true;
                            // The color scale panel always reopens as a floating window.
                            colorScalePanel.Show(mDockPanel, DockState.Float);
                        }
                        else
                        {
                            menuColorScale.Checked = false;
                            colorScalePanel.Hide();
                        }
                        break;
                    }
                case "CLEARDISPLAY":
                    {
                        // Clears the layer that matches the current mode: PPI in PPI mode, MTD in
                        // MTD mode without surveillance, and the surveillance layer otherwise.
                        if (zoneChoose == LVRadarDisplaySettings.Mode.PPI)
                        {
                            ((LVRadarLayerPolarPPI)DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Ppi)).ResetDisplay();
                        }
                        else if (zoneChoose == LVRadarDisplaySettings.Mode.MTD && isSurveillance == YesNoEnum.No)
                        {
                            ((LVRadarLayerCartesianMTD)DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Mtd)).ResetDisplay();
                        }
                        else
                        {
                            ((LVRadarLayerCartesianSurveillance)DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Surveillance)).ResetDisplay();
                        }


                        break;
                    }
                // Clearing the map resets the polar map layer registered under the Fft key.
                case "CLEARMAP":
                    {
                        ((LVRadarLayerPolarMap)DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Fft)).ResetDisplay();
                        break;
                    }
                case "SETCURSORCENTER":
                    {

                        // The digital subtype centers the cursor on its digital info layer, while
                        // analog and tracking use the analog info layer.
                        if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
                        {
                            ((LVRadarLayerInfoDigital)DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.InfoDigital)).SetCursorCenter();
                        }
                        if (LVRadarDisplay.GetApp() is LVRadarDisplayAnalogic || LVRadarDisplay.GetApp() is LVRadarDisplayTracking)
                        {
                            ((LVRadarLayerInfoAnalog)DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.InfoAnalog)).SetCursorCenter();
                        }
                        break;
                    }
                case "NEWMAP":
                    {
                        // Only the digital application can build new maps. Other subtypes ignore
                        // this item.
                        if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
                        {
                            ((LVRadarDisplayDigital)LVRadarDisplay.GetApp()).NewMap();
                        }
                        break;
                    }
                case "OPTIONS":
                    {
                        mOptionsPanel.ShowDialog();
                        break;
                    }

                case "CONTENTS":

                    // Opens the help file at the radar display topic.
                    Help.ShowHelp(this, mHelpProvider.HelpNamespace, @"Html\Radar Display.htm");
                    break;
                // Opens the vendor home page in a browser.
                case "Help.HomePage":
                    LVRadarDisplay.GetApp().OpenBrowser("http://www.vendor.example");
                    break;
                // Opens an email client addressed to technical support, with a translated subject
                // and body.
                case "Help.ContactTechSupport":
                    LVRadarDisplay.GetApp().OpenEmailClient("support@vendor.example", null, null, LVLanguage.GetText("LKEY_129", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_130", Assembly.GetExecutingAssembly()));
                    break;
                default:
                    // Any other Id is handled by the base module form.
                    base.OnMenuItemClick(sender, e);
                    break;

            }

        }

        #endregion

        /// <summary>
        /// Rescales and re-centers the radar image. The square side is the smaller of the display
        /// window's width and height. The scale ratios are that side divided by the device display
        /// mode's height and width. The translations center the square and then shift it by half of
        /// the longer dimension's excess. The result becomes the device's world transform at 90% of
        /// full scale.
        /// </summary>
        private void ResetRadarOnScreen()
        {
            // Example with display mode 1024x768 and window 800x600: the side is 600, so
            // heightViewRatio is 600/768 = 0.78125 and widthViewRatio is 600/1024 ≈ 0.586.
            heightViewRatio = (((mDisplayWindow.Height > mDisplayWindow.Width) ? mDisplayWindow.Width : mDisplayWindow.Height)) / (float)(this.DrawingEngine.GetDevice().DisplayMode.Height);
            widthViewRatio = (((mDisplayWindow.Height > mDisplayWindow.Width) ? mDisplayWindow.Width : mDisplayWindow.Height)) / (float)(this.DrawingEngine.GetDevice().DisplayMode.Width);

            // Continuing the example: t_t = 384 - 300 = 84 and t_l = 512 - 300 = 212.
            float t_t = (this.DrawingEngine.GetDevice().DisplayMode.Height) / 2f - ((mDisplayWindow.Height > mDisplayWindow.Width) ? mDisplayWindow.Width : mDisplayWindow.Height) / 2f;
            float t_l = (this.DrawingEngine.GetDevice().DisplayMode.Width) / 2f - ((mDisplayWindow.Height > mDisplayWindow.Width) ? mDisplayWindow.Width : mDisplayWindow.Height) / 2f;

            // Only the longer dimension gets the extra offset. A square window makes the
            // difference 0 and leaves t_t and t_l unchanged.
            if (mDisplayWindow.Height > mDisplayWindow.Width)
            {
                float displayPanelHeight = mDisplayWindow.Height;
                float displayPanelWidth = mDisplayWindow.Width;
                float heightOverWidthDifference = (displayPanelHeight - displayPanelWidth) / 2;

                t_t = t_t - heightOverWidthDifference;
            }
            else
            {
                float displayPanelWidth = mDisplayWindow.Width;
                float displayPanelHeight = mDisplayWindow.Height;
                // In the 800x600 example the difference is (800 - 600)/2 = 100, so t_l becomes
                // 112.
                float widthOverHeightDifference = (displayPanelWidth - displayPanelHeight) / 2;

                t_l = t_l - widthOverHeightDifference;
            }

            // In the example the height translation is 84/768 = 0.109375. The width translation is
            // negated, giving -(112/1024) = -0.109375.
            heightTranslationViewRatio = t_t / (this.DrawingEngine.GetDevice().DisplayMode.Height);
            widthTranslationViewRatio = -(t_l / (this.DrawingEngine.GetDevice().DisplayMode.Width));

            // Scale factors are multiplied by 0.90, so the radar fills 90% of the computed square
            // and leaves a margin. The scaling center, rotation center and rotation are all zero.
            this.DrawingEngine.GetDevice().Transform.World = Microsoft.DirectX.Matrix.Transformation2D(
                                                   new Microsoft.DirectX.Vector2(0.0f, 0.0f),
                                                   0.0f,
                                                   new Microsoft.DirectX.Vector2(widthViewRatio * 0.90f, heightViewRatio * 0.90f),
                                                   new Microsoft.DirectX.Vector2(0.0f, 0.0f),
                                                   0.0f,
                                                   new Microsoft.DirectX.Vector2(widthTranslationViewRatio, heightTranslationViewRatio));
        }

        /// <summary>
        /// Load handler that wires panel events and shows the initial layout.
        /// </summary>
        private void LVRadarMainFrm_Load(object sender, EventArgs e)
        {
            // Only the digital application has a surveillance layer feeding the track status
            // panel.
            if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
            {
                ((LVRadarLayerCartesianSurveillance)DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Surveillance)).TrackStatusChanged += new EventHandler(mTrackStatusPanel.OnStatusChanged);
            }
            // With HideOnClose set, a panel's close button only hides it, so the View menu can
            // show it again.
            mTrackStatusPanel.HideOnClose = true;
            colorScalePanel.HideOnClose = true;
            mSettingsPanel.HideOnClose = true;

            // The track status and color scale panels start hidden. The settings panel may float
            // or dock on any side.
            mTrackStatusPanel.Hide();
            colorScalePanel.Hide();
            mSettingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            // The display window is shown before the settings panel. The radar is then laid out
            // once the dock layout exists.
            mDisplayWindow.Show(mDockPanel);
            mSettingsPanel.Show(mDockPanel);
            ResetRadarOnScreen();
        }


        /// <summary>
        /// Maps the persisted type name of each dock panel back to its single instance in this
        /// form, as needed when a saved dock layout is restored. Unknown names return null.
        /// </summary>
        private DockContent GetContentFromPersistString(string persistString)
        {

            if (persistString == typeof(LVRadarDisplaySettingsPanel).ToString())
                return mSettingsPanel;
            else if (persistString == typeof(LVRadarDisplayWindow).ToString())
                return mDisplayWindow;
            else if (persistString == typeof(LVTrackStatusPanel).ToString())
                return mTrackStatusPanel;
            else if (persistString == typeof(ColorDisplayScaleForm).ToString())
                return colorScalePanel;
            return null;
        }


        /// <summary>
        /// Prints a cleaned-up screenshot of the radar. It grabs the Direct3D render target and
        /// crops it to the bounding box of non-black pixels. Colors are inverted so the black
        /// background prints white, and the image is scaled into the printable area 100 units below
        /// its top, with a logo in the top-right corner. Everything fits on a single page.
        /// </summary>
        private void pd_PrintPage_Screenshot(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
        {
            RectangleF printingArea;

            // When the graphics' visible clip is larger than the page, the margin bounds are used
            // as-is. Otherwise the area runs from the margin corner to the clip's far edge.
            if (ev.Graphics.VisibleClipBounds.Width > ev.PageBounds.Width || ev.Graphics.VisibleClipBounds.Height > ev.PageBounds.Height)
            {
                printingArea = new RectangleF(ev.MarginBounds.Left, ev.MarginBounds.Top,
                    ev.MarginBounds.Width, ev.MarginBounds.Height);
            }
            else
            {
                printingArea = new RectangleF(ev.MarginBounds.Left, ev.MarginBounds.Top,
                    ev.Graphics.VisibleClipBounds.Width - ev.MarginBounds.Left,
                    ev.Graphics.VisibleClipBounds.Height - ev.MarginBounds.Top);
            }

            // Saves render target 0 as a BMP into a stream and loads it as a Bitmap for per-pixel
            // access.
            Microsoft.DirectX.Direct3D.Surface tamponScreen = this.DrawingEngine.GetDevice().GetRenderTarget(0);
            Microsoft.DirectX.GraphicsStream stream = Microsoft.DirectX.Direct3D.SurfaceLoader.SaveToStream(Microsoft.DirectX.Direct3D.ImageFileFormat.Bmp, tamponScreen);
            Bitmap theImageAvant = new Bitmap(stream);

            // The bounds start inverted (origin at Int32.MaxValue, end at 0), so the first
            // non-black pixel sets them. Pixels exactly equal to opaque black count as empty.
            int origineLargeur = Int32.MaxValue;
            int finLargeur = 0;
            int origineHauteur = Int32.MaxValue;
            int finHauteur = 0;
            Color couleurVide = System.Drawing.Color.FromArgb(0, 0, 0);

            for (int i = 0; i < theImageAvant.Width; i++)
            {
                for (int j = 0; j < theImageAvant.Height; j++)
                {
                    if (theImageAvant.GetPixel(i, j) != couleurVide)
                    {
                        if (i < origineLargeur)
                        {
                            origineLargeur = i;
                        }
                        if (i > finLargeur)
                        {
                            finLargeur = i;
                        }
                        if (j < origineHauteur)
                        {
                            origineHauteur = j;
                        }
                        if (j > finHauteur)
                        {
                            finHauteur = j;
                        }
                    }
                }
            }
            // If no non-black pixel was found, the bounds stay inverted and fall back to the whole
            // image.
            if (origineLargeur > finLargeur)
            {
                origineLargeur = 0;
                finLargeur = theImageAvant.Width - 1;
            }
            if (origineHauteur > finHauteur)
            {
                origineHauteur = 0;
                finHauteur = theImageAvant.Height - 1;
            }

            // The bounds are inclusive. For example, hits from x = 10 to x = 89 give a width of 89
            // + 1 - 10 = 80.
            Bitmap theImageApres = new Bitmap(finLargeur + 1 - origineLargeur, finHauteur + 1 - origineHauteur, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            int compteurLargeur = 0;
            int compteurhauteur = 0;
            for (int i = origineLargeur; i < finLargeur + 1; i++)
            {
                compteurhauteur = 0;
                for (int j = origineHauteur; j < finHauteur + 1; j++)
                {
                    System.Drawing.Color pixelCourant = theImageAvant.GetPixel(i, j);
                    // Each RGB channel becomes 255 minus its value. FromArgb with three components
                    // yields an opaque color.
                    theImageApres.SetPixel(compteurLargeur, compteurhauteur, System.Drawing.Color.FromArgb((byte)(255 - pixelCourant.R), (byte)(255 - pixelCourant.G), (byte)(255 - pixelCourant.B)));
                    compteurhauteur += 1;
                }
                compteurLargeur += 1;
            }



            // The top 100 units are reserved. If the image is relatively wider than the remaining
            // area, it fills the width. For example, a 400x300 image (1.33) in a 700x1000 area
            // (700/900 ≈ 0.78) is drawn 700 wide and 525 high.
            if (((float)theImageApres.Width / theImageApres.Height > printingArea.Width / (printingArea.Height - 100)))
            {
                ev.Graphics.DrawImage(theImageApres, printingArea.X, printingArea.Y + 100, printingArea.Width, printingArea.Width / theImageApres.Width * theImageApres.Height);
            }
            else
            {
                // Otherwise the image fills the remaining height, and its x offset is half of the
                // area width left over after scaling.
                ev.Graphics.DrawImage(theImageApres, (printingArea.Width - ((printingArea.Height - 100) / theImageApres.Height) * theImageApres.Width) / 2,
                    printingArea.Y + 100, ((printingArea.Height - 100) / theImageApres.Height) * theImageApres.Width, printingArea.Height - 100);
            }


            // The logo is drawn 150 units wide with its aspect ratio kept, at y = 25. Its x
            // position uses the logo's pixel width plus 20 from the area's right edge.
            Image zalleviaLogo = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;
            float zalleviaImageRatio = (float)zalleviaLogo.Width / zalleviaLogo.Height;
            ev.Graphics.DrawImage(zalleviaLogo, printingArea.Width - (zalleviaLogo.Width + 20), 25, 150, 150 / zalleviaImageRatio);

            // The whole screenshot fits on one page.
            ev.HasMorePages = false;


            // Releases the two bitmaps and closes the BMP stream after drawing.
            theImageAvant.Dispose();
            theImageApres.Dispose();
            stream.Close();
        }
        private void LVLanguage_Translate(Object sender, EventArgs e)
        {
        }
        /// <summary>
        /// One flag per floating window, recorded when this form hides. Index i refers to
        /// FloatWindows[i] at that moment, and the restore loop relies on the same order.
        /// </summary>
        private bool[] mlisteFW;
        /// <summary>
        /// Floating panels live in their own windows, so they are hidden together with this form.
        /// On re-show, only those that were visible before are brought back.
        /// </summary>
        private void LVRadarDisplayMainFrm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == false)
            {
                // Allocated fresh on each hide, sized to the current number of floating windows.
                mlisteFW = new bool[this.mDockPanel.FloatWindows.Count];
                // Hidding floating windows if settings became hidden
                for (int i = 0; i < this.mDockPanel.FloatWindows.Count; i++)
                {
                    if (this.mDockPanel.FloatWindows[i].Visible == true)
                    {
                        this.mDockPanel.FloatWindows[i].Visible = false;
                        mlisteFW[i] = true;
                    }

                    else
                    {
                        mlisteFW[i] = false;
                    }
                }
            }
            else
            {
                // Restaring previous state(restaring floating windows)
                for (int i = 0; i < this.mDockPanel.FloatWindows.Count; i++)
                {
                    if (mlisteFW[i] == true)
                    {
                        this.mDockPanel.FloatWindows[i].Visible = true;
                        this.mDockPanel.FloatWindows[i].Show();
                    }
                }
            }
        }
        private void LVRadarDisplayMainFrm_Activated(object sender, EventArgs e)
        {
            // Adjusts this window's Z order with SetWindowPos each time the form is activated.
            Win32.SetWindowPos((uint)this.Handle, -2, 50, 50, 0, 0, 0x43u);
        }
        private void LVRadarDisplayMainFrm_Deactivate(object sender, EventArgs e)
        {
            // On deactivation SetWindowPos runs twice, first with insert-after value -1 and then
            // with -2, the same value Activated uses.
            Win32.SetWindowPos((uint)this.Handle, -1, 50, 50, 0, 0, 0x43u);
            Win32.SetWindowPos((uint)this.Handle, -2, 50, 50, 0, 0, 0x43u);
        }
        private void LVRadarDisplayMainFrm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hands activation and keyboard focus back to the host application's window before
            // this form closes.
            Win32.SetActiveWindow(LVRadarDisplay.GetApp().GetWndParent().ToInt32());
            Win32.SetFocus(LVRadarDisplay.GetApp().GetWndParent().ToInt32());
        }
    }
}
