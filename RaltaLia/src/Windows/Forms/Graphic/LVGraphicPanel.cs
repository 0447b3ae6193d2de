using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Region of a graphic panel where a drawable goes, and direction of an axis. Every name stays distinct.</summary>
    public enum Orientation { All, Bottom, Center, Horizontal, HorizontalInverted, Left, Square, Vertical, VerticalInverted, HORIZONTAL, VERTICAL, MAIN, SOUTH, WEST }

    /// <summary>Mouse press on a region: local pixel position and the drawables under it.</summary>
    public delegate void ObjectClick(object sender, int x, int y, LVGraphicDrawable[] obj);
    /// <summary>Mouse drag on a region, in its local pixels.</summary>
    public delegate void ObjectMove(object sender, int x, int y);
    public delegate void ObjectMouseUp();

    /// <summary>
    /// Plot surface made of a main panel and four border panels (north, south, west, east).
    /// The border panels share the main panel's pixels along it: a south or north x and a west or
    /// east y are the main panel's, so every axis maps the same way in all regions.
    /// </summary>
    public class LVGraphicPanel : UserControl
    {
        internal const int Main = 0, North = 1, South = 2, West = 3, East = 4;
        private List<LVGraphicDrawable>[] mItems = { new List<LVGraphicDrawable>(), new List<LVGraphicDrawable>(), new List<LVGraphicDrawable>(), new List<LVGraphicDrawable>(), new List<LVGraphicDrawable>() };
        private Color[] mColors = { Color.Black, Color.Black, Color.Black, Color.Black, Color.Black };
        private int[] mWidths = { 0, 20, 20, 20, 20 };
        private int mDragRegion = -1;

        public LVGraphicPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public event ObjectClick CenterPanelObjMouseDown, LeftPanelObjMouseDown, RightPanelObjMouseDown, BottomPanelObjMouseDown;
        public event ObjectMove CenterPanelObjMove, LeftPanelObjMove, RightPanelObjMove, BottomPanelObjMove;
        public event ObjectMouseUp CenterPanelObjMouseUp, LeftPanelObjMouseUp, RightPanelObjMouseUp, BottomPanelObjMouseUp;

        public Color MainPanelcolor { get { return mColors[Main]; } set { mColors[Main] = value; Invalidate(); } }
        public Color NorthPanelcolor { get { return mColors[North]; } set { mColors[North] = value; Invalidate(); } }
        public Color SouthPanelcolor { get { return mColors[South]; } set { mColors[South] = value; Invalidate(); } }
        public Color WestPanelcolor { get { return mColors[West]; } set { mColors[West] = value; Invalidate(); } }
        public Color EastPanelcolor { get { return mColors[East]; } set { mColors[East] = value; Invalidate(); } }
        public int NorthPanelWidth { get { return mWidths[North]; } set { mWidths[North] = value; LayoutItems(); } }
        public int SouthPanelWidth { get { return mWidths[South]; } set { mWidths[South] = value; LayoutItems(); } }
        public int WestPanelWidth { get { return mWidths[West]; } set { mWidths[West] = value; LayoutItems(); } }
        public int EastPanelWidth { get { return mWidths[East]; } set { mWidths[East] = value; LayoutItems(); } }
        /// <summary>True (default): the grids are drawn first, under the other drawables; false: all in the order they were added.</summary>
        public bool OrderingDraw { get; set; } = true;
        public float ScalePanel { get; set; } = 1;
        public bool ScrollablePanel { get; set; }
        public bool SelectableCurve { get; set; }

        /// <summary>Adds a drawable to the main panel.</summary>
        public void AddDrawableToPanel(LVGraphicDrawable drawable)
        {
            AddDrawableToPanel(drawable, Orientation.Center);
        }

        /// <summary>Adds a drawable to the region the orientation names; it is drawn after those added before.</summary>
        public void AddDrawableToPanel(LVGraphicDrawable drawable, Orientation where)
        {
            int region = RegionOf(where);
            mItems[region].Add(drawable);
            drawable.SetSizes(region, RegionRect(region).Size, RegionRect(Main).Size);
            Invalidate();
        }

        internal static int RegionOf(Orientation where)
        {
            switch (where)
            {
                case Orientation.Bottom: case Orientation.SOUTH: case Orientation.HORIZONTAL: case Orientation.HorizontalInverted: return South;
                case Orientation.Left: case Orientation.WEST: case Orientation.VERTICAL: case Orientation.VerticalInverted: return West;
                case Orientation.Vertical: return East;
                case Orientation.Horizontal: return North;
                default: return Main;
            }
        }

        /// <summary>Region rectangle in local coordinates, placed at its origin in the panel.</summary>
        private Rectangle RegionRect(int region)
        {
            int n = mWidths[North], s = mWidths[South], w = mWidths[West], e = mWidths[East];
            int mainWidth = Math.Max(0, Width - w - e), mainHeight = Math.Max(0, Height - n - s);
            switch (region)
            {
                case North: return new Rectangle(w, 0, mainWidth, n);
                case South: return new Rectangle(w, Height - s, mainWidth, s);
                case West: return new Rectangle(0, n, w, mainHeight);
                case East: return new Rectangle(Width - e, n, e, mainHeight);
                default: return new Rectangle(w, n, mainWidth, mainHeight);
            }
        }

        private void LayoutItems()
        {
            for (int r = 0; r < mItems.Length; r++)
                foreach (LVGraphicDrawable item in mItems[r]) item.SetSizes(r, RegionRect(r).Size, RegionRect(Main).Size);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            LayoutItems();
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintAll(e.Graphics);
        }

        /// <summary>
        /// Repaints on the panel's own thread, also when another thread (an acquisition client) refreshes
        /// the panel: queued, as that thread may hold a lock the panel's thread waits for.
        /// </summary>
        public override void Refresh()
        {
            if (InvokeRequired) BeginInvoke(new Action(base.Refresh));
            else base.Refresh();
        }

        /// <param name="background">False on paper: only the drawables are drawn, in ink.</param>
        private void PaintAll(Graphics g, bool background = true)
        {
            if (background) g.Clear(BackColor);
            for (int r = 0; r < mItems.Length; r++)
            {
                Rectangle rect = RegionRect(r);
                var state = g.Save();
                g.TranslateTransform(rect.X, rect.Y);
                g.IntersectClip(new Rectangle(0, 0, rect.Width, rect.Height));
                if (background) using (Brush brush = new SolidBrush(mColors[r])) g.FillRectangle(brush, 0, 0, rect.Width, rect.Height);
                foreach (LVGraphicDrawable item in OrderingDraw ? mItems[r].FindAll(item => item is LVGraphicGrid).Concat(mItems[r].FindAll(item => !(item is LVGraphicGrid))) : mItems[r]) if (item.DoDraw) item.Draw(g);
                g.Restore(state);
            }
        }

        /// <summary>Renders the panel into a new bitmap of its size.</summary>
        public Bitmap Print()
        {
            Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bitmap)) PaintAll(g);
            return bitmap;
        }

        /// <summary>Renders the drawables of the panel into a graphics (printing, the paper as background), scaled to fill the given rectangle.</summary>
        public void Print(Graphics g, Point offset, Size dims)
        {
            var state = g.Save();
            g.TranslateTransform(offset.X, offset.Y);
            g.ScaleTransform(dims.Width / (float)Math.Max(1, Width), dims.Height / (float)Math.Max(1, Height));
            g.IntersectClip(new Rectangle(0, 0, Width, Height));
            PaintAll(g, false);
            g.Restore(state);
        }

        private int RegionAt(Point p)
        {
            for (int r = 0; r < mItems.Length; r++) if (RegionRect(r).Contains(p)) return r;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mDragRegion = RegionAt(e.Location);
            if (mDragRegion < 0) return;
            Rectangle rect = RegionRect(mDragRegion);
            int x = e.X - rect.X, y = e.Y - rect.Y;
            LVGraphicDrawable[] hit = mItems[mDragRegion].FindAll(item => item.DoDraw && item.HitTest(x, y)).ToArray();
            ObjectClick handler = mDragRegion == Main ? CenterPanelObjMouseDown : mDragRegion == West ? LeftPanelObjMouseDown : mDragRegion == East ? RightPanelObjMouseDown : mDragRegion == South ? BottomPanelObjMouseDown : null;
            handler?.Invoke(this, x, y, hit);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mDragRegion < 0) return;
            Rectangle rect = RegionRect(mDragRegion);
            ObjectMove handler = mDragRegion == Main ? CenterPanelObjMove : mDragRegion == West ? LeftPanelObjMove : mDragRegion == East ? RightPanelObjMove : mDragRegion == South ? BottomPanelObjMove : null;
            handler?.Invoke(this, e.X - rect.X, e.Y - rect.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int region = mDragRegion;
            mDragRegion = -1;
            ObjectMouseUp handler = region == Main ? CenterPanelObjMouseUp : region == West ? LeftPanelObjMouseUp : region == East ? RightPanelObjMouseUp : region == South ? BottomPanelObjMouseUp : null;
            handler?.Invoke();
        }
    }
}
