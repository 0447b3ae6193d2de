// Stand-in for the WeifenLuo DockPanel Suite DockPanel, DockPane, DockWindow and FloatWindow.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>Shows its contents as tabs; hidden while it holds no shown content.</summary>
    public class DockPane : Panel
    {
        /// <summary>
        /// Tabs come from a plain TabControl, unlike the DockPanel Suite pane, which draws its own
        /// tab strip and caption.
        /// </summary>
        private TabControl mTabs = new TabControl();
        private List<DockContent> mContents = new List<DockContent>();

        public DockPane()
        {
            mTabs.Dock = DockStyle.Fill;
            Controls.Add(mTabs);
        }

        public IList<DockContent> Contents => mContents;

        internal void Add(DockContent content)
        {
            if (!mContents.Contains(content)) mContents.Add(content);
            content.Dock = DockStyle.Fill;
            Sync();
        }

        internal void Remove(DockContent content)
        {
            mContents.Remove(content);
            foreach (TabPage page in mTabs.TabPages)
                if (page.Tag == content) { page.Controls.Remove(content); mTabs.TabPages.Remove(page); }
            Sync();
        }

        /// <summary>Puts a tab for every shown content and hides the pane when none is shown.</summary>
        internal void Sync()
        {
            foreach (DockContent content in mContents)
            {
                TabPage page = null;
                foreach (TabPage p in mTabs.TabPages) if (p.Tag == content) page = p;
                if (!content.IsHidden && page == null)
                {
                    page = new TabPage(content.TabText) { Tag = content };
                    page.Controls.Add(content);
                    mTabs.TabPages.Add(page);
                    mTabs.SelectedTab = page;
                }
                else if (content.IsHidden && page != null) mTabs.TabPages.Remove(page);
                else if (page != null) page.Text = content.TabText;
            }
            Visible = HasTabs;
            if (Parent is DockWindow window && window.DockState != DockState.Document) window.Visible = window.HasShownPane();
            if (Parent is FloatWindow floatWindow) floatWindow.Visible = HasTabs;
        }

        internal bool HasTabs => mTabs.TabPages.Count > 0;
    }

    /// <summary>Area of the dock panel (document or one side) holding panes.</summary>
    public class DockWindow : Panel
    {
        internal DockPane Pane = new DockPane();
        internal Splitter Splitter;

        public DockWindow(DockState state)
        {
            Pane.Dock = DockStyle.Fill;
            Controls.Add(Pane);
            DockState = state;
        }

        public DockState DockState { get; }

        internal bool HasShownPane()
        {
            foreach (Control c in Controls) if (c is DockPane pane && pane.HasTabs) return true;
            return false;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Splitter != null) Splitter.Visible = Visible;
        }
    }

    /// <summary>Top-level window of a floating content.</summary>
    public class FloatWindow : Form
    {
        internal DockPane Pane = new DockPane();

        public FloatWindow()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Pane.Dock = DockStyle.Fill;
            Controls.Add(Pane);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the window closes its contents; those with HideOnClose only hide.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                foreach (DockContent content in new List<DockContent>(Pane.Contents)) content.Close();
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>Container of the dock windows (one per DockState) and of the float windows.</summary>
    public class DockPanel : Panel
    {
        private Dictionary<DockState, DockWindow> mDockWindows = new Dictionary<DockState, DockWindow>();
        private List<FloatWindow> mFloatWindows = new List<FloatWindow>();

        public DockPanel()
        {
            // The document window fills what the side windows leave, so it is added first.
            foreach (DockState state in new[] { DockState.Document, DockState.DockLeft, DockState.DockRight, DockState.DockTop, DockState.DockBottom })
            {
                DockWindow window = new DockWindow(state);
                mDockWindows[state] = window;
                Controls.Add(window);
                if (state == DockState.Document) { window.Dock = DockStyle.Fill; continue; }
                window.Dock = state == DockState.DockLeft ? DockStyle.Left : state == DockState.DockRight ? DockStyle.Right : state == DockState.DockTop ? DockStyle.Top : DockStyle.Bottom;
                // Side windows get fixed pixel sizes here, unlike the DockPanel Suite, which sizes
                // them by the DockLeftPortion, DockRightPortion, DockTopPortion and
                // DockBottomPortion properties.
                window.Size = new Size(250, 150);
                window.Visible = false;
                window.Splitter = new Splitter { Dock = window.Dock, Visible = false };
                Controls.Add(window.Splitter);
                window.Splitter.BringToFront();
            }
            mDockWindows[DockState.Document].BringToFront();
        }

        /// <summary>
        /// Only stores the content, unlike the DockPanel Suite, where setting it slides that
        /// auto-hide content into view.
        /// </summary>
        public DockContent ActiveAutoHideContent { get; set; }
        public Color DockBackColor { get => BackColor; set => BackColor = value; }
        public bool DockTabStatusDocument { get; set; }
        public bool DockTabStatusToolWindow { get; set; }
        public DocumentStyle DocumentStyle { get; set; }
        /// <summary>
        /// Null until set, unlike the DockPanel Suite, whose panel starts with a default skin.
        /// </summary>
        public DockPanelSkin Skin { get; set; }
        public IDictionary<DockState, DockWindow> DockWindows => mDockWindows;
        public IList<FloatWindow> FloatWindows => mFloatWindows;

        /// <summary>Shows a content in the window of a state (float: a new float window).</summary>
        internal DockPane GetPane(DockState state)
        {
            // Auto-hide states have no window here, so their content lands in the document pane,
            // unlike the DockPanel Suite, which puts it on an auto-hide strip at the side.
            if (state != DockState.Float) return mDockWindows.TryGetValue(state, out DockWindow window) ? window.Pane : mDockWindows[DockState.Document].Pane;
            FloatWindow floatWindow = new FloatWindow { Owner = FindForm() };
            mFloatWindows.Add(floatWindow);
            return floatWindow.Pane;
        }
    }
}
