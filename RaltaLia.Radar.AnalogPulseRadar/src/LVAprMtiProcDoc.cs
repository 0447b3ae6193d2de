/*
 * Shows the MTI processor diagram of an analog pulse radar and links its clickable shapes, context
 * menu, probes, gain knob and RMS readouts to the current module's settings and acquisition.
 * Clicks on diagram rectangles step a module setting to its next value. OnSettingChanged then
 * re-syncs the button texts or the gain knob for the ids it handles. An acquisition callback on
 * the thread named "RmsValue" stores two RMS values and raises mNeedRefresh. The timer handler
 * then shows them, clears the flag and writes a request for the next value. The right-click
 * handler records which probe was hit and which menu codes to show, and the menu click handler
 * reads that state back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Threading;

using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.Drawing;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia.Data.Apr;
using RaltaLia.Localization;
using RaltaLia.RadarCommon;
using RaltaLia.Radar.LVRadarDisplay;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Radar.AnalogPulseRadar
{
	public partial class LVAprMtiProcDoc : LVDrawingDocument, ITranslatableContainer
	{
        /// <summary>
        /// Probe id captured when the context menu last popped; -1 means the click was not on a
        /// probe, and MenuItemClick then skips DISCONNECT_PROBE.
        /// </summary>
        private int mContextMenuProbe;
        private LVLanguagePropertyProvider mLanguageProvider;
        private LVCodePropertyProvider mCodeProvider;
        private LVIdPropertyProvider mIdProvider;

        private LVDrawingContextMenu mDrawingContextMenu;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem mMenuItemPan;
		private System.Windows.Forms.MenuItem mMenuItemZoom;
		private System.Windows.Forms.MenuItem mMenuItemZoomWindow;
		private System.Windows.Forms.MenuItem mMenuItemSeparator1;
		private System.Windows.Forms.MenuItem mMenuItemHome;
		private System.Windows.Forms.MenuItem mMenuItemPv;
		private System.Windows.Forms.MenuItem mMenuItemDp;
        /// <summary>
        /// Receives SetProbe and RemoveProbe calls from the dock and undock handlers, only for
        /// probe ids below 3.
        /// </summary>
        private SyriLioAprProbeController mProbeController;

        /// <summary>
        /// Drives OnTimer, which polls for RMS values. OnTimer stops this timer itself once the
        /// module is disconnected or connected to the loopback address. Dispose stops and disposes
        /// it.
        /// </summary>
        private System.Timers.Timer mTimer;
        /// <summary>
        /// Acquisition clients whose threads Dispose stops after the base dispose has run.
        /// </summary>
        private ArrayList mAcqClients;
        /// <summary>
        /// Last two RMS values taken from the acquisition data, index 0 and index 1. They are
        /// written by UpdateData and read by OnTimer, so the two methods share this array.
        /// </summary>
        private float[] mRmsValue;
        /// <summary>
        /// Set by UpdateData only when a received value differs from the stored one; OnTimer clears
        /// it after updating the texts, so unchanged readings cause no redraw.
        /// </summary>
        private bool mNeedRefresh;

        /// <summary>
        /// Gain knob form; the PPIGAIN setting and this knob's KnobValue are kept in step in both
        /// directions.
        /// </summary>
        private RtsBtnForm mButton;
        /// <summary>
        /// Fallback for menu ids that MenuItemClick does not handle itself; may be null, in which
        /// case such clicks do nothing.
        /// </summary>
        private AprMenuClickHandler mDefaultMenuClickHandler;
        private System.Windows.Forms.MenuItem mMenuItemPpiGain;
        /// <summary>
        /// Exposes the gain knob form to callers as a plain LVForm.
        /// </summary>
        public LVForm ButtonForm
        {
            get
            {
                return mButton;
            }
        }

        /// <summary>
        /// Returns the translation resource manager for the assembly that holds this document, the
        /// same assembly the text lookups below use.
        /// </summary>
        public ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }

		/// <summary>
		/// Keeps the fallback menu handler; all other setup comes from the chained constructor.
		/// </summary>
		public LVAprMtiProcDoc(AprMenuClickHandler defaultMenuHandler)
			:this()
        {
            mDefaultMenuClickHandler = defaultMenuHandler;
        }

        /// <summary>
        /// Acquisition callback. Data arriving on any thread whose name is not "RmsValue" is
        /// ignored, as is a null or empty array. Only the first element is read, as LVTrmsData with
        /// indices 0 and 1. For example, stored {0.010, 0.020} and received {0.010, 0.025} differ
        /// at index 1, so both are copied and mNeedRefresh is set.
        /// </summary>
        protected void UpdateData(LVAcqData[] aData)
        {
            if ((aData == null) ||
				(aData.Length == 0))
			{
				return;
			}

            // The thread name selects the data stream. InitializeAcq uses the same name test, so
            // it only creates a provider for this thread.
            if (Thread.CurrentThread.Name == "RmsValue")
            {
                if ((mRmsValue[0] != ((LVTrmsData)aData[0])[0]) ||
                    (mRmsValue[1] != ((LVTrmsData)aData[0])[1]))
                {
                    mNeedRefresh = true;
                    mRmsValue[0] = ((LVTrmsData)aData[0])[0];
                    mRmsValue[1] = ((LVTrmsData)aData[0])[1];
                }
            }
        }

        /// <summary>
        /// Creates the acquisition provider for the calling thread. The provider is built only on
        /// the "RmsValue" thread, set up to receive LVTrmsData with a count of 1. Every other
        /// thread gets null.
        /// </summary>
        protected IAcqDataProvider InitializeAcq()
        {
            IBasicAcqDataProvider result = null;
            if (Thread.CurrentThread.Name == "RmsValue")
            {
                result = (IBasicAcqDataProvider)RadarApp.GetApp().CurrentModule.AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
                result.InitDataReception(typeof(LVTrmsData), 1);
            }

            return result;
        }

        /// <summary>
        /// Keeps the three view-mode menu items mutually exclusive so that exactly one shows a
        /// check mark. A mode not listed here leaves the check marks as they were.
        /// </summary>
        protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM)
        {
            switch (mM)
            {
                case LVInteractiveDisplayPanel.MouseMode.Default:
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
            }
        }

        /// <summary>
        /// Passes the probe index straight to the display panel.
        /// </summary>
        public void DragProbe(int anIndice)
        {
            mSchemasDisplayPanel.DragProbe(anIndice);
        }

        /// <summary>
        /// Reacts to a changed module setting, identified by the sender's Id. PPIGAIN moves the
        /// knob to the setting's value, and every toggle setting re-syncs the diagram texts. Any
        /// other id throws NotImplementedException, so each new setting routed here needs its own
        /// case.
        /// </summary>
        public void OnSettingChanged(object sender, EventArgs args)
        {
            switch (((LVSetting)sender).Id)
            {
                case (int)LVRtsAprModuleSettings.ModuleSettings.PPIGAIN:
                    // This is the second half of the knob round trip. mButton_PpiGainChanged
                    // writes the knob into the setting, and this line writes the setting back into
                    // the knob.
                    mButton.KnobValue = (float)RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.ModuleSettings.PPIGAIN].Value;
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.STC:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.FLATTARGETS:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.MTIRUNNING:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.THRESHOLD:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.INTEGRATORPULSENBR:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.FASTTIMECONSTANT:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.FIRSTSTAGEGAIN:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.FLAGLOGLIN:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.FAST:
                    SynchroniseToggleButtons();
                    break;
                case (int)LVRtsAprModuleSettings.ModuleSettings.BBNOISESUPERPRESSION:
                    SynchroniseToggleButtons();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The timer is touched only on the disposing path, and only if it was created.
            if (disposing && mTimer != null)
            {
                mTimer.Stop();
                mTimer.Dispose();
            }
            base.Dispose( disposing );

            // Acquisition threads are stopped on both the disposing and the finalizer path, after
            // the base class has released its resources.
            foreach (LVAcqClient acqClient in mAcqClients)
                acqClient.StopThread();
        }

		#region Code generated by the Windows Form Designer
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.mCodeProvider = new RaltaLia.Windows.Forms.LVCodePropertyProvider(this.components);
            this.mMenuItemPan = new System.Windows.Forms.MenuItem();
            this.mMenuItemZoom = new System.Windows.Forms.MenuItem();
            this.mMenuItemZoomWindow = new System.Windows.Forms.MenuItem();
            this.mMenuItemHome = new System.Windows.Forms.MenuItem();
            this.mMenuItemPv = new System.Windows.Forms.MenuItem();
            this.mMenuItemDp = new System.Windows.Forms.MenuItem();
            this.mMenuItemSeparator1 = new System.Windows.Forms.MenuItem();
            this.mMenuItemPpiGain = new System.Windows.Forms.MenuItem();
            this.mDrawingContextMenu = new RaltaLia.Windows.Forms.LVDrawingContextMenu();
            this.mIdProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = "";
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemPan, "Always");
            // 
            // mMenuItemPan
            // 
            this.mIdProvider.SetId(this.mMenuItemPan, "View.Mode.PanSelect");
            this.mMenuItemPan.Index = 0;
            this.mMenuItemPan.Text = "Pan / Select";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemPan, "LKEY_21");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemZoom, "Always");
            // 
            // mMenuItemZoom
            // 
            this.mIdProvider.SetId(this.mMenuItemZoom, "View.Mode.Zoom");
            this.mMenuItemZoom.Index = 1;
            this.mMenuItemZoom.Text = "Zoom";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemZoom, "LKEY_22");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemZoomWindow, "Always");
            // 
            // mMenuItemZoomWindow
            // 
            this.mIdProvider.SetId(this.mMenuItemZoomWindow, "View.Mode.ZoomWindow");
            this.mMenuItemZoomWindow.Index = 2;
            this.mMenuItemZoomWindow.Text = "Zoom Window";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemZoomWindow, "LKEY_23");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemHome, "Default");
            // 
            // mMenuItemHome
            // 
            this.mIdProvider.SetId(this.mMenuItemHome, "View.Home");
            this.mMenuItemHome.Index = 4;
            this.mMenuItemHome.Text = "Home";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemHome, "LKEY_24");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemPv, "Default");
            // 
            // mMenuItemPv
            // 
            this.mIdProvider.SetId(this.mMenuItemPv, "View.PreviousView");
            this.mMenuItemPv.Index = 5;
            this.mMenuItemPv.Text = "Previous View";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemPv, "LKEY_25");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemDp, "Probe");
            // 
            // mMenuItemDp
            // 
            this.mIdProvider.SetId(this.mMenuItemDp, "DISCONNECT_PROBE");
            this.mMenuItemDp.Index = 6;
            this.mMenuItemDp.Text = "Disconnect Probe";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemDp, "LKEY_26");
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemSeparator1, "Always");
            // 
            // mMenuItemSeparator1
            // 
            this.mMenuItemSeparator1.Index = 3;
            this.mMenuItemSeparator1.Text = "-";
            // 
            // mCodeProvider
            // 
            this.mCodeProvider.SetCode(this.mMenuItemPpiGain, "OcxButton");
            // 
            // mMenuItemPpiGain
            // 
            this.mIdProvider.SetId(this.mMenuItemPpiGain, "PPI_GAIN");
            this.mMenuItemPpiGain.Index = 7;
            this.mMenuItemPpiGain.Text = "Adjust MTI Gain ...";
            this.mLanguageProvider.SetTranslationID(this.mMenuItemPpiGain, "LKEY_230");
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
            this.mDrawingContextMenu.IdProvider = this.mIdProvider;
            this.mDrawingContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mMenuItemPan,
            this.mMenuItemZoom,
            this.mMenuItemZoomWindow,
            this.mMenuItemSeparator1,
            this.mMenuItemHome,
            this.mMenuItemPv,
            this.mMenuItemDp,
            this.mMenuItemPpiGain});
            this.mDrawingContextMenu.ParentForm = null;
            // 
            // LVAprMtiProcDoc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(2740, 1044);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Diagrams.htm");
            this.HelpKeyword = "Html\\Diagrams.htm";
            this.HelpNamespace = "";
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "LVAprMtiProcDoc";
            this.mHelpProvider.SetShowHelp(this, true);
            this.mLanguageProvider.SetTranslationID(this, "LKEY_190");
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Gives each diagram test point object its test point number; every one is measured with
        /// the oscilloscope. The object name and the number do not follow the same order, so
        /// TestPoint_9 becomes 2 and TestPoint_15 becomes 22. Renumbering means editing this map,
        /// not the drawing.
        /// </summary>
        private void PrepareTps()
        {
            LVTestPoint tp;

            //*******Test Points*************
            //0- Not used
            tp = (LVTestPoint)GetObject("TestPoint_2");
            tp.TP = 1;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_9");
            tp.TP = 2;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_3");
            tp.TP = 3;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_5");
            tp.TP = 4;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_1");
            tp.TP = 5;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_8");
            tp.TP = 6;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_4");
            tp.TP = 7;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_6");
            tp.TP = 8;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_7");
            tp.TP = 9;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_10");
            tp.TP = 10;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_11");
            tp.TP = 11;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_14");
            tp.TP = 12;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_12");
            tp.TP = 13;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_13");
            tp.TP = 14;
            tp.Instruments = LVInstruments.Oscilloscope;

            tp = (LVTestPoint)GetObject("TestPoint_15");
            tp.TP = 22;
            tp.Instruments = LVInstruments.Oscilloscope;
        }

        /// <summary>
        /// Handles a probe dropped on a test point. The probe id and the test point number from the
        /// event go to the probe controller; ids of 3 and above are ignored.
        /// </summary>
        private void OnDockedProbe(object sender, EventArgs e)
        {
            int id = ((LVProbeEventArgs)e).ID;
            int tp = ((LVProbeEventArgs)e).TP;
            //Only 1 or 2 may be changed by the probe
            if (id < 3)
            {
                // The fixed arguments 1 and 0 match those of RemoveProbe in the undock handler, so
                // a probe is removed with the same arguments it was set with.
                mProbeController.SetProbe(id, 1, 0, tp);
            }
        }

        /// <summary>
        /// Undoes OnDockedProbe for the same probe ids, removing the probe from the controller with
        /// the same arguments.
        /// </summary>
        private void OnUnDockedProbe(object sender, EventArgs e)
        {
            int id = ((LVProbeEventArgs)e).ID;
            int tp = ((LVProbeEventArgs)e).TP;
            //Only 1 or 2 may be changed by the probe
            if (id < 3)
            {
                mProbeController.RemoveProbe(id, 1, 0, tp);
            }
        }


        /// <summary>
        /// Timer tick. It first checks that the module is connected to a real address, then shows
        /// any new RMS values, then writes a request for the next value. Each tick asks for one new
        /// reading, which comes back later through UpdateData.
        /// </summary>
        private void OnTimer(object sender, EventArgs eArgs)
        {
            RadarApp app = RadarApp.GetApp();
            if (app != null)
            {
                LVModule module = app.CurrentModule;
                // A disconnected module or a loopback IP stops the timer for good; nothing here
                // restarts it.
                if (((LVRtmFunctionality)module.Functionality).ConnectionState == RaltaLia.Acq.ConnectionState.Disconnected ||
                    ((LVRtmFunctionality)module.Functionality).IP == "127.0.0.1")
                {
                    mTimer.Stop();
                    return;
                }

                IIo io = (IIo)module.AcqFactory.GetInstanceOf(typeof(IIo));

                // Values are scaled by 1000 and cut to an integer, not rounded. For example,
                // 0.0123 is shown as "12" and 0.9999 as "999".
                if (mNeedRefresh)
                {
                    mNeedRefresh = false;
                    ((LVMultiText)GetObject("MultiText_54")).Text = ((Int32)(mRmsValue[0] * 1000)).ToString();
                    ((LVMultiText)GetObject("MultiText_56")).Text = ((Int32)(mRmsValue[1] * 1000)).ToString();

                    LVThreadSafe.Refresh(this);
                }

                // Request a new value.
                try
                {
                    // Writing 1 to RMSPOWERCNT is the request for a new RMS reading.
                    io.Write(RtmParameter.RMSPOWERCNT, (uint)1);
                }
                catch (Exception ex)
                {
                    // A failed request is only traced, and polling goes on at the next tick. A
                    // CloseAppRequest is thrown again so that closing the application is not
                    // swallowed here.
                    Trace.WriteLine("MTI Processor Request RMS Value Failed : " + ex.Message);
                    if (typeof(CloseAppRequest).IsInstanceOfType(ex)) { throw ex; }
                }
            }
        }

        /// <summary>
        /// Handles the context menu items whose id this document owns and passes every other id to
        /// the fallback handler.
        /// </summary>
        private void MenuItemClick(object sender, EventArgs e)
        {
            switch (((LVModuleMenuEventArgs)e).Id)
            {
                case "DISCONNECT_PROBE":
                    // mContextMenuProbe was set when the menu popped; -1 means the right-click was
                    // not on a probe.
                    if (mContextMenuProbe > -1)
                        mSchemasDisplayPanel.DeleteProbe(mContextMenuProbe);
                    break;
                case "PPI_GAIN":
                    // Opens the same gain knob form as a left click on CIRCLE_2.
                    mButton.Show();
                    break;
                default:
                    // Every menu id not handled here goes to the handler passed to the
                    // constructor, if any.
                    if (mDefaultMenuClickHandler != null)
                        mDefaultMenuClickHandler.Invoke(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Runs when the context menu pops. It builds the comma-separated list of codes that
        /// decides which items are shown and remembers the probe under the cursor. "Always" is in
        /// every list. CIRCLE_2 adds "OcxButton" and a probe adds "Probe"; when neither applies,
        /// "Default" is added. For example, a click on probe 0 away from CIRCLE_2 gives "Always,
        /// Probe", and a click on empty space gives "Always, Default".
        /// </summary>
        private void DrawingContextMenuPop(object sender, EventArgs e)
        {
            string code = "Always";
            bool isDefault = true;

            for (int i = 0; i < ((LVContextMenuPopEventArgs)e).ObjectId.Length; i++)
            {
                // If CIRCLE_2 appears more than once in ObjectId, ", OcxButton" is appended once
                // for each match.
                if (((LVContextMenuPopEventArgs)e).ObjectId[i] == "CIRCLE_2")
                {
                    code += ", OcxButton";
                    isDefault = false;
                }
            }

            if (((LVContextMenuPopEventArgs)e).ProbeId != -1)
            {
                code += ", Probe";
                isDefault = false;
            }

            if (isDefault)
                code += ", Default";

            // Stored even when it is -1, so an earlier probe id never outlives the menu it was
            // captured for.
            mContextMenuProbe = ((LVContextMenuPopEventArgs)e).ProbeId;
            mDrawingContextMenu.SetCode(code);
        }

        /// <summary>
        /// Turns a left mouse-button press on a diagram shape into a step of one module setting.
        /// Every other button and event is ignored. The method only writes the setting; the shown
        /// text follows where OnSettingChanged handles that setting's id.
        /// </summary>
        private void InteractiveObjectClick(object sender, EventArgs e)
        {
            string id = ((LVInteractionEventArgs)e).ID;

            switch (id)
            {
                case "CIRCLE_2":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    mButton.Show();
                }
                break;
                case "RECTANGLE_22":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Steps STC from Off to STC1, from STC1 to STC2, and from STC2 back to Off.
                    // Any value not tested here also goes to Off.
                    if (((LVRtsAprModuleSettings.STC)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.STC].Value) == LVRtsAprModuleSettings.STC.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.STC].Value = LVRtsAprModuleSettings.STC.STC1;
                    } 
                    else if (((LVRtsAprModuleSettings.STC)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.STC].Value) == LVRtsAprModuleSettings.STC.STC1)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.STC].Value = LVRtsAprModuleSettings.STC.STC2;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.STC].Value = LVRtsAprModuleSettings.STC.Off;
                    }

                }
                break;
                case "RECTANGLE_21":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Switches MTIRUNNING between On and Off; any value other than Off becomes
                    // Off.
                    if (((OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.MTIRUNNING].Value) == OnOffEnum.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.MTIRUNNING].Value = OnOffEnum.On;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.MTIRUNNING].Value = OnOffEnum.Off;
                    }
                }
                break;
                case "RECTANGLE_25":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Steps THRESHOLD from Off to Ftc, from Ftc to Cfar, and from Cfar back to
                    // Off. Any other value also resets to Off.
                    if (((LVRtsAprModuleSettings.AutoDetecMode)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.THRESHOLD].Value) == LVRtsAprModuleSettings.AutoDetecMode.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.THRESHOLD].Value = LVRtsAprModuleSettings.AutoDetecMode.Ftc;
                    }
                    else if (((LVRtsAprModuleSettings.AutoDetecMode)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.THRESHOLD].Value) == LVRtsAprModuleSettings.AutoDetecMode.Ftc)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.THRESHOLD].Value = LVRtsAprModuleSettings.AutoDetecMode.Cfar;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.THRESHOLD].Value = LVRtsAprModuleSettings.AutoDetecMode.Off;
                    }
                }
                break;
                case "RECTANGLE_20":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Switches FLATTARGETS between On and Off.
                    if (((OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FLATTARGETS].Value) == OnOffEnum.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FLATTARGETS].Value = OnOffEnum.On;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FLATTARGETS].Value = OnOffEnum.Off;
                    }
                }
                break;
                case "RECTANGLE_18":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Switches the integrator pulse count between 4 and 8; any value other than 4
                    // becomes 4.
                    if (((LVRtsAprModuleSettings.IntegratorPulseNbr)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.INTEGRATORPULSENBR].Value) == LVRtsAprModuleSettings.IntegratorPulseNbr._4)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.INTEGRATORPULSENBR].Value = LVRtsAprModuleSettings.IntegratorPulseNbr._8;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.INTEGRATORPULSENBR].Value = LVRtsAprModuleSettings.IntegratorPulseNbr._4;
                    }
                }
                break;
                case "RECTANGLE_8":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Switches FASTTIMECONSTANT between On and Off.
                    if (((OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FASTTIMECONSTANT].Value) == OnOffEnum.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FASTTIMECONSTANT].Value = OnOffEnum.On;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FASTTIMECONSTANT].Value = OnOffEnum.Off;
                    }
                }
                break;
                case "RECTANGLE_24":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // The log branch goes to the IAGC branch and back.
                    if (((LVRtsAprModuleSettings.FlagLogLin)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FLAGLOGLIN].Value) == LVRtsAprModuleSettings.FlagLogLin.BrancheAmpliLogSelectionne)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FLAGLOGLIN].Value = LVRtsAprModuleSettings.FlagLogLin.BrancheIagcSelectionne;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FLAGLOGLIN].Value = LVRtsAprModuleSettings.FlagLogLin.BrancheAmpliLogSelectionne;
                    }
                }
                break;
                case "RECTANGLE_9":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Switches FIRSTSTAGEGAIN between On and Off.
                    if (((OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FIRSTSTAGEGAIN].Value) == OnOffEnum.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FIRSTSTAGEGAIN].Value = OnOffEnum.On;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FIRSTSTAGEGAIN].Value = OnOffEnum.Off;
                    }
                }
                break;
                case "RECTANGLE_33":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Switches FAST between On and Off.
                    if (((OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FAST].Value) == OnOffEnum.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FAST].Value = OnOffEnum.On;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.FAST].Value = OnOffEnum.Off;
                    }
                }
                break;
                case "RECTANGLE_37":
                if ((((LVInteractionEventArgs)e).Button == MouseButton.Left) && (((LVInteractionEventArgs)e).Event == MouseEvent.Down))
                {
                    // Switches BBNOISESUPERPRESSION between On and Off.
                    if (((OnOffEnum)RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.BBNOISESUPERPRESSION].Value) == OnOffEnum.Off)
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.BBNOISESUPERPRESSION].Value = OnOffEnum.On;
                    }
                    else
                    {
                        RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.BBNOISESUPERPRESSION].Value = OnOffEnum.Off;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Sets the text of the named multi-text object to the translated On label (LKEY_200). Any
        /// state other than On gets the Off label (LKEY_201). Because the labels are looked up on
        /// each call, they follow the current language.
        /// </summary>
        private void ToggleOnOffButton(string id, OnOffEnum State)
        {
            LVMultiText obj = (LVMultiText)GetObject(id);
            if (State == OnOffEnum.On)
            {
                obj.Text = LVLanguage.GetText("LKEY_200",System.Reflection.Assembly.GetExecutingAssembly());
            }
            else
            {
                obj.Text = LVLanguage.GetText("LKEY_201",System.Reflection.Assembly.GetExecutingAssembly());
            }
        }

        private void mButton_PpiGainChanged(object sender, EventArgs e)
        {
            // The knob value goes into the setting, and the PPIGAIN case of OnSettingChanged then
            // writes it back to the knob.
            RadarApp.GetApp().CurrentModule.Settings[(Int32)LVRtsAprModuleSettings.ModuleSettings.PPIGAIN].Value = mButton.KnobValue;
        }

        /// <summary>
        /// On a language change, the knob form's caption is translated again and the toggle texts
        /// are rebuilt, since the On/Off labels are language-dependent strings.
        /// </summary>
        private void LVLanguage_Translate(object sender, System.EventArgs e)
        {
            mButton.Text = LVLanguage.GetText("LKEY_207", System.Reflection.Assembly.GetExecutingAssembly());
            SynchroniseToggleButtons();
        }
	}
}
