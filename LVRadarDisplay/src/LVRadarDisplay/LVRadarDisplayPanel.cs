/*
 * Hosts a Direct3D device on a Windows Forms panel and runs its redraw loop: a timer calls OnTick,
 * which opens a scene with BeforeRender, lets the layer manager draw, then closes and presents it
 * with AfterRender. While a scene is open, layers send each vertex buffer through Render.
 * Left-button presses and drags turn the pointer position into a scaled distance and a clockwise
 * angle. These are written into application settings and announced through CurDegRefresh; Ctrl and
 * Shift states, fed in from outside, decide which of the two changes. A failed Present marks the
 * device lost, and the next Render either resets it or rebuilds the device and layers; the
 * beginSceneCalled and deviceLost flags tie these steps together.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using RaltaLia;
using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;


namespace RaltaLia.SyriLio.LVRadarDisplay
{
    /// <summary>
    /// place where we will draw
    /// </summary>
    public class LVRadarDisplayPanel : Panel, I3DDrawingEngine, IDrawingEngine
    {
        /// <summary>
        /// Windows Forms timer, so OnTick runs on the UI thread between input events; its interval
        /// follows the TIME_BETWEEN_FRAME setting.
        /// </summary>
        private Timer mRefreshTimer;
        /// <summary>
        /// Owning window; its ClientSize, not this panel's screen-sized bounds, is used to map
        /// mouse positions onto the drawing square.
        /// </summary>
        private LVRadarDisplayWindow lvrdw;
        /// <summary>
        /// Last computed distance in setting units, written by the mouse handlers and the Rayon
        /// property; a drag outside the limit keeps the previous value.
        /// </summary>
        private float mRayon;
        private float mDeg;
        /// <summary>
        /// Created after the device exists and recreated from scratch when a device reset fails in
        /// AttemptRecovery.
        /// </summary>
        private LVRadarDisplayLayerManager mLayerManager;
        /// <summary>
        /// Set on a left press and cleared on a left release; drag updates only happen while it is
        /// true.
        /// </summary>
        private bool mMouseClicked;
        /// <summary>
        /// These two flags only change through OnKey_Down and OnKey_Up, which the panel does not
        /// call itself, so they depend on the caller forwarding key events.
        /// </summary>
        private bool mCtrlKeyPressed;
        private bool mShiftKeyPressed;
        // Our rendering device
        private Device mDevice;
        /// <summary>
        /// Kept so the same presentation settings can be passed to every Reset call; replaced when
        /// the device is rebuilt.
        /// </summary>
        private PresentParameters mPresentParams = null;
        private Control mDisplayControl;
        private ClearFlags mClearFlags;

        /// <summary>
        /// Set when Present throws DeviceLostException; Render checks it before drawing and clears
        /// it through AttemptRecovery.
        /// </summary>
        private bool deviceLost = false;
        /// <summary>
        /// True between BeginScene and EndScene; it stops BeginScene from being called twice and
        /// stops Render from drawing outside a scene.
        /// </summary>
        private bool beginSceneCalled = false;

        // Constructor
        public LVRadarDisplayPanel(LVRadarDisplayWindow aLVRDW)
        {
            lvrdw = aLVRDW;
            InitializeComponent();

            // The panel is sized to the whole primary screen rather than docked; OnVisibleChanged
            // applies the same size again.
            this.Size = Screen.PrimaryScreen.Bounds.Size;

            // Starts with only the depth-buffer flag; the clearFlags setter replaces the whole
            // value.
            mClearFlags = 0;
            mClearFlags |= ClearFlags.ZBuffer;

            mDisplayControl = this;

            // The device must exist before the layer manager and timer are created, because the
            // timer's first tick draws through it.
            if (!InitializeGraphics())
            {
                throw new Exception("Error creating 3D device!");
            }

            mLayerManager = new LVRadarDisplayLayerManager(this);
            mRefreshTimer = new Timer();
            // The setting value is cast to int milliseconds; Timer.Interval rejects values below
            // 1.
            mRefreshTimer.Interval = (int)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.TIME_BETWEEN_FRAME].Value;
            mRefreshTimer.Tick += new EventHandler(OnTick);
            mRefreshTimer.Start();



            // Keeps the timer interval in step with later changes to the same setting.
            LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.TIME_BETWEEN_FRAME].SettingChanged
                        += new EventHandler(OnSettingChanged);

        }

        public Control PanelControl
        {
            get { return this; }
        }

        public LVRadarDisplayLayerManager LayerManager
        {
            get { return mLayerManager; }
        }

        /// <summary>
        /// Plain accessors: setting Degre or Rayon updates no settings and triggers no redraw.
        /// </summary>
        public float Degre
        {
            get { return mDeg; }
            set { mDeg = value; }
        }
        
        public float Rayon
        {
            get { return mRayon; }
            set { mRayon = value; }
        }

        ///////////////////////////////// On Key Down and Key Up (Event toggling) /////////////////////////////////
        public void OnKey_Down(KeyEventArgs e)
        {
            // Only the Shift and Control keys themselves are tracked; any other key passes
            // straight to the base handler.
            if (e.KeyCode == Keys.ShiftKey)            
            {
                mShiftKeyPressed = true;
            }
            if (e.KeyCode == Keys.ControlKey)
            {
                mCtrlKeyPressed = true;
            }
            // Calling the base method raises the panel's own KeyDown event with the same
            // arguments.
            base.OnKeyDown(e);
        }
        public void OnKey_Up(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                mShiftKeyPressed = false;
            }
            if (e.KeyCode == Keys.ControlKey)
            {
                mCtrlKeyPressed = false;
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Raised with a null EventArgs after every left press or drag, and on demand through
        /// RaiseCurDegRefresh.
        /// </summary>
        public event EventHandler CurDegRefresh;
        public event EventHandler CurDegOnOff;
  
        /// <summary>
        /// Overridden without calling the base method, so the Click event is never raised for this
        /// panel; clicks are handled through MouseDown instead.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }

        /// <summary>
        /// The sender is cast to LVSetting, so this handler must only be attached to setting change
        /// events.
        /// </summary>
        protected void OnSettingChanged(object sender, EventArgs args)
        {
            if (((LVSetting)sender).Id == LVRadarDisplaySettings.TIME_BETWEEN_FRAME)
            {
                mRefreshTimer.Interval = (int)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.TIME_BETWEEN_FRAME].Value;
            }
        }


        /// <summary>
        /// Mouse handling is wired here: MouseDown starts a press, MouseMove updates while the
        /// button is held, and MouseUp ends it.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // DisplayPanel
            // 
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DisplayPanel";
            this.Dock = DockStyle.None;
            BorderStyle = BorderStyle.None;
            this.BackColor = Color.Black;
            // 
            // Event Handlers
            // 
            this.MouseDown += new MouseEventHandler(this.OnDisplayPanelClick);
            this.MouseUp += new MouseEventHandler(this.OnDisplayPanelClickMouseReleaseAfterMove);
            this.MouseMove += new MouseEventHandler(OnDisplayPanelClickMouseMove);

        }

        // clic drag onmousemove
        private void OnDisplayPanelClickMouseReleaseAfterMove(object sender, MouseEventArgs e)
        {
            // Only the left button ends a drag; afterwards the main form's settings grid is
            // refreshed so it shows the values written during the drag.
            if (e.Button == MouseButtons.Left)
            {
                mMouseClicked = false;
                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();
            }
        }


        /// <summary>
        /// Repeats the press calculation for every movement while the left button is held, then
        /// redraws at once through OnTick instead of waiting for the timer.
        /// </summary>
        private void OnDisplayPanelClickMouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (mMouseClicked == true))
            {
                float width = 0;
                float height = 0;
                float mouseX = e.X;
                float mouseY = e.Y;
                // The old value is kept so a position beyond the limit can restore it.
                float previousRayon = mRayon;
                bool outContour = false;
                mMouseClicked = true;

                // The radar is drawn in a square whose side is the shorter client dimension,
                // centred along the longer one; half of the excess length is taken off that axis
                // so (0,0) becomes the square's corner.
                if (lvrdw.ClientSize.Height > lvrdw.ClientSize.Width)
                {
                    width = lvrdw.ClientSize.Width;
                    // In this branch, height is the vertical margin above the square; in the other
                    // branch the same variable holds the horizontal margin.
                    height = ((lvrdw.ClientSize.Height) - width) / 2;
                    mouseY = (e.Y) - height;
                    float x0 = width / 2;
                    float y0 = (width) / 2;


                    float xPosition = mouseX;
                    float yPosition = mouseY;
                    // Ctrl alone changes only the distance, Shift alone only the angle, no
                    // modifier changes both, and Ctrl with Shift also changes both.
                    if (mCtrlKeyPressed == true || (mCtrlKeyPressed == false && mShiftKeyPressed == false))
                    {
                        // Pixel distance from the square's centre, then scaled so the square's
                        // half-width equals DISPLAY_RADIUS times 100.
                        mRayon = (float)((Math.Sqrt(Math.Pow(Math.Abs(x0 - xPosition), 2) + Math.Pow(Math.Abs(y0 - yPosition), 2))));
                        mRayon = LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat()*100*(mRayon / ((width) / 2));
                        if (mRayon > LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat() * 100 * 0.9f)
                        {
                            mRayon = previousRayon;
                            outContour = true;
                        }
                    }
                }
                else
                {
                    // Example for an 800 by 600 client area: width becomes 600 and the margin is
                    // 100, so e.X of 550 maps to 450. The centre is (300,300), so at e.Y of 300
                    // the distance is 150, half the half-width. With DISPLAY_RADIUS at 10, mRayon
                    // becomes 500 against a limit of 900.
                    width = lvrdw.ClientSize.Height;
                    height = ((lvrdw.ClientSize.Width) - width) / 2;
                    mouseX = e.X - height;
                    float x0 = width / 2;
                    float y0 = (width) / 2;


                    float xPosition = mouseX;
                    float yPosition = mouseY;
                    // Same modifier rule and scaling as the portrait branch; only the axis that
                    // gets the margin differs.
                    if (mCtrlKeyPressed == true || (mCtrlKeyPressed == false && mShiftKeyPressed == false))
                    {
                        mRayon = (float)((Math.Sqrt(Math.Pow(Math.Abs(x0 - xPosition), 2) + Math.Pow(Math.Abs(y0 - yPosition), 2))));
                        // here we need the previous mRayon to decide if there's a couption to the KDisplayRadius Setting. Upon being corrupted, we need to retrieve 
                        // the original security value and replace it into the setting. Thus adjusting the Rayon value to be the max value possible.
                        mRayon = LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat()*100*(mRayon / ((width) / 2));
                        if (mRayon > LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat() * 100 * 0.9f)
                        {
                            mRayon = previousRayon;
                            outContour = true;
                        }
                    }
                }

                // The angle is skipped when the distance was rejected, and set to 0 when the
                // distance is 0, because the centre has no direction.
                if ((mShiftKeyPressed == true) || (mCtrlKeyPressed == false && mShiftKeyPressed == false))
                {
                    if(outContour == false)
                    {
                        // With Shift alone, the distance was not recomputed, so this tests the
                        // value kept from before.
                        if (mRayon > 0)
                        {
                            // Moves the origin to the square's centre; screen Y grows downward, so
                            // Atan2 measures angles clockwise from the right.
                            mouseX -= width / 2;
                            mouseY -= width / 2;
 
                            // Folds the Atan2 result into a clockwise bearing from the top. Right
                            // gives 0, which becomes 360 and then 90. Below gives 90, then 180.
                            // Left gives 180, then 270. Straight up gives -90, then 270, then 360
                            // rather than 0.
                            if ((Math.Atan2(mouseY, mouseX) * (180 / Math.PI)) == 0)
                                mDeg = 0;
                            if ((Math.Atan2(mouseY, mouseX) * (180 / Math.PI)) > 0)
                                mDeg = (float)((Math.Atan2(mouseY, mouseX) * (180 / Math.PI)));
                            else
                                mDeg = 180 + ((180) + (float)((Math.Atan2(mouseY, mouseX) * (180 / Math.PI))));
                            if (mDeg + 90 > 360)
                                mDeg = mDeg + 90 - 360;
                            else
                                mDeg += 90;
                        }
                        else
                            mDeg = 0;
                    }
                }

                // Each value is written to its setting only when the matching drag-variation
                // setting is 1; otherwise that setting is forced to 0.
                if ((int)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DEGRE_VARIATION_DRAG_DROP].Value == 1)
                    LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CUR_DEGRE_TO_DISPLAY].Value = (int)mDeg;
                else
                    LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CUR_DEGRE_TO_DISPLAY].Value = 0;

                // Dividing by 0.9 stretches the accepted range: the 90 percent limit maps back to
                // DISPLAY_RADIUS times 100 in VrmPosition.
                if ((int)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.RAY_VARIATION_DRAG_DROP].Value == 1)
                    LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = (int)((mRayon) / 0.9f);
                else
                    LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = 0;

                outContour = false;
                CurDegRefresh(this, null);
                // Redraws immediately with null arguments, which OnTick does not use.
                OnTick(null, null);
            }
        }

        // performs code to test the radar.
        public void RaiseCurDegRefresh()
        {
            // Lets other code raise the event with the same null arguments as the mouse handlers.
            CurDegRefresh(this, null);
        }
        public void RaiseCurDegOnOff()
        {
            CurDegOnOff(this, null);
        }

        /// Senses the clic on the "drawing" area of the display
        private void OnDisplayPanelClick(object sender, MouseEventArgs e)
        {
            // Right-click opens the drawing context menu at the pointer, with a code chosen by the
            // application type and, for the digital type, by the display mode.
            if (e.Button == MouseButtons.Right)
            {

                // A digital application in a mode other than PPI or MTD shows no menu.
                if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
                {
                    if ((LVRadarDisplaySettings.Mode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_MODE].Value == LVRadarDisplaySettings.Mode.PPI)
                    {
                        lvrdw.DrawingContextMenu.SetCode("Digital, Always");
                        lvrdw.DrawingContextMenu.Show(this, new Point(e.X, e.Y));
                    }
                    else if ((LVRadarDisplaySettings.Mode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_MODE].Value == LVRadarDisplaySettings.Mode.MTD)
                    {
                        lvrdw.DrawingContextMenu.SetCode("Digital, Always");
                        lvrdw.DrawingContextMenu.Show(this, new Point(e.X, e.Y));
                    }
                }

                // Checked separately from the digital branch; the analog and tracking types share
                // one menu code.
                if (LVRadarDisplay.GetApp() is LVRadarDisplayAnalogic || LVRadarDisplay.GetApp() is LVRadarDisplayTracking)
                {
                    lvrdw.DrawingContextMenu.SetCode("Analogic, Always");
                    lvrdw.DrawingContextMenu.Show(this, new Point(e.X, e.Y));
                }
            }
            // Same mapping and modifier rules as OnDisplayPanelClickMouseMove, applied once at the
            // press and arming the drag.
            if (e.Button == MouseButtons.Left)
            {
                float width = 0;
                float height = 0;
                float mouseX = e.X;
                float mouseY = e.Y;
                float previousRayon = mRayon;
                bool outContour = false;
                mMouseClicked = true;

                if (lvrdw.ClientSize.Height > lvrdw.ClientSize.Width)
                {
                    width = lvrdw.ClientSize.Width;
                    height = ((lvrdw.ClientSize.Height) - width) / 2;
                    mouseY = (e.Y) - height;
                    float x0 = width / 2;
                    float y0 = (width) / 2;


                    float xPosition = mouseX;
                    float yPosition = mouseY;
                    if (mCtrlKeyPressed == true || (mCtrlKeyPressed == false && mShiftKeyPressed == false))
                    {
                        mRayon = (float)((Math.Sqrt(Math.Pow(Math.Abs(x0 - xPosition), 2) + Math.Pow(Math.Abs(y0 - yPosition), 2))));
                        mRayon = LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat() * 100 * (mRayon / ((width) / 2));
                        if (mRayon > LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat() * 100 * 0.9f)
                        {
                            mRayon = previousRayon;
                            outContour = true;
                        }
                    }
                }
                else
                {
                    width = lvrdw.ClientSize.Height;
                    height = ((lvrdw.ClientSize.Width) - width) / 2;
                    mouseX = e.X - height;
                    float x0 = width / 2;
                    float y0 = (width) / 2;


                    float xPosition = mouseX;
                    float yPosition = mouseY;
                    if (mCtrlKeyPressed == true || (mCtrlKeyPressed == false && mShiftKeyPressed == false))
                    {
                        mRayon = (float)((Math.Sqrt(Math.Pow(Math.Abs(x0 - xPosition), 2) + Math.Pow(Math.Abs(y0 - yPosition), 2))));
                        // here we need the previous mRayon to decide if there's a couption to the KDisplayRadius Setting. Upon being corrupted, we need to retrieve 
                        // the original security value and replace it into the setting. Thus adjusting the Rayon value to be the max value possible.
                        mRayon = LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat() * 100 * (mRayon / ((width) / 2));
                        if (mRayon > LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DISPLAY_RADIUS].ToFloat() * 100 * 0.9f)
                        {
                            mRayon = previousRayon;
                            outContour = true;
                        }
                    }
                }

                if ((mShiftKeyPressed == true) || (mCtrlKeyPressed == false && mShiftKeyPressed == false))
                {
                    if (outContour == false)
                    {
                        if (mRayon > 0)
                        {
                            mouseX -= width / 2;
                            mouseY -= width / 2;

                            if ((Math.Atan2(mouseY, mouseX) * (180 / Math.PI)) == 0)
                                mDeg = 0;
                            if ((Math.Atan2(mouseY, mouseX) * (180 / Math.PI)) > 0)
                                mDeg = (float)((Math.Atan2(mouseY, mouseX) * (180 / Math.PI)));
                            else
                                mDeg = 180 + ((180) + (float)((Math.Atan2(mouseY, mouseX) * (180 / Math.PI))));
                            if (mDeg + 90 > 360)
                                mDeg = mDeg + 90 - 360;
                            else
                                mDeg += 90;
                        }
                        else
                            mDeg = 0;
                    }
                }

                // The settings are written in the opposite order to the drag handler, and no
                // immediate redraw follows; the next timer tick shows the change.
                if ((int)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.RAY_VARIATION_DRAG_DROP].Value == 1)
                    LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = (int)((mRayon) / 0.9f);
                else
                    LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = 0;

                if ((int)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.DEGRE_VARIATION_DRAG_DROP].Value == 1)
                    LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CUR_DEGRE_TO_DISPLAY].Value = (int)mDeg;
                else
                    LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.CUR_DEGRE_TO_DISPLAY].Value = 0;

                CurDegRefresh(this, null);
            }     
        }
        
        // Echo enters here to refresh display.
        // this is similar to the update function in dx
        private void OnTick(object sender, EventArgs eArgs)
        {
            // The layer manager calls Render between these two steps; if the device is lost,
            // Render handles recovery.
            BeforeRender();
            mLayerManager.Draw(this);
            AfterRender();
        }


        /// <summary>
        /// The scene is opened only once; if it is already open, the call does nothing.
        /// </summary>
        public void BeforeRender()
        {
            try
            {
                if(!beginSceneCalled)
                {
                    // Clears colour to the background constant, depth to 1.0, which is the far
                    // plane, and stencil to 0.
                    mDevice.Clear(ClearFlags.Target | ClearFlags.ZBuffer, LVRTSDisplayConstants.BackColor, 1.0f, 0);
                    mDevice.BeginScene();
                    beginSceneCalled = true;

                    // The camera sits at z -0.71 looking at the origin with +Y up, using a 45
                    // degree field of view and aspect ratio 1.0, matching the square drawing area.
                    mDevice.Transform.View = Matrix.LookAtLH(new Vector3(0f, 0f, -0.71f),
                                                                new Vector3(0, 0, 0),
                                                                new Vector3(0, 1, 0));

                    mDevice.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, 1.0f, 0.0f, 20.0f);
                }
            }
            catch (Exception e)
            {
                // If Clear or BeginScene throws, beginSceneCalled stays false, so Render draws
                // nothing this frame and AfterRender skips EndScene.
                Trace.WriteLine(e.ToString());
            }
        }


        // Then every object has to call this in order to be drawn...

        public void Render(VertexBuffer vertexBuffer, VertexFormats vertexFormat, int primitiveCount,
                            Texture texture, PrimitiveType pt, bool alphaBlend)
        {
            // Calls made outside an open scene are dropped silently.
            if (beginSceneCalled)
            {
                if (deviceLost == true)
                {
                    // A failed recovery, including a full rebuild of the device and layers,
                    // abandons this draw call.
                    if (AttemptRecovery() == false)
                    {
                        return;
                    }

                }

                // AttemptRecovery can return true while the device is still not ready, leaving
                // deviceLost set, so the check is repeated.
                if (deviceLost == true)
                    return;

                // Blending uses the source and destination factors set in SetupDevice and is
                // switched off again after the draw, so it applies only to this call.
                if (alphaBlend)
                {
                    mDevice.RenderState.AlphaBlendEnable = true;
                }

                // Stream 0 reads the whole buffer from byte 0, and drawing starts at vertex 0 for
                // primitiveCount primitives.
                mDevice.SetStreamSource(0, vertexBuffer, 0);
                mDevice.VertexFormat = vertexFormat;
                // A texture is bound only when given and unbound after the draw, so a later
                // untextured call does not inherit it.
                if (texture != null)
                {
                    mDevice.SetTexture(0, texture);
                }

                try
                {
                    if (beginSceneCalled)
                        mDevice.DrawPrimitives(pt, 0, primitiveCount);
                }
                catch (Exception)
                {
                    // drawing errors are ignored
                }

                if (texture != null)
                {
                    mDevice.SetTexture(0, null);
                }

                // Disable alpha blend
                if (alphaBlend)
                {
                    mDevice.RenderState.AlphaBlendEnable=false;
                }

            }
        }

        // Inside the display loop, when we are done, we tell
        // directx to present everything to the screen via EndScene
        public void AfterRender()
        {
            AfterRender(true);
        }

        /// <summary>
        /// With Present false, the scene is closed but the back buffer is not shown.
        /// </summary>
        public void AfterRender(bool Present)
        {
            // End preparing everything we are going to render...
            if (beginSceneCalled)
            {
                // Clearing the flag here lets the next BeforeRender open a new scene.
                mDevice.EndScene();
                beginSceneCalled = false;
            }

            try
            {
                if (Present)
                    mDevice.Present();
            }
            catch (DeviceLostException)
            {
                // The loss is only recorded here; recovery is attempted by the next Render call
                // that runs inside a scene.
                deviceLost = true;
            }
        }

        /// <summary>
        /// This ends the scene and clears beginSceneCalled, without Present.
        /// </summary>
        public void AfterRenderForPrint()
        {
            // End preparing everything we are going to render...
            mDevice.EndScene();
            // EndScene runs even if no scene was opened.
            beginSceneCalled = false;
        }

        public Device GetDevice()
        {
            return mDevice;
        }

        #region IDrawingEngine Members

        /// <summary>
        /// Write-only; BeforeRender clears with its own fixed flags.
        /// </summary>
        public ClearFlags clearFlags
        {
            set
            {
                mClearFlags = value;
            }
        }

        public bool BeginSceneCalled
        {
            get => beginSceneCalled;
        }

        /// <summary>
        /// This engine draws only through Direct3D and offers no GDI+ surface.
        /// </summary>
        public System.Drawing.Graphics GetGraphics()
        {
            return null;
        }

        // Initialization
        // We ask directx to initialize 3 dimensional graphic capabilities using our display panel
        private bool InitializeGraphics()
        {
            // The panel itself is the device window, with one back buffer that is discarded after
            // each Present, plus an automatic 16-bit depth buffer.
            mPresentParams = new PresentParameters();

            mPresentParams.Windowed = true;
            mPresentParams.SwapEffect = SwapEffect.Discard;
            mPresentParams.EnableAutoDepthStencil = true;
            mPresentParams.AutoDepthStencilFormat = DepthFormat.D16;
            mPresentParams.DeviceWindow = this;
            mPresentParams.BackBufferCount = 1;

            // The back buffer format is the default adapter's current display format, so windowed
            // presentation needs no conversion.
            AdapterInformation lAdapterInfo = Manager.Adapters.Default;

            Format lAdapterFormat = lAdapterInfo.CurrentDisplayMode.Format;

            // Verify that it supports hardware software transform and lighting
            try
            {
                // Device types are tried in order: Hardware, then Software, then Reference. Each
                // uses hardware vertex processing when its caps report hardware transform and
                // lighting, and software vertex processing otherwise.
                if (Manager.CheckDeviceType(lAdapterInfo.Adapter, DeviceType.Hardware,
                        lAdapterFormat, lAdapterFormat, true) == true)
                {
                    // Check hardware
                    if (Manager.GetDeviceCaps(lAdapterInfo.Adapter, DeviceType.Hardware).DeviceCaps.
                        SupportsHardwareTransformAndLight == true)
                    {
                        // FpuPreserve stops Direct3D from changing the floating-point precision
                        // mode, which would otherwise affect the application's double
                        // calculations.
                        mDevice = new Device(lAdapterInfo.Adapter,
                                                DeviceType.Hardware,
                                                this,
                                                CreateFlags.HardwareVertexProcessing | CreateFlags.FpuPreserve,
                                                new PresentParameters[] { mPresentParams });

                    }
                    else // Use mixed mode
                    {
                        mDevice = new Device(lAdapterInfo.Adapter,
                                                DeviceType.Hardware,
                                                this,
                                                CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
                                                new PresentParameters[] { mPresentParams });

                    }
                }
                else if (Manager.CheckDeviceType(lAdapterInfo.Adapter, DeviceType.Software,
                    lAdapterFormat, lAdapterFormat, true) == true)
                {
                    // Check hardware
                    if (Manager.GetDeviceCaps(lAdapterInfo.Adapter, DeviceType.Software).DeviceCaps.
                        SupportsHardwareTransformAndLight == true)
                    {
                        mDevice = new Device(lAdapterInfo.Adapter,
                            DeviceType.Software,
                            this,
                            CreateFlags.HardwareVertexProcessing | CreateFlags.FpuPreserve,
                            new PresentParameters[] { mPresentParams });

                    }
                    else // Use mixed mode
                    {
                        mDevice = new Device(lAdapterInfo.Adapter,
                            DeviceType.Software,
                            this,
                            CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
                            new PresentParameters[] { mPresentParams });

                    }
                }
                else if (Manager.CheckDeviceType(lAdapterInfo.Adapter, DeviceType.Reference,
                    lAdapterFormat, lAdapterFormat, true) == true)
                {
                    // Check hardware
                    if (Manager.GetDeviceCaps(lAdapterInfo.Adapter, DeviceType.Reference).DeviceCaps.
                        SupportsHardwareTransformAndLight == true)
                    {
                        mDevice = new Device(lAdapterInfo.Adapter,
                            DeviceType.Reference,
                            this,
                            CreateFlags.HardwareVertexProcessing | CreateFlags.FpuPreserve,
                            new PresentParameters[] { mPresentParams });

                    }
                    else // Use mixed mode
                    {
                        mDevice = new Device(lAdapterInfo.Adapter,
                            DeviceType.Reference,
                            this,
                            CreateFlags.SoftwareVertexProcessing | CreateFlags.FpuPreserve,
                            new PresentParameters[] { mPresentParams });

                    }
                }


                // Turns off the library's automatic hooking of resources to device events; only
                // the two handlers attached below react to loss and reset.
                Device.IsUsingEventHandlers = false;

                mDevice.DeviceReset += new EventHandler(this.OnDeviceReset);
                mDevice.DeviceLost += new EventHandler(this.OnDeviceLost);

                // The Reset right after subscribing raises DeviceReset, so OnDeviceReset applies
                // the render states; mLayerManager is still null at this point on first creation.
                mDevice.Reset(new PresentParameters[] { mPresentParams });

                return true;

            }
            catch (DirectXException dxe)
            {
                // A DirectX failure is reported to the user and returned as false, which makes the
                // constructor throw.
                MessageBox.Show("Error creating 3D device!\r\n" + dxe.Message);
                Trace.WriteLine(dxe.ToString());
                return false;
            }
        }
        #endregion

        // Attempt recovery if a device is lost
        private bool AttemptRecovery()
        {
            // Only the result code compared below allows a Reset; any other failure skips the
            // reset attempt.
            int hr;

            // Test the cooperative mode of the device to see if it
            // is lost but can be reset (device not reset).
            if (!mDevice.CheckCooperativeLevel(out hr) && hr == unchecked((int)0x88760869))
            {
                
                // The device is lost but can be reset at this time,
                // so reset the device.

                try
                {
                    mDevice.Reset(new PresentParameters[] { mPresentParams });
                }
                catch
                {
                    // The reset failed: stop refreshing, recreate the device
                    // from scratch and then recreate the layers.

                    mRefreshTimer.Stop();

                    // All layers are deleted and the manager disposed before the device, so
                    // nothing keeps device resources while it is replaced.
                    mLayerManager.DeleteLayers();
                    mLayerManager.Dispose();

                    mPresentParams = null;
                    mDevice.Dispose();
                    mDevice = null;

                    // Forces collection and waits for finalizers so discarded Direct3D objects are
                    // finalized before the new device is created.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    // The return value is not checked here; a new layer manager is built for
                    // whatever device results.
                    InitializeGraphics();

                    mLayerManager = new LVRadarDisplayLayerManager(this);

                    mRefreshTimer.Start();

                    // Returns false so the current Render call stops; deviceLost is still set, so
                    // a later Render call runs this check again.
                    return false;
                }
            }

            // If we are ready to render again, reinitialize
            if (mDevice.CheckCooperativeLevel(out hr))
            {
                // Clearing beginSceneCalled means the rest of the frame is not drawn; the main
                // form is then asked to reset the radar screen.
                deviceLost = false;
                beginSceneCalled = false;

                ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).ResetRadarScreen();
            }
            // True does not mean the device is ready, only that no rebuild happened; Render checks
            // deviceLost again.
            return true;
        }

        // This private subroutine sets up the 3D world by enabling Z-Buffering
        // Placing our light in the centre of the scene and setting up our camera 
        // view.
        private void SetupDevice()
        {
            // Enable zbuffer - No hidden surface removal
            mDevice.RenderState.ZBufferEnable = true;
            // Disable lighting by default - Unlit objects
            mDevice.RenderState.Lighting = false;
            // Disable back face culling
            mDevice.RenderState.CullMode = Cull.None;
            // Antialiasing
            mDevice.RenderState.AntiAliasedLineEnable = true;
            // Render states and transforms do not survive a device reset, so this method runs from
            // OnDeviceReset after each Reset, including the first.
            mDevice.Transform.View = Matrix.LookAtLH(new Vector3(0, 0f, -0.71f),
                    new Vector3(0, 0, 0),
                    new Vector3(0, 1, 0));

            mDevice.Transform.Projection = Matrix.PerspectiveFovLH((float)Math.PI / 4, 1.0f, 0.0f, 20.0f);



            // Enable alpha blend stuff
            // The blend caps are read from the default hardware adapter, whatever device type was
            // actually created.
            Caps lCaps = Manager.GetDeviceCaps(0, DeviceType.Hardware);
            // Source alpha with inverse source alpha is the usual alpha-over blend; Render
            // switches it on per call when asked.
            if (lCaps.SourceBlendCaps.SupportsSourceAlpha)
            {
                if (lCaps.SourceBlendCaps.SupportsInverseSourceColor)
                {
                    mDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                    mDevice.RenderState.DestinationBlend = Blend.InvSourceAlpha;
                }
                else
                {
                    Trace.WriteLine("Unable to use alpha blending!");
                }
            }
            else
            {
                Trace.WriteLine("Unable to use alpha blending!");
            }        
        }

        #region IDrawingEngine Members

        /// <summary>
        /// Builds a flat text mesh: a font of size 1 with zero extrusion is converted to geometry,
        /// recoloured, scaled and moved to (aX, aY) on a fixed depth plane.
        /// </summary>
        public Mesh CreateText(string aText, Color aTextColor, float aX, float aY)
        {
            Font lFont = new Font("Arial", 1f, FontStyle.Bold);
            Mesh lMesh = Mesh.TextFromFont(mDevice, lFont, aText, 0, 0);


            // Cloning into the PositionColored format gives every vertex a colour field that the
            // loop below can fill.
            lMesh = lMesh.Clone(MeshFlags.Managed,
                    CustomVertex.PositionColored.Format,
                    mDevice);


            // The vertex buffer is edited in place: each vertex is read, changed, and written back
            // over itself.
            GraphicsStream lStream = lMesh.LockVertexBuffer(LockFlags.None);

            for (int i = 0; i < lMesh.NumberVertices; i++)
            {
                CustomVertex.PositionColored lvert;

                lvert = (CustomVertex.PositionColored)lStream.Read(typeof(CustomVertex.PositionColored));
                lvert.Color = aTextColor.ToArgb();

                // Example: a glyph vertex at x 2.0 with aX -0.5 ends at 2.0 times 0.032 minus 0.5,
                // which is -0.436.
                lvert.X *= 0.032f;
                lvert.Y *= 0.032f;
                lvert.X += aX;
                lvert.Y += aY;
                // Every vertex gets the same depth, which keeps the text flat.
                lvert.Z = 0.49993f;

                // Steps back over the vertex just read so the write replaces it; this assumes the
                // mesh's vertex size equals the PositionColored struct size.
                lStream.Seek(-lMesh.NumberBytesPerVertex, System.IO.SeekOrigin.Current);
                lStream.Write(lvert);
            }
            lStream.Close();

            lMesh.UnlockVertexBuffer();

            return lMesh;
        }

        /// <summary>
        /// Draws only subset 0 of the mesh; a null mesh is ignored, and drawing errors are traced
        /// instead of thrown.
        /// </summary>
        public void DisplayText(Mesh aMesh)
        {
            
            try
            {
                if (aMesh != null)
                {
                    aMesh.DrawSubset(0);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        #endregion

        internal void Dispose()
        {
            // The timer is stopped first so no tick draws while the layers and device are being
            // released.
            mRefreshTimer.Stop();
            mLayerManager.Dispose();
            mDevice.Dispose();

            base.Dispose(true);
        }

        /// <summary>
        /// Layers are deleted only once per loss, and only if the manager exists; deviceLost is
        /// tested because it is set after a failed Present.
        /// </summary>
        private void OnDeviceLost(object sender, EventArgs e)
        {
            
            // We cannot call Device.Reset directly if we have 
            // D3D resource objects. If so, we will
            // need to release/reallocate those objects
            if (!deviceLost && mLayerManager != null)
            {
                mLayerManager.DeleteLayers();
            }
            
            // Sleep a bit to test Alt-tab
            System.Threading.Thread.Sleep(500);
        }

        private void OnDeviceReset(object sender, EventArgs e)
        {
            // Set the default render states
            SetupDevice();

            // We cannot call Device.Reset directly if we have 
            // D3D resource objects. If so, we will
            // need to reallocate those objects
            if (mLayerManager != null)
            {
                // Layers deleted in OnDeviceLost are rebuilt after the render states are applied;
                // the null check covers the first Reset inside InitializeGraphics.
                mLayerManager.RecreateLayers();
            }
        }

        /// <summary>
        /// Each time visibility changes, the panel is resized to cover the whole primary screen
        /// again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            this.Size = Screen.PrimaryScreen.Bounds.Size;
        }
    }
}
