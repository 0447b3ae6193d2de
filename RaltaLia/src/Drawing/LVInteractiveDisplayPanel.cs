/*
 * Shows layers of vector objects through one view (a scale and a world origin) and turns mouse
 * input into pan, zoom, zoom-window, click and probe actions. AutoFit sets the fit scale from the
 * visible extent; Zoom, the zoom bounds and layer visibility are all measured against it. Every
 * view change made through SetView can be pushed onto a capped history that PreviousView pops. A
 * press first serves a dragged probe, then a grabbable docked probe, and only otherwise starts a
 * gesture that OnMouseMove and OnMouseUp finish according to Mode. Probe ids index both
 * mProbeImages and mDockedProbes, and the probe events report each move between tool bar, cursor
 * and test point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RaltaLia.UI.Tests")]

namespace RaltaLia.Drawing
{
    /// <summary>
    /// Shows layers of vector objects in world coordinates, with pan, zoom and zoom-window modes, the
    /// previous views, clicks on the registered interactive objects and probes docked on test points.
    /// </summary>
    public class LVInteractiveDisplayPanel : UserControl
    {
        /// <summary>Mouse modes; the upper-case names are other spellings of the same three.</summary>
        public enum MouseMode
        {
            Pan, Zoom, ZoomWindow,
            /// <summary>
            /// Aliases share the three values, so Mode compares equal whichever spelling a caller
            /// uses.
            /// </summary>
            NONE = Pan, Default = Pan, TRANSLATE = Pan, PAN_SELECT_MODE = Pan,
            ZOOM = Zoom, ZOOM_MODE = Zoom,
            ZOOM_WINDOW = ZoomWindow, ZOOM_WINDOW_MODE = ZoomWindow, ZoomBox = ZoomWindow
        }

        public enum ProbeEnd { Single, Dual }

        /// <summary>
        /// With Yes, a press on the docked probe in Pan mode picks it up again (see OnMouseDown).
        /// </summary>
        public enum ProbeGrab { No, Yes }

        /// <summary>Look of a probe: its image, the image while it is dragged, and whether a docked one can be grabbed again.</summary>
        public class LVProbeImage
        {
            public LVProbeImage(Bitmap image, Bitmap selectedImage, ProbeEnd end, ProbeGrab grab, LVInstruments instrument)
            {
                Image = image;
                SelectedImage = selectedImage;
                End = end;
                Grab = grab;
                Instrument = instrument;
            }

            internal Bitmap Image { get; }
            internal Bitmap SelectedImage { get; }
            internal ProbeEnd End { get; }
            internal ProbeGrab Grab { get; }
            internal LVInstruments Instrument { get; }
        }

        /// <summary>
        /// ProbeSize is the pixel side of a probe drawn without an image; MoveThreshold is both the
        /// pixel distance a press must travel to become a drag and the hit tolerance in pixels.
        /// </summary>
        private const int ProbeSize = 16, MoveThreshold = 3;

        private List<LVGraphicLayer> mLayers = new List<LVGraphicLayer>();
        private LVView mView = new LVView(1, PointF.Empty);
        private List<LVView> mPreviousViews = new List<LVView>();
        /// <summary>
        /// mFitScale is the screen scale of the last fit; mMinZoom of 0 leaves only the scale floor
        /// of zero.
        /// </summary>
        private float mFitScale = 1, mMinZoom, mMaxZoom = float.MaxValue;
        /// <summary>
        /// mPressed marks a pan or zoom gesture in progress, never a probe action; mSecondClick
        /// marks the second press of a double click.
        /// </summary>
        private bool mAntiAlias, mFitPending, mPressed, mMoved, mSecondClick;
        private MouseMode mMode = MouseMode.Pan;
        private Point mDownPoint, mLastPoint;
        private LVProbeImage[] mProbeImages = new LVProbeImage[0];
        /// <summary>
        /// Probe id to the test point it sits on; several probes may share one test point.
        /// </summary>
        private Dictionary<int, LVTestPoint> mDockedProbes = new Dictionary<int, LVTestPoint>();
        /// <summary>
        /// -1 when no probe follows the cursor.
        /// </summary>
        private int mDraggedProbe = -1;

        /// <param name="antiAlias">Whether the drawing is smoothed.</param>
        public LVInteractiveDisplayPanel(bool antiAlias)
        {
            mAntiAlias = antiAlias;
            Dock = DockStyle.Fill;
            BackColor = Color.White;
            // DoubleBuffered avoids flicker during panning, and ResizeRedraw repaints the whole
            // panel on each resize.
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Cursor CursorPan { get; set; }
        public Cursor CursorGrab { get; set; }
        public Cursor CursorZoom { get; set; }
        public Cursor CursorZoomWindow { get; set; }
        public Cursor CursorPutProbe { get; set; }
        /// <summary>How many earlier views PreviousView can go back to.</summary>
        public int MaxPreviousViews { get; set; } = 10;
        /// <summary>Names of the objects that raise InteractiveMouseClick (LVInteractionEventArgs).</summary>
        public ArrayList InteractiveObjects { get; } = new ArrayList();

        /// <summary>Raised on a right button press before the context menu shows (LVContextMenuPopEventArgs).</summary>
        public event EventHandler DrawingContextMenuPop;
        /// <summary>
        /// Raised in Pan mode for Down, Click and DoubleClick, once per registered name hit
        /// (LVInteractionEventArgs).
        /// </summary>
        public event EventHandler InteractiveMouseClick;
        /// <summary>A probe was docked on a test point (LVProbeEventArgs).</summary>
        public event EventHandler DockedProbe;
        /// <summary>A probe left its test point (LVProbeEventArgs).</summary>
        public event EventHandler UnDockedProbe;
        /// <summary>A probe went back to the probe tool bar: its drag was released or it was deleted (LVProbeEventArgs).</summary>
        public event EventHandler ReplaceProbeInToolBar;
        internal event EventHandler ViewModeChanged;

        /// <summary>
        /// The setter raises ViewModeChanged even when the value does not change.
        /// </summary>
        internal MouseMode Mode
        {
            get { return mMode; }
            set
            {
                mMode = value;
                UpdateCursor();
                ViewModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Scale relative to the last fit of the whole drawing.</summary>
        internal float Zoom => mView.Scale / mFitScale;

        /// <summary>
        /// Changes to the returned list are drawn only after Invalidate, as ResetControl does.
        /// </summary>
        internal IList<LVGraphicLayer> Layers => mLayers;

        public LVGraphicLayer GetLayer(int index)
        {
            // An index past the end gives null; a negative one reaches the list indexer, which
            // throws.
            return index < mLayers.Count ? mLayers[index] : null;
        }

        /// <summary>Limits the zoom to min..max times the fitted drawing.</summary>
        public void SetZoomBounds(float min, float max)
        {
            // Bounds apply only when a later zoom goes through Clamp; the current view and AutoFit
            // are not limited. Example: min 0.5, max 8 with a fit scale of 2 allow scales 1 to 16.
            mMinZoom = min;
            mMaxZoom = max;
        }

        /// <summary>Images of the probes, by probe id.</summary>
        public void SetProbeImages(LVProbeImage[] images)
        {
            mProbeImages = images;
            Invalidate();
        }

        /// <summary>The probe follows the mouse until a click on a test point docks it.</summary>
        public void DragProbe(int id)
        {
            // Undocking first raises UnDockedProbe; another probe already dragged is sent back to
            // the tool bar.
            UnDock(id);
            if (mDraggedProbe != id) ReleaseDragingProbe();
            mDraggedProbe = id;
            // Without this the dragged image would show at the last known point until the mouse
            // moves.
            mLastPoint = PointToClient(MousePosition);
            UpdateCursor();
            Invalidate();
        }

        /// <summary>Takes the probe off the drawing, back to the tool bar.</summary>
        public void DeleteProbe(int id)
        {
            // A probe neither dragged nor docked raises nothing.
            if (mDraggedProbe == id) ReleaseDragingProbe();
            else if (UnDock(id)) ReplaceProbeInToolBar?.Invoke(this, new LVProbeEventArgs(id, -1));
        }

        /// <summary>Gives the dragged probe, if any, back to the tool bar.</summary>
        public void ReleaseDragingProbe()
        {
            if (mDraggedProbe < 0) return;
            int id = mDraggedProbe;
            // Cleared before the event so handlers already see no dragged probe.
            mDraggedProbe = -1;
            UpdateCursor();
            Invalidate();
            ReplaceProbeInToolBar?.Invoke(this, new LVProbeEventArgs(id, -1));
        }

        /// <summary>Shows the whole drawing; it becomes zoom 1.</summary>
        internal void AutoFit(bool remember)
        {
            RectangleF extent = Extent();
            // No fit while the panel has no size or the drawing has no extent; mFitScale then
            // keeps its value.
            if (ClientSize.Width <= 0 || ClientSize.Height <= 0 || extent.Width + extent.Height <= 0) return;
            // Example: client 400x300, extent 200x100 gives min(2, 3) × 0.95 = 1.9, a 5% margin;
            // the 1e-6 floor keeps a zero width or height from dividing by zero.
            mFitScale = Math.Min(ClientSize.Width / Math.Max(extent.Width, 1e-6f), ClientSize.Height / Math.Max(extent.Height, 1e-6f)) * 0.95f;
            SetView(ViewOf(extent, ClientRectangle, mFitScale), remember);
        }

        /// <summary>Fits the drawing now, or at the first resize if the panel has no size yet.</summary>
        internal void AutoFitFirstTime()
        {
            // With a size the fit happens now and nothing is pending; the fit is never put in the
            // history.
            mFitPending = ClientSize.Width <= 0 || ClientSize.Height <= 0;
            AutoFit(false);
        }

        internal void PreviousView()
        {
            // Popping does not push the current view, so there is no going forward again.
            if (mPreviousViews.Count == 0) return;
            mView = mPreviousViews[mPreviousViews.Count - 1];
            mPreviousViews.RemoveAt(mPreviousViews.Count - 1);
            Invalidate();
        }

        /// <summary>Draws the whole drawing fitted into bounds, e.g. on a printed page.</summary>
        internal void Print(Graphics g, RectangleF bounds)
        {
            RectangleF extent = Extent();
            // No 0.95 margin here: the drawing fills the page bounds.
            float scale = Math.Min(bounds.Width / Math.Max(extent.Width, 1e-6f), bounds.Height / Math.Max(extent.Height, 1e-6f));
            GraphicsState state = g.Save();
            g.SetClip(bounds);
            // The view is built for a rectangle at (0,0), so translating places it at bounds;
            // Restore gives the caller its Graphics back.
            g.TranslateTransform(bounds.X, bounds.Y);
            // Zoom 1 shows the layers that are visible at the fitted zoom, whatever the screen
            // zoom is.
            DrawAll(g, ViewOf(extent, new RectangleF(PointF.Empty, bounds.Size), scale), 1);
            g.Restore(state);
        }

        internal PointF ToScreen(PointF world) { return mView.ToScreen(world); }

        /// <summary>Zooms by factor about a screen point, within the zoom bounds.</summary>
        internal void ZoomAt(Point center, float factor)
        {
            float scale = Clamp(mView.Scale * factor);
            PointF world = mView.ToWorld(center);
            // The origin is the world point minus center/scale, so that point keeps its screen
            // position. Example: scale 2, factor 2 gives scale 4, and a center at (100, 50) puts
            // the origin 25 and 12.5 units up-left of it.
            SetView(new LVView(scale, new PointF(world.X - center.X / scale, world.Y - center.Y / scale)), true);
        }

        private float Clamp(float scale)
        {
            // Bounds are multiples of the fit scale, so they follow each new AutoFit.
            return Math.Max(mMinZoom * mFitScale, Math.Min(mMaxZoom * mFitScale, scale));
        }

        /// <summary>View showing the world rectangle centred in the screen rectangle at that scale.</summary>
        private static LVView ViewOf(RectangleF world, RectangleF screen, float scale)
        {
            // Example: world (0, 0, 200, 100), screen 400x300, scale 1.9 gives an origin of (100 −
            // 105.26, 50 − 78.95), so the world centre (100, 50) lands at the screen centre (200,
            // 150).
            return new LVView(scale, new PointF(world.X + world.Width / 2 - (screen.X + screen.Width / 2) / scale,
                world.Y + world.Height / 2 - (screen.Y + screen.Height / 2) / scale));
        }

        private void SetView(LVView view, bool remember)
        {
            // A MaxPreviousViews of zero or less keeps no history; past it the oldest view is
            // dropped.
            if (remember && MaxPreviousViews > 0)
            {
                mPreviousViews.Add(mView);
                if (mPreviousViews.Count > MaxPreviousViews) mPreviousViews.RemoveAt(0);
            }
            mView = view;
            Invalidate();
        }

        private RectangleF Extent()
        {
            RectangleF extent = RectangleF.Empty;
            foreach (LVGraphicLayer layer in mLayers)
                foreach (LVVectorObject item in layer)
                    if (item.IsVisible) extent = extent.IsEmpty ? item.Bounds : RectangleF.Union(extent, item.Bounds);
            return extent;
        }

        private IEnumerable<LVVectorObject> HitObjects(Point point)
        {
            PointF world = mView.ToWorld(point);
            // Example: at scale 2 the 3-pixel tolerance is 1.5 world units.
            float tolerance = MoveThreshold / mView.Scale;
            // Last layer and last object first, so the topmost drawn object comes first; a layer
            // hidden at the current zoom is skipped.
            for (int l = mLayers.Count - 1; l >= 0; l--)
                if (mLayers[l].IsShownAt(Zoom))
                    for (int i = mLayers[l].Count - 1; i >= 0; i--)
                        if (mLayers[l][i].IsVisible && mLayers[l][i].HitTest(world, tolerance)) yield return mLayers[l][i];
        }

        private int ProbeAt(Point point)
        {
            foreach (KeyValuePair<int, LVTestPoint> docked in mDockedProbes)
                if (ProbeBounds(docked.Key, mView.ToScreen(docked.Value.Center)).Contains(point)) return docked.Key;
            return -1;
        }

        /// <summary>The probe image stands above and right of its tip.</summary>
        private RectangleF ProbeBounds(int id, PointF tip)
        {
            Bitmap image = id < mProbeImages.Length ? mProbeImages[id]?.Image : null;
            SizeF size = image == null ? new SizeF(ProbeSize, ProbeSize) : (SizeF)image.Size;
            // Example: a 16-pixel probe with its tip at (50, 80) covers (50, 64) to (66, 80).
            return new RectangleF(tip.X, tip.Y - size.Height, size.Width, size.Height);
        }

        private bool UnDock(int id)
        {
            if (!mDockedProbes.TryGetValue(id, out LVTestPoint testPoint)) return false;
            mDockedProbes.Remove(id);
            Invalidate();
            UnDockedProbe?.Invoke(this, new LVProbeEventArgs(id, testPoint.TP));
            return true;
        }

        private void RaiseInteraction(Point point, MouseButtons buttons, MouseEvent mouseEvent)
        {
            // Without a handler the hit test is skipped.
            if (InteractiveMouseClick == null) return;
            // Any combination of buttons maps to None.
            MouseButton button = buttons == MouseButtons.Left ? MouseButton.Left : buttons == MouseButtons.Right ? MouseButton.Right
                : buttons == MouseButtons.Middle ? MouseButton.Middle : MouseButton.None;
            List<LVVectorObject> hits = new List<LVVectorObject>(HitObjects(point));
            // ToArray lets handlers change InteractiveObjects during the loop; a name listed twice
            // fires twice.
            foreach (object id in InteractiveObjects.ToArray())
                if (hits.Exists(o => string.Equals(o.Name, (string)id, StringComparison.OrdinalIgnoreCase)))
                    InteractiveMouseClick(this, new LVInteractionEventArgs((string)id, button, mouseEvent));
        }

        private void UpdateCursor()
        {
            // A dragged probe wins over the mode, and the grab cursor shows only while a pan is
            // pressed; an unset cursor falls back to the default.
            Cursor cursor = mDraggedProbe >= 0 ? CursorPutProbe : mMode == MouseMode.Zoom ? CursorZoom
                : mMode == MouseMode.ZoomWindow ? CursorZoomWindow : mPressed ? CursorGrab : CursorPan;
            Cursor = cursor ?? Cursors.Default;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Completes the fit that AutoFitFirstTime deferred, once the panel gets a size.
            if (mFitPending && ClientSize.Width > 0 && ClientSize.Height > 0)
            {
                mFitPending = false;
                AutoFit(false);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mDownPoint = mLastPoint = e.Location;
            mMoved = false;
            mSecondClick = e.Clicks > 1;
            // A right press only reports the hit names, topmost first, and the docked probe under
            // it; it starts no gesture.
            if (e.Button == MouseButtons.Right)
            {
                List<string> names = new List<string>();
                foreach (LVVectorObject item in HitObjects(e.Location)) names.Add(item.Name);
                DrawingContextMenuPop?.Invoke(this, new LVContextMenuPopEventArgs { ObjectId = names.ToArray(), ProbeId = ProbeAt(e.Location) });
                return;
            }
            // While a probe is dragged a press docks it on the topmost test point hit; elsewhere
            // the probe keeps following and nothing else happens.
            if (mDraggedProbe >= 0)
            {
                foreach (LVVectorObject item in HitObjects(e.Location))
                    if (item is LVTestPoint testPoint)
                    {
                        int id = mDraggedProbe;
                        mDraggedProbe = -1;
                        mDockedProbes[id] = testPoint;
                        UpdateCursor();
                        Invalidate();
                        DockedProbe?.Invoke(this, new LVProbeEventArgs(id, testPoint.TP));
                        break;
                    }
                return;
            }
            int probe = ProbeAt(e.Location);
            // Picking up a docked probe takes priority over panning.
            if (mMode == MouseMode.Pan && probe >= 0 && probe < mProbeImages.Length && mProbeImages[probe]?.Grab == ProbeGrab.Yes)
            {
                DragProbe(probe);
                return;
            }
            mPressed = true;
            UpdateCursor();
            if (mMode == MouseMode.Pan) RaiseInteraction(e.Location, e.Button, MouseEvent.Down);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point last = mLastPoint;
            mLastPoint = e.Location;
            // The dragged probe is redrawn at each move, pressed or not.
            if (mDraggedProbe >= 0) Invalidate();
            if (!mPressed) return;
            // Distance is counted as |dx| + |dy| from the press point.
            if (!mMoved && Math.Abs(e.X - mDownPoint.X) + Math.Abs(e.Y - mDownPoint.Y) > MoveThreshold)
            {
                mMoved = true;
                // Records the view before the pan changes its origin, so PreviousView returns to
                // it.
                if (mMode == MouseMode.Pan) SetView(mView, true);
                // Measuring from the press point lets the first pan step include the distance
                // covered below the threshold.
                last = mDownPoint;
            }
            if (!mMoved) return;
            if (mMode == MouseMode.Pan)
                mView.Origin = new PointF(mView.Origin.X - (e.X - last.X) / mView.Scale, mView.Origin.Y - (e.Y - last.Y) / mView.Scale);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Right presses, probe actions and presses made while a probe was dragged end here.
            if (!mPressed) return;
            mPressed = false;
            UpdateCursor();
            // As with Control.Click, the second press of a double click is no click.
            if (mMode == MouseMode.Pan && !mMoved) { if (!mSecondClick) RaiseInteraction(e.Location, e.Button, MouseEvent.Click); }
            else if (mMode == MouseMode.Zoom && !mMoved) ZoomAt(e.Location, (ModifierKeys & Keys.Shift) != 0 ? 0.5f : 2f);
            else if (mMode == MouseMode.ZoomWindow && mMoved)
            {
                // Example: a 100x50-pixel box at scale 2 covers 50x25 world units; in a 400x300
                // client the new scale is min(8, 12) = 8, before clamping.
                Rectangle box = Box(mDownPoint, e.Location);
                RectangleF world = RectangleF.FromLTRB(mView.ToWorld(box.Location).X, mView.ToWorld(box.Location).Y,
                    mView.ToWorld(new Point(box.Right, box.Bottom)).X, mView.ToWorld(new Point(box.Right, box.Bottom)).Y);
                float scale = Clamp(Math.Min(ClientSize.Width / world.Width, ClientSize.Height / world.Height));
                SetView(ViewOf(world, ClientRectangle, scale), true);
            }
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Fires even though Click was suppressed for this second press.
            if (mMode == MouseMode.Pan && mDraggedProbe < 0) RaiseInteraction(e.Location, e.Button, MouseEvent.DoubleClick);
        }

        private static Rectangle Box(Point a, Point b)
        {
            // Orders the corners so a drag in any direction gives a positive width and height.
            return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mAntiAlias) e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            DrawAll(e.Graphics, mView, Zoom);
            // The dragged probe and then the zoom box are drawn over the drawing.
            if (mDraggedProbe >= 0) DrawProbe(e.Graphics, mDraggedProbe, mLastPoint, true);
            if (mPressed && mMoved && mMode == MouseMode.ZoomWindow)
                using (Pen pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash }) e.Graphics.DrawRectangle(pen, Box(mDownPoint, mLastPoint));
        }

        private void DrawAll(Graphics g, LVView view, float zoom)
        {
            // The first layer is drawn first, underneath the others; docked probes come after all
            // layers, above them.
            foreach (LVGraphicLayer layer in mLayers)
                if (layer.IsShownAt(zoom))
                    foreach (LVVectorObject item in layer)
                        if (item.IsVisible) item.Draw(g, view);
            foreach (KeyValuePair<int, LVTestPoint> docked in mDockedProbes) DrawProbe(g, docked.Key, view.ToScreen(docked.Value.Center), false);
        }

        /// <summary>Draws the probe image with its tip on the point; a probe without image is a numbered disc.</summary>
        private void DrawProbe(Graphics g, int id, PointF tip, bool dragged)
        {
            LVProbeImage probe = id < mProbeImages.Length ? mProbeImages[id] : null;
            RectangleF bounds = ProbeBounds(id, tip);
            // The selected image is used only while dragging, and only if one was given.
            Bitmap image = dragged && probe?.SelectedImage != null ? probe.SelectedImage : probe?.Image;
            if (image != null)
            {
                g.DrawImage(image, bounds);
                return;
            }
            g.FillEllipse(Brushes.Goldenrod, bounds);
            // Example: id 0 shows "1" in an 8-pixel font, inset 4 pixels from the disc's corner.
            using (Font font = new Font(FontFamily.GenericSansSerif, ProbeSize / 2, GraphicsUnit.Pixel))
                g.DrawString((id + 1).ToString(), font, Brushes.Black, bounds.X + ProbeSize / 4, bounds.Y + ProbeSize / 4);
        }
    }
}
