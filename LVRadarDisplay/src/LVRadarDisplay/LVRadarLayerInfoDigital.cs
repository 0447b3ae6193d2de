/*
 * Draws the radar display's text and marker overlay: eighteen bearing labels around the edge, a
 * range-scale readout, an alarm counter, the PRF mode with PRF and rotation-speed values, and the
 * cursor's R and θ readout. It also draws a cursor cross and circle, a centre square and an
 * optional translucent sector wedge. Each changing number is shown by picking, for each digit
 * position, one of ten meshes built ahead of time, so an update only rewrites small index arrays
 * and never creates text. Those arrays are filled from acquisition data (handled by the current
 * thread's name, "Info" or "AlarmCounter"), from setting-change events and from the panel's cursor
 * event. Draw reads them together with vertex buffers that BuildLayer creates and the Refresh
 * methods rewrite in place.
 */
using System.Reflection;
using RaltaLia.Acq;
using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;
using RaltaLia.Localization;
using RaltaLia.SyriLio.BeldaVia.Data;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace RaltaLia.SyriLio.LVRadarDisplay;

/// <summary>
/// The two names given to the base constructor are the same strings that InitializeAcq and
/// UpdateData compare against the current thread's name, so renaming one side drops that data path
/// without an error.
/// </summary>
public class LVRadarLayerInfoDigital : LVRadarLayerAcq
{
	/// <summary>
	/// Cursor readout: a title, the R label with three digit positions and the θ label with three
	/// digit positions. Each Dynamic array is indexed [position][digit], and the matching
	/// IndexToDraw entry holds the digit to show at that position, or -1 to show nothing there.
	/// </summary>
	private struct CursorPosText
	{
		public Mesh TitleText;

		public Mesh RStaticText;

		public Mesh[][] RDynamicText;

		/// <summary>
		/// Digits fill positions left to right from the value's decimal text, so 45 becomes {4, 5,
		/// -1} and the last position stays hidden.
		/// </summary>
		public int[] RDynamicTextIndexToDraw;

		public Mesh ThetaStaticText;

		public Mesh[][] ThetaDynamicText;

		public int[] ThetaDynamicTextIndexToDraw;
	}

	/// <summary>
	/// PRF block: TitleText holds two alternative headings and TitleTextIndexToDraw picks one of
	/// them. PRF and SPEED use the same [position][digit] scheme, with three positions each.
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
	/// Range-scale readout with up to three digits of the per-ring distance.
	/// </summary>
	private struct ScaleText
	{
		public Mesh ScaleStaticText;

		public Mesh[][] ScaleDynamicText;

		public int[] ScaleDynamicTextIndexToDraw;
	}

	/// <summary>
	/// Alarm counter: two fixed labels and four digit positions.
	/// </summary>
	private struct AlarmCountText
	{
		public Mesh AlarmStaticText;

		public Mesh UnitStaticText;

		public Mesh[][] AlarmDynamicText;

		public int[] AlarmDynamicTextIndexToDraw;
	}

	private struct InfoText
	{
		/// <summary>
		/// Equals the number of alarm digit positions, which InitializeLayer, Draw, UpdateData and
		/// OnTranslate write as the literal 4.
		/// </summary>
		public const int NB_ALARM_DIGIT = 4;

		/// <summary>
		/// Eighteen bearing labels, one every 20 degrees.
		/// </summary>
		public Mesh[] Gradation;

		public CursorPosText cpt;

		public StaggeredNormalText snt;

		public ScaleText st;

		public AlarmCountText act;
	}

	/// <summary>
	/// Mirrors the AlarmCounter setting. While it is false, Draw skips the alarm digits but still
	/// draws the alarm labels.
	/// </summary>
	protected bool mbAlarmCountEnabled;

	private Device mDevice;

	private IDrawingEngine mDrawingEngine;

	/// <summary>
	/// Holds every text mesh of the layer. It is a struct, so its sub-structs are changed in place
	/// through this field.
	/// </summary>
	private InfoText mInfoText;

	private System.Resources.ResourceManager resourceManager;

	/// <summary>
	/// Cursor cross: 12 vertices forming four thin triangles.
	/// </summary>
	private VertexBuffer mLayerVertexCurTarget;

	/// <summary>
	/// Cursor circle: mCerclePrecision + 1 points drawn as a closed line strip.
	/// </summary>
	private VertexBuffer mLayerVertexCurCercle;

	/// <summary>
	/// Centre marker: a 4-vertex square.
	/// </summary>
	private VertexBuffer mLayerVertexDisplayCenter;

	/// <summary>
	/// Data-monitor wedge, drawn as a triangle fan.
	/// </summary>
	private VertexBuffer mLayerVertexDMSector;

	/// <summary>
	/// Two-point line through the middle of the wedge.
	/// </summary>
	private VertexBuffer mLayerVertexDMLine;

	/// <summary>
	/// Usage flags chosen in BuildLayer and shared by every buffer it creates.
	/// </summary>
	private Usage mUsage;

	/// <summary>
	/// CPU-side copies of the buffer contents. The Refresh methods edit these copies and then write
	/// the whole array into the locked buffer.
	/// </summary>
	private CustomVertex.PositionColored[] mVerticesTarget;

	private CustomVertex.PositionColored[] mVerticesTargetCercle;

	private CustomVertex.PositionColored[] mVerticesCenter;

	private CustomVertex.PositionColored[] mVerticesDMSector;

	private CustomVertex.PositionColored[] mVerticesDMLine;

	/// <summary>
	/// Number of line segments in the cursor circle.
	/// </summary>
	private int mCerclePrecision = 12;

	/// <summary>
	/// Radius of the cursor circle and length of each cross arm (1/64). It is in the same display
	/// units in which the wedge radius is 0.5.
	/// </summary>
	private float mCercleRayon = 0.015625f;

	/// <summary>
	/// Vertex count of the wedge: one centre point plus seven rim points 1 degree apart, which
	/// gives a 6-degree arc.
	/// </summary>
	private int mDMSectorPrecision = 8;

	private System.Drawing.Color mCenterColor;

	private System.Drawing.Color mCursorTargetColor;

	private LVRadarDisplayPanel mPanel;

	/// <summary>
	/// Cached setting values used by UpdateScaleText and kept current by OnSettingChanged.
	/// </summary>
	private int mRangeRing;

	private float mRange;

	/// <summary>
	/// Sector index from the latest Info packet. It lies between 0 and 1023 while the wedge is
	/// shown and is 0 otherwise.
	/// </summary>
	private int mDataMonitorSector;

	private bool mDataMonitorShow;

	private System.Drawing.Color mDMSectorColor;

	private System.Drawing.Color mDMLineColor;

	/// <summary>
	/// Last PleaseWait value seen, so the status text and layer resets run only when it changes. It
	/// starts false, so an initial false value does nothing.
	/// </summary>
	protected bool mPleaseWaitOld;

	/// <summary>
	/// The device and the panel both come from the same engine object, so that object must be both
	/// an LVRadarDisplayPanel and an I3DDrawingEngine or the casts throw. mDevice, mDrawingEngine
	/// and mPanel must be set before InitializeLayer runs, because BuildLayer reads mDevice and the
	/// buffer builders use mDrawingEngine.
	/// </summary>
	public LVRadarLayerInfoDigital(IDrawingEngine aDrawingEngine)
		: base(new string[2] { "Info", "AlarmCounter" })
	{
		mCenterColor = System.Drawing.Color.FromArgb(255, 255, 0);
		mCursorTargetColor = System.Drawing.Color.FromArgb(255, 255, 0);
		// Alpha values of 75 and 150 make the wedge and its centre line translucent, with the line
		// the more opaque of the two.
		mDMSectorColor = System.Drawing.Color.FromArgb(75, 228, 0, 50);
		mDMLineColor = System.Drawing.Color.FromArgb(150, 255, 0, 64);
		LVRadarDisplayPanel displayPanel = (LVRadarDisplayPanel)aDrawingEngine;
		mDevice = ((I3DDrawingEngine)aDrawingEngine).GetDevice();
		mDrawingEngine = aDrawingEngine;
		mPanel = (LVRadarDisplayPanel)aDrawingEngine;
		mInfoText.cpt = default(CursorPosText);
		mInfoText.snt = default(StaggeredNormalText);
		mInfoText.st = default(ScaleText);
		// Eighteen slots, one for each 20-degree bearing label.
		mInfoText.Gradation = new Mesh[18];
		mInfoText.act = default(AlarmCountText);
		resourceManager = new System.Resources.ResourceManager("RaltaLia.LVRts.LVRadarDisplay.LVRadarDisplay", GetType().Assembly);
		// Each CurDegRefresh event re-reads the panel's Rayon and Degre to update the R and θ
		// digits and move the cursor.
		mPanel.CurDegRefresh += OnCurDegRefresh;
		// All meshes and buffers exist before the cached range values below are read.
		// InitializeLayer reads the Range and RangeRings settings directly for the scale text.
		InitializeLayer(aDrawingEngine, displayPanel.ClientSize.Height);
		mRangeRing = LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].ToInt();
		mRange = LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat();
		// One handler serves all three settings and tells them apart by the sender's Id.
		LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].SettingChanged += OnSettingChanged;
		LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].SettingChanged += OnSettingChanged;
		LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.AlarmCounter].SettingChanged += OnSettingChanged;
		if ((YesNoEnum)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.AlarmCounter].Value == YesNoEnum.Yes)
		{
			mbAlarmCountEnabled = true;
		}
		else
		{
			mbAlarmCountEnabled = false;
		}
		// On a language change, OnTranslate rebuilds the static labels.
		LVLanguage.Translate += OnTranslate;
	}

	/// <summary>
	/// Disposes every vertex buffer and text mesh and sets each reference to null after disposal,
	/// so a repeated call finds nothing left to release. The outer mesh arrays stay allocated with
	/// null slots until InitializeLayer replaces them.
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
		if (mLayerVertexDMSector != null)
		{
			mLayerVertexDMSector.Dispose();
			mLayerVertexDMSector = null;
		}
		if (mLayerVertexDMLine != null)
		{
			mLayerVertexDMLine.Dispose();
			mLayerVertexDMLine = null;
		}
		// The Gradation array itself is kept. Draw skips null entries, so these labels simply
		// vanish until they are rebuilt.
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
		// Jagged digit arrays are walked position by position, then digit by digit. This relies on
		// every inner array being non-null, which InitializeLayer ensures.
		if (mInfoText.act.AlarmDynamicText != null)
		{
			for (int i = 0; i < mInfoText.act.AlarmDynamicText.Length; i++)
			{
				for (int j = 0; j < mInfoText.act.AlarmDynamicText[i].Length; j++)
				{
					if (mInfoText.act.AlarmDynamicText[i][j] != null)
					{
						mInfoText.act.AlarmDynamicText[i][j].Dispose();
						mInfoText.act.AlarmDynamicText[i][j] = null;
					}
				}
			}
		}
		if (mInfoText.act.AlarmStaticText != null)
		{
			mInfoText.act.AlarmStaticText.Dispose();
			mInfoText.act.AlarmStaticText = null;
		}
		if (mInfoText.act.UnitStaticText != null)
		{
			mInfoText.act.UnitStaticText.Dispose();
			mInfoText.act.UnitStaticText = null;
		}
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
	/// Rebuilds all meshes and buffers. Every digit index is reset, so PRF, speed and alarm digits
	/// stay hidden until the next acquisition update, R and θ show 0, the scale is recomputed from
	/// the settings and the cursor returns to the centre.
	/// </summary>
	public override void RecreateLayer()
	{
		InitializeLayer(mDrawingEngine, mPanel.ClientSize.Height);
	}

	/// <summary>
	/// Shows R and θ as a single 0, sets the panel's cursor values to zero and redraws the cross
	/// and circle at the origin. It needs InitializeLayer to have run first, because it writes into
	/// the index arrays and buffers that InitializeLayer creates.
	/// </summary>
	public void SetCursorCenter()
	{
		mInfoText.cpt.RDynamicTextIndexToDraw[0] = 0;
		mInfoText.cpt.RDynamicTextIndexToDraw[1] = -1;
		mInfoText.cpt.RDynamicTextIndexToDraw[2] = -1;
		mInfoText.cpt.ThetaDynamicTextIndexToDraw[0] = 0;
		mInfoText.cpt.ThetaDynamicTextIndexToDraw[1] = -1;
		mInfoText.cpt.ThetaDynamicTextIndexToDraw[2] = -1;
		mPanel.Rayon = 0f;
		mPanel.Degre = 0f;
		RefreshDisplay(0f, 0f, mDrawingEngine);
	}

	/// <summary>
	/// Text meshes are drawn only after the panel reports BeginSceneCalled; the geometry is
	/// rendered in either case. The primitive counts match the buffers: 4 triangles from the 12
	/// cross vertices, mCerclePrecision segments from the mCerclePrecision + 1 circle points, and 2
	/// fan triangles from the 4 centre vertices.
	/// </summary>
	public override void Draw(IDrawingEngine aDrawingEngine)
	{
		if (((LVRadarDisplayPanel)mDrawingEngine).BeginSceneCalled)
		{
			for (int i = 0; i < mInfoText.Gradation.Length; i++)
			{
				if (mInfoText.Gradation[i] != null)
				{
					((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.Gradation[i]);
				}
			}
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.st.ScaleStaticText);
			// Each position shows at most one mesh: the digit stored for that position. A position
			// is skipped when its index is -1 or falls outside the 0 to 9 range.
			for (int i = 0; i < mInfoText.st.ScaleDynamicTextIndexToDraw.Length && i < mInfoText.st.ScaleDynamicText.Length; i++)
			{
				if (mInfoText.st.ScaleDynamicTextIndexToDraw[i] != -1)
				{
					int index = mInfoText.st.ScaleDynamicTextIndexToDraw[i];
					if (mInfoText.st.ScaleDynamicText[i].Length > index && index >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.st.ScaleDynamicText[i][index]);
					}
				}
			}
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.act.AlarmStaticText);
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.act.UnitStaticText);
			// The alarm labels above are drawn regardless of the setting; only the four digit
			// positions depend on it.
			if (mbAlarmCountEnabled)
			{
				for (int i = 0; i < 4; i++)
				{
					if (mInfoText.act.AlarmDynamicTextIndexToDraw[i] != -1)
					{
						int index = mInfoText.act.AlarmDynamicTextIndexToDraw[i];
						if (mInfoText.act.AlarmDynamicText[i].Length > index && index >= 0)
						{
							((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.act.AlarmDynamicText[i][index]);
						}
					}
				}
			}
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.TitleText[mInfoText.snt.TitleTextIndexToDraw]);
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.PRFStaticText);
			// PRF, SPEED, R and θ digits below use the same skip-on-minus-one rule.
			for (int i = 0; i < mInfoText.snt.PRFDynamicTextIndexToDraw.Length && i < mInfoText.snt.PRFDynamicText.Length; i++)
			{
				if (mInfoText.snt.PRFDynamicTextIndexToDraw[i] != -1)
				{
					int index = mInfoText.snt.PRFDynamicTextIndexToDraw[i];
					if (mInfoText.snt.PRFDynamicText[i].Length > index && index >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.PRFDynamicText[i][index]);
					}
				}
			}
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.SPEEDStaticText);
			for (int i = 0; i < mInfoText.snt.SPEEDDynamicTextIndexToDraw.Length && i < mInfoText.snt.SPEEDDynamicText.Length; i++)
			{
				if (mInfoText.snt.SPEEDDynamicTextIndexToDraw[i] != -1)
				{
					int index = mInfoText.snt.SPEEDDynamicTextIndexToDraw[i];
					if (mInfoText.snt.SPEEDDynamicText[i].Length > index && index >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.snt.SPEEDDynamicText[i][index]);
					}
				}
			}
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.TitleText);
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.RStaticText);
			for (int i = 0; i < mInfoText.cpt.RDynamicTextIndexToDraw.Length && i < mInfoText.cpt.RDynamicText.Length; i++)
			{
				if (mInfoText.cpt.RDynamicTextIndexToDraw[i] != -1)
				{
					int index = mInfoText.cpt.RDynamicTextIndexToDraw[i];
					if (mInfoText.cpt.RDynamicText[i].Length > index && index >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.RDynamicText[i][index]);
					}
				}
			}
			((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.ThetaStaticText);
			for (int i = 0; i < mInfoText.cpt.ThetaDynamicTextIndexToDraw.Length && i < mInfoText.cpt.ThetaDynamicText.Length; i++)
			{
				if (mInfoText.cpt.ThetaDynamicTextIndexToDraw[i] != -1)
				{
					int index = mInfoText.cpt.ThetaDynamicTextIndexToDraw[i];
					if (mInfoText.cpt.ThetaDynamicText[i].Length > index && index >= 0)
					{
						((I3DDrawingEngine)aDrawingEngine).DisplayText(mInfoText.cpt.ThetaDynamicText[i][index]);
					}
				}
			}
		}
		// While the wedge is shown, it is rebuilt from mDataMonitorSector on every Draw, so a
		// sector change from UpdateData appears at the next Draw. A fan of 8 vertices yields
		// mDMSectorPrecision - 2 = 6 triangles, and the line strip has one segment.
		if (mDataMonitorShow)
		{
			RefreshDMSector();
			((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexDMSector, CustomVertex.PositionColored.Format, mDMSectorPrecision - 2, null, PrimitiveType.TriangleFan, draw3DElement: true);
			((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexDMLine, CustomVertex.PositionColored.Format, 1, null, PrimitiveType.LineStrip, draw3DElement: true);
		}
		((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexCurTarget, CustomVertex.PositionColored.Format, 4, null, PrimitiveType.TriangleList, draw3DElement: false);
		((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexCurCercle, CustomVertex.PositionColored.Format, mCerclePrecision, null, PrimitiveType.LineStrip, draw3DElement: false);
		((I3DDrawingEngine)aDrawingEngine).Render(mLayerVertexDisplayCenter, CustomVertex.PositionColored.Format, 2, null, PrimitiveType.TriangleFan, draw3DElement: false);
	}

	/// <summary>
	/// Takes degrees: Cosinus(60) converts 60 × 2π / 360 ≈ 1.047 rad and returns 0.5.
	/// </summary>
	protected double Cosinus(double iAngle)
	{
		return System.Math.Cos(iAngle * 2.0 * System.Math.PI / 360.0);
	}

	/// <summary>
	/// Degree counterpart of Cosinus: Sinus(90) returns 1.
	/// </summary>
	protected double Sinus(double iAngle)
	{
		return System.Math.Sin(iAngle * 2.0 * System.Math.PI / 360.0);
	}

	/// <summary>
	/// Creates the data provider for whichever acquisition name matches the current thread. "Info"
	/// receives LVRadarInfoData and "AlarmCounter" receives LVAlarmCountData. Any other thread name
	/// returns null.
	/// </summary>
	protected override IAcqDataProvider InitializeAcq()
	{
		IBasicAcqDataProvider result = null;
		switch (System.Threading.Thread.CurrentThread.Name)
		{
		case "Info":
		{
			result = (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
			result.InitDataReception(typeof(LVRadarInfoData), 1024);
			break;
		}
		case "AlarmCounter":
		{
			result = (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
			result.InitDataReception(typeof(LVAlarmCountData), 1);
			break;
		}
		}
		return result;
	}

	/// <summary>
	/// Both branches read only aData[0]; any further entries in the batch are ignored.
	/// </summary>
	protected override void UpdateData(LVAcqData[] aData)
	{
		switch (System.Threading.Thread.CurrentThread.Name)
		{
		case "Info":
			// An empty Info batch changes nothing, so the previous digits and wedge stay on
			// screen.
			if (aData.Length == 0)
			{
				break;
			}
			// A sector value outside 0 to 1023 hides the wedge; a value in that range shows the
			// wedge starting at that sector.
			if (((LVRadarInfoData)aData[0]).DataMonitorSector < 0 || ((LVRadarInfoData)aData[0]).DataMonitorSector > 1023)
			{
				mDataMonitorSector = 0;
				mDataMonitorShow = false;
			}
			else
			{
				mDataMonitorSector = ((LVRadarInfoData)aData[0]).DataMonitorSector;
				mDataMonitorShow = true;
			}
			// Title 0 is shown when the PRF mode's text compares equal to "Staggered", and title 1
			// for every other mode.
			if (((LVRadarInfoData)aData[0]).PrfMode.ToString().CompareTo("Staggered") == 0)
			{
				mInfoText.snt.TitleTextIndexToDraw = 0;
			}
			else
			{
				mInfoText.snt.TitleTextIndexToDraw = 1;
			}
			// Positions are cleared first so that a shorter value leaves no stale digits. For
			// example, Prf 850 gives {8, 5, 0}, and a following Prf 95 gives {9, 5, -1}.
			for (int i = 0; i < mInfoText.snt.PRFDynamicTextIndexToDraw.Length; i++)
			{
				mInfoText.snt.PRFDynamicTextIndexToDraw[i] = -1;
			}
			for (int i = 0; i < ((LVRadarInfoData)aData[0]).Prf.ToString().Length; i++)
			{
				int digit = System.Convert.ToInt32(((LVRadarInfoData)aData[0]).Prf.ToString().Substring(i, 1));
				mInfoText.snt.PRFDynamicTextIndexToDraw[i] = digit;
			}
			for (int i = 0; i < mInfoText.snt.SPEEDDynamicTextIndexToDraw.Length; i++)
			{
				mInfoText.snt.SPEEDDynamicTextIndexToDraw[i] = -1;
			}
			// Speed digits come from Rpm by the same scheme: 12 gives {1, 2, -1}.
			for (int i = 0; i < ((LVRadarInfoData)aData[0]).Rpm.ToString().Length; i++)
			{
				int digit = System.Convert.ToInt32(((LVRadarInfoData)aData[0]).Rpm.ToString().Substring(i, 1));
				mInfoText.snt.SPEEDDynamicTextIndexToDraw[i] = digit;
			}
			// When waiting starts, the status bar shows the LKEY_4 text and the MTD and
			// Surveillance layers are reset; when waiting ends, it shows LKEY_5. If the main form
			// is null nothing is shown, but mPleaseWaitOld has already taken the new value, so
			// that change is not acted on later.
			if (mPleaseWaitOld != ((LVRadarInfoData)aData[0]).PleaseWait)
			{
				mPleaseWaitOld = ((LVRadarInfoData)aData[0]).PleaseWait;
				LVRadarDisplayMainFrm mainForm = (LVRadarDisplayMainFrm)LVRadarDisplay.GetApp().MainForm;
				if (mainForm != null)
				{
					if (((LVRadarInfoData)aData[0]).PleaseWait)
					{
						mainForm.StatusText = LVLanguage.GetText("LKEY_4", Assembly.GetExecutingAssembly());
						((LVRadarLayerCartesianMTD)mainForm.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Mtd)).ResetDisplay();
						((LVRadarLayerCartesianSurveillance)mainForm.DisplayPanel.LayerManager.GetLayer(LVRadarDisplayLayerManager.Layer.Surveillance)).ResetDisplay();
					}
					else
					{
						mainForm.StatusText = LVLanguage.GetText("LKEY_5", Assembly.GetExecutingAssembly());
					}
				}
			}
			break;
		// Unlike the Info branch, the alarm digits are cleared before the length check, so an
		// empty batch hides the count. A count of 7 gives {7, -1, -1, -1}.
		case "AlarmCounter":
			for (int j = 0; j < 4; j++)
			{
				mInfoText.act.AlarmDynamicTextIndexToDraw[j] = -1;
			}
			if (aData.Length != 0)
			{
				for (int k = 0; k < ((LVAlarmCountData)aData[0]).Count.ToString().Length; k++)
				{
					int digit = System.Convert.ToInt32(((LVAlarmCountData)aData[0]).Count.ToString().Substring(k, 1));
					mInfoText.act.AlarmDynamicTextIndexToDraw[k] = digit;
				}
			}
			break;
		}
	}

	/// <summary>
	/// A Range change also moves the cursor, because OnCurDegRefresh scales the cursor position by
	/// the Range setting. A RangeRings change affects only the scale text.
	/// </summary>
	protected void OnSettingChanged(object sender, System.EventArgs args)
	{
		switch (((LVSetting)sender).Id)
		{
		case (int)LVRadarDisplaySettings.Setting.RangeRings:
		{
			mRangeRing = ((LVSetting)sender).ToInt();
			UpdateScaleText();
			break;
		}
		case (int)LVRadarDisplaySettings.Setting.Range:
		{
			mRange = ((LVSetting)sender).ToFloat();
			UpdateScaleText();
			// Draw is called here with the stored engine, and its text part renders only while
			// BeginSceneCalled is set.
			Draw(mDrawingEngine);
			OnCurDegRefresh(this, null);
			break;
		}
		case (int)LVRadarDisplaySettings.Setting.AlarmCounter:
		{
			if ((YesNoEnum)((LVSetting)sender).Value == YesNoEnum.Yes)
			{
				mbAlarmCountEnabled = true;
			}
			else
			{
				mbAlarmCountEnabled = false;
			}
			break;
		}
		}
	}

	/// <summary>
	/// Creates every text mesh, resets every digit index to hidden, builds the vertex buffers with
	/// the cursor at the centre and fills the scale digits from the current settings. It is called
	/// from the constructor and from RecreateLayer.
	/// </summary>
	private void InitializeLayer(IDrawingEngine aDrawingEngine, int displaySize)
	{
		for (int i = 0; i < mInfoText.Gradation.Length; i++)
		{
			string label;
			// Labels are bearings. i = 0 gives 360 - 360 = 0, shown as "000"; i = 1 gives 340; i =
			// 17 gives 20, shown as "020". Each label sits at 90 + 20·i degrees counter-clockwise
			// from +X on a circle of radius 0.54, so "000" is at the top and bearings grow
			// clockwise.
			int angle = i * 20;
			int value = 360 - ((i * 20 == 0) ? 360 : (i * 20));
			label = ((value < 10) ? ("00" + value) : ((value >= 100) ? value.ToString() : ("0" + value)));
			mInfoText.Gradation[i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(label, System.Drawing.Color.FromArgb(255, 255, 255, 0), (float)(System.Math.Cos(Geometry.DegreeToRadian(90 + angle)) * 0.54000002145767212) - 0.025f, (float)(System.Math.Sin(Geometry.DegreeToRadian(90 + angle)) * 0.54000002145767212) - 0.01f);
		}
		// Static labels sit at fixed display coordinates. Each digit mesh below shares its label's
		// anchor and is pushed to the right by leading spaces.
		mInfoText.st.ScaleStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_6", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.25f, -0.53f);
		mInfoText.st.ScaleDynamicText = new Mesh[3][];
		for (int j = 0; j < mInfoText.st.ScaleDynamicText.Length; j++)
		{
			mInfoText.st.ScaleDynamicText[j] = new Mesh[10];
		}
		mInfoText.st.ScaleDynamicTextIndexToDraw = new int[3];
		for (int k = 0; k < mInfoText.st.ScaleDynamicTextIndexToDraw.Length && k < mInfoText.st.ScaleDynamicText.Length; k++)
		{
			for (int l = 0; l < mInfoText.st.ScaleDynamicText[k].Length; l++)
			{
				// Position 0 gets the fewest leading spaces and position 2 the most, so the three
				// digits of one number line up left to right after the label text.
				mInfoText.st.ScaleDynamicText[k][l] = ((I3DDrawingEngine)aDrawingEngine).CreateText(k switch
				{
					1 => "                " + l, 
					0 => "              " + l, 
					_ => "                  " + l, 
				}, System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.28f, -0.53f);
			}
			mInfoText.st.ScaleDynamicTextIndexToDraw[k] = -1;
		}
		mInfoText.act.AlarmStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_13", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, 0.53f);
		mInfoText.act.UnitStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_14", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, 0.5f);
		mInfoText.act.AlarmDynamicText = new Mesh[4][];
		for (int m = 0; m < 4; m++)
		{
			mInfoText.act.AlarmDynamicText[m] = new Mesh[10];
		}
		mInfoText.act.AlarmDynamicTextIndexToDraw = new int[4];
		for (int n = 0; n < 4; n++)
		{
			for (int i = 0; i < 10; i++)
			{
				// The same padding scheme with four positions: position 3 falls to the default
				// case and gets the most spaces.
				mInfoText.act.AlarmDynamicText[n][i] = ((I3DDrawingEngine)aDrawingEngine).CreateText(((n) switch
				{
					2 => "                            ", 
					1 => "                          ", 
					0 => "                        ", 
					_ => "                              ", 
				}) + i, System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, 0.53f);
			}
			mInfoText.act.AlarmDynamicTextIndexToDraw[n] = -1;
		}
		mInfoText.snt.TitleText = new Mesh[2];
		mInfoText.snt.TitleText[0] = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_7", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.45f);
		mInfoText.snt.TitleText[1] = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_8", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.45f);
		// Title 0 is shown until the first Info packet chooses a title.
		mInfoText.snt.TitleTextIndexToDraw = 0;
		mInfoText.snt.PRFStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_137", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.5f);
		mInfoText.snt.PRFDynamicText = new Mesh[3][];
		for (int position = 0; position < mInfoText.snt.PRFDynamicText.Length; position++)
		{
			mInfoText.snt.PRFDynamicText[position] = new Mesh[10];
		}
		mInfoText.snt.PRFDynamicTextIndexToDraw = new int[3];
		for (int position = 0; position < mInfoText.snt.PRFDynamicText.Length && position < mInfoText.snt.PRFDynamicTextIndexToDraw.Length; position++)
		{
			for (int digit = 0; digit < mInfoText.snt.PRFDynamicText[position].Length; digit++)
			{
				mInfoText.snt.PRFDynamicText[position][digit] = ((I3DDrawingEngine)aDrawingEngine).CreateText((position) switch
				{
					1 => "              " + digit, 
					0 => "            " + digit, 
					_ => "                " + digit, 
				}, System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.5f);
			}
			mInfoText.snt.PRFDynamicTextIndexToDraw[position] = -1;
		}
		mInfoText.snt.SPEEDStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_10", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.53f);
		mInfoText.snt.SPEEDDynamicText = new Mesh[3][];
		for (int position = 0; position < mInfoText.snt.SPEEDDynamicText.Length; position++)
		{
			mInfoText.snt.SPEEDDynamicText[position] = new Mesh[10];
		}
		mInfoText.snt.SPEEDDynamicTextIndexToDraw = new int[3];
		for (int position = 0; position < mInfoText.snt.SPEEDDynamicText.Length && position < mInfoText.snt.SPEEDDynamicTextIndexToDraw.Length; position++)
		{
			for (int digit = 0; digit < mInfoText.snt.SPEEDDynamicText[position].Length; digit++)
			{
				mInfoText.snt.SPEEDDynamicText[position][digit] = ((I3DDrawingEngine)aDrawingEngine).CreateText((position) switch
				{
					1 => "                  " + digit, 
					0 => "                " + digit, 
					_ => "                    " + digit, 
				}, System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.53f);
			}
			mInfoText.snt.SPEEDDynamicTextIndexToDraw[position] = -1;
		}
		mInfoText.cpt.TitleText = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_11", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.53f);
		mInfoText.cpt.RStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(LVLanguage.GetText("LKEY_138", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.5f);
		mInfoText.cpt.RDynamicText = new Mesh[3][];
		for (int position = 0; position < mInfoText.cpt.RDynamicText.Length; position++)
		{
			mInfoText.cpt.RDynamicText[position] = new Mesh[10];
		}
		mInfoText.cpt.RDynamicTextIndexToDraw = new int[3];
		for (int position = 0; position < mInfoText.cpt.RDynamicText.Length && position < mInfoText.cpt.RDynamicTextIndexToDraw.Length; position++)
		{
			for (int digit = 0; digit < mInfoText.cpt.RDynamicText[position].Length; digit++)
			{
				mInfoText.cpt.RDynamicText[position][digit] = ((I3DDrawingEngine)aDrawingEngine).CreateText((position) switch
				{
					1 => "          " + digit, 
					0 => "        " + digit, 
					_ => "            " + digit, 
				}, System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.5f);
			}
			mInfoText.cpt.RDynamicTextIndexToDraw[position] = -1;
		}
		// R shows a single 0 until the cursor event supplies a value.
		mInfoText.cpt.RDynamicTextIndexToDraw[0] = 0;
		// LKEY_139 is used as a format string with θ as its argument. If the lookup returns null,
		// the fallback "{0}" leaves just θ.
		mInfoText.cpt.ThetaStaticText = ((I3DDrawingEngine)aDrawingEngine).CreateText(string.Format(LVLanguage.GetText("LKEY_139", Assembly.GetExecutingAssembly()) ?? "{0}", "θ"), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.47f);
		mInfoText.cpt.ThetaDynamicText = new Mesh[3][];
		for (int position = 0; position < mInfoText.cpt.ThetaDynamicText.Length; position++)
		{
			mInfoText.cpt.ThetaDynamicText[position] = new Mesh[10];
		}
		mInfoText.cpt.ThetaDynamicTextIndexToDraw = new int[3];
		for (int position = 0; position < mInfoText.cpt.ThetaDynamicTextIndexToDraw.Length && position < mInfoText.cpt.ThetaDynamicText.Length; position++)
		{
			for (int digit = 0; digit < mInfoText.cpt.ThetaDynamicText[position].Length; digit++)
			{
				mInfoText.cpt.ThetaDynamicText[position][digit] = ((I3DDrawingEngine)aDrawingEngine).CreateText((position) switch
				{
					1 => "          " + digit, 
					0 => "        " + digit, 
					_ => "            " + digit, 
				}, System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.47f);
			}
			mInfoText.cpt.ThetaDynamicTextIndexToDraw[position] = -1;
		}
		mInfoText.cpt.ThetaDynamicTextIndexToDraw[0] = 0;
		// The buffers are built after the text, and RefreshDisplay needs the buffers that
		// BuildLayer creates.
		BuildLayer();
		RefreshDisplay(0f, 0f, mDrawingEngine);
		for (int index = 0; index < mInfoText.st.ScaleDynamicTextIndexToDraw.Length; index++)
		{
			mInfoText.st.ScaleDynamicTextIndexToDraw[index] = -1;
		}
		// Per-ring distance = ceil(Range × 100 / RangeRings). Range 1.5 with 5 rings gives 150 / 5
		// = 30, so the positions become {3, 0, -1}.
		int scale = (int)System.Math.Ceiling(LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100f / LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].ToInt());
		string scaleText = scale.ToString();
		for (int index = 0; index < scaleText.Length; index++)
		{
			int digit = System.Convert.ToInt32(scaleText.Substring(index, 1));
			mInfoText.st.ScaleDynamicTextIndexToDraw[index] = digit;
		}
	}

	/// <summary>
	/// Rewrites the wedge and line buffers for the current mDataMonitorSector, using the same
	/// layout BuildDMSector first wrote. X uses sine and Y uses cosine, so 0 degrees points up and
	/// angles grow clockwise.
	/// </summary>
	private void RefreshDMSector()
	{
		float angle = 0f;
		GraphicsStream graphicsStream = mLayerVertexDMSector.Lock(0, 0, LockFlags.NoOverwrite);
		mVerticesDMSector[0].Color = mDMSectorColor.ToArgb();
		mVerticesDMSector[0].X = 0f;
		mVerticesDMSector[0].Y = 0f;
		mVerticesDMSector[0].Z = 0.49996f;
		// Start angle = sector × 360 / SectorNumber. The seven rim points then step 1 degree each
		// on a radius of 0.5, wrapping back past 360.
		angle = mDataMonitorSector * 360f / LVRTSDisplayConstants.SectorNumber;
		for (int i = 1; i < mDMSectorPrecision; i++)
		{
			mVerticesDMSector[i].Color = mDMSectorColor.ToArgb();
			mVerticesDMSector[i].X = (float)(Sinus(angle) * 0.5);
			mVerticesDMSector[i].Y = (float)(Cosinus(angle) * 0.5);
			mVerticesDMSector[i].Z = 0.49996f;
			angle += 1f;
			if (angle >= 360f)
			{
				angle -= 360f;
			}
		}
		graphicsStream.Write(mVerticesDMSector);
		mLayerVertexDMSector.Unlock();
		GraphicsStream graphicsStream2 = mLayerVertexDMLine.Lock(0, 0, LockFlags.NoOverwrite);
		// The line is drawn at start + 3 degrees, the middle of the 6-degree arc between the first
		// and last rim points.
		angle = mDataMonitorSector * 360f / LVRTSDisplayConstants.SectorNumber + 3f;
		if (angle >= 360f)
		{
			angle -= 360f;
		}
		mVerticesDMLine[0].Color = mDMLineColor.ToArgb();
		mVerticesDMLine[0].X = 0f;
		mVerticesDMLine[0].Y = 0f;
		mVerticesDMLine[0].Z = 0.49996f;
		mVerticesDMLine[1].Color = mDMLineColor.ToArgb();
		mVerticesDMLine[1].X = (float)(Sinus(angle) * 0.5);
		mVerticesDMLine[1].Y = (float)(Cosinus(angle) * 0.5);
		mVerticesDMLine[1].Z = 0.49996f;
		graphicsStream2.Write(mVerticesDMLine);
		mLayerVertexDMLine.Unlock();
	}

	/// <summary>
	/// Moves the cursor cross to (aX, aY) in display coordinates, then moves the circle. The
	/// vertices come in threes: each triangle has its apex at the cursor point and a 0.01-wide base
	/// at distance mCercleRayon, pointing down, up, left and right in that order.
	/// </summary>
	private void RefreshDisplay(float aX, float aY, IDrawingEngine aDrawingEngine)
	{
		GraphicsStream graphicsStream = mLayerVertexCurTarget.Lock(0, 0, LockFlags.NoOverwrite);
		mVerticesTarget[0].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[0].X = aX + 0f;
		mVerticesTarget[0].Y = aY + 0f;
		mVerticesTarget[0].Z = 0.49996f;
		mVerticesTarget[1].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[1].X = aX - 0.005f;
		mVerticesTarget[1].Y = aY - mCercleRayon;
		mVerticesTarget[1].Z = 0.49996f;
		mVerticesTarget[2].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[2].X = aX + 0.005f;
		mVerticesTarget[2].Y = aY - mCercleRayon;
		mVerticesTarget[2].Z = 0.49996f;
		mVerticesTarget[3].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[3].X = aX + 0f;
		mVerticesTarget[3].Y = aY + 0f;
		mVerticesTarget[3].Z = 0.49996f;
		mVerticesTarget[4].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[4].X = aX - 0.005f;
		mVerticesTarget[4].Y = aY + mCercleRayon;
		mVerticesTarget[4].Z = 0.49996f;
		mVerticesTarget[5].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[5].X = aX + 0.005f;
		mVerticesTarget[5].Y = aY + mCercleRayon;
		mVerticesTarget[5].Z = 0.49996f;
		mVerticesTarget[6].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[6].X = aX + 0f;
		mVerticesTarget[6].Y = aY + 0f;
		mVerticesTarget[6].Z = 0.49996f;
		mVerticesTarget[7].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[7].X = aX - mCercleRayon;
		mVerticesTarget[7].Y = aY - 0.005f;
		mVerticesTarget[7].Z = 0.49996f;
		mVerticesTarget[8].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[8].X = aX - mCercleRayon;
		mVerticesTarget[8].Y = aY + 0.005f;
		mVerticesTarget[8].Z = 0.49996f;
		mVerticesTarget[9].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[9].X = aX + 0f;
		mVerticesTarget[9].Y = aY + 0f;
		mVerticesTarget[9].Z = 0.49996f;
		mVerticesTarget[10].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[10].X = aX + mCercleRayon;
		mVerticesTarget[10].Y = aY - 0.005f;
		mVerticesTarget[10].Z = 0.49996f;
		mVerticesTarget[11].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[11].X = aX + mCercleRayon;
		mVerticesTarget[11].Y = aY + 0.005f;
		mVerticesTarget[11].Z = 0.49996f;
		graphicsStream.Write(mVerticesTarget);
		mLayerVertexCurTarget.Unlock();
		RefreshCursorCercle(aX, aY, aDrawingEngine);
	}

	/// <summary>
	/// Places mCerclePrecision + 1 points on a circle of radius mCercleRayon around the cursor. The
	/// last point repeats the first (i × 360 / 12 reaches 360), which closes the line strip. The
	/// angle step uses the literal 12, so the points span a full turn only while mCerclePrecision
	/// is 12.
	/// </summary>
	private void RefreshCursorCercle(float aX, float aY, IDrawingEngine aDrawingEngine)
	{
		GraphicsStream graphicsStream = mLayerVertexCurCercle.Lock(0, 0, LockFlags.NoOverwrite);
		for (int i = 0; i <= mCerclePrecision; i++)
		{
			mVerticesTargetCercle[i].Color = mCursorTargetColor.ToArgb();
			mVerticesTargetCercle[i].X = (float)(aX + System.Math.Cos(Geometry.DegreeToRadian(i * 360 / 12)) * mCercleRayon);
			mVerticesTargetCercle[i].Y = (float)(aY + System.Math.Sin(Geometry.DegreeToRadian(i * 360 / 12)) * mCercleRayon);
			mVerticesTargetCercle[i].Z = 0.49996f;
		}
		graphicsStream.Write(mVerticesTargetCercle);
		mLayerVertexCurCercle.Unlock();
	}

	/// <summary>
	/// Every buffer is dynamic and write-only. SoftwareProcessing is added when the device uses
	/// software vertex processing, so the buffers match the device's mode. This flag must be set
	/// before any buffer is created.
	/// </summary>
	private void BuildLayer()
	{
		mUsage = Usage.Dynamic | Usage.WriteOnly;
		if (mDevice.CreationParameters.Behavior.SoftwareVertexProcessing)
		{
			mUsage |= Usage.SoftwareProcessing;
		}
		BuildTarget();
		BuildCenter();
		BuildDMSector();
	}

	/// <summary>
	/// Creates the 12-vertex cross buffer in Pool.Default and writes the cross centred on the
	/// origin, the same layout that RefreshDisplay later shifts by (aX, aY). It then builds the
	/// circle buffer.
	/// </summary>
	private void BuildTarget()
	{
		mLayerVertexCurTarget = new VertexBuffer(typeof(CustomVertex.PositionColored), 12, ((I3DDrawingEngine)mDrawingEngine).GetDevice(), mUsage, CustomVertex.PositionColored.Format, Pool.Default);
		GraphicsStream graphicsStream = mLayerVertexCurTarget.Lock(0, 0, LockFlags.NoOverwrite);
		mVerticesTarget = new CustomVertex.PositionColored[12];
		mVerticesTarget[0].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[0].X = 0f;
		mVerticesTarget[0].Y = 0f;
		mVerticesTarget[0].Z = 0.49996f;
		mVerticesTarget[1].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[1].X = -0.005f;
		mVerticesTarget[1].Y = 0f - mCercleRayon;
		mVerticesTarget[1].Z = 0.49996f;
		mVerticesTarget[2].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[2].X = 0.005f;
		mVerticesTarget[2].Y = 0f - mCercleRayon;
		mVerticesTarget[2].Z = 0.49996f;
		mVerticesTarget[3].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[3].X = 0f;
		mVerticesTarget[3].Y = 0f;
		mVerticesTarget[3].Z = 0.49996f;
		mVerticesTarget[4].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[4].X = -0.005f;
		mVerticesTarget[4].Y = mCercleRayon;
		mVerticesTarget[4].Z = 0.49996f;
		mVerticesTarget[5].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[5].X = 0.005f;
		mVerticesTarget[5].Y = mCercleRayon;
		mVerticesTarget[5].Z = 0.49996f;
		mVerticesTarget[6].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[6].X = 0f;
		mVerticesTarget[6].Y = 0f;
		mVerticesTarget[6].Z = 0.49996f;
		mVerticesTarget[7].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[7].X = 0f - mCercleRayon;
		mVerticesTarget[7].Y = -0.005f;
		mVerticesTarget[7].Z = 0.49996f;
		mVerticesTarget[8].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[8].X = 0f - mCercleRayon;
		mVerticesTarget[8].Y = 0.005f;
		mVerticesTarget[8].Z = 0.49996f;
		mVerticesTarget[9].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[9].X = 0f;
		mVerticesTarget[9].Y = 0f;
		mVerticesTarget[9].Z = 0.49996f;
		mVerticesTarget[10].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[10].X = mCercleRayon;
		mVerticesTarget[10].Y = -0.005f;
		mVerticesTarget[10].Z = 0.49996f;
		mVerticesTarget[11].Color = mCursorTargetColor.ToArgb();
		mVerticesTarget[11].X = mCercleRayon;
		mVerticesTarget[11].Y = 0.005f;
		mVerticesTarget[11].Z = 0.49996f;
		graphicsStream.Write(mVerticesTarget);
		mLayerVertexCurTarget.Unlock();
		BuildTargetCercle();
	}

	/// <summary>
	/// Creates the circle buffer of mCerclePrecision + 1 points centred on the origin.
	/// RefreshCursorCercle later rewrites the same layout offset by the cursor position.
	/// </summary>
	private void BuildTargetCercle()
	{
		mLayerVertexCurCercle = new VertexBuffer(typeof(CustomVertex.PositionColored), mCerclePrecision + 1, ((I3DDrawingEngine)mDrawingEngine).GetDevice(), mUsage, CustomVertex.PositionColored.Format, Pool.Default);
		GraphicsStream graphicsStream = mLayerVertexCurCercle.Lock(0, 0, LockFlags.NoOverwrite);
		mVerticesTargetCercle = new CustomVertex.PositionColored[mCerclePrecision + 1];
		for (int i = 0; i <= mCerclePrecision; i++)
		{
			mVerticesTargetCercle[i].Color = mCursorTargetColor.ToArgb();
			mVerticesTargetCercle[i].X = (float)(System.Math.Cos(Geometry.DegreeToRadian(i * 360 / 12)) * mCercleRayon);
			mVerticesTargetCercle[i].Y = (float)(System.Math.Sin(Geometry.DegreeToRadian(i * 360 / 12)) * mCercleRayon);
			mVerticesTargetCercle[i].Z = 0.49996f;
		}
		graphicsStream.Write(mVerticesTargetCercle);
		mLayerVertexCurCercle.Unlock();
	}

	/// <summary>
	/// Centre marker: a square 0.014 wide, with corners listed clockwise from the top-left so that
	/// the 4-vertex fan renders as 2 triangles.
	/// </summary>
	private void BuildCenter()
	{
		mLayerVertexDisplayCenter = new VertexBuffer(typeof(CustomVertex.PositionColored), 4, ((I3DDrawingEngine)mDrawingEngine).GetDevice(), mUsage, CustomVertex.PositionColored.Format, Pool.Default);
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
	/// Creates the wedge and line buffers and fills them the same way RefreshDMSector does. During
	/// construction mDataMonitorSector is still 0, so the wedge starts straight up until an Info
	/// packet arrives.
	/// </summary>
	private void BuildDMSector()
	{
		float angle = 0f;
		mLayerVertexDMSector = new VertexBuffer(typeof(CustomVertex.PositionColored), mDMSectorPrecision, ((I3DDrawingEngine)mDrawingEngine).GetDevice(), mUsage, CustomVertex.PositionColored.Format, Pool.Default);
		GraphicsStream graphicsStream = mLayerVertexDMSector.Lock(0, 0, LockFlags.NoOverwrite);
		mVerticesDMSector = new CustomVertex.PositionColored[mDMSectorPrecision];
		mVerticesDMSector[0].Color = mDMSectorColor.ToArgb();
		mVerticesDMSector[0].X = 0f;
		mVerticesDMSector[0].Y = 0f;
		mVerticesDMSector[0].Z = 0.49996f;
		angle = mDataMonitorSector * 360f / LVRTSDisplayConstants.SectorNumber;
		for (int i = 1; i < mDMSectorPrecision; i++)
		{
			mVerticesDMSector[i].Color = mDMSectorColor.ToArgb();
			mVerticesDMSector[i].X = (float)(Sinus(angle) * 0.5);
			mVerticesDMSector[i].Y = (float)(Cosinus(angle) * 0.5);
			mVerticesDMSector[i].Z = 0.49996f;
			angle += 1f;
			if (angle >= 360f)
			{
				angle -= 360f;
			}
		}
		graphicsStream.Write(mVerticesDMSector);
		mLayerVertexDMSector.Unlock();
		mLayerVertexDMLine = new VertexBuffer(typeof(CustomVertex.PositionColored), 2, ((I3DDrawingEngine)mDrawingEngine).GetDevice(), mUsage, CustomVertex.PositionColored.Format, Pool.Default);
		GraphicsStream graphicsStream2 = mLayerVertexDMLine.Lock(0, 0, LockFlags.NoOverwrite);
		mVerticesDMLine = new CustomVertex.PositionColored[2];
		angle = mDataMonitorSector * 360f / LVRTSDisplayConstants.SectorNumber + 3f;
		if (angle >= 360f)
		{
			angle -= 360f;
		}
		mVerticesDMLine[0].Color = mDMLineColor.ToArgb();
		mVerticesDMLine[0].X = 0f;
		mVerticesDMLine[0].Y = 0f;
		mVerticesDMLine[0].Z = 0.49996f;
		mVerticesDMLine[1].Color = mDMLineColor.ToArgb();
		mVerticesDMLine[1].X = (float)(Sinus(angle) * 0.5);
		mVerticesDMLine[1].Y = (float)(Cosinus(angle) * 0.5);
		mVerticesDMLine[1].Z = 0.49996f;
		graphicsStream2.Write(mVerticesDMLine);
		mLayerVertexDMLine.Unlock();
	}

	/// <summary>
	/// Uses the same per-ring formula as InitializeLayer, but with the cached mRange and
	/// mRangeRing. Range 0.5 with 4 rings gives ceil(50 / 4) = ceil(12.5) = 13, so the positions
	/// become {1, 3, -1}.
	/// </summary>
	private void UpdateScaleText()
	{
		for (int i = 0; i < mInfoText.st.ScaleDynamicTextIndexToDraw.Length; i++)
		{
			mInfoText.st.ScaleDynamicTextIndexToDraw[i] = -1;
		}
		int scale = (int)System.Math.Ceiling(mRange * 100f / mRangeRing);
		string text = scale.ToString();
		for (int i = 0; i < text.Length; i++)
		{
			int digit = System.Convert.ToInt32(text.Substring(i, 1));
			mInfoText.st.ScaleDynamicTextIndexToDraw[i] = digit;
		}
	}

	private void OnCurDegRefresh(object sender, System.EventArgs e)
	{
		int i = 0;
		for (i = 0; i < mInfoText.cpt.RDynamicTextIndexToDraw.Length; i++)
		{
			mInfoText.cpt.RDynamicTextIndexToDraw[i] = -1;
		}
		// R is shown as Rayon / 0.9, truncated: Rayon 90 displays 100 as {1, 0, 0}.
		for (i = 0; i < ((int)(mPanel.Rayon / 0.9f)).ToString().Length; i++)
		{
			int digit = System.Convert.ToInt32(((int)(mPanel.Rayon / 0.9f)).ToString().Substring(i, 1));
			mInfoText.cpt.RDynamicTextIndexToDraw[i] = digit;
		}
		for (i = 0; i < 3; i++)
		{
			mInfoText.cpt.ThetaDynamicTextIndexToDraw[i] = -1;
		}
		// θ is Degre truncated to an integer: 45.7 shows as {4, 5, -1}.
		for (i = 0; i < ((int)mPanel.Degre).ToString().Length; i++)
		{
			int digit = System.Convert.ToInt32(((int)mPanel.Degre).ToString().Substring(i, 1));
			mInfoText.cpt.ThetaDynamicTextIndexToDraw[i] = digit;
		}
		// |360 - (Degre - 90)| turns bearing 0 into 450 (straight up) and bearing 90 into 360
		// (pointing right), so bearings grow clockwise like the labels. The radius is scaled by
		// 0.5 / (Range × 100) and then divided by 0.9. With Range 1 and Rayon 90, the cursor lands
		// 90 × 0.005 / 0.9 = 0.5 from the centre, the same radius as the wedge.
		float aX = (float)(System.Math.Cos(Geometry.DegreeToRadian(System.Math.Abs(360f - (mPanel.Degre - 90f)))) * mPanel.Rayon) * (0.5f / (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100f));
		float aY = (float)(System.Math.Sin(Geometry.DegreeToRadian(System.Math.Abs(360f - (mPanel.Degre - 90f)))) * mPanel.Rayon) * (0.5f / (LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].ToFloat() * 100f));
		aX /= 0.9f;
		aY /= 0.9f;
		RefreshDisplay(aX, aY, mDrawingEngine);
	}

	/// <summary>
	/// Rebuilds the language-dependent labels at the same anchors InitializeLayer uses. The alarm
	/// digits are rebuilt as plain digits placed just past the alarm label instead of space-padded,
	/// and their indexes are cleared, so the count stays hidden until the next AlarmCounter update.
	/// Bearing labels and the scale, PRF, speed, R and θ digit meshes are not rebuilt.
	/// </summary>
	private void OnTranslate(object sender, System.EventArgs e)
	{
		mInfoText.st.ScaleStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_6", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.25f, -0.53f);
		mInfoText.act.AlarmStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_13", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, 0.53f);
		mInfoText.act.UnitStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_14", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, 0.5f);
		// max.X is the right edge of the translated alarm label, and digit i sits at max.X + 0.015
		// + 0.015·i. With max.X = -0.40, the four digits sit at -0.385, -0.370, -0.355 and -0.340.
		Geometry.ComputeBoundingBox(mInfoText.act.AlarmStaticText.LockVertexBuffer(LockFlags.None), mInfoText.act.AlarmStaticText.NumberVertices, CustomVertex.PositionColored.Format, out var min, out var max);
		// The vertex buffer locked to measure the bounding box is unlocked before the mesh is used
		// again.
		mInfoText.act.AlarmStaticText.UnlockVertexBuffer();
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 10; j++)
			{
				mInfoText.act.AlarmDynamicText[i][j] = ((I3DDrawingEngine)mDrawingEngine).CreateText(j.ToString(), System.Drawing.Color.FromArgb(255, 0, 255, 0), max.X + 0.015f + i * 0.015f, 0.53f);
			}
			mInfoText.act.AlarmDynamicTextIndexToDraw[i] = -1;
		}
		mInfoText.snt.TitleText[0] = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_7", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.45f);
		mInfoText.snt.TitleText[1] = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_8", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.45f);
		mInfoText.snt.SPEEDStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_10", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.53f);
		mInfoText.cpt.TitleText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_11", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.53f);
		mInfoText.snt.PRFStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_137", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), -0.54f, -0.5f);
		mInfoText.cpt.RStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(LVLanguage.GetText("LKEY_138", Assembly.GetExecutingAssembly()), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.5f);
		mInfoText.cpt.ThetaStaticText = ((I3DDrawingEngine)mDrawingEngine).CreateText(string.Format(LVLanguage.GetText("LKEY_139", Assembly.GetExecutingAssembly()) ?? "{0}", "θ"), System.Drawing.Color.FromArgb(255, 0, 255, 0), 0.32f, 0.47f);
	}
}
