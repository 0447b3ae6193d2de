/*
 * Hosts the oscilloscope module window: a menu and tool strip whose items carry string command
 * ids, a dock panel holding the graphic panel as the document beside a settings panel and a color
 * settings window, plus printing and report export. Menu clicks and tool strip buttons both pass
 * their ids to ProcessCommand, which switches on the id to print, toggle panels, store memories or
 * change the shared RefreshMode setting. RefreshMode ties refresh together: ProcessCommand sets it
 * and starts or stops the timer, OnSettingsChanged restarts the timer and syncs the continuous
 * refresh button when it changes, and OnTick stops the timer once the mode is no longer
 * continuous. The constructor must run InitializeComponent before creating the timer, since the
 * timer joins the components container, and the docked panels are only built in Initialize, which
 * OnLoad calls. GetTableSetting and GetTableData build matching ordered lists of report rows keyed
 * by the same translation keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Diagnostics;

using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Instruments.Scope.Resources.Translation;

using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.Scope
{
	/// <summary>
    /// Implements the scope module GUI interface.
	/// </summary>
    public class ScopeModuleForm : LVModuleForm, ITranslatableContainer 
	{
        #region Private Attributes
        /// <summary>
        /// Main menu; its items are recognised by the string ids set through idProvider, and its
        /// ItemPopup event is wired to OnMenuPopUp so check marks are refreshed each time a menu
        /// opens.
        /// </summary>
        private LVModuleMenu mainMenu;
        private MenuItem fileMenuItem;
        private MenuItem printMenuItem;
        private MenuItem printPreviewMenuItem;
        private MenuItem printSetupMenuItem;
        /// <summary>
        /// Separator ("-") between the print items and Close in the File menu; it has no id, so it
        /// never reaches ProcessCommand.
        /// </summary>
        private MenuItem menuItem1;
        private MenuItem closeMenuItem;
        private MenuItem viewMenuItem;
        private MenuItem colorSettingsMenuItem;
        /// <summary>
        /// Separator ("-") between the panel items and the refresh items in the View menu; it has
        /// no id.
        /// </summary>
        private MenuItem menuItem3;
        private MenuItem refreshMenuItem;
        /// <summary>
        /// Its check mark is not kept live; OnMenuPopUp sets it from RefreshMode each time the View
        /// menu opens.
        /// </summary>
        private MenuItem continuousRefreshMenuItem;
        private MenuItem optionsMenuItem;
        private MenuItem autoScaleMenuItem;
        private MenuItem helpMenuItem;
        private MenuItem contentsAndIndexMenuItem;

        /// <summary>
        /// Tool strip whose buttons keep their command id in Tag, the same ids the menu items
        /// carry, so both routes run the same ProcessCommand case.
        /// </summary>
        private LVToolStrip lvToolStrip;
        private ToolStripButton tsBtnPrint;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsBtnRefresh;
        /// <summary>
        /// CheckOnClick button, so a click flips Checked before ProcessCommand runs;
        /// SynchronizeRefresh later sets Checked from the RefreshMode setting, and
        /// ModeContinuousRefresh reads it.
        /// </summary>
        private ToolStripButton tsBtnContinuousRefresh;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsBtnAutoScale;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsBtnMemory1;
        private ToolStripButton tsBtnMemory2;
        private MenuItem memory1MenuItem;
        private MenuItem memory2MenuItem;
        private MenuItem toolsMenuItem;
        /// <summary>
        /// Dock host filling the client area below the tool strip, in DockingSdi style; Initialize
        /// shows all three panels in it.
        /// </summary>
        protected DockPanel dockPanel;
        private const uint PROCESS_ALL_ACCESS = 0x1F0FFF;
        #endregion

        #region protected attributes
        /// <summary>
        /// Dialog de version
        /// </summary>
        protected LVAboutForm aboutForm;
        /// <summary>
        /// Scope graphic panel
        /// </summary>
        protected ScopeGraphicPanel scopeGraphicPanel;
        /// <summary>
        /// Scope acquisition settings panel
        /// </summary>
        protected ScopeNewSettingsPanel scopeSettingsPanel;
        /// <summary>
        /// Color settings dialog
        /// </summary>
        protected ScopeColorSettingsForm colorSettingsForm;
        /// <summary>
        /// Provider pour traiter la traduction du titre
        /// </summary>
        protected LVLanguagePropertyProvider languageProvider;
        /// <summary>
        /// Indique que le panel de la configuration du scope a été imprimé ( pour l'impression de présentation )
        /// </summary>
        protected bool printedPanel;
        
        /// <summary>
        /// The timer
        /// </summary>
        protected Timer timer;
        /// <summary>
        /// The print document
        /// </summary>
        protected PrintDocument printDocument;
        #endregion //protected attributes

        /// <summary>
        /// Container that owns the timer, the image list and both property providers; Dispose
        /// releases them all through it.
        /// </summary>
        private IContainer  components;
        private ImageList tbBtnImageList;
        /// <summary>
        /// Starts checked in InitializeComponent, matching the settings panel being docked and
        /// visible once Initialize has run.
        /// </summary>
        private MenuItem scopeSettingsMenuItem;
        /// <summary>
        /// Maps each menu item to its string id; OnMenuPopUp reads ids through it rather than
        /// relying on item positions.
        /// </summary>
        private LVIdPropertyProvider idProvider;

        #region imports
        /// <summary>
        /// Platform invoke declaration for the kernel32 process-affinity query; SetLastError lets
        /// Marshal.GetLastWin32Error report why a call failed.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int GetProcessAffinityMask(int hProcess, ref int lpProcessAffinityMask, ref int systemAffinityMask);

        /// <summary>
        /// Platform invoke declaration for the kernel32 call that sets a process's affinity mask.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        private static extern int SetProcessAffinityMask(int hProcess, int systemAffinityMask);

        /// <summary>
        /// Platform invoke declaration for closing a kernel32 handle.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        private static extern int CloseHandle(int hProcess);

        /// <summary>
        /// Platform invoke declaration that opens a process handle with the requested access
        /// rights.
        /// </summary>
        [DllImport("KERNEL32.DLL")]
        static public extern int OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId);
        #endregion

        /// <summary>
        /// Settings the form is built with; InitGraphicPanel of a derived form may read them.
        /// </summary>
        protected ScopeNewSettings scopeNewSettings;

        /// <summary>
        /// Builds the form owned by the window hParent (none when zero), its graphic panel, the
        /// continuous refresh timer, the print document and the About dialog.
        /// </summary>
        public ScopeModuleForm(IntPtr hParent, ScopeNewSettings settings)
        {
            // Stored before InitializeComponent and InitGraphicPanel so that an overriding
            // InitGraphicPanel can already read the settings.
            scopeNewSettings = settings;
            // Creates components, the menus, the tool strip and the dock panel; the timer below is
            // added to components, so this must come first.
            InitializeComponent();
            // Virtual, so a derived form can supply its own graphic panel; the panel only has to
            // exist before Initialize docks it from OnLoad.
            InitGraphicPanel();
            // Joining components means Dispose releases the timer along with the other designer
            // components.
            timer = new Timer(this.components);
            // OnTick both retimes the timer and stops it when RefreshMode is no longer continuous.
            timer.Tick += new EventHandler(OnTick);
            printDocument = new PrintDocument();
            // OnPrintPage draws each page; in landscape it is raised twice per print job, using
            // printedPanel to tell the pages apart.
            printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
            aboutForm = new LVAboutForm();
            // The About dialog reuses the form's icon loaded from resources in
            // InitializeComponent.
            aboutForm.Icon = Icon;
            // Setting the parent window long makes hParent the owner window; reading Handle
            // creates the window handle if it does not exist yet, and releaseParent later sets the
            // owner back to zero.
            Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, hParent);
        }

        /// <summary>
        /// Initializes the scope graphic panel.
        /// </summary>
        public virtual void InitGraphicPanel()
        {
            //Initializes the graphic panel
            this.scopeGraphicPanel = new ScopeGraphicPanel();
        }

        /// <summary>
        /// Sets the number of points displayed.
        /// </summary>
        /// <param name="nbrPoints">Number of displayed points.</param>
        public void SetNbrPointsToDisplayed ( int nbrPoints )
        {
            // Only forwards the count; what is drawn from it is decided by the graphic panel.
            this.scopeGraphicPanel.NbrDisplayedPoints = nbrPoints;
        }

        /// <summary>
        /// Forwards the acquired point count to the graphic panel, separate from the displayed
        /// point count set above.
        /// </summary>
        public void SetNbrAcqPoints(int nbrPoints)
        {
            this.scopeGraphicPanel.NbrAcqPoints = nbrPoints;
        }
        /// <summary>
        /// Resets the settings.
        /// </summary>
        /// <remarks></remarks>
        public virtual void ResetSettings()
        {
            // Reloads the settings grid first, then moves the graph cursors to match the settings.
            this.scopeSettingsPanel.RefreshGrid();
            this.ScopeGraphicPanel.SynchronizeCursorsWithSettings();
        }

        /// <summary>
        /// Returns a table with the settings description to create a data table in the report
        /// </summary>
        /// <param name="instrument">Instrument name</param>
        /// <param name="instrumentName">Instrument name</param>
        /// <param name="setting">Table containing the setting</param>
        /// <remarks>
        /// Assume that the data will be sorted by order of appearance
        /// in the returned table and thus will have to respect this order
        /// when returning the data to the caller.
        /// </remarks>
        public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
        {
            LVRecordSetting param;

            // The runtime type name of the application object, which AddRecord also uses, so
            // setting rows and data rows name the same instrument.
            instrument = Scope.GetApp().GetType().Name;
            instrumentName = Strings.LKEY_205;

            // The caller's list is reused and emptied, so on return it holds exactly the sixteen
            // rows below.
            setting.Clear();

            // Each row pairs a translated label with a second translated text; the label keys
            // LKEY_218 to LKEY_232 and then FreqCursors are the same keys, in the same order, that
            // GetTableData passes to AddRecord, so setting rows and data rows line up index by
            // index.
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_218", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_219", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_220", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_221", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_222", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            // The frequency rows (LKEY_223, LKEY_229 and FreqCursors, matching the Freq labels in
            // GetTableData) take LKEY_234 as their second text instead of LKEY_233.
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_223", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_234", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_224", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_225", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_226", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_227", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_228", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_233", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_229", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_234", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            // The three time cursor rows take LKEY_235 as their second text.
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_230", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_235", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_231", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_235", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("LKEY_232", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_235", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
            param = new LVRecordSetting(instrument, LVLanguage.GetText("FreqCursors", Assembly.GetExecutingAssembly()), LVLanguage.GetText("LKEY_234", Assembly.GetExecutingAssembly()), "");
            setting.Add(param);
        }


        /// <summary>
        /// Returns a table with the data description to create a data table in the report
        /// </summary>
        /// <param name="data">Table containing the summary data.</param>
        /// <remarks>
        /// Assume that the data will be sorted by order of appearance
        /// in the returned table and thus will have to respect this order
        /// when returning the data to the caller.
        /// </remarks>
        public void GetTableData(ref ArrayList data)
        {
            // The caller's list is emptied and refilled with one record per label, in the same
            // order as GetTableSetting.
            data.Clear();
            // Channel 1 rows: cursor 1, cursor 2, their difference, RMS, average and frequency,
            // each read from the label text the graphic panel shows.
            AddRecord(ref data, "LKEY_218", this.scopeGraphicPanel.TextLabelCh1C1);
            AddRecord(ref data, "LKEY_219", this.scopeGraphicPanel.TextLabelCh1C2);
            AddRecord(ref data, "LKEY_220", this.scopeGraphicPanel.TextLabelCh1Diff);
            AddRecord(ref data, "LKEY_221", this.scopeGraphicPanel.TextLabelCh1RMS);
            AddRecord(ref data, "LKEY_222", this.scopeGraphicPanel.TextLabelCh1AVG);
            AddRecord(ref data, "LKEY_223", this.scopeGraphicPanel.TextLabelCh1Freq);

            // Channel 2 rows, in the same six-row order as channel 1.
            AddRecord(ref data, "LKEY_224", this.scopeGraphicPanel.TextLabelCh2C1);
            AddRecord(ref data, "LKEY_225", this.scopeGraphicPanel.TextLabelCh2C2);
            AddRecord(ref data, "LKEY_226", this.scopeGraphicPanel.TextLabelCh2Diff);
            AddRecord(ref data, "LKEY_227", this.scopeGraphicPanel.TextLabelCh2RMS);
            AddRecord(ref data, "LKEY_228", this.scopeGraphicPanel.TextLabelCh2AVG);
            AddRecord(ref data, "LKEY_229", this.scopeGraphicPanel.TextLabelCh2Freq);

            // Time cursor rows: the two time cursors, their difference, and the frequency derived
            // from the cursors.
            AddRecord(ref data, "LKEY_230", this.scopeGraphicPanel.TextLabelTimeC1);
            AddRecord(ref data, "LKEY_231", this.scopeGraphicPanel.TextLabelTimeC2);
            AddRecord(ref data, "LKEY_232", this.scopeGraphicPanel.TextLabelTimeDiff);
            AddRecord(ref data, "FreqCursors", this.scopeGraphicPanel.TextLabelTimeFreq);
        }

        #region Public Properties
        /// <summary>
        /// Gets the scope settings panel.
        /// </summary>
        /// <value>The scope settings panel.</value>
        /// <remarks></remarks>
        public ScopeNewSettingsPanel ScopeSettingsPanel
        {
            get { return this.scopeSettingsPanel; }
        }


        /// <summary>
        /// Gets the scope graphic panel.
        /// </summary>
        /// <value>The scope graphic panel.</value>
        public ScopeGraphicPanel ScopeGraphicPanel
        {
            get { return this.scopeGraphicPanel; }
        }

        /// <summary>
        /// Gets the mode continuous refresh.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [mode continuous refresh]; otherwise, <c>false</c>.
        /// </value>
        /// <remarks></remarks>
        public bool ModeContinuousRefresh
        {
            // Reflects the button rather than the setting; the two agree whenever
            // SynchronizeRefresh has run after the last RefreshMode change.
            get { return this.tsBtnContinuousRefresh.Checked; }
        }
        #endregion
        #region ITranslatableContainer Membres
        /// <summary>
        /// Translates the form with the specified language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <remarks></remarks>
        public void Translate(string language)
        {
            // Only sets the language through LVLanguage; nothing on this form is retranslated
            // directly here.
            LVLanguage.SetLanguage(language);
        }

        /// <summary>
        /// Releases the parent.
        /// </summary>
        /// <remarks></remarks>
        public void releaseParent()
        {
            // A zero owner undoes the owner window the constructor set from hParent.
            Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, (IntPtr)0);
        }

        /// <summary>
        /// Gets the res mgr.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public ResourceManager GetRessMgr()
        {
            // Returns the translation resource manager of this assembly, the same assembly the
            // LKEY lookups in this form pass to LVLanguage.
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        #endregion ITranslatableContainer Membres

        /// <summary>
        /// Updates the data.
        /// </summary>
        /// <param name="pointsCh1">The points CH1.</param>
        /// <param name="pointsCh2">The points CH2.</param>
        /// <param name="pointsExt">The points ext.</param>
        /// <remarks></remarks>
        public void UpdateData(float[] pointsCh1, float[] pointsCh2, float[] pointsExt)
        {
            // Separate arrays per channel and for the external input are handed unchanged to the
            // graphic panel.
            this.scopeGraphicPanel.UpdateData(pointsCh1, pointsCh2, pointsExt);
        }

        /// <summary>
        /// Updates the data.
        /// </summary>
        /// <param name="curveData">The curve data.</param>
        public void UpdateData(ArrayList curveData)
        {
            // Overload that hands a list of curves to the graphic panel's own list overload.
            this.scopeGraphicPanel.UpdateData(curveData);
        }

        #region Methods
        /// <summary>
        /// Translates the form and its tool strip buttons.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event information.</param>
        /// <remarks></remarks>
        public override void OnTranslate(object sender, EventArgs e)
        {
            // The base translates items registered with languageProvider; the tool strip buttons
            // were never registered, so their tooltips are set by hand here.
            base.OnTranslate(sender, e);

            // Retranslated on every language change so the About title and product name follow the
            // new language.
            TranslateAboutDialog();
            this.tsBtnPrint.ToolTipText = LVLanguage.GetText("LKEY_171", Assembly.GetExecutingAssembly());
            this.tsBtnRefresh.ToolTipText = LVLanguage.GetText("LKEY_172", Assembly.GetExecutingAssembly());
            this.tsBtnContinuousRefresh.ToolTipText = LVLanguage.GetText("LKEY_173", Assembly.GetExecutingAssembly());
            this.tsBtnAutoScale.ToolTipText = LVLanguage.GetText("LKEY_174", Assembly.GetExecutingAssembly());
            this.tsBtnMemory1.ToolTipText = LVLanguage.GetText("LKEY_175", Assembly.GetExecutingAssembly());
            this.tsBtnMemory2.ToolTipText = LVLanguage.GetText("LKEY_176", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Does the set MW gain.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="gain">The gain.</param>
        public virtual void SetMWGain(int port, int gain)
        {
        }

        /// <summary>
        /// Sorts the color settings form.
        /// </summary>
        /// <param name="sort">The sort.</param>
        /// <remarks></remarks>
        public void SortColorSettingsForm(PropertySort sort)
        {
            // The color form is created in Initialize and nulled in Dispose, so a call before load
            // or after disposal does nothing.
            if (this.colorSettingsForm != null)
                this.colorSettingsForm.SortColorSettings(sort);
        }

        /// <summary>
        /// Gets the color settings form.
        /// </summary>
        /// <value>The color settings form.</value>
        /// <remarks></remarks>
        public ScopeColorSettingsForm ColorSettingsForm
        {
            get { return colorSettingsForm; }
        }


        /// <summary>
        /// Starts the continous refresh.
        /// </summary>
        public void StartContinousRefresh()
        {
            // Runs the same toggle as the menu item, so if the mode is already ContinuousRefresh
            // this call stops the refresh instead of starting it.
            this.ProcessCommand("View.ContinuousRefresh");
        }
        #endregion //Methods

        #region Overridden methods
        /// <summary>
        /// Initializes the form.
        /// </summary>
        protected override void Initialize()
        {
            // Subscribes to the RefreshMode setting only; this needs Scope.GetApp() to be non-null
            // by the time OnLoad runs.
            Scope.GetApp().Module.ScopeNewSettings["RefreshMode"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

            // Created here rather than in the constructor, so ScopeSettingsPanel is null until the
            // form has loaded.
            this.scopeSettingsPanel = new ScopeNewSettingsPanel();
            languageProvider.SetTranslationID(this.scopeSettingsPanel, "LKEY_108");
            // Sets the title immediately for the current language; the translation id keeps it
            // updated on later language changes.
            this.scopeSettingsPanel.Text = LVLanguage.GetText("LKEY_108", System.Reflection.Assembly.GetExecutingAssembly());

            // The color form gets its own translation id so its caption follows language changes.
            this.colorSettingsForm = new ScopeColorSettingsForm();
            languageProvider.SetTranslationID(this.colorSettingsForm, "LKEY_211");
            this.colorSettingsForm.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            // Shown floating and immediately hidden, which registers the form with the dock panel;
            // later Show calls reopen it there and IsHidden is meaningful in OnMenuPopUp.
            this.colorSettingsForm.Show(this.dockPanel, DockState.Float);
            this.colorSettingsForm.Hide();

            this.scopeSettingsPanel.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            // The settings panel starts docked on the left and may be moved to any edge or
            // floated.
            this.scopeSettingsPanel.Show(this.dockPanel, DockState.DockLeft);

            // The graphic panel is allowed only in the document area, so it always fills the
            // centre of the dock panel.
            this.scopeGraphicPanel.DockAreas = DockAreas.Document;
            this.scopeGraphicPanel.Show(this.dockPanel, DockState.Document);

            // Applies the thread's current UI culture name as the form's language once all panels
            // exist.
            this.SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Synchronizes the refresh.
        /// </summary>
        protected void SynchronizeRefresh()
        {
            // Guards against being called while no application object exists.
            if (Scope.GetApp() == null)
                return;

            // Copies the setting into the button's check state in both directions, undoing the
            // flip that CheckOnClick made if the mode did not actually change.
            if (Scope.GetApp().Module.ScopeNewSettings.RefreshMode == RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.ContinuousRefresh)
                this.tsBtnContinuousRefresh.Checked = true;
            else
                this.tsBtnContinuousRefresh.Checked = false;
        }
        /// <summary>
        /// Translates the about dialog.
        /// </summary>
        protected void TranslateAboutDialog()
        {
            // Both guards are needed: the dialog is created in the constructor, and the version
            // and years come from the application settings.
            if (aboutForm == null)
                return;
            if (Scope.GetApp() == null)
                return;

            aboutForm.Title = LVLanguage.GetText("LKEY_206", Assembly.GetExecutingAssembly());
            aboutForm.SoftName = LVLanguage.GetText("LKEY_207", Assembly.GetExecutingAssembly());
            // The Version, FromYear and ToYear settings are cast directly, so they must hold a
            // string and two ints.
            ScopeAppSettings settings = (ScopeAppSettings)Scope.GetApp().Settings;
            aboutForm.Version = (string)settings[ScopeAppSettings.Setting.Version].Value;
            int fromYear = (int)settings[ScopeAppSettings.Setting.FromYear].Value;
            int toYear = (int)settings[ScopeAppSettings.Setting.ToYear].Value;
            // A negative FromYear means a single year: FromYear -1 with ToYear 9 shows "9", while
            // FromYear 5 gives "5, 9".
            if (fromYear < 0)
                aboutForm.Year = toYear.ToString();
            else
                aboutForm.Year = fromYear.ToString() + ", " + toYear.ToString();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the
        /// <see cref="T:System.Windows.Forms.Control"/> and its child controls and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; 
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Stop the timer.
            timer.Stop();

            // The timer was stopped just above, before components (which owns it) is disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The color form is not in components, so it is disposed here and nulled so that
            // SortColorSettingsForm skips it afterwards.
            if (this.colorSettingsForm != null)
            {
                this.colorSettingsForm.Dispose();
                this.colorSettingsForm = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load"></see> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="T:System.EventArgs"></see> that contains the event data.
        /// </param>
        protected override void OnLoad(System.EventArgs e)
        {
            // The Load event is raised first, then the panels are built and docked, then the About
            // dialog is filled using the loaded application settings.
            base.OnLoad(e);
            Initialize();
            TranslateAboutDialog();
        }

        /// <summary>
        /// Processes the command of the clicked menu item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event information.</param>
        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            // The cast assumes the menu always raises LVModuleMenuEventArgs; the id is the one
            // idProvider assigned in InitializeComponent.
            string id = ((LVModuleMenuEventArgs)e).Id;
            ProcessCommand(id);
        }

        /// <summary>
        /// Updates the check state of the menu items before a menu pops up.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event information.</param>
        protected override void OnMenuPopUp(object sender, EventArgs e)
        {
            // Read before the id test, so every popup needs a live application object.
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;
            LVModuleMenuEventArgs args = (LVModuleMenuEventArgs)e;
            // Only the View menu has check marks that depend on state; other menus pop up
            // unchanged.
            if (args.Id == "View")
            {
                // Follows RefreshMode, which the tool strip button or another caller may have
                // changed since the menu last opened.
                this.continuousRefreshMenuItem.Checked = settings.RefreshMode == RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.ContinuousRefresh;
                // Items are matched by id rather than by position, so reordering the View menu
                // keeps the check marks right.
                for (int i = 0; i < args.Item.MenuItems.Count; i++)
                {
                    // The check marks show whether each panel is visible; ShowScopeSettingsPanel
                    // and ShowColorSettingsPanel rely on this to know which way to toggle.
                    if (idProvider.GetId(args.Item.MenuItems[i]) == "View.ScopeSettings")
                        this.scopeSettingsMenuItem.Checked = !this.scopeSettingsPanel.IsHidden;
                    else if (idProvider.GetId(args.Item.MenuItems[i]) == "View.ColorSettings")
                        this.colorSettingsMenuItem.Checked = !this.colorSettingsForm.IsHidden;
                }
            }
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScopeModuleForm));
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
            this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.fileMenuItem = new System.Windows.Forms.MenuItem();
            this.printMenuItem = new System.Windows.Forms.MenuItem();
            this.printPreviewMenuItem = new System.Windows.Forms.MenuItem();
            this.printSetupMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.closeMenuItem = new System.Windows.Forms.MenuItem();
            this.viewMenuItem = new System.Windows.Forms.MenuItem();
            this.scopeSettingsMenuItem = new System.Windows.Forms.MenuItem();
            this.colorSettingsMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.refreshMenuItem = new System.Windows.Forms.MenuItem();
            this.continuousRefreshMenuItem = new System.Windows.Forms.MenuItem();
            this.optionsMenuItem = new System.Windows.Forms.MenuItem();
            this.autoScaleMenuItem = new System.Windows.Forms.MenuItem();
            this.helpMenuItem = new System.Windows.Forms.MenuItem();
            this.contentsAndIndexMenuItem = new System.Windows.Forms.MenuItem();
            this.memory1MenuItem = new System.Windows.Forms.MenuItem();
            this.memory2MenuItem = new System.Windows.Forms.MenuItem();
            this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
            this.toolsMenuItem = new System.Windows.Forms.MenuItem();
            this.tbBtnImageList = new System.Windows.Forms.ImageList(this.components);
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.lvToolStrip = new RaltaLia.Windows.Forms.LVToolStrip();
            this.tsBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsBtnContinuousRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnAutoScale = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnMemory1 = new System.Windows.Forms.ToolStripButton();
            this.tsBtnMemory2 = new System.Windows.Forms.ToolStripButton();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.lvToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileMenuItem
            // 
            this.idProvider.SetId(this.fileMenuItem, "File");
            this.fileMenuItem.Index = 0;
            this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.printMenuItem,
            this.printPreviewMenuItem,
            this.printSetupMenuItem,
            this.menuItem1,
            this.closeMenuItem});
            this.fileMenuItem.Text = "&File";
            this.languageProvider.SetTranslationID(this.fileMenuItem, "LKEY_10");
            // 
            // printMenuItem
            // 
            this.idProvider.SetId(this.printMenuItem, "File.Print");
            this.printMenuItem.Index = 0;
            this.printMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.printMenuItem.Text = "&Print...";
            this.languageProvider.SetTranslationID(this.printMenuItem, "LKEY_11");
            // 
            // printPreviewMenuItem
            // 
            this.idProvider.SetId(this.printPreviewMenuItem, "File.PrintPreview");
            this.printPreviewMenuItem.Index = 1;
            this.printPreviewMenuItem.Text = "Print Pre&view...";
            this.languageProvider.SetTranslationID(this.printPreviewMenuItem, "LKEY_12");
            // 
            // printSetupMenuItem
            // 
            this.idProvider.SetId(this.printSetupMenuItem, "File.PrintSetup");
            this.printSetupMenuItem.Index = 2;
            this.printSetupMenuItem.Text = "Print &Setup...";
            this.languageProvider.SetTranslationID(this.printSetupMenuItem, "LKEY_13");
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // closeMenuItem
            // 
            this.idProvider.SetId(this.closeMenuItem, "File.Close");
            this.closeMenuItem.Index = 4;
            this.closeMenuItem.Text = "&Close";
            this.languageProvider.SetTranslationID(this.closeMenuItem, "LKEY_14");
            // 
            // viewMenuItem
            // 
            this.idProvider.SetId(this.viewMenuItem, "View");
            this.viewMenuItem.Index = 1;
            this.viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.scopeSettingsMenuItem,
            this.colorSettingsMenuItem,
            this.menuItem3,
            this.refreshMenuItem,
            this.continuousRefreshMenuItem});
            this.viewMenuItem.Text = "&View";
            this.languageProvider.SetTranslationID(this.viewMenuItem, "LKEY_15");
            // 
            // scopeSettingsMenuItem
            // 
            this.scopeSettingsMenuItem.Checked = true;
            this.idProvider.SetId(this.scopeSettingsMenuItem, "View.ScopeSettings");
            this.scopeSettingsMenuItem.Index = 0;
            this.scopeSettingsMenuItem.Text = "&Oscilloscope Settings";
            this.languageProvider.SetTranslationID(this.scopeSettingsMenuItem, "LKEY_17");
            // 
            // colorSettingsMenuItem
            // 
            this.idProvider.SetId(this.colorSettingsMenuItem, "View.ColorSettings");
            this.colorSettingsMenuItem.Index = 1;
            this.colorSettingsMenuItem.Text = "&Color Settings";
            this.languageProvider.SetTranslationID(this.colorSettingsMenuItem, "LKEY_18");
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // refreshMenuItem
            // 
            this.idProvider.SetId(this.refreshMenuItem, "View.Refresh");
            this.refreshMenuItem.Index = 3;
            this.refreshMenuItem.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.refreshMenuItem.Text = "&Refresh";
            this.languageProvider.SetTranslationID(this.refreshMenuItem, "LKEY_19");
            // 
            // continuousRefreshMenuItem
            // 
            this.idProvider.SetId(this.continuousRefreshMenuItem, "View.ContinuousRefresh");
            this.continuousRefreshMenuItem.Index = 4;
            this.continuousRefreshMenuItem.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.continuousRefreshMenuItem.Text = "Con&tinuous Refresh";
            this.languageProvider.SetTranslationID(this.continuousRefreshMenuItem, "LKEY_20");
            // 
            // optionsMenuItem
            // 
            this.idProvider.SetId(this.optionsMenuItem, "Options");
            this.optionsMenuItem.Index = 2;
            this.optionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.autoScaleMenuItem});
            this.optionsMenuItem.Text = "&Options";
            this.languageProvider.SetTranslationID(this.optionsMenuItem, "LKEY_21");
            // 
            // autoScaleMenuItem
            // 
            this.idProvider.SetId(this.autoScaleMenuItem, "Options.AutoScale");
            this.autoScaleMenuItem.Index = 0;
            this.autoScaleMenuItem.Text = "&Auto Scale";
            this.languageProvider.SetTranslationID(this.autoScaleMenuItem, "LKEY_22");
            // 
            // helpMenuItem
            // 
            this.idProvider.SetId(this.helpMenuItem, "Help");
            this.helpMenuItem.Index = 4;
            this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.contentsAndIndexMenuItem});
            this.helpMenuItem.Text = "&Help";
            this.languageProvider.SetTranslationID(this.helpMenuItem, "LKEY_31");
            // 
            // contentsAndIndexMenuItem
            // 
            this.idProvider.SetId(this.contentsAndIndexMenuItem, "Help.Contents");
            this.contentsAndIndexMenuItem.Index = 0;
            this.contentsAndIndexMenuItem.Text = "&Contents and Index...";
            this.languageProvider.SetTranslationID(this.contentsAndIndexMenuItem, "LKEY_32");
            // 
            // memory1MenuItem
            // 
            this.idProvider.SetId(this.memory1MenuItem, "StoreMem1");
            this.memory1MenuItem.Index = 0;
            this.memory1MenuItem.Text = "Store in Memory &1";
            this.languageProvider.SetTranslationID(this.memory1MenuItem, "LKEY_237");
            // 
            // memory2MenuItem
            // 
            this.idProvider.SetId(this.memory2MenuItem, "StoreMem2");
            this.memory2MenuItem.Index = 1;
            this.memory2MenuItem.Text = "Store in Memory &2";
            this.languageProvider.SetTranslationID(this.memory2MenuItem, "LKEY_238");
            // 
            // mainMenu
            // 
            this.mainMenu.IdProvider = this.idProvider;
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuItem,
            this.viewMenuItem,
            this.optionsMenuItem,
            this.toolsMenuItem,
            this.helpMenuItem});
            this.mainMenu.ItemPopup += new System.EventHandler(this.OnMenuPopUp);
            // 
            // toolsMenuItem
            // 
            this.toolsMenuItem.Index = 3;
            this.toolsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.memory1MenuItem,
            this.memory2MenuItem});
            this.toolsMenuItem.Text = "&Tools";
            this.languageProvider.SetTranslationID(this.toolsMenuItem, "LKEY_236");
            // 
            // tbBtnImageList
            // 
            this.tbBtnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tbBtnImageList.ImageStream")));
            this.tbBtnImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.tbBtnImageList.Images.SetKeyName(0, "");
            this.tbBtnImageList.Images.SetKeyName(1, "");
            this.tbBtnImageList.Images.SetKeyName(2, "");
            this.tbBtnImageList.Images.SetKeyName(3, "");
            this.tbBtnImageList.Images.SetKeyName(4, "");
            this.tbBtnImageList.Images.SetKeyName(5, "");
            // 
            // lvToolStrip
            // 
            this.lvToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.lvToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.lvToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnPrint,
            this.toolStripSeparator1,
            this.tsBtnRefresh,
            this.tsBtnContinuousRefresh,
            this.toolStripSeparator2,
            this.tsBtnAutoScale,
            this.toolStripSeparator3,
            this.tsBtnMemory1,
            this.tsBtnMemory2});
            this.lvToolStrip.Location = new System.Drawing.Point(0, 0);
            this.lvToolStrip.Name = "lvToolStrip";
            this.lvToolStrip.Size = new System.Drawing.Size(800, 25);
            this.lvToolStrip.TabIndex = 6;
            this.lvToolStrip.Text = "lvToolStrip1";
            // 
            // tsBtnPrint
            // 
            this.tsBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnPrint.Image = global::RaltaLia.Instruments.Scope.Properties.Resources.print;
            this.tsBtnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPrint.Name = "tsBtnPrint";
            this.tsBtnPrint.Size = new System.Drawing.Size(23, 22);
            this.tsBtnPrint.Tag = "File.Print";
            this.tsBtnPrint.Text = "toolStripButton1";
            this.tsBtnPrint.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsBtnRefresh
            // 
            this.tsBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnRefresh.Image = global::RaltaLia.Instruments.Scope.Properties.Resources.refresh;
            this.tsBtnRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnRefresh.Name = "tsBtnRefresh";
            this.tsBtnRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsBtnRefresh.Tag = "View.Refresh";
            this.tsBtnRefresh.Text = "toolStripButton1";
            this.tsBtnRefresh.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // tsBtnContinuousRefresh
            // 
            this.tsBtnContinuousRefresh.CheckOnClick = true;
            this.tsBtnContinuousRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnContinuousRefresh.Image = global::RaltaLia.Instruments.Scope.Properties.Resources.cont_refresh;
            this.tsBtnContinuousRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnContinuousRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnContinuousRefresh.Name = "tsBtnContinuousRefresh";
            this.tsBtnContinuousRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsBtnContinuousRefresh.Tag = "View.ContinuousRefresh";
            this.tsBtnContinuousRefresh.Text = "toolStripButton1";
            this.tsBtnContinuousRefresh.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsBtnAutoScale
            // 
            this.tsBtnAutoScale.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnAutoScale.Image = global::RaltaLia.Instruments.Scope.Properties.Resources.autoscal;
            this.tsBtnAutoScale.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnAutoScale.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnAutoScale.Name = "tsBtnAutoScale";
            this.tsBtnAutoScale.Size = new System.Drawing.Size(23, 22);
            this.tsBtnAutoScale.Tag = "Options.AutoScale";
            this.tsBtnAutoScale.Text = "toolStripButton1";
            this.tsBtnAutoScale.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsBtnMemory1
            // 
            this.tsBtnMemory1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnMemory1.Image = global::RaltaLia.Instruments.Scope.Properties.Resources.memory1;
            this.tsBtnMemory1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnMemory1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMemory1.Name = "tsBtnMemory1";
            this.tsBtnMemory1.Size = new System.Drawing.Size(23, 22);
            this.tsBtnMemory1.Tag = "StoreMem1";
            this.tsBtnMemory1.Text = "toolStripButton1";
            this.tsBtnMemory1.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // tsBtnMemory2
            // 
            this.tsBtnMemory2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnMemory2.Image = global::RaltaLia.Instruments.Scope.Properties.Resources.memory2;
            this.tsBtnMemory2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtnMemory2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnMemory2.Name = "tsBtnMemory2";
            this.tsBtnMemory2.Size = new System.Drawing.Size(23, 22);
            this.tsBtnMemory2.Tag = "StoreMem2";
            this.tsBtnMemory2.Text = "toolStripButton1";
            this.tsBtnMemory2.Click += new System.EventHandler(this.OnToolstripButtonClick);
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockTabStatusDocument = false;
            this.dockPanel.DockTabStatusToolWindow = false;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dockPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockPanel.Location = new System.Drawing.Point(0, 25);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(800, 525);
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
            this.dockPanel.Skin = dockPanelSkin1;
            this.dockPanel.TabIndex = 8;
            // 
            // ScopeModuleForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(800, 550);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.lvToolStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu;
            this.Name = "ScopeModuleForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Oscilloscope";
            this.Activated += new System.EventHandler(this.OnActivated);
            this.languageProvider.SetTranslationID(this, "LKEY_205");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ScopeModuleForm_Closing);
            this.lvToolStrip.ResumeLayout(false);
            this.lvToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion //Overridden methods

        #region Handlers
        /// <summary>
        /// Shows the scope settings panel.
        /// </summary>
        protected void ShowScopeSettingsPanel()
        {
            // The check state was set from visibility when the View menu opened, so an unchecked
            // item means the panel is hidden: show it; a checked item means hide it.
            if (!this.scopeSettingsMenuItem.Checked)
            {
                // If no panel exists yet, one is created here without being docked or shown.
                if (this.scopeSettingsPanel == null)
                    this.scopeSettingsPanel = new ScopeNewSettingsPanel();
                else
                    this.scopeSettingsPanel.Show();
            }
            else
                this.scopeSettingsPanel.Hide();
        }

        /// <summary>
        /// Shows the color settings panel.
        /// </summary>
        protected void ShowColorSettingsPanel()
        {
            // Same toggle as the settings panel; Show(dockPanel) reattaches the form to the dock
            // panel it was registered with in Initialize.
            if (!this.colorSettingsMenuItem.Checked)
            {
                if (this.colorSettingsForm == null)
                    this.colorSettingsForm = new ScopeColorSettingsForm();
                else
                    this.colorSettingsForm.Show(this.dockPanel);
            }
            else
                this.colorSettingsForm.Hide();
        }

        /// <summary>
        /// Processes the command with the specified identifier.
        /// </summary>
        /// <param name="id">The command identifier.</param>
        protected virtual void ProcessCommand(string id)
        {
            // Settings are fetched before the switch, so every command, including Close, needs a
            // live application object.
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

            //Recupere la valeur du rafraichissement continue:
            int refreshMode = (int)settings["RefreshMode"].Value;
            // Integer division happens before the multiply, so any value under 1000000 gives 0;
            // TimeBase 5000000 gives 5 * 40 = 200, and 2500000 gives 2 * 40 = 80. The value is
            // only used by the ContinuousRefresh case.
            int interval = 0;
            //Calcule l'intervalle en fonction de ce qui change selon le mode:
            if ((int)settings["XYMode"].Value == (int)ScopeNewSettings.OnOffEnum.Off)
                interval = ((int)settings["TimeBase"].Value / 1000000) * 40;
            else
                interval = ((int)settings["XYSampling"].Value / 1000000) * 40;

            // Process the command
            try
            {

                // Each case is one of the ids set through idProvider or stored in a button's Tag;
                // unknown ids only produce a trace line.
                switch (id)
                {
                    case "File.Close":
                        this.Close();
                        break;

                    case "File.Print":
                        // Processes pending window messages before the modal dialog opens; the
                        // print, setup and preview cases all do this.
                        System.Windows.Forms.Application.DoEvents();
                        PrintDialog pd = new PrintDialog();
                        pd.Document = this.printDocument;
                        this.printDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
                        // Cancelling the dialog returns without printing.
                        if (pd.ShowDialog() != DialogResult.OK)
                            return;
                        // Raises PrintPage through OnPrintPage until HasMorePages is false: one
                        // page in portrait, two in landscape.
                        this.printDocument.Print();
                        break;

                    case "File.PrintSetup":
                        System.Windows.Forms.Application.DoEvents();
                        PageSetupDialog psd = new PageSetupDialog();
                        // Zero minimum margins with margin editing disabled; the dialog writes the
                        // chosen paper and orientation back to printDocument.
                        psd.MinMargins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                        psd.AllowMargins = false;
                        psd.Document = this.printDocument;
                        psd.ShowDialog();
                        break;

                    case "File.PrintPreview":
                        System.Windows.Forms.Application.DoEvents();
                        PrintPreviewDialog ppd = new PrintPreviewDialog();
                        ppd.Document = this.printDocument;
                        this.printDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
                        // Two preview pages side by side, which matches the graph page and data
                        // page of a landscape print.
                        ppd.PrintPreviewControl.Columns = 2;
                        ppd.PrintPreviewControl.Rows = 1;
                        ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                        // The preview opens maximized when this form is, otherwise at this form's
                        // size with its corner at 20,20.
                        if (WindowState == FormWindowState.Maximized)
                            ppd.WindowState = FormWindowState.Maximized;
                        else
                            ppd.SetBounds(20, 20, this.Width, this.Height);
                        ppd.ShowDialog();
                        // Repaints the graphic panel once the preview closes.
                        this.scopeGraphicPanel.Refresh();
                        break;

                    case "View.ScopeSettings":
                        this.ShowScopeSettingsPanel();
                        break;

                    case "View.ColorSettings":
                        this.ShowColorSettingsPanel();
                        break;

                    case "View.Refresh":
                        // Stops continuous refreshing and sets the Refresh mode; OnSettingsChanged
                        // then syncs the continuous button to unchecked.
                        timer.Stop();
                        settings["RefreshMode"].Value = RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.Refresh;
                        break;

                    case "View.ContinuousRefresh":
                        // Toggle: continuous becomes Stopped; any other mode starts the timer and
                        // becomes ContinuousRefresh.
                        if (settings.RefreshMode == RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.ContinuousRefresh)
                        {
                            timer.Stop();
                            settings["RefreshMode"].Value = RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.Stopped;
                        }
                        else
                        {
                            // The first tick waits at least 100 ms: 80 becomes 100 while 200 stays
                            // 200. OnTick then enforces its own floor of 400.
                            timer.Interval = (interval < 100) ? 100 : interval;
                            timer.Start();
                            // Setting the mode last means OnSettingsChanged finds
                            // ContinuousRefresh and starts the timer again, which has no further
                            // effect here.
                            settings["RefreshMode"].Value = RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.ContinuousRefresh;
                        }
                        break;

                    case "Options.AutoScale":
                        scopeGraphicPanel.DoAutoScale();
                        break;

                    case "Help.Contents":
                        // Opens the help file named by the base form's help provider.
                        Help.ShowHelp(this, mHelpProvider.HelpNamespace);
                        break;

                    case "StoreMem1":
                        // Memory 1 is slot 0; storing it unlocks ViewMemories and marks
                        // Mem1Enabled, then refreshes the settings panel so the grid shows the
                        // change.
                        scopeGraphicPanel.StoreMemory(0);
                        settings["ViewMemories"].ReadOnly = false;
                        settings["Mem1Enabled"].Value = EnabledDisabledEnum.Enabled;
                        this.scopeSettingsPanel.Refresh();
                        break;

                    case "StoreMem2":
                        // Same as StoreMem1 for slot 1 and Mem2Enabled.
                        scopeGraphicPanel.StoreMemory(1);
                        settings["ViewMemories"].ReadOnly = false;
                        settings["Mem2Enabled"].Value = EnabledDisabledEnum.Enabled;
                        this.scopeSettingsPanel.Refresh();
                        break;

                    default:
                        // Invalid ids are only traced, never shown to the user.
                        Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
                        break;
                }

            }
            catch (Exception exception)
            {
                // Any failure in a command is shown in a message box titled with the module's name
                // string instead of propagating.
                MessageBox.Show(exception.Message, RaltaLia.Instruments.Scope.Resources.Translation.Strings.LKEY_205);
            }
        }

        /// <summary>
        /// Called when [toolstrip button click].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnToolstripButtonClick(object sender, EventArgs e)
        {
            // Tag holds the same command id as the matching menu item, so buttons and menu items
            // share ProcessCommand.
            string id = (string)((ToolStripButton)sender).Tag;
            ProcessCommand(id);
        }

        /// <summary>
        /// Called when [activated].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event information.</param>
        protected void OnActivated(object sender, EventArgs e)
        {
            // The form is made topmost every time it becomes active.
            this.TopMost = true;
        }

        /// <summary>
        /// Handles the PrintPage event of the printDocument control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Drawing.Printing.PrintPageEventArgs"/> instance containing the event data.</param>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            SolidBrush CurrentPenBrush = new SolidBrush(Color.Black);
            RectangleF clippingRectangleBounds;
            // If the visible area exceeds the page, the margin bounds are used; otherwise the
            // visible area less the left and top margins. Example: visible 827 x 1169 with left
            // and top margins of 100 gives a 727 x 1069 rectangle.
            if ((e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width) || (e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height))
                clippingRectangleBounds = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
            else
                clippingRectangleBounds = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.Graphics.VisibleClipBounds.Width - e.MarginBounds.Left, e.Graphics.VisibleClipBounds.Height - e.MarginBounds.Top);

            #region Logo

            Image img = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;

            // Width over height; drawing at width 150 and height 150 / ratio keeps the aspect, so
            // a 300 x 100 logo is drawn 150 x 50.
            float widthRatio = img.Width / (float)img.Height;

            // The horizontal position uses the logo's native width plus 20 from the rectangle's
            // right edge, while the drawn width is fixed at 150.
            e.Graphics.DrawImage(img, clippingRectangleBounds.Width - (img.Width + 20), 25, 150, 150 / widthRatio);
            #endregion //Logo


            int margin = 15;
            // Landscape (wider than tall) prints over two pages, graph first and then data;
            // printedPanel carries which page is next between PrintPage calls.
            if (clippingRectangleBounds.Width > clippingRectangleBounds.Height)
            {
                // Second landscape page: only the data block, starting below the logo band
                // measured by the logo's native height.
                if (printedPanel)
                {
                    scopeGraphicPanel.PrintData(e.Graphics, new Point(100, 25 + img.Height + 25));
                    // There are no more pages to print.
                    e.HasMorePages = false;
                    // Reset so the next print job starts again with the graph page.
                    printedPanel = false;
                }
                else
                {

                    //SIZE IN FONCTION TO KEEP PROPORTION
                    int size = (int)clippingRectangleBounds.Height - (25 + img.Height + 25 + 2 * margin);
                    // The first of two landscape pages draws the graph, with its height filling
                    // what is left below the logo band and two margins, and its width set
                    // at 4:3 from that height. Example: with height 700, an image 100 high and margin
                    // 15, size = 700 - (25+100+25+30) = 520, so the graph is 693 x 520.
                    scopeGraphicPanel.PrintScopeGraphicPanel(e, new Point(margin, 25 + img.Height + 25), new System.Drawing.Size((int)(size * 4 / 3f), size));

                    // There are more pages to print.
                    e.HasMorePages = true;
                    // Tells the next PrintPage call of this job to print the data page.
                    printedPanel = true;
                }
            }
            else
            {
                // In portrait, the graph spans the page width minus two margins, at a 3:4
                // height. The data block starts 25 units below the graph.
                scopeGraphicPanel.PrintScopeGraphicPanel(e, new Point(margin, 25 + img.Height + 25), new System.Drawing.Size((int)(clippingRectangleBounds.Width - 2 * margin), (int)(((clippingRectangleBounds.Width - 2 * margin) * 3.0f / 4.0f))));
                // The data block starts at x 57, 25 units below the bottom of the graph, whose
                // height is three quarters of its width.
                scopeGraphicPanel.PrintData(e.Graphics, new Point(57, 25 + img.Height + 25 + (int)((clippingRectangleBounds.Width - 2 * margin) * 3.0f / 4.0f) + 25));

                // There are no more pages to print.
                e.HasMorePages = false;

            }
        }

        /// <summary>
        /// Called when [tick].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event information.</param>
        protected virtual void OnTick(object sender, EventArgs e)
        {
            // Read on every tick, so the mode can be changed elsewhere without touching the timer
            // directly.
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;
            int refreshMode = (int)settings["RefreshMode"].Value;
            // Any mode other than ContinuousRefresh stops the timer on the next tick.
            if (settings.RefreshMode != RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.ContinuousRefresh)
            {
                timer.Stop();
                return;
            }
            // Same formula as ProcessCommand, so a TimeBase or XYSampling change takes effect from
            // the next tick.
            int interval = 0;
            //Calcule l'intervalle en fonction de ce qui change selon le mode:
            if ((int)settings["XYMode"].Value == (int)ScopeNewSettings.OnOffEnum.Off)
                interval = ((int)settings["TimeBase"].Value / 1000000) * 40;
            else
                interval = ((int)settings["XYSampling"].Value / 1000000) * 40;
            // The floor is 400 here against 100 when starting: TimeBase 5000000 gives 200 ms for
            // the first tick and 400 ms afterwards.
            timer.Interval = (interval < 400) ? 400 : interval;
            // Writes ContinuousRefresh again on each tick; apart from retiming, this write is all
            // a tick does here.
            settings["RefreshMode"].Value = RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.ContinuousRefresh;
        }

        /// <summary>
        /// Called when [settings changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="RaltaLia.Settings.SettingEventArgs"/> instance containing the event data.</param>
        private void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            // Only RefreshMode is acted on, since Initialize subscribes to that setting alone.
            switch (args.Setting.Name)
            {
                case "RefreshMode":
                    // The tick stops the timer once the mode leaves ContinuousRefresh; setting
                    // the mode back starts it again.
                    if (Scope.GetApp().Module.ScopeNewSettings.RefreshMode == RaltaLia.Instruments.Scope.ScopeNewSettings.RefreshModeEnum.ContinuousRefresh)
                        timer.Start();
                    // Runs for every mode, so the button unchecks when the mode becomes Refresh or
                    // Stopped.
                    SynchronizeRefresh();
                    break;
                default:
                    break;
            }
        }

        #region LVWorkView Event Handlers
        private void ScopeModuleForm_Activated(object sender, EventArgs e)
        {
        }

        private void ScopeModuleForm_Deactivate(object sender, EventArgs e)
        {
        }



        #endregion //LVWorkView Event Handlers

        /// <summary>
        /// Wired to Closing but empty, so closing is never cancelled here.
        /// </summary>
        private void ScopeModuleForm_Closing(object sender, CancelEventArgs e)
        {
        }
        #endregion Handlers

        /// <summary>
        /// Builds one report data row: the label is the translated key, and the value is the label
        /// text parsed as a float.
        /// </summary>
        private void AddRecord(ref ArrayList data, string key, string valueText)
        {
            // Instrument
            string instrument = Scope.GetApp().GetType().Name;
            LVRecordData recordData;

            float value;
            try
            {
                // Parses with the current culture, so "0,5" is accepted under a culture using a
                // comma decimal separator; text with units such as "1.5 V" fails.
                value = Convert.ToSingle(valueText);
            }
            catch
            {
                // Any parse failure records 0 rather than skipping the row, keeping data rows
                // aligned with the setting rows.
                value = 0.0f;
            }

            // and add the record
            recordData = new LVRecordData(instrument, LVLanguage.GetText(key, System.Reflection.Assembly.GetExecutingAssembly()),
                                                              value);
            // Appended in call order, which is what keeps GetTableData in step with
            // GetTableSetting.
            data.Add(recordData);
        }
    }
}
