/*
 * Turns scope cursor positions and acquired curves into text readouts, and creates the per-channel
 * curves, axes and position cursors behind them. CreateTraces sizes the per-channel arrays and
 * InitGraphicChannels then fills them, so CreateTraces must run first. A cursor position is mapped
 * through the graphic axis to an image pixel, then through a trace's own axis. The curves of
 * channels 0 and 1 are sampled there, and the formatted result goes to labels, mostly through
 * SetLabelTextThreadSafe. All methods read or write the shared ScopeNewSettings of the app's
 * module, and the "CurrentData" setting picks the source curves: memory 1, memory 2 or the live
 * trace.
 */
using System;
using InstrumentModule = RaltaLia.Instruments.Scope.ScopeModule;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;
using RaltaLia.Acq;
using WeifenLuo.WinFormsUI.Docking;


using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.Scope
{
	public partial class ScopeGraphicPanel : DockContent, ITranslatableContainer
	{
		#region Private methods

		/// <summary>
		/// Finds the horizontal pixel offset that centres the grid in the panel and converts it to
		/// a graphic-axis value. Every position-trace triangle cursor is then locked to that value.
		/// Example: Width 800 and grid width 700 give xOffset 50, and each cursor locks at the axis
		/// value for pixel 50. The loop covers channels 0 and 1 only.
		/// </summary>
		protected virtual void OnResize(object sender, EventArgs e)
		{
			int xOffset;

			xOffset = (this.Width - graphicGrid.WindowSize.Width) / 2;

			for(int d = 0; d < 2; d++)
			{
				graphicPosTrace[d].LockedPos = graphicHAxis.GetAxisDataFromImgData(xOffset);
				graphicPosTraceM1[d].LockedPos = graphicHAxis.GetAxisDataFromImgData(xOffset);
				graphicPosTraceM2[d].LockedPos = graphicHAxis.GetAxisDataFromImgData(xOffset);
			}
			
			graphicPosTraceMath.LockedPos = graphicHAxis.GetAxisDataFromImgData(xOffset);
			graphicPosTraceExt.LockedPos = graphicHAxis.GetAxisDataFromImgData(xOffset);
		}

		/// <summary>
		/// Maps each vertical cursor to a pixel on the graphic axis, then to tsAxis, a value on the
		/// active persistence trace's horizontal axis. Outside XY mode, both channels' curves are
		/// sampled at those x values and the cursor times and frequency are shown. In XY mode, the
		/// Ch1 labels show the raw axis values and all other readouts are cleared.
		/// </summary>
		protected virtual void UpdateVerticalCursorsData()
		{
			InstrumentModule instModule = Scope.GetApp().Module;
			ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;
			int xyMode, currentData;
			int imgAxis1, imgAxis2;
			float tsAxis1, tsAxis2;
			float time, y1, y2;

			string freqStr = "";

			xyMode = (int)settings["XYMode"].Value;
			currentData = (int)settings["CurrentData"].Value;
			time = (float)settings["TimeBase"].Value;

			imgAxis1 = graphicHAxis.GetImgDataFromAxisData(verticalCursor1.Position);
			tsAxis1 = curveHAxis[traceActive].GetAxisDataFromImgData(imgAxis1);

			imgAxis2 = graphicHAxis.GetImgDataFromAxisData(verticalCursor2.Position);
			tsAxis2 = curveHAxis[traceActive].GetAxisDataFromImgData(imgAxis2);

			if (xyMode == (int)ScopeNewSettings.OnOffEnum.Off) //XYMode == 0
			{
				switch (currentData)
				{
					// Memory curves are a single curve per channel, so traceActive only selects
					// among the live persistence traces in the default case.
					case (int)ScopeNewSettings.CurrentDataEnum.Memory1:
						y1 = curveM1Ch[0].GetYAtXPosition(tsAxis1);
						y2 = curveM1Ch[0].GetYAtXPosition(tsAxis2);
						break;
					case (int)ScopeNewSettings.CurrentDataEnum.Memory2:
						y1 = curveM2Ch[0].GetYAtXPosition(tsAxis1);
						y2 = curveM2Ch[0].GetYAtXPosition(tsAxis2);
						break;
					default: // CH1 track
						y1 = CurveCh(0)[traceActive].GetYAtXPosition(tsAxis1);
						y2 = CurveCh(0)[traceActive].GetYAtXPosition(tsAxis2);
						break;
				}

				// Show values of channel 1
				this.DisplayVerticalCursorsValues(0, y1, y2);

				// Channel 2 ...
				switch (currentData)
				{
					case (int)ScopeNewSettings.CurrentDataEnum.Memory1:
						y1 = curveM1Ch[1].GetYAtXPosition(tsAxis1);
						y2 = curveM1Ch[1].GetYAtXPosition(tsAxis2);
						break;
					case (int)ScopeNewSettings.CurrentDataEnum.Memory2:
						y1 = curveM2Ch[1].GetYAtXPosition(tsAxis1);
						y2 = curveM2Ch[1].GetYAtXPosition(tsAxis2);
						break;
					default: // CH2 track
						y1 = CurveCh(1)[traceActive].GetYAtXPosition(tsAxis1);
						y2 = CurveCh(1)[traceActive].GetYAtXPosition(tsAxis2);
						break;
				}

				// Show values of channel 2
				this.DisplayVerticalCursorsValues(1, y1, y2);

				// Now time cursor ...
				float t1, t2;
				// Time is the cursor position divided by the axis span, times the full screen time
				// (time base per division times division count). Example: span 10, position 2.5,
				// time base 0.001 and 10 divisions give 2.5 / 10 * 0.01 = 0.0025.
				t1 = verticalCursor1.Position / (graphicHAxis.Max - graphicHAxis.Min) * (time * graphicGrid.VerticalDivisionNb);
				t2 = verticalCursor2.Position / (graphicHAxis.Max - graphicHAxis.Min) * (time * graphicGrid.VerticalDivisionNb);

				// The frequency is taken from t1 and t2 before the unit scaling below, so the
				// scaling does not change it. Coincident cursors give "?" rather than a division
				// by zero.
				if(t2-t1 != 0)
					freqStr = (1 / (t2 - t1)).ToString("0.00");
				else
					freqStr = "?";

				string timeStr = LVLanguage.GetText("LKEY_130", Assembly.GetExecutingAssembly());

				// The unit is chosen from the time base, not from the cursor values. Example: a
				// time base of 0.001 takes the middle branch, so t = 0.0025 is shown as 2.50.
				if (time < 0.0001f)
				{
					t1 = t1 * 1000000;
					t2 = t2 * 1000000;
					timeStr = timeStr + LVLanguage.GetText("LKEY_199", Assembly.GetExecutingAssembly()); //(us)
				}
				else if (time < 0.1f)
				{
					t1 = t1 * 1000;
					t2 = t2 * 1000;
					timeStr = timeStr + LVLanguage.GetText("LKEY_200", Assembly.GetExecutingAssembly()); //(ms)
				}
				else
				{
					timeStr = timeStr + LVLanguage.GetText("LKEY_201", Assembly.GetExecutingAssembly()); //(s)
				}

				// Global variables are "non-thread safe", So use these methods to change text from a worker thread
				SetLabelTextThreadSafe(this.labelTimeTitle, timeStr);
				SetLabelTextThreadSafe(this.labelTimeC1, t1.ToString("0.00"));
				SetLabelTextThreadSafe(this.labelTimeC2, t2.ToString("0.00"));
				SetLabelTextThreadSafe(this.labelTimeDiff, (t2-t1).ToString("0.00"));
				SetLabelTextThreadSafe(this.labelTimeFreq, freqStr);
			}
			else // XYMode
			{
				// In XY mode the horizontal axis carries channel 1 values, so the mapped axis
				// positions are shown directly on the Ch1 labels.
				SetLabelTextThreadSafe(this.labelCh1C1, tsAxis1.ToString("0.00"));
				SetLabelTextThreadSafe(this.labelCh1C2, tsAxis2.ToString("0.00"));
				SetLabelTextThreadSafe(this.labelCh1Diff, (tsAxis2 - tsAxis1).ToString("0.00"));

				SetLabelTextThreadSafe(this.labelCh2C1, "");
				SetLabelTextThreadSafe(this.labelCh2C2, "");
				SetLabelTextThreadSafe(this.labelCh2Diff, "");

				SetLabelTextThreadSafe(this.labelTimeC1, "");
				SetLabelTextThreadSafe(this.labelTimeC2, "");
				SetLabelTextThreadSafe(this.labelTimeDiff, "");
				SetLabelTextThreadSafe(this.labelTimeFreq, "");
			}
		}

		/// <summary>
		/// A value at or beyond MAX_VOLTAGE or MIN_VOLTAGE is shown as "?", since the curve is
		/// treated as clipped there. If either value is "?", the difference is "?" too. A ch other
		/// than 0 or 1 writes nothing.
		/// </summary>
		protected void DisplayVerticalCursorsValues(int ch, float y1, float y2)
		{
			string y1Str, y2Str, diffStr;

			if (y1 >= MAX_VOLTAGE) y1Str = "?"; //Greater
			else if (y1 <= MIN_VOLTAGE) y1Str = "?"; //Less
			else y1Str = y1.ToString("0.00");

			if (y2 >= MAX_VOLTAGE) y2Str = "?"; //Greater
			else if (y2 <= MIN_VOLTAGE) y2Str = "?"; //Less
			else y2Str = y2.ToString("0.00");

			if (y1Str == "?" || y2Str == "?")
				diffStr = "?";
			else
				diffStr = (y2 - y1).ToString("0.00");

			switch (ch)
			{
				case 0:
					SetLabelTextThreadSafe(labelCh1C1, y1Str);
					SetLabelTextThreadSafe(labelCh1C2, y2Str);
					SetLabelTextThreadSafe(labelCh1Diff, diffStr);
					break;
				case 1:
					SetLabelTextThreadSafe(labelCh2C1, y1Str);
					SetLabelTextThreadSafe(labelCh2C2, y2Str);
					SetLabelTextThreadSafe(labelCh2Diff, diffStr);
					break;
			}
		}

		/// <summary>
		/// Maps each horizontal cursor to a pixel on the graphic vertical axis, then through each
		/// channel's own vertical axis. The same pixel can therefore read as different voltages per
		/// channel. Unlike the vertical-cursor path, this sets Text directly.
		/// </summary>
		protected virtual void UpdateHorizontalCursorsData()
		{
			InstrumentModule instModule = Scope.GetApp().Module;

			int xyMode = (int)(Scope.GetApp().Module.ScopeNewSettings["XYMode"].Value);
			int imgAxis1, imgAxis2;
			float v1ch1, v2ch1, v1ch2, v2ch2;

			// Channel 2 readouts are filled in both modes; only channel 1 is blanked in XY mode.
			imgAxis1 = graphicVAxis.GetImgDataFromAxisData(horizontalCursor1.Position);
			v1ch1 = curveVAxis[0].GetAxisDataFromImgData(imgAxis1);
			v1ch2 = curveVAxis[1].GetAxisDataFromImgData(imgAxis1);

			imgAxis2 = graphicVAxis.GetImgDataFromAxisData(horizontalCursor2.Position);
			v2ch1 = curveVAxis[0].GetAxisDataFromImgData(imgAxis2);
			v2ch2 = curveVAxis[1].GetAxisDataFromImgData(imgAxis2);

			//----------------------
			// -- Channel 2 --
			labelCh2C1.Text = v1ch2.ToString("0.00");
			labelCh2C2.Text = v2ch2.ToString("0.00");
			labelCh2Diff.Text = ((v2ch2 - v1ch2).ToString("0.00"));

			// -- Channel 1 --
			if (xyMode == (int)ScopeNewSettings.OnOffEnum.Off)
			{
				labelCh1C1.Text = v1ch1.ToString("0.00");
				labelCh1C2.Text = v2ch1.ToString("0.00");
				labelCh1Diff.Text = ((v2ch1 - v1ch1).ToString("0.00"));
			}
			else
			{
				labelCh1C1.Text = "";
				labelCh1C2.Text = "";
				labelCh1Diff.Text = "";
			}

			labelTimeC1.Text = "";
			labelTimeC2.Text = "";
			labelTimeDiff.Text = "";
			labelTimeFreq.Text = "";
		}

		/// <summary>
		/// Fills the arrays sized by CreateTraces. It gives each channel NBR_TRACE_MAX_PERSISTENCE
		/// live curves and resets the memory curves, axes, triangle cursors and flags. curveXY and
		/// curveHAxis are not sized by CreateTraces, so they must already hold
		/// NBR_TRACE_MAX_PERSISTENCE slots.
		/// </summary>
		protected void InitGraphicChannels()
		{
			curveCh.Clear();

			for (int ch = 0; ch < nbrChannels; ch++)
			{
				curveCh.Add(new LVGraphicPointCurve[NBR_TRACE_MAX_PERSISTENCE]);
				for (int trace = 0; trace < ScopeGraphicPanel.NBR_TRACE_MAX_PERSISTENCE; trace++)
				{
					((LVGraphicPointCurve[])curveCh[ch])[trace] = new LVGraphicPointCurve();
				}
			}

			for (int t = 0; t < ScopeGraphicPanel.NBR_TRACE_MAX_PERSISTENCE; t++)
			{
				curveXY[t] = new LVGraphicPointCurve();
				curveHAxis[t] = new LVGraphicLinAxis();
			}

			// curveVAxis has nbrChannels + 1 slots, matching its allocation in CreateTraces, so
			// this loop runs one past the channel count.
			for (int ch = 0; ch < nbrChannels + 1; ch++)
			{
				curveVAxis[ch] = new LVGraphicLinAxis();
			}

			for (int ch = 0; ch < nbrChannels; ch++)
			{
				curveM1Ch[ch] = new LVGraphicPointCurve();
				curveM2Ch[ch] = new LVGraphicPointCurve();
				curveVM1Axis[ch] = new LVGraphicLinAxis();
				curveVM2Axis[ch] = new LVGraphicLinAxis();

				graphicPosTrace[ch] = new LVGraphicLinTriangleCursor(15, 7);
				graphicPosTraceM1[ch] = new LVGraphicLinTriangleCursor(15, 7);
				graphicPosTraceM2[ch] = new LVGraphicLinTriangleCursor(15, 7);

				posTraceCursor[ch] = new LVGraphicCursor();
				posTraceCursorM1[ch] = new LVGraphicCursor();
				posTraceCursorM2[ch] = new LVGraphicCursor();

				// Every channel starts with no position cursor selected and both memory traces
				// off.
				posTraceCursorSelected[ch] = false;
				posTraceCursorM1Selected[ch] = false;
				posTraceCursorM2Selected[ch] = false;

				m1ChOn[ch] = false;
				m2ChOn[ch] = false;
			}
		}

		/// <summary>
		/// Allocates empty per-channel arrays; their elements stay null until InitGraphicChannels
		/// runs. Calling this again drops any objects held before.
		/// </summary>
		protected void CreateTraces()
		{
			curveM1Ch = new LVGraphicPointCurve[nbrChannels];
			curveM2Ch = new LVGraphicPointCurve[nbrChannels];

			graphicPosTrace = new LVGraphicLinTriangleCursor[nbrChannels];
			graphicPosTraceM1 = new LVGraphicLinTriangleCursor[nbrChannels];
			graphicPosTraceM2 = new LVGraphicLinTriangleCursor[nbrChannels];

			posTraceCursor = new LVGraphicCursor[nbrChannels];
			posTraceCursorM1 = new LVGraphicCursor[nbrChannels];
			posTraceCursorM2 = new LVGraphicCursor[nbrChannels];

			posTraceCursorSelected = new bool[nbrChannels];
			posTraceCursorM1Selected = new bool[nbrChannels];
			posTraceCursorM2Selected = new bool[nbrChannels];

			curveVAxis = new LVGraphicLinAxis[nbrChannels + 1];
			curveVM1Axis = new LVGraphicLinAxis[nbrChannels];
			curveVM2Axis = new LVGraphicLinAxis[nbrChannels];

			m1ChOn = new bool[nbrChannels];
			m2ChOn = new bool[nbrChannels];
		}

		/// <summary>
		/// Returns an array of point curves corresponding to the channel.
		/// </summary>
		/// <param name="channel"></param>
		/// <returns></returns>
		protected LVGraphicPointCurve[] CurveCh(int channel)
		{
			// Out-of-range channels return null, yet callers index the result directly with 0 and
			// 1. Those calls therefore rely on nbrChannels being at least 2.
			if (channel > (nbrChannels - 1) || channel < 0)
				return null;

			// curveCh holds each channel's curve array as an element that must be cast back to
			// LVGraphicPointCurve[].
			return ((LVGraphicPointCurve[])curveCh[channel]);
		}

		protected virtual void GenerateCurves()
		{
		}
		#endregion

		#region Channel display properties

		/// <summary>
		/// Exact equality is reliable here because UpdateChannelData only ever assigns the literals
		/// 1, 1E+3 or 1E+6. Any other factor falls to the last key.
		/// </summary>
		protected void UpdateFreqTitle(double freqFactor)
		{
			// For frequency estimate
			string freqLKey = LVLanguage.GetText("LKEY_136", Assembly.GetExecutingAssembly()) + " ";
			if (freqFactor == 1E+6)
				freqLKey = freqLKey + LVLanguage.GetText("LKEY_202", Assembly.GetExecutingAssembly());
			else if (freqFactor == 1E+3)
				freqLKey = freqLKey + LVLanguage.GetText("LKEY_203", Assembly.GetExecutingAssembly());
			else
				freqLKey = freqLKey + LVLanguage.GetText("LKEY_204", Assembly.GetExecutingAssembly());

			SetLabelTextThreadSafe(this.labelFreqTitle, freqLKey);
		}
		
		# region virtualized

		/// <summary>
		/// Builds one channel's description label: its name, then either Off, or the coupling plus
		/// the scale with a unit. A failed settings lookup is traced and leaves the defaults in
		/// place. Channel 2 reads the external-channel settings.
		/// </summary>
		protected virtual void UpdateSettingCh(int channel)
		{
			int inputOnOff = 0;
			int coupling = 0;
			float scale = 0.0F;
			string chStr = "";
			LVLabel labelInfo = null;

			ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

			if (Scope.GetApp() == null)
				return;

			InstrumentModule instModule = Scope.GetApp().Module;

			try
			{
				switch (channel)
				{
					case 0: // Channel 1
						chStr = LVLanguage.GetText("LKEY_165", Assembly.GetExecutingAssembly()) + " ";
						inputOnOff = (int)(settings["Ch1Input"].Value);
						coupling = (int)(settings["Ch1Coupling"].Value);
						scale = settings.ScaleValCh1;
						labelInfo = labelCh1Desc;
						break;
					case 1: // Channel 2
						chStr = LVLanguage.GetText("LKEY_166", Assembly.GetExecutingAssembly()) + " ";
						inputOnOff = (int)(settings["Ch2Input"].Value);
						coupling = (int)(settings["Ch2Coupling"].Value);
						scale = settings.ScaleValCh2;
						labelInfo = labelCh2Desc;
						break;
					case 2: // Channel 3 (External channel)
						chStr = LVLanguage.GetText("LKEY_190", Assembly.GetExecutingAssembly()) + " ";
						inputOnOff = (int)(settings["ChExtVisible"].Value);
						coupling = (int)(settings["ChExtCoupling"].Value);
						// The external scale is stored as an integer and divided by 1000. Example:
						// 500 becomes 0.5.
						scale = (int)(settings["ChExtScale"].Value) / 1000.0F;
						labelInfo = labelChEDesc;
						break;
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLine(exc.Message);
			}

			// ON/OFF
			if (inputOnOff == (int)ScopeNewSettings.OnOffEnum.Off)
			{
				chStr = chStr +
					  ScopeNewSettings.OnOffEnum.Off.ToString();
			}
			else
			{
				// AC/DC
				if (coupling == (int)ScopeNewSettings.AcDcEnum.AC)
					chStr = chStr + ScopeNewSettings.AcDcEnum.AC.ToString() + " ";
				else
					chStr = chStr + ScopeNewSettings.AcDcEnum.DC.ToString() + " ";

				// Scale
				if (scale < 0.1f)
				{
					// Scales below 0.1 are shown multiplied by 1000 with the first unit key.
					// Example: 0.05 is shown as "50.0".
					scale = scale * 1000;
					chStr = chStr + scale.ToString("0.0") + " " + LVLanguage.GetText("LKEY_191", Assembly.GetExecutingAssembly());
				}
				else
				{
					chStr = chStr + scale.ToString("0.0") + " " + LVLanguage.GetText("LKEY_192", Assembly.GetExecutingAssembly());
				}
			}

			SetLabelTextThreadSafe(labelInfo, chStr);
		}

		/// <summary>
		/// Samples channel 1, then channel 2, into the same yAxis buffer, running the AC/DC
		/// calculation after each pass. The second pass overwrites the first only after its result
		/// is computed. tBase is the time per displayed point. Example: time base 0.001, 10
		/// divisions and 501 displayed points give 0.01 / 500 = 0.00002.
		/// </summary>
		protected virtual void UpdateChannelData()
		{
			bool ch1ACDCOn;
			bool ch2ACDCOn;
			int numDataPoints;
			int currentDataVal;
			double frequency1, rmsVoltage1, avgVoltage1;
			double frequency2, rmsVoltage2, avgVoltage2;
			double freqFactor = 1;
			double resultFrequency;

			double tBase;
			float[] yAxis = new float[nbrAcqPoints];

			InstrumentModule instModule = Scope.GetApp().Module;

			InstrumentsCalcul calculator = new InstrumentsCalcul();

			ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;
			currentDataVal = (int)settings["CurrentData"].Value;
			tBase = settings.TimeBaseVal * graphicGrid.VerticalDivisionNb / (nbrDisplayedPoints - 1);

			switch (currentDataVal)
			{
				case (int)ScopeNewSettings.CurrentDataEnum.Memory1:
					// The count passed to the calculation comes from the curve's stored data,
					// while the loop always fills nbrAcqPoints samples at integer x positions.
					numDataPoints = curveM1Ch[0].Data.Count;
					for (int indP = 0; indP < nbrAcqPoints; indP++)
						yAxis[indP] = curveM1Ch[0].GetYAtXPosition(indP);
					break;
				case (int)ScopeNewSettings.CurrentDataEnum.Memory2:
					numDataPoints = curveM2Ch[0].Data.Count;
					for (int indP = 0; indP < nbrAcqPoints; indP++)
						yAxis[indP] = curveM2Ch[0].GetYAtXPosition(indP);
					break;
				default:
					numDataPoints = CurveCh(0)[traceActive].Data.Count;
					for (int indP = 0; indP < nbrAcqPoints; indP++)
						yAxis[indP] = CurveCh(0)[traceActive].GetYAtXPosition(indP);
					break;
			}

			// When the calculation returns false, frequency and RMS are shown as "?" below, but
			// the average is still displayed.
			ch1ACDCOn = calculator.CalculACDCF(numDataPoints, yAxis, tBase, out avgVoltage1, out rmsVoltage1, out frequency1);

			switch (currentDataVal)
			{
				case (int)ScopeNewSettings.CurrentDataEnum.Memory1:
					numDataPoints = curveM1Ch[1].Data.Count;
					for (int indP = 0; indP < nbrAcqPoints; indP++)
						yAxis[indP] = curveM1Ch[1].GetYAtXPosition(indP);
					break;
				case (int)ScopeNewSettings.CurrentDataEnum.Memory2:
					numDataPoints = curveM2Ch[1].Data.Count;
					for (int indP = 0; indP < nbrAcqPoints; indP++)
						yAxis[indP] = curveM2Ch[1].GetYAtXPosition(indP);
					break;
				default:
					numDataPoints = CurveCh(1)[traceActive].Data.Count;
					for (int indP = 0; indP < nbrAcqPoints; indP++)
						yAxis[indP] = CurveCh(1)[traceActive].GetYAtXPosition(indP);
					break;
			}

			ch2ACDCOn = calculator.CalculACDCF(numDataPoints, yAxis, tBase, out avgVoltage2, out rmsVoltage2, out frequency2);

			// Choose the frequency display unit
			if (ch1ACDCOn)
			{
				// One factor is shared by both channels, so one unit title fits both readouts. It
				// is set only inside the branch of the first channel whose calculation succeeded,
				// and stays 1 when neither succeeds. Example: a channel 1 frequency of 2.5E+6
				// selects 1E+6 and is shown as 2.50.
				if (frequency1 > 1E+6) freqFactor = 1E+6;
				else if (frequency2 > 1E+3) freqFactor = 1E+3;
			}
			else if (ch2ACDCOn)
			{
				if (frequency2 > 1E+6) freqFactor = 1E+6;
				else if (frequency2 > 1E+3) freqFactor = 1E+3;
			}

			// Display values
			// Ch1
			if (ch1ACDCOn)
			{
				resultFrequency = frequency1 / freqFactor;
				SetLabelTextThreadSafe(this.labelCh1Freq, this.CustomFormatFloat(resultFrequency));
				SetLabelTextThreadSafe(this.labelCh1RMS, this.CustomFormatFloat(rmsVoltage1));
			}
			else
			{
				SetLabelTextThreadSafe(this.labelCh1Freq, "?");
				SetLabelTextThreadSafe(this.labelCh1RMS, "?");
			}

			SetLabelTextThreadSafe(this.labelCh1AVG, this.CustomFormatFloat(avgVoltage1));

			//Ch2
			if (ch2ACDCOn)
			{
				resultFrequency = frequency2 / freqFactor;
				SetLabelTextThreadSafe(this.labelCh2Freq, this.CustomFormatFloat(resultFrequency));
				SetLabelTextThreadSafe(this.labelCh2RMS, this.CustomFormatFloat(rmsVoltage2));
			}
			else
			{
				SetLabelTextThreadSafe(this.labelCh2Freq, "?");
				SetLabelTextThreadSafe(this.labelCh2RMS, "?");
			}

			SetLabelTextThreadSafe(this.labelCh2AVG, this.CustomFormatFloat(avgVoltage2));

			// The title is refreshed last, with the same factor that divided both frequencies.
			UpdateFreqTitle(freqFactor);
		}

		protected string GetStringFromKey(string key)
		{
			return LVLanguage.GetText(key, Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Finds the cursor by reference comparison against each known triangle cursor and writes
		/// the position to the matching setting. The external cursor's position is stored as the
		/// trigger position. A cursor that matches none writes nothing, and only channels 0 and 1
		/// are checked.
		/// </summary>
		protected virtual void StoreTracePosition(LVGraphicLinTriangleCursor cursorSel, float posTrace)
		{
			InstrumentModule instModule = Scope.GetApp().Module;
			ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

			if (cursorSel == graphicPosTrace[0])
			{
				settings["Position1"].Value = posTrace;

			}
			else if (cursorSel == graphicPosTrace[1])
			{
				settings["Position2"].Value = posTrace;
			}
			else if (cursorSel == graphicPosTraceM1[0])
			{
				settings["PositionM1Ch1"].Value = posTrace;
			}
			else if (cursorSel == graphicPosTraceM1[1])
			{
				settings["PositionM1Ch2"].Value = posTrace;
			}
			else if (cursorSel == graphicPosTraceM2[0])
			{
				settings["PositionM2Ch1"].Value = posTrace;
			}
			else if (cursorSel == graphicPosTraceM2[1])
			{
				settings["PositionM2Ch2"].Value = posTrace;
			}
            else if (cursorSel == graphicPosTraceMath)
            {
                settings["PositionMath"].Value = posTrace;
            }
            else if (cursorSel == graphicPosTraceExt)
			{
				settings["TrigPosition"].Value = posTrace;
			}
		}

		/// <summary>
		/// Virtual so that a derived panel can change how every frequency, RMS and average readout
		/// is formatted; the default is two decimals.
		/// </summary>
		protected virtual string CustomFormatFloat(double aDouble)
		{
			return aDouble.ToString("0.00");
		}

		#endregion

		#endregion
	}
}
