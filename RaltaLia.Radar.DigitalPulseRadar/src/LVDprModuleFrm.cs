using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using RaltaLia.Localization;
using RaltaLia.LVFaultManager.Server;
using RaltaLia.RadarCommon;
using RaltaLia.X;
using RaltaLia.Widgets;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Radar.DigitalPulseRadar.Resources.Translation;

namespace RaltaLia.Radar.DigitalPulseRadar {
    /// <summary>
    /// Module form class
    /// </summary>
    public class LVDprModuleFrm : RTSModuleFrm, ITranslatableContainer {
        /// <summary>
        /// Callback function for a refresh status bar delegate
        /// </summary>
        private delegate void RefreshStatusBarDelegate();

        /// <summary>
        /// button for the data monitor
        /// </summary>
        private ToolBarButton mTBBtnDataMonitor;
        /// <summary>
        /// function menu item for the data monitor
        /// </summary>
        private MenuItem mMenuItemInstrDM;
        /// <summary>
        /// function menu item for the faults
        /// </summary>
        private MenuItem mMenuItemToolsFaults;
        /// <summary>
        /// function menu item for the training functions
        /// </summary>
        private MenuItem mMenuItemToolsTrainFct;
        /// <summary>
        /// function menu item for the DPR schemas
        /// </summary>
        private MenuItem mMenuItemViewSchemasDPR;
        /// <summary>
        /// function menu item for the DMPP schemas
        /// </summary>
        private MenuItem mMenuItemViewSchemasDMPP;
        /// <summary>
        /// contains the components
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Dialog for the configuration of the other frequencies
        /// </summary>
        protected LVRtsOptionsDlg mOptionsDlg;
        /// <summary>
        /// panel for the connection to the fault manager in the status bar
        /// </summary>
        private StatusBarPanel mPanelConFaultMan;
        /// <summary>
        /// panel for the faults in the status bar
        /// </summary>
        private StatusBarPanel mPanelFaults;
        /// <summary>
        /// panel for the module settings
        /// </summary>
        private LVDprModuleSettingsPanel settingsPanel;
        /// <summary>
        /// form for the faults
        /// </summary>
        private LVDprFaultsForm mFaultsForm;
        /// <summary>
        /// form for the training functions
        /// </summary>
        private LVDprFunctionsForm mFunctionsForm;

        /// <summary>
        /// constructor
        /// </summary>
        public LVDprModuleFrm() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            mDockPanel.DockTabStatusDocument = true;
            mDockPanel.DockTabStatusToolWindow = true;
            mOptionsDlg = new LVRtsOptionsDlg();

            // Built the list to the different drawing list depending on the display enum object
            mDisplayList.Add(DISP.DISPLAY_0, new LVDprConnectionDiagram());
            mDisplayList[DISP.DISPLAY_0].Location = this.ClientRectangle.Location;
            mDisplayList[DISP.DISPLAY_0].Size = this.ClientSize;
            mDisplayList[DISP.DISPLAY_0].HideOnClose = true;
            mDisplayList[DISP.DISPLAY_0].Text = LVLanguage.GetText("LKEY_12", Assembly.GetExecutingAssembly());
            ((LVDrawingContextMenu)mDisplayList[DISP.DISPLAY_0].PanelControl.ContextMenu).ItemClick += CD_ItemClick;
            // The translation ID lets a language change retitle the diagram with the same key that
            // set its initial text.
            mLanguageProvider.SetTranslationID(mDisplayList[DISP.DISPLAY_0], "LKEY_12");

            mDisplayList.Add(DISP.DISPLAY_1, new LVDprSchematicDoc());
            mDisplayList[DISP.DISPLAY_1].Location = this.ClientRectangle.Location;
            mDisplayList[DISP.DISPLAY_1].Size = this.ClientSize;
            mDisplayList[DISP.DISPLAY_1].HideOnClose = true;
            mDisplayList[DISP.DISPLAY_1].Text = LVLanguage.GetText("LKEY_13", Assembly.GetExecutingAssembly());
            ((LVDrawingContextMenu)mDisplayList[DISP.DISPLAY_1].PanelControl.ContextMenu).ItemClick += DPR_ItemClick;
            mLanguageProvider.SetTranslationID(mDisplayList[DISP.DISPLAY_1], "LKEY_13");

            mDisplayList.Add(DISP.DISPLAY_2, new LVDprMtdPpiProcDoc());
            mDisplayList[DISP.DISPLAY_2].Location = this.ClientRectangle.Location;
            mDisplayList[DISP.DISPLAY_2].Size = this.ClientSize;
            mDisplayList[DISP.DISPLAY_2].HideOnClose = true;
            mDisplayList[DISP.DISPLAY_2].Text = LVLanguage.GetText("LKEY_14", Assembly.GetExecutingAssembly());
            ((LVDrawingContextMenu)mDisplayList[DISP.DISPLAY_2].PanelControl.ContextMenu).ItemClick += DMPP_ItemClick;
            mLanguageProvider.SetTranslationID(mDisplayList[DISP.DISPLAY_2], "LKEY_14");
            //button panel
            AddOwnedForm(((LVDprMtdPpiProcDoc)mDisplayList[DISP.DISPLAY_2]).ButtonForm);

            settingsPanel = new LVDprModuleSettingsPanel();
            mLanguageProvider.SetTranslationID(settingsPanel, "LKEY_68");
            // The settings panel is docked right here, and the remote-control panel is later
            // docked below it, so it must exist before InitializeRemoteControlParameter runs.
            settingsPanel.Show(mDockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);

            // Store all the object with translatable properties in hashtable
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);

            // Default zoom mode
            mTBBtnPan.Pushed = true;
            // Every diagram starts in pan mode, which matches the pushed Pan toolbar button.
            foreach (DISP k in mDisplayList.Keys)
                mDisplayList[k].PanMode();

            //Add the event handlers for the notifications
            mDisplayList[DISP.DISPLAY_2].PanelControl.ReplaceProbeInToolBar += PanelControl_ReplaceProbeInToolBar;
            mDisplayList[DISP.DISPLAY_1].PanelControl.InteractiveMouseClick += DPR_InteractiveMouseClick;
            // The constructor subscribes to the fault client's connection changes, while fault
            // states are subscribed to only in OnLoad.
            RadarApp.GetApp().FaultClient.ConnectionStateChanged += FaultClient_ConnectionStateChanged;
            // This must run after the display list is filled, because the probe handlers it
            // attaches look up the DMPP diagram.
            LoadProbeToolBar();

            mFaultsForm = new LVDprFaultsForm();
            // An owned form closes with its owner, so the faults and functions forms are created
            // once and reused, not rebuilt on each menu click.
            AddOwnedForm(mFaultsForm);//Ensure the faults form is closed when the current module is closed.
            mFunctionsForm = new LVDprFunctionsForm();
            AddOwnedForm(mFunctionsForm);//Ensure the functions form is closed when the current module is closed.

            mMainMenu.EnableItemEvents();
            TranslateAboutDialog();

            #region Compression circuit

            // For the Compression Circuit
            //
            // We save some graphical objects to modify their visibility according
            // the type of the table unit
            //
            text9635 = mDisplayList[DISP.DISPLAY_0].GetObject("MULTITEXT_263");
            // These drawing objects are looked up by name in the connection diagram, so the names
            // must match that drawing. A missing name would fail at the visibility assignments
            // below.
            text9632 = mDisplayList[DISP.DISPLAY_0].GetObject("MULTITEXT_258");
            textXOutputRemoteOff = mDisplayList[DISP.DISPLAY_0].GetObject("MULTITEXT_134");
            textYOutputRemoteOff = mDisplayList[DISP.DISPLAY_0].GetObject("MULTITEXT_135");
            textXOutputRemoteOn = mDisplayList[DISP.DISPLAY_0].GetObject("MULTITEXT_262");
            textYOutputRemoteOn = mDisplayList[DISP.DISPLAY_0].GetObject("MULTITEXT_261");
            segmentInputY9635 = mDisplayList[DISP.DISPLAY_0].GetObject("SEGMENT_96");
            segmentInputX9635 = mDisplayList[DISP.DISPLAY_0].GetObject("SEGMENT_97");
            segmentInputY9632 = mDisplayList[DISP.DISPLAY_0].GetObject("SEGMENT_93");
            segmentInputX9632_1 = mDisplayList[DISP.DISPLAY_0].GetObject("SEGMENT_51");
            segmentInputX9632_2 = mDisplayList[DISP.DISPLAY_0].GetObject("SEGMENT_54");

            // Default visibility (remote controls disabled)
            text9635.IsVisible = false;
            // The default state shows the 9632 table inputs and the remote-off output labels, and
            // hides the 9635 and remote-on variants.
            text9632.IsVisible = true;
            textXOutputRemoteOn.IsVisible = false;
            textYOutputRemoteOn.IsVisible = false;
            textXOutputRemoteOff.IsVisible = true;
            textYOutputRemoteOff.IsVisible = true;
            segmentInputX9635.IsVisible = false;
            segmentInputY9635.IsVisible = false;
            segmentInputY9632.IsVisible = true;
            segmentInputX9632_1.IsVisible = true;
            segmentInputX9632_2.IsVisible = true;
            #endregion

            // The translate handler refers to panels and labels created above, so it is subscribed
            // only after they exist.
            LVLanguage.Translate += new System.EventHandler(LVLanguage_Translate);
            this.Initialize();
            // Saves the status bar graphics state once, so the draw handler can restore it
            // whenever no fault is active.
            statusBarState = mStatusBar.CreateGraphics().Save();
            //Translate the module frame
            SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@InitializeRemoteControlParameter
        /// </source>
        public override void InitializeRemoteControlParameter(bool remoteControlTable, bool radarTransmitter,
                                                                    bool radarSynchronizer, bool dualChannelSampler)
        {
            base.InitializeRemoteControlParameter(remoteControlTable, radarTransmitter, radarSynchronizer, dualChannelSampler);

            // The remote-control IO is built from the settings the base call has just prepared, so
            // it must come after that call.
            remoteControlIO = new LVDprRemoteControlIO(settingsRemoteControl);

            // By default the settings remote control is dock but its state depend on
            // its visible and docked properties
            settingsRemoteControlPanel.Show(settingsPanel.Pane, WeifenLuo.WinFormsUI.Docking.DockAlignment.Bottom, 0.5);

            // Table in compression mode
            if (remoteControlTable)
            {
                // Visibility of the table unit relevant to the INPUTX and INPUTY
                segmentInputX9635.IsVisible = false;
                // In table compression mode the 9632 input segments are shown and the 9635 ones
                // hidden. This is the same state as the constructor default.
                segmentInputY9635.IsVisible = false;
                segmentInputY9632.IsVisible = true;
                segmentInputX9632_1.IsVisible = true;
                segmentInputX9632_2.IsVisible = true;
            }
        }

        public override void ResetSystem()
        {
            base.ResetSystem();

            // Settings are addressed by index in the current module. The values below are the
            // reset defaults: index 0 is 0, index 3 is 0.5, indexes 1 and 5 are Off, index 2 is
            // Normal and index 4 is On.
            LVCommonSettings settings = RadarApp.GetApp().CurrentModule.Settings;

            settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].Value = LVRtsDprModuleSettings.HoldOnOffEnum.On;
            settings[(int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity].Value = LVRtsDprModuleSettings.COP.Normal;
            settings[(int)LVRtsDprModuleSettings.Setting.Stc].Value = OnOffEnum.Off;
            settings[(int)LVRtsDprModuleSettings.Setting.PpiGain].Value = 0.5f;
            settings[(int)LVRtsDprModuleSettings.Setting.Noise].Value = OnOffEnum.Off;
            settings[(int)LVRtsDprModuleSettings.Setting.NoiseLevel].Value = 0f;

            // Reset all embedded instruments
            RadarApp.GetApp().CurrentModule.ResetInstrumentsSettings();
        }

        /// <summary>
        /// Refresh the status bar with the dpr specific text (fault and fault manager)
        /// </summary>
        public void SetStatusBarTextFaultManager() {
            RadarApp app = RadarApp.GetApp();
            // No status text is set when there is no application instance yet.
            if (app == null) return;
            if (app.FaultClient.ConnectedFaultMan)
                mPanelConFaultMan.Text = Strings.ConnectRemoteFaultController;
            else
                mPanelConFaultMan.Text = "";
        }

        /// <summary>
        /// Inherited function from the mainform. Is called when a menu button is pressed.
        /// Contains the execute function of some buttons.
        /// </summary>
        /// <param name="sender"> Object on which the button was clicked</param>
        /// <param name="e"> Event of the button that was clicked</param>
        protected override void OnMenuItemClick(object sender, EventArgs e) {
            // The event arguments are cast to LVModuleMenuEventArgs without a check, so every
            // caller must pass that type.
            string itemId = ((LVModuleMenuEventArgs)e).Id;
            try {
                switch (itemId) {
                    case "Instruments.DataMonitor":
                        StartDataMonitor();
                        break;
                    case "View.Settings":
                        if (settingsPanel.IsHidden) settingsPanel.Show();
                        else settingsPanel.Hide();
                        break;
                    case "View.Schemas.ConnectionDiagram":
                        if (mDisplayList[DISP.DISPLAY_0].IsHidden) mDisplayList[DISP.DISPLAY_0].Show();
                        else mDisplayList[DISP.DISPLAY_0].Hide();
                        break;
                    case "View.Schemas.DigitalMTDPPIProcessor":
                        if (mDisplayList[DISP.DISPLAY_2].IsHidden) mDisplayList[DISP.DISPLAY_2].Show();
                        else mDisplayList[DISP.DISPLAY_2].Hide();
                        break;
                    case "View.Schemas.DigitalPulseRadar":
                        if (mDisplayList[DISP.DISPLAY_1].IsHidden) mDisplayList[DISP.DISPLAY_1].Show();
                        else mDisplayList[DISP.DISPLAY_1].Hide();
                        break;
                    case "Tools.Faults":
                        // Fault insertion is shown directly only when the check on code "37396"
                        // succeeds. Otherwise the password dialog is given the faults form to open
                        // after a correct entry.
                        if (!LVPswdDlg.CheckAppCD("37396"))
                        {
                            LVPswdDlg passWordDialog = new LVPswdDlg("37396", XMLLVRtsSettings.GetEncryptedPassword())
                            {
                                HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm",
                                HelpNavigator = HelpNavigator.Topic,
                                HelpKeyword = "Html\\Password Protection.htm",
                                HelpFileName = "LVRTS0.chm"
                            };
                            passWordDialog.ShowDialog(mFaultsForm, this);
                        }
                        else
                            mFaultsForm.ShowDialog(this);
                        break;
                    case "Tools.TrainingFunctions":
                        // Training functions are gated by the same code and password as fault
                        // insertion.
                        if (!LVPswdDlg.CheckAppCD("37396"))
                        {
                            LVPswdDlg passWordDialog = new LVPswdDlg("37396", XMLLVRtsSettings.GetEncryptedPassword())
                            {
                                HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm",
                                HelpNavigator = HelpNavigator.Topic,
                                HelpKeyword = "Html\\Password Protection.htm",
                                HelpFileName = "LVRTS0.chm"
                            };
                            passWordDialog.ShowDialog(mFunctionsForm, this);
                        }
                        else
                            mFunctionsForm.Show();
                        break;
                    case "Tools.Options":
                        mOptionsDlg.ShowDialog(this);
                        break;
                    case "Help.ContentAndIndex":
                        Help.ShowHelp(this, mHelpProvider.HelpNamespace, HelpNavigator.Topic);
                        break;
                    // Menu IDs not handled here, such as Tools.LVRtsAdministrator, fall through to
                    // the base form.
                    default:
                        base.OnMenuItemClick(sender, e);
                        break;
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Called when a menu opens to check or uncheck the corresponding checkbox.
        /// </summary>
        /// <param name="sender">Parent of the menu that called the function.</param>
        /// <param name="e">event that happened</param>
        protected override void OnMenuPopUp(object sender, System.EventArgs e) {
            // Check marks are refreshed only when the View menu opens, so they reflect the real
            // panel and mode states at that moment.
            if (((LVModuleMenuEventArgs)e).Id == "View") {
                // Check or uncheck the probe toolbar button depending on its state
                if (mProbeToolBar.Visible) mMenuItemViewInstrPB.Checked = true;
                else mMenuItemViewInstrPB.Checked = false;

                // Check or uncheck the settings panel menu depending on its state
                if (!settingsPanel.IsHidden) mMenuItemViewStgns.Checked = true;
                else mMenuItemViewStgns.Checked = false;

                // Check or uncheck the remote control settings panel depending on its state
                if (settingsRemoteControlPanel != null && !settingsRemoteControlPanel.IsHidden)
                    mMenuItemViewRemCtrlSettings.Checked = true;
                else
                    mMenuItemViewRemCtrlSettings.Checked = false;

                // Check or uncheck the CD menu depending on its state
                if (mDisplayList[DISP.DISPLAY_0].IsHidden) mMenuItemViewSchemasCD.Checked = false;
                else mMenuItemViewSchemasCD.Checked = true;

                // Check or uncheck the DPR menu depending on its state
                if (mDisplayList[DISP.DISPLAY_1].IsHidden) mMenuItemViewSchemasDPR.Checked = false;
                else mMenuItemViewSchemasDPR.Checked = true;

                // Check or uncheck the DMPP menu depending on its state
                if (mDisplayList[DISP.DISPLAY_2].IsHidden) mMenuItemViewSchemasDMPP.Checked = false;
                else mMenuItemViewSchemasDMPP.Checked = true;

                // Check or uncheck the status bar menu depending on its state
                if (mStatusBar.Visible) mMenuItemViewSB.Checked = true;
                else mMenuItemViewSB.Checked = false;

                // Check or uncheck the different Zoom or pan menu depending on their states
                mMenuItemViewModePS.Checked = mTBBtnPan.Pushed;
                mMenuItemViewModeZoom.Checked = mTBBtnZoom.Pushed;
                mMenuItemViewModeZW.Checked = mTBBtnZoomBox.Pushed;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVDprModuleFrm));
            InitializeBasicComponents();
            mPanelFaults = new System.Windows.Forms.StatusBarPanel();
            mPanelConFaultMan = new System.Windows.Forms.StatusBarPanel();

            //
            // mTBBtnDataMonitor
            //
            this.mTBBtnDataMonitor = new System.Windows.Forms.ToolBarButton();
            //
            // mMenuItemToolsFaults
            //
            this.mMenuItemToolsFaults = new System.Windows.Forms.MenuItem();
            //
            // mMenuItemToolsTrainFct
            //
            this.mMenuItemToolsTrainFct = new System.Windows.Forms.MenuItem();
            //
            // mMenuItemInstrDM
            //
            this.mMenuItemInstrDM = new System.Windows.Forms.MenuItem();
            ///
            /// mMenuItemViewSchemasDPR
            /// 
            this.mMenuItemViewSchemasDPR = new System.Windows.Forms.MenuItem();
            ///
            /// mMenuItemViewSchemasDMPP
            /// 
            this.mMenuItemViewSchemasDMPP = new System.Windows.Forms.MenuItem();

            ((System.ComponentModel.ISupportInitialize)(this.mPanelFaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPanelConFaultMan)).BeginInit();


            /// Instruments menu
            this.mIdProvider.SetId(this.mMenuItemInstr, "Instruments");
            this.mMenuItemInstr.Index = 2;
            this.mMenuItemInstr.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemInstrOsc,
            this.mMenuItemInstrRD,
            this.mMenuItemInstrDM});
            this.mMenuItemInstr.Text = "Instruments";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemInstr, "LKEY_59");

            //
            // mMenuItemInstrDM
            // 
            this.mMenuItemInstrDM.Index = 2;
            this.mLanguageProvider.SetTranslationID(this.mMenuItemInstrDM, "LKEY_91");
            this.mIdProvider.SetId(this.mMenuItemInstrDM, "Instruments.DataMonitor");
            this.mMenuItemInstrDM.Text = "Data Monitor...";

            #region Tools menu
            this.mIdProvider.SetId(this.mMenuItemTools, "Tools");
            this.mMenuItemTools.Index = 3;
            this.mMenuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemToolsFaults,
            this.mMenuItemToolsTrainFct,
            this.mMenuItemToolsOpt,
            this.menuItemSep3,
            this.mMenuItemToolsLVRtsAdm});
            this.mMenuItemTools.Text = "Tools";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemTools, "LKEY_61");

            //
            // mMenuItemToolsFaults
            //
            this.mMenuItemToolsFaults.Index = 0;
            this.mLanguageProvider.SetTranslationID(this.mMenuItemToolsFaults, "LKEY_92");
            this.mIdProvider.SetId(this.mMenuItemToolsFaults, "Tools.Faults");

            this.mMenuItemToolsFaults.Text = "Faults...";

            //
            // mMenuItemToolsTrainFct
            //
            this.mMenuItemToolsTrainFct.Index = 1;
            this.mLanguageProvider.SetTranslationID(this.mMenuItemToolsTrainFct, "LKEY_93");
            this.mIdProvider.SetId(this.mMenuItemToolsTrainFct, "Tools.TrainingFunctions");

            this.mMenuItemToolsTrainFct.Text = "Training Functions...";

            //
            // menuItemLVRtsAdmin
            //
            this.mMenuItemToolsLVRtsAdm.Index = 4;
            this.mLanguageProvider.SetTranslationID(this.mMenuItemToolsLVRtsAdm, "LKEY_94");
            this.mIdProvider.SetId(this.mMenuItemToolsLVRtsAdm, "Tools.LVRtsAdministrator");
           
            this.mMenuItemToolsLVRtsAdm.Text = "LVRtsAdministrator";
            #endregion(Tools menu)

            #region Help menu
            // Help.About
            this.mMenuItemHelpAbout.Index = 7;
            this.mIdProvider.SetId(this.mMenuItemHelpAbout, "Help.AboutLVRts");
            this.mLanguageProvider.SetTranslationID(this.mMenuItemHelpAbout, "LKEY_97");
            this.mMenuItemHelpAbout.Text = "About LVRts...";
            #endregion  (Help menu)
        
            #region View menu
            // Schemas menu
            this.mMenuItemViewSchemas.Index = 8;
            this.mMenuItemViewSchemas.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                   this.mMenuItemViewSchemasDPR,
                                                                                                   this.mMenuItemViewSchemasDMPP,
                                                                                                   this.mMenuItemViewSchemasCD});
           
            this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemas, "LKEY_188");
            this.mMenuItemViewSchemas.Text = "Diagrams";

            // Diagrams.DigitalPulseRadar
            this.mMenuItemViewSchemasDPR.Index = 0;
            this.mMenuItemViewSchemasDPR.Checked = true;
            this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemasDPR, "LKEY_215");
            this.mIdProvider.SetId(this.mMenuItemViewSchemasDPR, "View.Schemas.DigitalPulseRadar");

            this.mMenuItemViewSchemasDPR.Text = "Digital Pulse Radar";
            // Diagrams.DigitalMTIDPPIProcessor
            
            this.mMenuItemViewSchemasDMPP.Index = 1;
            this.mMenuItemViewSchemasDMPP.Checked = true;
            this.mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemasDMPP, "LKEY_216");
            this.mIdProvider.SetId(this.mMenuItemViewSchemasDMPP, "View.Schemas.DigitalMTDPPIProcessor");

            this.mMenuItemViewSchemasDMPP.Text = "Digital MTD PPI Processor";
            #endregion (View menu)

            #region Tool bar
            //
            // mToolBar
            //
            this.mToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.mToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.mTBBtnPrint,
            this.mTBSeparator,
            this.mTBBtnPan,
            this.mTBBtnZoom,
            this.mTBBtnZoomBox,
            this.mTBSeparator2,
            this.mTBBtnHome,
            this.mTBBtnPreviousZoom,
            this.mTBSeparator3,
            this.mTBBtnProbe,
            this.mTBBtnScope,
            this.mTBBtnRadar,
            this.mTBBtnDataMonitor});
            this.mToolBar.DropDownArrows = true;
            this.mToolBar.ImageList = this.mTBImageList;
            this.mToolBar.Location = new System.Drawing.Point(0, 0);
            this.mToolBar.Name = "mToolBar";
            this.mToolBar.ShowToolTips = true;
            this.mToolBar.Size = new System.Drawing.Size(640, 28);
            this.mToolBar.TabIndex = 2;
            this.mToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.OnToolBarButtonClick);
            //
            // mTBBtnPrint
            //
            this.mTBBtnPrint.ImageIndex = 15;
            this.mTBBtnPrint.Name = "mTBBtnPrint";
            this.mTBBtnPrint.Tag = "Print";
            //
            // mTBBtnDataMonitor
            //
            this.mTBBtnDataMonitor.ImageIndex = 14;
            this.mTBBtnDataMonitor.Name = "mTBBtnDataMonitor";
            this.mTBBtnDataMonitor.Tag = "DataMonitor";
            this.mTBBtnDataMonitor.ToolTipText = "Data Monitor";

            this.mTBImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mTBImageList.ImageStream")));
            this.mTBImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.mTBImageList.Images.SetKeyName(0, "");
            this.mTBImageList.Images.SetKeyName(1, "");
            this.mTBImageList.Images.SetKeyName(2, "");
            this.mTBImageList.Images.SetKeyName(3, "");
            this.mTBImageList.Images.SetKeyName(4, "");
            this.mTBImageList.Images.SetKeyName(5, "");
            this.mTBImageList.Images.SetKeyName(6, "");
            this.mTBImageList.Images.SetKeyName(7, "");
            this.mTBImageList.Images.SetKeyName(8, "");
            this.mTBImageList.Images.SetKeyName(9, "");
            this.mTBImageList.Images.SetKeyName(10, "");
            this.mTBImageList.Images.SetKeyName(11, "");
            this.mTBImageList.Images.SetKeyName(12, "");
            this.mTBImageList.Images.SetKeyName(13, "");
            this.mTBImageList.Images.SetKeyName(14, "");
            this.mTBImageList.Images.SetKeyName(15, "");
            #endregion
            
            #region Status bar

            //
            // mStatusBar
            //
            this.mStatusBar.Location = new System.Drawing.Point(0, 436);
            this.mStatusBar.Name = "mStatusBar";
            this.mStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                          this.mPanelInfo,
                                                                                          this.mPanelFaults,
                                                                                          mPanelConFaultMan,
                                                                                          this.mPanelIpRts,
                                                                                          this.mPanelCon});
            this.mStatusBar.ShowPanels = true;
            this.mStatusBar.Size = new System.Drawing.Size(640, 23);
            this.mStatusBar.TabIndex = 5;
            this.mStatusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.mStatusBar_DrawItem);
            //
            // statusBar Panels
            //
            //  mPanelFaults
            //
            this.mPanelFaults.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.mPanelFaults.Name = "mPanelFaults";
            this.mPanelFaults.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.mPanelFaults.Width = 80;
            //
            //  mPanelConFaultMan
            //
            this.mPanelConFaultMan.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.mPanelConFaultMan.Name = "mPanelConFaultMan";
            this.mPanelConFaultMan.Width = 220;
            #endregion (Status bar)
            #region Form
            //
            // LVDprModuleFrm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(640, 459);
            this.Controls.Add(this.mDockPanel);
            this.Controls.Add(this.mStatusBar);
            this.Controls.Add(this.mToolBar);
            this.Menu = this.mMainMenu;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Overview.htm");
            this.HelpKeyword = "Html\\Overview.htm";
            this.HelpNamespace = "";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "LVDprModuleFrm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LVRtsDprModuleFrm";
            this.mLanguageProvider.SetTranslationID(this, "LKEY_103");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.mPanelInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPanelFaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPanelConFaultMan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPanelIpRts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPanelCon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            #endregion Form
        }

        /// <summary>
        /// Create instrument buttons to be put on the tool bar.
        /// Call the base class and add the specific buttons for this module
        /// Call Start instrument with the type of instrument to be started
        /// </summary>
        protected override void LoadProbeToolBar()
        {
            // The base class creates the probe toolbar, so it must run before the handlers and
            // probes below are attached.
            base.LoadProbeToolBar();

            mProbeToolBar.ProbeClicked += mProbeToolBar_ProbeClicked;
            mProbeToolBar.ReleaseCurrentProbe += mProbeToolBar_ReleaseCurrentProbe;
            mProbeToolBar.ProbeDoubleClicked += mProbeToolBar_ProbeDoubleClicked;
            // Each probe icon is loaded from an embedded resource. A missing resource name gives a
            // null stream and makes the Bitmap constructor throw.
            Bitmap probe = new Bitmap(GetType().Assembly.GetManifestResourceStream("RaltaLia.Radar.DigitalPulseRadar.Resources.Probe1.ico"));
            // The three probes are all attached to the scope instrument and are told apart only by
            // their order and icon.
            mProbeToolBar.AddProbe(probe, LVInstruments.INSTRUMENT_SCOPE);
            probe = new Bitmap(GetType().Assembly.GetManifestResourceStream("RaltaLia.Radar.DigitalPulseRadar.Resources.Probe2.ico"));
            mProbeToolBar.AddProbe(probe, LVInstruments.INSTRUMENT_SCOPE);
            probe = new Bitmap(GetType().Assembly.GetManifestResourceStream("RaltaLia.Radar.DigitalPulseRadar.Resources.ProbeE.ico"));
            mProbeToolBar.AddProbe(probe, LVInstruments.INSTRUMENT_SCOPE);
        }

        private void PanelControl_ReplaceProbeInToolBar(object sender, EventArgs e) {
            // Returns the probe with the ID from the event arguments to the probe toolbar when the
            // DMPP diagram asks for it.
            mProbeToolBar.UnDockProbe(((LVProbeEventArgs)e).ID);
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@OnInstrumentButtonClick
        /// </source>
        private void mProbeToolBar_ProbeClicked(object sender, EventArgs e) {
            // A probe can only be dragged onto the DMPP diagram. If another document is active,
            // the probe is returned to the toolbar.
            if (mDisplayList[DISP.DISPLAY_2].IsActiveDocument)
                ((LVDprMtdPpiProcDoc)mDisplayList[DISP.DISPLAY_2]).DragProbe(((LVProbeEventArgs)e).ID);
            else mProbeToolBar.UnDockProbe(((LVProbeEventArgs)e).ID);
        }

        /// <summary>
        /// Load the radar display module  
        /// Show all docked panel
        /// Call the base class
        /// </summary>
        /// <param name="sender">object that sent the event</param>
        /// <param name="e">Args of the event</param>
        protected override void OnLoad(object sender, System.EventArgs e) {
            // The settings panel is shown and the DPR diagram activated before the base load runs.
            settingsPanel.Show(mDockPanel);
            mDisplayList[DISP.DISPLAY_1].Activate();
            base.OnLoad(sender, e);
            // Fault state updates are subscribed to only after the base load has run.
            RadarApp.GetApp().FaultClient.Callback.ReceivedFaultStates += ReceivedFaultStates;
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@GetRessMgr
        /// </source>
        public ResourceManager GetRessMgr() {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Call by RTSModuleFrm at toolbarButton handling.
        /// </summary>
        /// <param name="sender">Object that sent the message.</param>
        /// <param name="e">Event arguments.</param>
        protected override void OnToolBarButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // A button without a string tag gives null here and goes to the base handler.
            if ((e.Button.Tag as string) == "DataMonitor")
                StartDataMonitor();
            else base.OnToolBarButtonClick(sender, e);
        }

        /// <summary>
        /// Called when clicking on the DPR display. Add the specific clicking for this display.
        /// </summary>
        /// <param name="sender">Object on which the click was made</param>
        /// <param name="e">Event argument of the click</param>
        private void DPR_InteractiveMouseClick(object sender, EventArgs e) {
            switch (((LVInteractionEventArgs)e).ID) {
                // Double clicking RECTANGLE_5 shows the DMPP display,
                // double clicking RECTANGLE_6 shows the connection diagram.
                case "RECTANGLE_5":
                    // Only a left double click opens another diagram; single clicks and other
                    // buttons are ignored.
                    if (((LVInteractionEventArgs)e).Button == MouseButton.LEFT &&
                        ((LVInteractionEventArgs)e).Event == MouseEvent.DOUBLE_CLICK)
                        mDisplayList[DISP.DISPLAY_2].Show();
                    break;
                case "RECTANGLE_6":
                    if (((LVInteractionEventArgs)e).Button == MouseButton.LEFT &&
                        ((LVInteractionEventArgs)e).Event == MouseEvent.DOUBLE_CLICK)
                        mDisplayList[DISP.DISPLAY_0].Show();
                    break;
            }
        }

        /// <summary>
        /// Called when a menu item is pressed in the connection diagram display context menu.
        /// </summary>
        /// <param name="sender">Connection diagram display.</param>
        /// <param name="e">Event Args.</param>
        private void CD_ItemClick(object sender, EventArgs e) {
            switch (((LVModuleMenuEventArgs)e).Id) {
                case "PAN":
                    SetPanMode();
                    break;
                case "ZOOM":
                    SetZoomMode();
                    break;
                case "ZOOM_WINDOW":
                    SetZoomWindowMode();
                    break;
            }
        }

        /// <summary>
        /// Called when a menu item is pressed in the DPR display context menu.
        /// </summary>
        /// <param name="sender">DPR Display.</param>
        /// <param name="e">Event Args.</param>
        private void DPR_ItemClick(object sender, EventArgs e) {
            switch (((LVModuleMenuEventArgs)e).Id) {
                case "PAN":
                    SetPanMode();
                    break;
                case "ZOOM":
                    SetZoomMode();
                    break;
                case "ZOOM_WINDOW":
                    SetZoomWindowMode();
                    break;
                case "VIEW_CD":
                    mDisplayList[DISP.DISPLAY_0].Show();
                    break;
                case "VIEW_DPMP":
                    mDisplayList[DISP.DISPLAY_2].Show();
                    break;
            }
        }

        /// <summary>
        /// Called when a menu item is pressed in the DMPP display context menu.
        /// </summary>
        /// <param name="sender">DMPP Display.</param>
        /// <param name="e">Event Args.</param>
        private void DMPP_ItemClick(object sender, EventArgs e) {
            switch (((LVModuleMenuEventArgs)e).Id) {
                case "PAN":
                    SetPanMode();
                    break;
                case "ZOOM":
                    SetZoomMode();
                    break;
                case "ZOOM_WINDOW":
                    SetZoomWindowMode();
                    break;
            }
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@StartDataMonitor
        /// </source>
        private void StartDataMonitor() {
            // The wait cursor is set before the data monitor starts. The instrument type is
            // resolved by its assembly-qualified name, so that assembly must be loadable at run
            // time.
            setWaitCursor();
            RadarApp.GetApp().CurrentModule.StartInstrument(Type.GetType("RaltaLia.SyriLio.LVDataMonitor.LVDataMonitor, LVDataMonitor"));
        }

        /// <summary>
        /// Refresh the status bar with the specific text for this application
        /// </summary>
        /// <param name="aConnectionMode">Connection mode (local or remote)</param>
        /// <param name="asIpRts">IP Address of the remote hardware</param>
        public void SetStatusBarTextThreadSafe(ModuleConnectionMode aConnectionMode, string asIpRts)
        {
            if (mStatusBar.InvokeRequired)
            {
                RefreshStatusBarDelegate del = delegate{
                    SetStatusBarText(aConnectionMode, asIpRts);
                };

                // BeginInvoke queues the update on the thread that owns the form and returns at
                // once. The text is set later, not before this method returns.
                BeginInvoke(del);
            }
            else
            {
                SetStatusBarText(aConnectionMode, asIpRts);
            }
            
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@LVLanguage_Translate
        /// </source>
        private void LVLanguage_Translate(object sender, System.EventArgs e) {
            // Rebuilds the status bar texts from the stored connection mode and IP so they use the
            // new language.
            SetStatusBarText(mConnectionMode, mIpRts);
            SetStatusBarTextFaultManager();
            // Translate the about message
            TranslateAboutDialog();
            // Translate the menus
            TranslateMenu();
            mTBBtnPan.ToolTipText = LVLanguage.GetText("LKEY_255", Assembly.GetExecutingAssembly());
            mTBBtnZoom.ToolTipText = LVLanguage.GetText("LKEY_256", Assembly.GetExecutingAssembly());
            mTBBtnZoomBox.ToolTipText = LVLanguage.GetText("LKEY_257", Assembly.GetExecutingAssembly());
            mTBBtnHome.ToolTipText = LVLanguage.GetText("LKEY_258", Assembly.GetExecutingAssembly());
            mTBBtnPreviousZoom.ToolTipText = LVLanguage.GetText("LKEY_259", Assembly.GetExecutingAssembly());
            mTBBtnProbe.ToolTipText = LVLanguage.GetText("LKEY_262", Assembly.GetExecutingAssembly());
            mTBBtnScope.ToolTipText = LVLanguage.GetText("LKEY_260", Assembly.GetExecutingAssembly());
            mTBBtnRadar.ToolTipText = LVLanguage.GetText("LKEY_261", Assembly.GetExecutingAssembly());
            mTBBtnDataMonitor.ToolTipText = LVLanguage.GetText("LKEY_263", Assembly.GetExecutingAssembly());

            // The remote-control panel exists only after InitializeRemoteControlParameter has run,
            // so it may still be null here.
            if (settingsRemoteControlPanel != null)
            {
                settingsRemoteControlPanel.Text = LVLanguage.GetText("LKEY_69",
                                                                 Assembly.GetExecutingAssembly());
                settingsRemoteControlPanel.Translate();
            }
        }

        /// <summary>
        /// Handling of the releasing probe.
        /// </summary>
        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@mProbeToolBar_ReleaseCurrentProbe
        /// </source>
        private void mProbeToolBar_ReleaseCurrentProbe(object sender, EventArgs e) {
            // Only the DMPP diagram takes dragged probes, so the release goes only to it.
            mDisplayList[DISP.DISPLAY_2].PanelControl.ReleaseDragingProbe();
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@mProbeToolBar_ProbeDoubleClicked
        /// </source>
        private void mProbeToolBar_ProbeDoubleClicked(object sender, EventArgs e) {
            // A double-clicked probe is removed from every diagram, and any drag still in progress
            // is cancelled on each of them.
            foreach (DISP k in mDisplayList.Keys) {
                mDisplayList[k].PanelControl.DeleteProbe(((LVProbeEventArgs)e).ID);
                mDisplayList[k].PanelControl.ReleaseDragingProbe();
            }
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@OnClosing
        /// </source>
        protected override void OnClosing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Reset IP in settings and update fault client if it was changed by the user
            if (!mnewSession &&
               (string)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.FaultManagerAddress].Value != ((LVDprModuleFrm)sender).mOptionsDlg.IPAddressText)
            {
                RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.FaultManagerAddress].Value = ((LVDprModuleFrm)sender).mOptionsDlg.IPAddressText;
                // The port is set before the server address, so the address change is made with
                // the port read from the application settings at index 6.
                RadarApp.GetApp().FaultClient.PortNumber = (int)RadarApp.GetApp().Settings[(int)LVRtsSettings.Setting.PortNumber].Value;
                RadarApp.GetApp().FaultClient.ServerAddress = ((LVDprModuleFrm)sender).mOptionsDlg.IPAddressText;
            }

            base.OnClosing(sender, e);
        }

        protected override void disposePanel()
        {
            // The dock panel is disposed before the base class disposes its panels, and the
            // settings panel is disposed after both. Keep this order when adding panels.
            if (mDockPanel!=null) mDockPanel.Dispose();
            base.disposePanel();
            if (settingsPanel != null) settingsPanel.Dispose();
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@ReceivedFaultStates
        /// </source>
        private void ReceivedFaultStates(object sender, LVFaultManagerCallback.LVFaultEventArgs e) {
            // Fault states arrive through the fault manager callback, which may run off the UI
            // thread, so the status bar repaint goes through the thread-safe wrapper.
            mFaultsForm.SetFaults(e.Faults);
            RefreshStatusBarThreadSafe();
        }

        /// <summary>
        /// Refresh the status bar with invoke if needed
        /// </summary>
        private void RefreshStatusBarThreadSafe()
        {
            if (mStatusBar.InvokeRequired)
            {
                // Re-enters this same method on the UI thread, where InvokeRequired is false and
                // the refresh runs. BeginInvoke does not wait, so the caller returns before the
                // repaint.
                this.BeginInvoke(new RefreshStatusBarDelegate(RefreshStatusBarThreadSafe));
            }
            else
            {
                mStatusBar.Refresh();
            }
        }

        /// <summary>
        /// Draw the fault panel in the status bar.
        /// Red if in fault, grey if not.
        /// </summary>
        /// <param name="s">Sender of the statusBar</param>
        /// <param name="sbdevent">Evenement on the statusBar</param>
        private void mStatusBar_DrawItem(object s, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent) {
            RadarApp app = RadarApp.GetApp();
            string title = "";
            if (app == null) return;
            SolidBrush backBrush, foreBrush;

            //Check if in fault. If so, put red in the status bar
            if (((LVDprFaults)((LVDprModule)app.CurrentModule).Settings[(int)LVRtsDprModuleSettings.Setting.Faults].Value).Faults != 0)
            {
                backBrush = new SolidBrush(Color.FromArgb(128, 0, 0));
                foreBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
                title = Strings.Faults;
            }
            else
            {
                backBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Control));
                foreBrush = new SolidBrush(Color.FromKnownColor(KnownColor.ControlText));
                title = "";
                // The no-fault branch returns before any painting, so the panel is left with the
                // default look. The grey brushes and the empty title in this branch are never used.
                // The state saved in the constructor belongs to another Graphics and is not
                // restored here (libgdiplus crashes on it).
                return;
            }
            
            Font font = new Font(mStatusBar.Font.FontFamily, 8, FontStyle.Bold);
            SizeF textSize = sbdevent.Graphics.MeasureString(title, font);
	        // Centres the measured text in the panel: half the bounds minus half the text size,
	        // offset by the panel origin. With a panel at X=200, 80 wide, and text 40 wide, the
	        // text starts at 200 + 40 - 20 = 220.
	        PointF point = new PointF(((float)sbdevent.Bounds.Width/2  - textSize.Width/2) + sbdevent.Bounds.X,
		                                ((float)sbdevent.Bounds.Height/2 - textSize.Height/2) + sbdevent.Bounds.Y);

            sbdevent.Graphics.FillRectangle(backBrush, sbdevent.Bounds);
            sbdevent.Graphics.DrawString(title, font, foreBrush, point);
        }

        /// <source>
        /// module/DigitalPulseRadar/Src/LVDprModuleFrm.cs@@LVDprModuleFrm@FaultClient_ConnectionStateChanged
        /// </source>
        private void FaultClient_ConnectionStateChanged(object sender, System.EventArgs e)
        {
            RadarApp app = RadarApp.GetApp();
            if (app == null) return;

            // If the client is now connected, set the faults list to the fault manager
            if (app.FaultClient.ConnectedFaultMan)
            {
                // On each new connection the fault list currently held by the faults form is
                // pushed to the fault manager, so the client's faults match what the form shows.
                app.FaultClient.Faults = mFaultsForm.GetFaultList();
            }

            SetStatusBarTextFaultManager();

        }
    }
}
