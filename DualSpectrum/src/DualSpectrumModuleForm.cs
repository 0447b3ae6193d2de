/*
 * Shows two spectrum graphs stacked above each other beside a settings grid, with menu and toolbar
 * commands for print, preview, page setup, close and refresh modes. Data comes in through
 * UpdateData and goes to a graphs manager, which draws both graph panels and their cursor
 * readouts. The latest data is kept so that changes to six named settings can redraw it. Printing
 * joins the two graph images into one bitmap, which the page handler scales under a logo on a
 * single page. A 200 ms timer rewrites the refresh mode while continuous mode is on, and a
 * language event relabels the form on the UI thread.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Settings;

using DualSpectrum.Resources.Translation;

namespace DualSpectrum
{
    /// <summary>
    /// The constructor relies on InitializeComponent having built every control before the
    /// settings, graphs manager, print document and timer are wired to them.
    /// </summary>
    public class DualSpectrumModuleForm : Form
    {
        /// <summary>
        /// Matches the signature of TranslateThreadSafe so that the handler can pass itself to
        /// Invoke and run again on the UI thread.
        /// </summary>
        protected delegate void TranslateThreadSafeDelegate(object sender, System.EventArgs e);

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuFile;
        private ToolStripMenuItem menuFileClose;
        private ToolStrip toolStrip1;
        private StatusStrip statusStrip1;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private DualSpectrumGraphicPanel graphicPanel1;
        private DualSpectrumGraphicPanel graphicPanel2;
        private DualSpectrumSettingsPanel dualSpectrumSettingPanel;
        private ToolStripMenuItem menuView;
        private ToolStripMenuItem menuViewRefresh;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem printSetupToolStripMenuItem;
        private ToolStripMenuItem menuViewContRefresh;
        private ToolStripButton toolStripBtnPrint;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripBtnRefresh;
        private ToolStripButton toolStripBtnContRefresh;
        /// <summary>
        /// Created by GenerateBitmapFromGraphicPanelsToBitmapToPrint and read by
        /// PrintDocument_PrintPage. It is disposed after printing or after the preview closes, so
        /// it must be built again before each print or preview.
        /// </summary>
        private Bitmap bitmapToPrint;
        /// <summary>
        /// One document is shared by print, preview and page setup, so paper and orientation chosen
        /// in page setup carry over to later prints.
        /// </summary>
        private PrintDocument printDocument;
        private DualSpectrumGraphsManager graphsManager;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so its handler can touch settings
        /// and controls without marshaling.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        private DualSpectrumSettings dualSpectrumSettings;
        /// <summary>
        /// Stays null until the first UpdateData call. OnSettingsChanged still passes it to
        /// DisplayCurves before then.
        /// </summary>
        private DualSpectrumData dualSpectrumData;

        private DualSpectrumCursorDataPanel cursorDataPanel1;
        private DualSpectrumCursorDataPanel cursorDataPanel2;

        public DualSpectrumModuleForm(IChirpController chirpController)
        {
            this.InitializeComponent();
            this.Text = Strings.DualSpectrum;

            // Settings are built from the controller and then read by name through the indexer,
            // both here and in the handlers below.
            this.dualSpectrumSettings = new DualSpectrumSettings(chirpController);
            this.dualSpectrumSettingPanel.InitGrid(this.dualSpectrumSettings);
            this.dualSpectrumSettingPanel.PropertySort = PropertySort.Categorized;

            // Each of these settings redraws the graphs through OnSettingsChanged, which checks
            // for the same names.
            this.dualSpectrumSettings["Trace1"].SettingsChanged += this.OnSettingsChanged;
            this.dualSpectrumSettings["Trace2"].SettingsChanged += this.OnSettingsChanged;
            this.dualSpectrumSettings["ColorTrace1"].SettingsChanged += this.OnSettingsChanged;
            this.dualSpectrumSettings["ColorTrace2"].SettingsChanged += this.OnSettingsChanged;
            this.dualSpectrumSettings["GraphType"].SettingsChanged += this.OnSettingsChanged;
            this.dualSpectrumSettings["Cursors"].SettingsChanged += this.OnSettingsChanged;

            // Created after the settings exist because the manager is given them together with
            // both graph and cursor panels.
            this.graphsManager = new DualSpectrumGraphsManager(this.graphicPanel1, this.graphicPanel2, this.cursorDataPanel1, this.cursorDataPanel2, this.dualSpectrumSettings);

            this.printDocument = new PrintDocument();
            // The page starts with zero margins, and the page setup dialog below does not let the
            // user change them.
            this.printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            this.printDocument.PrintPage += this.PrintDocument_PrintPage;

            this.refreshTimer = new System.Windows.Forms.Timer();
            this.refreshTimer.Interval = 200;
            this.refreshTimer.Tick += this.OnRefreshTimer;
            // The timer runs for the whole life of the form; the tick handler decides whether any
            // work is done.
            this.refreshTimer.Start();
        }

        /// <summary>
        /// The language event is reached through a type name, so it is removed here. Otherwise it
        /// would keep calling into this form after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer is stopped before the base disposal so that no tick arrives while the form
            // is being torn down.
            this.refreshTimer.Stop();
            // Undoes the subscription made at the end of InitializeComponent.
            RaltaLia.Localization.LVLanguage.Translate -= new System.EventHandler(this.TranslateThreadSafe);

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region public

        /// <summary>
        /// The latest data is kept so the graphs can be redrawn when a setting changes later.
        /// </summary>
        public void UpdateData(DualSpectrumData data)
        {
            this.dualSpectrumData = data;
            this.graphsManager.DisplayCurves(this.dualSpectrumData);
        }

        #endregion

        /// <summary>
        /// Dispatches on the string in the clicked item's Tag, so a menu item and a toolbar button
        /// with the same tag run the same code. A tag that matches no case does nothing.
        /// </summary>
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // The sender must be a ToolStripItem whose Tag is a string or null, or the casts
            // throw.
            string tag = (string)((ToolStripItem)sender).Tag;

            switch(tag)
            {
                case "File.Print":
                    try
                    {
                        // Pending UI messages are processed before a modal dialog opens.
                        Application.DoEvents();

                        PrintDialog printDlg = new PrintDialog();
                        // Binding the dialog to the shared document lets the printer chosen in the
                        // dialog apply to the Print call below.
                        printDlg.Document = this.printDocument;
                        this.printDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document

                        if (printDlg.ShowDialog() == DialogResult.OK)
                        {
                            // The bitmap is built only after the user confirms the dialog, and it
                            // is released once printing returns.
                            this.GenerateBitmapFromGraphicPanelsToBitmapToPrint();
                            this.printDocument.Print();
                            this.bitmapToPrint.Dispose();
                        }
                    }
                    catch { }
                    break;

                case "File.PageSetup":
                    Application.DoEvents();

                    PageSetupDialog pageDlg = new PageSetupDialog();
                    pageDlg.MinMargins = new Margins(0, 0, 0, 0);
                    pageDlg.AllowMargins = false;
                    pageDlg.Document = this.printDocument;
                    // The result is not checked. When the user confirms, the dialog itself stores
                    // the chosen paper and orientation on the document's default page settings.
                    pageDlg.ShowDialog();
                    break;

                case "File.Preview":
                    try
                    {
                        Application.DoEvents();
                        // The preview renders pages through the print handler, so the bitmap must
                        // exist before the dialog opens.
                        this.GenerateBitmapFromGraphicPanelsToBitmapToPrint();

                        PrintPreviewDialog printPreview = new PrintPreviewDialog();

                        printPreview.Document = this.printDocument;
                        this.printDocument.PrintController = new StandardPrintController(); // Mono leaves the last preview's or print's controller on the document
                        // Two pages are shown side by side in the preview.
                        printPreview.PrintPreviewControl.Columns = 2;
                        printPreview.PrintPreviewControl.Rows = 1;

                        // A fixed border stops the user from resizing the preview window.
                        printPreview.FormBorderStyle = FormBorderStyle.Fixed3D;

                        if (this.WindowState == FormWindowState.Maximized)
                        {
                            printPreview.WindowState = FormWindowState.Maximized;
                        }
                        else
                        {
                            // A non-maximized preview opens at the same size as this form.
                            printPreview.SetBounds(20, 20, this.Width, this.Height);
                        }
                        printPreview.ShowDialog();
                        // The preview window prints through the same handler while it is open, so
                        // the bitmap is disposed only after the dialog closes.
                        this.bitmapToPrint.Dispose();
                    }
                    catch { }
                    break;

                case "File.Close":
                    // Closing the form leads to Dispose, which stops the timer and removes the
                    // language handler.
                    this.Close();
                    break;

                case "View.Refresh":
                    // A single refresh ends continuous mode, so both the menu check and the
                    // toolbar check are cleared to keep them in step.
                    this.menuViewContRefresh.Checked = false;
                    this.toolStripBtnContRefresh.Checked = false;

                    this.dualSpectrumSettings["RefreshMode"].Value = DualSpectrumSettings.RefreshModeEnum.Refresh;

                    break;

                case "View.ContRefresh":
                    {
                        // The toggle follows the stored refresh mode, not the check state of
                        // whichever control was clicked, so the menu and the toolbar cannot drift
                        // apart.
                        bool isChecked = this.dualSpectrumSettings.RefreshMode == DualSpectrumSettings.RefreshModeEnum.ContinuousRefresh;

                        // For example, from ContinuousRefresh both checks are cleared and the mode
                        // becomes Stopped. From Stopped or Refresh both checks are set and the
                        // mode becomes ContinuousRefresh.
                        this.menuViewContRefresh.Checked = !isChecked;
                        this.toolStripBtnContRefresh.Checked = !isChecked;

                        if (isChecked)
                        {
                            this.dualSpectrumSettings["RefreshMode"].Value = DualSpectrumSettings.RefreshModeEnum.Stopped;
                        }
                        else
                        {
                            this.dualSpectrumSettings["RefreshMode"].Value = DualSpectrumSettings.RefreshModeEnum.ContinuousRefresh;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Stacks the two graph images vertically into one bitmap, which the print handler reads.
        /// It must run before Print or the preview dialog opens. The width is taken from the first
        /// graph only.
        /// </summary>
        private void GenerateBitmapFromGraphicPanelsToBitmapToPrint()
        {
            Bitmap bitmap1 = this.graphicPanel1.Print();
            Bitmap bitmap2 = this.graphicPanel2.Print();

            // For example, two 698 by 240 graph images give a 698 by 480 bitmap. A wider second
            // image is cut at the right, and a narrower one leaves a blank strip.
            this.bitmapToPrint = new Bitmap(bitmap1.Width, bitmap1.Height + bitmap2.Height);

            // Both images are drawn into the new bitmap through this one Graphics, the first at
            // the top and the second directly below it.
            Graphics graphics = Graphics.FromImage(this.bitmapToPrint);
            graphics.DrawImage(bitmap1, 0, 0, bitmap1.Width, bitmap1.Height);
            graphics.DrawImage(bitmap2, 0, bitmap1.Height, bitmap2.Width, bitmap2.Height);
            graphics.Save();
        }

        /// <summary>
        /// Lays out one page with the logo in the top band and the stacked graphs scaled to fit the
        /// rest. For example, a logo three times wider than tall gives a logo height of 50. An 800
        /// by 1000 area then leaves 750 by 900 for the image. A 698 by 480 bitmap is scaled by
        /// 750/698, about 1.0745, to roughly 750 by 516. It fits the height, so it is drawn at x 25
        /// and y about 50 + 25 + (900 - 516) / 2, which is about 267.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Half of this margin, 25, is used as the offset on each side when the image is placed
            // below.
            int marginPixels = 50;

            RectangleF graphicRectangle;
            // When the clip area is larger than the page, the margin bounds are used as they are.
            // Otherwise the width and height are measured from the margin's left and top edges to
            // the end of the clip area.
            if (e.Graphics.VisibleClipBounds.Width > e.PageBounds.Width || e.Graphics.VisibleClipBounds.Height > e.PageBounds.Height)
            {
                graphicRectangle = new RectangleF(e.MarginBounds.Left,
                                                             e.MarginBounds.Top,
                                                             e.MarginBounds.Width,
                                                             e.MarginBounds.Height);
            }
            else
            {
                graphicRectangle = new RectangleF(e.MarginBounds.Left,
                                                         e.MarginBounds.Top,
                                                         e.Graphics.VisibleClipBounds.Width - e.MarginBounds.Left,
                                                         e.Graphics.VisibleClipBounds.Height - e.MarginBounds.Top);
            }

            float logoHeight;
            Image img = global::DualSpectrum.Properties.Resources.zalleviaLogo;
            float proportion = (float)img.Width / img.Height;
            // The logo is always drawn 150 units wide, so its height follows the image's aspect
            // ratio and keeps it from stretching.
            logoHeight = 150 / proportion;
            e.Graphics.DrawImage(img, graphicRectangle.Width - (img.Width + 20), 25, 150, logoHeight);

            // The height left for the graphs is what remains after the logo band and the full
            // margin are taken away.
            float maxHeightAvailable = graphicRectangle.Height - logoHeight - marginPixels;
            float maxWidthAvailable = graphicRectangle.Width - marginPixels;

            // The size starts as the bitmap's pixel size and is then scaled in place.
            float dualSpectrumImgWidthProportional = this.bitmapToPrint.Width;
            float dualSpectrumImgHeightProportional = this.bitmapToPrint.Height;

            // The image is fitted to the available width first. The height check below shrinks it
            // further only when that scaled height would overflow, so the aspect ratio is kept in
            // both cases.
            float proportionWidthHeight = maxWidthAvailable / dualSpectrumImgWidthProportional;

            dualSpectrumImgWidthProportional = dualSpectrumImgWidthProportional * proportionWidthHeight;
            dualSpectrumImgHeightProportional = dualSpectrumImgHeightProportional * proportionWidthHeight;

            // Verify if is bigger like height
            if (dualSpectrumImgHeightProportional > maxHeightAvailable)
            {
                // For example, if fitting to the width gives a height of 1000 but only 900 is
                // free, the factor 0.9 shrinks width and height alike.
                float proportionHeightWidth = maxHeightAvailable / dualSpectrumImgHeightProportional;

                // Width
                dualSpectrumImgWidthProportional = dualSpectrumImgWidthProportional * proportionHeightWidth;

                // Height
                dualSpectrumImgHeightProportional = dualSpectrumImgHeightProportional * proportionHeightWidth;
            }

            // The image is centred in the space left over, offset by half the margin and placed
            // below the logo band.
            e.Graphics.DrawImage(this.bitmapToPrint,
                (int)(((float)marginPixels / 2) + ((maxWidthAvailable - dualSpectrumImgWidthProportional) / 2)),
                logoHeight + (marginPixels / 2) + ((maxHeightAvailable - dualSpectrumImgHeightProportional) / 2),
                (int)dualSpectrumImgWidthProportional,
                (int)dualSpectrumImgHeightProportional);

            // Both graphs always fit on a single page.
            e.HasMorePages = false;
        }

        /// <summary>
        /// While continuous mode is on, the refresh mode setting is written again every 200 ms,
        /// which is five times a second. In any other mode the tick does nothing.
        /// </summary>
        private void OnRefreshTimer(object sender, EventArgs e)
        {
            // Checking the stored mode makes a Refresh or Stopped mode leave the timer idle
            // without stopping it.
            if (this.dualSpectrumSettings.RefreshMode == DualSpectrumSettings.RefreshModeEnum.ContinuousRefresh)
            {
                this.dualSpectrumSettings.WriteSetting("RefreshMode");
            }
        }

        /// <summary>
        /// The translate event may be raised from another thread. Invoke runs the handler on the UI
        /// thread and waits for it to finish before returning.
        /// </summary>
        private void TranslateThreadSafe(object paramSender, System.EventArgs paramEvent)
        {
            // InvokeRequired is true when the event arrives on a thread other than the one that
            // created the form.
            if (this.InvokeRequired)
            {
                this.Invoke(new TranslateThreadSafeDelegate(TranslateThreadSafe), new object[] { paramSender, paramEvent });
                return;
            }

            // Reached only on the UI thread, either directly or through the Invoke above.
            this.OnTranslate(paramSender, paramEvent);
        }

        /// <summary>
        /// The graphs are rebuilt and repainted so that any text they draw picks up the new
        /// language, and then every menu and toolbar label is set again.
        /// </summary>
        public void OnTranslate(object sender, System.EventArgs e)
        {
            // The settings grid is relabelled first, before the graphs are rebuilt and repainted.
            this.dualSpectrumSettingPanel.Translate();
            this.graphicPanel1.UpdateGraph();
            this.graphicPanel2.UpdateGraph();
            this.graphicPanel1.Refresh();
            this.graphicPanel2.Refresh();

            // The window title is reset here as well as in the constructor, so it follows the new
            // language.
            this.Text = Strings.DualSpectrum;
            this.menuFile.Text = Strings.FileMenuLabel;
            this.printToolStripMenuItem.Text = Strings.PrintFileMenuLabel;
            this.printPreviewToolStripMenuItem.Text = Strings.PrintPreviewFileMenuLabel;
            this.printSetupToolStripMenuItem.Text = Strings.PrintSetupFileMenuLabel;
            this.menuFileClose.Text = Strings.CloseFileMenuLabel;

            this.menuView.Text = Strings.ViewMenuLabel;
            this.menuViewRefresh.Text = Strings.RefreshMenuLabel;
            this.menuViewContRefresh.Text = Strings.ContinuousRefreshMenuLabel;

            this.toolStripBtnPrint.Text = Strings.PrintFileMenuLabel;
            this.toolStripBtnRefresh.Text = Strings.RefreshMenuLabel;
            this.toolStripBtnContRefresh.Text = Strings.ContinuousRefreshMenuLabel;
        }

        /// <summary>
        /// Only the six settings subscribed in the constructor are handled here. Any other property
        /// name is ignored.
        /// </summary>
        private void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            // The name of the changed setting decides whether a redraw is needed.
            string propertyName = args.Setting.PropertyName;

            if (propertyName == "Trace1" || propertyName == "Trace2" || propertyName == "ColorTrace1" || propertyName == "ColorTrace2" || propertyName == "GraphType" || propertyName == "Cursors")
            {
                // Panel heights are adjusted before the graphs are rebuilt, so the redraw uses the
                // final size.
                this.UpdateCursorDataPanelVisibility();
                // The graphs are rebuilt from the new settings first, and then the kept data is
                // drawn into them again.
                this.graphsManager.UpdateGraphs();
                this.graphsManager.DisplayCurves(this.dualSpectrumData);
            }
        }

        /// <summary>
        /// Runs once the form is loading, when the split panels have their real sizes, so the graph
        /// heights worked out from them are correct.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Move the splitter to fully display the settings.
            this.dualSpectrumSettingPanel.Splitter = 225;

            this.UpdateCursorDataPanelVisibility();
        }

        /// <summary>
        /// With cursors on, each graph gives up the height of its readout panel. For example, a
        /// 332-high split panel minus an 88-high readout leaves a 244-high graph.
        /// </summary>
        private void UpdateCursorDataPanelVisibility()
        {
            // Both readout panels show whenever the cursor setting is anything other than Off.
            this.cursorDataPanel1.Visible = this.dualSpectrumSettings.Cursors != DualSpectrumSettings.CursorEnum.Off;
            this.cursorDataPanel2.Visible = this.dualSpectrumSettings.Cursors != DualSpectrumSettings.CursorEnum.Off;

            if (this.dualSpectrumSettings.Cursors == DualSpectrumSettings.CursorEnum.Off)
            {
                // With cursors off, each graph fills the full height of its split panel.
                this.graphicPanel1.Height = this.splitContainer2.Panel1.Height;
                this.graphicPanel2.Height = this.splitContainer2.Panel2.Height;
            }
            else
            {
                this.graphicPanel1.Height = this.splitContainer2.Panel1.Height - this.cursorDataPanel1.Height;
                this.graphicPanel2.Height = this.splitContainer2.Panel2.Height - this.cursorDataPanel2.Height;
            }
        }

        #region Win Designer

        /// <summary>
        /// Builds the layout: a menu strip, toolbar and status strip, and an outer split with the
        /// stacked graphs on the left and the settings grid on the right. The Tag strings set here
        /// are what OnMenuItemClick switches on, and the language handler is subscribed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DualSpectrumModuleForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewContRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnContRefresh = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.cursorDataPanel1 = new DualSpectrum.DualSpectrumCursorDataPanel();
            this.graphicPanel1 = new DualSpectrum.DualSpectrumGraphicPanel();
            this.cursorDataPanel2 = new DualSpectrum.DualSpectrumCursorDataPanel();
            this.graphicPanel2 = new DualSpectrum.DualSpectrumGraphicPanel();
            this.dualSpectrumSettingPanel = new DualSpectrum.DualSpectrumSettingsPanel();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuView});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1085, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.printSetupToolStripMenuItem,
            this.toolStripMenuItem1,
            this.menuFileClose});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = global::DualSpectrum.Resources.Translation.Strings.FileMenuLabel;
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printToolStripMenuItem.Tag = "File.Print";
            this.printToolStripMenuItem.Text = global::DualSpectrum.Resources.Translation.Strings.PrintFileMenuLabel;
            this.printToolStripMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printPreviewToolStripMenuItem.Tag = "File.Preview";
            this.printPreviewToolStripMenuItem.Text = global::DualSpectrum.Resources.Translation.Strings.PrintPreviewFileMenuLabel;
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // printSetupToolStripMenuItem
            // 
            this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
            this.printSetupToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printSetupToolStripMenuItem.Tag = "File.PageSetup";
            this.printSetupToolStripMenuItem.Text = global::DualSpectrum.Resources.Translation.Strings.PrintSetupFileMenuLabel;
            this.printSetupToolStripMenuItem.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // menuFileClose
            // 
            this.menuFileClose.Name = "menuFileClose";
            this.menuFileClose.Size = new System.Drawing.Size(152, 22);
            this.menuFileClose.Tag = "File.Close";
            this.menuFileClose.Text = global::DualSpectrum.Resources.Translation.Strings.CloseFileMenuLabel;
            this.menuFileClose.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // menuView
            // 
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewRefresh,
            this.menuViewContRefresh});
            this.menuView.Name = "menuView";
            this.menuView.Size = new System.Drawing.Size(44, 20);
            this.menuView.Text = global::DualSpectrum.Resources.Translation.Strings.ViewMenuLabel;
            // 
            // menuViewRefresh
            // 
            this.menuViewRefresh.Name = "menuViewRefresh";
            this.menuViewRefresh.ShowShortcutKeys = false;
            this.menuViewRefresh.Size = new System.Drawing.Size(178, 22);
            this.menuViewRefresh.Tag = "View.Refresh";
            this.menuViewRefresh.Text = global::DualSpectrum.Resources.Translation.Strings.RefreshMenuLabel;
            this.menuViewRefresh.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // menuViewContRefresh
            // 
            this.menuViewContRefresh.Name = "menuViewContRefresh";
            this.menuViewContRefresh.Size = new System.Drawing.Size(178, 22);
            this.menuViewContRefresh.Tag = "View.ContRefresh";
            this.menuViewContRefresh.Text = global::DualSpectrum.Resources.Translation.Strings.ContinuousRefreshMenuLabel;
            this.menuViewContRefresh.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnPrint,
            this.toolStripSeparator1,
            this.toolStripBtnRefresh,
            this.toolStripBtnContRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1085, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripBtnPrint
            // 
            this.toolStripBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnPrint.Image = global::DualSpectrum.Properties.Resources.print;
            this.toolStripBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnPrint.Name = "toolStripBtnPrint";
            this.toolStripBtnPrint.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnPrint.Tag = "File.Print";
            this.toolStripBtnPrint.Text = global::DualSpectrum.Resources.Translation.Strings.PrintFileMenuLabel;
            this.toolStripBtnPrint.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripBtnRefresh
            // 
            this.toolStripBtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnRefresh.Image = global::DualSpectrum.Properties.Resources.refresh;
            this.toolStripBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnRefresh.Name = "toolStripBtnRefresh";
            this.toolStripBtnRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnRefresh.Tag = "View.Refresh";
            this.toolStripBtnRefresh.Text = global::DualSpectrum.Resources.Translation.Strings.RefreshMenuLabel;
            this.toolStripBtnRefresh.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // toolStripBtnContRefresh
            // 
            this.toolStripBtnContRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnContRefresh.Image = global::DualSpectrum.Properties.Resources.cont_refresh;
            this.toolStripBtnContRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnContRefresh.Name = "toolStripBtnContRefresh";
            this.toolStripBtnContRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnContRefresh.Tag = "View.ContRefresh";
            this.toolStripBtnContRefresh.Text = global::DualSpectrum.Resources.Translation.Strings.ContinuousRefreshMenuLabel;
            this.toolStripBtnContRefresh.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 719);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1085, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this.dualSpectrumSettingPanel);
            this.splitContainer1.Size = new System.Drawing.Size(1085, 670);
            this.splitContainer1.SplitterDistance = 698;
            this.splitContainer1.TabIndex = 3;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel1.Controls.Add(this.cursorDataPanel1);
            this.splitContainer2.Panel1.Controls.Add(this.graphicPanel1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer2.Panel2.Controls.Add(this.cursorDataPanel2);
            this.splitContainer2.Panel2.Controls.Add(this.graphicPanel2);
            this.splitContainer2.Size = new System.Drawing.Size(698, 670);
            this.splitContainer2.SplitterDistance = 332;
            this.splitContainer2.TabIndex = 0;
            // 
            // cursorDataPanel1
            // 
            this.cursorDataPanel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cursorDataPanel1.Location = new System.Drawing.Point(12, 246);
            this.cursorDataPanel1.Name = "cursorDataPanel1";
            this.cursorDataPanel1.Size = new System.Drawing.Size(663, 88);
            this.cursorDataPanel1.TabIndex = 1;
            // 
            // graphicPanel1
            // 
            this.graphicPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphicPanel1.BackColor = System.Drawing.Color.White;
            this.graphicPanel1.EastPanelcolor = System.Drawing.Color.White;
            this.graphicPanel1.EastPanelWidth = 40;
            this.graphicPanel1.Location = new System.Drawing.Point(0, 0);
            this.graphicPanel1.MainPanelcolor = System.Drawing.Color.White;
            this.graphicPanel1.Name = "graphicPanel1";
            this.graphicPanel1.NorthPanelcolor = System.Drawing.Color.White;
            this.graphicPanel1.NorthPanelWidth = 24;
            this.graphicPanel1.OrderingDraw = false;
            this.graphicPanel1.ScalePanel = 1F;
            this.graphicPanel1.ScrollablePanel = false;
            this.graphicPanel1.SelectableCurve = false;
            this.graphicPanel1.Size = new System.Drawing.Size(698, 240);
            this.graphicPanel1.SouthPanelcolor = System.Drawing.Color.White;
            this.graphicPanel1.SouthPanelWidth = 48;
            this.graphicPanel1.TabIndex = 0;
            this.graphicPanel1.WestPanelcolor = System.Drawing.Color.White;
            this.graphicPanel1.WestPanelWidth = 80;
            // 
            // cursorDataPanel2
            // 
            this.cursorDataPanel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cursorDataPanel2.Location = new System.Drawing.Point(12, 243);
            this.cursorDataPanel2.Name = "cursorDataPanel2";
            this.cursorDataPanel2.Size = new System.Drawing.Size(663, 88);
            this.cursorDataPanel2.TabIndex = 2;
            // 
            // graphicPanel2
            // 
            this.graphicPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphicPanel2.BackColor = System.Drawing.Color.White;
            this.graphicPanel2.EastPanelcolor = System.Drawing.Color.White;
            this.graphicPanel2.EastPanelWidth = 40;
            this.graphicPanel2.Location = new System.Drawing.Point(0, 0);
            this.graphicPanel2.MainPanelcolor = System.Drawing.Color.White;
            this.graphicPanel2.Name = "graphicPanel2";
            this.graphicPanel2.NorthPanelcolor = System.Drawing.Color.White;
            this.graphicPanel2.NorthPanelWidth = 24;
            this.graphicPanel2.OrderingDraw = false;
            this.graphicPanel2.ScalePanel = 1F;
            this.graphicPanel2.ScrollablePanel = false;
            this.graphicPanel2.SelectableCurve = false;
            this.graphicPanel2.Size = new System.Drawing.Size(698, 240);
            this.graphicPanel2.SouthPanelcolor = System.Drawing.Color.White;
            this.graphicPanel2.SouthPanelWidth = 48;
            this.graphicPanel2.TabIndex = 1;
            this.graphicPanel2.WestPanelcolor = System.Drawing.Color.White;
            this.graphicPanel2.WestPanelWidth = 80;
            // 
            // dualSpectrumSettingPanel
            // 
            this.dualSpectrumSettingPanel.BackColor = System.Drawing.SystemColors.Control;
            this.dualSpectrumSettingPanel.CommandsBackColor = System.Drawing.Color.White;
            this.dualSpectrumSettingPanel.CommandsLinkColor = System.Drawing.Color.White;
            this.dualSpectrumSettingPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.dualSpectrumSettingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dualSpectrumSettingPanel.Location = new System.Drawing.Point(0, 0);
            this.dualSpectrumSettingPanel.Name = "dualSpectrumSettingPanel";
            this.dualSpectrumSettingPanel.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.dualSpectrumSettingPanel.Size = new System.Drawing.Size(383, 670);
            this.dualSpectrumSettingPanel.Splitter = 331;
            this.dualSpectrumSettingPanel.TabIndex = 0;
            this.dualSpectrumSettingPanel.ToolbarVisible = false;
            // 
            // DualSpectrumModuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1085, 741);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "DualSpectrumModuleForm";
            this.ShowInTaskbar = false;
            this.Text = "Dual Spectrum";
            this.Load += new System.EventHandler(this.OnLoad);
            RaltaLia.Localization.LVLanguage.Translate += new System.EventHandler(this.TranslateThreadSafe);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
