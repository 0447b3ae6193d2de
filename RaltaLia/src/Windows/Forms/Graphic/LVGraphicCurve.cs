using System;
using System.Collections.Generic;
using System.Drawing;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Polyline of points in the units of its two axes. Acquisition threads write the points while the
    /// window reads them, so each operation on the points locks the curve.
    /// </summary>
    public class LVGraphicCurve : LVGraphicDrawable
    {
        public List<PointF> Data { get; set; } = new List<PointF>();
        public LVGraphicAxis HorizontalAxis { get; set; }
        public LVGraphicAxis VerticalAxis { get; set; }
        /// <summary>Most points kept; adding more drops the oldest (0: no limit).</summary>
        public int MaxDataNumber { get; set; }

        public void AddData(float x, float y)
        {
            lock (this)
            {
                if (MaxDataNumber > 0 && Data.Count >= MaxDataNumber) Data.RemoveAt(0);
                Data.Add(new PointF(x, y));
            }
        }

        public void ClearData()
        {
            lock (this) Data.Clear();
        }

        public void CopyDataFrom(LVGraphicCurve curve)
        {
            lock (curve) Data = new List<PointF>(curve.Data);
        }

        /// <summary>Y at x, linear between the two points around x (points in increasing x); the end value outside.</summary>
        public float GetYAtXPosition(float x)
        {
            lock (this) return YAtXPosition(x);
        }

        private float YAtXPosition(float x)
        {
            if (Data.Count == 0) return 0;
            if (x <= Data[0].X) return Data[0].Y;
            for (int i = 1; i < Data.Count; i++)
                if (x <= Data[i].X)
                {
                    PointF a = Data[i - 1], b = Data[i];
                    return b.X == a.X ? b.Y : a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X);
                }
            return Data[Data.Count - 1].Y;
        }

        internal override void SetSizes(int region, Size regionSize, Size mainSize)
        {
            base.SetSizes(region, regionSize, mainSize);
            // The axes map in main panel pixels even when they are not themselves in the panel.
            if (HorizontalAxis != null) HorizontalAxis.mMainSize = mainSize;
            if (VerticalAxis != null) VerticalAxis.mMainSize = mainSize;
        }

        internal Point[] Pixels()
        {
            lock (this)
            {
                Point[] points = new Point[Data.Count];
                for (int i = 0; i < points.Length; i++) points[i] = new Point(HorizontalAxis.GetImgDataFromAxisData(Data[i].X), VerticalAxis.GetImgDataFromAxisData(Data[i].Y));
                return points;
            }
        }

        internal override void Draw(Graphics g)
        {
            if (HorizontalAxis == null || VerticalAxis == null) return;
            Point[] points = Pixels();
            if (points.Length < 2) return;
            using (Pen pen = new Pen(ItemColor, LineWidth)) g.DrawLines(pen, points);
        }
    }

    /// <summary>Curve drawn as lines and/or dots.</summary>
    public class LVGraphicPointCurve : LVGraphicCurve
    {
        public int DotRadius { get; set; } = 2;
        public Color DotColor { get; set; } = Color.White;
        public bool ShowCurves { get; set; } = true;
        public bool ShowPoints { get; set; } = true;

        internal override void Draw(Graphics g)
        {
            if (ShowCurves) base.Draw(g);
            if (!ShowPoints || HorizontalAxis == null || VerticalAxis == null) return;
            using (Brush brush = new SolidBrush(DotColor))
                foreach (Point p in Pixels()) g.FillEllipse(brush, p.X - DotRadius, p.Y - DotRadius, 2 * DotRadius, 2 * DotRadius);
        }
    }

    /// <summary>Bar from Start to End (horizontal axis units) of height Value.</summary>
    public class LVHistogramBar
    {
        public LVHistogramBar(float start, float end, float value)
        {
            Start = start;
            End = end;
            Value = value;
        }

        public float Start { get; set; }
        public float End { get; set; }
        public float Value { get; set; }
        public bool IsSelected { get; set; }
    }

    /// <summary>Filled bars; selected ones in SelectedItemColor. BarSpacing is the gap in pixels between bars.</summary>
    public class LVGraphicBarHistogram : LVGraphicDrawable
    {
        private List<LVHistogramBar> mBars = new List<LVHistogramBar>();

        public Color SelectedItemColor { get; set; } = Color.Red;
        public LVGraphicAxis HorizontalAxis { get; set; }
        public LVGraphicAxis VerticalAxis { get; set; }
        public float BarSpacing { get; set; }

        public void AddBar(LVHistogramBar bar) { mBars.Add(bar); }
        public void ClearBars() { mBars.Clear(); }
        public LVHistogramBar GetBar(int index) { return mBars[index]; }

        internal override void Draw(Graphics g)
        {
            if (HorizontalAxis == null || VerticalAxis == null) return;
            using (Brush brush = new SolidBrush(ItemColor))
            using (Brush selected = new SolidBrush(SelectedItemColor))
                foreach (LVHistogramBar bar in mBars)
                {
                    int left = HorizontalAxis.GetImgDataFromAxisData(bar.Start), right = HorizontalAxis.GetImgDataFromAxisData(bar.End) - (int)BarSpacing;
                    int top = VerticalAxis.GetImgDataFromAxisData(bar.Value), bottom = VerticalAxis.GetImgDataFromAxisData(VerticalAxis.Min);
                    DrawBar(g, bar.IsSelected ? selected : brush, left, Math.Max(1, right - left), top, bottom);
                }
        }

        internal virtual void DrawBar(Graphics g, Brush brush, int left, int width, int top, int bottom)
        {
            g.FillRectangle(brush, left, top, width, Math.Max(0, bottom - top));
        }
    }

    /// <summary>Histogram whose bars are drawn as a threshold mark at their value.</summary>
    public class LVGraphicEqualizer : LVGraphicBarHistogram
    {
        internal override void DrawBar(Graphics g, Brush brush, int left, int width, int top, int bottom)
        {
            g.FillRectangle(brush, left, top - 1, width, 3);
        }
    }
}
