/*
 * Drives a diagram document that shows a pulse counter value, an azimuth readout and two toggle
 * texts that mirror module settings. It also offers a context menu for view modes and for removing
 * probes. Two acquisition clients call UpdateData on their own threads, and each stores only the
 * latest pulse count or raw azimuth. A 666 ms timer writes a counter request to the IO manager,
 * rewrites the counter text when the value has changed, and formats the azimuth. The timer stops
 * for good once the connection reports Registered or the IP is loopback. Docked probes with ids
 * below 3 are passed to the probe controller obtained from the acquisition factory.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Acq.Rtm;
using RaltaLia.X;
using RaltaLia.Localization;
using RaltaLia.Drawing;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

using RaltaLia.SyriLio.BeldaVia.Data.Apr;


using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.RadarCommon;
using System.Collections.Generic;

namespace RaltaLia.Radar.AnalogPulseRadar
{
    public class LVAprDisplayProcDoc : LVDrawingDocument, IDisposable, ITranslatableContainer
    {
        #region Protected Fields

        /// <summary>
        /// When false, UpdateAzimuth shows "---" whatever azimuth was received; a change through
        /// the property shows up on the next timer tick.
        /// </summary>
        protected bool showAzimuth;

        /// <summary>
        /// Latest raw azimuth, written on the PPI acquisition thread and read on the timer thread;
        /// -1 means none received yet.
        /// </summary>
        private int mAzimuth;
        private LVDrawingContextMenu mDrawingContextMenu;
        private LVIdPropertyProvider mIdPropertyProvider;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Probe id under the cursor when the context menu last opened, or -1; MenuItemClick uses
        /// it to pick the probe to delete.
        /// </summary>
        private int mContextMenuProbe;
        private MenuItem mMenuItemPan;
        private MenuItem mMenuItemZoom;
        private MenuItem mMenuItemHome;
        private MenuItem mMenuItemPreviousView;
        private MenuItem mMenuItemSeparator1;
        private MenuItem mMenuItemProbe;
        private SyriLioAprProbeController mProbeController;
        /// <summary>
        /// Stays null with the parameterless constructor, in which case menu ids other than
        /// DISCONNECT_PROBE are ignored.
        /// </summary>
        private AprMenuClickHandler mDefaultMenuClickHandler;
        private System.Timers.Timer mTimer;
        /// <summary>
        /// Holds both acquisition clients so Dispose can stop their threads.
        /// </summary>
        private ArrayList mAcqClients = new ArrayList();

        /// <summary>
        /// Written on the EventCounter thread and formatted on the timer thread.
        /// </summary>
        private float mEventCounterValue;
        private MenuItem mMenuItemZoomWindow;
        private LVLanguagePropertyProvider mLanguageProvider;
        private LVCodePropertyProvider mCodeProvider;

        /// <summary>
        /// Set only when a received count differs from the stored one, and cleared by the timer
        /// after it rewrites the text, so an unchanged count is not rewritten on every tick.
        /// </summary>
        private bool mNeedRefresh = false;

        #endregion

        /// <summary>
        /// Loads the display processor diagram and its test points, and starts the pulse counter
        /// and azimuth polling.
        /// </summary>
        public LVAprDisplayProcDoc()
        {
            // Must run first: it creates the providers and menu items that the lines below
            // register and attach to the panel.
            InitializeComponent();

            HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);
            // The panel, the XML resource name and the resource file name are all assigned before
            // InitializeControl is called.
            mSchemasDisplayPanel = new LVInteractiveDisplayPanel(true);
            mXmlRessource = "RaltaLia.Radar.AnalogPulseRadar.Resources.XmlDiagrams.APR_DisplayProcessor.xml";
            mRessourcesFile = "APR_DisplayProcessor_res";
            mSchemasDisplayPanel.MaxPreviousViews = 200;
            InitializeControl();

            // InitializeComponent leaves IdProvider null, so the id provider is attached to the
            // menu here.
            mDrawingContextMenu.CodeProvider = mCodeProvider;
            mDrawingContextMenu.IdProvider = mIdPropertyProvider;
            mSchemasDisplayPanel.ContextMenu = mDrawingContextMenu;
            mDrawingContextMenu.EnableItemEvents();
            mDrawingContextMenu.ItemClick += new EventHandler(MenuItemClick);
            mSchemasDisplayPanel.DrawingContextMenuPop += new EventHandler(DrawingContextMenuPop);
            mSchemasDisplayPanel.SetZoomBounds(0.1f, 5.0f);
            Controls.Add(mSchemasDisplayPanel);
            RadarApp.GetApp().AssignCursor(mSchemasDisplayPanel);
            RadarApp.GetApp().LoadProbes(mSchemasDisplayPanel);

            LVLanguage.Translate += new EventHandler(LVLanguage_Translate);
            // PrepareTps and SynchroniseToggleButtons look up diagram objects by name with
            // GetObject, and both run after InitializeControl.
            PrepareTps();
            mSchemasDisplayPanel.DockedProbe += new EventHandler(OnDockedProbe);
            mSchemasDisplayPanel.UnDockedProbe += new EventHandler(OnUnDockedProbe);

            SynchroniseToggleButtons();
            LVCommonSettings settings = RadarApp.GetApp().CurrentModule.Settings;
            // Only these two settings are watched, and OnSettingChanged redraws the toggle texts
            // for either one.
            settings[(int)LVRtsAprModuleSettings.Setting.ComparatorOutputPolarity].SettingChanged += new EventHandler(OnSettingChanged);
            settings[(int)LVRtsAprModuleSettings.Setting.PulseCounterMode].SettingChanged += new EventHandler(OnSettingChanged);

            // The factory holds one probe controller, shared with the MTI processor diagram.
            IFactory acqFactory = RadarApp.GetApp().CurrentModule.AcqFactory;
            mProbeController = (SyriLioAprProbeController)(acqFactory.GetInstanceOf(typeof(SyriLioAprProbeController)) ?? acqFactory.CreateInstance(typeof(SyriLioAprProbeController), null));
            // The PPI client is there for the azimuth, so it is shown.
            showAzimuth = true;
            // -1 marks that no azimuth has arrived yet, so this first call shows "---".
            mAzimuth = -1;
            UpdateAzimuth(mAzimuth);
            // A System.Timers.Timer with no synchronizing object raises Elapsed on a thread-pool
            // thread, so OnTimer does not run on the UI thread.
            mTimer = new System.Timers.Timer(666);
            mTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimer);
            mTimer.Start();
            // Both clients share InitializeAcq and UpdateData, which branch on the current
            // thread's name, so "EventCounter" and "PPI" here must match the case labels in those
            // methods.
            mAcqClients.Add(new LVAcqClient("EventCounter", new InitializeAcq(InitializeAcq), new UpdateData(UpdateData)));
            mAcqClients.Add(new LVAcqClient("PPI", new InitializeAcq(InitializeAcq), new UpdateData(UpdateData)));
            ((LVAcqClient)mAcqClients[0]).ResumeThread();
            ((LVAcqClient)mAcqClients[1]).ResumeThread();

            SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Chains to the parameterless constructor, so all setup, including the timer and client
        /// threads, runs before the handler is stored.
        /// </summary>
        public LVAprDisplayProcDoc(AprMenuClickHandler defaultMenuHandler) : this()
        {
            mDefaultMenuClickHandler = defaultMenuHandler;
        }

        #region ITranslatableContainer Members

        public ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        #endregion

        public bool ShowAzimuth
        {
            set { showAzimuth = value; }
            get { return showAzimuth; }
        }

        /// <summary>
        /// MultiText_49 gets LKEY_241 in Count mode and LKEY_242 in any other mode. MultiText_51
        /// gets LKEY_208 for Normal polarity and LKEY_209 otherwise. The method is called at
        /// construction, on setting changes and on language changes, so the texts follow both the
        /// setting and the current language.
        /// </summary>
        public void SynchroniseToggleButtons()
        {
            LVMultiText mt = (LVMultiText)GetObject("MultiText_49");

            if (((LVRtsAprModuleSettings.PulseCounterMode)RaltaLia.RadarCommon.RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.PulseCounterMode].Value)
                == LVRtsAprModuleSettings.PulseCounterMode.Count)
            {
                mt.Text = LVLanguage.GetText("LKEY_241", Assembly.GetExecutingAssembly());
            }
            else
            {
                mt.Text = LVLanguage.GetText("LKEY_242", Assembly.GetExecutingAssembly());
            }

            mt = (LVMultiText)GetObject("MultiText_51");
            if (((LVRtsAprModuleSettings.COP)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.ComparatorOutputPolarity].Value)
                == LVRtsAprModuleSettings.COP.Normal)
            {
                mt.Text = LVLanguage.GetText("LKEY_208", Assembly.GetExecutingAssembly());
            }
            else
            {
                mt.Text = LVLanguage.GetText("LKEY_209", Assembly.GetExecutingAssembly());
            }

            Refresh();
        }
        /// <summary>
        /// Method that synchronises the toggle button texts
        /// when a value has changed in the settings tabbed window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnSettingChanged(object sender, EventArgs args)
        {
            // The cast expects the sender to be an LVSetting; ids other than these two are
            // ignored.
            switch (((LVSetting)sender).Id)
            {
                case (int)LVRtsAprModuleSettings.Setting.ComparatorOutputPolarity:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.Setting.PulseCounterMode:
                    SynchroniseToggleButtons();
                    break;
            }
        }
        /// <summary>
        /// Sets Probe position in the schema on top of an equipment
        /// </summary>
        /// <param name="anIndice"></param>
        public void DragProbe(int anIndice)
        {
            mSchemasDisplayPanel.DragProbe(anIndice);
        }

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // The timer is stopped and disposed only when disposing is true, while the acquisition
            // threads are stopped on either path, after the base disposal.
            if (disposing && mTimer != null)
            {
                mTimer.Stop();
                mTimer.Dispose();
            }
            base.Dispose(disposing);
            foreach (LVAcqClient aClient in mAcqClients)
            {
                aClient.StopThread();
            }
        }
        /// <summary>
        /// Changes the state of the mouselmode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="mM"></param>
        protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
        {
            // Keeps exactly one of the three mode items checked; any other mode leaves the checks
            // as they were.
            switch (mM)
            {
                case LVInteractiveDisplayPanel.MouseMode.PAN_SELECT_MODE:
                    mMenuItemPan.Checked = true;
                    mMenuItemZoom.Checked = false;
                    mMenuItemZoomWindow.Checked = false;
                    break;
                case LVInteractiveDisplayPanel.MouseMode.ZOOM_MODE:
                    mMenuItemPan.Checked = false;
                    mMenuItemZoom.Checked = true;
                    mMenuItemZoomWindow.Checked = false;
                    break;
                case LVInteractiveDisplayPanel.MouseMode.ZOOM_WINDOW_MODE:
                    mMenuItemPan.Checked = false;
                    mMenuItemZoom.Checked = false;
                    mMenuItemZoomWindow.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Updates the pulse counter value or the azimuth from the received Acqdata message
        /// </summary>
        /// <param name="aData"></param>
        protected void UpdateData(LVAcqData[] aData)
        {
            // Null or empty arrays are ignored, and only the first element is ever read.
            if (aData == null || aData.Length == 0) return;
            // Runs on an acquisition client's thread, and the thread name decides how aData[0] is
            // cast.
            switch (Thread.CurrentThread.Name)
            {
                case "EventCounter":
                    if (mEventCounterValue != ((LVPulseCounterData)aData[0]).Value)
                    {
                        mEventCounterValue = ((LVPulseCounterData)aData[0]).Value;
                        mNeedRefresh = true;
                    }
                    break;
                case "PPI":
                    // Only stored here; the timer shows it on its next tick through UpdateAzimuth.
                    mAzimuth = ((LVPpiData)aData[0]).Azimuth;
                    break;
            }
        }
        /// <summary>
        /// Initializes PPI ,EventCounter as Acq Client from Acqdata 
        /// </summary>
        /// <returns></returns>
        protected IAcqDataProvider InitializeAcq()
        {
            // Returns null for any thread name other than the two client names.
            IBasicAcqDataProvider acqProvider = null;
            switch (Thread.CurrentThread.Name)
            {
                case "EventCounter":
                    // Both branches create a new provider from the module factory and differ only
                    // in the data type they ask to receive.
                    acqProvider = (IBasicAcqDataProvider)RadarApp.GetApp().CurrentModule.AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
                    acqProvider.InitDataReception(typeof(LVPulseCounterData), 1);
                    break;
                case "PPI":
                    acqProvider = (IBasicAcqDataProvider)RadarApp.GetApp().CurrentModule.AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
                    acqProvider.InitDataReception(typeof(LVPpiData), 1);
                    break;
                default:
                    break;
            }
            return acqProvider;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The Index values order the menu as Pan, Zoom, Zoom Window, separator, Home, Previous
        /// View, Disconnect Probe. Each item gets one of the codes "Always", "Default" or "Probe",
        /// which DrawingContextMenuPop later chooses between.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mCodeProvider = new RaltaLia.Windows.Forms.LVCodePropertyProvider(this.components);
            this.mMenuItemPan = new System.Windows.Forms.MenuItem();
            this.mMenuItemZoom = new System.Windows.Forms.MenuItem();
            this.mMenuItemZoomWindow = new System.Windows.Forms.MenuItem();
            this.mMenuItemHome = new System.Windows.Forms.MenuItem();
            this.mMenuItemPreviousView = new System.Windows.Forms.MenuItem();
            this.mMenuItemProbe = new System.Windows.Forms.MenuItem();
            this.mMenuItemSeparator1 = new System.Windows.Forms.MenuItem();
            this.mDrawingContextMenu = new RaltaLia.Windows.Forms.LVDrawingContextMenu();
            this.mIdPropertyProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = "";
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemPan, new string[] {
                "Always"});
            // 
            // mIdPropertyProvider
            // 
            this.mIdPropertyProvider.SetId(this.mMenuItemPan, "View.Mode.PanSelect");
            // 
            // mMenuItemPan
            // 
            this.mMenuItemPan.Index = 0;
            this.mMenuItemPan.Text = "Pan / Select";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemPan, "LKEY_21");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemZoom, new string[] {
                "Always"});
            // 
            // mIdPropertyProvider
            // 
            this.mIdPropertyProvider.SetId(this.mMenuItemZoom, "View.Mode.Zoom");
            // 
            // mMenuItemZoom
            // 
            this.mMenuItemZoom.Index = 1;
            this.mMenuItemZoom.Text = "Zoom";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemZoom, "LKEY_22");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemZoomWindow, new string[] {
                "Always"});
            // 
            // mIdPropertyProvider
            // 
            this.mIdPropertyProvider.SetId(this.mMenuItemZoomWindow, "View.Mode.ZoomWindow");
            // 
            // mMenuItemZoomWindow
            // 
            this.mMenuItemZoomWindow.Index = 2;
            this.mMenuItemZoomWindow.Text = "Zoom Window";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemZoomWindow, "LKEY_23");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemHome, new string[] {
                "Default"});
            // 
            // mIdPropertyProvider
            // 
            this.mIdPropertyProvider.SetId(this.mMenuItemHome, "View.Home");
            // 
            // mMenuItemHome
            // 
            this.mMenuItemHome.Index = 4;
            this.mMenuItemHome.Text = "Home";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemHome, "LKEY_24");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemPreviousView, new string[] {
                "Default"});
            // 
            // mIdPropertyProvider
            // 
            this.mIdPropertyProvider.SetId(this.mMenuItemPreviousView, "View.PreviousView");
            // 
            // mMenuItemPreviousView
            // 
            this.mMenuItemPreviousView.Index = 5;
            this.mMenuItemPreviousView.Text = "Previous View";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemPreviousView, "LKEY_25");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemProbe, new string[] {
                "Probe"});
            // 
            // mIdPropertyProvider
            // 
            this.mIdPropertyProvider.SetId(this.mMenuItemProbe, "DISCONNECT_PROBE");
            // 
            // mMenuItemProbe
            // 
            this.mMenuItemProbe.Index = 6;
            this.mMenuItemProbe.Text = "Disconnect Probe";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemProbe, "LKEY_26");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemSeparator1, new string[] {
                "Always"});
            // 
            // mMenuItemSeparator1
            // 
            this.mMenuItemSeparator1.Index = 3;
            this.mMenuItemSeparator1.Text = "-";
            // 
            // mDrawingContextMenu
            // 
            this.mDrawingContextMenu.CodeProvider = this.mCodeProvider;
            this.mDrawingContextMenu.Codes = new string[] {
        "None",
        "Always",
        "Default",
        "Probe",
        "OcxButton"};
            this.mDrawingContextMenu.IdProvider = null;
            this.mDrawingContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemPan,
            this.mMenuItemZoom,
            this.mMenuItemZoomWindow,
            this.mMenuItemSeparator1,
            this.mMenuItemHome,
            this.mMenuItemPreviousView,
            this.mMenuItemProbe});
            this.mDrawingContextMenu.ParentForm = null;
            // 
            // LVAprDisplayProcDoc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(3523, 1100);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpFileName = "LVRTS0.chm";
            this.HelpKeyword = "Html\\Diagrams.htm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Diagrams.htm");
            this.HelpNamespace = "";
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "LVAprDisplayProcDoc";
            this.mHelpProvider.SetShowHelp(this, true);
            this.mLanguageProvider.SetTranslationID(this, "LKEY_192");
            this.ResumeLayout(false);

        }

        private void MenuItemClick(object sender, EventArgs e)
        {
            // The cast expects ItemClick to supply LVModuleMenuEventArgs.
            switch (((LVModuleMenuEventArgs)e).Id)
            {
                case "DISCONNECT_PROBE":
                    // -1 means the menu was not opened over a probe, so there is nothing to
                    // delete.
                    if (mContextMenuProbe > -1)
                        mSchemasDisplayPanel.DeleteProbe(mContextMenuProbe);
                    break;
                default:
                    // Every other menu Id goes to the handler passed to the constructor, if any.
                    if (mDefaultMenuClickHandler != null)
                        mDefaultMenuClickHandler(sender, e);
                    break;
            }
        }

        private void DrawingContextMenuPop(object sender, EventArgs e)
        {
            // "Always" is always included, followed by "Probe" when the menu opens over a probe or
            // "Default" otherwise. For example, ProbeId 2 gives "Always, Probe" and ProbeId -1
            // gives "Always, Default". These are the same codes given to the items in
            // InitializeComponent.
            string codes = "Always";
            bool defaultCode = true;
            if (((LVContextMenuPopEventArgs)e).ProbeId != -1)
            {
                codes += ", Probe";
                defaultCode = false;
            }
            if (defaultCode == true)
            {
                codes += ", Default";
            }

            // Stored even when it is -1, so a click after opening away from a probe deletes
            // nothing.
            mContextMenuProbe = ((LVContextMenuPopEventArgs)e).ProbeId;

            mDrawingContextMenu.SetCode(codes);

        }
        /// <summary>
        /// Sets the test points for instruments (TP = test point), used to connect a lead from the
        /// trainers sockets to instruments.
        /// </summary>
        private void PrepareTps()
        {
            // Each named test point gets a TP number and is limited to the DMM. The numbers don't
            // follow the object names: TestPoint_5 gets 20, TestPoint_7 gets 21, TestPoint_8 gets
            // 23, and no point gets 22.
            LVTestPoint tp1 = (LVTestPoint)GetObject("TestPoint_1");
            tp1.TP = 15;
            tp1.Instruments = LVInstruments.Dmm;
            LVTestPoint tp2 = (LVTestPoint)GetObject("TestPoint_2");
            tp2.TP = 16;
            tp2.Instruments = LVInstruments.Dmm;
            LVTestPoint tp4 = (LVTestPoint)GetObject("TestPoint_4");
            tp4.TP = 17;
            tp4.Instruments = LVInstruments.Dmm;
            LVTestPoint tp3 = (LVTestPoint)GetObject("TestPoint_3");
            tp3.TP = 18;
            tp3.Instruments = LVInstruments.Dmm;
            LVTestPoint tp9 = (LVTestPoint)GetObject("TestPoint_9");
            tp9.TP = 19;
            tp9.Instruments = LVInstruments.Dmm;
            LVTestPoint tp7 = (LVTestPoint)GetObject("TestPoint_7");
            tp7.TP = 21;
            tp7.Instruments = LVInstruments.Dmm;
            LVTestPoint tp5 = (LVTestPoint)GetObject("TestPoint_5");
            tp5.TP = 20;
            tp5.Instruments = LVInstruments.Dmm;
            LVTestPoint tp8 = (LVTestPoint)GetObject("TestPoint_8");
            tp8.TP = 23;
            tp8.Instruments = LVInstruments.Dmm;
        }
        /// <summary>
        /// Updates the azimuth display text in MultiText_54.
        /// </summary>
        /// <param name="anAzimuth"></param>
        private void UpdateAzimuth(int anAzimuth)
        {
            LVMultiText mt = (LVMultiText)GetObject("MULTITEXT_54");

            // Shows "---" when no azimuth has arrived or when the azimuth display is turned off.
            if (anAzimuth == -1 || showAzimuth == false)
            {
                mt.Text = "---";

            }
            else
            {
                int theta;
                // Treats 1024 raw steps as one turn, reverses the direction and adds 90 degrees.
                // Worked values: 0 gives 450, which becomes 90 and shows "090°"; 512 gives 270;
                // 768 gives 180; 1023 gives about 90.35, which shows "090°".
                float dtheta = 450.0f - (anAzimuth / 1024.0f) * 360.0f;

                // Exactly 360, from raw value 256, is kept, so it shows "360°" instead of "000°".
                // Other values are reduced modulo 360 and truncated toward zero by the int cast.
                if (dtheta != 360)
                    theta = (int)(dtheta % 360);
                else theta = (int)dtheta;

                mt.Text = theta.ToString("000") + "°";
            }


            // Goes through LVThreadSafe because this method also runs on the timer thread.
            LVThreadSafe.Refresh(this);

        }

        private void OnDockedProbe(object sender, EventArgs e)
        {
            int id = ((LVProbeEventArgs)e).ID;

            int TP = ((LVProbeEventArgs)e).TP;

            // If it s an oscilloscope probe

            if (id < 3)
            {			// Instr = Default	, Bnc = 1	, ProbeId = id, Tp = TP
                // Only probe ids below 3 reach the probe controller; other docked probes get no
                // controller call here.
                mProbeController.SetProbe(id,1,1,TP);				
            }
        }


        private void OnUnDockedProbe(object sender, EventArgs e)
        {
            int id = ((LVProbeEventArgs)e).ID;

            int TP = ((LVProbeEventArgs)e).TP;

            // If it s an oscilloscope probe
            if (id < 3)
            {			// Instr = Default	, Bnc = 1	, ProbeId = id, Tp = TP
                // Mirrors OnDockedProbe with the same arguments, so an undock undoes the matching
                // SetProbe.
                mProbeController.RemoveProbe(id,1,1,TP);
            }
        }

        private void OnTimer(Object sender, EventArgs eArgs)
        {
            RadarApp radarApp = RadarApp.GetApp();
            if (radarApp != null)
            {
                LVModule radarModule = radarApp.CurrentModule;

                // Either condition stops the timer and returns before UpdateAzimuth, so counter
                // requests and azimuth updates both end. Nothing in this class restarts the timer.
                if (((LVRtmFunctionality)radarModule.Functionality).ConnectionState == ConnectionState.Registered
                    || ((LVRtmFunctionality)radarModule.Functionality).IP == "127.0.0.1")
                {
                    // the timer should be litteraly brutally stopped.
                    mTimer.Stop();
                    return;

                }
                else
                {

                    // The IO manager is looked up again from the factory on every tick.
                    IIo io_manager = (IIo)radarModule.AcqFactory.GetInstanceOf(typeof(IIo));

                    if (mNeedRefresh)
                    {
                        mNeedRefresh = false;
                        LVMultiText mt = (LVMultiText)GetObject("MultiText_44");
                        if (((LVRtsAprModuleSettings.PulseCounterMode)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.PulseCounterMode].Value)
                            == LVRtsAprModuleSettings.PulseCounterMode.Count)
                        {
                            // In Count mode the float is cast to int, which drops any fraction.
                            mt.Text = ((int)mEventCounterValue).ToString();
                        }
                        else
                        {
                            // In any mode other than Count, the value is shown divided by
                            // one million with six decimals. For example, 2500000 becomes
                            // "2.500000".
                            mt.Text = (mEventCounterValue / 1000000).ToString("0.000000");
                        }
                    }
                    try
                    {
                        // Every tick writes 1 to the request parameter. The counter text changes
                        // only after UpdateData later stores a different value.
                        io_manager.Write(RtmParameter.PULSE_COUNTER_REQUEST_PILLAR, 0x00000001u);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine("Display Processor Request Pulse Counter Failed : " + e.Message);
                        // A CloseAppRequest is rethrown; any other failure is only traced, and the
                        // tick goes on to update the azimuth.
                        if (typeof(CloseAppRequest).IsInstanceOfType(e))
                            throw e;
                    }

                }

                UpdateAzimuth(mAzimuth);
            }



        }
        /// <summary>
        /// Fixes string containing questionmark to show theta instead
        /// </summary>
        /// <param name="id"></param>
        private void ReplaceTheta(string id)
        {
            // Replaces only the first "?" with θ, at the same position, and leaves text without
            // "?" unchanged; for example, "?/2" becomes "θ/2".
            int i = 0;
            if ((i = ((LVMultiText)GetObject(id)).Text.IndexOf("?")) >= 0)
            {
                String s = ((LVMultiText)GetObject(id)).Text;
                s = s.Remove(i, 1);
                ((LVMultiText)GetObject(id)).Text = s;
                s = ((LVMultiText)GetObject(id)).Text;
                s = s.Insert(i, "θ");
                ((LVMultiText)GetObject(id)).Text = s;
            }
        }
        /// <summary>
        /// Redraws the toggle texts from their resource keys so they follow the newly chosen
        /// language.
        /// </summary>
        private void LVLanguage_Translate(object sender, EventArgs e)
        {
            SynchroniseToggleButtons();
        }

        #endregion
    }
}				// End namespace definition
