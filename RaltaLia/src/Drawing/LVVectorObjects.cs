using System;
using System.Collections;
using System.Drawing;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Drawing
{
    /// <summary>Maps world coordinates (y downwards) to pixels: pixel = (world - Origin) * Scale.</summary>
    internal struct LVView
    {
        public float Scale;
        public PointF Origin;

        public LVView(float scale, PointF origin) { Scale = scale; Origin = origin; }

        public PointF ToScreen(PointF p) { return new PointF((p.X - Origin.X) * Scale, (p.Y - Origin.Y) * Scale); }
        public PointF ToWorld(PointF p) { return new PointF(p.X / Scale + Origin.X, p.Y / Scale + Origin.Y); }
        public RectangleF ToScreen(RectangleF r) { return new RectangleF(ToScreen(r.Location), new SizeF(r.Width * Scale, r.Height * Scale)); }
    }

    /// <summary>Colour of an object and whether it is filled (All) or only outlined (Border).</summary>
    public class LVDisplayInfo
    {
        public enum ColorMode { Border, All }

        public LVDisplayInfo(Color color, ColorMode mode)
        {
            Pen = new Pen(color, 0);
            Mode = mode;
        }

        /// <summary>Pen of the outline; its width is in world units (0 = one pixel).</summary>
        public Pen Pen { get; }
        public ColorMode Mode { get; }
    }

    /// <summary>Object of a vector drawing, found by Name; hidden objects are neither drawn nor hit, disabled ones are drawn grey.</summary>
    public abstract class LVVectorObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;

        /// <summary>Extent in world coordinates.</summary>
        internal abstract RectangleF Bounds { get; }
        internal abstract void Draw(Graphics g, LVView view);
        internal abstract void Move(float dx, float dy);

        /// <summary>Whether the world point lies on the object, tolerance in world units.</summary>
        internal virtual bool HitTest(PointF p, float tolerance)
        {
            return RectangleF.Inflate(Bounds, tolerance, tolerance).Contains(p);
        }

        internal Color Shade(Color color) { return IsEnabled ? color : Color.Silver; }

        /// <summary>Pen of the given colour and world width, in pixels for the view.</summary>
        internal Pen ScreenPen(Color color, Pen model, LVView view)
        {
            Pen pen = (Pen)model.Clone();
            pen.Color = Shade(color);
            pen.Width = model.Width * view.Scale;
            return pen;
        }

        internal static float Distance(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
            float t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length));
            float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }

        internal static RectangleF BoundsOf(PointF[] points)
        {
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            foreach (PointF p in points)
            {
                left = Math.Min(left, p.X); top = Math.Min(top, p.Y);
                right = Math.Max(right, p.X); bottom = Math.Max(bottom, p.Y);
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }
    }

    /// <summary>Connected segments; a closed one (polygon) is filled in FillColor, if any (its colour when its mode is All).</summary>
    public class LVPolyline : LVVectorObject
    {
        private PointF[] mPoints;
        private LVDisplayInfo mInfo;

        public LVPolyline(PointF[] points, LVDisplayInfo info)
        {
            mPoints = (PointF[])points.Clone();
            mInfo = info;
            FillColor = info.Mode == LVDisplayInfo.ColorMode.All ? info.Pen.Color : Color.Empty;
        }

        internal bool Closed { get; set; }
        internal Color FillColor { get; set; }

        internal override RectangleF Bounds => BoundsOf(mPoints);

        internal override void Draw(Graphics g, LVView view)
        {
            PointF[] points = Array.ConvertAll(mPoints, view.ToScreen);
            if (Closed && !FillColor.IsEmpty)
                using (Brush brush = new SolidBrush(Shade(FillColor))) g.FillPolygon(brush, points);
            using (Pen pen = ScreenPen(mInfo.Pen.Color, mInfo.Pen, view))
                if (Closed) g.DrawPolygon(pen, points); else g.DrawLines(pen, points);
        }

        internal override void Move(float dx, float dy)
        {
            for (int i = 0; i < mPoints.Length; i++) mPoints[i] = new PointF(mPoints[i].X + dx, mPoints[i].Y + dy);
        }

        internal override bool HitTest(PointF p, float tolerance)
        {
            int count = Closed ? mPoints.Length : mPoints.Length - 1;
            for (int i = 0; i < count; i++)
                if (Distance(p, mPoints[i], mPoints[(i + 1) % mPoints.Length]) <= tolerance) return true;
            if (!Closed || FillColor.IsEmpty) return false;
            // Even-odd rule: a ray to the right crosses the outline an odd number of times from inside.
            bool inside = false;
            for (int i = 0, j = mPoints.Length - 1; i < mPoints.Length; j = i++)
                if ((mPoints[i].Y > p.Y) != (mPoints[j].Y > p.Y) &&
                    p.X < (mPoints[j].X - mPoints[i].X) * (p.Y - mPoints[i].Y) / (mPoints[j].Y - mPoints[i].Y) + mPoints[i].X)
                    inside = !inside;
            return inside;
        }
    }

    /// <summary>Rectangle at Points[0] of Width x Height, outlined in BorderColor, filled in FillColor (none when empty).</summary>
    public class LVRectangle : LVVectorObject
    {
        private PointF mLocation;
        private Pen mPen;

        public LVRectangle(PointF topLeft, PointF bottomRight, LVDisplayInfo info, bool filled)
        {
            Points = new PointF[] { topLeft, bottomRight };
            mPen = info.Pen;
            BorderColor = info.Pen.Color;
            FillColor = filled ? info.Pen.Color : Color.Empty;
        }

        /// <summary>Top-left and bottom-right corners; setting them sets Width and Height.</summary>
        public PointF[] Points
        {
            get { return new PointF[] { mLocation, new PointF(mLocation.X + Width, mLocation.Y + Height) }; }
            set
            {
                mLocation = value[0];
                Width = value[1].X - value[0].X;
                Height = value[1].Y - value[0].Y;
            }
        }

        public float Width { get; set; }
        public float Height { get; set; }
        public Color FillColor { get; set; }
        public Color BorderColor { get; set; }

        internal override RectangleF Bounds => new RectangleF(mLocation, new SizeF(Width, Height));

        internal override void Draw(Graphics g, LVView view)
        {
            RectangleF r = view.ToScreen(Bounds);
            if (!FillColor.IsEmpty)
                using (Brush brush = new SolidBrush(Shade(FillColor))) g.FillRectangle(brush, r);
            using (Pen pen = ScreenPen(BorderColor, mPen, view)) g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
        }

        internal override void Move(float dx, float dy) { mLocation = new PointF(mLocation.X + dx, mLocation.Y + dy); }

        internal override bool HitTest(PointF p, float tolerance)
        {
            if (!FillColor.IsEmpty) return base.HitTest(p, tolerance);
            RectangleF r = Bounds;
            return base.HitTest(p, tolerance) && !RectangleF.Inflate(r, -tolerance, -tolerance).Contains(p);
        }
    }

    /// <summary>Circle of a diagram, filled in FillColor if any.</summary>
    internal class LVCircle : LVVectorObject
    {
        private PointF mCenter;
        private float mRadius;
        private Pen mPen;
        private Color mFillColor;

        public LVCircle(PointF center, float radius, Pen pen, Color fillColor)
        {
            mCenter = center;
            mRadius = radius;
            mPen = pen;
            mFillColor = fillColor;
        }

        internal override RectangleF Bounds => new RectangleF(mCenter.X - mRadius, mCenter.Y - mRadius, 2 * mRadius, 2 * mRadius);

        internal override void Draw(Graphics g, LVView view)
        {
            RectangleF r = view.ToScreen(Bounds);
            if (!mFillColor.IsEmpty)
                using (Brush brush = new SolidBrush(Shade(mFillColor))) g.FillEllipse(brush, r);
            using (Pen pen = ScreenPen(mPen.Color, mPen, view)) g.DrawEllipse(pen, r);
        }

        internal override void Move(float dx, float dy) { mCenter = new PointF(mCenter.X + dx, mCenter.Y + dy); }

        internal override bool HitTest(PointF p, float tolerance)
        {
            float d = Distance(p, mCenter, mCenter);
            return !mFillColor.IsEmpty ? d <= mRadius + tolerance : Math.Abs(d - mRadius) <= tolerance;
        }
    }

    /// <summary>Text of one or more lines ("\n") from its top-left Location, Size = line height in world units.</summary>
    public class LVMultiText : LVVectorObject
    {
        internal LVMultiText(PointF location, float size, Color color, string text)
        {
            Location = location;
            Size = size;
            Color = color;
            Text = text;
        }

        public string Text { get; set; }
        internal PointF Location { get; set; }
        internal float Size { get; }
        internal Color Color { get; }
        /// <summary>Whether a translation replaces Text (the document's _res table, by Name).</summary>
        internal bool DoTranslation { get; set; } = true;

        // Measured roughly: the drawing is not at hand when bounds are asked for.
        internal override RectangleF Bounds
        {
            get
            {
                string[] lines = (Text ?? "").Split('\n');
                int longest = 0;
                foreach (string line in lines) longest = Math.Max(longest, line.Length);
                return new RectangleF(Location, new SizeF(longest * Size * 0.6f, lines.Length * Size * 1.15f));
            }
        }

        internal override void Draw(Graphics g, LVView view)
        {
            float pixels = Size * view.Scale;
            if (pixels < 1 || string.IsNullOrEmpty(Text)) return;
            using (Font font = new Font(FontFamily.GenericSansSerif, pixels, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(Shade(Color)))
                g.DrawString(Text, font, brush, view.ToScreen(Location));
        }

        internal override void Move(float dx, float dy) { Location = new PointF(Location.X + dx, Location.Y + dy); }
    }

    /// <summary>Point of a diagram where a probe can be docked: its number TP and the instrument it is for.</summary>
    public class LVTestPoint : LVVectorObject
    {
        internal LVTestPoint(PointF center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public int TP { get; set; }
        public LVInstruments Instruments { get; set; }
        internal PointF Center { get; private set; }
        internal float Radius { get; }

        internal override RectangleF Bounds => new RectangleF(Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);

        internal override void Draw(Graphics g, LVView view)
        {
            RectangleF r = view.ToScreen(Bounds);
            using (Brush brush = new SolidBrush(Color.White)) g.FillEllipse(brush, r);
            using (Pen pen = new Pen(Shade(Color.Red), 1)) g.DrawEllipse(pen, r);
        }

        internal override void Move(float dx, float dy) { Center = new PointF(Center.X + dx, Center.Y + dy); }

        internal override bool HitTest(PointF p, float tolerance) { return Distance(p, Center, Center) <= Radius + tolerance; }
    }

    /// <summary>Bitmap stretched over a world rectangle.</summary>
    public class LVBmpImage : LVVectorObject
    {
        private RectangleF mBounds;
        private Bitmap mBitmap;

        public LVBmpImage(RectangleF bounds, Bitmap bitmap)
        {
            mBounds = bounds;
            mBitmap = bitmap;
        }

        internal override RectangleF Bounds => mBounds;

        internal override void Draw(Graphics g, LVView view)
        {
            if (mBitmap != null) g.DrawImage(mBitmap, view.ToScreen(mBounds));
        }

        internal override void Move(float dx, float dy) { mBounds.Offset(dx, dy); }
    }

    /// <summary>Objects drawn in order (the first below), shown while the zoom is within MinVisibleZoom..MaxVisibleZoom.</summary>
    public class LVGraphicLayer : CollectionBase
    {
        public float MinVisibleZoom { get; set; }
        public float MaxVisibleZoom { get; set; } = float.MaxValue;

        public LVVectorObject this[int index]
        {
            get { return (LVVectorObject)List[index]; }
            set { List[index] = value; }
        }

        public int Add(LVVectorObject vectorObject) { return List.Add(vectorObject); }

        /// <summary>Index of the object of that name (case ignored), -1 if none.</summary>
        public int GetObjectOrder(string name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        internal bool IsShownAt(float zoom) { return zoom >= MinVisibleZoom && zoom <= MaxVisibleZoom; }
    }
}
