/*
 * A Windows Forms user control that shows a bar histogram: a set of data bars and a set of
 * threshold (equalizer) bars over a grid, with a histogram axis below and a linear axis on the
 * left, inside an LVGraphicPanel under a title label. The constructor builds the child controls
 * and drawables, then InitializeControl configures them and creates mBarQty bars of each kind
 * before they are registered on the panel. UpdateData copies each channel's values into those
 * bars, clamping them to MaxValue and flagging alarms, and rebuilds everything when the channel's
 * bar count differs. AdjustScales picks axis label spacing from the panel's pixel size, and print
 * renders the panel with the title in a band above it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Util;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.LVDataMonitor;
using RaltaLia.Localization;
using System.Reflection;
using Orientation = RaltaLia.Windows.Forms.Orientation;

namespace RaltaLia.SyriLio.LVDataMonitor
{
    /// <summary>
    /// Class designed to create and manage a graphic screen inside which real time data acquisition is displayed
    /// (Similar to an oscilloscope screen, or "monitor", hence the name)
    /// </summary>
    public class LVDataMonitorGraphicScreen : UserControl
    {
        /// <summary>
        /// Informs if the data have changed since the last print
        /// </summary>
        private Boolean mDataChanged;

        /// <summary>
        /// Top of the vertical axis; InitializeControl starts every threshold bar at this height
        /// and UpdateData clamps incoming values to it.
        /// </summary>
        private float mMaxValue = 1.5f;
        private LVLabel mTitleLabel;

        /// <summary>
        /// Instance variables
        /// </summary>
        private LVGraphicPanel mDisplay;
        /// <summary>
        /// Container from InitializeComponent that holds the title label and the display panel.
        /// </summary>
        private Panel mPanel;
        private LVGraphicHistogramAxis mXAxis;
        private LVGraphicLinAxis mYAxis;
        private LVGraphicGrid mGrid;
        private LVGraphicBarHistogram mBars;
        private LVGraphicEqualizer mEqualizer;
        private Color mGridColor;
        private Color mTextColor;
        private Color mToppedEqColor;
        private Color mEqColor;
        private Color mToppedBarColor;
        private Color mBarColor;
        /// <summary>
        /// Bars per set, starting at 32; UpdateData replaces it with the length of the channel's
        /// alarm array.
        /// </summary>
        private int mBarQty;

        /// <summary>
        /// Constructor
        /// </summary>
        public LVDataMonitorGraphicScreen()
        {
            // Misc
            InitializeComponent();

            // These styles make the control paint itself into a buffer and repaint fully on every
            // resize, avoiding flicker while the display refreshes with each update.
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Stays false until the first non-null UpdateData.
            mDataChanged = false;
            mBarQty = 32;

            // Objects initializations
            mXAxis = new LVGraphicHistogramAxis();
            mYAxis = new LVGraphicLinAxis();
            mGrid = new LVGraphicGrid();
            mBars = new LVGraphicBarHistogram();
            mEqualizer = new LVGraphicEqualizer();
            mGridColor = Color.FromArgb(50, 50, 50);
            mTextColor = Color.FromArgb(200, 200, 200);
            mToppedEqColor = Color.FromArgb(255, 128, 0);
            mEqColor = Color.White;
            mToppedBarColor = Color.Red;
            mBarColor = Color.Green;



            // Misc initializations
            InitializeControl();
            // Registration comes after InitializeControl, so each drawable is already configured
            // and holds its bars; the grid and both bar sets share the main region, while the axes
            // go into the south and west borders sized in InitializeComponent.
            mDisplay.AddDrawableToPanel(mGrid, Orientation.MAIN);
            mDisplay.AddDrawableToPanel(mBars, Orientation.MAIN);
            mDisplay.AddDrawableToPanel(mEqualizer, Orientation.MAIN);
            mDisplay.AddDrawableToPanel(mXAxis, Orientation.SOUTH);
            mDisplay.AddDrawableToPanel(mYAxis, Orientation.WEST);
            // The localized text replaces the designer's default title.
            mTitleLabel.Text = LVLanguage.GetText("LKEY_7", Assembly.GetExecutingAssembly());
        }

        #region PUBLIC METHODS

        /// <summary>
        /// Set/Get maximum value
        /// </summary>
        public float MaxValue
        {
            get
            {
                return this.mMaxValue;
            }
            set
            {
                this.mMaxValue = value;
                // InitializeControl recreates the threshold bars at the new maximum and the data
                // bars at zero, and resets the axis spacing to its defaults, so AdjustScales runs
                // afterwards to restore size-based spacing.
                InitializeControl();
                this.AdjustScales();
            }
        }

        /// <summary>
        /// Set/Get Threshold color (when topped)
        /// </summary>
        public Color ToppedThresholdColor
        {
            get
            {
                return this.mToppedEqColor;
            }
            set
            {
                this.mToppedEqColor = value;
                // Every color setter rebuilds all bars through InitializeControl, so data bars
                // read zero until the next UpdateData, and axis spacing keeps InitializeControl's
                // defaults until AdjustScales runs again on a resize or visibility change.
                InitializeControl();
            }
        }

        /// <summary>
        /// Set/Get EQ color
        /// </summary>
        public Color ThresholdColor
        {
            get
            {
                return this.mEqColor;
            }
            set
            {
                this.mEqColor = value;
                InitializeControl();
            }
        }


        /// <summary>
        /// Set/Get Grid color
        /// </summary>
        public Color GridColor
        {
            get
            {
                return this.mGridColor;
            }
            set
            {
                this.mGridColor = value;
                InitializeControl();
            }
        }

        /// <summary>
        /// Set/Get Bar (data) color (when topped)
        /// </summary>
        public Color ToppedBarColor
        {
            get
            {
                return this.mToppedBarColor;
            }
            set
            {
                this.mToppedBarColor = value;
                InitializeControl();
            }
        }

        /// <summary>
        /// Set/Get FFT bar (data) color
        /// </summary>
        public Color BarColor
        {
            get
            {
                return this.mBarColor;
            }
            set
            {
                this.mBarColor = value;
                InitializeControl();
            }
        }


        /// <summary>
        /// Set/Get Title
        /// </summary>
        public String Title
        {
            get
            {
                return this.mTitleLabel.Text;
            }
            set
            {
                // Only the label changes; print reads the same label text.
                this.mTitleLabel.Text = value;
            }
        }

        /// <summary>
        /// Print the content of the screen
        /// </summary>
        /// <returns>A Bitmap object containing the data to print</returns>
        public Bitmap print()
        {
            Bitmap mBmp;
            Graphics mTxtGraphics;
            // The pen serves only as the source of a brush for DrawString.
            Pen mBlackPen = new Pen(Color.Black);

            // Print wave
            mBmp = mDisplay.Print();

            // Print title and dates in a new "final" bitmap
            Bitmap mFinalBmp = new Bitmap(mBmp.Width, (mBmp.Height + 25));
            mTxtGraphics = Graphics.FromImage(mFinalBmp);


            // Copy the bitmap
            mTxtGraphics.DrawImage(mBmp, 0, 25);

            // Draw title :
            mTxtGraphics.DrawString(this.mTitleLabel.Text, this.mTitleLabel.Font, mBlackPen.Brush, (mBmp.Width / 2) - mTxtGraphics.MeasureString(this.mTitleLabel.Text, this.mTitleLabel.Font).Width / 2f, 5);

            // Clean resources
            mBlackPen.Dispose();
            // The returned bitmap is not disposed here; the caller owns it.
            mTxtGraphics.Dispose();

            // Return data
            return mFinalBmp;
        }

        /// <summary>
        /// Depending on the displayable, adjust scales so the user sees adequately depending on the amount of space available
        /// </summary>
        public void AdjustScales()
        {
            // Vertical
            if (this.mDisplay.Height < 60)
            {
                this.mYAxis.Spacing = 2f;
            }
            else if (this.mDisplay.Height < 75)
            {
                this.mYAxis.Spacing = 1f;
            }
            else if (this.mDisplay.Height < 100)
            {
                this.mYAxis.Spacing = 0.7f;
            }
            else if (this.mDisplay.Height < 200)
            {
                this.mYAxis.Spacing = 0.5f;
            }
            else if (this.mDisplay.Height < 300)
            {
                this.mYAxis.Spacing = 0.3f;
            }
            else if (this.mDisplay.Height < 515)
            {
                this.mYAxis.Spacing = 0.2f;
            }
            else
            {
                this.mYAxis.Spacing = 0.1f;
            }

            // Integer pixels per bar pick the label interval: a 484-pixel width with 32 bars gives
            // 15, which falls in the under-19 branch, so every second bar is numbered. An mBarQty
            // of zero, which UpdateData sets from an empty alarm array, throws
            // DivideByZeroException here.
            if (this.mDisplay.Width / mBarQty < 2)
            {
                this.mXAxis.NumberSpacing = 100f;
            }
            else if (this.mDisplay.Width / mBarQty < 3)
            {
                this.mXAxis.NumberSpacing = 16f;
            }
            else if (this.mDisplay.Width / mBarQty < 4)
            {
                this.mXAxis.NumberSpacing = 10f;
            }
            else if (this.mDisplay.Width / mBarQty < 5)
            {
                this.mXAxis.NumberSpacing = 5f;
            }
            else if (this.mDisplay.Width / mBarQty < 6)
            {
                this.mXAxis.NumberSpacing = 4f;
            }
            else if (this.mDisplay.Width / mBarQty < 10)
            {
                this.mXAxis.NumberSpacing = 3f;
            }
            else if (this.mDisplay.Width / mBarQty < 19)
            {
                this.mXAxis.NumberSpacing = 2f;
            }
            else
            {
                this.mXAxis.NumberSpacing = 1f;
            }
        }
        /// <summary>
        /// Initialise the settings of the control
        /// </summary>
        public void InitializeControl()
        {
            // Remove all bars
            mEqualizer.ClearBars();
            // Clearing both sets first means each call leaves exactly mBarQty bars of each kind,
            // rebuilt from scratch.
            mBars.ClearBars();

            // Initialize the Grid
            mGrid.VerticalDivisionNb = mBarQty;
            mGrid.HorizontalDivisionNb = 15;
            mGrid.ItemColor = mGridColor;
            mGrid.BorderColor = mTextColor;

            // X Axis
            mXAxis.Max = mBarQty + 1;
            mXAxis.Min = 1;
            mXAxis.Spacing = 1;
            mXAxis.NumberSpacing = 1;
            mXAxis.Orientation = Orientation.SOUTH;
            mXAxis.ItemColor = mTextColor;
            mXAxis.TextColor = mTextColor;

            // Y Axis
            mYAxis.Max = mMaxValue;
            mYAxis.Min = 0;
            // This spacing and the NumberSpacing above are defaults that AdjustScales overwrites
            // based on the display size.
            mYAxis.Spacing = 0.1f;
            mYAxis.Orientation = Orientation.WEST;
            mYAxis.ItemColor = mTextColor;
            mYAxis.TextColor = mTextColor;
            mYAxis.ScaleFormat = "0.0";

            // EQ bars
            mEqualizer.ItemColor = mEqColor;
            mEqualizer.SelectedItemColor = mToppedEqColor;
            // Both bar sets are given the same axis instances as their scales.
            mEqualizer.HorizontalAxis = mXAxis;
            mEqualizer.VerticalAxis = mYAxis;


            // FFT bars
            mBars.BarSpacing = 1;
            mBars.ItemColor = mBarColor;
            mBars.SelectedItemColor = mToppedBarColor;
            mBars.HorizontalAxis = mXAxis;
            mBars.VerticalAxis = mYAxis;
            mBars.BarSpacing = 1;

            // Initialize the bars in memory
            for (int a = 0; a < mBarQty; a++)
            {
                // Threshold bars start at full height and data bars at zero, each spanning the
                // same interval as its column on the X axis.
                mEqualizer.AddBar(new LVHistogramBar(a + 1, a + 2, mMaxValue));
                mBars.AddBar(new LVHistogramBar(a + 1, a + 2, 0));
            }
        }

        /// <summary>
        /// Scales the font according to the current resolution
        /// </summary> 
        protected override void OnPaint(PaintEventArgs e)
        {
            // Fonts are scaled so a 96 DPI screen keeps 10 and 14 point sizes, while at 120 DPI
            // the factor is 0.8 and the value font becomes 8 points; new Font objects are built on
            // every paint.
            Single resolutionScale = 96 / e.Graphics.DpiX;
            Font valuesFont = new Font(FontFamily.GenericSerif, 10 * resolutionScale);
            Font titleFont = new Font(FontFamily.GenericSerif, 14 * resolutionScale);
            
            mXAxis.TitleFont = titleFont;
            mXAxis.ScaleFont = valuesFont;
            mYAxis.TitleFont = titleFont;
            mYAxis.ScaleFont = valuesFont;
            mTitleLabel.Font = titleFont;

            // Fonts are assigned before the base paint so this paint pass uses them.
            base.OnPaint(e);
        }


        /// <summary>
        /// Update the values of the data monitor (called through invocation)
        /// </summary>
        /// <returns>Nothing</returns>
        public void UpdateData(LVDataMonitorChannel data)
        {
            // Null input is ignored and leaves DataChanged untouched.
            if (data != null)
            {
                // The clamping below writes into the arrays these properties return.
                float[] values = data.FftValues;
                bool[] alarms = data.AlarmValues;
                float[] eqValues = data.ThresholdValues;

                // Recreate bars if size changed
                if (data.AlarmValues.Length != mBarQty)
                {
                    mBarQty = data.AlarmValues.Length;
                    this.InitializeControl();
                    this.AdjustScales();
                }

                // Update bar height data
                for (int a = 0; a < this.mBarQty; a++)
                {
                    // Set value and check max
                    if (values[a] > this.mMaxValue)
                    {
                        values[a] = this.mMaxValue;
                    }

                    // Check alarm
                    if (!alarms[a])
                    {
                        this.mBars.GetBar(a).IsSelected = false;
                    }
                    else
                    {
                        this.mBars.GetBar(a).IsSelected = true;
                    }

                    // A threshold bar is selected only when its value exceeds the maximum: with
                    // MaxValue 1.5, a threshold of 2.0 is drawn at 1.5 and selected, while -0.3 is
                    // drawn at 0 and not selected.
                    if (eqValues[a] > this.mMaxValue)
                    {
                        eqValues[a] = this.mMaxValue;
                        this.mEqualizer.GetBar(a).IsSelected = true;
                    }
                    else
                    {
                        this.mEqualizer.GetBar(a).IsSelected = false;
                    }

                    if (eqValues[a] < 0)
                    {
                        eqValues[a] = 0;
                    }

                    // Apply changes
                    this.mBars.GetBar(a).Value = values[a];
                    this.mEqualizer.GetBar(a).Value = eqValues[a];
                }
                // Repaints the display once after all bars are updated.
                this.mDisplay.Refresh();

                // Set on every non-null update; nothing here clears it, so a consumer resets it
                // through the setter.
                this.mDataChanged = true;
            }
        }

        /// <summary>
        /// Return if the data has changed since the last time this method was consulted
        /// </summary>
        public Boolean DataChanged
        {
            get
            {
                // Reading does not reset the flag.
                return this.mDataChanged;
            }
            set
            {
                this.mDataChanged = value;
            }
        }
        #endregion

        #region EVENT HANDLING

        /// <summary>
        /// Scales differently depending on window size
        /// </summary>
        private void OnDisplaySizeChanged(object sender, EventArgs e)
        {
            // Wired to the display panel's SizeChanged, so label spacing follows the available
            // pixels.
            this.AdjustScales();
        }


        /// <summary>
        /// Readjust scale when make visible
        /// </summary>
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            // Recomputes spacing when the control is shown, since the display size may have
            // changed while hidden.
            this.AdjustScales();
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Lays out a 484 by 421 panel at (16, 16) holding a 32-pixel title label above the display
        /// panel, both anchored to stretch with the control, and wires the resize and visibility
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.mPanel = new System.Windows.Forms.Panel();
            this.mDisplay = new RaltaLia.Windows.Forms.LVGraphicPanel();
            this.mTitleLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.mPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanel
            // 
            this.mPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mPanel.Controls.Add(this.mDisplay);
            this.mPanel.Controls.Add(this.mTitleLabel);
            this.mPanel.Location = new System.Drawing.Point(16, 16);
            this.mPanel.Name = "mPanel";
            this.mPanel.Size = new System.Drawing.Size(484, 421);
            this.mPanel.TabIndex = 0;
            // 
            // mDisplay
            // 
            this.mDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mDisplay.BackColor = System.Drawing.Color.Black;
            this.mDisplay.EastPanelcolor = System.Drawing.Color.Black;
            this.mDisplay.EastPanelWidth = 5;
            this.mDisplay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.mDisplay.Location = new System.Drawing.Point(0, 32);
            this.mDisplay.MainPanelcolor = System.Drawing.Color.Black;
            this.mDisplay.Name = "mDisplay";
            this.mDisplay.NorthPanelcolor = System.Drawing.Color.Black;
            this.mDisplay.NorthPanelWidth = 5;
            this.mDisplay.ScalePanel = ((sbyte)(1));
            this.mDisplay.ScrollablePanel = false;
            this.mDisplay.SelectableCurve = false;
            this.mDisplay.Size = new System.Drawing.Size(484, 389);
            this.mDisplay.SouthPanelcolor = System.Drawing.Color.Black;
            this.mDisplay.SouthPanelWidth = 25;
            this.mDisplay.TabIndex = 1;
            this.mDisplay.WestPanelcolor = System.Drawing.Color.Black;
            this.mDisplay.WestPanelWidth = 30;
            this.mDisplay.SizeChanged += new EventHandler(OnDisplaySizeChanged);
            // 
            // mTitleLabel
            // 
            this.mTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mTitleLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.mTitleLabel.Name = "mTitleLabel";
            this.mTitleLabel.Size = new System.Drawing.Size(484, 32);
            this.mTitleLabel.TabIndex = 0;
            this.mTitleLabel.Text = "Monitor";
            this.mTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LVDataMonitorGraphicScreen
            // 
            this.Controls.Add(this.mPanel);
            this.MinimumSize = new System.Drawing.Size(50, 200);
            this.Name = "LVDataMonitorGraphicScreen";
            this.Size = new System.Drawing.Size(516, 453);
            this.VisibleChanged += new EventHandler(OnVisibleChanged);
            this.mPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
