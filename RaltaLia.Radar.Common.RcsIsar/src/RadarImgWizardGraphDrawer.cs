/*
 * Draws one acquisition frame as four traces on the wizard's graph. All traces share the time
 * axis; phase sits on its own -180 to 180 axis and the other three on the voltage axis. Initialize
 * adds the axes and traces to the panel, and traces show only after that. DisplayCurves then
 * clears and refills the traces from each new frame and reads the settings again at each call to
 * decide which traces show and in what colour.
 */
using System.Drawing;
using System.Reflection;
using RaltaLia.Acq;
using RaltaLia.Localization;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// Graph of the measurement wizard: the I, Q, amplitude (volts, left axis) and phase (degrees,
	/// right axis) traces of the last frame over its 170 range samples, shown and coloured as the
	/// wizard settings say.
	/// </summary>
	public class RadarImgWizardGraphDrawer
	{
		/// <summary>Span of the time (horizontal) axis, on which the samples are spread.</summary>
		public const float TIME_AXIS_MAX = 26;

		protected LVGraphicPanel mPanel;
		protected LVGraphicLinAxis mHAxis = new LVGraphicLinAxis { Min = 0, Max = TIME_AXIS_MAX, Spacing = 2, Orientation = Orientation.Bottom, ScaleFormat = "0" };
		protected LVGraphicLinAxis mVAxis = new LVGraphicLinAxis { Min = RcsIsarAcqData.VOLTAGE_MIN_VALUE, Max = RcsIsarAcqData.VOLTAGE_MAX_VALUE, Spacing = 0.5f, Orientation = Orientation.Left };
		/// <summary>
		/// The -180 to 180 range matches Atan2 converted to degrees, so no phase value falls
		/// outside this axis.
		/// </summary>
		protected LVGraphicLinAxis mPhaseAxis = new LVGraphicLinAxis { Min = -180, Max = 180, Spacing = 60, Orientation = Orientation.Vertical, ScaleFormat = "0" };
		protected LVGraphicCurve mCurveI = new LVGraphicCurve(), mCurveQ = new LVGraphicCurve(), mCurveAmplitude = new LVGraphicCurve(), mCurvePhase = new LVGraphicCurve();

		public RadarImgWizardGraphDrawer(LVGraphicPanel panel, RadarImgWizardSettings settings)
		{
			mPanel = panel;
			// The settings object is read on every DisplayCurves call, so changes to it show from
			// the next frame on.
			WizardSettingsRef = settings;
		}

		public RadarImgWizardSettings WizardSettingsRef { get; set; }

		public LVGraphicAxis GraphicHAxis { get { return mHAxis; } }

		/// <summary>Puts the axes and the traces in the panel.</summary>
		public void Initialize()
		{
			mHAxis.Text = LVLanguage.GetText("WizardXAxisUnit", Assembly.GetExecutingAssembly());
			mVAxis.Text = LVLanguage.GetText("WizardYAxisUnit", Assembly.GetExecutingAssembly());
			foreach (LVGraphicAxis axis in new LVGraphicAxis[] { mHAxis, mVAxis, mPhaseAxis })
			{
				axis.ItemColor = Color.Black;
				mPanel.AddDrawableToPanel(axis, axis.Orientation);
			}
			foreach (LVGraphicCurve curve in new LVGraphicCurve[] { mCurveI, mCurveQ, mCurveAmplitude, mCurvePhase })
			{
				curve.HorizontalAxis = mHAxis;
				// Phase is the only trace in degrees, so only it gets the phase axis.
				curve.VerticalAxis = curve == mCurvePhase ? mPhaseAxis : mVAxis;
				mPanel.AddDrawableToPanel(curve);
			}
		}

		/// <summary>Draws the traces of the last frame holding data.</summary>
		public void DisplayCurves(LVAcqData[] aData)
		{
			RcsIsarAcqData data = null;
			foreach (LVAcqData acqData in aData)
				if (acqData is RcsIsarAcqData rcsData && rcsData.I != null)
					data = rcsData;
			// With no valid frame the method returns before clearing, so the previous traces stay
			// on screen.
			if (data == null)
				return;
			ResetGraphicElement();
			for (int i = 0; i < RcsIsarAcqData.NB_VALUES; i++)
			{
				// Spreads the samples evenly over the axis. With 170 samples, i = 1 gives 26 / 169
				// ≈ 0.154 and i = 169 gives 26.
				float x = i * TIME_AXIS_MAX / (RcsIsarAcqData.NB_VALUES - 1);
				mCurveI.AddData(x, data.I[i]);
				mCurveQ.AddData(x, data.Q[i]);
				mCurveAmplitude.AddData(x, (float)System.Math.Sqrt(data.I[i] * data.I[i] + data.Q[i] * data.Q[i]));
				// Atan2 takes Q before I. For example, I = 0 and Q = 1 gives 90 degrees.
				mCurvePhase.AddData(x, (float)(System.Math.Atan2(data.Q[i], data.I[i]) * 180 / System.Math.PI));
			}
			Show(mCurveI, WizardSettingsRef.TraceStateI, WizardSettingsRef.TraceColorI);
			Show(mCurveQ, WizardSettingsRef.TraceStateQ, WizardSettingsRef.TraceColorQ);
			Show(mCurveAmplitude, WizardSettingsRef.TraceStateAmplitude, WizardSettingsRef.TraceColorAmplitude);
			Show(mCurvePhase, WizardSettingsRef.TraceStatePhase, WizardSettingsRef.TraceColorPhase);
		}

		/// <summary>Empties the traces.</summary>
		public void ResetGraphicElement()
		{
			foreach (LVGraphicCurve curve in new LVGraphicCurve[] { mCurveI, mCurveQ, mCurveAmplitude, mCurvePhase })
				curve.ClearData();
		}

		private static void Show(LVGraphicCurve curve, RadarImgWizardSettings.WizardTraceStateEnum state, Color color)
		{
			// Any state other than On hides the trace, but its colour is still updated.
			curve.DoDraw = state == RadarImgWizardSettings.WizardTraceStateEnum.On;
			curve.ItemColor = color;
		}
	}
}
