/*
 * Markers and the grid drawn over a plot. LVGraphicCursor draws a line, and optionally a band and
 * end triangles, at an axis position, and raises PositionChanged on every set.
 * LVGraphicLinTriangleCursor places a triangle by two axes: one gives its place along the region
 * and the other pins its tip. LVGraphicGrid draws dotted divisions and a border over its region.
 * The cursors turn values into pixels through their axes, so an axis must already have its main
 * panel size before they draw or hit-test. All coordinates are local to the region.
 */
using System;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Line (or wide band) across the main panel at a position of an axis.</summary>
    public class LVGraphicCursor : LVGraphicDrawable
    {
        /// <summary>
        /// VERTICAL shares Vertical's value, so every comparison with Vertical also matches it.
        /// </summary>
        public enum CursorOrientation { Horizontal, Vertical, VERTICAL = Vertical }

        private float mPosition;

        public event EventHandler PositionChanged;

        public LVGraphicAxis Axis { get; set; }
        public CursorOrientation Orientation { get; set; }
        public bool DrawTriangles { get; set; }
        public bool WideCursor { get; set; }
        /// <summary>Band width in pixels when WideCursor.</summary>
        public float CursorWidth { get; set; }
        public Color WideBandColor { get; set; } = Color.Gray;

        public float Position
        {
            get { return mPosition; }
            // Raised on every assignment, even when the value does not change.
            set { mPosition = value; PositionChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Only called after the null checks in Draw and HitTest.
        /// </summary>
        private int Pixel { get { return Axis.GetImgDataFromAxisData(mPosition); } }

        internal override void Draw(Graphics g)
        {
            if (Axis == null) return;
            int p = Pixel;
            bool vertical = Orientation == CursorOrientation.Vertical;
            // The line crosses the whole region: a vertical cursor spans its height, a horizontal
            // one its width.
            int length = vertical ? mRegionSize.Height : mRegionSize.Width;
            // The band is filled before the line, so the line shows on top; with a CursorWidth of
            // 10 at pixel 100 it covers 95 to 105.
            if (WideCursor)
                using (Brush band = new SolidBrush(WideBandColor))
                    if (vertical) g.FillRectangle(band, p - CursorWidth / 2, 0, CursorWidth, length); else g.FillRectangle(band, 0, p - CursorWidth / 2, length, CursorWidth);
            using (Pen pen = new Pen(ItemColor, LineWidth))
                if (vertical) g.DrawLine(pen, p, 0, p, length); else g.DrawLine(pen, 0, p, length, p);
            if (!DrawTriangles) return;
            using (Brush brush = new SolidBrush(ItemColor))
                if (vertical)
                {
                    // Each triangle has a 10-pixel base on a region edge and a tip 6 pixels in,
                    // pointing at the line from both ends.
                    g.FillPolygon(brush, new[] { new Point(p - 5, 0), new Point(p + 5, 0), new Point(p, 6) });
                    g.FillPolygon(brush, new[] { new Point(p - 5, length), new Point(p + 5, length), new Point(p, length - 6) });
                }
                else
                {
                    g.FillPolygon(brush, new[] { new Point(0, p - 5), new Point(0, p + 5), new Point(6, p) });
                    g.FillPolygon(brush, new[] { new Point(length, p - 5), new Point(length, p + 5), new Point(length - 6, p) });
                }
        }

        /// <summary>Within 3 pixels of the line, or inside the band of a wide cursor.</summary>
        internal override bool HitTest(int x, int y)
        {
            if (Axis == null) return false;
            int distance = Math.Abs((Orientation == CursorOrientation.Vertical ? x : y) - Pixel);
            // Example: a wide cursor 20 pixels across is hit within 10 pixels. A 4-pixel band, or
            // no band at all, still gets the 3-pixel minimum.
            return distance <= Math.Max(3, WideCursor ? CursorWidth / 2 : 0);
        }
    }

    /// <summary>
    /// Draggable triangle marker in a border panel: it moves along MoveabledAxis and is pinned at
    /// LockedPos of LockedAxis, where its tip is. Not inverted, it points left (moving vertically)
    /// or down (moving horizontally); Inverted points it the other way.
    /// </summary>
    public class LVGraphicLinTriangleCursor : LVGraphicDrawable
    {
        /// <summary>
        /// Half the base of the triangle: the base corners sit this far either side of the position
        /// along the axis.
        /// </summary>
        private int mWidth;

        public LVGraphicLinTriangleCursor(int length, int width)
        {
            Length = length;
            mWidth = width;
        }

        public LVGraphicAxis MoveabledAxis { get; set; }
        public LVGraphicAxis LockedAxis { get; set; }
        public float MoveabledPos { get; set; }
        public float LockedPos { get; set; }
        public bool CanBeSelected { get; set; }
        public bool Inverted { get; set; }
        public bool AxisRef { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; } = Color.Black;
        public int Length { get; }

        private Point[] Corners()
        {
            // Example for a horizontal moving axis: along 50, tip 20, Length 10 and width 5 give
            // (50,20), (45,10) and (55,10). The base lies above the tip, so it points down. On a
            // vertical moving axis, back = tip + Length puts the base to the right, so it points
            // left.
            int along = MoveabledAxis.GetImgDataFromAxisData(MoveabledPos), tip = LockedAxis.GetImgDataFromAxisData(LockedPos);
            if (MoveabledAxis.IsHorizontal)
            {
                int back = tip + (Inverted ? Length : -Length);
                return new[] { new Point(along, tip), new Point(along - mWidth, back), new Point(along + mWidth, back) };
            }
            else
            {
                int back = tip + (Inverted ? -Length : Length);
                return new[] { new Point(tip, along), new Point(back, along - mWidth), new Point(back, along + mWidth) };
            }
        }

        internal override void Draw(Graphics g)
        {
            if (MoveabledAxis == null || LockedAxis == null) return;
            Point[] corners = Corners();
            using (Brush brush = new SolidBrush(ItemColor)) g.FillPolygon(brush, corners);
            if (string.IsNullOrEmpty(Text)) return;
            // The font size follows the half-width, with a floor of 5.
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(5, mWidth)))
            using (Brush brush = new SolidBrush(TextColor))
            {
                SizeF size = g.MeasureString(Text, font);
                // The text is centred on the triangle's centroid, the mean of its three corners.
                float x = (corners[0].X + corners[1].X + corners[2].X) / 3f, y = (corners[0].Y + corners[1].Y + corners[2].Y) / 3f;
                g.DrawString(Text, font, brush, x - size.Width / 2, y - size.Height / 2);
            }
        }

        /// <summary>True when the local pixel lies in the marker's bounding box and the marker can be selected.</summary>
        public bool IsTargeted(int x, int y)
        {
            // The test uses the bounding box, so the corners beside the slanted sides also count
            // as hits.
            if (!CanBeSelected || MoveabledAxis == null || LockedAxis == null) return false;
            Point[] c = Corners();
            int left = Math.Min(c[0].X, Math.Min(c[1].X, c[2].X)), right = Math.Max(c[0].X, Math.Max(c[1].X, c[2].X));
            int top = Math.Min(c[0].Y, Math.Min(c[1].Y, c[2].Y)), bottom = Math.Max(c[0].Y, Math.Max(c[1].Y, c[2].Y));
            return x >= left && x <= right && y >= top && y <= bottom;
        }

        internal override bool HitTest(int x, int y) { return IsTargeted(x, y); }
    }

    /// <summary>Background, division lines and border of the plot.</summary>
    public class LVGraphicGrid : LVGraphicDrawable
    {
        /// <summary>
        /// The defaults give 10 columns and 8 rows of divisions.
        /// </summary>
        public int VerticalDivisionNb { get; set; } = 10;
        public int HorizontalDivisionNb { get; set; } = 8;
        public Color BackgroundColor { get; set; } = Color.Black;
        public Color BorderColor { get; set; } = Color.White;
        /// <summary>Current pixel size of the grid.</summary>
        public Size WindowSize { get { return mRegionSize; } }

        /// <summary>The division lines, dotted in ItemColor over BackgroundColor, and the border; the plot behind them is the panel's.</summary>
        internal override void Draw(Graphics g)
        {
            // One less than the size, so the border's right and bottom lines fall on the last
            // pixel instead of outside the clip.
            int width = mRegionSize.Width - 1, height = mRegionSize.Height - 1;
            using (Pen back = new Pen(BackgroundColor, LineWidth))
            using (Pen dots = new Pen(ItemColor, LineWidth) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                foreach (Pen pen in new[] { back, dots })
                {
                    // Each line is drawn twice, first solid in BackgroundColor and then dotted in
                    // ItemColor, so the gaps between the dots show the background. Example: width
                    // 401 with 10 divisions puts lines at x = 40, 80, ... 360, from integer
                    // division.
                    for (int i = 1; i < VerticalDivisionNb; i++) g.DrawLine(pen, width * i / VerticalDivisionNb, 0, width * i / VerticalDivisionNb, height);
                    for (int i = 1; i < HorizontalDivisionNb; i++) g.DrawLine(pen, 0, height * i / HorizontalDivisionNb, width, height * i / HorizontalDivisionNb);
                }
            using (Pen border = new Pen(BorderColor, LineWidth)) g.DrawRectangle(border, 0, 0, width, height);
        }

        internal override bool HitTest(int x, int y)
        {
            // The whole region is a hit, so the grid is reported under every click in its region.
            return x >= 0 && y >= 0 && x < mRegionSize.Width && y < mRegionSize.Height;
        }
    }
}
