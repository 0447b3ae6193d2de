/*
 * Draws a Direct3D information overlay on the radar display. It shows compass labels every 20
 * degrees around the disc, a scale readout, a PRF title with Prf and Rpm readouts, and cursor R
 * and theta readouts, plus a cursor line, a cursor circle and a small center square. Every number
 * is shown with pre-built meshes, one per digit 0–9 for each of three digit positions; an index
 * array holds, for each position, the digit to show or -1 to hide it. Acquisition data,
 * setting-change events and panel cursor events rewrite these index arrays and the two dynamic
 * vertex buffers, and Draw reads them. InitializeLayer must have run before Draw, and DeleteLayer
 * and RecreateLayer release and rebuild the same set of meshes and buffers.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using RaltaLia.Acq;
using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;
using System;
using System.Reflection;
using System.Resources;
using System.Diagnostics;
using RaltaLia.Localization;
using System.Drawing.Design;
using System.Drawing;
using RaltaLia.Util;
using System.Threading;
using RaltaLia.SyriLio.BeldaVia.Data;
namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class LVRadarLayerInfoAnalog : LVRadarLayerAcq
	{
		#region Private Attributes

        /// <summary>
        /// Last PleaseWait flag seen by UpdateData; the status bar text is rewritten only when an
        /// incoming flag differs from it. It starts false, so an initial false flag causes no
        /// update.
        /// </summary>
        protected bool mPleaseWaitOld;
		/// <summary>
		/// Taken from the drawing engine in the constructor; BuildLayer reads its creation
		/// parameters to decide whether the vertex buffers need software-processing usage.
		/// </summary>
		private Device mDevice;
		private IDrawingEngine mDrawingEngine;
		/// <summary>
		/// Holds every text mesh and every digit index array; because it is a struct field, its
		/// members are assigned in place through mInfoText.
		/// </summary>
		private InfoText mInfoText;
		private ResourceManager resourceManager;

		/// <summary>
		/// Two-vertex line from the display center toward the cursor, created by BuildTarget in
		/// Pool.Default and rewritten by RefreshDisplay.
		/// </summary>
		private VertexBuffer mLayerVertexCurTarget;
		/// <summary>
		/// Circle around the center with mCerclePrecision + 1 vertices, created by
		/// BuildTargetCercle and rewritten by RefreshDisplay.
		/// </summary>
		private VertexBuffer mLayerVertexCurCercle;
		/// <summary>
		/// Four-vertex square at the center, written once by BuildCenter and never changed
		/// afterwards.
		/// </summary>
		private VertexBuffer mLayerVertexDisplayCenter;

		/// <summary>
		/// Set by BuildLayer and shared by all three Build methods, so it must be set before any of
		/// them runs.
		/// </summary>
		private Usage mUsage;

		/// <summary>
		/// CPU-side vertex arrays that are copied into the matching buffers on every lock;
		/// RefreshDisplay overwrites the target and circle arrays in place.
		/// </summary>
		private CustomVertex.PositionColored[] mVerticesTarget;
		private CustomVertex.PositionColored[] mVerticesTargetCercle;
		private CustomVertex.PositionColored[] mVerticesCenter;

		/// <summary>
		/// Cursor panel texts: a title, an R label with three digit positions and a theta label
		/// with three digit positions.
		/// </summary>
		private struct CursorPosText
		{
			public Mesh TitleText;
			public Mesh RStaticText;
			/// <summary>
			/// Indexed [position][digit]. RDynamicTextIndexToDraw[position] selects the digit mesh
			/// to draw, and -1 hides that position.
			/// </summary>
			public Mesh[][] RDynamicText;
			public int[] RDynamicTextIndexToDraw;
			public Mesh ThetaStaticText;
			public Mesh[][] ThetaDynamicText;
			public int[] ThetaDynamicTextIndexToDraw;
		}

		/// <summary>
		/// Holds two alternative titles selected by TitleTextIndexToDraw, plus the PRF and SPEED
		/// labels, each with three digit positions laid out as in CursorPosText.
		/// </summary>
		private struct StaggeredNormalText
		{
			public Mesh[] TitleText;
			public int TitleTextIndexToDraw;
			public Mesh PRFStaticText;
			public Mesh[][] PRFDynamicText;
			public int[] PRFDynamicTextIndexToDraw;
			public Mesh SPEEDStaticText;
			public Mesh[][] SPEEDDynamicText;
			public int[] SPEEDDynamicTextIndexToDraw;
		}

		/// <summary>
		/// Scale label plus three digit positions, filled from the range divided by the range-ring
		/// count.
		/// </summary>
		private struct ScaleText
		{
			public Mesh ScaleStaticText;
			public Mesh[][] ScaleDynamicText;
			public int[] ScaleDynamicTextIndexToDraw;
		}

		private struct InfoText
		{
            /// <summary>
            /// Eighteen compass labels, one per 20 degrees, created by InitializeLayer.
            /// </summary>
            public Mesh[] Gradation;
			public CursorPosText cpt;
			public StaggeredNormalText snt;
			public ScaleText st;
		}

		private System.Drawing.Color mCenterColor = System.Drawing.Color.FromArgb(255, 255, 0);
		private System.Drawing.Color mCursorTargetColor = System.Drawing.Color.FromArgb(255, 255, 0);
		/// <summary>
		/// Number of line segments in the cursor circle. Its buffer holds one extra vertex so the
		/// strip can close, and Draw renders exactly this many primitives.
		/// </summary>
		private int mCerclePrecision = 128;
		/// <summary>
		/// Radius of the circle that BuildTargetCercle writes before the first RefreshDisplay
		/// replaces it.
		/// </summary>
		private float mCercleRayon = 0.015625f;
		private LVRadarDisplayPanel mPanel;
		/// <summary>
		/// Cached RangeRings and Range settings, kept current by OnSettingChanged; UpdateScaleText
		/// computes the scale from them.
		/// </summary>
		private int mRangeRing;
		private float mRange;
		/// <summary>
		/// Set only by OnCurDegOnOff from the Vrm and Ebl settings. While false, RefreshDisplay
		/// collapses the circle (VRM) or the line (EBL) to the origin, and OnCurDegRefresh hides
		/// the matching readout.
		/// </summary>
		private bool mVrmOnOff;
		private bool mEblOnOff;
        /// <summary>
        /// Mirrors the Azimuth_Speed setting; Draw skips the SPEED label and its digits when this
        /// is false.
        /// </summary>
        private bool showSpeed;
        #endregion Private Attributes
        #region Ctor
        /// <summary>
        /// The engine is cast both to LVRadarDisplayPanel and to I3DDrawingEngine, so it must
        /// implement both or the constructor throws InvalidCastException. The single name passed to
        /// the base constructor matches the thread name that InitializeAcq and UpdateData test for.
        /// </summary>
        public LVRadarLayerInfoAnalog(IDrawingEngine aDrawingEngine)
            : base(new string[] { "Info" })
        {
            LVRadarDisplayPanel panel = (LVRadarDisplayPanel)aDrawingEngine;
            mDevice = ((I3DDrawingEngine)aDrawingEngine).GetDevice();
            mDrawingEngine = aDrawingEngine;
            mPanel = (LVRadarDisplayPanel)aDrawingEngine;

            // These new structs hold only null references and zero indexes; InitializeLayer
            // allocates all their arrays and meshes.
            mInfoText.cpt = new CursorPosText();
            mInfoText.snt = new StaggeredNormalText();
            mInfoText.st = new ScaleText();
            // 18 slots because InitializeLayer places one label every 20 degrees (18 × 20 = 360).
            mInfoText.Gradation = new Mesh[18];


            resourceManager = new ResourceManager("RaltaLia.LVRts.LVRadarDisplay.LVRadarDisplay", GetType().Assembly);

            // Panel cursor events drive the R/theta readouts and the cursor geometry through
            // OnCurDegRefresh and OnCurDegOnOff.
            mPanel.CurDegRefresh += new EventHandler(OnCurDegRefresh);
            mPanel.CurDegOnOff += new EventHandler(OnCurDegOnOff);

            // Runs before mRangeRing and mRange are assigned, which is why InitializeLayer reads
            // the Range and RangeRings settings directly instead of using those fields.
            InitializeLayer(aDrawingEngine, panel.ClientSize.Height);
            // These cached values are only refreshed afterwards by OnSettingChanged.
            mRangeRing = LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].ToInt();
            mRange = LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat();
            ((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[(int)LVRadarDisplaySettings.Setting.Range].SettingChanged += new EventHandler(OnSettingChanged);
            ((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].SettingChanged += new EventHandler(OnSettingChanged);
            ((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[(int)LVRadarDisplaySettings.Setting.Azimuth_Speed].SettingChanged += new EventHandler(OnSettingChanged);
            // Any Azimuth_Speed value other than Hide turns the speed readout on.
            if ((LVRadarDisplaySettings.ShowHide)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Azimuth_Speed].Value == LVRadarDisplaySettings.ShowHide.Hide)
                showSpeed = false;
            else
                showSpeed = true;
            // On a language change, OnTranslate rebuilds the meshes whose text comes from
            // LVLanguage.
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
		#endregion Ctor
		#region Public Methods
		/// <summary>
		/// Resets both cursor readouts to a single "0" in the first digit position, sets the
		/// EblPosition and VrmPosition settings to 0, refreshes the settings grid, and then redraws
		/// the cursor geometry along the panel's current Degre direction.
		/// </summary>
		public void SetCursorCenter()
		{
			mInfoText.cpt.RDynamicTextIndexToDraw[0] = 0;
			mInfoText.cpt.RDynamicTextIndexToDraw[1] = -1;
			mInfoText.cpt.RDynamicTextIndexToDraw[2] = -1;
		
			mInfoText.cpt.ThetaDynamicTextIndexToDraw[0] = 0;
			mInfoText.cpt.ThetaDynamicTextIndexToDraw[1] = -1;
			mInfoText.cpt.ThetaDynamicTextIndexToDraw[2] = -1;
					
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.EblPosition].Value = 0;
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].Value = 0;

            ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm).SettingsPanel.RefreshPropertyGridSettings();

			// Turns Degre into a screen direction measured clockwise from the top. For Degre 0,
			// |360 − (−90)| = 450, and cos 450° = 0, sin 450° = 1, giving (0, 1), straight up. For
			// Degre 90, the angle is 360°, giving (1, 0), to the right.
			float lCurX = (float)Math.Cos(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))));
			float lCurY = (float)Math.Sin(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))));

			// Passes a unit vector. RefreshDisplay rescales it to length 0.5 for the line and uses
			// its norm of 1 as the circle radius when VRM is on.
			RefreshDisplay(lCurX, lCurY, mDrawingEngine);			
		}
		/// <summary>
		/// Disposes each vertex buffer and mesh and sets it to null. A second call therefore does
		/// nothing, and RecreateLayer can rebuild into the emptied slots. The jagged arrays
		/// themselves are kept; only their entries are released.
		/// </summary>
		public override void DeleteLayer()
		{
			if (mLayerVertexCurTarget != null)
			{
				mLayerVertexCurTarget.Dispose();
				mLayerVertexCurTarget = null;
			}

			if (mLayerVertexCurCercle != null)
			{
				mLayerVertexCurCercle.Dispose();
				mLayerVertexCurCercle = null;
			}

			if (mLayerVertexDisplayCenter != null)
			{
				mLayerVertexDisplayCenter.Dispose();
				mLayerVertexDisplayCenter = null;
			}

            if (mInfoText.Gradation != null)
            {
                for (int i = 0; i < mInfoText.Gradation.Length; i++)
                {
                    if (mInfoText.Gradation[i] != null)
                    {
                        mInfoText.Gradation[i].Dispose();
                        mInfoText.Gradation[i] = null;
                    }
                }
            }

			// The inner loop assumes every row is non-null; InitializeLayer guarantees this by
			// allocating every row before filling it.
			if (mInfoText.cpt.RDynamicText != null)
			{
				for (int i = 0; i < mInfoText.cpt.RDynamicText.Length; i++)
				{
					for (int j = 0; j < mInfoText.cpt.RDynamicText[i].Length; j++)
					{
						if (mInfoText.cpt.RDynamicText[i][j] != null)
						{
							mInfoText.cpt.RDynamicText[i][j].Dispose();
							mInfoText.cpt.RDynamicText[i][j] = null;
						}
					}
				}
			}

			if (mInfoText.cpt.RStaticText != null)
			{
				mInfoText.cpt.RStaticText.Dispose();
				mInfoText.cpt.RStaticText = null;
			}

			if (mInfoText.cpt.ThetaDynamicText != null)
			{
				for (int i = 0; i < mInfoText.cpt.ThetaDynamicText.Length; i++)
				{
					for (int j = 0; j < mInfoText.cpt.ThetaDynamicText[i].Length; j++)
					{
						if (mInfoText.cpt.ThetaDynamicText[i][j] != null)
						{
							mInfoText.cpt.ThetaDynamicText[i][j].Dispose();
							mInfoText.cpt.ThetaDynamicText[i][j] = null;
						}
					}
				}
			}

			if (mInfoText.cpt.ThetaStaticText != null)
			{
				mInfoText.cpt.ThetaStaticText.Dispose();
				mInfoText.cpt.ThetaStaticText = null;
			}
			if (mInfoText.cpt.TitleText != null)
			{
				mInfoText.cpt.TitleText.Dispose();
				mInfoText.cpt.TitleText = null;
			}

			if (mInfoText.snt.PRFDynamicText != null)
			{
				for (int i = 0; i < mInfoText.snt.PRFDynamicText.Length; i++)
				{
					for (int j = 0; j < mInfoText.snt.PRFDynamicText[i].Length; j++)
					{
						if (mInfoText.snt.PRFDynamicText[i][j] != null)
						{
							mInfoText.snt.PRFDynamicText[i][j].Dispose();
							mInfoText.snt.PRFDynamicText[i][j] = null;
						}
					}
				}
			}

			if (mInfoText.snt.PRFStaticText != null)
			{
				mInfoText.snt.PRFStaticText.Dispose();
				mInfoText.snt.PRFStaticText = null;
			}

			if (mInfoText.snt.SPEEDDynamicText != null)
			{
				for (int i = 0; i < mInfoText.snt.SPEEDDynamicText.Length; i++)
				{
					for (int j = 0; j < mInfoText.snt.SPEEDDynamicText[i].Length; j++)
					{
						if (mInfoText.snt.SPEEDDynamicText[i][j] != null)
						{
							mInfoText.snt.SPEEDDynamicText[i][j].Dispose();
							mInfoText.snt.SPEEDDynamicText[i][j] = null;
						}
					}
				}
			}

			if (mInfoText.snt.SPEEDStaticText != null)
			{
				mInfoText.snt.SPEEDStaticText.Dispose();
				mInfoText.snt.SPEEDStaticText = null;
			}

            // Both title variants are released, whichever one is currently selected.
            if (mInfoText.snt.TitleText != null)
			{
				for (int i = 0; i < mInfoText.snt.TitleText.Length; i++)
				{
					if (mInfoText.snt.TitleText[i] != null)
					{
						mInfoText.snt.TitleText[i].Dispose();
						mInfoText.snt.TitleText[i] = null;
					}
				}
			}

			// Scale digits are released last; the order only matters in that every slot is nulled
			// after Dispose.
			if (mInfoText.st.ScaleDynamicText != null)
			{
				for (int i = 0; i < mInfoText.st.ScaleDynamicText.Length; i++)
				{
					for (int j = 0; j < mInfoText.st.ScaleDynamicText[i].Length; j++)
					{
						if (mInfoText.st.ScaleDynamicText[i][j] != null)
						{
							mInfoText.st.ScaleDynamicText[i][j].Dispose();
							mInfoText.st.ScaleDynamicText[i][j] = null;
						}
					}
				}
			}

			if (mInfoText.st.ScaleStaticText != null)
			{
				mInfoText.st.ScaleStaticText.Dispose();
				mInfoText.st.ScaleStaticText = null;
			}
		}
		/// <summary>
		/// Rebuilds every mesh and buffer against the current panel height. This also resets the
		/// digit arrays: PRF and SPEED stay hidden until the next UpdateData, R and theta show "0",
		/// and the scale is recomputed from the settings.
		/// </summary>
		public override void RecreateLayer()
		{
			InitializeLayer(mDrawingEngine, mPanel.ClientSize.Height);
		}
		/// <summary>
		/// Draws in this order: gradations, scale, PRF title, label and digits, speed (only when
		/// shown), and cursor title, R and theta. It then renders the cursor line as one segment,
		/// the circle as mCerclePrecision segments, and the center as a two-triangle fan. Every
		/// digit loop is bounded by both array lengths and skips any index that is -1 or outside
		/// 0–9.
		/// </summary>
		public override void Draw(IDrawingEngine aDrawingEngine)
		{
			int lTextToDisplayIndex;
            for (int i = 0; i < mInfoText.Gradation.Length; i++)
                ((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.Gradation[i]);
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.st.ScaleStaticText);

			// Stopping at the shorter of the two arrays keeps an index array that is longer than
			// the mesh rows from reading past them.
			for (int i = 0; i < mInfoText.st.ScaleDynamicText.Length
						&& i < mInfoText.st.ScaleDynamicTextIndexToDraw.Length; i++)
			{
				// -1 marks a hidden digit position, for example the third position when the number
				// has only two digits.
				if (mInfoText.st.ScaleDynamicTextIndexToDraw[i] != -1)
				{
					lTextToDisplayIndex = mInfoText.st.ScaleDynamicTextIndexToDraw[i];
					if (mInfoText.st.ScaleDynamicText[i].Length > lTextToDisplayIndex
								&& lTextToDisplayIndex >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.st.ScaleDynamicText[i][lTextToDisplayIndex]);
					}
				}
			}

            ((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.TitleText[mInfoText.snt.TitleTextIndexToDraw]);
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.PRFStaticText);
			for (int i = 0; i < mInfoText.snt.PRFDynamicText.Length
						&& i < mInfoText.snt.PRFDynamicTextIndexToDraw.Length; i++)
			{
				if (mInfoText.snt.PRFDynamicTextIndexToDraw[i] != -1)
				{
					lTextToDisplayIndex = mInfoText.snt.PRFDynamicTextIndexToDraw[i];
					if (mInfoText.snt.PRFDynamicText[i].Length > lTextToDisplayIndex
								&& lTextToDisplayIndex >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.PRFDynamicText[i][lTextToDisplayIndex]);
					}
				}
			}

            // Skipping this block only hides the speed text; UpdateData still fills the SPEED
            // indexes.
            if (showSpeed == true)
            {
                ((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.SPEEDStaticText);
                for (int i = 0; i < mInfoText.snt.SPEEDDynamicText.Length
                            && i < mInfoText.snt.SPEEDDynamicTextIndexToDraw.Length; i++)
                {
                    if (mInfoText.snt.SPEEDDynamicTextIndexToDraw[i] != -1)
                    {
                        lTextToDisplayIndex = mInfoText.snt.SPEEDDynamicTextIndexToDraw[i];
                        if (mInfoText.snt.SPEEDDynamicText[i].Length > lTextToDisplayIndex
                                    && lTextToDisplayIndex >= 0)
                        {
                            ((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.SPEEDDynamicText[i][lTextToDisplayIndex]);
                        }
                    }
                }
            }

			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.TitleText);
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.RStaticText);
			for (int i = 0; i < mInfoText.cpt.RDynamicText.Length
						&& i < mInfoText.cpt.RDynamicTextIndexToDraw.Length; i++)
			{
				if (mInfoText.cpt.RDynamicTextIndexToDraw[i] != -1)
				{
					lTextToDisplayIndex = mInfoText.cpt.RDynamicTextIndexToDraw[i];
					if (mInfoText.cpt.RDynamicText[i].Length > lTextToDisplayIndex
								&& lTextToDisplayIndex >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.RDynamicText[i][lTextToDisplayIndex]);
					}
				}
			}

			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.ThetaStaticText);
			// Same bounded digit walk as the R readout above, with the two length checks in the
			// opposite order.
			for (int i = 0; i < mInfoText.cpt.ThetaDynamicTextIndexToDraw.Length
						&& i < mInfoText.cpt.ThetaDynamicText.Length; i++)
			{
				if (mInfoText.cpt.ThetaDynamicTextIndexToDraw[i] != -1)
				{
					lTextToDisplayIndex = mInfoText.cpt.ThetaDynamicTextIndexToDraw[i];
					if (mInfoText.cpt.ThetaDynamicText[i].Length > lTextToDisplayIndex
								&& lTextToDisplayIndex >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.ThetaDynamicText[i][lTextToDisplayIndex]);
					}
				}
			}

			((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexCurTarget,
														VertexFormats.Diffuse | VertexFormats.Xyz,
														1,
														null,
														PrimitiveType.LineStrip,
														false);

			((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexCurCercle,
														VertexFormats.Diffuse | VertexFormats.Xyz,
														mCerclePrecision,
														null,
														PrimitiveType.LineStrip,
														false);

			((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexDisplayCenter,
														VertexFormats.Diffuse | VertexFormats.Xyz,
														2,
														null,
														PrimitiveType.TriangleFan,
														false);
		}
		#endregion Public Methods
        #region Protected Methods
        /// <summary>
        /// Only on the thread named "Info" does this create a basic provider through AcqFactory and
        /// set it to receive LVRadarInfoData with 1024 as the second argument; on any other thread
        /// it returns null.
        /// </summary>
        protected override IAcqDataProvider InitializeAcq()
        {
            IBasicAcqDataProvider lAcqDataProvider = null;
            if (Thread.CurrentThread.Name == "Info")
            {
                lAcqDataProvider = (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(RaltaLia.Acq.LVBasicAcqDataProvider), null);
                lAcqDataProvider.InitDataReception(typeof(LVRadarInfoData), 1024);
            }
            return lAcqDataProvider;
        }

        /// <summary>
        /// Ignores calls from other threads and empty batches. It uses only the first element of a
        /// batch to set the PRF title variant, the PRF and Rpm digits, and the status text.
        /// </summary>
        protected override void UpdateData(LVAcqData[] aData)
        {
            if (Thread.CurrentThread.Name == "Info")
            {
                if (aData.Length == 0)
                    return;

                LVPrfMode mode = ((LVRadarInfoData)aData[0]).PrfMode;
                // Compares the enum's name rather than its value. "Staggered" selects title 0, and
                // every other mode selects title 1.
                if (mode.ToString().CompareTo("Staggered") == 0)
                    mInfoText.snt.TitleTextIndexToDraw = 0;
                else
                    mInfoText.snt.TitleTextIndexToDraw = 1;

                // Clearing first stops a shorter number from leaving stale digits behind. For
                // example, after Prf 850 gives [8,5,0], a Prf of 60 becomes [6,0,-1] rather than
                // [6,0,0].
                for (int i = 0; i < mInfoText.snt.PRFDynamicTextIndexToDraw.Length; i++)
                    mInfoText.snt.PRFDynamicTextIndexToDraw[i] = -1;

                for (int i = 0; i < ((LVRadarInfoData)aData[0]).Prf.ToString().Length; i++)
                {
                    // Each character of the decimal text is parsed back to an int and used
                    // directly as the digit mesh index.
                    int lTextIndex = System.Convert.ToInt32(((LVRadarInfoData)aData[0]).Prf.ToString().Substring(i, 1));
                    mInfoText.snt.PRFDynamicTextIndexToDraw[i] = lTextIndex;
                }

                // SPEED digits follow the same clear-then-fill pattern, using Rpm.
                for (int i = 0; i < mInfoText.snt.SPEEDDynamicTextIndexToDraw.Length; i++)
                    mInfoText.snt.SPEEDDynamicTextIndexToDraw[i] = -1;

                for (int i = 0; i < ((LVRadarInfoData)aData[0]).Rpm.ToString().Length; i++)
                {
                    int lTextIndex = System.Convert.ToInt32(((LVRadarInfoData)aData[0]).Rpm.ToString().Substring(i, 1));
                    mInfoText.snt.SPEEDDynamicTextIndexToDraw[i] = lTextIndex;
                }

                // Writing the status only on a change keeps repeated identical frames from
                // rewriting the main form's status text.
                if (mPleaseWaitOld != ((LVRadarInfoData)aData[0]).PleaseWait)
                {
                    mPleaseWaitOld = ((LVRadarInfoData)aData[0]).PleaseWait;
                    LVRadarDisplayMainFrm lDisplayMainFrm = ((LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm);
                    // The main form can be null, in which case the new flag is still recorded but
                    // no status text is set.
                    if (lDisplayMainFrm != null)
                    {
                        // True shows the LKEY_4 text and false shows the LKEY_5 text, both
                        // localized for this assembly.
                        if (((LVRadarInfoData)aData[0]).PleaseWait == true)
                            lDisplayMainFrm.StatusText = LVLanguage.GetText("LKEY_4", Assembly.GetExecutingAssembly());
                        else
                            lDisplayMainFrm.StatusText = LVLanguage.GetText("LKEY_5", Assembly.GetExecutingAssembly());
                    }
                }
            }
        }
        #endregion Protected Methods
        #region Private Methods
        /// <summary>
        /// Dispatches on the sender's Id. Only RangeRings, Range and Azimuth_Speed are handled, and
        /// any other setting is ignored.
        /// </summary>
        protected void OnSettingChanged(object sender, EventArgs args)
		{
            switch (((LVSetting)sender).Id)
            {
			    case (int)LVRadarDisplaySettings.Setting.RangeRings:
				    // A new ring count changes only the scale readout, not the cursor geometry.
				    mRangeRing = ((LVSetting)sender).ToInt();
				    UpdateScaleText();
				    break;
                // A Range change also refreshes the cursor, because OnCurDegRefresh divides the
                // cursor position by the Range setting.
                case (int)LVRadarDisplaySettings.Setting.Range:
                    mRange = ((LVSetting)sender).ToFloat();
				    UpdateScaleText();
				    OnCurDegRefresh(this, null);				
				    break;
                
                case (int)LVRadarDisplaySettings.Setting.Azimuth_Speed:
                    // Only the exact Hide value hides the speed readout; any other value shows it.
                    if ((LVRadarDisplaySettings.ShowHide)((LVSetting)sender).Value == LVRadarDisplaySettings.ShowHide.Hide)
                        showSpeed = false;
                    else
                        showSpeed = true;
                    break;
            }
		}

		/// <summary>
		/// Creates every text mesh, the three vertex buffers (through BuildLayer), the initial
		/// cursor geometry and the initial scale digits. The digit meshes for each readout share
		/// one anchor point and are told apart only by their leading spaces.
		/// </summary>
		private void InitializeLayer(IDrawingEngine aDrawingEngine, int displaySize)
		{
			// Gradation
			for (int i = 0; i < 18; i++)
			{
				// angle sets the label's position and angle2 sets its text. For i = 0, angle2 =
				// 360 − 360 = 0, giving "000" at (cos 90°, sin 90°) × 0.54, at the top. For i = 1,
				// the text is "340", placed at 110°, up and to the left, so the labels count
				// clockwise from the top.
				int angle = i * 20;
				int angle2 = 360 - ((i * 20) == 0 ? 360 : i * 20);
				string gradationText;
				// Pads to three digits; 20 becomes "020", and 0 becomes "000".
				if (angle2 < 10)
					gradationText = "00" + angle2.ToString();
				else if (angle2 < 100)
					gradationText = "0" + angle2.ToString();
				else
					gradationText = angle2.ToString();
				// The small constant offsets shift each label's anchor left and down from the
				// point on the 0.54 radius.
				mInfoText.Gradation[i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
					gradationText,
					System.Drawing.Color.FromArgb(255, 255, 255, 0),
					(float)(Math.Cos(Geometry.DegreeToRadian(90 + angle)) * 0.54f - 0.025f),
					(float)(Math.Sin(Geometry.DegreeToRadian(90 + angle)) * 0.54f - 0.010f));
			}

			// Right info panel sripts
			mInfoText.st.ScaleStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(
												LVLanguage.GetText("LKEY_6", Assembly.GetExecutingAssembly()),
												System.Drawing.Color.FromArgb(255, 0, 255, 0),
												0.250f, -0.53f);
            


			// Three digit positions, each with a mesh for every digit 0–9.
			mInfoText.st.ScaleDynamicText = new Mesh[3][];
			for (int i = 0; i < mInfoText.st.ScaleDynamicText.Length; i++)
			{
				mInfoText.st.ScaleDynamicText[i] = new Mesh[10];
			}
			mInfoText.st.ScaleDynamicTextIndexToDraw = new int[3];

			for (int j = 0; j < mInfoText.st.ScaleDynamicText.Length
						&& j < mInfoText.st.ScaleDynamicTextIndexToDraw.Length; j++)
			{

				for (int i = 0; i < mInfoText.st.ScaleDynamicText[j].Length; i++)
				{
					// Position 0 has the fewest leading spaces and position 2 the most, so digit
					// position 0 is drawn leftmost after the label.
					mInfoText.st.ScaleDynamicText[j][i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
														(j == 1 ? "                " + (i).ToString() : (j == 0 ? "              " + (i).ToString() : "                  " + (i).ToString())),					
														System.Drawing.Color.FromArgb(255, 0, 255, 0),
														0.280f, -0.53f);
				}
				// Each scale position starts hidden; the end of this method fills in the real
				// digits.
				mInfoText.st.ScaleDynamicTextIndexToDraw[j] = -1;
			}

			// Both title variants share one anchor; only the one selected by TitleTextIndexToDraw
			// is drawn.
			mInfoText.snt.TitleText = new Mesh[2];

            mInfoText.snt.TitleText[0] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
												LVLanguage.GetText("LKEY_7", Assembly.GetExecutingAssembly()),
												System.Drawing.Color.FromArgb(255, 0, 255, 0),
												-0.54f, -0.45f);
            mInfoText.snt.TitleText[1] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
												LVLanguage.GetText("LKEY_8", Assembly.GetExecutingAssembly()),
												System.Drawing.Color.FromArgb(255, 0, 255, 0),
												-0.54f, -0.45f);

            // Title 0 is the default until the first UpdateData chooses one from the PRF mode.
            mInfoText.snt.TitleTextIndexToDraw = 0;

			mInfoText.snt.PRFStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(
												LVLanguage.GetText("LKEY_137", Assembly.GetExecutingAssembly()),
												System.Drawing.Color.FromArgb(255, 0, 255, 0),
												-0.54f, -0.5f);
			// PRF digits use the same three-position, ten-digit layout as the scale.
			mInfoText.snt.PRFDynamicText = new Mesh[3][];
			for (int i = 0; i < mInfoText.snt.PRFDynamicText.Length; i++)
			{
				mInfoText.snt.PRFDynamicText[i] = new Mesh[10];
			}
			mInfoText.snt.PRFDynamicTextIndexToDraw = new int[3];

			for (int j = 0; j < mInfoText.snt.PRFDynamicText.Length
						&& j < mInfoText.snt.PRFDynamicTextIndexToDraw.Length; j++)
			{

				for (int i = 0; i < mInfoText.snt.PRFDynamicText[j].Length; i++)
				{
					mInfoText.snt.PRFDynamicText[j][i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
														(j == 1 ? "              " + (i).ToString() : (j == 0 ? "            " + (i).ToString() : "                " + (i).ToString())),	
														System.Drawing.Color.FromArgb(255, 0, 255, 0),
														-0.54f, -0.5f);
				}
				// PRF positions stay hidden until UpdateData receives data.
				mInfoText.snt.PRFDynamicTextIndexToDraw[j] = -1;
			}

            // For an LVRadarDisplayRPAA application no SPEED label is created, so it remains null.
            if (!(LVRadarDisplay.GetApp() is LVRadarDisplayRPAA))
            {
                mInfoText.snt.SPEEDStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(
												LVLanguage.GetText("LKEY_10", Assembly.GetExecutingAssembly()),
												System.Drawing.Color.FromArgb(255, 0, 255, 0),
												-0.54f, -0.53f);
            }
            // The SPEED arrays are allocated in every case, so the bounds checks in Draw and
            // DeleteLayer still find them; for LVRadarDisplayRPAA their entries stay null.
            mInfoText.snt.SPEEDDynamicText = new Mesh[3][];
            for (int i = 0; i < mInfoText.snt.SPEEDDynamicText.Length; i++)
            {
                mInfoText.snt.SPEEDDynamicText[i] = new Mesh[10];
            }
            mInfoText.snt.SPEEDDynamicTextIndexToDraw = new int[3];

            for (int j = 0; j < mInfoText.snt.SPEEDDynamicText.Length
						&& j < mInfoText.snt.SPEEDDynamicTextIndexToDraw.Length; j++)
            {

                for (int i = 0; i < mInfoText.snt.SPEEDDynamicText[j].Length; i++)
                {
                    // The same application-type check skips each SPEED digit mesh.
                    if (!(LVRadarDisplay.GetApp() is LVRadarDisplayRPAA))
                    {
                        mInfoText.snt.SPEEDDynamicText[j][i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
                                                            (j == 1 ? "                  " + (i).ToString() : (j == 0 ? "                " + (i).ToString() : "                    " + (i).ToString())),
                                                            System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                            -0.54f, -0.53f);
                    }
                }
                // SPEED positions start hidden, like PRF.
                mInfoText.snt.SPEEDDynamicTextIndexToDraw[j] = -1;
            }

			



			// Cursor Panel Texts
			mInfoText.cpt.TitleText = ((I3DDrawingEngine)aDrawingEngine).CreateText(
													LVLanguage.GetText("LKEY_11", Assembly.GetExecutingAssembly()),
													System.Drawing.Color.FromArgb(255, 0, 255, 0),
													0.320f, 0.530f);

			// The R label and its digits share the 0.320, 0.500 anchor.
			mInfoText.cpt.RStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(
													LVLanguage.GetText("LKEY_138", Assembly.GetExecutingAssembly()),
													System.Drawing.Color.FromArgb(255, 0, 255, 0),
													0.320f, 0.500f);

			mInfoText.cpt.RDynamicText = new Mesh[3][];
			for (int i = 0; i < mInfoText.cpt.RDynamicText.Length; i++)
			{
				mInfoText.cpt.RDynamicText[i] = new Mesh[10];
			}
			mInfoText.cpt.RDynamicTextIndexToDraw = new int[3];

			for (int j = 0; j < mInfoText.cpt.RDynamicText.Length
						&& j < mInfoText.cpt.RDynamicTextIndexToDraw.Length; j++)
			{

				for (int i = 0; i < mInfoText.cpt.RDynamicText[j].Length; i++)
				{
					mInfoText.cpt.RDynamicText[j][i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
														(j == 1 ? "          " + (i).ToString() : (j == 0 ? "        " + (i).ToString() : "            " + (i).ToString())),
														System.Drawing.Color.FromArgb(255, 0, 255, 0),
														0.320f, 0.500f);
				}
				mInfoText.cpt.RDynamicTextIndexToDraw[j] = -1;
			}
			// The R readout starts as a single "0" in position 0.
			mInfoText.cpt.RDynamicTextIndexToDraw[0] = 0;

			// LKEY_139 is used as a format string with "θ" inserted; if GetText returns null, the
			// fallback "{0}" leaves just "θ".
			mInfoText.cpt.ThetaStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(
													string.Format(LVLanguage.GetText("LKEY_139", Assembly.GetExecutingAssembly()) ?? "{0}",
																	"θ"),
													System.Drawing.Color.FromArgb(255, 0, 255, 0),
													0.320f, 0.470f);

			mInfoText.cpt.ThetaDynamicText = new Mesh[3][];
			for (int i = 0; i < mInfoText.cpt.ThetaDynamicText.Length; i++)
			{
				mInfoText.cpt.ThetaDynamicText[i] = new Mesh[10];
			}
			mInfoText.cpt.ThetaDynamicTextIndexToDraw = new int[3];

			for (int j = 0; j < mInfoText.cpt.ThetaDynamicText.Length
						&& j < mInfoText.cpt.ThetaDynamicTextIndexToDraw.Length; j++)
			{

				for (int i = 0; i < mInfoText.cpt.ThetaDynamicText[j].Length; i++)
				{
					mInfoText.cpt.ThetaDynamicText[j][i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(
														(j == 1 ? "          " + (i).ToString() : (j == 0 ? "        " + (i).ToString() : "            " + (i).ToString())),
														System.Drawing.Color.FromArgb(255, 0, 255, 0),
														0.320f, 0.470f);
				}
				mInfoText.cpt.ThetaDynamicTextIndexToDraw[j] = -1;
			}
			// The theta readout starts as a single "0" in position 0.
			mInfoText.cpt.ThetaDynamicTextIndexToDraw[0] = 0;

			// Layers
			BuildLayer();

			// Same Degre-to-direction conversion as in SetCursorCenter, here applied to the newly
			// built buffers.
			float lCurX = (float)Math.Cos(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))));
			float lCurY = (float)Math.Sin(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))));

			RefreshDisplay(lCurX, lCurY, mDrawingEngine);

			// The scale index array is cleared before filling so that a value with fewer digits
			// hides the unused positions.
			for (int i = 0; i < mInfoText.st.ScaleDynamicTextIndexToDraw.Length; i++)
				mInfoText.st.ScaleDynamicTextIndexToDraw[i] = -1;

			// Rounds Range × 100 / RangeRings up. For example, Range 0.5 with 5 rings gives 10,
			// shown as [1,0,-1]; Range 0.4 with 3 rings gives 13.33, shown as 14.
			int lTextToDisplayTotalNb = (int)Math.Ceiling((LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100 / LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].ToInt()));
			string lScaleText = lTextToDisplayTotalNb.ToString();
			for (int i = 0; i < lScaleText.Length; i++)
			{
				int lTextIndex = System.Convert.ToInt32(lScaleText.Substring(i, 1));
				mInfoText.st.ScaleDynamicTextIndexToDraw[i] = lTextIndex;
			}
		}

		/// <summary>
		/// Rewrites the cursor line and circle from the vector (aX, aY). The line runs from the
		/// origin to length 0.5 along that direction when EBL is on. The circle's radius is the
		/// vector's length when VRM is on. Each buffer has its own try block, so a failure on the
		/// line still lets the circle update, and exceptions are only traced.
		/// </summary>
		private void RefreshDisplay(float aX, float aY, IDrawingEngine aDrawingEngine)
		{
			// Target
			try
			{
				if (mLayerVertexCurTarget != null)
				{
					// Locks the whole buffer; the full CPU array is then written from offset 0.
					GraphicsStream graphicsStream = mLayerVertexCurTarget.Lock(0, 0, LockFlags.NoOverwrite);
					mVerticesTarget[0].Color = mCursorTargetColor.ToArgb();
					mVerticesTarget[0].X = 0;
					mVerticesTarget[0].Y = 0;
					mVerticesTarget[0].Z = 0.49996f;

					float lNorm = 0;
					float lEndX = 0;
					float lEndY = 0;
					// With EBL off, the end point stays at (0, 0) and the line has zero length.
					if (mEblOnOff == true)
					{
						// Normalizes so the line always reaches 0.5. For example, (0.3, 0.4) has
						// norm 0.5 and ends at (0.3, 0.4); (0.6, 0.8) also ends at (0.3, 0.4). A
						// zero vector is guarded so no division by zero occurs.
						lNorm = (float)Math.Sqrt(aX * aX + aY * aY); // Norme du vecteur
						if (lNorm == 0)
						{
							lEndX = 0;
							lEndY = 0;
						}
						else
						{
							lEndX = aX / lNorm * 0.5f;
							lEndY = aY / lNorm * 0.5f;
						}
					}
					mVerticesTarget[1].Color = mCursorTargetColor.ToArgb();
					mVerticesTarget[1].X = lEndX;
					mVerticesTarget[1].Y = lEndY;
					mVerticesTarget[1].Z = 0.49996f;
					graphicsStream.Write(mVerticesTarget);
					mLayerVertexCurTarget.Unlock();
				}
			}
			catch (Exception exception)
			{
                Trace.WriteLine(exception.Message);
			}

			// Target Cercle
			try
			{
				if (mLayerVertexCurCercle != null)
				{
					GraphicsStream graphicsStream = mLayerVertexCurCercle.Lock(0, 0, LockFlags.NoOverwrite);
					// The loop is inclusive, writing mCerclePrecision + 1 vertices. The angle uses
					// integer arithmetic: with 128 segments, i = 1 gives 2° and i = 3 gives 8°.
					// The last vertex, at i = 128, gives exactly 360°, so the strip closes onto
					// the first vertex.
					for (int i = 0; i <= mCerclePrecision; i++)
					{
						mVerticesTargetCercle[i].Color = mCursorTargetColor.ToArgb();
						if (mVrmOnOff == true)
						{
							// The radius is the length of (aX, aY), so the circle passes through
							// the cursor point.
							mVerticesTargetCercle[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(i * 360 / mCerclePrecision))
																	* Math.Sqrt(aX * aX + aY * aY));
							mVerticesTargetCercle[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(i * 360 / mCerclePrecision))
																	* Math.Sqrt(aX * aX + aY * aY));
						}
						else
						{
							// With VRM off, every vertex sits at the origin and the circle draws
							// nothing visible.
							mVerticesTargetCercle[i].X = 0;
							mVerticesTargetCercle[i].Y = 0;
						}
						mVerticesTargetCercle[i].Z = 0.49996f;
					}
					graphicsStream.Write(mVerticesTargetCercle);
					mLayerVertexCurCercle.Unlock();
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLine(exception.Message);
			}
		}

		/// <summary>
		/// Chooses the buffer usage flags first, then builds the target line (which also builds the
		/// circle) and the center square.
		/// </summary>
		private void BuildLayer()
		{
			mUsage = Usage.WriteOnly | Usage.Dynamic;
			
			// A device that uses software vertex processing also needs SoftwareProcessing on its
			// buffers.
			if (mDevice.CreationParameters.Behavior.SoftwareVertexProcessing)
			{
				mUsage |= Microsoft.DirectX.Direct3D.Usage.SoftwareProcessing;
			}
			BuildTarget();
			BuildCenter();
		}

		/// <summary>
		/// Creates the two-vertex line with both ends at the origin; the first RefreshDisplay sets
		/// the real end point.
		/// </summary>
		private void BuildTarget()
		{
			mLayerVertexCurTarget = new VertexBuffer(typeof(CustomVertex.PositionColored),
                                                            2,
                                                            ((I3DDrawingEngine)mDrawingEngine).GetDevice(),
                                                            mUsage,
                                                            VertexFormats.Diffuse | VertexFormats.Xyz,
                                                            Pool.Default);

			GraphicsStream graphicsStream = mLayerVertexCurTarget.Lock(0, 0, LockFlags.NoOverwrite);
			mVerticesTarget = new CustomVertex.PositionColored[2];
			mVerticesTarget[0].Color = mCursorTargetColor.ToArgb();
			mVerticesTarget[0].X = 0;
			mVerticesTarget[0].Y = 0;
			mVerticesTarget[0].Z = 0.49996f;
			mVerticesTarget[1].Color = mCursorTargetColor.ToArgb();
			mVerticesTarget[1].X = 0;
			mVerticesTarget[1].Y = 0;
			mVerticesTarget[1].Z = 0.49996f;
			graphicsStream.Write(mVerticesTarget);
			mLayerVertexCurTarget.Unlock();

			BuildTargetCercle();
		}

		/// <summary>
		/// The initial vertices step by i × 360 / 12, that is 30° each, so the 129 points go around
		/// the small mCercleRayon circle many times. InitializeLayer replaces them right after
		/// BuildLayer by calling RefreshDisplay.
		/// </summary>
		private void BuildTargetCercle()
		{
			mLayerVertexCurCercle = new VertexBuffer(typeof(CustomVertex.PositionColored),
                                                            mCerclePrecision + 1,
                                                            ((I3DDrawingEngine)mDrawingEngine).GetDevice(),
                                                            mUsage,
                                                            VertexFormats.Diffuse | VertexFormats.Xyz,
                                                            Pool.Default);

			GraphicsStream graphicsStream = mLayerVertexCurCercle.Lock(0, 0, LockFlags.NoOverwrite);
			mVerticesTargetCercle = new CustomVertex.PositionColored[mCerclePrecision + 1];
			for (int i = 0; i <= mCerclePrecision; i++)
			{
				mVerticesTargetCercle[i].Color = mCursorTargetColor.ToArgb();
				mVerticesTargetCercle[i].X = (float)(Math.Cos(Geometry.DegreeToRadian(i * 360 / 12))
														* mCercleRayon);
				mVerticesTargetCercle[i].Y = (float)(Math.Sin(Geometry.DegreeToRadian(i * 360 / 12))
														* mCercleRayon);
				mVerticesTargetCercle[i].Z = 0.49996f;
			}
			graphicsStream.Write(mVerticesTargetCercle);
			mLayerVertexCurCercle.Unlock();
		}

		/// <summary>
		/// Writes a square with a half-side of 0.007 in the order top-left, top-right,
		/// bottom-right, bottom-left. Draw renders it as a fan of two triangles, (0,1,2) and
		/// (0,2,3).
		/// </summary>
		private void BuildCenter()
		{
			mLayerVertexDisplayCenter = new VertexBuffer(typeof(CustomVertex.PositionColored),
                                                            4,
                                                            ((I3DDrawingEngine)mDrawingEngine).GetDevice(),
                                                            mUsage,
                                                            VertexFormats.Diffuse | VertexFormats.Xyz,
                                                            Pool.Default);

			GraphicsStream graphicsStream = mLayerVertexDisplayCenter.Lock(0, 0, LockFlags.NoOverwrite);
			mVerticesCenter = new CustomVertex.PositionColored[4];
			mVerticesCenter[0].Color = mCenterColor.ToArgb();
			mVerticesCenter[0].X = -0.007f;
			mVerticesCenter[0].Y = 0.007f;
			mVerticesCenter[0].Z = 0.49996f;

			mVerticesCenter[1].Color = mCenterColor.ToArgb();
			mVerticesCenter[1].X = 0.007f;
			mVerticesCenter[1].Y = 0.007f;
			mVerticesCenter[1].Z = 0.49996f;

			mVerticesCenter[2].Color = mCenterColor.ToArgb();
			mVerticesCenter[2].X = 0.007f;
			mVerticesCenter[2].Y = -0.007f;
			mVerticesCenter[2].Z = 0.49996f;

			mVerticesCenter[3].Color = mCenterColor.ToArgb();
			mVerticesCenter[3].X = -0.007f;
			mVerticesCenter[3].Y = -0.007f;
			mVerticesCenter[3].Z = 0.49996f;
			graphicsStream.Write(mVerticesCenter);
			mLayerVertexDisplayCenter.Unlock();
		}

		/// <summary>
		/// Takes degrees and converts them to radians before the cosine; for example, 90 gives
		/// cos(π/2) = 0.
		/// </summary>
		private double Cosinus(double iAngle)
		{
			return Math.Cos(iAngle * 2 * Math.PI / 360);
		}
		/// <summary>
		/// Degree-based sine; for example, 90 gives sin(π/2) = 1.
		/// </summary>
		private double Sinus(double iAngle)
		{
			return Math.Sin(iAngle * 2 * Math.PI / 360);
		}

		/// <summary>
		/// Uses the same formula as the end of InitializeLayer but takes the cached mRange and
		/// mRangeRing. It is called whenever either setting changes.
		/// </summary>
		private void UpdateScaleText()
		{
			for (int i = 0; i < mInfoText.st.ScaleDynamicTextIndexToDraw.Length; i++)
				mInfoText.st.ScaleDynamicTextIndexToDraw[i] = -1;

			// With mRange 1.5 and mRangeRing 4, 150 / 4 = 37.5 rounds up to 38, shown as [3,8,-1].
			int lTextToDisplayTotalNb = (int)Math.Ceiling((mRange * 100 / mRangeRing));
            string lScaleText = lTextToDisplayTotalNb.ToString();
			for (int i = 0; i < lScaleText.Length; i++)
			{
				int lTextIndex = System.Convert.ToInt32(lScaleText.Substring(i, 1));
				mInfoText.st.ScaleDynamicTextIndexToDraw[i] = lTextIndex;
			}
		}
		/// <summary>
		/// Reads the Ebl and Vrm settings. Only 0 or 1 changes a flag, and any other value leaves
		/// it as it was. Each recognized value triggers a refresh, so one event can refresh the
		/// cursor twice.
		/// </summary>
		private void OnCurDegOnOff(object sender, EventArgs e)
		{
			if (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Ebl].ToInt() == 0)
			{
				mEblOnOff = false;
				OnCurDegRefresh(this, null);
			}
			else if (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Ebl].ToInt() == 1)
			{
				mEblOnOff = true;
				OnCurDegRefresh(this, null);
			}
			if (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Vrm].ToInt() == 0)
			{
				mVrmOnOff = false;
				OnCurDegRefresh(this, null);
			}
			else if (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Vrm].ToInt() == 1)
			{
				mVrmOnOff = true;
				OnCurDegRefresh(this, null);
			}
		}

		/// <summary>
		/// Updates the R readout from the panel's Rayon and the theta readout from Degre, then
		/// scales the cursor point into display units and redraws the line and circle. For example,
		/// with Range 0.5, Rayon 45 and Degre 90, the R readout is round(45 / 0.9) = 50. The point
		/// is 45 × 0.5 / 50 = 0.45 along x, and 0.45 / 0.9 = 0.5, giving a circle radius of 0.5.
		/// </summary>
		private void OnCurDegRefresh(object sender, EventArgs e)
		{
			float lX = 0;
			float lY = 0;

			
			if (mVrmOnOff == true)
			{
				// Clears all R positions so a shorter number leaves no stale digits.
				for (int i = 0; i < mInfoText.cpt.RDynamicTextIndexToDraw.Length; i++)
					mInfoText.cpt.RDynamicTextIndexToDraw[i] = -1;

				// R is Rayon divided by 0.9, the same divisor applied to the cursor position
				// below.
				int lTextToDisplayTotalNb = (int)Math.Round((mPanel.Rayon / 0.9f));
				string lScaleText = lTextToDisplayTotalNb.ToString();
				for (int i = 0; i < lScaleText.Length; i++)
				{
					int lTextIndex = System.Convert.ToInt32(lScaleText.Substring(i, 1));
					mInfoText.cpt.RDynamicTextIndexToDraw[i] = lTextIndex;
				}
			
			}
			else
			{
				// With VRM off, the R readout is hidden entirely.
				mInfoText.cpt.RDynamicTextIndexToDraw[0] = -1;
				mInfoText.cpt.RDynamicTextIndexToDraw[1] = -1;
				mInfoText.cpt.RDynamicTextIndexToDraw[2] = -1;
			}

			if (mEblOnOff == true)
			{
				for (int i = 0; i < mInfoText.cpt.ThetaDynamicTextIndexToDraw.Length; i++)
					mInfoText.cpt.ThetaDynamicTextIndexToDraw[i] = -1;

				// Theta is Degre rounded to a whole number and shown digit by digit.
				int lTextToDisplayTotalNb = (int)Math.Round((mPanel.Degre));
				string lScaleText = lTextToDisplayTotalNb.ToString();
				for (int i = 0; i < lScaleText.Length; i++)
				{
					int lTextIndex = System.Convert.ToInt32(lScaleText.Substring(i, 1));
					mInfoText.cpt.ThetaDynamicTextIndexToDraw[i] = lTextIndex;
				}
			}
			else
			{
				// With EBL off, the theta readout is hidden entirely.
				mInfoText.cpt.ThetaDynamicTextIndexToDraw[0] = -1;
				mInfoText.cpt.ThetaDynamicTextIndexToDraw[1] = -1;
				mInfoText.cpt.ThetaDynamicTextIndexToDraw[2] = -1;
			}

			
			// Scales the unit direction by Rayon and by 0.5 / (Range × 100), so the radius grows
			// with Rayon and shrinks as Range grows.
			lX = (float)(Math.Cos(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))))
				* mPanel.Rayon) * (0.5f / (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100));

			lY = (float)(Math.Sin(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))))
				* mPanel.Rayon) * (0.5f / (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100));

			lX = lX / 0.9f;
			lY = lY / 0.9f;
			// When Rayon is 0, the point would be (0, 0) and the line would lose its heading. The
			// unit direction is passed instead, so a VRM circle then gets radius 1.
			if (lX == 0 && lY == 0)
			{
				lX = (float)Math.Cos(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))));
				lY = (float)Math.Sin(Geometry.DegreeToRadian(Math.Abs(360 - (mPanel.Degre - 90))));
			}
			RefreshDisplay(lX, lY, mDrawingEngine);
		}

        /// <summary>
        /// Recreates only the meshes whose text comes from LVLanguage, using the same colours and
        /// anchors as InitializeLayer. Digit meshes and compass gradations are left unchanged.
        /// </summary>
        private void OnTranslate(object sender, EventArgs e)
        {
            // Right info panel sripts
            mInfoText.st.ScaleStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_6", Assembly.GetExecutingAssembly()),
                                                                                          System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                                                          0.250f, -0.53f);


            // Both title variants are rebuilt, so switching the PRF mode later still shows the
            // translated text.
            mInfoText.snt.TitleText[0] = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_7", Assembly.GetExecutingAssembly()),
                                                                                                System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                                                                -0.54f, -0.45f);

            mInfoText.snt.TitleText[1] = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_8", Assembly.GetExecutingAssembly()),
																								System.Drawing.Color.FromArgb(255, 0, 255, 0),
																								-0.54f, -0.45f);
             
            // As in InitializeLayer, no SPEED label is built for an LVRadarDisplayRPAA
            // application.
            if (!(LVRadarDisplay.GetApp() is LVRadarDisplayRPAA))
            {
                mInfoText.snt.SPEEDStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_10", Assembly.GetExecutingAssembly()),
                                                                      System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                                      -0.54f, -0.53f);
            }
            // Cursor Panel Texts
            mInfoText.cpt.TitleText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_11", Assembly.GetExecutingAssembly()),
                                                                                    System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                                                    0.320f, 0.530f);

            // The PRF label is rebuilt at the same anchor as its digit meshes.
            mInfoText.snt.PRFStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_137", Assembly.GetExecutingAssembly()),
                                                                                        System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                                                        -0.54f, -0.5f);

            // The R label keeps the 0.320, 0.500 anchor that its digit meshes share.
            mInfoText.cpt.RStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_138", Assembly.GetExecutingAssembly()),
                                                                                    System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                                                    0.320f, 0.500f);
            // Uses the same null fallback to "{0}" as InitializeLayer, so the label shows at least
            // "θ".
            mInfoText.cpt.ThetaStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(string.Format(LVLanguage.GetText("LKEY_139", Assembly.GetExecutingAssembly()) ?? "{0}", "θ"),
                                                                                   System.Drawing.Color.FromArgb(255, 0, 255, 0),
                                                                                   0.320f, 0.470f);
        }
		#endregion
	}
}
