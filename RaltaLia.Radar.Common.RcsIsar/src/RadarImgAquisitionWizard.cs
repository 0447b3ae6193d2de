/*
 * An abstract wizard form that walks the user through a fixed sequence of tab pages to set up and
 * run a radar acquisition. The constructor builds the controls and settings, lets the subclass
 * choose its type in InitWizardType, then prepares the acquisition tables and the graph.
 * Acquisition buttons open a modal progress form, while UpdateData receives data (possibly from
 * another thread), draws it, feeds it to acqCompute and enables Next or Finish when a run ends.
 * Only the Previous and Next buttons move between tabs, and the Deselecting guard blocks any other
 * change. A draggable vertical cursor on the graph sets acqCompute.IndexPosition.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using RaltaLia.Acq;
using RaltaLia.Localization;
using RaltaLia.Radar.Common.RcsIsar.Resources.Translation;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using Cursor = System.Windows.Forms.Cursor;

namespace RaltaLia.Radar.Common.RcsIsar
{
    public abstract partial class RadarImgAquisitionWizard : Form
    {
        public enum RcsIsarEnum {Rcs, Isar, Sar};

        /// <summary>
        /// Matches UpdateData's signature so that UpdateData can re-invoke itself on the UI thread.
        /// </summary>
        public delegate void UpdateDataThreadSafe(LVAcqData[] aData);

        //tab texts
        protected const int MAX_RTF_STRINGS = 10;
        //tabs test state
        protected bool[] completedTab;
        /// <summary>
        /// Set only by Finish; OnFormClosing skips its confirmation prompt when this is true.
        /// </summary>
        protected bool isFinish;
        protected RadarImgWizardSettingsPanel wizardSettingsPanel;
        protected RadarImgWizardSettings wizardSettings;
        protected RadarImgWizardGraphDrawer graphDrawer;
        protected ProgressBarForm acqForm;
        protected RadarImgAquisitionWizard.RcsIsarEnum wizardType;
        protected RadarImgAcqCompute acqCompute;
        /// <summary>
        /// Created here rather than in InitializeComponent; InitializeGraph configures it and adds
        /// it to wizardGraphPanel.
        /// </summary>
        protected LVGraphicCursor graphicTimeCursor = new LVGraphicCursor();

        /// <summary>
        /// Called by the constructor after InitializeTabs. acqCompute and graphDrawer are not
        /// assigned anywhere in this class, and the base constructor dereferences both before any
        /// subclass constructor body runs, so the override must set them.
        /// </summary>
        public abstract void InitWizardType();

        //CONSTRUCTORS
        public RadarImgAquisitionWizard()
        {
            // The order matters: InitializeSettings needs dockPanel from InitializeComponent,
            // IntializeAcqTables needs the acqCompute set by InitWizardType, and InitializeGraph
            // needs graphDrawer.
            InitializeComponent();
            InitializeSettings();
            InitializeTabs();
            InitWizardType();
            acqCompute.IntializeAcqTables();
            InitializeGraph();
            PerformAutoSize();
        }
        /// <summary>
        /// Put wizard into default state and graph drawer and data computer to default state with specified settings.
        /// </summary>
        /// <param name="settings">New radar settings.</param>
        public virtual void SetSettings(RadarImgWizardSettings settings)
        {
            // Refreshes the help text and button states for the current tab before the new
            // settings are stored and pushed to the settings grid and graph drawer.
            OnWizardTabsSelectedIndexChanged(this, new EventArgs());
            wizardTabs.Refresh();
            wizardSettings = settings;
            wizardSettingsPanel.InitGrid(wizardSettings);
            graphDrawer.WizardSettingsRef = wizardSettings;
        }
        public RadarImgWizardSettings GetSettings()
        {
            return wizardSettings;
        }
        public RadarImgAcqCompute AcqCompute { get { return acqCompute; } }
        public float GetTargetI(int index, int azimuth)
        {
            return acqCompute.TargetI[index][azimuth];
        }
        public float GetTargetQ(int index, int azimuth)
        {
            return acqCompute.TargetQ[index][azimuth];
        }
        public virtual void UpdateData(LVAcqData[] aData)
        {
            // Acquisition data may arrive on a worker thread; Invoke re-enters this method
            // synchronously on the UI thread, so the else branch always runs on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new UpdateDataThreadSafe(UpdateData), new object[] { aData });
            }
            else
            {
                graphDrawer.DisplayCurves(aData);
                // Curves are drawn for every batch, but only Target, Clutter or Reference runs are
                // processed and reported on the progress form.
                if (acqCompute.AcqType == AcqTypeEnum.Target || acqCompute.AcqType == AcqTypeEnum.Clutter || acqCompute.AcqType == AcqTypeEnum.Reference)
                {
                    ProcessStepEnum latestProcessStep = acqCompute.ProcessData(aData);
                    acqForm.SetProgressBarValue(acqCompute.GetPercentCompletion());
                    switch (latestProcessStep)
                    {
                        case ProcessStepEnum.Init:
                            break;
                        case ProcessStepEnum.Process:
                            break;
                        case ProcessStepEnum.End:
                            nextTabButton.Enabled = true;
                            // Finish needs both a target and a clutter acquisition; a reference
                            // acquisition alone does not enable it.
                            finishButton.Enabled = acqCompute.TargetAcq && acqCompute.ClutterAcq;
                            break;
                        case ProcessStepEnum.Cancel:
                            //reset
                            CancelData();
                            nextTabButton.Enabled = false;
                            break;
                        default:
                            break;
                    }
                }
                wizardGraphPanel.Refresh();
            }
        }

        public float GetAmplitude(int index)
        {
            return acqCompute.Amplitude[index];
        }
        public float GetPhase(int index)
        {
            return acqCompute.Phase[index];
        }
        protected void CancelData()
        {
            nextTabButton.Enabled = false;
            // The Finish state is recomputed rather than cleared.
            finishButton.Enabled = acqCompute.TargetAcq && acqCompute.ClutterAcq; //if process has been already carried out before: an acquisition can be cancelled
        }
        /// <summary>
        /// When the wizard is in default state, the tabs shall be initialized in their default state.
        /// </summary>
        protected virtual void InitializeTabs()
        {
            isFinish = false;
            finishButton.Enabled = false;
            // One flag per tab page, indexed like TabPages; OnNextTabButtonClick sets a flag and
            // OnWizardTabsDrawItem reads it.
            completedTab = new bool[wizardTabs.TabPages.Count];
            for (int i = 0; i < completedTab.Length; i++)
            {
                completedTab[i] = false;
            }
            DialogResult = DialogResult.None;
            // Disabling the page that is currently selected lets OnWizardTabDeselecting allow the
            // move to tab 0; otherwise the switch would be cancelled.
            wizardTabs.SelectedTab.Enabled = false;
            wizardTabs.TabPages[0].Enabled = true;
            wizardTabs.SelectTab(0);
        }
        protected void OnWizardTabDeselecting(object sender, TabControlCancelEventArgs e)
        {
            // Deselecting is cancelled whenever the page being left is enabled. The Previous and
            // Next handlers disable the current page before calling SelectTab, so only they can
            // change the tab, and clicking a tab header has no effect.
            if (e.TabPage.Enabled)
            {
                e.Cancel = true;
            }
        }
        
        protected void InitializeGraph()
        {
            graphDrawer.Initialize();
            InitializeGraphCursor();
            wizardGraphPanel.AddDrawableToPanel(graphicTimeCursor);
        }
        protected void InitializeGraphCursor()
        {
            graphicTimeCursor.Axis = graphDrawer.GraphicHAxis;
            graphicTimeCursor.Orientation = LVGraphicCursor.CursorOrientation.VERTICAL;
            graphicTimeCursor.ItemColor = Color.Red;
            graphicTimeCursor.DrawTriangles = false;
            // The initial value must lie inside GraphicHAxis; UpdateCursorPosition immediately
            // turns it into acqCompute.IndexPosition.
            graphicTimeCursor.Position = 13.0f;
            graphicTimeCursor.WideCursor = false;
            graphicTimeCursor.LineWidth = 3;
            UpdateCursorPosition();
        }
        protected virtual void InitializeSettings()
        {
            wizardSettingsPanel = new RadarImgWizardSettingsPanel();
            ResetSettings();
            wizardSettingsPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            wizardSettingsPanel.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
        }
        protected void PerformAutoSize()
        {
            // Caps the form width at 1331 pixels. On a screen 1280 pixels wide, the form takes the
            // full 1280.
            if (Screen.PrimaryScreen.Bounds.Width > 1331)
            {
                this.Width = 1331;
            } else
            {
                this.Width = Screen.PrimaryScreen.Bounds.Width;
            }
        }
        /// <summary>
        /// Automatically change panels when selecting new tab.
        /// </summary>
        protected virtual void OnPreviousTabButtonClick(object sender, EventArgs e)
        {
            // On the first tab nothing happens; ToggleButtonPrevious also disables the button
            // there.
            if (wizardTabs.SelectedIndex > 0)
            {
                //previous tab
                wizardTabs.SelectedTab.Enabled = false;
                wizardTabs.TabPages[wizardTabs.SelectedIndex - 1].Enabled = true;
                // IndexOf(SelectedTab) equals SelectedIndex, so the new selection is the page that
                // was just enabled.
                wizardTabs.SelectTab(wizardTabs.TabPages.IndexOf(wizardTabs.SelectedTab) - 1);
            }
        }
        /// <summary>
        /// Automatically change panels when selecting new tab.
        /// </summary>
        protected virtual void OnNextTabButtonClick(object sender, EventArgs e)
        {
            //set test as passed
            completedTab[wizardTabs.TabPages.IndexOf(wizardTabs.SelectedTab)] = true;
            //next tab
            if (wizardTabs.SelectedIndex < (wizardTabs.TabCount - 1))
            {
                wizardTabs.SelectedTab.Enabled = false;
                wizardTabs.TabPages[wizardTabs.SelectedIndex + 1].Enabled = true;
                // The current tab is marked completed before the bounds check, so pressing Next on
                // the last page still records that page as completed.
                wizardTabs.SelectTab(wizardTabs.TabPages.IndexOf(wizardTabs.SelectedTab) + 1);
            }
        }
        /// <summary>
        /// Create specific rectangular tabs (area + text)
        /// </summary>
        protected void OnWizardTabsDrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Brush TextBrush;
            TabPage TabPage = wizardTabs.TabPages[e.Index];
            Rectangle TabRect = wizardTabs.GetTabRect(e.Index);
            // Selected tab: black text on the default background. Unfinished tab: black text on
            // light gray. Completed tab: the system fore colour on the normal background.
            if (e.State == DrawItemState.Selected)
            {
                TextBrush = new SolidBrush(Color.Black);
            }
            else if (!completedTab[e.Index])
            {
                TextBrush = new SolidBrush(Color.Black);
                g.FillRectangle(Brushes.LightGray, e.Bounds);
            }
            else
            {
                TextBrush = new SolidBrush(e.ForeColor);
                e.DrawBackground();
            }

            Font NameFont = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            StringFormat TextFormat = new StringFormat();
            TextFormat.Alignment = StringAlignment.Center;
            TextFormat.LineAlignment = StringAlignment.Center;
            g.DrawString(TabPage.Text, NameFont, TextBrush, TabRect, new StringFormat(TextFormat));
        }
        /// <summary>
        /// Stop wizard by accepting current settings. If wizard is closed on another way, it's like settings were not changed.
        /// </summary>
        protected virtual void OnFinishButtonClick(object sender, EventArgs e)
        {
            // isFinish must be set before Close so that OnFormClosing does not ask for
            // confirmation and replace the OK result with Cancel.
            acqCompute.Finish();
            isFinish = true;
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Clear test results. Presents a confirmation prompt.
        /// </summary>
        protected void OnResetButtonClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.Translation.Strings.wizardAreYouSureResetText, Resources.Translation.Strings.wizardAreYouSureResetTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ResetWizard();
            }
        }
        /// <summary>
        /// Perform a total reset. Able to reuse the same Wizard object from one radar acquisition to another.
        /// </summary>
        protected virtual void ResetWizard()
        {
            // New default settings are created first so that graphDrawer can be pointed at them
            // before the tables, tabs, graph elements and cursor are rebuilt.
            ResetSettings();
            graphDrawer.WizardSettingsRef = wizardSettings;
            acqCompute.IntializeAcqTables();
            InitializeTabs();
            graphDrawer.ResetGraphicElement();
            InitializeGraphCursor();
        }
        /// <summary>
        /// Give back default settings for this wizard.
        /// </summary>
        protected virtual void ResetSettings()
        {
            // Replaces the settings object instead of modifying it, so anything still holding the
            // old reference keeps the old values.
            wizardSettings = new RadarImgWizardSettings();
            wizardSettingsPanel.InitGrid(wizardSettings);
        }

        protected virtual void OnTargetAcqButtonClick(object sender, EventArgs e)
        {
            // Each acquisition button follows the same pattern: prepare acqCompute for that kind
            // of acquisition, then block in the modal progress form while UpdateData delivers the
            // data.
            acqCompute.IntializeAcqTarget();
            OpenProgressBarForm();
        }
        protected virtual void OnClutterAcqButtonClick(object sender, EventArgs e)
        {
            acqCompute.IntializeAcqClutter();
            OpenProgressBarForm();
        }
        protected void OnAcqRefButtonClick(object sender, EventArgs e)
        {
            acqCompute.IntializeAcqReference();
            OpenProgressBarForm();
        }
        protected void OpenProgressBarForm()
        {
            acqForm = new ProgressBarForm();
            acqForm.SetTitleBar(Resources.Translation.Strings.AcquiringData);
            acqForm.TopMost = true;
            acqForm.StartPosition = FormStartPosition.Manual;
            // Centres the dialog horizontally on the wizard and places its top 100 pixels below
            // the wizard's vertical centre. With the wizard at (0,0), 1331×658, and a dialog 300
            // wide, the dialog lands at (516, 429).
            acqForm.Location = new System.Drawing.Point(this.Location.X + this.Width / 2 - acqForm.Width / 2, this.Location.Y + this.Height / 2 + 100);
            // Reset before ShowDialog, because data handled by UpdateData during the modal loop is
            // counted from this point.
            acqCompute.ResetProcess();
            // ShowDialog blocks here. A Cancel result makes acqCompute abandon the run.
            if (acqForm.ShowDialog() == DialogResult.Cancel)
            {
                acqCompute.CancelProcess();
            }
        }


        protected virtual string[] GetSelectedTabTexts()
        {
            //retrieve text resources for this tab.
            List<string> tabTextsRes = new List<string>();
            // The loop starts at 1, so at most MAX_RTF_STRINGS − 1 = 9 keys are returned.
            for (int i = 1; i < MAX_RTF_STRINGS; i++) //Text1, Text2 ...
            {

                // Keys are built from the control Name, not the tab label. For example, with only
                // tabAdjustOriginText1 and tabAdjustOriginText2 defined, the result is those two
                // keys, and the loop stops at Text3.
                string tabTextRes = wizardTabs.SelectedTab.Name + "Text" + i.ToString();
                if (LVLanguage.GetText(tabTextRes, Assembly.GetExecutingAssembly()) != null)
                {
                    tabTextsRes.Add(tabTextRes);
                }
                else
                {
                    //with such assumption as these objects are ordered in the same amount of tabs.
                    break;
                }
            }
            return tabTextsRes.ToArray();
        }

        protected virtual void OnWizardTabsSelectedIndexChanged(object sender, EventArgs e)
        {
            string[] tabTextsRes = GetSelectedTabTexts();
            //Initialize richtextbox's strings with additional rtf syntaxes corresponding to RTF formatting
            string[] richTextStrings = new string[tabTextsRes.Length+1];
            richTextStrings[0] = "{\\rtf1\\ansi "; 
            for (int i = 1; i < tabTextsRes.Length; i++)
            {
                richTextStrings[i] = "";
            }
            richTextStrings[tabTextsRes.Length] = "}";  //end of rtf

            // Writes the Rtf property through a thread-safe helper, combining the Strings
            // resources named by the keys with these RTF fragments.
            LVThreadSafe.SetPropertyFromResKey(richTextBox1, typeof(Strings), tabTextsRes, richTextStrings, "Rtf");


            // The toggles run on every tab change, so button, graph and cursor state always follow
            // the newly selected index.
            ToggleSimulatorAcqMode();
            ToggleButtonPrevious();
            ToggleButtonNext();
            ToggleGraph();
            ToggleTimeCursor();
        }

        protected void ToggleSimulatorAcqMode()
        {
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!isFinish)
            {
                // Answering No keeps the form open. Answering Yes closes it with
                // DialogResult.Cancel, so callers can tell an abandoned wizard from a finished
                // one.
                if (MessageBox.Show(Resources.Translation.Strings.wizardAreYouSureCloseText, Resources.Translation.Strings.wizardAreYouSureCloseTitle, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
            base.OnFormClosing(e);
        }

        protected void ToggleButtonPrevious()
        {
            if (wizardTabs.SelectedIndex == 0)
            {
                previousTabButton.Enabled = false;
            }
            else
            {
                previousTabButton.Enabled = true;
            }
        }
        protected void ToggleButtonNext()
        {
            if (wizardTabs.SelectedIndex == wizardTabs.TabPages.Count - 1)
            {
                nextTabButton.Enabled = false;
                return;
            }
            // On acquisition tabs, Next stays disabled until the matching acquisition has
            // completed; UpdateData enables it when a run reaches End.
            if (wizardTabs.SelectedTab == tabAcquireClutter)
            {
                nextTabButton.Enabled = acqCompute.ClutterAcq;
            }
            else if (wizardTabs.SelectedTab == tabAcquireTarget)
            {
                nextTabButton.Enabled = acqCompute.TargetAcq;
            }
            else if (wizardTabs.SelectedTab == tabAcquireReference)
            {
                nextTabButton.Enabled = acqCompute.ReferenceAcq;
            }
            else
            {
                nextTabButton.Enabled = true;
            }
        }
        /// <summary>
        /// Show or hide the graph depending on the selected tab
        /// </summary>
        protected virtual void ToggleGraph()
        {
            // Indices 0 and 1, tabInitialization and tabInstallPlate in the order the designer
            // adds them, hide the graph and the settings panel; every later tab shows both.
            if (wizardTabs.SelectedIndex >= 2)
            {
                wizardGraphPanel.Show();
                wizardSettingsPanel.Visible = true;
            }
            else
            {
                wizardGraphPanel.Hide();
                wizardSettingsPanel.Visible = false;
            }
            wizardTabs.Refresh();
        }

        /// <summary>
        /// Show or hide the graphic time cursor depending on the selected tab
        /// </summary>
        protected virtual void ToggleTimeCursor()
        {
            //if we are in the time origin window, we display a cursor which enables us to set the measurment time
            if (wizardTabs.SelectedIndex == 3)
            {
                graphicTimeCursor.DoDraw = true;
            }
            else
            {
                graphicTimeCursor.DoDraw = false;
            }
            wizardGraphPanel.Refresh();
        }
        protected void OnCenterPanelObjMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            // A mouse press and a drag both move the cursor to the pointer's x coordinate; y and
            // the clicked objects are ignored.
            MoveGraphicTimeCursor(x);
        }

        protected void OnCenterPanelObjMove(object sender, int x, int y)
        {
            MoveGraphicTimeCursor(x);
        }
        protected void OnTranslate(object paramSender, EventArgs paramEvent)
        {
        }
        /// <summary>
        /// Move the cursor being horizontal and centered in the graphic panel center (vertically movable) and find corresponding acqusition position in x.
        /// </summary>
        /// <param name="x"></param>
        protected void MoveGraphicTimeCursor(int x)
        {
            // The centre plot width excludes the west and east margins. With the designer sizes,
            // 1151 − 60 − 50 = 1041 pixels.
            int centerPanelWidth = wizardGraphPanel.Size.Width - wizardGraphPanel.WestPanelWidth - wizardGraphPanel.EastPanelWidth;
            float position = x / (float)centerPanelWidth;
            position = Math.Min(position, 1);
            position = Math.Max(position, 0);
            // Maps the clamped fraction onto the axis. |Min| + |Max| equals Max − Min only when
            // Min ≤ 0 ≤ Max. With Min = −10, Max = 30 and x = 520, the fraction is 520/1041 ≈
            // 0.4995, giving a position of about 9.98.
            graphicTimeCursor.Position = graphicTimeCursor.Axis.Min + position * (Math.Abs(graphicTimeCursor.Axis.Min) + Math.Abs(graphicTimeCursor.Axis.Max));
            UpdateCursorPosition();
            wizardGraphPanel.Refresh();
        }
        protected void UpdateCursorPosition()
        {
            // Scales the cursor position linearly to an integer index from 0 to 169, truncating.
            // With Min = 0, Max = 26 and Position = 13, this gives 169 × 0.5 = 84.5, which becomes
            // 84.
            acqCompute.IndexPosition = (int)(169 * (graphicTimeCursor.Position - graphicTimeCursor.Axis.Min) / (graphicTimeCursor.Axis.Max - graphicTimeCursor.Axis.Min));
        }

    }
}
