/*
 * Paints every layer scaled to the client area. OnPaint first unions the bounds of all visible
 * objects into one world extent, then maps that extent onto the control with a Graphics scale
 * transform, uniform unless AllowStretch. Finally it draws the visible objects of each layer shown
 * at the current zoom, with a view that only shifts by the extent's top-left corner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RaltaLia.Acq;

namespace RaltaLia.Drawing
{
    /// <summary>Shows its layers fitted to the control, stretched to fill it when AllowStretch.</summary>
    public class LVScreen : UserControl
    {
        /// <summary>Smallest zoom a derived screen allows; the screen itself shows its drawing at zoom 1.</summary>
        protected float mMinZoomFactor;
        private List<LVGraphicLayer> mLayers = new List<LVGraphicLayer>();

        public LVScreen()
        {
            DoubleBuffered = true;
            // The fit depends on ClientSize, so every resize must repaint.
            ResizeRedraw = true;
        }

        public bool AllowStretch { get; set; }
        public bool AntiAlias { get; set; }

        public void AddLayer(LVGraphicLayer layer)
        {
            mLayers.Add(layer);
            Invalidate();
        }

        /// <summary>Takes new acquisition data; derived screens show it.</summary>
        public virtual void SetData(LVAcqData[] data)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Starts empty so the first visible bounds seed the extent instead of being unioned
            // with the origin.
            RectangleF extent = RectangleF.Empty;
            foreach (LVGraphicLayer layer in mLayers)
                foreach (LVVectorObject item in layer)
                    if (item.IsVisible) extent = extent.IsEmpty ? item.Bounds : RectangleF.Union(extent, item.Bounds);
            // No visible objects or a flat extent draws nothing, and this also avoids dividing by
            // zero below.
            if (extent.Width <= 0 || extent.Height <= 0) return;
            float scaleX = ClientSize.Width / extent.Width, scaleY = ClientSize.Height / extent.Height;
            // For example, a 200 x 100 client and a 10 x 10 extent give 20 and 10, so without
            // stretch both become 10 and the drawing fills 100 x 100.
            if (!AllowStretch) scaleX = scaleY = Math.Min(scaleX, scaleY);
            if (AntiAlias) e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.ScaleTransform(scaleX, scaleY);
            // Scale 1 here because the transform already scales, so world pen widths are scaled by
            // it too.
            LVView view = new LVView(1, extent.Location);
            // Layer visibility is judged at zoom 1 unless a derived screen raises mMinZoomFactor.
            float zoom = Math.Max(1, mMinZoomFactor);
            foreach (LVGraphicLayer layer in mLayers)
                if (layer.IsShownAt(zoom))
                    foreach (LVVectorObject item in layer)
                        if (item.IsVisible) item.Draw(e.Graphics, view);
        }
    }
}
