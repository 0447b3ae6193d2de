/*
 * Draws a fixed table of text cells under a clickable category bar and lets the user fold the
 * table away. Cells sit column-major in a jagged array that Reshape rebuilds whenever ColumnCount
 * or RowCount is set. Each cell keeps a reference to its grid and invalidates it on every change,
 * so OnPaint can always redraw the whole table from the stored cells. The control's height follows
 * from the row count and the collapsed flag, and FitHeight recomputes it after each reshape and
 * after each click on the bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Cell of an LVStaticGrid.</summary>
    public class LVStaticGridCell
    {
        /// <summary>
        /// Owning grid; every setter below invalidates it, so a change to any cell repaints the
        /// whole grid.
        /// </summary>
        private LVStaticGrid mGrid;
        private string mText;
        private bool mBold;
        private ContentAlignment mTextAlign = ContentAlignment.TopLeft;
        /// <summary>
        /// Color.Empty means the cell has no colour of its own, and OnPaint then fills it with
        /// SystemColors.Window.
        /// </summary>
        private Color mBackColor = Color.Empty;

        internal LVStaticGridCell(LVStaticGrid grid) { mGrid = grid; }

        public string Text { get { return mText; } set { mText = value; mGrid.Invalidate(); } }
        public bool Bold { get { return mBold; } set { mBold = value; mGrid.Invalidate(); } }
        public ContentAlignment TextAlign { get { return mTextAlign; } set { mTextAlign = value; mGrid.Invalidate(); } }
        /// <summary>Empty: the grid's window colour.</summary>
        public Color BackColor { get { return mBackColor; } set { mBackColor = value; mGrid.Invalidate(); } }
    }

    /// <summary>
    /// Table of text cells under a category bar; grid[column][row] is a cell. Clicking the bar
    /// collapses (only the bar stays) or expands the table and raises Collapse or Expand.
    /// </summary>
    public class LVStaticGrid : UserControl
    {
        /// <summary>
        /// Pixel heights used by both FitHeight and OnPaint; for example, 3 expanded rows give a
        /// height of 18 + 3 * 16 + 1 = 67.
        /// </summary>
        private const int RowHeight = 16, BarHeight = 18;
        /// <summary>
        /// Indexed as mCells[column][row]; starting with zero columns lets Reshape read the old
        /// length on its first call.
        /// </summary>
        private LVStaticGridCell[][] mCells = new LVStaticGridCell[0][];
        /// <summary>
        /// Percentages set by ResizeColumns, stored by reference; when null or too short, the
        /// columns it does not cover share the width evenly.
        /// </summary>
        private float[] mColumnSizes;
        /// <summary>
        /// Kept apart from mCells because with zero columns the array cannot hold a row count.
        /// </summary>
        private int mRowCount;
        private string mCategoryText;
        private bool mCollapsed;

        public LVStaticGrid()
        {
            // With UserPaint and double buffering, OnPaint draws everything; ResizeRedraw repaints
            // on resize, because column widths depend on Width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public event EventHandler Collapse, Expand;

        /// <summary>
        /// Returns the whole column array, so callers write grid[column][row]; a column outside
        /// 0..ColumnCount-1 throws IndexOutOfRangeException.
        /// </summary>
        public LVStaticGridCell[] this[int column] { get { return mCells[column]; } }

        public string CategoryText { get { return mCategoryText; } set { mCategoryText = value; Invalidate(); } }
        public string[] ColumnSizes { get; set; }
        public string[] ItemTypes { get; set; }

        public int ColumnCount
        {
            get { return mCells.Length; }
            // Either dimension's setter rebuilds the array through Reshape and keeps the other
            // dimension.
            set { Reshape(value, mRowCount); }
        }

        public int RowCount
        {
            get { return mRowCount; }
            set { Reshape(ColumnCount, value); }
        }

        /// <summary>Column widths in percent of the grid width.</summary>
        public void ResizeColumns(float[] sizes)
        {
            mColumnSizes = sizes;
            Invalidate();
        }

        private void Reshape(int columns, int rows)
        {
            LVStaticGridCell[][] cells = new LVStaticGridCell[columns][];
            for (int c = 0; c < columns; c++)
            {
                cells[c] = new LVStaticGridCell[rows];
                // A cell that existed at the same position keeps its identity and settings, and a
                // new position gets a fresh cell; for example, going from 2x3 to 3x2 keeps rows
                // 0-1 of columns 0-1 and creates two cells for column 2. The test reads the old
                // mRowCount, so it must be updated only after this loop.
                for (int r = 0; r < rows; r++) cells[c][r] = c < mCells.Length && r < mRowCount ? mCells[c][r] : new LVStaticGridCell(this);
            }
            mCells = cells;
            mRowCount = rows;
            FitHeight();
        }

        private void FitHeight()
        {
            // The extra pixel keeps the bottom border of the last row visible, because
            // DrawRectangle reaches one pixel past the rectangle's height.
            Height = BarHeight + (mCollapsed ? 0 : mRowCount * RowHeight) + 1;
            Invalidate();
        }

        private float ColumnWidth(int column)
        {
            // With Width 200 and sizes {25, 75}, the widths are 50 and 150; with no sizes and 4
            // columns, each is 50. Math.Max avoids a division by zero when there are no columns.
            return mColumnSizes != null && column < mColumnSizes.Length ? Width * mColumnSizes[column] / 100f : Width / (float)Math.Max(1, ColumnCount);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Only clicks inside the top 18-pixel bar toggle the table; clicks on cells are
            // ignored.
            if (e.Y >= BarHeight) return;
            mCollapsed = !mCollapsed;
            // The height changes before the event fires, so Collapse and Expand handlers see the
            // new size.
            FitHeight();
            (mCollapsed ? Collapse : Expand)?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Font bold = new Font(Font, FontStyle.Bold))
            using (Brush text = new SolidBrush(ForeColor))
            {
                g.FillRectangle(SystemBrushes.ControlDark, 0, 0, Width, BarHeight);
                g.DrawString((mCollapsed ? "+ " : "- ") + mCategoryText, bold, text, 2, 2);
                // When collapsed, only the bar is drawn, matching the height set by FitHeight.
                if (mCollapsed) return;
                // x accumulates the float widths, so fractional column widths don't drift across
                // columns.
                float x = 0;
                for (int c = 0; c < ColumnCount; c++)
                {
                    float width = ColumnWidth(c);
                    for (int r = 0; r < mRowCount; r++)
                    {
                        LVStaticGridCell cell = mCells[c][r];
                        RectangleF rect = new RectangleF(x, BarHeight + r * RowHeight, width, RowHeight);
                        using (Brush back = new SolidBrush(cell.BackColor.IsEmpty ? SystemColors.Window : cell.BackColor)) g.FillRectangle(back, rect);
                        g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width, rect.Height);
                        // Cells without text still get their background and border.
                        if (cell.Text == null) continue;
                        // Alignment (horizontal) tests the centre and right groups; LineAlignment
                        // (vertical) tests the middle and bottom groups. For example, BottomRight
                        // gives Far/Far and TopLeft gives Near/Near.
                        StringFormat format = new StringFormat { Alignment = Align(cell.TextAlign, ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter, ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight), LineAlignment = Align(cell.TextAlign, ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight, ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight) };
                        g.DrawString(cell.Text, cell.Bold ? bold : Font, text, rect, format);
                    }
                    x += width;
                }
            }
        }

        private static StringAlignment Align(ContentAlignment alignment, ContentAlignment center, ContentAlignment far)
        {
            // Each ContentAlignment value is a single bit, so masking with the OR of three values
            // tests membership in that column or row of the 3x3 layout; a value in neither group
            // is Near.
            return (alignment & center) != 0 ? StringAlignment.Center : (alignment & far) != 0 ? StringAlignment.Far : StringAlignment.Near;
        }
    }
}
