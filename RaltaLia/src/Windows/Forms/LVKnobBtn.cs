/*
 * Draws a rotary knob and turns mouse input into a value between MinValue and MaxValue. The value
 * is mapped linearly to an angle, and At turns that angle into a point around the centre for the
 * rim, tick marks, pointer and end texts. A press on an on-screen arrow steps by FineStep, while a
 * press elsewhere starts a drag measured from the press point. The wheel steps by FineStep per
 * notch. Every user move goes through MoveTo, which clamps the value through Value and then raises
 * ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>How the mouse turns the knob: Top = dragging up raises the value.</summary>
    public enum DragType { Top }

    public class KnobButtonEventArgs : EventArgs { }

    public delegate void KnobButtonChanged(KnobButtonEventArgs e);

    /// <summary>
    /// Rotary knob: Value from MinValue to MaxValue sweeps MinAngle to MaxAngle (degrees clockwise
    /// from the bottom; Invert reverses). Turned by dragging, the wheel or the arrows (FineStep
    /// each); ValueChanged is raised for the user's moves only.
    /// </summary>
    public class LVKnobBtn : UserControl, ISupportInitialize
    {
        /// <summary>
        /// The value is always within the range that applied when it was last set, because it is
        /// only written through the Value setter.
        /// </summary>
        private float mValue;
        /// <summary>
        /// The Y position and the value at the press are the base of the drag, so each move is
        /// computed from the start and rounding errors do not build up.
        /// </summary>
        private int mDragY;
        private float mDragValue;

        public LVKnobBtn()
        {
            // Double-buffered user painting avoids flicker, and ResizeRedraw repaints on resize
            // because the centre depends on Width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Setting Value in code does not raise this event; only MoveTo does.
        /// </summary>
        public event KnobButtonChanged ValueChanged;

        public DragType DragType { get; set; }
        public float FineStep { get; set; } = 1;
        /// <summary>
        /// The defaults, 30 to 330 degrees, leave a 60 degree gap centred at the bottom.
        /// </summary>
        public float MinAngle { get; set; } = 30;
        public float MaxAngle { get; set; } = 330;
        public float MinValue { get; set; }
        public float MaxValue { get; set; } = 100;
        public float Radius { get; set; } = 40;
        public float ThickMarkDegre { get; set; } = 15;
        public bool Invert { get; set; }
        public bool ShowArrows { get; set; }
        public bool ThickMarkVisible { get; set; }
        public string MaxText { get; set; }
        public string MinText { get; set; }
        public Font TextFont { get; set; } = new Font("Arial", 8);

        public float Value
        {
            get { return mValue; }
            // The value is clamped against the current limits, for example 150 becomes 100 in 0 to
            // 100. Later changes to MinValue or MaxValue do not clamp it again.
            set { mValue = Math.Max(MinValue, Math.Min(MaxValue, value)); Invalidate(); }
        }

        public void BeginInit() { }
        /// <summary>
        /// The auto-properties do not repaint, so the end of designer initialization repaints once
        /// with everything set.
        /// </summary>
        public void EndInit() { Invalidate(); }

        /// <summary>
        /// The circle is centred horizontally, and its top sits 4 pixels below the control's top.
        /// </summary>
        private PointF Center { get { return new PointF(Width / 2f, Radius + 4); } }

        /// <summary>Point at a distance from the centre for an angle counted clockwise from the bottom.</summary>
        private PointF At(float angle, float distance)
        {
            // Screen Y grows downward: angle 0 gives the point straight below the centre, and 90
            // gives the point to its left. Invert mirrors the knob left to right.
            double radians = (Invert ? 360 - angle : angle) * Math.PI / 180;
            return new PointF(Center.X - (float)Math.Sin(radians) * distance, Center.Y + (float)Math.Cos(radians) * distance);
        }

        private float AngleOf(float value)
        {
            // With the defaults, value 50 gives 30 + 0.5 * 300 = 180 degrees, which points
            // straight up.
            return MinAngle + (value - MinValue) / (MaxValue - MinValue) * (MaxAngle - MinAngle);
        }

        /// <summary>
        /// The arrows are 16-pixel squares inset 2 pixels in the bottom corners.
        /// </summary>
        private Rectangle LeftArrow { get { return new Rectangle(2, Height - 18, 16, 16); } }
        private Rectangle RightArrow { get { return new Rectangle(Width - 18, Height - 18, 16, 16); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(ForeColor))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                g.FillEllipse(SystemBrushes.ControlLight, Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);
                g.DrawEllipse(pen, Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);
                // The 1e-3 tolerance keeps the mark at MaxAngle from being lost to float rounding:
                // 30 to 330 by 15 gives 21 marks. The check for a positive step keeps the loop
                // finite.
                if (ThickMarkVisible && ThickMarkDegre > 0)
                    for (float angle = MinAngle; angle <= MaxAngle + 1e-3; angle += ThickMarkDegre) g.DrawLine(pen, At(angle, Radius + 1), At(angle, Radius + 4));
                using (Pen pointer = new Pen(Color.Red, 3)) g.DrawLine(pointer, Center, At(AngleOf(mValue), Radius - 4));
                // Each end text is centred horizontally on the point just outside the rim at its
                // end angle, with its top edge at that point.
                if (MinText != null) g.DrawString(MinText, TextFont, brush, At(MinAngle, Radius + 4).X - g.MeasureString(MinText, TextFont).Width / 2, At(MinAngle, Radius + 4).Y);
                if (MaxText != null) g.DrawString(MaxText, TextFont, brush, At(MaxAngle, Radius + 4).X - g.MeasureString(MaxText, TextFont).Width / 2, At(MaxAngle, Radius + 4).Y);
                if (ShowArrows)
                {
                    Rectangle l = LeftArrow, r = RightArrow;
                    // Each triangle points outward, its tip at the middle height (Top + 8) of its
                    // square.
                    g.FillPolygon(brush, new[] { new Point(l.Left, l.Top + 8), new Point(l.Right, l.Top), new Point(l.Right, l.Bottom) });
                    g.FillPolygon(brush, new[] { new Point(r.Right, r.Top + 8), new Point(r.Left, r.Top), new Point(r.Left, r.Bottom) });
                }
            }
        }

        /// <summary>
        /// The event is raised even when clamping leaves the value unchanged, for example when
        /// stepping past MaxValue.
        /// </summary>
        private void MoveTo(float value)
        {
            Value = value;
            ValueChanged?.Invoke(new KnobButtonEventArgs());
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus makes later wheel events reach this knob.
            Focus();
            if (ShowArrows && LeftArrow.Contains(e.Location)) MoveTo(mValue - FineStep);
            else if (ShowArrows && RightArrow.Contains(e.Location)) MoveTo(mValue + FineStep);
            else { mDragY = e.Y; mDragValue = mValue; Capture = true; }
        }

        /// <summary>
        /// For example, with Radius 40 and a range of 0 to 100, dragging 20 pixels up adds 20 / 80
        /// * 100 = 25. The int difference is divided by a float, so the division is not truncated.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Dragging the height of the knob sweeps the whole range.
            if (Capture && e.Button == MouseButtons.Left) MoveTo(mDragValue + (mDragY - e.Y) / (2 * Radius) * (MaxValue - MinValue));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing capture ends the drag, so later moves without a press leave the value
            // alone.
            Capture = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Integer division counts whole notches: 120 gives 1 step and -240 gives -2. A delta
            // below 120, such as 60, gives 0 steps but still raises ValueChanged.
            MoveTo(mValue + e.Delta / 120 * FineStep);
        }
    }
}
