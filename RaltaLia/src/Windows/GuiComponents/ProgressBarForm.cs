using System;
using System.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>Progress of a long task; closes itself with OK at 100 %, closing it by hand answers Cancel.</summary>
    public class ProgressBarForm : Form
    {
        private ProgressBar mProgressBar = new ProgressBar { Dock = DockStyle.Fill };

        public ProgressBarForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 24);
            Controls.Add(mProgressBar);
        }

        public void SetTitleBar(string title)
        {
            Text = title;
        }

        /// <summary>Shows the percentage; may be called from any thread.</summary>
        public void SetProgressBarValue(double percent)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<double>(SetProgressBarValue), percent);
                return;
            }
            mProgressBar.Value = (int)Math.Max(0, Math.Min(100, percent));
            if (percent >= 100 && Visible) DialogResult = DialogResult.OK;
        }
    }
}
