/*
 * Drawables laid out by LVGraphicPanel, with axes that map values to pixels. The panel calls
 * SetSizes with a region and the region and main panel sizes before it draws. Every axis maps
 * along the main panel's width or height, so the same axis places pixels identically in any
 * region. LVGraphicAxis draws a line, ticks every Spacing, numbers and a title on the side facing
 * the main panel. The center axis instead draws a line across the plot with minor ticks. The
 * histogram axis writes numbers only at chosen bar indices.
 */
using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Item drawn in a region of an LVGraphicPanel.</summary>
    public abstract class LVGraphicDrawable
    {
        /// <summary>
        /// These are zero until the first SetSizes, so Span is 1 and every mapping collapses onto
        /// pixels 0 and 1 until the panel lays the item out.
        /// </summary>
        internal int mRegion;
        internal Size mRegionSize, mMainSize;

        public Color ItemColor { get; set; } = Color.White;
        public bool DoDraw { get; set; } = true;
        public float LineWidth { get; set; } = 1;
        public string Id { get; set; }

        /// <summary>Called by the panel whenever its layout changes.</summary>
        internal virtual void SetSizes(int region, Size regionSize, Size mainSize)
        {
            mRegion = region;
            mRegionSize = regionSize;
            mMainSize = mainSize;
        }

        /// <summary>Draws in the region's local coordinates.</summary>
        internal abstract void Draw(Graphics g);

        /// <summary>True when the local pixel is on this item.</summary>
        internal virtual bool HitTest(int x, int y) { return false; }
    }

    /// <summary>Linear mapping between axis values and the main panel's pixels (vertical: y grows downwards).</summary>
    public class LVGraphicAxis : LVGraphicDrawable
    {
        public float Min { get; set; }
        public float Max { get; set; } = 1;
        public float Spacing { get; set; } = 1;
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        public bool ShowNumbers { get; set; } = true;
        public bool ShowFirstNumber { get; set; } = true;
        public bool ShowLastNumber { get; set; } = true;
        public string ScaleFormat { get; set; } = "0.0";
        public string Text { get; set; }
        private Color? mTextColor;
        /// <summary>Colour of the numbers and the title; the axis colour until set.</summary>
        public Color TextColor { get { return mTextColor ?? ItemColor; } set { mTextColor = value; } }
        public Font TitleFont { get; set; } = new Font(FontFamily.GenericSansSerif, 8);
        public Font ScaleFont { get; set; } = new Font(FontFamily.GenericSansSerif, 7);

        /// <summary>
        /// HorizontalInverted and the other horizontal names map exactly like Horizontal; only the
        /// vertical case flips the direction.
        /// </summary>
        internal bool IsHorizontal
        {
            get
            {
                switch (Orientation)
                {
                    case Orientation.Horizontal: case Orientation.HORIZONTAL: case Orientation.HorizontalInverted: case Orientation.Bottom: case Orientation.SOUTH: return true;
                    default: return false;
                }
            }
        }

        /// <summary>Pixels the axis spans, less one so that Max falls on the last pixel.</summary>
        private int Span { get { return Math.Max(1, (IsHorizontal ? mMainSize.Width : mMainSize.Height) - 1); } }

        public int GetImgDataFromAxisData(float value)
        {
            // Example: with Min 0, Max 10 and Span 400, the value 2.5 gives a ratio of 0.25, which
            // is pixel 100 horizontally and (1 - 0.25) * 400 = 300 vertically, so Min lies on the
            // bottom row.
            float ratio = (value - Min) / (Max - Min);
            return (int)Math.Round((IsHorizontal ? ratio : 1 - ratio) * Span);
        }

        /// <summary>
        /// Inverse of GetImgDataFromAxisData: on the same axis, pixel 100 gives 2.5 back; the
        /// rounding in the forward map makes a round trip exact only within half a pixel.
        /// </summary>
        public float GetAxisDataFromImgData(int pixel)
        {
            float ratio = pixel / (float)Span;
            return Min + (IsHorizontal ? ratio : 1 - ratio) * (Max - Min);
        }

        /// <summary>Values of the ticks, Min to Max by Spacing.</summary>
        internal int TickCount { get { return Spacing > 0 ? (int)Math.Floor((Max - Min) / Spacing + 1e-3) : 0; } }

        /// <summary>Ticks and numbers on the side of the region that touches the main panel, title on the far side.</summary>
        internal override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(ItemColor, LineWidth))
            using (Brush brush = new SolidBrush(TextColor))
            {
                // North and west regions lie before the main panel, so their edge is the last row
                // or column. Ticks then point away from the panel: north with height 20 has its
                // edge at 19, tick ends at 15 and numbers end at 14.
                bool inner = mRegion == LVGraphicPanel.North || mRegion == LVGraphicPanel.West;
                int edge = IsHorizontal ? (inner ? mRegionSize.Height - 1 : 0) : (inner ? mRegionSize.Width - 1 : 0);
                int direction = inner ? -1 : 1;
                // The line runs the main panel's length, because border regions share its pixels
                // along the axis.
                if (IsHorizontal) g.DrawLine(pen, 0, edge, mMainSize.Width, edge); else g.DrawLine(pen, edge, 0, edge, mMainSize.Height);
                for (int i = 0; i <= TickCount; i++)
                {
                    float value = Min + i * Spacing;
                    int p = GetImgDataFromAxisData(value);
                    if (IsHorizontal) g.DrawLine(pen, p, edge, p, edge + 4 * direction); else g.DrawLine(pen, edge, p, edge + 4 * direction, p);
                    // ShowFirstNumber applies to i == 0 and ShowLastNumber to i == TickCount;
                    // every tick between them gets a number when ShowNumbers is set.
                    if (ShowNumbers && (i > 0 || ShowFirstNumber) && (i < TickCount || ShowLastNumber)) DrawNumber(g, brush, value, p, edge + 5 * direction, inner);
                }
                if (!string.IsNullOrEmpty(Text))
                {
                    SizeF size = g.MeasureString(Text, TitleFont);
                    // Centred along the axis and placed against the far side of the region: the
                    // top row for north, the bottom for south.
                    if (IsHorizontal) g.DrawString(Text, TitleFont, brush, (mMainSize.Width - size.Width) / 2, inner ? 0 : mRegionSize.Height - size.Height);
                    else
                    {
                        var state = g.Save();
                        // After the -90 rotation the text runs upward from the origin. Moving the
                        // origin half the text width below centre therefore centres it vertically,
                        // and the x offset puts it on the far side: 0 for west, the width less the
                        // text height for east.
                        g.TranslateTransform(inner ? 0 : mRegionSize.Width - size.Height, (mMainSize.Height + size.Width) / 2);
                        g.RotateTransform(-90);
                        g.DrawString(Text, TitleFont, brush, 0, 0);
                        // Restoring the saved state keeps the rotation from reaching drawables
                        // painted after this one.
                        g.Restore(state);
                    }
                }
            }
        }

        /// <summary>
        /// A null result makes DrawNumber skip that tick, which is how subclasses leave ticks
        /// unnumbered.
        /// </summary>
        internal virtual string NumberText(float value) { return value.ToString(ScaleFormat); }

        private void DrawNumber(Graphics g, Brush brush, float value, int p, int from, bool inner)
        {
            string text = NumberText(value);
            if (text == null) return;
            SizeF size = g.MeasureString(text, ScaleFont);
            // Horizontally the number is centred on the tick, sitting above from in north and
            // below it in south. Vertically it ends at from in west and starts there in east,
            // centred on the tick.
            if (IsHorizontal) g.DrawString(text, ScaleFont, brush, p - size.Width / 2, inner ? from - size.Height : from);
            else g.DrawString(text, ScaleFont, brush, inner ? from - size.Width : from, p - size.Height / 2);
        }
    }

    /// <summary>
    /// No members of its own; it draws and maps exactly like LVGraphicAxis.
    /// </summary>
    public class LVGraphicLinAxis : LVGraphicAxis
    {
    }

    /// <summary>Scope axis drawn across the plot at division NoOtherDiv of DivInOtherAxis, with NbrSubDivision minor ticks per step.</summary>
    public class LVGraphicCenterLinAxis : LVGraphicLinAxis
    {
        /// <summary>
        /// The defaults put the line at division 1 of 2, the middle of the region.
        /// </summary>
        public int DivInOtherAxis { get; set; } = 2;
        public int NoOtherDiv { get; set; } = 1;
        public int NbrSubDivision { get; set; } = 5;

        internal override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(ItemColor, LineWidth))
            {
                int across = IsHorizontal ? mRegionSize.Height : mRegionSize.Width;
                // Horizontal lines count divisions up from the bottom row, vertical ones right
                // from the left column. Example: height 401 with 1 of 2 gives 401 * 1 / 2 = 200,
                // at row 400 - 200 = 200. The long product cannot overflow int before the
                // division.
                int at = IsHorizontal ? across - 1 - (int)((long)across * NoOtherDiv / DivInOtherAxis) : (int)((long)across * NoOtherDiv / DivInOtherAxis);
                // Keeps the line inside the region: with NoOtherDiv equal to DivInOtherAxis a
                // horizontal line would land at -1 and is moved to row 0.
                at = Math.Max(0, Math.Min(across - 1, at));
                if (IsHorizontal) g.DrawLine(pen, 0, at, mMainSize.Width, at); else g.DrawLine(pen, at, 0, at, mMainSize.Height);
                // At least one subdivision, so the step division and the modulo below stay valid.
                int subdivisions = Math.Max(1, NbrSubDivision);
                // Example: 0 to 2 by 1 with 5 subdivisions gives 11 ticks at 0, 0.2, ... 2; the
                // ones at 0, 1 and 2 are the long ones, 4 pixels each side instead of 2. This axis
                // draws no numbers or title.
                for (int i = 0; i <= TickCount * subdivisions; i++)
                {
                    int p = GetImgDataFromAxisData(Min + i * Spacing / subdivisions);
                    int half = i % subdivisions == 0 ? 4 : 2;
                    if (IsHorizontal) g.DrawLine(pen, p, at - half, p, at + half); else g.DrawLine(pen, at - half, p, at + half, p);
                }
            }
        }
    }

    /// <summary>Axis of bar indices: the number of each bar is written every NumberSpacing bars.</summary>
    public class LVGraphicHistogramAxis : LVGraphicAxis
    {
        public float NumberSpacing { get; set; } = 1;

        public LVGraphicHistogramAxis()
        {
            // Bar indices are written as whole numbers.
            ScaleFormat = "0";
        }

        internal override string NumberText(float value)
        {
            // Example: with Min 0, Max 10, Spacing 1 and NumberSpacing 2, numbers appear at 0, 2,
            // 4, 6 and 8. The tick at 10 is left blank, being the end of the last bar rather than
            // a bar. The 1e-3 slack absorbs float error in the multiple test.
            float index = value - Min;
            return value < Max && Math.Abs(index / NumberSpacing - Math.Round(index / NumberSpacing)) < 1e-3 ? value.ToString(ScaleFormat) : null;
        }
    }
}
