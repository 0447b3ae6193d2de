using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Drawing
{
    /// <summary>
    /// Floating bar of the probes, numbered from 0 in the order they are added. A click takes a probe
    /// (ProbeClicked), a click on a taken probe asks to release it (ReleaseCurrentProbe), a double click
    /// removes it from the drawings (ProbeDoubleClicked); the events carry LVProbeEventArgs.
    /// </summary>
    public class LVProbeToolBar : LVForm
    {
        private FlowLayoutPanel mProbes = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
        private HashSet<int> mTaken = new HashSet<int>();

        public LVProbeToolBar()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(0, 0);
            Controls.Add(mProbes);
        }

        public event EventHandler ProbeClicked, ProbeDoubleClicked, ReleaseCurrentProbe;

        public void AddProbe(Bitmap image, LVInstruments instrument)
        {
            PictureBox box = new PictureBox { Image = image, Size = image.Size + new Size(8, 8), SizeMode = PictureBoxSizeMode.CenterImage, BorderStyle = BorderStyle.FixedSingle, Tag = mProbes.Controls.Count };
            box.MouseDown += OnProbeMouseDown;
            mProbes.Controls.Add(box);
            ClientSize = new Size(ClientSize.Width + box.Width + box.Margin.Horizontal, Math.Max(ClientSize.Height, box.Height + box.Margin.Vertical));
        }

        /// <summary>Shows the probe back in the bar, free to be taken again.</summary>
        public void UnDockProbe(int id)
        {
            SetTaken(id, false);
        }

        private void SetTaken(int id, bool taken)
        {
            if (taken) mTaken.Add(id); else mTaken.Remove(id);
            mProbes.Controls[id].BackColor = taken ? SystemColors.Highlight : SystemColors.Control;
        }

        private void OnProbeMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            int id = (int)((Control)sender).Tag;
            LVProbeEventArgs args = new LVProbeEventArgs(id, -1);
            if (e.Clicks > 1)
            {
                SetTaken(id, false);
                ProbeDoubleClicked?.Invoke(this, args);
            }
            else if (mTaken.Contains(id)) ReleaseCurrentProbe?.Invoke(this, args);
            else
            {
                SetTaken(id, true);
                ProbeClicked?.Invoke(this, args);
            }
        }

        /// <summary>Closing by hand only hides the bar.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
        }
    }
}
