// Stand-in for the customised WeifenLuo DockPanel Suite DockContent (with the LV translation and help members).
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>A form shown inside a DockPanel.</summary>
    public class DockContent : Form
    {
        /// <summary>Raised by OnTranslate (sender = the content); the framework applies the content's translation IDs.</summary>
        public static event EventHandler TranslateContent;

        protected HelpProvider mHelpProvider = new HelpProvider();
        private string mTabText;
        private bool mIsHidden = true;
        private string mHelpKeyword, mHelpString;
        private HelpNavigator mHelpNavigator = HelpNavigator.Topic;

        /// <summary>Keeps the designed layout: under Mono the substitute fonts would scale the children (AutoScaleBaseSize).</summary>
        public DockContent()
        {
            AutoScale = false;
        }

        public DockAreas DockAreas { get; set; } = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
        public DockState ShowHint { get; set; } = DockState.Unknown;
        public DockState DockState { get; private set; } = DockState.Unknown;
        public bool HideOnClose { get; set; }
        public bool AllowEndUserDocking { get; set; } = true;
        public DockPanel DockPanel { get; private set; }
        public DockPane Pane { get; private set; }
        public bool IsHidden => mIsHidden;

        public string TabText
        {
            get { return mTabText ?? Text; }
            set { mTabText = value; Pane?.Sync(); }
        }

        /// <summary>Shows the content where it is docked in that panel, in its ShowHint state (document by default) the first time.</summary>
        public void Show(DockPanel dockPanel)
        {
            if (Pane != null && DockPanel == dockPanel) Show();
            else Show(dockPanel, ShowHint == DockState.Unknown ? DockState.Document : ShowHint);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            DockPanel = dockPanel;
            DockState = dockState;
            ShowIn(dockPanel.GetPane(dockState));
        }

        /// <summary>Shows this content in a new pane on the alignment side of a pane, taking that proportion of it.</summary>
        public void Show(DockPane previousPane, DockAlignment alignment, double proportion)
        {
            DockPane pane = new DockPane();
            bool vertical = alignment == DockAlignment.Top || alignment == DockAlignment.Bottom;
            pane.Dock = alignment == DockAlignment.Top ? DockStyle.Top : alignment == DockAlignment.Bottom ? DockStyle.Bottom : alignment == DockAlignment.Left ? DockStyle.Left : DockStyle.Right;
            pane.Size = new System.Drawing.Size((int)(previousPane.Width * (vertical ? 1 : proportion)), (int)(previousPane.Height * (vertical ? proportion : 1)));
            Control parent = previousPane.Parent;
            parent.Controls.Add(pane);
            previousPane.BringToFront();
            DockPanel = previousPane.Parent is DockWindow window ? window.Parent as DockPanel : null;
            ShowIn(pane);
        }

        private void ShowIn(DockPane pane)
        {
            Pane?.Remove(this);
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Pane = pane;
            mIsHidden = false;
            base.SetVisibleCore(true);
            pane.Add(this);
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (Pane != null && mIsHidden == value) { mIsHidden = !value; Pane.Sync(); }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && HideOnClose) { e.Cancel = true; Hide(); }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Pane?.Remove(this);
            base.OnFormClosed(e);
        }

        public string HelpNamespace
        {
            get { return mHelpProvider.HelpNamespace; }
            set { mHelpProvider.HelpNamespace = value; }
        }

        public string HelpFileName { get; set; }

        public string HelpKeyword
        {
            get { return mHelpKeyword; }
            set { mHelpKeyword = value; mHelpProvider.SetHelpKeyword(this, value); }
        }

        public HelpNavigator HelpNavigator
        {
            get { return mHelpNavigator; }
            set { mHelpNavigator = value; mHelpProvider.SetHelpNavigator(this, value); }
        }

        public string HelpString
        {
            get { return mHelpString; }
            set { mHelpString = value; mHelpProvider.SetHelpString(this, value); }
        }

        /// <summary>Switches the UI culture of the thread and translates this content.</summary>
        public void SetLanguage(string culture)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            OnTranslate(this, EventArgs.Empty);
        }

        /// <summary>Applies the translated texts; overrides add their own texts and call the base.</summary>
        public virtual void OnTranslate(object sender, EventArgs e)
        {
            TranslateContent?.Invoke(this, e);
        }
    }
}
