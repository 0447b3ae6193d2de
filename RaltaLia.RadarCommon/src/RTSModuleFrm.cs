/*
 * Provides a base main window for a radar module: a dock panel of drawing documents keyed by DISP,
 * a remote-control settings grid, a menu, a toolbar, a status bar and printing. When a watched
 * setting changes, OnSettingsChanged passes it to VerifyRemoteSettingsFormat, which snaps it to
 * its allowed step and writes it through remoteControlIO. It then calls VerifyParametersDisplay,
 * which shows or hides grid rows and panel labels. A background thread polls the device parameters
 * every THREAD_INTERVAL milliseconds and posts each read to the UI thread, where the values are
 * copied into settingsRemoteControl and the grid is refreshed if any changed. The expected order
 * is the constructor, InitializeBasicComponents, InitializeRemoteControlParameter, the load
 * handler and then StartThreadReadRemoteControl; the closing handler stops and joins the thread.
 * While isStandAlone is set, no device reads or writes happen.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.Settings;
using RaltaLia.Drawing;
using RaltaLia.Windows.Forms;
using System.Diagnostics;
using RaltaLia.Localization;
using System.Drawing.Printing;
using System.Threading;
using RaltaLia.Windows.GuiComponents;
using System.Reflection;
using System.IO.Ports;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.BeldaVia.Data.Apr;

namespace RaltaLia.RadarCommon
{
	/// <summary>
	/// Summary description for RTSModuleFrm.
	/// </summary>
	public class RTSModuleFrm : LVModuleForm
	{
		#region Display List and their names	
		/// <summary>
		/// Keys for mDisplayList; every loop in this class that walks the documents goes over
		/// whichever of these keys have been added.
		/// </summary>
		protected enum DISP{CD, DPR, DMPP, SD, MTIP, PROC, RTT, TD, FD, PCG, DISPLAY_0, DISPLAY_1, DISPLAY_2, ConnectionDiagram, MtiProcessor, DisplayProcessor, AnalogPulseRadar};
		#endregion

		#region Protected
        /// <summary>
        /// Poll period in milliseconds for the remote-settings thread. It also bounds how long
        /// closing can block in Join.
        /// </summary>
        static int THREAD_INTERVAL = 3000;
        /// <summary>
        /// Parameterless delegate used with BeginInvoke so the background thread can queue a read
        /// onto the UI thread.
        /// </summary>
        private delegate void SynchronizeRemoteSettings();
		/// <summary>
		/// Board flags, fixed by InitializeRemoteControlParameter. Each one gates the grid rows,
		/// the device reads and the writes for its group of parameters.
		/// </summary>
		protected bool radarTransmitter, radarSynchronizer, dualChannelSampler;
		protected MenuItem mMenuItemLogoZallevia;
		protected MenuItem mMenuItemFileNew;
		protected MenuItem mMenuItemFileExit;
        protected MenuItem mMenuItemFile;
        protected MenuItem mMenuItemView;
        protected MenuItem mMenuItemViewHome;
		protected MenuItem mMenuItemViewPrev;
        protected MenuItem mMenuItemTools;
        protected MenuItem mMenuItemInstr;
        protected MenuItem mMenuItemInstrRD;
		protected MenuItem mMenuItemViewSB;
        protected MenuItem mMenuItemViewInstrPB;
        protected MenuItem mMenuItemViewStgns;
		protected MenuItem mMenuItemViewSchemas;
        protected MenuItem mMenuItemViewSchemasCD;
        protected MenuItem mMenuItemFilePrintSetup;
        protected MenuItem mMenuItemFilePrintPreview;
        protected MenuItem mMenuItemFilePrint;
        protected MenuItem mMenuItemViewModePS;
        protected MenuItem mMenuItemViewModeZoom;
        protected MenuItem mMenuItemViewModeZW;
        protected MenuItem mMenuItemViewMode;
        protected MenuItem mMenuItemInstrOsc;
        protected MenuItem mMenuItemToolsLVRtsAdm;
        protected MenuItem mMenuItemToolsOpt;
        protected MenuItem mMenuItemHelp;
		protected MenuItem mMenuItemHelpAbout;
		protected MenuItem mMenuItemHelpCnt;
		protected MenuItem mMenuItemHelpUpdate;
        protected MenuItem mMenuItemContactTechSupport;
        protected MenuItem mMenuItemHomepage;
        protected MenuItem menuItemSep1;
        protected MenuItem menuItemSep2;
        protected MenuItem menuItemSep3;
        protected MenuItem menuItemSep4;
        protected MenuItem menuItemSep5;
        protected MenuItem menuItemSep6;
        protected MenuItem menuItemSep7;
		protected MenuItem menuItemHelpSep1;
		protected MenuItem menuItemToolsSep1;
		protected MenuItem menuItemToolsSep2;
		protected ToolBarButton mTBBtnPan;
		protected ToolBarButton mTBBtnZoom;
		protected ToolBarButton mTBBtnZoomBox;
		protected ToolBarButton mTBSeparator2;
		protected ToolBarButton mTBBtnHome;
		protected ToolBarButton mTBBtnPreviousZoom;
		protected ToolBarButton mTBSeparator3;
        protected ToolBarButton mTBBtnProbe;
		protected ToolBarButton mTBBtnScope;
        protected ToolBarButton mTBBtnRadar;
        protected ToolBarButton mTBBtnPrint;
		protected ToolBarButton mTBSeparator;
        protected LVIdPropertyProvider mIdProvider;
        protected LVToolBar	mToolBar;
        protected System.Windows.Forms.ImageList mTBImageList;
        protected LVModuleMenu mMainMenu;
        protected LVStatusBar mStatusBar;
        protected StatusBarPanel mPanelInfo;
        protected StatusBarPanel mPanelIpRts;
        protected StatusBarPanel mPanelCon;
        /// <summary>
        /// Last connection mode passed to SetStatusBarText. It is kept alongside mIpRts.
        /// </summary>
        protected ModuleConnectionMode mConnectionMode;
        protected System.Drawing.Drawing2D.GraphicsState statusBarState;
        protected WeifenLuo.WinFormsUI.Docking.DockPanel mDockPanel;
		/// <summary>
		/// Address text shown in the status bar. It is stored even when the mode is none, but in
		/// that case it is not displayed.
		/// </summary>
		protected string mIpRts;
		/// <summary>
		/// Open drawing documents keyed by DISP. Each entry is shown in mDockPanel on load, printed
		/// if active, reset by ResetSystem and disposed by disposePanel.
		/// </summary>
		protected System.Collections.Generic.Dictionary<DISP, LVDrawingDocument> mDisplayList = new System.Collections.Generic.Dictionary<DISP,LVDrawingDocument>();
        /// <summary>
        /// Remote-control setting values shown in the grid. It stays null until
        /// InitializeRemoteControlParameter runs, and OnSettingsChanged and WriteSettings test for
        /// that.
        /// </summary>
        protected RemoteControlSettings settingsRemoteControl;
        protected RaltaLia.App.SettingPanel settingsRemoteControlPanel;
        /// <summary>
        /// Device channel used for every Read and Write by property name or board key. It must be
        /// assigned before any non-standalone read or write runs.
        /// </summary>
        protected RemoteControlIO remoteControlIO;
        /// <summary>
        /// Shared flag between the UI thread and the poll thread. It is cleared on closing to end
        /// the loop and to drop any read still queued.
        /// </summary>
        protected bool allowRemoteParameterReading = true;
        protected LVLanguagePropertyProvider mLanguageProvider;
        protected MenuItem mMenuItemViewRemCtrlSettings;
		/// <summary>
		/// Panel labels and segments whose visibility tracks remote mode.
		/// InitializeRemoteControlParameter and VerifyParametersDisplay dereference them, so they
		/// must be assigned before either runs.
		/// </summary>
		protected LVVectorObject text9635;
        protected LVVectorObject text9632;
        protected LVVectorObject textXOutputRemoteOff;
        protected LVVectorObject textYOutputRemoteOff;
        protected LVVectorObject textYOutputRemoteOn;
        protected LVVectorObject textXOutputRemoteOn;
        /// <summary>
        /// Only segmentInputX9635 is null-tested in VerifyParametersDisplay; the other four
        /// segments are assumed to be set whenever it is.
        /// </summary>
        protected LVVectorObject segmentInputX9635;
        protected LVVectorObject segmentInputY9635;
        protected LVVectorObject segmentInputY9632;
        protected LVVectorObject segmentInputX9632_1;
        protected LVVectorObject segmentInputX9632_2;
        /// <summary>
        /// Single print document shared by setup, preview and print. Its page settings therefore
        /// persist between those dialogs.
        /// </summary>
        protected PrintDocument printDocument;
        protected LVAboutForm mAboutForm;
        /// <summary>
        /// Poll thread created by StartThreadReadRemoteControl and joined in the closing handler.
        /// It is null if polling was never started.
        /// </summary>
        protected Thread threadReadRemoteControl;
        protected LVProbeToolBar mProbeToolBar;
        /// <summary>
        /// When set, the closing handler returns at once, so the thread, the application object and
        /// the form are left running.
        /// </summary>
        protected bool mnewSession;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Wrapper over isStandAlone. It must be set before InitializeRemoteControlParameter, which
        /// reads it to choose which rows to show.
        /// </summary>
        public bool IsStandAlone
        {
            get { return isStandAlone; }
            set { isStandAlone = value; }
        }
        /// <summary>
        /// Standalone mode: all rows become visible and all device reads and writes are skipped.
        /// </summary>
        protected bool isStandAlone;
		#endregion


		#region Public Methods

			#region Constructors
			/// <summary>
			/// InitializeComponent must come first because it creates the components container that
			/// InitializeBasicComponents later hands to the providers and the image list.
			/// </summary>
			public RTSModuleFrm()
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

                // Zero margins make MarginBounds equal PageBounds, which OnPrintPage relies on
                // when it sizes the drawing area.
                printDocument = new PrintDocument();
                printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                // Every page printed or previewed through printDocument is drawn by OnPrintPage.
                printDocument.PrintPage +=
                    new PrintPageEventHandler(OnPrintPage);

                // The About form is built here because InitializeBasicComponents sets its Location
                // and so needs it to exist already.
                mAboutForm = new LVAboutForm();
                // The help file path is built from the 32-bit program files folder returned by the
                // base class, plus a fixed relative path.
                mAboutForm.HelpNamespace = GetProgramFilesX86Dir()
                    + @"\Zallevia Didactic\Helps\LVRTS0.chm";
                mAboutForm.HelpNavigator = HelpNavigator.Topic;
                mAboutForm.HelpKeyword = @"Html\Help Menu.htm";
                mAboutForm.HelpFileName = "LVRTS0.chm";
                mAboutForm.Icon = this.Icon;

			}

            /// <summary>
            /// Records which boards are present, builds the settings object and its grid panel,
            /// subscribes OnSettingsChanged to the 21 watched settings, sets the first row and
            /// label visibility, and enables the menu entry. mLanguageProvider and the text objects
            /// must already exist.
            /// </summary>
            public virtual void InitializeRemoteControlParameter(bool remoteControlTable, bool radarTransmitter, bool radarSynchronizer, bool dualChannelSampler)
            {
                this.radarTransmitter = radarTransmitter;
                this.radarSynchronizer = radarSynchronizer;
                this.dualChannelSampler = dualChannelSampler;

                // A new settings object replaces any earlier one, so calling this again drops the
                // earlier subscriptions together with the old object.
                settingsRemoteControl = new RemoteControlSettings();
                
                // The panel is only created here; OnLoad shows it in the dock panel and the
                // View.SettingsRemoteControl menu toggles it.
                settingsRemoteControlPanel = new RaltaLia.App.SettingPanel();
                settingsRemoteControlPanel.Text = LVLanguage.GetText("RemoteControlSettings",
                    Assembly.GetExecutingAssembly());
                // The grid is bound to the settings object, and later writes to its values reach
                // the grid through RefreshGrid.
                settingsRemoteControlPanel.InitGrid(settingsRemoteControl);
                mLanguageProvider.SetTranslationID(settingsRemoteControlPanel, "RemoteControlSettings");

                // Add settings changed listeners.
                settingsRemoteControl["Mode9620"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                // Every watched property uses the same handler. VerifyRemoteSettingsFormat tells
                // them apart by Setting.PropertyName.
                settingsRemoteControl["FrequencyCarrier"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Deviation"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["FrequencyFM"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["PulseWidth"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["RFPower"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["ModePRF"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["FrequencyPRF"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["AntennaRotationMode"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["DisplayMode"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["AntennaRotationSpeed"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Origin"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Span"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Enable"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Mode"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Position_X"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Position_Y"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Speed_X"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Speed_Y"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Pattern"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);
                settingsRemoteControl["Speed"].SettingsChanged +=
                    new SettingsHandler(OnSettingsChanged);

                // The remote-control table rows appear if that table is present or in standalone
                // mode. VerifyParametersDisplay later narrows them by Enable and Mode.
                settingsRemoteControl["Enable"].Visible = remoteControlTable || isStandAlone;
                settingsRemoteControl["Mode"].Visible = remoteControlTable || isStandAlone;
                settingsRemoteControl["Position_X"].Visible = remoteControlTable || isStandAlone;
                settingsRemoteControl["Position_Y"].Visible = remoteControlTable || isStandAlone; ;
                settingsRemoteControl["Speed_X"].Visible = remoteControlTable || isStandAlone;
                settingsRemoteControl["Speed_Y"].Visible = remoteControlTable || isStandAlone;
                settingsRemoteControl["Pattern"].Visible = remoteControlTable || isStandAlone;
                settingsRemoteControl["Speed"].Visible = remoteControlTable || isStandAlone;

                // Transmitter rows appear only with the transmitter board or in standalone mode.
                // For example, radarTransmitter false and isStandAlone false hide all six of them.
                settingsRemoteControl["Mode9620"].Visible = this.radarTransmitter || isStandAlone;
                settingsRemoteControl["FrequencyCarrier"].Visible = this.radarTransmitter || isStandAlone;
                settingsRemoteControl["Deviation"].Visible = this.radarTransmitter || isStandAlone;
                settingsRemoteControl["FrequencyFM"].Visible = this.radarTransmitter || isStandAlone;
                settingsRemoteControl["PulseWidth"].Visible = this.radarTransmitter || isStandAlone; ;
                settingsRemoteControl["RFPower"].Visible = this.radarTransmitter || isStandAlone;
                // Synchronizer rows follow radarSynchronizer. AntennaRotationSpeed is narrowed
                // again later by the rotation mode.
                settingsRemoteControl["ModePRF"].Visible = this.radarSynchronizer || isStandAlone;
                settingsRemoteControl["FrequencyPRF"].Visible = this.radarSynchronizer || isStandAlone;
                settingsRemoteControl["AntennaRotationMode"].Visible = this.radarSynchronizer || isStandAlone;
                settingsRemoteControl["DisplayMode"].Visible = this.radarSynchronizer || isStandAlone;
                settingsRemoteControl["AntennaRotationSpeed"].Visible = this.radarSynchronizer || isStandAlone;

                // Origin and Span follow the sampler flag. VerifyParametersDisplay never changes
                // these two rows afterwards.
                settingsRemoteControl["Origin"].Visible = this.dualChannelSampler || isStandAlone;
                settingsRemoteControl["Span"].Visible = this.dualChannelSampler || isStandAlone;

				// text9635 and text9632 are exact opposites whenever remoteControlTable or
				// isStandAlone is true, and both are hidden only when both flags are false.
				this.text9635.IsVisible = remoteControlTable || isStandAlone;
                this.text9632.IsVisible = !remoteControlTable && !isStandAlone;
                // The output labels here depend on remoteControlTable alone.
                // VerifyParametersDisplay later switches them by the Enable setting instead.
                this.textXOutputRemoteOff.IsVisible = !remoteControlTable;
                this.textYOutputRemoteOff.IsVisible = !remoteControlTable;
                this.textXOutputRemoteOn.IsVisible = remoteControlTable;
                this.textYOutputRemoteOn.IsVisible = remoteControlTable;

                // This call enables the remote-control settings menu entry, which
                // InitializeBasicComponents leaves disabled.
                AddMenuItems();
            }

            // Verify the validity of the selected parameter, limiting the step of the display value to specific steps.
            private void VerifyRemoteSettingsFormat(SettingEventArgs args)
            {
                // This stays true for settings that belong to no optional board, such as
                // Position_X, Enable or Mode, so those are always written unless the form is
                // standalone.
                bool deviceConnected = true;

                // Each case checks the current value against its allowed step. When a value is
                // off-step, the case changes it and returns before anything is sent to the device.
                switch (args.Setting.PropertyName)
                {
                    // Position_X must have an even tenths digit. For example, 3.3 gives a fraction
                    // of about 0.3, three tenths is odd, so the value becomes 3.2; 3.4 passes
                    // unchanged.
                    case "Position_X":
                        double positionXFraction = Convert.ToDouble(settingsRemoteControl["Position_X"].Value) - 
                            Math.Truncate((double)settingsRemoteControl["Position_X"].Value);
                        // The rounding to one decimal removes floating-point noise before the
                        // digit is tested. For negatives, Truncate works toward zero, so -3.3
                        // gives -3 % 2 = -1 and becomes -3.4.
                        if ((Math.Round(positionXFraction,1) * 10) % 2 != 0)
                        {
                            // This subtracts exactly one step. The adjusted value is stored, and
                            // nothing is written for the odd value.
                            settingsRemoteControl["Position_X"].Value = (double)settingsRemoteControl["Position_X"].Value - 0.1;
                            return;
                        }
                        break;
                    // Position_Y uses the same even-tenths rule as Position_X, applied to its own
                    // value.
                    case "Position_Y":
                        double positionYFraction = Convert.ToDouble(settingsRemoteControl["Position_Y"].Value) -
                            Math.Truncate((double)settingsRemoteControl["Position_Y"].Value);
                        if ((Math.Round(positionYFraction,1) * 10) % 2 != 0)
                        {
                            settingsRemoteControl["Position_Y"].Value = (double)settingsRemoteControl["Position_Y"].Value - 0.1;
                            return;
                        }
                        break;
                    // FrequencyCarrier must have an even thousandths digit. For example, 9.415
                    // times 100 gives 941.5, the fraction 0.5 counts as five, which is odd, so the
                    // value becomes 9.414.
                    case "FrequencyCarrier":
                        double carrierFraction = (Convert.ToDouble(settingsRemoteControl["FrequencyCarrier"].Value) * 100 -
                            Math.Truncate((double)settingsRemoteControl["FrequencyCarrier"].Value * 100));
                        if ((Math.Round(carrierFraction,1) * 10) % 2 != 0)
                        {
                            // The step here is 0.001 because the fraction is taken after scaling
                            // by 100.
                            settingsRemoteControl["FrequencyCarrier"].Value = (double)settingsRemoteControl["FrequencyCarrier"].Value - 0.001;
                            return;
                        }
                        // The write goes out only if the transmitter board is present.
                        deviceConnected = radarTransmitter;
                        break;
                    // PulseWidth must have an even tenths digit, tested the same way as the
                    // positions. For example, 1.5 becomes 1.4.
                    case "PulseWidth":
                        double pulseWidthFraction = Convert.ToDouble(settingsRemoteControl["PulseWidth"].Value) -
                            Math.Truncate((double)settingsRemoteControl["PulseWidth"].Value);
                        if ((Math.Round(pulseWidthFraction,1) * 10) % 2 != 0)
                        {
                            settingsRemoteControl["PulseWidth"].Value = (double)settingsRemoteControl["PulseWidth"].Value - 0.1;
                            return;
                        }
                        deviceConnected = radarTransmitter;
                        break;
                    // FrequencyFM must be a multiple of 0.025. Subtracting 0.025 first does not
                    // change that test, because 25 thousandths is itself a multiple of 25.
                    case "FrequencyFM":
                        // For example, 0.130 gives (0.105 × 1000) % 25 = 105 % 25 = 5, so it
                        // fails; 0.125 gives 100 % 25 = 0 and passes.
                        if ((Math.Round((Convert.ToDouble(settingsRemoteControl["FrequencyFM"].Value) - 0.025) * 1000) % 25) != 0)
                        {
                            // A failing value is set to its tenths truncation plus 0.025. For
                            // example, 0.130 gives 0.1 + 0.025 = 0.125.
                            settingsRemoteControl["FrequencyFM"].Value = (Math.Truncate(
                            Convert.ToDouble(settingsRemoteControl["FrequencyFM"].Value) * 10))/10 + 0.025;
                            return;
                        }
                        deviceConnected = radarTransmitter;
                        break;
                    // Rotation speed skips magnitudes 1 and 2: -1 and 1 become 0, -2 becomes -3
                    // and 2 becomes 3. Other values are left as they are. Unlike the cases above,
                    // this case does not return, so the write still follows.
                    case "AntennaRotationSpeed":
                        // The cast to int assumes the setting value is boxed as an int. Any other
                        // boxed type would throw here.
                        switch((int)settingsRemoteControl["AntennaRotationSpeed"].Value)
                        {
                            //Set 0 if the value read is -1 or +1.
                            case -1:
                            case 1:
                                settingsRemoteControl["AntennaRotationSpeed"].Value = 0;
                                break;
                            //Set -3 if the value read is -2
                            case -2:
                                settingsRemoteControl["AntennaRotationSpeed"].Value = -3;
                                break;
                            //Set 3 if the value read is 2
                            case 2:
                                settingsRemoteControl["AntennaRotationSpeed"].Value = 3;
                                break;
                        }
                        // This is reached even after a speed was changed above, so the current
                        // value is written if the synchronizer board is present.
                        deviceConnected = radarSynchronizer;
                        break;
                    // Settings with no case, such as Deviation, RFPower or Span, pass without a
                    // check. Whether they are written depends on the standalone flag alone.
                    default:
                        break;
                }

                // Do not send settings if within stand alone mode or if the device is absent.
                if (!isStandAlone && deviceConnected)
                    remoteControlIO.Write(args.Setting.PropertyName);
            }

            /// <summary>
            /// Body of the poll thread. It sleeps first, so the first read comes THREAD_INTERVAL
            /// after start. Each read runs on the UI thread. Both flags are tested only between
            /// passes, so stopping can take up to one interval.
            /// </summary>
            public void InitializeRemoteDeviceSettingsThread()
            {
                // Both flags are read at the top of each pass. Setting isStandAlone ends the loop
                // as well as clearing allowRemoteParameterReading.
                while (!isStandAlone && allowRemoteParameterReading)
                {
                    // The sleep comes before the read, so a freshly started thread first reads
                    // after a full interval.
                    Thread.Sleep(THREAD_INTERVAL);
                    // BeginInvoke needs a window handle, so no read is queued before the handle
                    // exists. The flag is tested again so that no read is posted once closing has
                    // begun.
                    if (allowRemoteParameterReading && IsHandleCreated)
                        BeginInvoke(new SynchronizeRemoteSettings(ReadRemoteDeviceSettingsOnUiThread));
                }
            }

            /// <summary>
            /// Runs on the UI thread through BeginInvoke, so the settings and the grid are only
            /// touched from that thread.
            /// </summary>
            private void ReadRemoteDeviceSettingsOnUiThread()
            {
                // A read queued before closing may run after the flag was cleared; this check
                // drops it.
                if (allowRemoteParameterReading)
                    InitializeRemoteDeviceSettings();
            }

            /// <summary>
            /// Starts one poll thread. Calling this twice would leave two loops reading and only
            /// the last one stored in threadReadRemoteControl for Join.
            /// </summary>
            public void StartThreadReadRemoteControl()
            {
                // The thread is left in the foreground by default, so the process stays alive
                // until the loop sees a flag cleared.
                threadReadRemoteControl = new Thread(new ThreadStart(InitializeRemoteDeviceSettingsThread));
                threadReadRemoteControl.Name = "ReadRemoteControlSettings";
                threadReadRemoteControl.Start();
            }

            /// <summary>
            /// Returns 1 if the values differ by at least 1e-05 after conversion to double, and 0
            /// otherwise, so callers can add up the change count. Enum values are compared by their
            /// numeric value.
            /// </summary>
            private int CompareSettingsValue(Object oldValue, Object newValue)
            {
                double oldDouble = Convert.ToDouble(oldValue);
                double newDouble = Convert.ToDouble(newValue);
                // For example, 5.0 against 5.000001 differs by 1e-06 and returns 0; 5.0 against
                // 5.1 returns 1.
                if (Math.Abs(oldDouble - newDouble) < 1e-05)
                    return 0;
                else
                    return 1;
            }

            /// <summary>
            /// Reads every board that is present, adds up the changed fields, then refreshes row
            /// visibility and, if anything changed, the grid. Called by the poll thread through the
            /// UI thread.
            /// </summary>
            public void InitializeRemoteDeviceSettings()
            {
                // This is a running sum of 0/1 values from CompareSettingsValue, so it counts
                // changed fields across all boards.
                int deviceChanges = 0; // Set to 1 if a change is made.

                // If stand alone, do nothing.
                if (!isStandAlone)
                {
                    // An exception from any reader or cast ends the remaining reads but keeps the
                    // counts already added. For example, a failure in the sampler read still
                    // refreshes the grid if transmitter fields changed.
                    try
                    {
                        // Each board is read only if its flag is set, in the order transmitter,
                        // sampler, synchronizer.
                        if (radarTransmitter)
                        {
                            deviceChanges += ReadRadarTransmitterParametersChanges();
                        }
                        if (dualChannelSampler)
                        {
                            deviceChanges += ReadDualChannelSamplerParametersChanges();
                        }
                        if (radarSynchronizer)
                        {
                            deviceChanges += ReadRadarSynchronizerParametersChanges();
                        }
                    }
                    catch
                    {
                        // Failures are only traced and the poll continues. The next pass tries
                        // again after one interval.
                        Trace.WriteLine("Problème avec la lecture initiale des devices.");
                    }
                }
                // Visibility is recomputed on every call, even in standalone mode or after a
                // failed read.
                VerifyParametersDisplay();
                // The grid is redrawn only when at least one field differed by 1e-05 or more.
                if (deviceChanges > 0)
                {
                    // With no board flag set, deviceChanges stays 0 from the reads, so this test
                    // only repeats that condition.
                    if (radarTransmitter || radarSynchronizer || dualChannelSampler)
                        settingsRemoteControlPanel.RefreshGrid();
                }
            }

            /// <summary>
            /// Reads the synchronizer block of five values, keyed by "9602". It compares each one
            /// to the current setting and stores it, and returns how many differed (0 to 5), or 0
            /// on a read error.
            /// </summary>
            private int ReadRadarSynchronizerParametersChanges()
            {
                int valueChanged = 0;

                int error = 0;
                // Element order is fixed: PRF frequency, PRF mode, rotation mode, display mode,
                // then rotation speed. The method assumes at least five elements when there is no
                // error.
                ArrayList parameter9602 = remoteControlIO.Read("9602", ref error);

                // If error, do not continue.
                if (error != RemoteControlIO.NO_ERROR_READING)
                    return valueChanged;

                // Do not notify for changes because these values are received at the same time the changes are made.
                valueChanged += CompareSettingsValue(settingsRemoteControl.FrequencyPRF, parameter9602[0]);
                // The enum casts unbox the element, which must be boxed as the enum or its
                // underlying type; otherwise an InvalidCastException reaches the catch in
                // InitializeRemoteDeviceSettings.
                settingsRemoteControl.FrequencyPRF = (RemoteControlSettings.PRF_Frequency)parameter9602[0];

                valueChanged += CompareSettingsValue(settingsRemoteControl.ModePRF, parameter9602[1]);
                settingsRemoteControl.ModePRF = (RemoteControlSettings.ModesPRF)parameter9602[1];

                valueChanged += CompareSettingsValue(settingsRemoteControl.AntennaRotationMode,
                    parameter9602[2]);
                settingsRemoteControl.AntennaRotationMode = (RemoteControlSettings.AntennaRotationModes)parameter9602[2];

                valueChanged += CompareSettingsValue(settingsRemoteControl.DisplayMode, parameter9602[3]);
                settingsRemoteControl.DisplayMode = (RemoteControlSettings.DisplayModes)parameter9602[3];

                valueChanged += CompareSettingsValue(settingsRemoteControl.AntennaRotationSpeed,
                    parameter9602[4]);
                // Speed is converted rather than unboxed, so any numeric element type is accepted.
                settingsRemoteControl.AntennaRotationSpeed = Convert.ToInt32(parameter9602[4]);

                return valueChanged;
            }

            /// <summary>
            /// Reads the sampler block keyed by "9605": Span first, then Origin. Returns how many
            /// of the two changed, or 0 on a read error.
            /// </summary>
            private int ReadDualChannelSamplerParametersChanges()
            {
                int valueChanged = 0;

                int error = 0;
                // The error code comes back by reference, and the list is used only when the code
                // equals NO_ERROR_READING.
                ArrayList parameter9605 = remoteControlIO.Read("9605", ref error);

                // If error, do not continue.
                if (error != RemoteControlIO.NO_ERROR_READING)
                    return valueChanged;

                valueChanged += CompareSettingsValue(settingsRemoteControl.Span, parameter9605[0]);
                // Span is unboxed to its enum, while Origin below is converted to float, so the
                // two fields need different element types.
                settingsRemoteControl.Span = (RemoteControlSettings.Spans)parameter9605[0];
                valueChanged += CompareSettingsValue(settingsRemoteControl.Origin, parameter9605[1]);
                settingsRemoteControl.Origin = Convert.ToSingle(parameter9605[1]);

                return valueChanged;
            }

            /// <summary>
            /// Reads the transmitter block keyed by "9620", six values in order: RF power, mode,
            /// pulse width, carrier frequency, FM frequency, deviation. Returns the number changed
            /// (0 to 6), or 0 on a read error.
            /// </summary>
            private int ReadRadarTransmitterParametersChanges()
            {

                int valueChanged = 0;

                int error = 0;
                // On error the method returns before touching any setting, so the previous values
                // remain.
                ArrayList parameter9620 = remoteControlIO.Read("9620", ref error);

                // If error, do not continue.
                if (error != RemoteControlIO.NO_ERROR_READING)
                    return valueChanged;

                // Each comparison runs before the store, so it measures the incoming value against
                // the old one.
                valueChanged += CompareSettingsValue(settingsRemoteControl.RFPower, parameter9620[0]);
                settingsRemoteControl.RFPower = (RemoteControlSettings.RFPowerMode)parameter9620[0];
                valueChanged += CompareSettingsValue(settingsRemoteControl.Mode9620, parameter9620[1]);
                settingsRemoteControl.Mode9620 = (RemoteControlSettings.Modes9620)parameter9620[1];
                valueChanged += CompareSettingsValue(settingsRemoteControl.PulseWidth, parameter9620[2]);
                settingsRemoteControl.PulseWidth = Convert.ToDouble(parameter9620[2]);
                valueChanged += CompareSettingsValue(settingsRemoteControl.FrequencyCarrier, parameter9620[3]);
                settingsRemoteControl.FrequencyCarrier = Convert.ToDouble(parameter9620[3]);
                valueChanged += CompareSettingsValue(settingsRemoteControl.FrequencyFM, parameter9620[4]);
                settingsRemoteControl.FrequencyFM = Convert.ToDouble(parameter9620[4]);
                valueChanged += CompareSettingsValue(settingsRemoteControl.Deviation, parameter9620[5]);
                // Deviation is converted to int. Its changes still count, even though it has no
                // format check in VerifyRemoteSettingsFormat.
                settingsRemoteControl.Deviation = Convert.ToInt32(parameter9620[5]);

                return valueChanged;
            }

            // Gray out parameters when not used.
            private void VerifyParametersDisplay()
            {
                // Recomputes which grid rows and panel labels are visible from the current Enable,
                // Mode, Mode9620 and AntennaRotationMode values. Called after every change and
                // every poll.
                bool isEnabled = (OnOff)settingsRemoteControl["Enable"].Value == OnOff.On;
                // The three mode flags are mutually exclusive, so at most one of the Position,
                // Speed and Trajectory row pairs is visible.
                bool isPosition = (RemoteControlSettings.Modes)settingsRemoteControl["Mode"].Value == RemoteControlSettings.Modes.Position;
                bool isTrajectory = (RemoteControlSettings.Modes)settingsRemoteControl["Mode"].Value == RemoteControlSettings.Modes.Trajectory;
                bool isSpeed = (RemoteControlSettings.Modes)settingsRemoteControl["Mode"].Value == RemoteControlSettings.Modes.Speed;
                // Variable mode shows FrequencyCarrier; FM mode below shows Deviation and
                // FrequencyFM instead.
                bool isModeRadarTransmitter = (RemoteControlSettings.Modes9620)settingsRemoteControl["Mode9620"].Value == RemoteControlSettings.Modes9620.Variable;
                bool isModeRadarTransmitterFM = (RemoteControlSettings.Modes9620)settingsRemoteControl["Mode9620"].Value == RemoteControlSettings.Modes9620.FM;
                // The speed row is shown for Manual or Scan_Track rotation and hidden for every
                // other rotation mode.
                bool isModeRadarSynchronizer = ((RemoteControlSettings.AntennaRotationModes)settingsRemoteControl["AntennaRotationMode"].Value == RemoteControlSettings.AntennaRotationModes.Manual) ||
                        ((RemoteControlSettings.AntennaRotationModes)settingsRemoteControl["AntennaRotationMode"].Value == RemoteControlSettings.AntennaRotationModes.Scan_Track);

                // These rows follow Enable and Mode alone, overriding the remoteControlTable
                // choice made in InitializeRemoteControlParameter. For example, Enable on with
                // Mode Speed shows Mode, Speed_X and Speed_Y.
                settingsRemoteControl["Mode"].Visible = isEnabled;
                settingsRemoteControl["Position_X"].Visible = isEnabled && isPosition;
                settingsRemoteControl["Position_Y"].Visible = isEnabled && isPosition;
                settingsRemoteControl["Speed_X"].Visible = isEnabled && isSpeed;
                settingsRemoteControl["Speed_Y"].Visible = isEnabled && isSpeed;
                settingsRemoteControl["Pattern"].Visible = isEnabled && isTrajectory;
                settingsRemoteControl["Speed"].Visible = isEnabled && isTrajectory;  
                
                // The board flag or standalone mode is still required, so a row cannot reappear
                // for a board that is absent.
                if(isModeRadarTransmitter && (radarTransmitter || isStandAlone))
                    this.settingsRemoteControl["FrequencyCarrier"].Visible = true;
                else
                    this.settingsRemoteControl["FrequencyCarrier"].Visible = false;
                
                // Deviation and FrequencyFM share the same condition, so they are always shown or
                // hidden together.
                if(isModeRadarTransmitterFM && (radarTransmitter || isStandAlone))
                    this.settingsRemoteControl["Deviation"].Visible = true;
                else
                    this.settingsRemoteControl["Deviation"].Visible = false;
                
                if(isModeRadarTransmitterFM && (radarTransmitter || isStandAlone))
                    this.settingsRemoteControl["FrequencyFM"].Visible = true;
                else
                    this.settingsRemoteControl["FrequencyFM"].Visible = false;

                // For example, Manual rotation with the synchronizer present shows the speed row,
                // while Auto-style modes outside the two listed hide it.
                if (isModeRadarSynchronizer && (radarSynchronizer || isStandAlone))
                    this.settingsRemoteControl["AntennaRotationSpeed"].Visible = true;
                else
                    this.settingsRemoteControl["AntennaRotationSpeed"].Visible = false;

                // Remote mode is being used. Location of Remote Control input must be present on module panel.
                this.textXOutputRemoteOn.IsVisible = isEnabled;
                // The "On" and "Off" output labels are exact opposites driven by Enable, replacing
                // the remoteControlTable-based choice made at start-up.
                this.textYOutputRemoteOn.IsVisible = isEnabled;
                this.textXOutputRemoteOff.IsVisible = !isEnabled;
                this.textYOutputRemoteOff.IsVisible = !isEnabled;

                // The segment objects are optional; when X9635 is null, all five segment updates
                // are skipped.
                if (segmentInputX9635 != null)
                {
                    this.segmentInputX9635.IsVisible = isEnabled;
                    this.segmentInputY9635.IsVisible = isEnabled;
                    this.segmentInputY9632.IsVisible = !isEnabled;
                    this.segmentInputX9632_1.IsVisible = !isEnabled;
                    this.segmentInputX9632_2.IsVisible = !isEnabled;
                }
            }

            /// <summary>
            /// Handler for all 21 subscribed settings. It checks and sends the changed value, sends
            /// Speed as well when Pattern changes, recomputes visibility, and repaints when Enable
            /// changes.
            /// </summary>
            protected virtual void OnSettingsChanged(Object sender, EventArgs args)
            {
                // To prevent racing conditions on start up.
                if (settingsRemoteControl != null)
                {
                    // The cast assumes every subscribed event carries SettingEventArgs; any other
                    // args type would throw here.
                    VerifyRemoteSettingsFormat((SettingEventArgs)args);

                    // A Pattern change also writes Speed, so the device receives both values; this
                    // write ignores the board flags.
                    if (!isStandAlone && ((SettingEventArgs)args).Setting.PropertyName == "Pattern")
                        remoteControlIO.Write("Speed");

                    // Visibility is updated after the write, so a Mode or Enable change shows its
                    // rows at once.
                    VerifyParametersDisplay();

                    // Only Enable changes the panel labels and segments, so only Enable triggers a
                    // full repaint.
                    if (((SettingEventArgs)args).Setting.PropertyName == "Enable")
                        this.Refresh();
                }
            }

            // Write all data to apr table.
            public virtual void WriteSettings()
            {
                // Sends every setting at once through remoteControlIO.WriteAll. Nothing happens
                // before initialisation or in standalone mode.
                if (settingsRemoteControl != null && !isStandAlone)
                    remoteControlIO.WriteAll(); 
            }

            // Each RemoteControlFrm must know its board type
            public bool DualChannelSampler
            {
                // Read-only views of the board flags set in InitializeRemoteControlParameter.
                get { return dualChannelSampler; }
            }

            public bool RadarSynchronizer
            {
                get { return radarSynchronizer; }
            }

            public bool RadarTransmitter
            {
                get { return radarTransmitter; }
            }


            /// <summary>
            /// Keeps the dock panel the same size as the client area after every resize.
            /// </summary>
            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                try
                {
                    // Resizes may arrive before the dock panel exists or has a handle, so both are
                    // checked first.
                    if (mDockPanel != null && mDockPanel.Created)
                        mDockPanel.Size = this.ClientSize;
                }
                catch (Exception ex) { Trace.WriteLine(ex.ToString()); }
            }


			/// <summary>
			/// This function resets both main form menu and config buttons and all display views
			/// </summary>
			public virtual void ResetSystem()
			{
				//set all display properties to their default values
                settingsRemoteControl.ApplyDefaultValues();
				
				//delete all inserted probes
				foreach(DISP disp in mDisplayList.Keys)
				{
					// Probe slots 0, 1 and 2 are deleted on every document, and any probe still
					// being dragged is released. ApplyDefaultValues above needs
					// settingsRemoteControl to be non-null.
					mDisplayList[disp].PanelControl.DeleteProbe(0);
					mDisplayList[disp].PanelControl.DeleteProbe(1);
					mDisplayList[disp].PanelControl.DeleteProbe(2);
					mDisplayList[disp].PanelControl.ReleaseDragingProbe();
				}
			}


			/// <summary>
			/// Shows the connection mode and the RTS address in the status bar
			/// </summary>
			public void SetStatusBarText(ModuleConnectionMode aConnectionMode,string asIpRts)
			{
				// Both values are stored before the panels are updated, so they stay consistent if
				// the translation call throws.
				mConnectionMode = aConnectionMode;
				mIpRts = asIpRts;

				// The connection panel shows the translated description of the mode.
				this.mPanelCon.Text = LVDescGetter.GetTranslateDesc(aConnectionMode);

				// With no connection the address panel is blanked, even though mIpRts still holds
				// the given address.
				if(aConnectionMode == ModuleConnectionMode.ModnCon_None)
					this.mPanelIpRts.Text = "";
				else
					this.mPanelIpRts.Text = asIpRts;
			}

			//--------------------------------------------------------
			//	Public Interface
			//--------------------------------------------------------

			public	void	setWaitCursor()
			{
				// Sets the wait cursor just before an instrument is started.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;;
			}
			#endregion
		#endregion

		#region Protected
		/// <summary>
		/// Starts the radar display instrument, resolved from an assembly-qualified type name.
		/// Type.GetType returns null if that assembly cannot be found.
		/// </summary>
		protected void	StartRadarDisplay()
		{
			setWaitCursor();
			// The instrument is started on the module that is current when the call is made.
			RadarApp.GetApp().CurrentModule.StartInstrument(System.Type.GetType("RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplay, LVRadarDisplay"));
		}

        /// <summary>
        /// Launches the Scope instrument
        /// </summary>
        protected void StartScope()
        {
            // Same pattern as StartRadarDisplay, for the oscilloscope type.
            this.setWaitCursor();
            RadarApp.GetApp().CurrentModule.StartInstrument(System.Type.GetType("RaltaLia.Instruments.Scope.Scope, Scope"));
        }

		/// <summary>
		/// Dispatches menu clicks by the id set through mIdProvider in InitializeBasicComponents.
		/// Ids not matched here, such as Help.ContentAndIndex, Tools.Options or View.Settings, go
		/// to the base class.
		/// </summary>
		protected override void	OnMenuItemClick(Object sender, EventArgs e)
		{
            // The cast assumes menu events carry LVModuleMenuEventArgs.
            string id = ((LVModuleMenuEventArgs)e).Id;
            // Any exception from a menu action is shown to the user as a message box instead of
            // being raised.
            try
            {
		    switch(id)
			{
				// New (via ResetSystem), the print commands and Exit reuse the same methods the
				// toolbar calls.
				case "Instruments.RadarDisplay":	    StartRadarDisplay();			    break;
                case "Instruments.Oscilloscope":        StartScope();                       break;
				case "File.New":						ResetSystem();						break;
				case "File.PrintSetup":					this.DoFilePrintSetup();			break;
                case "File.PrintPreview":               this.DoFilePrintPreview();          break;
                case "File.Print":                      this.DoFilePrint();                 break;
				case "File.Exit":						Close();							break;

				// Every active document is fitted here. The toolbar version stops after the first
				// active one.
				case "View.Home":						foreach(DISP disp in mDisplayList.Keys)
															if(mDisplayList[disp].IsActiveDocument)
																mDisplayList[disp].AutoFitDrawing();
														break;

				// The status bar and its menu check mark are flipped together, so they stay in
				// step.
				case "View.StatusBar":					if(mStatusBar.Visible)
														{
															mStatusBar.Visible = false;
															mMenuItemViewSB.Checked = false;
														}
														else
														{
															mStatusBar.Visible = true;
															mMenuItemViewSB.Checked = true;
														}
														break;

				// The probe bar is shown or hidden in step with its check mark; mProbeToolBar must
				// exist, which requires LoadProbeToolBar to have run.
				case "View.InstrumentProbeBar":			if (this.mProbeToolBar.Visible==true)
                                                        {
                                                            this.mProbeToolBar.Hide();
                                                            mMenuItemViewInstrPB.Checked = false; 
                                                        }
                                                        else
                                                        {
                                                            this.mProbeToolBar.Show();
                                                            mMenuItemViewInstrPB.Checked = true;
                                                        }
                                                        break;

                // The remote settings panel is toggled by its IsHidden state; this entry is only
                // enabled after InitializeRemoteControlParameter has built the panel.
                case "View.SettingsRemoteControl":  if (settingsRemoteControlPanel.IsHidden)
                                                    {
                                                        settingsRemoteControlPanel.Show();
                                                        mMenuItemViewRemCtrlSettings.Checked = true;
                                                    }
                                                    else
                                                    {
                                                        settingsRemoteControlPanel.Hide();
                                                        mMenuItemViewRemCtrlSettings.Checked = false;
                                                    }
                                                        break;

				// Like Home, this steps back the view of every active document.
				case "View.PreviousView":				foreach(DISP disp in mDisplayList.Keys)
															if(mDisplayList[disp].IsActiveDocument)
																mDisplayList[disp].PreviousView();
														break;

				case "View.Mode.PanSelect":				SetPanMode();						break;
				case "View.Mode.Zoom":					SetZoomMode();						break;
				case "View.Mode.ZoomWindow":			SetZoomWindowMode();				break;

				// The tools entry hands off to the application object to start the administrator.
				case "Tools.LVRtsAdministrator":		RadarApp.GetApp().StartRtmAdmin();			break;

				// Opens the home page in a browser through the application object.
				case "Help.HomePage":					RadarApp.GetApp().OpenBrowser("http://www.raltalia.example");  break;
                case "Help.AboutLVRts":                 mAboutForm.ShowDialog();            break;
                // The product name and version are read from the executing assembly's file version
                // information.
                case "Help.Update":                     FileVersionInfo fileVerInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                                                        // The update check is passed the product name with
                                                        // the "_Basic" suffix and the product version.
                                                        SoftwareUpdaterClient.LVSoftwareUpdater.CheckForUpdate(true, fileVerInfo.ProductName+"_Basic", fileVerInfo.ProductVersion);
                                                        break;
                // The mail subject and body come from two localized text keys of this assembly.
                case "Help.ContactTechSupport":         RadarApp.GetApp().OpenEmailClient("support@zallevia.example", null, null,
                                                        LVLanguage.GetText("LKEY_16",Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_17",Assembly.GetExecutingAssembly()));
                                                        break;
				// Unmatched ids go to the base handler, still inside the try block.
				default:								base.OnMenuItemClick(sender, e);	break;
			}
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
		}

        /// <summary>
        /// Handles toolbar buttons click
        /// </summary>
		protected virtual void	OnToolBarButtonClick(Object sender, ToolBarButtonClickEventArgs e)
		{
            // Toolbar dispatch is keyed by the button Tag string set in InitializeBasicComponents.
            // Unknown tags are ignored, and unlike the menu there is no catch.
            switch (e.Button.Tag as string)
            {
                // The toolbar has its own Home, PreviousView, Pan, Zoom, ZoomBox and Print
                // handling, matching the menu entries of the same names.
                case "New":             ResetSystem();                          break;

                // Fits only the first active document found, in dictionary order.
                case "Home":            foreach (DISP disp in mDisplayList.Keys)
						                    if (mDisplayList[disp].IsActiveDocument)
                                            {
							                    mDisplayList[disp].AutoFitDrawing();
							                    // This break leaves the foreach; the break below
							                    // leaves the switch.
							                    break;
                                            }
                                        break;
                case "Pan":             SetPanMode();                           break;
                case "Zoom":            SetZoomMode();                          break;
                case "ZoomBox":         SetZoomWindowMode();                    break;
                case "Print":           DoFilePrint();                          break;
                // Like Home, only the first active document steps back.
                case "PreviousView":    foreach (DISP disp in mDisplayList.Keys)
						                    if (mDisplayList[disp].IsActiveDocument)
                                            {
							                    mDisplayList[disp].PreviousView();
							                    break;
                                            }
                                        break;
                case "RadarDisplay":    StartRadarDisplay();                    break;
                case "ScopeCOM":        StartScope();                           break;
                // Probe only shows the bar; it never hides it, unlike the menu toggle.
                case "Probe":           this.mProbeToolBar.Show();              break;
            }
		}

		/// <summary>
		/// Switches every document to pan mode, then marks Pan in both the toolbar and the menu so
		/// exactly one of the three modes is selected.
		/// </summary>
		protected void	SetPanMode()
		{
			// Each document first releases a probe being dragged, so no drag carries over into the
			// new mode.
			foreach(DISP disp in this.mDisplayList.Keys)
			{
				mDisplayList[disp].PanelControl.ReleaseDragingProbe();
				mDisplayList[disp].PanMode();
			}

			// The three mode setters keep the toolbar push states and the menu check marks as a
			// one-of-three choice.
			mTBBtnPan.Pushed = true;
			mTBBtnZoom.Pushed = false;
			mTBBtnZoomBox.Pushed = false;

			mMenuItemViewModePS.Checked = true;
			mMenuItemViewModeZoom.Checked = false;
			mMenuItemViewModeZW.Checked = false;
		}

		/// <summary>
		/// Same sequence as SetPanMode, selecting zoom mode.
		/// </summary>
		protected void	SetZoomMode()
		{
			foreach(DISP disp in this.mDisplayList.Keys)
			{
				mDisplayList[disp].PanelControl.ReleaseDragingProbe();
				mDisplayList[disp].ZoomMode();
			}

			mTBBtnPan.Pushed = false;
			mTBBtnZoom.Pushed = true;
			mTBBtnZoomBox.Pushed = false;

			mMenuItemViewModePS.Checked = false;
			mMenuItemViewModeZoom.Checked = true;
			mMenuItemViewModeZW.Checked = false;
		}

		/// <summary>
		/// Same sequence as SetPanMode, selecting zoom-window mode.
		/// </summary>
		protected void	SetZoomWindowMode()
		{
			foreach(DISP disp in this.mDisplayList.Keys)
			{
				mDisplayList[disp].PanelControl.ReleaseDragingProbe();
				mDisplayList[disp].ZoomWindowMode();
			}

			mTBBtnPan.Pushed = false;
			mTBBtnZoom.Pushed = false;
			mTBBtnZoomBox.Pushed = true;

			mMenuItemViewModePS.Checked = false;
			mMenuItemViewModeZoom.Checked = false;
			mMenuItemViewModeZW.Checked = true;
		}

		/// <summary>
		/// Stops polling, waits for the poll thread, detaches and hides the form, then disposes the
		/// application object.
		/// </summary>
		protected virtual void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// we are started with a new module over there, so don't close us
			if(this.mnewSession)
				return;

            // The poll thread is stopped and joined before the application object is disposed
            // below. Join can wait up to one poll interval.
            allowRemoteParameterReading = false;
            // The thread is null when polling was never started, and then no wait is needed.
            if (threadReadRemoteControl != null)
                threadReadRemoteControl.Join();
			// sanity
			RadarApp.GetApp().MainForm = null;
			// MainForm is cleared before hiding, so nothing reaches this form through the
			// application object while it is being disposed.
			Hide();
            // The application object is disposed last, after the poll thread can no longer queue
            // reads.
            RadarApp.GetApp().Dispose();
		}

        /// <summary>
        /// Disposes the probe bar, every document held in mDisplayList and the settings panel,
        /// skipping any that are null.
        /// </summary>
        protected virtual void disposePanel()
        {
            // The probe bar exists only after LoadProbeToolBar, hence the null check.
            if (this.mProbeToolBar != null)
                this.mProbeToolBar.Dispose();

            // Null entries in mDisplayList are skipped. The entries are disposed but not removed
            // from the dictionary.
            foreach (DISP disp in mDisplayList.Keys)
            {
                if (mDisplayList[disp] != null)
                    mDisplayList[disp].Dispose();
            }

            if (settingsRemoteControlPanel != null)
                settingsRemoteControlPanel.Dispose();
        }
				
		/// <summary>
		/// Fills the About form's title, product name, version and year from localized text and the
		/// application settings.
		/// </summary>
		protected void TranslateAboutDialog()
		{
            mAboutForm.Title = LVLanguage.GetText("LKEY_223",
                    Assembly.GetExecutingAssembly());
            mAboutForm.SoftName = LVLanguage.GetText("LKEY_108",
                    Assembly.GetExecutingAssembly());

			// The cast assumes the application settings object is an LVRtsSettings.
			LVRtsSettings appSettings = (LVRtsSettings) RadarApp.GetApp().Settings;
            mAboutForm.Version = (string)appSettings[LVRtsSettings.Setting.Version].Value;

            // Both years are unboxed as int and must be stored as ints.
            int fromYear = (int)appSettings[LVRtsSettings.Setting.FromYear].Value;
            int toYear = (int)appSettings[LVRtsSettings.Setting.ToYear].Value;

            // A negative start year means only the end year is shown; otherwise the text is
            // "start, end" with a comma and a space.
            if (fromYear < 0)
                mAboutForm.Year = toYear + "";
            else
                mAboutForm.Year = fromYear + ", " + toYear;
		}
		/// <summary>
		/// Shows page setup for the shared print document. Margins cannot be edited, so the zero
		/// margins from the constructor stay.
		/// </summary>
		protected void	DoFilePrintSetup()
		{
			PageSetupDialog dialog = new PageSetupDialog();
            // The minimum margins are zero to match the document's own zero margins.
            dialog.MinMargins = new Margins(0, 0, 0, 0);
            dialog.AllowMargins = false;
            dialog.Document = printDocument;
			dialog.ShowDialog();
		}
		/// <summary>
		/// Shows a preview of the shared document with two pages side by side.
		/// </summary>
		protected void	DoFilePrintPreview()
		{
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.Document = printDocument;
            printDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
            // Two columns and one row lay out two pages across the preview.
            dialog.PrintPreviewControl.Columns = 2;
            dialog.PrintPreviewControl.Rows = 1;

            dialog.FormBorderStyle = FormBorderStyle.Fixed3D;
            // The preview is maximized if this form is maximized; otherwise it takes this form's
            // size, placed at 20,20 on the screen.
            if (this.WindowState == FormWindowState.Maximized)
                dialog.WindowState = FormWindowState.Maximized;
            else
                dialog.SetBounds(20, 20, this.Width, this.Height);
            dialog.ShowDialog();
		}

        // Used to visualize all modules bits and not just the parameters used in the selected module.
        public void AddMenuItems()
        {
            // This is the only place that enables the remote-control settings entry, which
            // InitializeBasicComponents leaves disabled.
            this.mMenuItemViewRemCtrlSettings.Enabled = true;
        }
		/// <summary>
		/// Prints the shared document after the user accepts the print dialog.
		/// </summary>
		protected void	DoFilePrint()
		{
			PrintDialog printDialog = new PrintDialog();
			printDialog.Document = printDocument;
			printDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document

			// Cancelling the dialog prints nothing.
			if(printDialog.ShowDialog() == DialogResult.OK)
			{
				printDocument.Print();
			}
		}

        /// <summary>
        /// Draws one page: the logo at the top right of the computed bounds, then every active
        /// document on the same page. It never requests a second page.
        /// </summary>
        protected virtual void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            RectangleF bounds;
            // If the graphics clip is larger than the page, the margin bounds are used; otherwise
            // the clip size minus the margin offset is used.
            if (e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width ||
                e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height)
            {
                // With zero margins this equals the whole page.
                bounds = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
            }
            else
            {
                // For example, a clip of 800 by 1100 with margins at 0,0 gives bounds of 800 by
                // 1100.
                bounds = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top,
                    e.Graphics.VisibleClipBounds.Width - e.MarginBounds.Left,
                    e.Graphics.VisibleClipBounds.Height - e.MarginBounds.Top);
            }

            // The logo comes from a resource of the GUI components library.
            Bitmap bmp = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;
            // The aspect ratio keeps the logo's proportions when it is drawn 150 units wide.
            float ratio = (float)bmp.Width / (float)bmp.Height;
            // For example, a 300 by 100 bitmap has ratio 3, so it is drawn 150 wide and 50 high,
            // 25 units from the top.
            e.Graphics.DrawImage(bmp, bounds.Width - (bmp.Width + 20),
                25, 150, 150 / ratio);
            
            // Every non-null active document draws onto this same page, in dictionary order.
            foreach (DISP disp in mDisplayList.Keys)
            {
                if (mDisplayList[disp] != null && mDisplayList[disp].IsActiveDocument)
                {
                    mDisplayList[disp].PrintDocument(e, this as Control);
                }
            }
            // Printing always stops after this page.
            e.HasMorePages = false;
        }

        /// <summary>
        /// Creates the probe bar and sets its help topic. Until this runs, mProbeToolBar is null,
        /// and the probe menu and toolbar actions would fail.
        /// </summary>
        protected virtual void LoadProbeToolBar()
        {
            this.mProbeToolBar = new LVProbeToolBar();
            // The help path is built the same way as for the About form.
            this.mProbeToolBar.HelpNamespace = GetProgramFilesX86Dir()
                    + @"\Zallevia Didactic\Helps\LVRTS0.chm";
            this.mProbeToolBar.HelpNavigator = HelpNavigator.Topic;
            this.mProbeToolBar.HelpKeyword = @"Html\Probes bar.htm";
            this.mProbeToolBar.HelpFileName = "LVRTS0.chm";
            // Owned forms are minimized, restored and closed along with their owner and stay in
            // front of it.
            this.AddOwnedForm(this.mProbeToolBar);
        }

        // Be careful, mProbeToolBar only available after this call
        protected virtual void OnLoad(object sender, EventArgs e)
        {
            // Docks every document first, then the settings panel, then fits each drawing only
            // once all of them are docked.
            foreach (DISP disp in mDisplayList.Keys)
            {
                mDisplayList[disp].Show(mDockPanel);
            }
            // The settings panel exists only after InitializeRemoteControlParameter, so it is
            // shown only then.
            if (settingsRemoteControl != null)
            {
                settingsRemoteControlPanel.Show(mDockPanel);
            }

            // The first-time fit runs after every document has been docked in mDockPanel.
            foreach (DISP disp in mDisplayList.Keys)
            {
                mDisplayList[disp].AutoFitDrawingFirstTime();
            }

            // Sets flag in RTT to receive radar signal in LVRadarDisplay
            ((IIo)RadarApp.GetApp().CurrentModule.AcqFactory.GetInstanceOf(typeof(IRtmController))).Write(RtmParameter.RTT_DISPLAY_SIMULATION, 1u);
        }

        /// <summary>
        /// Sets each menu label from a localized key of the executing assembly, overwriting the
        /// English defaults set in InitializeBasicComponents.
        /// </summary>
        protected void TranslateMenu()
        {
            // Each key is looked up in the executing assembly, which is the assembly that holds
            // this class.
            mMenuItemFileNew.Text = LVLanguage.GetText("RestoreDefaultSettings",
                                    Assembly.GetExecutingAssembly());
            mMenuItemFilePrintSetup.Text = LVLanguage.GetText("PrintSetupFileMenuLabel",
                                    Assembly.GetExecutingAssembly());
            mMenuItemFilePrintPreview.Text = LVLanguage.GetText("PrintPreviewFileMenuLabel",
                                    Assembly.GetExecutingAssembly());
            mMenuItemFilePrint.Text = LVLanguage.GetText("PrintFileMenuLabel",
                                    Assembly.GetExecutingAssembly());
            mMenuItemFileExit.Text = LVLanguage.GetText("Exit",
                                    Assembly.GetExecutingAssembly());
            mMenuItemView.Text = LVLanguage.GetText("View",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewHome.Text = LVLanguage.GetText("Home",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewPrev.Text = LVLanguage.GetText("PreviousView",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewSB.Text = LVLanguage.GetText("StatusBar",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewInstrPB.Text = LVLanguage.GetText("ProbeBar",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewStgns.Text = LVLanguage.GetText("Settings",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewRemCtrlSettings.Text = LVLanguage.GetText("RemoteControlSettings",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewSchemasCD.Text = LVLanguage.GetText("RTMConnections",
                                    Assembly.GetExecutingAssembly());
            mMenuItemContactTechSupport.Text = LVLanguage.GetText("ContactTechnicalSupport",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewMode.Text = LVLanguage.GetText("ViewMode",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewModePS.Text = LVLanguage.GetText("PanSelect",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewModeZoom.Text = LVLanguage.GetText("Zoom",
                                    Assembly.GetExecutingAssembly());
            mMenuItemViewModeZW.Text = LVLanguage.GetText("ZoomWindow",
                                    Assembly.GetExecutingAssembly());
            mMenuItemHelpCnt.Text = LVLanguage.GetText("ContentAndIndex",
                                    Assembly.GetExecutingAssembly());
            mMenuItemFile.Text = LVLanguage.GetText("File",
                                    Assembly.GetExecutingAssembly());
            mMenuItemInstrRD.Text = LVLanguage.GetText("RadarDisplay",
                                    Assembly.GetExecutingAssembly());
            mMenuItemHomepage.Text = LVLanguage.GetText("VisitHomePage",
                                    Assembly.GetExecutingAssembly());
            mMenuItemHelpUpdate.Text = LVLanguage.GetText("CheckForUpdate",
                                    Assembly.GetExecutingAssembly());
            mMenuItemHelp.Text = LVLanguage.GetText("Help",
                                    Assembly.GetExecutingAssembly());
            mMenuItemInstrOsc.Text = LVLanguage.GetText("Oscilloscope",
                                    Assembly.GetExecutingAssembly());
            mMenuItemToolsOpt.Text = LVLanguage.GetText("Options",
                                    Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Builds the dock panel, menus, toolbar buttons, status panels and providers. It needs the
        /// components container from InitializeComponent and the About form from the constructor.
        /// </summary>
        protected void InitializeBasicComponents()
        {
            // The dock panel is created here but not added to Controls in this method.
            mDockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();

            // Every menu item field is created before any is configured, so the AddRange calls
            // below never receive null.
            mMainMenu = new LVModuleMenu();
            this.mMenuItemFile = new MenuItem();
            mMenuItemFileNew = new MenuItem();
            mMenuItemFilePrintSetup = new MenuItem();
            mMenuItemFilePrintPreview = new MenuItem();
            mMenuItemFilePrint = new MenuItem();
            mMenuItemFileExit = new MenuItem();
            this.mMenuItemView = new MenuItem();
            mMenuItemViewHome = new MenuItem();
            mMenuItemViewPrev = new MenuItem();
            mMenuItemViewSB = new MenuItem();
            mMenuItemViewInstrPB = new MenuItem();
            mMenuItemViewStgns = new MenuItem();
            mMenuItemViewRemCtrlSettings = new MenuItem();
            mMenuItemViewSchemas = new MenuItem();
            mMenuItemViewSchemasCD = new MenuItem();
            mMenuItemViewMode = new MenuItem();
            mMenuItemViewModePS = new MenuItem();
            mMenuItemViewModeZoom = new MenuItem();
            mMenuItemViewModeZW = new MenuItem();
            this.mMenuItemInstrRD = new MenuItem();
            this.mMenuItemTools = new MenuItem();
            this.mMenuItemToolsOpt = new MenuItem();
            this.mMenuItemToolsLVRtsAdm = new MenuItem();
            this.mMenuItemHelp = new MenuItem();
            this.mMenuItemHelpCnt = new MenuItem();
            this.mMenuItemHelpUpdate = new MenuItem();
            this.menuItemSep1 = new MenuItem();
            this.menuItemSep2 = new MenuItem();
            this.menuItemSep3 = new MenuItem();
            this.menuItemSep4 = new MenuItem();
            this.menuItemSep5 = new MenuItem();
            this.menuItemSep6 = new MenuItem();
            this.menuItemSep7 = new MenuItem();
            this.menuItemHelpSep1 = new MenuItem();
            this.menuItemToolsSep1 = new MenuItem();
            this.menuItemToolsSep2 = new MenuItem();
            this.mMenuItemHelpAbout = new MenuItem();
            this.mMenuItemContactTechSupport = new MenuItem();
            this.mMenuItemLogoZallevia = new MenuItem();
            mMenuItemInstrOsc = new MenuItem();
            mMenuItemInstr = new MenuItem();
            this.mMenuItemHomepage = new MenuItem();

            mTBBtnPrint = new ToolBarButton();
            mTBSeparator = new ToolBarButton();
            mTBBtnPan = new ToolBarButton();
            mTBBtnZoom = new ToolBarButton();
            mTBBtnZoomBox = new ToolBarButton();

            mTBSeparator2 = new ToolBarButton();

			mTBBtnHome = new ToolBarButton();
			mTBBtnPreviousZoom = new ToolBarButton();

			mTBSeparator3 = new ToolBarButton();

			mTBBtnProbe = new ToolBarButton();
            mTBBtnScope = new ToolBarButton();
            mTBBtnRadar = new ToolBarButton();

			this.mStatusBar = new LVStatusBar();
			mPanelInfo = new StatusBarPanel();
			mPanelIpRts = new StatusBarPanel();
			mPanelCon = new StatusBarPanel();

            this.mToolBar = new LVToolBar();

            // The id provider gives each menu item the string that OnMenuItemClick switches on.
            mIdProvider = new LVIdPropertyProvider(this.components);

            // The language provider and image list join the components container, so Dispose
            // releases them with it.
            mLanguageProvider = new LVLanguagePropertyProvider(this.components);

            // The toolbar ImageIndex values below index into this list.
            mTBImageList = new System.Windows.Forms.ImageList(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.mPanelInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPanelIpRts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPanelCon)).BeginInit();
            // Layout is suspended while the properties below are set.
            this.SuspendLayout();
            // 
            // menuItemSep1
            // 
            this.menuItemSep1.Index = 1;
            // Separators are plain menu items with "-" as text; each Index sets its position
            // within the parent menu.
            this.menuItemSep1.Text = "-";
            // 
            // menuItemSep2
            // 
            this.menuItemSep2.Index = 2;
            this.menuItemSep2.Text = "-";
            // 
            // menuItemSep3
            // 
            this.menuItemSep3.Index = 3;
            this.menuItemSep3.Text = "-";
            // 
            // menuItemSep4
            // 
            this.menuItemSep4.Index = 4;
            this.menuItemSep4.Text = "-";
            // 
            // menuItemSep5
            // 
            this.menuItemSep5.Index = 5;
            this.menuItemSep5.Text = "-";
            // 
            // menuItemSep6
            // 
            this.menuItemSep6.Index = 6;
            this.menuItemSep6.Text = "-";
            // 
            // menuItemSep7
            // 
            this.menuItemSep7.Index = 7;
            this.menuItemSep7.Text = "-";
            // 
            // menuItemHelpSep1
            // 
            this.menuItemHelpSep1.Index = 1;
            this.menuItemHelpSep1.Text = "-";
            // 
            // menuItemToolsSep1
            // 
            this.menuItemToolsSep1.Index = 1;
            this.menuItemToolsSep1.Text = "-";
            // 
            // menuItemToolsSep2
            // 
            this.menuItemToolsSep2.Index = 2;
            this.menuItemToolsSep2.Text = "-";

            // Initialize the About Form Location.
            this.mAboutForm.Location = new System.Drawing.Point(723, 393);

            // The help namespace of the inherited help provider is cleared.
            this.mHelpProvider.HelpNamespace = "";


            // The main menu resolves item ids through mIdProvider.
            this.mMainMenu.IdProvider = this.mIdProvider;
            // Menu order: File, View, Instruments, Tools, Help, then the owner-drawn logo item.
            this.mMainMenu.MenuItems.AddRange(new MenuItem[] {
                                                                 this.mMenuItemFile,
                                                                 this.mMenuItemView,
                                                                 this.mMenuItemInstr,
                                                                 this.mMenuItemTools,
                                                                 this.mMenuItemHelp,
                                                                 this.mMenuItemLogoZallevia});
            // 
            // mMenuItemFile
            // 
            mIdProvider.SetId(this.mMenuItemFile, "File");
            // Index matches the position given in AddRange.
            this.mMenuItemFile.Index = 0;
            this.mMenuItemFile.MenuItems.AddRange(new MenuItem[] {
                                                                     this.mMenuItemFileNew,
                                                                     this.menuItemSep1,
                                                                     this.mMenuItemFilePrintSetup,
                                                                     this.mMenuItemFilePrintPreview,
                                                                     this.mMenuItemFilePrint,
                                                                     this.menuItemSep5,
                                                                     this.mMenuItemFileExit});
            this.mMenuItemFile.Text = "File";
            mLanguageProvider.SetTranslationID(this.mMenuItemFile, "File");

            //Homepage menu item
            mIdProvider.SetId(this.mMenuItemHomepage, "Help.HomePage");
            // Index 2 places the home page link after the contents entry and its separator in the
            // Help menu.
            this.mMenuItemHomepage.Index = 2;
            this.mMenuItemHomepage.Text = "Visit our Website";
            mLanguageProvider.SetTranslationID(this.mMenuItemHomepage, "VisitHomePage");

            mIdProvider.SetId(this.mMenuItemFileNew, "File.New");
            this.mMenuItemFileNew.Index = 0;
            this.mMenuItemFileNew.Text = "Restore Default Settings";
            mLanguageProvider.SetTranslationID(this.mMenuItemFileNew, "RestoreDefaultSettings");

            // Separator buttons have no Tag, so clicks on them match no case in
            // OnToolBarButtonClick.
            this.mTBSeparator.Name = "mTBSeparator";
            this.mTBSeparator.Style = ToolBarButtonStyle.Separator;

            this.mTBSeparator2.Name = "mTBSeparator2";
            this.mTBSeparator2.Style = ToolBarButtonStyle.Separator;

            // Home uses image 7 and PreviousView image 8 from mTBImageList.
            this.mTBBtnHome.ImageIndex = 7;
            this.mTBBtnHome.Name = "mTBBtnHome";
            // Tag values must match the case strings in OnToolBarButtonClick exactly.
            this.mTBBtnHome.Tag = "Home";
            this.mTBBtnHome.ToolTipText = "Home";

            this.mTBBtnPreviousZoom.ImageIndex = 8;
            this.mTBBtnPreviousZoom.Name = "mTBBtnPreviousZoom";
            this.mTBBtnPreviousZoom.Tag = "PreviousView";
            this.mTBBtnPreviousZoom.ToolTipText = "Previous View";

            this.mTBSeparator3.Name = "mTBSeparator3";
            this.mTBSeparator3.Style = ToolBarButtonStyle.Separator;

            // The scope button's tag "ScopeCOM" leads to StartScope, and "RadarDisplay" leads to
            // StartRadarDisplay.
            this.mTBBtnScope.ImageIndex = 10;
            this.mTBBtnScope.Name = "mTBBtnScope";
            this.mTBBtnScope.Tag = "ScopeCOM";
            this.mTBBtnScope.ToolTipText = "Oscilloscope";

            this.mTBBtnRadar.ImageIndex = 11;
            this.mTBBtnRadar.Name = "mTBBtnRadar";
            this.mTBBtnRadar.Tag = "RadarDisplay";
            this.mTBBtnRadar.ToolTipText = "Radar Display";


            // The three print entries share Print Setup, Preview and Print ids, which
            // OnMenuItemClick routes to the print methods.
            mIdProvider.SetId(this.mMenuItemFilePrintSetup, "File.PrintSetup");
            this.mMenuItemFilePrintSetup.Index = 2;
            this.mMenuItemFilePrintSetup.Tag = "";
            this.mMenuItemFilePrintSetup.Text = "Print Setup...";
            mLanguageProvider.SetTranslationID(this.mMenuItemFilePrintSetup, "PrintSetupFileMenuLabel");
            mIdProvider.SetId(this.mMenuItemFilePrintPreview, "File.PrintPreview");
            this.mMenuItemFilePrintPreview.Index = 3;
            this.mMenuItemFilePrintPreview.Tag = "";
            this.mMenuItemFilePrintPreview.Text = "Print Preview";
            mLanguageProvider.SetTranslationID(this.mMenuItemFilePrintPreview, "PrintPreviewFileMenuLabel");
            mIdProvider.SetId(this.mMenuItemFilePrint, "File.Print");
            this.mMenuItemFilePrint.Index = 4;
            this.mMenuItemFilePrint.Tag = "";
            this.mMenuItemFilePrint.Text = "Print...";
            mLanguageProvider.SetTranslationID(this.mMenuItemFilePrint, "PrintFileMenuLabel");
            mIdProvider.SetId(this.mMenuItemFileExit, "File.Exit");
            this.mMenuItemFileExit.Index = 6;
            this.mMenuItemFileExit.Text = "Exit";
            mLanguageProvider.SetTranslationID(this.mMenuItemFileExit, "Exit");
            // 
            // mMenuItemView
            // 
            mIdProvider.SetId(this.mMenuItemView, "View");
            // View menu order: Home, Previous, separator, status bar, probe bar, settings,
            // remote-control settings, separator, schemas, mode.
            this.mMenuItemView.Index = 1;
            this.mMenuItemView.MenuItems.AddRange(new MenuItem[] {
                                                                     this.mMenuItemViewHome,
                                                                     this.mMenuItemViewPrev,
                                                                     this.menuItemSep2,
                                                                     this.mMenuItemViewSB,
                                                                     this.mMenuItemViewInstrPB,
                                                                     this.mMenuItemViewStgns,
                                                                     this.mMenuItemViewRemCtrlSettings,
                                                                     this.menuItemSep7,
                                                                     this.mMenuItemViewSchemas,
                                                                     this.mMenuItemViewMode});
            this.mMenuItemView.Text = "View";
            mLanguageProvider.SetTranslationID(this.mMenuItemView, "View");
            mIdProvider.SetId(this.mMenuItemViewHome, "View.Home");
            this.mMenuItemViewHome.Index = 0;
            this.mMenuItemViewHome.Text = "Home";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewHome, "Home");
            mIdProvider.SetId(this.mMenuItemViewPrev, "View.PreviousView");
            this.mMenuItemViewPrev.Index = 1;
            this.mMenuItemViewPrev.Text = "Previous View";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewPrev, "PreviousView");
			mIdProvider.SetId(this.mMenuItemViewSB, "View.StatusBar");
			this.mMenuItemViewSB.Index = 3;
			this.mMenuItemViewSB.Text = "Status Bar";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewSB, "StatusBar");
			this.mMenuItemViewSB.Checked = true;
			mIdProvider.SetId(this.mMenuItemViewInstrPB, "View.InstrumentProbeBar");
			this.mMenuItemViewInstrPB.Index = 4;
			this.mMenuItemViewInstrPB.Text = "Instrument Probe Bar";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewInstrPB, "ProbeBar");
			mIdProvider.SetId(this.mMenuItemViewStgns, "View.Settings");
			this.mMenuItemViewStgns.Index = 5;
			this.mMenuItemViewStgns.Text = "Settings";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewStgns, "Settings");
            mIdProvider.SetId(this.mMenuItemViewRemCtrlSettings, "View.SettingsRemoteControl");
            this.mMenuItemViewRemCtrlSettings.Index = 6;
            this.mMenuItemViewRemCtrlSettings.Text = "Remote Control Settings";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewRemCtrlSettings, "RemoteCOntrolSettings");
            // This entry stays disabled until AddMenuItems runs from
            // InitializeRemoteControlParameter.
            this.mMenuItemViewRemCtrlSettings.Enabled = false;
            mIdProvider.SetId(this.mMenuItemViewSchemasCD, "View.Schemas.ConnectionDiagram");
            // The connection-diagram entry starts checked.
            this.mMenuItemViewSchemasCD.Index = 3;
            this.mMenuItemViewSchemasCD.Text = "RTM Connections";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewSchemasCD, "RTMConnections");
            this.mMenuItemViewSchemasCD.Checked = true;
            mIdProvider.SetId(this.mMenuItemViewMode, "View.Mode");
            // Index 9 is the last of the ten View entries. Its three children form the pan, zoom
            // and zoom-window choice.
            this.mMenuItemViewMode.Index = 9;
            this.mMenuItemViewMode.MenuItems.AddRange(new MenuItem[] {
                                                                         this.mMenuItemViewModePS,
                                                                         this.mMenuItemViewModeZoom,
                                                                         this.mMenuItemViewModeZW});
            this.mMenuItemViewMode.Text = "View Mode";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewMode, "ViewMode");
            mIdProvider.SetId(this.mMenuItemViewModePS, "View.Mode.PanSelect");
            this.mMenuItemViewModePS.Index = 0;
            this.mMenuItemViewModePS.Text = "Pan / Select";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewModePS, "PanSelect");
            // Pan / Select starts checked, matching the starting mode.
            this.mMenuItemViewModePS.Checked = true;
            mIdProvider.SetId(this.mMenuItemViewModeZoom, "View.Mode.Zoom");
            this.mMenuItemViewModeZoom.Index = 1;
            this.mMenuItemViewModeZoom.Text = "Zoom";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewModeZoom, "Zoom");
            mIdProvider.SetId(this.mMenuItemViewModeZW, "View.Mode.ZoomWindow");
            this.mMenuItemViewModeZW.Index = 2;
            this.mMenuItemViewModeZW.Text = "Zoom Window";
            mLanguageProvider.SetTranslationID(this.mMenuItemViewModeZW, "ZoomWindow");

            // 
            // mMenuItemLogoZallevia
            // 
            mIdProvider.SetId(this.mMenuItemLogoZallevia, "LogoZallevia");
            // The logo item is owner-drawn, so its text "A" is only a placeholder label.
            this.mMenuItemLogoZallevia.Index = 5;
            this.mMenuItemLogoZallevia.OwnerDraw = true;
            this.mMenuItemLogoZallevia.Text = "A";
            // 
            // mMenuItemInstrRD
            // 
            mIdProvider.SetId(this.mMenuItemInstrRD, "Instruments.RadarDisplay");
            this.mMenuItemInstrRD.Index = 1;
            this.mMenuItemInstrRD.Text = "Radar Display ...";
            mLanguageProvider.SetTranslationID(this.mMenuItemInstrRD, "RadarDisplay");

            mIdProvider.SetId(this.mMenuItemInstrOsc, "Instruments.Oscilloscope");
            this.mMenuItemInstrOsc.Index = 0;
            this.mMenuItemInstrOsc.Text = "Oscilloscope...";
            mLanguageProvider.SetTranslationID(this.mMenuItemInstrOsc, "LKEY_90");            
            // 
            // mMenuItemToolsOpt
            // 
            mIdProvider.SetId(this.mMenuItemToolsOpt, "Tools.Options");
            this.mMenuItemToolsOpt.Index = 0;
            this.mMenuItemToolsOpt.Text = "Options...";
            mLanguageProvider.SetTranslationID(this.mMenuItemToolsOpt, "Options");
            // 
            // mMenuItemHelp
            // 
            mIdProvider.SetId(this.mMenuItemHelp, "Help");
            this.mMenuItemHelp.Index = 4;
            this.mMenuItemHelp.MenuItems.AddRange(new MenuItem[] {
                                                                     this.mMenuItemHelpCnt,
                                                                     this.menuItemHelpSep1,
                                                                     this.mMenuItemHomepage,
                                                                     this.mMenuItemContactTechSupport,
                                                                     this.menuItemSep4,
                                                                     this.mMenuItemHelpUpdate,
                                                                     this.menuItemSep6,
                                                                     this.mMenuItemHelpAbout});
            this.mMenuItemHelp.Text = "Help";
            mLanguageProvider.SetTranslationID(this.mMenuItemHelp, "Help");
            mIdProvider.SetId(this.mMenuItemContactTechSupport, "Help.ContactTechSupport");
            this.mMenuItemContactTechSupport.Index = 3;
            this.mMenuItemContactTechSupport.Text = "Contact Technical Support";
            mLanguageProvider.SetTranslationID(this.mMenuItemContactTechSupport, "ContactTechnicalSupport");
            mIdProvider.SetId(this.mMenuItemHelpCnt, "Help.ContentAndIndex");
            this.mMenuItemHelpCnt.Index = 0;
            this.mMenuItemHelpCnt.Text = "Content and Index...";
            mLanguageProvider.SetTranslationID(this.mMenuItemHelpCnt, "ContentAndIndex");
            mIdProvider.SetId(this.mMenuItemHelpUpdate, "Help.Update");
            this.mMenuItemHelpUpdate.Index = 5;
            this.mMenuItemHelpUpdate.Text = "Check for Update";
            mLanguageProvider.SetTranslationID(this.mMenuItemHelpUpdate, "CheckForUpdate");

            // 
            // mTBBtnPan
            // 
            this.mTBBtnPan.ImageIndex = 4;
            // Pan, Zoom and ZoomBox use images 4, 5 and 6, and their tags select the mode setters.
            this.mTBBtnPan.Name = "mTBBtnPan";
            this.mTBBtnPan.Tag = "Pan";
            this.mTBBtnPan.ToolTipText = "Pan";
            // 
            // mTBBtnZoom
            // 
            this.mTBBtnZoom.ImageIndex = 5;
            this.mTBBtnZoom.Name = "mTBBtnZoom";
            this.mTBBtnZoom.Tag = "Zoom";
            this.mTBBtnZoom.ToolTipText = "Zoom";
            // 
            // mTBBtnZoomBox
            // 
            this.mTBBtnZoomBox.ImageIndex = 6;
            this.mTBBtnZoomBox.Name = "mTBBtnZoomBox";
            this.mTBBtnZoomBox.Tag = "ZoomBox";
            this.mTBBtnZoomBox.ToolTipText = "Zoom Window";

            // 
            // mTBBtnProbe
            // 
            this.mTBBtnProbe.ImageIndex = 9;
            // The probe button's tag "Probe" only shows the probe bar.
            this.mTBBtnProbe.Name = "mTBBtnProbe";
            this.mTBBtnProbe.Tag = "Probe";
            this.mTBBtnProbe.ToolTipText = "Show Probe bar";

            // 
            // mPanelIpRts
            // 
            this.mPanelIpRts.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            // The address and connection panels are fixed at 120 units, while the info panel below
            // springs to fill the rest.
            this.mPanelIpRts.Name = "mPanelIpRts";
            this.mPanelIpRts.Width = 120;
            // 
            // mPanelCon
            // 
            this.mPanelCon.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.mPanelCon.Name = "mPanelCon";
            this.mPanelCon.Width = 120;
            // 
            // mPanelInfo
            // 
            this.mPanelInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            // With Spring sizing the info panel takes the remaining width, so its Width here only
            // sets a starting size.
            this.mPanelInfo.Name = "mPanelInfo";
            this.mPanelInfo.Width = 83;
            // 
            // mDockPanel
            // 
            this.mDockPanel.ActiveAutoHideContent = null;
            // Fill docking makes the dock panel follow the client area; OnResize also sets its
            // size directly.
            this.mDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mDockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.mDockPanel.DockTabStatusDocument = false;
            this.mDockPanel.DockTabStatusToolWindow = false;
            // Tabs use an 11-unit Tahoma font in world units.
            this.mDockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.mDockPanel.Location = new System.Drawing.Point(0, 28);
            this.mDockPanel.Name = "mDockPanel";
            this.mDockPanel.Size = new System.Drawing.Size(640, 408);
            this.mDockPanel.TabIndex = 0;

            // The skin objects below are nested: gradients into strip skins, strip skins into the
            // panel skin, and the panel skin onto the dock panel.
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();

            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;

            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;

            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            autoHideStripSkin1.TabGradient = tabGradient1;

            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;

            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;

            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;

            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;

            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            tabGradient6.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ActiveCaptionText;

            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            tabGradient7.EndColor = System.Drawing.SystemColors.Control;
            tabGradient7.StartColor = System.Drawing.SystemColors.Control;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlText;

            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient8 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            tabGradient8.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient8.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient8.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient8.TextColor = System.Drawing.SystemColors.ControlText;

            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient5 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            dockPanelGradient5.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient5.StartColor = System.Drawing.SystemColors.ControlLight;

            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient9 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            tabGradient9.EndColor = System.Drawing.Color.Transparent;
            tabGradient9.StartColor = System.Drawing.Color.Transparent;
            tabGradient9.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            
            
            // Document tabs: the active tab uses tabGradient2, the inactive tabs tabGradient3, and
            // the strip uses dockPanelGradient2.
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;

            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient6;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient7;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient5;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient8;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient9;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            // The skin takes effect only once it is assigned here, after every gradient has been
            // set.
            this.mDockPanel.Skin = dockPanelSkin1;
            this.mDockPanel.TabIndex = 0;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only when disposing is true; the base class runs in both
			// cases.
			if( disposing )
			{
				if (components != null) 
				{
					// This disposes everything added to the container, including the id provider,
					// the language provider and the image list.
					components.Dispose();
				}
			}
			// The base class disposes the form itself, after the components.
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
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "RTSModuleFrm";
		}
		#endregion
		#endregion

    }
}
