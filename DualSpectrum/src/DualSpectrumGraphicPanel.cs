#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Windows.Forms;

using DualSpectrum.Resources.Translation;

using Orientation = RaltaLia.Windows.Forms.Orientation;

#endregion

namespace DualSpectrum
{
    /// <summary>
    /// Summary description for DualSpectrumGraphicPanel.
    /// </summary>
    public class DualSpectrumGraphicPanel : LVGraphicPanel
    {
        /// <summary>
        /// Number of samples plotted per trace. Each data array read by GetYValue needs at least
        /// this many entries.
        /// </summary>
        private const int NB_POINTS_VISIBLE = 506;

        #region Attributes

        protected DualSpectrumSettings dualSpectrumSettings;
        protected GraphPosition graphPosition;
        /// <summary>
        /// Cursor being dragged and its partner. Both are set on the first mouse event of a drag
        /// and both are null between drags.
        /// </summary>
        protected LVGraphicCursor selectedCursor;
        protected LVGraphicCursor nonSelectedCursor;

        protected const float AXIS_MIN_I   = -1.0f;
        protected const float AXIS_MIN_Q   = -1.0f;
        protected const float AXIS_MIN_AMPLITUDE = 0.0f;
        protected const float AXIS_MIN_PHASE     = -180.0f;

        protected const float AXIS_MAX_I   = 1.0f;
        protected const float AXIS_MAX_Q   = 1.0f;
        protected const float AXIS_MAX_AMPLITUDE = 1.5f;
        protected const float AXIS_MAX_PHASE     = 180.0f;

        protected const float AXIS_SPACING_I   = 0.5f;
        protected const float AXIS_SPACING_Q   = 0.5f;
        protected const float AXIS_SPACING_AMPLITUDE = 0.25f;
        protected const float AXIS_SPACING_PHASE     = 60f;

        #endregion
        #region Graph objects

        protected LVGraphicGrid      graphicGrid = new LVGraphicGrid();
        protected LVGraphicLinAxis   graphicHAxis = new LVGraphicLinAxis();
        protected LVGraphicLinAxis   graphicVAxis = new LVGraphicLinAxis();

        protected LVGraphicPointCurve trace1 = new LVGraphicPointCurve();
        protected LVGraphicPointCurve trace2 = new LVGraphicPointCurve();

        protected LVGraphicCursor verticalCursor1 = new LVGraphicCursor();
        protected LVGraphicCursor verticalCursor2 = new LVGraphicCursor();

        protected LVGraphicCursor horizontalCursor1 = new LVGraphicCursor();
        protected LVGraphicCursor horizontalCursor2 = new LVGraphicCursor();
        #endregion
        #region Accessors

        /// <summary>
        /// Gets the vertical cursor 1.
        /// </summary>
        public LVGraphicCursor VerticalCursor1
        {
            get { return this.verticalCursor1; }
        }
        /// <summary>
        /// Gets the vertical cursor 2.
        /// </summary>
        public LVGraphicCursor VerticalCursor2
        {
            get { return this.verticalCursor2; }
        }
        /// <summary>
        /// Gets the horizontal cursor 1.
        /// </summary>
        public LVGraphicCursor HorizontalCursor1
        {
            get { return this.horizontalCursor1; }
        }
        /// <summary>
        /// Gets the horizontal cursor 2.
        /// </summary>
        public LVGraphicCursor HorizontalCursor2
        {
            get { return this.horizontalCursor2; }
        }
        /// <summary>
        /// Gets the chart 1 trace.
        /// </summary>
        public LVGraphicPointCurve Trace1
        {
            get { return this.trace1; }
        }
        /// <summary>
        /// Gets the chart 2 trace.
        /// </summary>
        public LVGraphicPointCurve Trace2
        {
            get { return this.trace2; }
        }
        /// <summary>
        /// Cursor 1 is always drawn in coral and cursor 2 in cornflower blue. UpdateCursorsColor
        /// dims these shades for the inactive pair.
        /// </summary>
        private Color cursor1Color = Color.Coral;
        private Color cursor2Color = Color.CornflowerBlue;
        /// <summary>
        /// Gets the color of cursor #1
        /// </summary>
        public Color Cursor1Color
        {
            get { return this.cursor1Color; }
        }
        /// <summary>
        /// Gets the color of cursor #2
        /// </summary>
        public Color Cursor2Color
        {
            get { return this.cursor2Color; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public DualSpectrumGraphicPanel() : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        /// <summary>
        /// Initializes the graphic panel.
        /// </summary>
        /// <param name="settings">Dual display spectrum settings</param>
        /// <param name="position">Position of the current graph in the display</param>
        public void InitializePanel(DualSpectrumSettings settings, GraphPosition position)
        {
            // UpdateGraph, DisplayCurves and the mouse handlers all read these, so InitializePanel
            // must run before any of them.
            this.dualSpectrumSettings = settings;
            this.graphPosition = position;
            // Register panel events.
            this.CenterPanelObjMouseDown += new ObjectClick(OnCenterPanelMouseDown);
            this.CenterPanelObjMouseUp += new ObjectMouseUp(OnCenterPanelMouseUp);
            this.CenterPanelObjMove += new ObjectMove(OnCenterPanelMove);
            // Graph objects.
            InitializeHorizontalAxis();
            InitializeVerticalAxis();
            InitializeGrid();
            InitializeCurve(ref this.trace1, this.dualSpectrumSettings.ColorTrace1);
            InitializeCurve(ref this.trace2, this.dualSpectrumSettings.ColorTrace2);
            InitializeCursors();
            AddDrawablesToPanel();
        }
        /// <summary>
        /// Displays data.
        /// </summary>
        /// <param name="data">Dual spectrum data.</param>
        public void DisplayCurves(DualSpectrumData data)
        {
            float x, maxValue;

            // Null data leaves the previous traces in place but still redraws.
            if (data != null)
            {
                // Reinitialize the data.
                this.trace1.ClearData();
                this.trace2.ClearData();
                // Set the curve.
                maxValue = NB_POINTS_VISIBLE;
                for (int i = 0; i < maxValue; i++)
                {
                    // Calculate the x value.
                    x = i * this.graphicHAxis.Max / maxValue;

                    this.trace1.AddData(x, this.GetYValue(0, i, data));
                    this.trace2.AddData(x, this.GetYValue(1, i, data));
                }
            }
            // Refresh the graph.
            this.Refresh();
        }

        /// <summary>
        /// Updates the graph.
        /// </summary>
        public void UpdateGraph()
        {
            // Axis.
            this.InitializeVerticalAxis();
            // The horizontal axis is rebuilt with the same fixed values each time. Only the
            // vertical axis depends on the settings.
            this.InitializeHorizontalAxis();
            // Grid.
            this.InitializeGrid();
            // Trace.
            this.trace1.DoDraw = (this.dualSpectrumSettings.Trace1 == RaltaLia.Settings.OnOff.On);
            this.trace2.DoDraw = (this.dualSpectrumSettings.Trace2 == RaltaLia.Settings.OnOff.On);
            // Cursors.
            this.horizontalCursor1.DoDraw = this.dualSpectrumSettings.IsHorizontalVisible();
            this.horizontalCursor2.DoDraw = this.dualSpectrumSettings.IsHorizontalVisible();
            this.verticalCursor1.DoDraw = this.dualSpectrumSettings.IsVerticalVisible();
            this.verticalCursor2.DoDraw = this.dualSpectrumSettings.IsVerticalVisible();

            // The axis ranges may have just changed with the graph type, so the cursors are
            // clamped back inside. For example, a cursor at 90 on the phase axis becomes 1.5 on
            // the amplitude axis.
            this.ValidateCursorPosition(this.horizontalCursor1);
            this.ValidateCursorPosition(this.horizontalCursor2);
            this.ValidateCursorPosition(this.verticalCursor1);
            this.ValidateCursorPosition(this.verticalCursor2);

            this.UpdateCursorsColor();

            Color trace1Color = dualSpectrumSettings.ColorTrace1;
            this.trace1.DotColor = trace1Color;
            this.trace1.ItemColor = trace1Color;
            Color trace2Color = dualSpectrumSettings.ColorTrace2;
            this.trace2.DotColor = trace2Color;
            this.trace2.ItemColor = trace2Color;
        }
        /// <summary>
        /// Initializes the horizontal axis.
        /// </summary>
        private void InitializeHorizontalAxis()
        {
            // Set the values.
            this.graphicHAxis.Min         = 0;
            this.graphicHAxis.Max         = 6;
            this.graphicHAxis.Spacing     = 1;
            this.graphicHAxis.ScaleFormat = "0.#";
            this.graphicHAxis.Orientation = Orientation.Bottom;
            this.graphicHAxis.ShowNumbers = true;
            this.graphicHAxis.ShowFirstNumber = true;
            this.graphicHAxis.ShowLastNumber = true;
            this.graphicHAxis.ItemColor = Color.Black;
            this.graphicHAxis.Text = Strings.Axis_Frequency;
        }
        /// <summary>
        /// Initializes the vertical axis.
        /// </summary>
        private void InitializeVerticalAxis()
        {
            float min = 0;
            float max = 1;
            float spacing = AXIS_SPACING_AMPLITUDE;
            string name = Strings.Axis_I;

            switch (dualSpectrumSettings.GraphType)
            {
                case DualSpectrumSettings.DualDisplayGraphType.Rectangular:
                    if (this.graphPosition == GraphPosition.UpperGraph)
                    {
                        min = AXIS_MIN_I;
                        max = AXIS_MAX_I;
                        spacing = AXIS_SPACING_I;
                        name = Strings.Axis_I;
                    }
                    else
                    {
                        min = AXIS_MIN_Q;
                        max = AXIS_MAX_Q;
                        spacing = AXIS_SPACING_Q;
                        name = Strings.Axis_Q;
                    }
                    break;
                case DualSpectrumSettings.DualDisplayGraphType.Polar:
                    if (this.graphPosition == GraphPosition.UpperGraph)
                    {
                        min = AXIS_MIN_AMPLITUDE;
                        max = AXIS_MAX_AMPLITUDE;
                        spacing = AXIS_SPACING_AMPLITUDE;
                        name = Strings.Axis_Amplitude;
                    }
                    else
                    {
                        min = AXIS_MIN_PHASE;
                        max = AXIS_MAX_PHASE;
                        spacing = AXIS_SPACING_PHASE;
                        name = Strings.Axis_Phase;
                    }
                    break;
            }

            this.graphicVAxis.Min         = min;
            this.graphicVAxis.Max         = max;
            this.graphicVAxis.Spacing     = spacing;
            this.graphicVAxis.ScaleFormat = "0.##";
            this.graphicVAxis.Orientation = Orientation.Left;
            this.graphicVAxis.ShowNumbers = true;
            this.graphicVAxis.ShowFirstNumber = true;
            this.graphicVAxis.ShowLastNumber = true;
            this.graphicVAxis.ItemColor = Color.Black;
            this.graphicVAxis.Text = name;
        }
        /// <summary>
        /// Initializes the grid.
        /// </summary>
        private void InitializeGrid()
        {
            // Set the values.
            this.graphicGrid.VerticalDivisionNb   = (int)((this.graphicHAxis.Max - this.graphicHAxis.Min) / this.graphicHAxis.Spacing);
            this.graphicGrid.HorizontalDivisionNb = (int)((this.graphicVAxis.Max - this.graphicVAxis.Min) / this.graphicVAxis.Spacing);
            this.graphicGrid.BackgroundColor         = Color.White;
            this.graphicGrid.BorderColor = Color.Black;
            this.graphicGrid.ItemColor               = Color.Black;
        }
        /// <summary>
        /// Initializes a curve.
        /// </summary>
        /// <param name="curve">Curve to initialize.</param>
        /// <param name="color">Color of the curve.</param>
        private void InitializeCurve(ref LVGraphicPointCurve curve, Color color)
        {
            // This replaces the caller's field with a fresh curve, so the instance created by the
            // field initializer is dropped. It must run before AddDrawablesToPanel so the panel
            // holds the curve that DisplayCurves later fills.
            curve = new LVGraphicPointCurve();
            curve.DotRadius = 1;
            curve.ShowCurves = true;
            curve.ShowPoints = false;
            curve.HorizontalAxis = this.graphicHAxis;
            curve.VerticalAxis = this.graphicVAxis;
            curve.DoDraw = true;
            curve.ItemColor = color;
            curve.DotColor = color;
        }
        private void AddDrawablesToPanel()
        {
            this.AddDrawableToPanel(this.graphicGrid, Orientation.Center);
            this.AddDrawableToPanel(this.graphicHAxis, Orientation.Bottom);
            this.AddDrawableToPanel(this.graphicVAxis, Orientation.Left);
            this.AddDrawableToPanel(this.trace1, Orientation.Center);
            this.AddDrawableToPanel(this.trace2, Orientation.Center);
            this.AddDrawableToPanel(this.verticalCursor1, Orientation.Center);
            this.AddDrawableToPanel(this.verticalCursor2, Orientation.Center);
            this.AddDrawableToPanel(this.horizontalCursor1, Orientation.Center);
            this.AddDrawableToPanel(this.horizontalCursor2, Orientation.Center);
        }
        /// <summary>
        /// Initializes the cursors.
        /// </summary>
        private void InitializeCursors()
        {
            this.verticalCursor1.Axis = this.graphicHAxis;
            this.verticalCursor1.CursorWidth = 2f;
            // Cursors start hidden until UpdateGraph applies the visibility settings.
            this.verticalCursor1.DoDraw = false;
            this.verticalCursor1.DrawTriangles = false;
            this.verticalCursor1.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
            this.verticalCursor1.ItemColor = this.cursor1Color;
            // The amplitude spacing of 0.25 serves as a fraction of the axis range here. On the
            // 0..6 frequency axis this puts cursor 1 at 1.5, and cursor 2 at 0.75 lands at 4.5.
            this.verticalCursor1.Position = verticalCursor1.Axis.Min + (verticalCursor1.Axis.Max - verticalCursor1.Axis.Min) * AXIS_SPACING_AMPLITUDE;
            this.verticalCursor1.WideCursor = true;
            this.verticalCursor1.WideBandColor = this.cursor1Color;

            this.verticalCursor2.Axis = this.graphicHAxis;
            this.verticalCursor2.CursorWidth = 2.0f;
            this.verticalCursor2.DoDraw = false;
            this.verticalCursor2.DrawTriangles = false;
            this.verticalCursor2.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
            this.verticalCursor2.ItemColor = this.cursor2Color;
            this.verticalCursor2.Position = verticalCursor2.Axis.Min + (verticalCursor2.Axis.Max - verticalCursor2.Axis.Min) * 0.75f;
            this.verticalCursor2.WideCursor = true;
            this.verticalCursor2.WideBandColor = this.cursor2Color;

            this.horizontalCursor1.Axis = this.graphicVAxis;
            this.horizontalCursor1.CursorWidth = 3.0f;
            this.horizontalCursor1.DoDraw = false;
            this.horizontalCursor1.DrawTriangles = false;
            this.horizontalCursor1.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
            this.horizontalCursor1.ItemColor = this.cursor1Color;
            this.horizontalCursor1.Position = horizontalCursor1.Axis.Min + (horizontalCursor1.Axis.Max - horizontalCursor1.Axis.Min) * AXIS_SPACING_AMPLITUDE;
            this.horizontalCursor1.WideCursor = true;
            this.horizontalCursor1.WideBandColor = this.cursor1Color;

            this.horizontalCursor2.Axis = this.graphicVAxis;
            this.horizontalCursor2.CursorWidth = 3.0f;
            this.horizontalCursor2.DoDraw = false;
            this.horizontalCursor2.DrawTriangles = false;
            this.horizontalCursor2.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
            this.horizontalCursor2.ItemColor = this.cursor2Color;
            this.horizontalCursor2.Position = horizontalCursor2.Axis.Min + (horizontalCursor2.Axis.Max - horizontalCursor2.Axis.Min) * 0.75f;
            this.horizontalCursor2.WideCursor = true;
            this.horizontalCursor2.WideBandColor = this.cursor2Color;
        }
        /// <summary>
        /// Validates the postion of a cursor ant sets the position
        /// to min or max if the cursors is outside bounderies.
        /// </summary>
        /// <param name="cursor">cursor to validate</param>
        private void ValidateCursorPosition(LVGraphicCursor cursor)
        {
            // Clamps to the cursor's own axis. A position already inside the range is left
            // unchanged.
            if (cursor.Position < cursor.Axis.Min)
                cursor.Position = cursor.Axis.Min;
            else if (cursor.Position > cursor.Axis.Max)
                cursor.Position = cursor.Axis.Max;
        }

        /// <summary>
        /// Updates the cursors' color according to their state and 
        /// the data visibility
        /// </summary>
        private void UpdateCursorsColor()
        {
            // Prepare a "darker" color for inactive dashes
            Color cursor1InactiveColor = Color.FromArgb(Color.Coral.R / 2, Color.Coral.G / 2, Color.Coral.B / 2);
            Color cursor2InactiveColor = Color.FromArgb(Color.CornflowerBlue.R / 2, Color.CornflowerBlue.G / 2, Color.CornflowerBlue.B / 2);

            // Defaut : display full colors
            this.verticalCursor1.ItemColor = Color.Coral;
            this.verticalCursor1.WideBandColor = Color.Coral;

            this.verticalCursor2.ItemColor = Color.CornflowerBlue;
            this.verticalCursor2.WideBandColor = Color.CornflowerBlue;

            this.horizontalCursor1.ItemColor = Color.Coral;
            this.horizontalCursor1.WideBandColor = Color.Coral;

            this.horizontalCursor2.ItemColor = Color.CornflowerBlue;
            this.horizontalCursor2.WideBandColor = Color.CornflowerBlue;

            // Horizontal active ==> display horizontal (in color 1 / 2) + vertical inactive cursors
            if (this.dualSpectrumSettings.Cursors == DualSpectrumSettings.CursorEnum.Both_Horizontal_Active)
            {
                this.verticalCursor1.ItemColor = cursor1InactiveColor;
                this.verticalCursor1.WideBandColor = cursor1InactiveColor;

                this.verticalCursor2.ItemColor = cursor2InactiveColor;
                this.verticalCursor2.WideBandColor = cursor2InactiveColor;
            }
            // Vertical active ==> display vertical (in color 1 / 2) + horizontal inactive cursors
            else if (this.dualSpectrumSettings.Cursors == DualSpectrumSettings.CursorEnum.Both_Vertical_Active)
            {
                this.horizontalCursor1.ItemColor = cursor1InactiveColor;
                this.horizontalCursor1.WideBandColor = cursor1InactiveColor;

                this.horizontalCursor2.ItemColor = cursor2InactiveColor;
                this.horizontalCursor2.WideBandColor = cursor2InactiveColor;
            }
        }
        #region User controls events

        /// <summary>
        /// Occurs when un click is made on the Center Panel.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="x">X coordinate of the click.</param>
        /// <param name="y">Y coordinate of the click.</param>
        /// <param name="obj">Object clicked.</param>
        private void OnCenterPanelMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            MoveCursor(x, y);
        }
        /// <summary>
        /// Occurs when the mouse is up on the Center Panel.
        /// </summary>
        private void OnCenterPanelMouseUp()
        {
            // Releasing the mouse ends the drag, so the next press picks the nearest cursor again.
            this.selectedCursor = null;
            this.nonSelectedCursor = null;
        }
        /// <summary>
        /// Occurs when a mouse move is made on the Center panel.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="x">X coordinate of the mouse.</param>
        /// <param name="y">Y coordinate of the mouse.</param>
        private void OnCenterPanelMove(object sender, int x, int y)
        {
            MoveCursor(x, y);
        }
        /// <summary>
        /// Moves the cursor to a position.
        /// </summary>
        /// <param name="x">X coordinate of the mouse.</param>
        /// <param name="y">Y coordinate of the mouse.</param>
        private void MoveCursor(int x, int y)
        {
            float newPosition = 0;

            // Horizontal.
            if (this.dualSpectrumSettings.IsHorizontalActive())
            {
                // Get the new position of the cursor.
                newPosition = this.graphicVAxis.GetAxisDataFromImgData(y);
                // Get the selected cursor if there's no selected cursor.
                if (this.selectedCursor == null)
                {
                    // The pair is chosen once, on the first event of a drag, and kept until mouse
                    // up. A drag that passes the other cursor therefore keeps moving the one first
                    // grabbed.
                    this.selectedCursor = GetClosestCursorFromClick(this.horizontalCursor1, this.horizontalCursor2, newPosition);
                    this.nonSelectedCursor = GetFarthestCursorFromClick(this.horizontalCursor1, this.horizontalCursor2, newPosition);
                }
            }
            // Vertical.
            else if (this.dualSpectrumSettings.IsVerticalActive())
            {
                // Get the new position of the cursor.
                newPosition = this.graphicHAxis.GetAxisDataFromImgData(x);
                // Get the selected cursor if there's no selected cursor.
                if (this.selectedCursor == null)
                {
                    this.selectedCursor = GetClosestCursorFromClick(this.verticalCursor1, this.verticalCursor2, newPosition);
                    this.nonSelectedCursor = GetFarthestCursorFromClick(this.verticalCursor1, this.verticalCursor2, newPosition);
                }
            }
            else // None of the axis are active: abort
                return;

            // Update non changed cursor
            if (ModifierKeys == Keys.Control)
            {
                // Shift the other cursor by the same step the dragged one is about to take. This
                // must run before the selected cursor is moved, because the step is measured from
                // its old position. Each cursor is clamped on its own, so at an axis edge the gap
                // between the pair can shrink.
                this.nonSelectedCursor.Position += newPosition - this.selectedCursor.Position;
                this.ValidateCursorPosition(this.nonSelectedCursor);
            }

            // Update cursor changed.
            this.selectedCursor.Position = newPosition;
            this.ValidateCursorPosition(this.selectedCursor);
            this.Refresh();
        }
        /// <summary>
        /// Gets the closest cursor from a click.
        /// </summary>
        /// <param name="cursor1">Cursor 1.</param>
        /// <param name="cursor2">Cursor 2.</param>
        /// <param name="newPosition">New position of the cursor.</param>
        /// <returns>Cursor selected.</returns>
        private LVGraphicCursor GetClosestCursorFromClick(LVGraphicCursor cursor1, LVGraphicCursor cursor2, float newPosition)
        {
            // On equal distances, cursor 1 wins.
            if (Math.Abs(newPosition - cursor1.Position) <= Math.Abs(newPosition - cursor2.Position))
                return cursor1;
            return cursor2;
        }
        /// <summary>
        /// Gets the farthest cursor from a click.
        /// </summary>
        /// <param name="cursor1">Cursor 1.</param>
        /// <param name="cursor2">Cursor 2.</param>
        /// <param name="newPosition">New position of the cursor.</param>
        /// <returns>Cursor selected.</returns>
        private LVGraphicCursor GetFarthestCursorFromClick(LVGraphicCursor cursor1, LVGraphicCursor cursor2, float newPosition)
        {
            // Uses the same <= test as GetClosestCursorFromClick with the results swapped, so the
            // two calls always split the pair. On a tie, cursor 1 is the selected one and cursor 2
            // is the other.
            if (Math.Abs(newPosition - cursor1.Position) <= Math.Abs(newPosition - cursor2.Position))
                return cursor2;
            return cursor1;
        }
        #endregion
        /// <summary>
        /// Gets the position in the y axis of a curve at a spefific index.
        /// </summary>
        /// <param name="noCurve">Curve to use.</param>
        /// <param name="index">Index of the value to fetch</param>
        /// <param name="data">Dual spectrum data.</param>
        /// <returns>float</returns>
        private float GetYValue(int noCurve, int index, DualSpectrumData data)
        {
            switch (dualSpectrumSettings.GraphType)
            { 
                case DualSpectrumSettings.DualDisplayGraphType.Rectangular:
                    return GetYRawValue(noCurve, index, data);
                case DualSpectrumSettings.DualDisplayGraphType.Polar:
                    return GetYPolarValue(noCurve, index, data);
            }
            // A graph type that matches neither case plots every point at 0.
            return 0;
        }

        private float GetYRawValue(int noCurve, int index, DualSpectrumData data)
        {
            switch (graphPosition)
            {
                case GraphPosition.UpperGraph:
                    {
                        return noCurve == 0 ? data.CH1_I[index] : data.CH2_I[index];
                    }
                // Any position other than UpperGraph is treated as the lower graph (Q values).
                default: // case GraphPosition.LowerGraph:
                    {
                        return noCurve == 0 ? data.CH1_Q[index] : data.CH2_Q[index];
                    }
            }
        }

        private float GetYPolarValue(int noCurve, int index, DualSpectrumData data)
        {
            switch (graphPosition)
            {
                // Amplitude graph.
                case GraphPosition.UpperGraph:
                    {
                        // Magnitude of the I/Q pair, for example I = 0.6 and Q = 0.8 give 1.0.
                        return noCurve == 0 
                            ? (float)Math.Sqrt(data.CH1_I[index] * data.CH1_I[index] + data.CH1_Q[index] * data.CH1_Q[index])
                            : (float)Math.Sqrt(data.CH2_I[index] * data.CH2_I[index] + data.CH2_Q[index] * data.CH2_Q[index]);
                    }
                // Phase graph.
                default: // case GraphPosition.LowerGraph:
                    {
                        return noCurve == 0 
                            ? (float)Math.Atan2(data.CH1_Q[index], data.CH1_I[index])*AXIS_MAX_PHASE/(float)Math.PI
                            : (float)Math.Atan2(data.CH2_Q[index], data.CH2_I[index])*AXIS_MAX_PHASE/(float)Math.PI;
                    }
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // 
            // DualSpectrumGraphicPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "DualSpectrumGraphicPanel";
        }

        #endregion
    }
}
