/*
 * Shows a docked scope view that plots each incoming float array as two curves on a shared
 * horizontal axis, keeps fading copies of earlier frames, and draws a colored cursor with an info
 * panel below the plot. On Load, BuildGrid reads the module settings to set up the axes, all 24
 * curve pairs, the grid and the cursor. OnLoad then subscribes OnSettingsChanged to ten settings,
 * so later changes update only the affected items; Dispose removes those subscriptions. Each write
 * to Points splits the array in half, stores the halves in the next ring slot and recolors every
 * used slot by its age. PrintOScopeGraphicPanel combines the plot and the info panel into one
 * bitmap.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using RaltaLia;
using RaltaLia.Instruments;
using RaltaLia.SyriLio;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVOScope
{
    /// <summary>
    /// Summary description for OScopeGraphicPanel.
    /// </summary>
    public class LVOScopeGraphicPanel : DockContent
    {
        private LVGraphicPanel mGraphicPanel;
        /// <summary>
        /// Horizontal axis; its Max (1.8, 3.6 or 7.2) also scales the x positions computed in
        /// Points, so a sample's x depends on the current Range setting.
        /// </summary>
        private LVGraphicLinAxis mXRange = new LVGraphicLinAxis();
        private LVGraphicLinAxis mYScale = new LVGraphicLinAxis();
        /// <summary>
        /// Panel drawn under the graph; it shows the range, scale, range-gate and azimuth texts and
        /// is also printed into the composite bitmap.
        /// </summary>
        private LVOScopeInfoPanel mLVOScopeInfoPanel;
        /// <summary>
        /// Fixed number of curve slots per half; the Persistence setting chooses how many of them
        /// the ring uses, so it must stay between 1 and this value.
        /// </summary>
        private const int NBR_TRACE_MAX_PERSISTENCE = 24;
        /// <summary>
        /// mCurve1 and mCurve2 are parallel ring buffers: slot k of mCurve1 holds the first half of
        /// one frame and slot k of mCurve2 the second half of the same frame.
        /// </summary>
        private LVGraphicCurve[] mCurve1 = new LVGraphicCurve[NBR_TRACE_MAX_PERSISTENCE];
        private LVGraphicCurve[] mCurve2 = new LVGraphicCurve[NBR_TRACE_MAX_PERSISTENCE];
        private LVGraphicGrid mGraphicGrid = new LVGraphicGrid();
        private LVGraphicCursor mCursor = new LVGraphicCursor();
        /// <summary>
        /// Number of ring slots in use, taken from Persistence. It is used as a modulo and a
        /// divisor in Points, so it must never be zero.
        /// </summary>
        private int nbrTrace = 1;
        /// <summary>
        /// Slot that holds the newest frame. Points moves it backwards, so the slot just after it,
        /// modulo nbrTrace, holds the frame before.
        /// </summary>
        private int traceActive = 0;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Cursor colors chosen by tracker status in BuildGrid and OnSettingsChanged; they are
        /// static and writable, so a change affects every panel the next time its status is
        /// applied.
        /// </summary>
        public static Color STATUS_LOCKED = Color.Lime;
        public static Color STATUS_MANUAL = Color.Red;
        public static Color STATUS_SCAN = Color.Yellow;

        public LVOScopeGraphicPanel()
        {

            // Double buffering with AllPaintingInWmPaint and UserPaint keeps repaints from
            // flickering; ResizeRedraw repaints the whole control on every resize.
            SetStyle(ControlStyles.DoubleBuffer      , true);
            SetStyle(ControlStyles.ResizeRedraw      , true);
            SetStyle(ControlStyles.UserPaint         , true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();

            // These help paths must be set after InitializeComponent, because that method assigns
            // an empty HelpNamespace.
            this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
            mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";

            // Every slot gets a curve object even if Persistence is lower, because BuildGrid,
            // OnSettingsChanged and Points index all 24 slots.
            for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
            {
                mCurve1[i] = new LVGraphicCurve();
                mCurve2[i] = new LVGraphicCurve();
            }

            LVLanguage.Translate += new EventHandler(LVLanguage_Translate);


            SizeChanged += new EventHandler(LVOScopeGraphicPanel_SizeChanged);
        }

        public LVGraphicPanel GraphicPanel
        {
            get { return mGraphicPanel; }
            set { mGraphicPanel = value; }
        }

        /// <summary>
        /// Write-only. Index i of the first half gets x = i / (Length/2) * mXRange.Max; the second
        /// half restarts at x = 0. Example: Length 256 and Max 3.6 give index 64 → 0.5 × 3.6 = 1.8
        /// and index 192 → (192−128)/128 × 3.6 = 1.8.
        /// </summary>
        public float[] Points
        {
            set
            {
                // Both colors are read again on every frame, so a changed curve or background
                // color is used by the fade as soon as the next frame arrives.
                Color l_CurveColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.CurveColor].Value;
                Color backColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.BackgroundColor].Value;

                int R, G, B;
                float l_Colorfactor;

                ArrayList l_I = new ArrayList();
                ArrayList l_Q = new ArrayList();

                for (int i = 0; i < value.Length; i++)
                {
                    if (i < value.Length / 2)
                    {
                        l_I.Add(new PointF(((float)i / ((float)value.Length / 2)) * mXRange.Max, (float)value.GetValue(i)));
                    }
                    else
                    {
                        l_Q.Add(new PointF(((float)(i - value.Length / 2) / ((float)value.Length / 2)) * mXRange.Max, (float)value.GetValue(i)));
                    }
                }

                // Steps back one slot with wraparound, and adding nbrTrace keeps the value from
                // going negative: with nbrTrace 4, traceActive 0 becomes 3, then 2, 1, 0, 3 and so
                // on.
                traceActive = (traceActive - 1 + nbrTrace) % nbrTrace;
                mCurve1[traceActive].ClearData();
                mCurve2[traceActive].ClearData();

                // The ArrayLists are converted to typed PointF arrays to build the generic lists
                // the curves take.
                mCurve1[traceActive].Data = new System.Collections.Generic.List<PointF>((PointF[])l_I.ToArray(typeof(PointF)));
                mCurve2[traceActive].Data = new System.Collections.Generic.List<PointF>((PointF[])l_Q.ToArray(typeof(PointF)));

                // Slots hidden by a Persistence change become visible again only when a new frame
                // is written into them.
                mCurve1[traceActive].DoDraw = true;
                mCurve2[traceActive].DoDraw = true;

                // Visits every used slot from newest to oldest. Slot (traceActive + age) %
                // nbrTrace holds the frame that is 'age' calls older.
                for (int i = traceActive; i < traceActive + nbrTrace; i++)
                {
                    // The factor falls linearly from 1 for the newest frame to 1/nbrTrace for the
                    // oldest. Example: nbrTrace 4, curve green 255, background green 0 → greens
                    // 255, 191, 127, 63.
                    l_Colorfactor = (float)(traceActive + nbrTrace - i) / (float)nbrTrace;

                    // Linear blend from the background color toward the curve color, done per
                    // channel. The factor is at most 1, so each result stays between the two
                    // channel values that Color.FromArgb accepts.
                    R = (int)((l_Colorfactor * (l_CurveColor.R - backColor.R)) + backColor.R);
                    G = (int)((l_Colorfactor * (l_CurveColor.G - backColor.G)) + backColor.G);
                    B = (int)((l_Colorfactor * (l_CurveColor.B - backColor.B)) + backColor.B);

                    mCurve1[i % nbrTrace].ItemColor = Color.FromArgb(R, G, B);
                    mCurve2[i % nbrTrace].ItemColor = Color.FromArgb(R, G, B);
                }

                Refresh();
            }
        }

        /// <summary>
        /// Returns a new bitmap that the caller must dispose. It is as wide as the graph's client
        /// area and as tall as the graph plus the info panel.
        /// </summary>
        public Bitmap PrintOScopeGraphicPanel()
        {

            Bitmap myBitmap;
            Graphics gb;

            // Only the X axis color is saved, and it is later restored to both axes. This assumes
            // both axes share the AxisColor setting, as BuildGrid and the AxisColor case make
            // them.
            Color l_AxisColor = mXRange.ItemColor;

            // Axes, axis text and grid border are switched to black only while the graph is
            // printed, then reset before the info panel is drawn.
            mYScale.ItemColor = Color.Black;
            mYScale.TextColor = Color.Black;

            mXRange.ItemColor = Color.Black;
            mXRange.TextColor = Color.Black;

            Color l_BorderColor = mGraphicGrid.BorderColor;

            mGraphicGrid.BorderColor = Color.Black;

            Bitmap a_Bitmap = new Bitmap(mGraphicPanel.ClientSize.Width, mGraphicPanel.ClientSize.Height + mLVOScopeInfoPanel.ClientSize.Height);

            Graphics graphicPanelGraphics = Graphics.FromImage(a_Bitmap);

            myBitmap = mGraphicPanel.Print();
            // The graph image is drawn at the graph's location in this form, so the left offset
            // set in InitializeComponent carries over into the bitmap.
            graphicPanelGraphics.DrawImage(myBitmap, new Rectangle(mGraphicPanel.Location.X, mGraphicPanel.Location.Y, mGraphicPanel.Size.Width, mGraphicPanel.Size.Height), 0, 0, mGraphicPanel.ClientSize.Width, mGraphicPanel.ClientSize.Height, GraphicsUnit.Pixel);

            mYScale.ItemColor = l_AxisColor;
            mYScale.TextColor = l_AxisColor;

            mXRange.ItemColor = l_AxisColor;
            mXRange.TextColor = l_AxisColor;

            mGraphicGrid.BorderColor = l_BorderColor;

            myBitmap = new Bitmap(mLVOScopeInfoPanel.ClientSize.Width, mLVOScopeInfoPanel.ClientSize.Height);

            gb = Graphics.FromImage(myBitmap);

            mLVOScopeInfoPanel.Print(gb);

            // The info panel is placed directly below the graph: its y is the graph's height, not
            // the info panel's own location.
            graphicPanelGraphics.DrawImage(myBitmap, new Rectangle(mLVOScopeInfoPanel.Location.X, mGraphicPanel.Size.Height, mLVOScopeInfoPanel.Size.Width, mLVOScopeInfoPanel.Size.Height), 0, 0, mLVOScopeInfoPanel.ClientSize.Width, mLVOScopeInfoPanel.ClientSize.Height, GraphicsUnit.Pixel);


            // Only the two Graphics objects are released here; a_Bitmap goes back to the caller.
            graphicPanelGraphics.Dispose();
            gb.Dispose();

            return a_Bitmap;
        }

        /// <summary>
        /// The handlers removed here match those added in OnLoad and the constructor; a new
        /// delegate for the same target and method compares equal, so -= removes the one that was
        /// added. Without this, the settings objects and LVLanguage would keep calling into a
        /// disposed panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // unhook event
            // for all settings
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Azimuth].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.BackgroundColor].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.CurveColor].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.AxisColor].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.GridColor].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].SettingChanged -= new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Persistence].SettingChanged -= new EventHandler(OnSettingsChanged);
            LVLanguage.Translate -= new EventHandler(LVLanguage_Translate);

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds all drawables from the current settings and adds them to mGraphicPanel. Only
        /// OnLoad calls it here; a second call would add another copy of every drawable.
        /// </summary>
        protected void BuildGrid()
        {
            // Resets the ring so the first frame lands in slot nbrTrace−1.
            nbrTrace = (int)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Persistence].Value;
            traceActive = 0;
            mLVOScopeInfoPanel.BackgroundColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.BackgroundColor].Value;

            // If Range matches none of the three values, mXRange.Max keeps its previous value.
            if ((LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value == LVTrackerInfoData.TrackerRange.Range1_8)
            {
                mXRange.Max = 1.8f;
                mLVOScopeInfoPanel.RangeText = LVLanguage.GetText("LKEY_33", System.Reflection.Assembly.GetExecutingAssembly());
            }
            else if ((LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value == LVTrackerInfoData.TrackerRange.Range3_6)
            {
                mXRange.Max = 3.6f;
                mLVOScopeInfoPanel.RangeText = LVLanguage.GetText("LKEY_34",System.Reflection.Assembly.GetExecutingAssembly());
            }
            else if ((LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value == LVTrackerInfoData.TrackerRange.Range7_2)
            {
                mXRange.Max = 7.2f;
                mLVOScopeInfoPanel.RangeText = LVLanguage.GetText("LKEY_35", System.Reflection.Assembly.GetExecutingAssembly());
            }
            mXRange.ScaleFormat = "0.0";
            mXRange.Min = 0.0f;
            // Dividing by 18 matches the grid's 18 vertical divisions set below, so tick marks
            // fall on grid lines: for 3.6 that is 0.2 per division.
            mXRange.Spacing = (mXRange.Max / 18);
            mXRange.Orientation = RaltaLia.Windows.Forms.Orientation.HORIZONTAL;
            mXRange.Text = LVLanguage.GetText("LKEY_27", System.Reflection.Assembly.GetExecutingAssembly());            // index for resources
            mXRange.ItemColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.AxisColor].Value;
            mXRange.TextColor = mXRange.ItemColor;
            mXRange.ShowLastNumber = false;
            mXRange.ShowFirstNumber = false;

            // The point size is divided by the screen DPI: at 96 DPI this gives 14 pt for titles
            // and 10 pt for scale numbers, at 120 DPI 11.2 and 8.
            mXRange.TitleFont = new Font(FontFamily.GenericSansSerif, 1344 / (this.CreateGraphics().DpiX));
            mXRange.ScaleFont = new Font(FontFamily.GenericSansSerif, 960 / (this.CreateGraphics().DpiX));

            mGraphicPanel.AddDrawableToPanel(mXRange, RaltaLia.Windows.Forms.Orientation.HORIZONTAL);

            // Max/10 matches the grid's 10 horizontal divisions. Only the 0.5 scale uses the
            // "0.00" format, because its step of 0.05 would lose a digit in "0.0".
            if ((LVOScopeModuleSettings.Scale)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].Value == LVOScopeModuleSettings.Scale._0_5)
            {
                mYScale.Max = 0.5f;
                mYScale.ScaleFormat = "0.00";
                mYScale.Text = LVLanguage.GetText("LKEY_29", System.Reflection.Assembly.GetExecutingAssembly());
                mLVOScopeInfoPanel.ScaleText = LVLanguage.GetText("LKEY_13", System.Reflection.Assembly.GetExecutingAssembly());
            }
            else
            {
                if ((LVOScopeModuleSettings.Scale)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].Value == LVOScopeModuleSettings.Scale._1_0)
                {
                    mYScale.Max = 1.0f;
                    mLVOScopeInfoPanel.ScaleText = LVLanguage.GetText("LKEY_14", System.Reflection.Assembly.GetExecutingAssembly());
                }
                else if ((LVOScopeModuleSettings.Scale)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].Value == LVOScopeModuleSettings.Scale._2_0)
                {
                    mYScale.Max = 2.0f;
                    mLVOScopeInfoPanel.ScaleText = LVLanguage.GetText("LKEY_15",System.Reflection.Assembly.GetExecutingAssembly());
                }
                mYScale.ScaleFormat = "0.0";
                mYScale.Text = LVLanguage.GetText("LKEY_28", System.Reflection.Assembly.GetExecutingAssembly());
            }
            mYScale.Min = 0.0f;
            mYScale.Spacing = (mYScale.Max / 10);
            mYScale.Orientation = RaltaLia.Windows.Forms.Orientation.VERTICAL;
            mYScale.ItemColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.AxisColor].Value;
            mYScale.TextColor = mYScale.ItemColor;
            mYScale.ShowLastNumber = true;
            mYScale.ShowFirstNumber = true;

            mYScale.TitleFont = new Font(FontFamily.GenericSansSerif, 1344 / (this.CreateGraphics().DpiX));
            mYScale.ScaleFont = new Font(FontFamily.GenericSansSerif, 960 / (this.CreateGraphics().DpiX));

            mGraphicPanel.AddDrawableToPanel(mYScale, RaltaLia.Windows.Forms.Orientation.VERTICAL);

            // Every slot is styled with the full curve color. The age fade is applied only by
            // Points, so frames drawn before the first frame arrives have no fade.
            for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
            {
                mCurve1[i].HorizontalAxis = mXRange;
                mCurve1[i].VerticalAxis = mYScale;
                mCurve1[i].LineWidth = 1.0f;
                mCurve1[i].ItemColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.CurveColor].Value;
                mCurve1[i].Id = "";
                // Each curve holds up to 256 points.
                mCurve1[i].MaxDataNumber = 2 * 128;
                mGraphicPanel.AddDrawableToPanel(mCurve1[i], RaltaLia.Windows.Forms.Orientation.MAIN);
            }

            for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
            {
                mCurve2[i].HorizontalAxis = mXRange;
                mCurve2[i].VerticalAxis = mYScale;
                mCurve2[i].LineWidth = 1.0f;
                mCurve2[i].ItemColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.CurveColor].Value;
                mCurve2[i].Id = "";
                mCurve2[i].MaxDataNumber = 2 * 128;
                mGraphicPanel.AddDrawableToPanel(mCurve2[i], RaltaLia.Windows.Forms.Orientation.MAIN);
            }

            // Replaces the instances created by the field initializers. Before Load, the
            // SizeChanged handler works on those earlier grid and cursor objects.
            mGraphicGrid = new LVGraphicGrid();
            mGraphicGrid.VerticalDivisionNb = 18;
            mGraphicGrid.HorizontalDivisionNb = 10;
            mGraphicGrid.BackgroundColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.BackgroundColor].Value;
            mGraphicGrid.BorderColor = mYScale.ItemColor;
            mGraphicGrid.ItemColor = (Color)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.GridColor].Value;
            mGraphicPanel.AddDrawableToPanel(mGraphicGrid, RaltaLia.Windows.Forms.Orientation.MAIN);

            mCursor = new LVGraphicCursor();
            mCursor.Axis = mXRange;
            mCursor.DrawTriangles = false;
            mCursor.Orientation = LVGraphicCursor.CursorOrientation.VERTICAL;

            // If the status matches none of the three values, the cursor keeps the color of a new
            // LVGraphicCursor.
            if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value == LVTrackerInfoData.TrackerStatus.Locked)
            {
                mCursor.ItemColor = STATUS_LOCKED;
                mCursor.WideBandColor = STATUS_LOCKED;
            }
            else if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value == LVTrackerInfoData.TrackerStatus.Manual)
            {
                mCursor.ItemColor = STATUS_MANUAL;
                mCursor.WideBandColor = STATUS_MANUAL;
            }
            else if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value == LVTrackerInfoData.TrackerStatus.Scan)
            {
                mCursor.ItemColor = STATUS_SCAN;
                mCursor.WideBandColor = STATUS_SCAN;
            }

            // The cursor sits on the X axis at the range-gate distance, so it is in the same units
            // as mXRange.Max.
            mCursor.Position = (float)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].Value;
            mCursor.WideCursor = true;

            mGraphicPanel.AddDrawableToPanel(mCursor, RaltaLia.Windows.Forms.Orientation.MAIN);

            mLVOScopeInfoPanel.UpdateStatus();
            // Rounded to two decimals and followed by the localized unit text: 1.234 is shown as
            // "1.23" and the unit.
            mLVOScopeInfoPanel.RGDText = Math.Round((float)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].Value, 2).ToString("0.00") + " " + LVLanguage.GetText("LKEY_36", System.Reflection.Assembly.GetExecutingAssembly());
            mLVOScopeInfoPanel.AzimuthText = ((int)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Azimuth].Value).ToString() + " °";
            mGraphicPanel.Refresh();

        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            // move here from constructor so that this does not destroy the changes made by Acq data
            BuildGrid();
            

            // hook event, present in module.Settings(m_ModuleData.Settings)
            // for all settings
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Azimuth].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.BackgroundColor].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.CurveColor].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.AxisColor].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.GridColor].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].SettingChanged += new EventHandler(OnSettingsChanged);
            ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Persistence].SettingChanged += new EventHandler(OnSettingsChanged);
        }

        /// <summary>
        /// Routes each setting change by the sender's Id and updates only the items that depend on
        /// that setting. Cases that do not call Refresh show their change at the next repaint.
        /// </summary>
        private void OnSettingsChanged(object sender, System.EventArgs e)
        {
            switch (((LVSetting)sender).Id)
            {
                case (int)LVOScopeModuleSettings.Setting.Range:
                    if ((LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value == LVTrackerInfoData.TrackerRange.Range1_8)
                    {
                        mXRange.Max = 1.8f;
                        mLVOScopeInfoPanel.RangeText = LVLanguage.GetText("LKEY_33", System.Reflection.Assembly.GetExecutingAssembly());
                    }
                    else if ((LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value == LVTrackerInfoData.TrackerRange.Range3_6)
                    {
                        mXRange.Max = 3.6f;
                        mLVOScopeInfoPanel.RangeText = LVLanguage.GetText("LKEY_34", System.Reflection.Assembly.GetExecutingAssembly());
                    }
                    else if ((LVTrackerInfoData.TrackerRange)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value == LVTrackerInfoData.TrackerRange.Range7_2)
                    {
                        mXRange.Max = 7.2f;
                        mLVOScopeInfoPanel.RangeText = LVLanguage.GetText("LKEY_35", System.Reflection.Assembly.GetExecutingAssembly());
                    }
                    // Spacing is recomputed so there are still 18 ticks across the new range.
                    mXRange.Spacing = (mXRange.Max / 18);
                    break;
                case (int)LVOScopeModuleSettings.Setting.RangeGateDistance:
                    mCursor.Position = (float)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].Value;
                    mLVOScopeInfoPanel.RGDText = Math.Round((float)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].Value,2).ToString("0.00") + " " + LVLanguage.GetText("LKEY_36", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
                case (int)LVOScopeModuleSettings.Setting.Azimuth:
                    mLVOScopeInfoPanel.AzimuthText = ((int)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Azimuth].Value).ToString() + " °";
                    break;
                case (int)LVOScopeModuleSettings.Setting.Scale:
                    // This case reads the value from the sender, while the others read the same
                    // setting from the module settings.
                    if ((LVOScopeModuleSettings.Scale)((LVSetting)sender).Value == LVOScopeModuleSettings.Scale._0_5)
                    {
                        mYScale.Max = 0.5f;
                        mYScale.ScaleFormat = "0.00";
                        mYScale.Text = LVLanguage.GetText("LKEY_29", System.Reflection.Assembly.GetExecutingAssembly());
                        mLVOScopeInfoPanel.ScaleText = LVLanguage.GetText("LKEY_13", System.Reflection.Assembly.GetExecutingAssembly());
                    }
                    else
                    {
                        if ((LVOScopeModuleSettings.Scale)((LVSetting)sender).Value == LVOScopeModuleSettings.Scale._1_0)
                        {
                            mYScale.Max = 1.0f;
                            mLVOScopeInfoPanel.ScaleText = LVLanguage.GetText("LKEY_14", System.Reflection.Assembly.GetExecutingAssembly());
                        }
                        else if ((LVOScopeModuleSettings.Scale)((LVSetting)sender).Value == LVOScopeModuleSettings.Scale._2_0)
                        {
                            mYScale.Max = 2.0f;
                            mLVOScopeInfoPanel.ScaleText = LVLanguage.GetText("LKEY_15", System.Reflection.Assembly.GetExecutingAssembly());
                        }
                        mYScale.ScaleFormat = "0.0";
                        mYScale.Text = LVLanguage.GetText("LKEY_28", System.Reflection.Assembly.GetExecutingAssembly());
                    }
                    // Keeps 10 ticks on the Y axis for any scale, as in BuildGrid.
                    mYScale.Spacing = (mYScale.Max / 10);
                    Refresh();
                    break;
                case (int)LVOScopeModuleSettings.Setting.Status:
                    if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value == LVTrackerInfoData.TrackerStatus.Locked)
                    {
                        mCursor.ItemColor = STATUS_LOCKED;
                        mCursor.WideBandColor = STATUS_LOCKED;
                    }
                    else if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value == LVTrackerInfoData.TrackerStatus.Manual)
                    {
                        mCursor.ItemColor = STATUS_MANUAL;
                        mCursor.WideBandColor = STATUS_MANUAL;
                    }
                    else if ((LVTrackerInfoData.TrackerStatus)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value == LVTrackerInfoData.TrackerStatus.Scan)
                    {
                        mCursor.ItemColor = STATUS_SCAN;
                        mCursor.WideBandColor = STATUS_SCAN;
                    }
                    mLVOScopeInfoPanel.UpdateStatus();                
                    break;
                case (int)LVOScopeModuleSettings.Setting.BackgroundColor:
                    // The background is applied to all five graph regions and to the form. The
                    // grid's own BackgroundColor set in BuildGrid is not changed here.
                    mLVOScopeInfoPanel.BackgroundColor = (Color)((LVSetting)sender).Value;
                    GraphicPanel.NorthPanelcolor = (Color)((LVSetting)sender).Value;
                    GraphicPanel.SouthPanelcolor = (Color)((LVSetting)sender).Value;
                    GraphicPanel.WestPanelcolor = (Color)((LVSetting)sender).Value;
                    GraphicPanel.EastPanelcolor = (Color)((LVSetting)sender).Value;
                    GraphicPanel.MainPanelcolor = (Color)((LVSetting)sender).Value;
                    this.BackColor = (Color)((LVSetting)sender).Value;
                    this.Refresh();
                    break;
                case (int)LVOScopeModuleSettings.Setting.AxisColor:
                    mLVOScopeInfoPanel.TextColor = (Color)((LVSetting)sender).Value;
                    mXRange.ItemColor = (Color)((LVSetting)sender).Value;
                    mXRange.TextColor = (Color)((LVSetting)sender).Value;
                    mYScale.ItemColor = (Color)((LVSetting)sender).Value;
                    mYScale.TextColor = (Color)((LVSetting)sender).Value;
                    // The grid border follows the axis color, the same link BuildGrid makes
                    // through mYScale.ItemColor.
                    mGraphicGrid.BorderColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)LVOScopeModuleSettings.Setting.CurveColor:
                    // Sets every slot to full curve color, which removes the age fade until the
                    // next frame recolors the used slots.
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
                    {
                        mCurve1[i].ItemColor = (Color)((LVSetting)sender).Value;
                        mCurve2[i].ItemColor = (Color)((LVSetting)sender).Value;
                    }
                    Refresh();
                    break;
                case (int)LVOScopeModuleSettings.Setting.GridColor:
                    mGraphicGrid.ItemColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                // Resets the ring and hides every slot, so no frame stored under the old slot
                // count is shown with the new colors.
                case (int)LVOScopeModuleSettings.Setting.Persistence:
                    nbrTrace = (int)((LVSetting)sender).Value;
                    traceActive = 0;
                    for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
                    {
                        mCurve1[i].DoDraw = false;
                        mCurve2[i].DoDraw = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates only the axis titles; the info panel texts set from the LKEY_13–15 and
        /// LKEY_33–36 keys keep their language until their settings change again.
        /// </summary>
        private void LVLanguage_Translate(object sender, System.EventArgs e)
        {
            // Translate is a static event, so it can fire when no app instance exists; the check
            // keeps the settings lookup from running then.
            if (LVOScope.GetApp() != null)
            {
                if ((LVOScopeModuleSettings.Scale)((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Scale].Value == LVOScopeModuleSettings.Scale._0_5)
                {
                    mYScale.Text = LVLanguage.GetText("LKEY_29", System.Reflection.Assembly.GetExecutingAssembly());
                }
                else
                {
                    mYScale.Text = LVLanguage.GetText("LKEY_28", System.Reflection.Assembly.GetExecutingAssembly());
                }

                mXRange.Text = LVLanguage.GetText("LKEY_27", System.Reflection.Assembly.GetExecutingAssembly());
                this.Refresh();
            }
        }

        private void LVOScopeGraphicPanel_SizeChanged(object sender, EventArgs e)
        {
            // The cursor width grows in proportion to the grid's window width: with a width of
            // 1024 it is 2 × mRGDWidth.
            mCursor.CursorWidth = mGraphicGrid.WindowSize.Width / 512.0f * Convert.ToSingle(LVRtsRttParameterInfoProvider_20.mRGDWidth);
            Refresh();
        }



        /// <summary>
        /// Layout and properties of the form: the graph is anchored on all four sides so it resizes
        /// with the form, and the info panel is anchored to the bottom. The Load handler that runs
        /// BuildGrid is wired up here.
        /// </summary>
        private void InitializeComponent() {
            this.mGraphicPanel = new RaltaLia.Windows.Forms.LVGraphicPanel();
            this.mLVOScopeInfoPanel = new LVOScopeInfoPanel();
            this.SuspendLayout();
            this.mHelpProvider.HelpNamespace = "";
            // 
            // mGraphicPanel
            // 
            this.mGraphicPanel.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.mGraphicPanel.EastPanelcolor = System.Drawing.Color.Black;
            this.mGraphicPanel.EastPanelWidth = 40;
            this.mGraphicPanel.Location = new System.Drawing.Point(16, 0);
            this.mGraphicPanel.MainPanelcolor = System.Drawing.Color.Black;
            this.mGraphicPanel.Name = "mGraphicPanel";
            this.mGraphicPanel.NorthPanelcolor = System.Drawing.Color.Black;
            this.mGraphicPanel.NorthPanelWidth = 24;
            this.mGraphicPanel.ScalePanel = 1;
            this.mGraphicPanel.ScrollablePanel = false;
            this.mGraphicPanel.SelectableCurve = false;
            this.mGraphicPanel.Size = new System.Drawing.Size(536, 424);
            this.mGraphicPanel.SouthPanelcolor = System.Drawing.Color.Black;
            this.mGraphicPanel.SouthPanelWidth = 60;
            this.mGraphicPanel.TabIndex = 0;
            this.mGraphicPanel.WestPanelcolor = System.Drawing.Color.Black;
            this.mGraphicPanel.WestPanelWidth = 80;
            this.mGraphicPanel.Click += new System.EventHandler(this.OnClick);
            // 
            // mLVOScopeInfoPanel
            // 
            this.mLVOScopeInfoPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.mLVOScopeInfoPanel.BackColor = System.Drawing.Color.Black;
            this.mLVOScopeInfoPanel.Location = new System.Drawing.Point(0, 450);
            this.mLVOScopeInfoPanel.Name = "mLVOScopeInfoPanel";
            this.mLVOScopeInfoPanel.Size = new System.Drawing.Size(557, 150);
            this.mLVOScopeInfoPanel.TabIndex = 0;
            // 
            // LVOScopeGraphicPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(552, 593);
            this.Controls.Add(this.mLVOScopeInfoPanel);
            this.Controls.Add(this.mGraphicPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\OScope.htm");
            this.HelpKeyword = "Html\\OScope.htm";
            this.HelpNamespace = "";
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
            this.MinimumSize = new System.Drawing.Size(560, 0);
            this.Name = "LVOScopeGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.TabText = "LVOScopeGraphicPanel";
            this.Text = "LVOScopeGraphicPanel";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
        }

        private void OnClick(object sender, EventArgs e)
        {

        }
    }

}
