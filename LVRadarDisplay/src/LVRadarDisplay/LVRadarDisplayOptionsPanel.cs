/*
 * Shows an options window whose slider sets the radar refresh timer between 25 and 500. The
 * constructor loads the stored value into the slider. It then subscribes to that setting, so
 * changes made elsewhere move the slider, and applies the current UI culture's language. OK writes
 * the slider value back and hides the window. A close request is also turned into a hide.
 */
namespace RaltaLia.SyriLio.LVRadarDisplay {
    using RaltaLia.Localization;
    using RaltaLia.Windows.Forms;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    public class LVRadarDisplayOptionsPanel : LVForm, ITranslatableContainer {
        private LVButton  button1;
        private TrackBar             trackTimerRefresh;
        private LVGroupBox           groupBox1;
        private LVLabel              mLabelSlowest;
        private LVLabel              mLabelFastest;
        private LVLanguagePropertyProvider mLanguageProvider;
        private IContainer           components;

        public LVRadarDisplayOptionsPanel() {
            this.InitializeComponent();
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.mLanguageProvider);
            // TrackBar throws if the value is outside 25 to 500, so the stored setting must
            // already be in that range.
            this.trackTimerRefresh.Value = (int)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RefreshTimer].Value;
            // The subscription is made after the first read, so the initial value is set directly.
            // From then on the handler runs whether or not the window is visible.
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RefreshTimer].SettingChanged += new EventHandler(this.OnSettingChanged);
            this.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
        }

        public ResourceManager GetRessMgr() => LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout defer the slider range and the layout until EndInit and
        /// ResumeLayout. The design-time value of 75 is overwritten by the constructor. Each
        /// caption gets an LKEY id, so its English text is only a default.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.trackTimerRefresh = new TrackBar();
            this.button1 = new LVButton();
            this.groupBox1 = new LVGroupBox();
            this.mLabelFastest = new LVLabel();
            this.mLabelSlowest = new LVLabel();
            this.mLanguageProvider = new LVLanguagePropertyProvider(this.components);
            this.trackTimerRefresh.BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.mHelpProvider.HelpNamespace = GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            this.trackTimerRefresh.Location = new Point(16, 32);
            this.trackTimerRefresh.Maximum = 500;
            this.trackTimerRefresh.Minimum = 25;
            this.trackTimerRefresh.Name = "trackTimerRefresh";
            this.trackTimerRefresh.Size = new Size(264, 45);
            this.trackTimerRefresh.TabIndex = 0;
            this.trackTimerRefresh.TickFrequency = 25;
            this.trackTimerRefresh.Value = 75;
            this.button1.Location = new Point(224, 120);
            this.button1.Name = "button1";
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.mLanguageProvider.SetTranslationID(this.button1, "LKEY_35");
            this.button1.Click += new EventHandler(this.button1_Click);
            this.groupBox1.Controls.Add(this.mLabelFastest);
            this.groupBox1.Controls.Add(this.mLabelSlowest);
            this.groupBox1.Controls.Add(this.trackTimerRefresh);
            this.groupBox1.Location = new Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(296, 100);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Refresh time";
            this.mLanguageProvider.SetTranslationID(this.groupBox1, "LKEY_36");
            this.mLabelFastest.Location = new Point(16, 72);
            this.mLabelFastest.Name = "mLabelFastest";
            this.mLabelFastest.Size = new Size(88, 16);
            this.mLabelFastest.TabIndex = 2;
            this.mLabelFastest.Text = "Fastest";
            this.mLanguageProvider.SetTranslationID(this.mLabelFastest, "LKEY_37");
            this.mLabelSlowest.Location = new Point(184, 72);
            this.mLabelSlowest.Name = "mLabelSlowest";
            this.mLabelSlowest.Size = new Size(96, 16);
            this.mLabelSlowest.TabIndex = 1;
            this.mLabelSlowest.Text = "Slowest";
            this.mLabelSlowest.TextAlign = ContentAlignment.TopRight;
            this.mLanguageProvider.SetTranslationID(this.mLabelSlowest, "LKEY_38");
            this.AcceptButton = this.button1;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(312, 158);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpFileName = "LVRTS0.chm";
            this.HelpKeyword = "Html\\Tools Menu On Radar Display.htm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Tools Menu On Radar Display.htm");
            this.HelpNamespace = GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            this.HelpNavigator = HelpNavigator.Topic;
            this.mHelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            this.HelpString = "";
            this.mHelpProvider.SetHelpString(this, "");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVRadarDisplayOptionsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.mLanguageProvider.SetTranslationID(this, "LKEY_39");
            this.Closing += new CancelEventHandler(this.OnClosing);
            this.trackTimerRefresh.EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The cast expects every sender to be an LVSetting; any other sender throws
        /// InvalidCastException.
        /// </summary>
        protected void OnSettingChanged(object sender, EventArgs args) {
            // Only setting 30 drives the slider; the same handler could receive other settings.
            if (((LVSetting)sender).Id == (int)LVRadarDisplaySettings.Setting.RefreshTimer)
                this.trackTimerRefresh.Value = (int)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RefreshTimer].Value;
        }

        private void button1_Click(object sender, EventArgs e) {
            // Writing the setting raises SettingChanged, which sets the slider back to the same
            // value.
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RefreshTimer].Value = this.trackTimerRefresh.Value;
            // Hides the window in the same way OnClosing does.
            this.Hide();
        }

        private void OnClosing(object sender, CancelEventArgs e) {
            // Cancelling the close keeps the form alive so it can be shown again; the settings
            // subscription and language registration made in the constructor stay valid only
            // because the form is never disposed here.
            e.Cancel = true;
            this.Hide();
        }
    }
}
