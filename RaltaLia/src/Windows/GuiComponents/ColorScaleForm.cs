/*
 * Paints a colour legend in a dockable window: a strip of coloured boxes under a units label, with
 * the boundary values written beside it. Colours and boundaries live in two parallel arrays
 * holding one more boundary than colours, so neighbouring boxes share a value. NumberOfValue
 * resizes both arrays together, and every setter invalidates, so OnPaint draws the current arrays.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents
{
    /// <summary>
    /// Colour scale: NumberOfValue coloured boxes (this[i]), box i running from value this[i, Max] to
    /// this[i, Min] (= this[i + 1, Max]), drawn top to bottom (VerticalScale) or left to right.
    /// </summary>
    public class ColorScaleForm : DockContent
    {
        public enum DataBox { Min, Max }

        protected Label unitsLabel = new Label { AutoSize = true };
        private Color[] mColors = new Color[0];
        /// <summary>
        /// One boundary for zero colours keeps the rule mValues.Length == mColors.Length + 1.
        /// </summary>
        private float[] mValues = new float[1];
        private bool mVerticalScale;

        public ColorScaleForm()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            Controls.Add(unitsLabel);
        }

        public bool VerticalScale
        {
            get { return mVerticalScale; }
            set { mVerticalScale = value; Invalidate(); }
        }

        public int NumberOfValue
        {
            get { return mColors.Length; }
            set
            {
                Array.Resize(ref mColors, value);
                // Array.Resize keeps existing entries; new colours are default(Color) and new
                // bounds are 0.
                Array.Resize(ref mValues, value + 1);
                Invalidate();
            }
        }

        public Color this[int index]
        {
            get { return mColors[index]; }
            set { mColors[index] = value; Invalidate(); }
        }

        public float this[int index, DataBox bound]
        {
            // Max of box i is mValues[i] and Min is mValues[i + 1]; so the Min of box 2 and the
            // Max of box 3 are the same slot, mValues[3].
            get { return mValues[bound == DataBox.Max ? index : index + 1]; }
            set { mValues[bound == DataBox.Max ? index : index + 1] = value; Invalidate(); }
        }

        /// <summary>Boxes in a strip below the units label, each bound's value beside the strip.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int count = mColors.Length;
            if (count == 0) return;
            const int margin = 10, thickness = 30;
            int top = unitsLabel.Bottom + margin;
            // For a horizontal scale with Width 300: 300 - 10 - 20 = 270, so 3 boxes are 90 pixels
            // wide and start at x = 10, 100 and 190.
            float length = (mVerticalScale ? ClientSize.Height - top : ClientSize.Width - margin) - 2 * margin;
            // Runs count + 1 times: every pass writes a boundary value, and only the first count
            // passes fill a box.
            for (int i = 0; i <= count; i++)
            {
                float at = margin + length * i / count;
                // Subtracting the margin makes the first vertical box start exactly at top.
                PointF box = mVerticalScale ? new PointF(margin, top + at - margin) : new PointF(at, top);
                if (i < count)
                    using (Brush brush = new SolidBrush(mColors[i]))
                        e.Graphics.FillRectangle(brush, box.X, box.Y, mVerticalScale ? thickness : length / count, mVerticalScale ? length / count : thickness);
                string value = mValues[i].ToString("0.###", CultureInfo.CurrentCulture);
                using (Brush brush = new SolidBrush(ForeColor))
                    e.Graphics.DrawString(value, Font, brush, mVerticalScale ? new PointF(margin + thickness + 4, box.Y - Font.Height / 2) : new PointF(box.X, top + thickness + 2));
            }
        }
    }
}
