/*
 * Shows a grid of labels with readings for two traces at two cursor positions, plus the gap
 * between the cursors. InitializePanel stores the settings and the graphic panel and subscribes to
 * setting changes and to the moves of all four cursors. Every such event leads to
 * UpdateCursorsData, which picks vertical or horizontal mode and writes formatted numbers through
 * LVThreadSafe.SetText. Vertical mode reads both curves at the cursor X values and fills the
 * frequency row. Horizontal mode turns the cursor rows into each trace's vertical-axis values and
 * blanks the frequency row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RaltaLia.Windows.Forms;
using RaltaLia.Settings;

namespace DualSpectrum
{
    /// <summary>
    /// Shows both traces' values at the two cursors and their difference, plus the cursor
    /// frequencies when vertical cursors are active. InitializePanel must run before any update,
    /// since the settings and the graphic panel are null until then.
    /// </summary>
    public class DualSpectrumCursorDataPanel : UserControl
    {
        #region Attributes

        /// <summary>
        /// Looked up by setting name; the code here uses only the "Cursors", "ColorTrace1" and
        /// "ColorTrace2" entries.
        /// </summary>
        protected DualSpectrumSettings dualSpectrumSettings;
        /// <summary>
        /// Supplies the four cursors, both trace curves and the cursor colours that every update
        /// reads.
        /// </summary>
        protected DualSpectrumGraphicPanel graphicPanel;

        #endregion

        #region Constructors

        public DualSpectrumCursorDataPanel()
        {
            // Only builds the labels with their designer text of "0.00"; no events are hooked, so
            // the values stay at that text until InitializePanel runs and the first change
            // arrives.
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The colour settings are unboxed with a cast, so a value that is not a Color throws
        /// InvalidCastException here and again in OnSettingChanged.
        /// </summary>
        public void InitializePanel(DualSpectrumSettings settings, DualSpectrumGraphicPanel graphPanel)
        {
            dualSpectrumSettings = settings;
            // Call InitializePanel only once, because each call adds another handler to every
            // event subscribed here.
            dualSpectrumSettings["Cursors"].SettingsChanged += new SettingsHandler(OnSettingChanged);
            dualSpectrumSettings["ColorTrace1"].SettingsChanged += new SettingsHandler(OnSettingChanged);
            dualSpectrumSettings["ColorTrace2"].SettingsChanged += new SettingsHandler(OnSettingChanged);
            // Colours are set here as well, because the change handlers fire only on later
            // changes.
            trace1Label.ForeColor = (Color)dualSpectrumSettings["ColorTrace1"].Value;
            trace2Label.ForeColor = (Color)dualSpectrumSettings["ColorTrace2"].Value;

            graphicPanel = graphPanel;
            // All four cursors share one handler, so moving any of them recomputes every label for
            // the active mode, even when it is a cursor of the inactive mode.
            graphicPanel.VerticalCursor1.PositionChanged += new EventHandler(OnCursorPositionChanged);
            graphicPanel.VerticalCursor2.PositionChanged += new EventHandler(OnCursorPositionChanged);

            graphicPanel.HorizontalCursor1.PositionChanged += new EventHandler(OnCursorPositionChanged);
            graphicPanel.HorizontalCursor2.PositionChanged += new EventHandler(OnCursorPositionChanged);

            // Cursor colours are read only once, and no handler here updates them afterwards.
            cursor1Label.ForeColor = graphicPanel.Cursor1Color;
            cursor2Label.ForeColor = graphicPanel.Cursor2Color;
        }

        #endregion // End - Public Methods

        #region Private Methods

        /// <summary>
        /// Any other property name is ignored. The colour cases read the current value back from
        /// the settings, not from the event arguments.
        /// </summary>
        private void OnSettingChanged(object obj, SettingEventArgs args)
        {
            switch (args.Setting.PropertyName)
            {
                case "Cursors":
                    UpdateCursorsData();
                    break;
                case "ColorTrace1":
                    trace1Label.ForeColor = (Color)dualSpectrumSettings["ColorTrace1"].Value;
                    break;
                case "ColorTrace2":
                    trace2Label.ForeColor = (Color)dualSpectrumSettings["ColorTrace2"].Value;
                    break;
            }
        }

        private void OnCursorPositionChanged(object sender, EventArgs e)
        {
            // The sender is ignored, because every update recomputes all rows from both cursors.
            UpdateCursorsData();
        }

        /// <summary>
        /// Public, so outside code can force a refresh, but only after InitializePanel; before that
        /// dualSpectrumSettings is null and the call throws NullReferenceException.
        /// </summary>
        public void UpdateCursorsData()
        {
            // Vertical mode wins if both modes report active. If neither is active, the labels
            // keep their last values.
            if (dualSpectrumSettings.IsVerticalActive())
            {
                UpdateVerticalCursorsData();
            }
            else if (dualSpectrumSettings.IsHorizontalActive())
            {
                UpdateHorizontalCursorsData();
            }
        }

        private void UpdateVerticalCursorsData()
        {
            LVGraphicCursor verticalCursor1 = graphicPanel.VerticalCursor1;
            LVGraphicCursor verticalCursor2 = graphicPanel.VerticalCursor2;
            LVGraphicPointCurve trace1Curve = graphicPanel.Trace1;
            LVGraphicPointCurve trace2Curve = graphicPanel.Trace2;

            // The cursor position goes through an integer image coordinate and back through trace
            // 1's horizontal axis. The value read is therefore on trace 1's axis scale, rounded to
            // the image grid.
            int trace1CursorX1ImgData = verticalCursor1.Axis.GetImgDataFromAxisData(verticalCursor1.Position);
            int trace1CursorX2ImgData = verticalCursor2.Axis.GetImgDataFromAxisData(verticalCursor2.Position);
            float trace1CursorX1Data = trace1Curve.HorizontalAxis.GetAxisDataFromImgData(trace1CursorX1ImgData);
            float trace1CursorX2Data = trace1Curve.HorizontalAxis.GetAxisDataFromImgData(trace1CursorX2ImgData);

            // Both readings come from trace 1 at the rounded X values, so a cursor between two
            // image columns reads the curve at the column it was mapped to.
            float trace1CursorX1Value = trace1Curve.GetYAtXPosition(trace1CursorX1Data);
            float trace1CursorX2Value = trace1Curve.GetYAtXPosition(trace1CursorX2Data);
            // Cursor 2 minus cursor 1, so the difference is negative when cursor 2 reads lower.
            // For example, 1.25 and 0.75 give 0.75 - 1.25 = -0.50.
            float diffTrace1 = trace1CursorX2Value - trace1CursorX1Value;

            // "0.00" formats with the current culture, so the decimal separator can be a comma.
            LVThreadSafe.SetText(trace1Cursor1Label, trace1CursorX1Value.ToString("0.00"));
            LVThreadSafe.SetText(trace1Cursor2Label, trace1CursorX2Value.ToString("0.00"));
            LVThreadSafe.SetText(trace1DiffLabel, diffTrace1.ToString("0.00"));

            // Trace 2 is sampled at the X values taken from trace 1's axis, so both rows refer to
            // the same frequencies.
            float trace2CursorX1Value = trace2Curve.GetYAtXPosition(trace1CursorX1Data);
            float trace2CursorX2Value = trace2Curve.GetYAtXPosition(trace1CursorX2Data);
            float diffTrace2 = trace2CursorX2Value - trace2CursorX1Value;

            LVThreadSafe.SetText(trace2Cursor1Label, trace2CursorX1Value.ToString("0.00"));
            LVThreadSafe.SetText(trace2Cursor2Label, trace2CursorX2Value.ToString("0.00"));
            LVThreadSafe.SetText(trace2DiffLabel, diffTrace2.ToString("0.00"));

            float freqCursor1 = verticalCursor1.Position;
            float freqCursor2 = verticalCursor2.Position;
            // The frequencies are the raw cursor positions, not the image-rounded values used to
            // sample the traces. For example, 2.40 and 1.90 give a gap of -0.50.
            float diffFreq = freqCursor2 - freqCursor1;

            LVThreadSafe.SetText(frequencyCursor1Label, freqCursor1.ToString("0.00"));
            LVThreadSafe.SetText(frequencyCursor2Label, freqCursor2.ToString("0.00"));
            LVThreadSafe.SetText(frequencyDiffLabel, diffFreq.ToString("0.00"));
        }

        private void UpdateHorizontalCursorsData()
        {
            // Unlike vertical mode, this never calls GetYAtXPosition; the trace rows show axis
            // values at the cursor lines, not curve data.
            LVGraphicCursor horizontalCursor1 = graphicPanel.HorizontalCursor1;
            LVGraphicCursor horizontalCursor2 = graphicPanel.HorizontalCursor2;
            LVGraphicPointCurve horizontalTrace1Curve = graphicPanel.Trace1;
            LVGraphicPointCurve horizontalTrace2Curve = graphicPanel.Trace2;

            // Each cursor position becomes an integer image row on the cursor's own axis and then
            // comes back through trace 1's vertical axis. A cursor between two rows therefore
            // shows the value of the row it was rounded to.
            int trace1CursorY1ImgData = horizontalCursor1.Axis.GetImgDataFromAxisData(horizontalCursor1.Position);
            int trace1CursorY2ImgData = horizontalCursor2.Axis.GetImgDataFromAxisData(horizontalCursor2.Position);
            float trace1CursorY1Data = horizontalTrace1Curve.VerticalAxis.GetAxisDataFromImgData(trace1CursorY1ImgData);
            float trace1CursorY2Data = horizontalTrace1Curve.VerticalAxis.GetAxisDataFromImgData(trace1CursorY2ImgData);
            // In horizontal mode the rows show the cursor levels on each trace's vertical axis,
            // not values read from the curves.
            float diffTrace1 = trace1CursorY2Data - trace1CursorY1Data;

            LVThreadSafe.SetText(trace1Cursor1Label, trace1CursorY1Data.ToString("0.00"));
            LVThreadSafe.SetText(trace1Cursor2Label, trace1CursorY2Data.ToString("0.00"));
            LVThreadSafe.SetText(trace1DiffLabel, diffTrace1.ToString("0.00"));

            // The same image row is mapped through trace 2's own vertical axis, so the two traces
            // can show different numbers for one cursor line.
            float trace2CursorY1Data = horizontalTrace2Curve.VerticalAxis.GetAxisDataFromImgData(trace1CursorY1ImgData);
            float trace2CursorY2Data = horizontalTrace2Curve.VerticalAxis.GetAxisDataFromImgData(trace1CursorY2ImgData);
            // Like the trace 1 difference, this is cursor 2 minus cursor 1, so it is negative when
            // cursor 2 sits on the lower value.
            float diffTrace2 = trace2CursorY2Data - trace2CursorY1Data;

            LVThreadSafe.SetText(trace2Cursor1Label, trace2CursorY1Data.ToString("0.00"));
            LVThreadSafe.SetText(trace2Cursor2Label, trace2CursorY2Data.ToString("0.00"));
            LVThreadSafe.SetText(trace2DiffLabel, diffTrace2.ToString("0.00"));


            // Horizontal cursors carry no frequency, so these labels are blanked rather than left
            // showing vertical-mode values.
            LVThreadSafe.SetText(frequencyCursor1Label, "");
            LVThreadSafe.SetText(frequencyCursor2Label, "");
            LVThreadSafe.SetText(frequencyDiffLabel, "");
        }

        #endregion // End - Private Methods

        #region Vuew Components

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose skips it. The labels are
        /// released as child controls when base.Dispose runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The cursor 1 and cursor 2 headers take the graphic panel's cursor colours in
        /// InitializePanel. The trace 1 and trace 2 row titles take the trace colours there and in
        /// OnSettingChanged.
        /// </summary>
        private Label cursor1Label;
        private Label cursor2Label;
        private Label cursorDiffLabel;
        private Label trace1Label;
        private Label trace2Label;
        private Label trace1Cursor1Label;
        private Label trace1Cursor2Label;
        private Label trace1DiffLabel;
        private Label trace2Cursor1Label;
        private Label trace2Cursor2Label;
        private Label trace2DiffLabel;
        private Label frequencyLabel;
        private Label frequencyCursor1Label;
        private Label frequencyCursor2Label;
        private Label frequencyDiffLabel;

        /// <summary>
        /// The components check guards against the null container; base.Dispose is always called so
        /// the control and its children are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a grid of three value columns for cursor 1, cursor 2 and the difference, at x
        /// 283, 355 and 433. The rows are headers, trace 1, trace 2 and frequency, at y 5, 30, 50
        /// and 70. SuspendLayout and ResumeLayout wrap the setup so layout is computed once at the
        /// end rather than after each property change.
        /// </summary>
        private void InitializeComponent()
        {
            this.cursor1Label = new System.Windows.Forms.Label();
            this.cursor2Label = new System.Windows.Forms.Label();
            this.cursorDiffLabel = new System.Windows.Forms.Label();
            this.trace1Label = new System.Windows.Forms.Label();
            this.trace2Label = new System.Windows.Forms.Label();
            this.trace1Cursor1Label = new System.Windows.Forms.Label();
            this.trace1Cursor2Label = new System.Windows.Forms.Label();
            this.trace1DiffLabel = new System.Windows.Forms.Label();
            this.trace2Cursor1Label = new System.Windows.Forms.Label();
            this.trace2Cursor2Label = new System.Windows.Forms.Label();
            this.trace2DiffLabel = new System.Windows.Forms.Label();
            this.frequencyLabel = new System.Windows.Forms.Label();
            this.frequencyCursor1Label = new System.Windows.Forms.Label();
            this.frequencyCursor2Label = new System.Windows.Forms.Label();
            this.frequencyDiffLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cursor1Label
            // 
            this.cursor1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cursor1Label.AutoSize = true;
            this.cursor1Label.Location = new System.Drawing.Point(283, 5);
            this.cursor1Label.Name = "cursor1Label";
            this.cursor1Label.Size = new System.Drawing.Size(46, 13);
            this.cursor1Label.TabIndex = 0;
            this.cursor1Label.Text = "Cursor 1";
            // 
            // cursor2Label
            // 
            this.cursor2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cursor2Label.AutoSize = true;
            this.cursor2Label.Location = new System.Drawing.Point(355, 5);
            this.cursor2Label.Name = "cursor2Label";
            this.cursor2Label.Size = new System.Drawing.Size(46, 13);
            this.cursor2Label.TabIndex = 1;
            this.cursor2Label.Text = "Cursor 2";
            // 
            // cursorDiffLabel
            // 
            this.cursorDiffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cursorDiffLabel.AutoSize = true;
            this.cursorDiffLabel.Location = new System.Drawing.Point(433, 5);
            this.cursorDiffLabel.Name = "cursorDiffLabel";
            this.cursorDiffLabel.Size = new System.Drawing.Size(26, 13);
            this.cursorDiffLabel.TabIndex = 2;
            this.cursorDiffLabel.Text = "Diff.";
            // 
            // trace1Label
            // 
            this.trace1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace1Label.AutoSize = true;
            this.trace1Label.Location = new System.Drawing.Point(163, 30);
            this.trace1Label.Name = "trace1Label";
            this.trace1Label.Size = new System.Drawing.Size(60, 13);
            this.trace1Label.TabIndex = 3;
            this.trace1Label.Text = "Trace 1 (V)";
            // 
            // trace2Label
            // 
            this.trace2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace2Label.AutoSize = true;
            this.trace2Label.Location = new System.Drawing.Point(163, 50);
            this.trace2Label.Name = "trace2Label";
            this.trace2Label.Size = new System.Drawing.Size(60, 13);
            this.trace2Label.TabIndex = 4;
            this.trace2Label.Text = "Trace 2 (V)";
            // 
            // trace1Cursor1Label
            // 
            this.trace1Cursor1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace1Cursor1Label.AutoSize = true;
            this.trace1Cursor1Label.Location = new System.Drawing.Point(283, 30);
            this.trace1Cursor1Label.Name = "trace1Cursor1Label";
            this.trace1Cursor1Label.Size = new System.Drawing.Size(28, 13);
            this.trace1Cursor1Label.TabIndex = 5;
            this.trace1Cursor1Label.Text = "0.00";
            // 
            // trace1Cursor2Label
            // 
            this.trace1Cursor2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace1Cursor2Label.AutoSize = true;
            this.trace1Cursor2Label.Location = new System.Drawing.Point(355, 30);
            this.trace1Cursor2Label.Name = "trace1Cursor2Label";
            this.trace1Cursor2Label.Size = new System.Drawing.Size(28, 13);
            this.trace1Cursor2Label.TabIndex = 6;
            this.trace1Cursor2Label.Text = "0.00";
            // 
            // trace1DiffLabel
            // 
            this.trace1DiffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace1DiffLabel.AutoSize = true;
            this.trace1DiffLabel.Location = new System.Drawing.Point(433, 30);
            this.trace1DiffLabel.Name = "trace1DiffLabel";
            this.trace1DiffLabel.Size = new System.Drawing.Size(28, 13);
            this.trace1DiffLabel.TabIndex = 7;
            this.trace1DiffLabel.Text = "0.00";
            // 
            // trace2Cursor1Label
            // 
            this.trace2Cursor1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace2Cursor1Label.AutoSize = true;
            this.trace2Cursor1Label.Location = new System.Drawing.Point(283, 50);
            this.trace2Cursor1Label.Name = "trace2Cursor1Label";
            this.trace2Cursor1Label.Size = new System.Drawing.Size(28, 13);
            this.trace2Cursor1Label.TabIndex = 8;
            this.trace2Cursor1Label.Text = "0.00";
            // 
            // trace2Cursor2Label
            // 
            this.trace2Cursor2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace2Cursor2Label.AutoSize = true;
            this.trace2Cursor2Label.Location = new System.Drawing.Point(355, 50);
            this.trace2Cursor2Label.Name = "trace2Cursor2Label";
            this.trace2Cursor2Label.Size = new System.Drawing.Size(28, 13);
            this.trace2Cursor2Label.TabIndex = 9;
            this.trace2Cursor2Label.Text = "0.00";
            // 
            // trace2DiffLabel
            // 
            this.trace2DiffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trace2DiffLabel.AutoSize = true;
            this.trace2DiffLabel.Location = new System.Drawing.Point(433, 50);
            this.trace2DiffLabel.Name = "trace2DiffLabel";
            this.trace2DiffLabel.Size = new System.Drawing.Size(28, 13);
            this.trace2DiffLabel.TabIndex = 10;
            this.trace2DiffLabel.Text = "0.00";
            // 
            // frequencyLabel
            // 
            this.frequencyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.frequencyLabel.AutoSize = true;
            this.frequencyLabel.Location = new System.Drawing.Point(163, 70);
            this.frequencyLabel.Name = "frequencyLabel";
            this.frequencyLabel.Size = new System.Drawing.Size(87, 13);
            this.frequencyLabel.TabIndex = 11;
            this.frequencyLabel.Text = "Frequency (GHz)";
            // 
            // frequencyCursor1Label
            // 
            this.frequencyCursor1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.frequencyCursor1Label.AutoSize = true;
            this.frequencyCursor1Label.Location = new System.Drawing.Point(283, 70);
            this.frequencyCursor1Label.Name = "frequencyCursor1Label";
            this.frequencyCursor1Label.Size = new System.Drawing.Size(28, 13);
            this.frequencyCursor1Label.TabIndex = 12;
            this.frequencyCursor1Label.Text = "0.00";
            // 
            // frequencyCursor2Label
            // 
            this.frequencyCursor2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.frequencyCursor2Label.AutoSize = true;
            this.frequencyCursor2Label.Location = new System.Drawing.Point(355, 70);
            this.frequencyCursor2Label.Name = "frequencyCursor2Label";
            this.frequencyCursor2Label.Size = new System.Drawing.Size(28, 13);
            this.frequencyCursor2Label.TabIndex = 13;
            this.frequencyCursor2Label.Text = "0.00";
            // 
            // frequencyDiffLabel
            // 
            this.frequencyDiffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.frequencyDiffLabel.AutoSize = true;
            this.frequencyDiffLabel.Location = new System.Drawing.Point(433, 70);
            this.frequencyDiffLabel.Name = "frequencyDiffLabel";
            this.frequencyDiffLabel.Size = new System.Drawing.Size(28, 13);
            this.frequencyDiffLabel.TabIndex = 14;
            this.frequencyDiffLabel.Text = "0.00";
            // 
            // DualSpectrumCursorDataPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.frequencyDiffLabel);
            this.Controls.Add(this.frequencyCursor2Label);
            this.Controls.Add(this.frequencyCursor1Label);
            this.Controls.Add(this.frequencyLabel);
            this.Controls.Add(this.trace2DiffLabel);
            this.Controls.Add(this.trace2Cursor2Label);
            this.Controls.Add(this.trace2Cursor1Label);
            this.Controls.Add(this.trace1DiffLabel);
            this.Controls.Add(this.trace1Cursor2Label);
            this.Controls.Add(this.trace1Cursor1Label);
            this.Controls.Add(this.trace2Label);
            this.Controls.Add(this.trace1Label);
            this.Controls.Add(this.cursorDiffLabel);
            this.Controls.Add(this.cursor2Label);
            this.Controls.Add(this.cursor1Label);
            this.Name = "DualSpectrumCursorDataPanel";
            this.Size = new System.Drawing.Size(663, 88);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // End - View Components
    }
}
