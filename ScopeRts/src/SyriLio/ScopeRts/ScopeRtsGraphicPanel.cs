/*
 * Draws and annotates a two-channel oscilloscope view with an external channel, built on
 * ScopeGraphicPanel. Setting changes reach OnSettingsChanged, which updates the trigger object and
 * the on-screen markers and then calls the redraw methods. DisplayCurves applies AC coupling,
 * builds the XY or math curve and sets the curve axis ranges from the scale, position and invert
 * settings before refreshing the panel. UpdateOtherData recomputes the DC, RMS and frequency
 * readouts and the channel, time base and trigger labels, and the cursor methods turn cursor
 * positions into channel values and times. DisplayCurves and UpdateOtherData take one static lock
 * that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments;
using RaltaLia.Instruments.Scope;
using RaltaLia.Settings;
using RaltaLia.Localization;
using System.Diagnostics;

namespace RaltaLia.SyriLio.ScopeRts
{
    /// <summary>
    /// Apart from the settings object and the lock, the curves, axes, labels and counters used here
    /// come from ScopeGraphicPanel.
    /// </summary>
    class ScopeRtsGraphicPanel : ScopeGraphicPanel
    {
        #region "Declarations"

        /// <summary>
        /// The numeric values are also used as indices. CurveCh takes 0 and 1, the coupling array
        /// in UpdateCurvesCoupling takes all three, and UpdateSettingCh switches on them, so
        /// reordering them changes which curve and which setting each index reaches.
        /// </summary>
        public enum Channel { Channel1 = 0, Channel2 = 1, ChannelExt = 2 }

        /// <summary>
        /// A keyed settings store that is read on every redraw. The cast at each lookup must match
        /// the type the setting holds.
        /// </summary>
        ScopeRtsNewSettings scopeSettings;
        /// <summary>
        /// Because it is static, one lock serializes DisplayCurves, UpdateOtherData and the
        /// AC-coupling rewrite across every panel instance. Monitor locks are reentrant, so
        /// UpdateCurvesCoupling can lock again while DisplayCurves already holds the lock.
        /// </summary>
        private static object displayLock = new object();

        #endregion
        #region "Constructeurs"
        public ScopeRtsGraphicPanel(ScopeRtsNewSettings settings)
            : base()
        {
            // Only keeps the reference. The event subscriptions are made in OnLoad, so changes
            // made before load do not reach OnSettingsChanged through them.
            scopeSettings = settings;

        }
        #endregion

        #region "Methods"
        #region "Other"
        protected override void OnLoad(object sender, EventArgs e)
        {
            // Hooks the handler to the custom time base and sampling values, the three trigger
            // settings and the cursor type, before the base load runs. Each of these names has its
            // own case in OnSettingsChanged.
            scopeSettings["CustomTimeBaseUnit"].SettingsChanged += this.OnSettingsChanged;
            scopeSettings["CustomTimeBaseValue"].SettingsChanged += this.OnSettingsChanged;

            scopeSettings["CustomSamplingUnit"].SettingsChanged += this.OnSettingsChanged;
            scopeSettings["CustomSamplingValue"].SettingsChanged += this.OnSettingsChanged;

            scopeSettings["TrigSource"].SettingsChanged += this.OnSettingsChanged;
            scopeSettings["TrigLevel"].SettingsChanged += this.OnSettingsChanged;
            scopeSettings["TrigSlope"].SettingsChanged += this.OnSettingsChanged;

            scopeSettings["Cursors"].SettingsChanged += this.OnSettingsChanged;

            base.OnLoad(sender, e);
            
        }
        /// <summary>
        /// Picks a scale per channel with SelectOptimalScale and writes it back as a Scale enum
        /// into Ch1Scale, Ch2Scale and ChExtScale. In XY mode the Ch1Scale choice is made with
        /// argument 3 instead of the channel 1 index. Channel 2 and the external channel are
        /// handled the same way in both modes.
        /// </summary>
        public override void DoAutoScale()
        {
            int channelScale;

            if((int)scopeSettings["XYMode"].Value == (int)ScopeNewSettings.OnOffEnum.Off)
            {
                channelScale = SelectOptimalScale((int)Channel.Channel1);
            }
            else
            {
                channelScale = SelectOptimalScale(3);
            }

            scopeSettings["Ch1Scale"].Value = (ScopeNewSettings.Scale)channelScale;
            channelScale = SelectOptimalScale((int)Channel.Channel2);
            scopeSettings["Ch2Scale"].Value = (ScopeNewSettings.Scale)channelScale;


            channelScale = SelectOptimalScale((int)Channel.ChannelExt);
            scopeSettings["ChExtScale"].Value = (ScopeNewSettings.Scale)channelScale;
        }
        /// <summary>
        /// Rebuilds the display while holding displayLock. AC coupling first rewrites the channel
        /// curves. The settings are then read into local arrays indexed by channel, and one of two
        /// branches sets the draw flags and axis ranges before graphicPanel.Refresh. The XY and
        /// math curves are built after coupling, so they use the coupled data.
        /// </summary>
        public override void DisplayCurves()
        {
            lock (displayLock)
            {

             

                // Curves whose coupling is AC get the DC value from CalculDC subtracted in place,
                // so every read below sees the coupled data.
                UpdateCurvesCoupling(Channel.Channel1);
                UpdateCurvesCoupling(Channel.Channel2);
                UpdateCurvesCoupling(Channel.ChannelExt);

                // In each local two-element array, index 0 is channel 1 and index 1 is channel 2.
                int[] channelInput = new int[2];
                float[] channelScale = new float[2];
                int[] channelInvert = new int[2];
                float[] channelPosition = new float[2];

                float[] m1ChannelPosition = new float[2];
                float[] m2ChannelPosition = new float[2];

                channelInput[0] = (int)scopeSettings["Ch1Input"].Value;
                // The enum's numeric value is used directly as the scale magnitude. A Custom scale
                // is replaced below.
                channelScale[0] = (int)scopeSettings["Ch1Scale"].Value;
                channelInvert[0] = (int)scopeSettings["Ch1Invert"].Value;
                channelPosition[0] = scopeSettings.Position1;

                m1ChannelPosition[0] = scopeSettings.PositionM1Ch1;
                m1ChannelPosition[1] = scopeSettings.PositionM1Ch2;

                // Used only in XY mode, as the horizontal counterpart of a channel position.
                float xPosition = scopeSettings.PositionX;

                channelInput[1] = (int)scopeSettings["Ch2Input"].Value;
                channelScale[1] = (int)scopeSettings["Ch2Scale"].Value;
                channelInvert[1] = (int)scopeSettings["Ch2Invert"].Value;
                channelPosition[1] = scopeSettings.Position2;

                m2ChannelPosition[0] = scopeSettings.PositionM2Ch1;
                m2ChannelPosition[1] = scopeSettings.PositionM2Ch2;


  

                bool m1ChVisible;
                bool m2ChVisible;

                int viewMemories = (int)scopeSettings["ViewMemories"].Value;
                int mem1Enabled = (int)scopeSettings["Mem1Enabled"].Value;
                int mem2Enabled = (int)scopeSettings["Mem2Enabled"].Value;
                int showLastAcq = (int)scopeSettings["ShowLastAcq"].Value;
                int math = (int)scopeSettings["ChMathFonction"].Value;
                float mathPosition = scopeSettings.PositionMath;
                float trigPosition = (float)scopeSettings["TrigPosition"].Value;
                int xySelection = (int)scopeSettings["XYMode"].Value;
                int persistence = (int)scopeSettings["Persistence"].Value;
                int extVisible = (int)scopeSettings["ChExtVisible"].Value;
                float scaleWindowHeightOffset;
                float valueOfOneDivision;

                int externalChannelScale = (int)scopeSettings["ChExtScale"].Value;

                // A custom scale resolves to value times unit. For example, 2.5 with a unit of
                // 1000 gives 2500.
                if (channelScale[0] == (int)ScopeNewSettings.Scale.Custom)
                {
                    float customValue = (float)scopeSettings["Ch1CustomScaleValue"].Value;
                    int customUnit = (int)scopeSettings["Ch1CustomScaleUnit"].Value;
                    channelScale[0] = customValue * customUnit;
                }
                if(channelScale[1] == (int)ScopeNewSettings.Scale.Custom)
                {
                    float customValue = (float)scopeSettings["Ch2CustomScaleValue"].Value;
                    int customUnit = (int)scopeSettings["Ch2CustomScaleUnit"].Value;
                    channelScale[1] = customValue * customUnit;
                }


                #region XY
                // XY mode rebuilds curveXY from the active trace and hides the time curves, the
                // math curve and the external curve. Channel 1's scale sets the horizontal axis
                // and channel 2's scale sets vertical axis 1.
                if (xySelection == (int)ScopeNewSettings.OnOffEnum.On)
                {
                    curveXY[traceActive].ClearData();
                    // Each point pairs channel 1's value with channel 2's value at the same
                    // acquisition index, so pairs are matched by index and not by x value.
                    for (int i = 0; i < nbrAcqPoints; i++)
                    {
                        float yV0 = CurveCh((int)Channel.Channel1)[traceActive].GetYAtXPosition(i);
                        float yV1 = CurveCh((int)Channel.Channel2)[traceActive].GetYAtXPosition(i);

                        curveXY[traceActive].AddData(yV0, yV1);
                    }

                    curveXY[traceActive].DoDraw = true;

                    curveMath.DoDraw = false;

                    for (int i = 0; i < nbrTrace; i++)
                    {
                        CurveCh(0)[i].DoDraw = false;
                        CurveCh(1)[i].DoDraw = false;
                    }

                    curveExt.DoDraw = false;

                    // valueOfOneDivision is 1000 divided by the grid axis span. With a span of 10
                    // it is 100, and a scale of 500 then gives -2.5 to 2.5, a window of scale
                    // times span over 1000.
                    valueOfOneDivision = 1000f / (graphicHAxis.Max - graphicHAxis.Min);

                    curveHAxis[traceActive].Min = -channelScale[0] / valueOfOneDivision / 2;

                    curveHAxis[traceActive].Max = channelScale[0] / valueOfOneDivision / 2;

                    valueOfOneDivision = 1000f / (graphicVAxis.Max - graphicVAxis.Min);

                    curveVAxis[1].Min = -channelScale[1] / valueOfOneDivision / 2;
                    curveVAxis[1].Max = channelScale[1] / valueOfOneDivision / 2;


                    
                    // Shifts the window by position, keeping its height. With a height of 5 and a
                    // position of 0.25 the axis becomes -1.25 to 3.75, so position is the fraction
                    // of the window that lies below zero.
                    scaleWindowHeightOffset = (curveHAxis[traceActive].Max - curveHAxis[traceActive].Min);

                    curveHAxis[traceActive].Min = -xPosition * scaleWindowHeightOffset;
                    curveHAxis[traceActive].Max = (1 - xPosition) * scaleWindowHeightOffset;


                    scaleWindowHeightOffset = (curveVAxis[1].Max - curveVAxis[1].Min);

                    curveVAxis[1].Min = -channelPosition[1] * scaleWindowHeightOffset;
                    curveVAxis[1].Max = (1 - channelPosition[1]) * scaleWindowHeightOffset;



                    // Invert negates both ends, which leaves Min above Max so the axis maps values
                    // in the reverse direction.
                    if (channelInvert[0] == (int)ScopeNewSettings.OnOffEnum.On)
                    {
                        curveHAxis[traceActive].Min = -curveHAxis[traceActive].Min;
                        curveHAxis[traceActive].Max = -curveHAxis[traceActive].Max;
                    }

                    if (channelInvert[1] == (int)ScopeNewSettings.OnOffEnum.On)
                    {
                        curveVAxis[1].Min = -curveVAxis[1].Min;
                        curveVAxis[1].Max = -curveVAxis[1].Max;
                    }


                }
                else
                {
                    curveXY[traceActive].DoDraw = false;

                    // Both memory selections are taken from the same ViewMemories value, and
                    // M1andM2 makes both visible.
                    M1ViewingSelection m1Sel = (M1ViewingSelection)viewMemories;

                    m1ChVisible = (m1Sel == M1ViewingSelection.M1 || m1Sel == M1ViewingSelection.M1andM2);

                    M1ViewingSelection m2Sel = (M1ViewingSelection)viewMemories;
                    m2ChVisible = (m2Sel == M1ViewingSelection.M2 || m2Sel == M1ViewingSelection.M1andM2);

                    // These flags are assigned again further down with the extra m1ChOn and m2ChOn
                    // conditions, and those later assignments decide what is drawn.
                    curveM1Ch[0].DoDraw = (m1ChVisible && (mem1Enabled == (int)EnabledDisabledEnum.Enabled) ? true : false);
                    curveM1Ch[1].DoDraw = (m1ChVisible && (mem1Enabled == (int)EnabledDisabledEnum.Enabled) ? true : false);
                    curveM2Ch[0].DoDraw = (m2ChVisible && (mem2Enabled == (int)EnabledDisabledEnum.Enabled) ? true : false);
                    curveM2Ch[1].DoDraw = (m2ChVisible && (mem2Enabled == (int)EnabledDisabledEnum.Enabled) ? true : false);

                    ///--------------- Courbe math -------------------
                    if (math == (int)ScopeNewSettings.ChannelMath.Ch1PlusCh2)
                    {
                        // Ch1PlusCh2 works in screen pixels. Each sample becomes a pixel row on
                        // its own channel axis, channel 2 is shifted so its zero row lands on
                        // channel 1's zero row, and the two offsets from zero are added and mapped
                        // back through channel 1's axis. Example: channel 1's zero is at row 100
                        // and channel 2's at 120, with samples at rows 80 and 110. Channel 2's
                        // sample moves to 90, and the sum row is 80 + 90 - 100 = 70, read back on
                        // channel 1's axis.
                        curveMath.ClearData();

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            // Stops at the shorter of the two data lists, so the math curve never
                            // holds more points than either channel.
                            if ((i >= CurveCh(0)[traceActive].Data.Count) ||
                                (i >= CurveCh(1)[traceActive].Data.Count))
                            {
                                break;
                            }

                            int yI0 = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(0)[traceActive].Data[i].Y);
                            int yI1 = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(1)[traceActive].Data[i].Y);

                            int yZ0 = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(0);
                            int diffZero = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(0) - yZ0;

                            yI1 -= diffZero;

                            float mathValue = CurveCh(0)[traceActive].VerticalAxis.GetAxisDataFromImgData(yI0 + yI1 - yZ0);

                            curveMath.AddData(i, mathValue);
                        }
                    }

                    else if (math == (int)ScopeNewSettings.ChannelMath.Ch1LessCh2)
                    {
                        // Uses the same pixel-space method as the sum, but subtracts channel 2's
                        // offset from zero. Rows 80 and 90 with zero at row 100 give 80 - 90 + 100
                        // = 90.
                        curveMath.ClearData();

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            if ((i >= CurveCh(0)[traceActive].Data.Count) ||
                                (i >= CurveCh(1)[traceActive].Data.Count))
                            {
                                break;
                            }

                            int yI0 = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(0)[traceActive].Data[i].Y);
                            int yI1 = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(1)[traceActive].Data[i].Y);

                            int yZ0 = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(0);
                            int diffZero = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(0) - yZ0;

                            yI1 -= diffZero;

                            float mathValue = CurveCh(0)[traceActive].VerticalAxis.GetAxisDataFromImgData(yI0 - yI1 + yZ0);

                            curveMath.AddData(i, mathValue);
                        }
                    }

                    // curveMath is cleared and refilled only for the two functions handled above.
                    // With None it keeps its old points but is not drawn.
                    curveMath.DoDraw = (math == (int)ScopeNewSettings.ChannelMath.None ? false : true);

                    //---------------- Courbe Ext ------------------
                    curveExt.DoDraw = (extVisible == (int)ScopeNewSettings.OnOffEnum.On ? true : false);

                    int xOffset = 0;
                    // CalculTrig gives the first sample index shown, which is used below as the
                    // start of the horizontal window.
                    xOffset = CalculTrig();

                    for (int i = 0; i < nbrTrace; i++)
                    {
                        // Live traces are drawn only when the channel input is On and ShowLastAcq
                        // is On. Every trace in the history gets the same flag.
                        CurveCh(0)[i].DoDraw = (channelInput[(int)Channel.Channel1] == (int)ScopeNewSettings.OnOffEnum.On ?
                            ((showLastAcq == (int)ScopeNewSettings.OnOffEnum.On ? true : false)) : false);
                    }

                    // Final memory flags: the channel must be switched on for that memory (m1ChOn,
                    // m2ChOn), and the memory must be selected for viewing and enabled.
                    curveM1Ch[0].DoDraw = (m1ChOn[0] && m1ChVisible && (mem1Enabled == (int)EnabledDisabledEnum.Enabled ? true : false));
                    curveM2Ch[0].DoDraw = (m2ChOn[0] && m2ChVisible && (mem2Enabled == (int)EnabledDisabledEnum.Enabled ? true : false));

                    for (int i = 0; i < nbrTrace; i++)
                    {
                        CurveCh(1)[i].DoDraw = (channelInput[(int)Channel.Channel2] == (int)ScopeNewSettings.OnOffEnum.On ?
                                    (showLastAcq == (int)ScopeNewSettings.OnOffEnum.On ? true : false) : false);
                    }

                    curveM1Ch[1].DoDraw = (m1ChOn[1] && m1ChVisible && (mem1Enabled == (int)EnabledDisabledEnum.Enabled ? true : false));
                    curveM2Ch[1].DoDraw = (m2ChOn[1] && m2ChVisible && (mem2Enabled == (int)EnabledDisabledEnum.Enabled ? true : false));


                    //-----------------------------------------------
                    //
                    //
                    //      Principal
                    //
                    //
                    //-----------------------------------------------
                    for (int i = 0; i < 2; i++)
                    {
                        

                        // Uses the same window arithmetic as XY mode, for both channels. The
                        // memory axes reuse this channel's window height with their own positions
                        // and are not inverted, so only the live channel axis flips.
                        valueOfOneDivision = 1000f / (graphicVAxis.Max - graphicVAxis.Min);

                        curveVAxis[i].Min = -channelScale[i] / valueOfOneDivision / 2;
                        curveVAxis[i].Max = channelScale[i] / valueOfOneDivision / 2;

                        scaleWindowHeightOffset = (curveVAxis[i].Max - curveVAxis[i].Min);

                        curveVAxis[i].Min = -channelPosition[i] * scaleWindowHeightOffset;
                        curveVAxis[i].Max = (1 - channelPosition[i]) * scaleWindowHeightOffset;


                        curveVM1Axis[i].Min = -m1ChannelPosition[i] * scaleWindowHeightOffset;
                        curveVM1Axis[i].Max = (1 - m1ChannelPosition[i]) * scaleWindowHeightOffset;

                        curveVM2Axis[i].Min = -m2ChannelPosition[i] * scaleWindowHeightOffset;
                        curveVM2Axis[i].Max = (1 - m2ChannelPosition[i]) * scaleWindowHeightOffset;

                        if (channelInvert[i] == (int)ScopeNewSettings.OnOffEnum.On)
                        {
                            curveVAxis[i].Min = -curveVAxis[i].Min;
                            curveVAxis[i].Max = -curveVAxis[i].Max;
                        }
                    }

                    // The math axis takes its height from channel 1's axis after inversion. An
                    // inverted channel 1 therefore gives a negative height and flips the math axis
                    // as well.
                    scaleWindowHeightOffset = (curveVAxis[0].Max - curveVAxis[0].Min);

                    curveVMathAxis.Min = -mathPosition * scaleWindowHeightOffset;
                    curveVMathAxis.Max = ((1 - mathPosition) * scaleWindowHeightOffset);

                    valueOfOneDivision = 1000f / (graphicVAxis.Max - graphicVAxis.Min);

                    // The external channel uses the last vertical axis, with its enum scale value
                    // as the scale and TrigPosition as its vertical position.
                    curveVAxis[curveVAxis.Length - 1].Min = -externalChannelScale / valueOfOneDivision / 2;
                    curveVAxis[curveVAxis.Length - 1].Max = externalChannelScale / valueOfOneDivision / 2;

                    scaleWindowHeightOffset = (curveVAxis[curveVAxis.Length - 1].Max - curveVAxis[curveVAxis.Length - 1].Min);

                    curveVAxis[curveVAxis.Length - 1].Min = -trigPosition * scaleWindowHeightOffset;
                    curveVAxis[curveVAxis.Length - 1].Max = (1 - trigPosition) * scaleWindowHeightOffset;

                    // Each memory window starts at the trigger position stored for that memory and
                    // spans nbrDisplayedPoints samples. A start of 200 with 500 points gives 200
                    // to 699.
                    curveHM1Axis.Min = posTrigM1;
                    curveHM1Axis.Max = posTrigM1 + nbrDisplayedPoints - 1;

                    curveHM2Axis.Min = posTrigM2;
                    curveHM2Axis.Max = posTrigM2 + nbrDisplayedPoints - 1;

                    // The live window starts at CalculTrig's offset and has the same width.
                    curveHAxis[traceActive].Min = xOffset;
                    curveHAxis[traceActive].Max = xOffset + nbrDisplayedPoints - 1;

                }
                #endregion

                // A single refresh serves both branches and runs while the lock is still held.
                graphicPanel.Refresh();

                
            }
        }
        /// <summary>
        /// Refreshes all text readouts while holding displayLock. The order is measurements, then
        /// the three channel description labels, the time base or sampling label, the trigger state
        /// and the trigger source. Labels are written through the thread-safe helpers.
        /// </summary>
        public override void UpdateOtherData()
        {
            lock (displayLock)
            {

            

                 
                UpdateChannelData();
 
                UpdateSettingCh(0);
                UpdateSettingCh(1);
                UpdateSettingCh(2);

                float timeBase;
                int sourceVal;
                string text;

                //Time Base
                if ((int)scopeSettings["XYMode"].Value == (int)ScopeNewSettings.OnOffEnum.Off)
                {
                    // In time mode the label shows the time base. The enum's numeric value is the
                    // magnitude, and Custom resolves to value times unit.
                    timeBase = (int)scopeSettings["TimeBase"].Value;

                    if (timeBase == (float)ScopeNewSettings.TimeBaseEnum.Custom)
                    {
                        float customTime = (float)scopeSettings["CustomTimeBaseValue"].Value;
                        int customTimeUnit = (int)scopeSettings["CustomTimeBaseUnit"].Value;

                        timeBase = customTime * customTimeUnit;
                    }
                    text = LVLanguage.GetText("LKEY_137", Assembly.GetExecutingAssembly()) + " ";
                    // The enum values _100_us and _100_ms are used as band limits. Below the first
                    // the magnitude is divided by 1000, below the second by 1e6, and otherwise by
                    // 1e9, and each band appends its own unit text. A value of 2500 in the first
                    // band reads 2.50.
                    if (timeBase < (int)ScopeNewSettings.TimeBaseEnum._100_us)
                    {
                        timeBase /= 1000;
                        text += timeBase.ToString("0.00") + " " + LVLanguage.GetText("LKEY_193", Assembly.GetExecutingAssembly());

                    }
                    else if (timeBase < (int)ScopeNewSettings.TimeBaseEnum._100_ms)
                    {
                        timeBase /= (float)1e6;
                        text += timeBase.ToString("0.00") + " " + LVLanguage.GetText("LKEY_194", Assembly.GetExecutingAssembly());
                    }
                    else
                    {
                        timeBase /= (float)1e9;
                        text += timeBase.ToString("0.00") + " " + LVLanguage.GetText("LKEY_195", Assembly.GetExecutingAssembly());
                    }
                }
                //Sampling
                else
                {
                    // In XY mode the label shows the sampling setting instead, and a custom
                    // sampling is value times unit times 50.
                    timeBase = (int)scopeSettings["XYSampling"].Value;

                    if (timeBase == (float)ScopeNewSettings.XYSamplingEnum.Custom)
                    {
                        float customSampling = (float)scopeSettings["CustomSamplingValue"].Value;
                        int customSamplingUnit = (int)scopeSettings["CustomSamplingUnit"].Value;

                        timeBase = customSampling * customSamplingUnit * 50;
                    }
                    text = LVLanguage.GetText("LKEY_170", Assembly.GetExecutingAssembly()) + ": ";
                    // Example: a custom value of 3 with a unit of 1000 gives 150000. That is at
                    // least 50000 and below 5e7, so it is divided by 50000 and reads 3.00 with the
                    // middle unit text.
                    if (timeBase < 50000)
                    {
                        timeBase /= 50;
                        text += timeBase.ToString("0.00") + " " + LVLanguage.GetText("LKEY_196", Assembly.GetExecutingAssembly());
                    }
                    else if (timeBase < (float)5e7)
                    {
                        timeBase /= 50000;
                        text += timeBase.ToString("0.00") + " " + LVLanguage.GetText("LKEY_197", Assembly.GetExecutingAssembly());
                    }
                    else
                    {
                        timeBase /= (float)5e7;
                        text += timeBase.ToString("0.00") + " " + LVLanguage.GetText("LKEY_198", Assembly.GetExecutingAssembly());
                    }
                }
                SetLabelTextThreadSafe(labelTimeBaseDesc, text);

                //Trigger Status
                if (isTriggered)
                {
                    // isTriggered selects one text shown in white, and the other text is shown in
                    // red. The flag is only read here.
                    SetLabelTextThreadSafe(labelTrigState, LVLanguage.GetText("LKEY_138", Assembly.GetExecutingAssembly()));
                    SetLabelTextColorThreadSafe(labelTrigState, Color.White);
                }
                else
                {
                    SetLabelTextThreadSafe(labelTrigState, LVLanguage.GetText("LKEY_139", Assembly.GetExecutingAssembly()));
                    SetLabelTextColorThreadSafe(labelTrigState, Color.Red);
                }

                //Trigger Source
                sourceVal = (int)scopeSettings["TrigSource"].Value;
                // The label is a prefix plus the source name, and the external source also gets
                // its AC or DC coupling. An unrecognised source value clears the whole label,
                // prefix included.
                text = LVLanguage.GetText("LKEY_167", Assembly.GetExecutingAssembly()) + " ";
                if (sourceVal == (int)ScopeNewSettings.SourceEnum.Ch1)
                {
                    text += LVLanguage.GetText("LKEY_75", Assembly.GetExecutingAssembly());
                }
                else if (sourceVal == (int)ScopeNewSettings.SourceEnum.Ch2)
                {
                    text += LVLanguage.GetText("LKEY_76", Assembly.GetExecutingAssembly());
                }
                else if (sourceVal == (int)ScopeNewSettings.SourceEnum.Ext)
                {
                    text += LVLanguage.GetText("LKEY_77", Assembly.GetExecutingAssembly());
                    if ((int)scopeSettings["ChExtCoupling"].Value == (int)ScopeNewSettings.AcDcEnum.AC)
                    {
                        text += " " + LVDescGetter.GetTranslateDesc(ScopeNewSettings.AcDcEnum.AC);
                    }
                    else
                    {
                        text += " " + LVDescGetter.GetTranslateDesc(ScopeNewSettings.AcDcEnum.DC);
                    }
                }
                else
                {
                    text = "";
                }

                SetLabelTextThreadSafe(labelTrigSource, text);
 
            }
        }

        /// <summary>
        /// Removes the DC component from channel 1's or channel 2's active-trace curve, or from the
        /// external curve, when that channel's coupling is AC. DC coupling leaves the curve
        /// untouched. The rewritten curve has x equal to the sample index 0 to nbrAcqPoints - 1,
        /// which replaces any earlier x values.
        /// </summary>
        public void UpdateCurvesCoupling(Channel ch)
        {


            InstrumentsCalcul calcul = new InstrumentsCalcul();
            // This empty curve is replaced by the switch for each of the three enum values.
            LVGraphicPointCurve curve = new LVGraphicPointCurve();

     
            float[] data = new float[nbrAcqPoints];
            double dcValue;


            int[] channelCoupling = new int[3];
            

            channelCoupling[0] = (int)scopeSettings["Ch1Coupling"].Value;
            channelCoupling[1] = (int)scopeSettings["Ch2Coupling"].Value;
            channelCoupling[2] = (int)scopeSettings["ChExtCoupling"].Value;


            switch (ch)
            {
                case Channel.Channel1:
                    curve = CurveCh((int)Channel.Channel1)[traceActive];
                    break;

                case Channel.Channel2:
                    curve = CurveCh((int)Channel.Channel2)[traceActive];
                    break;

                case Channel.ChannelExt:
                    curve = curveExt;
                    break;
            }

            int coupling = channelCoupling[(int)ch];

            
            if (coupling == (int)ScopeNewSettings.AcDcEnum.AC)
            {
                // Takes displayLock itself so the read, clear and refill do not interleave with a
                // redraw. When called from DisplayCurves, the lock is already held and is
                // re-entered.
                lock (displayLock)
                {
                    for (int i = 0; i < nbrAcqPoints; i++)
                    {
                        // The curve is sampled at every index up to nbrAcqPoints, whatever its own
                        // length. All samples are copied out before ClearData because the curve is
                        // both the source and the destination.
                        data[i] = curve.GetYAtXPosition(i);
                    }

                    dcValue = calcul.CalculDC(nbrAcqPoints, data);

                    curve.ClearData();

                    for (int i = 0; i < nbrAcqPoints; i++)
                    {
                        // Example: samples 1, 2 and 3 with a DC value of 2 are stored as -1, 0 and
                        // 1.
                        curve.AddData(i, (float)(data[i] - dcValue));
                    }
                }
            }

            
        }

        /// <summary>
        /// Enum.GetValues returns the Scale values ordered by numeric value. Dropping the last one
        /// removes Custom only while Custom has the largest value in the enum.
        /// </summary>
        protected override Array GetAllScalesWithoutCustom()
        {
            List<ScopeNewSettings.Scale> res = new List<ScopeNewSettings.Scale>();
            res.AddRange((ScopeNewSettings.Scale[])Enum.GetValues(typeof(ScopeNewSettings.Scale)));
            return res.GetRange(0, res.Count-1).ToArray();
        }

        /// <summary>
        /// Computes DC, RMS and frequency for both channels, from the live data or from a stored
        /// memory as chosen by CurrentData, and writes them to the measurement labels. Any
        /// exception is caught and its message traced, and labels not yet written keep their
        /// previous text.
        /// </summary>
        protected override void UpdateChannelData()
        {
            try
            {
                bool freq1Found;
                bool freq2Found;

                int currentData;
                int dataCount;

                float sourceTimeBase;

                double cDC;
                double cRMS;
                double cFreq;

                double cDC2;
                double cRMS2;
                double cFreq2;

                double freqDivisor = 1.0;

                double samplePeriod;

                float[] y = new float[nbrAcqPoints];

                InstrumentsCalcul calcul = new InstrumentsCalcul();

                currentData = (int)scopeSettings["CurrentData"].Value;

                sourceTimeBase = scopeSettings.TimeBaseVal;
                    
                // A TimeBaseVal of -1 marks a custom time base, which is value times unit.
                if (sourceTimeBase == -1)
                {
                    float customValue = (float)scopeSettings["CustomTimeBaseValue"].Value;
                    int customUnit = (int)scopeSettings["CustomTimeBaseUnit"].Value;
                    sourceTimeBase = customValue * customUnit;
                }

                // Gives the time per sample: the time base times graphicGrid.VerticalDivisionNb,
                // spread over nbrDisplayedPoints - 1 intervals. For example, 1000 with 10
                // divisions and 501 points gives 1000 * 10 / 500 = 20.
                samplePeriod = sourceTimeBase * graphicGrid.VerticalDivisionNb / (nbrDisplayedPoints-1);

                


                // Memory1 and Memory2 read the stored memory curves, and any other value reads the
                // live active trace. dataCount is the chosen curve's own length, while y is filled
                // to nbrAcqPoints.
                switch (currentData)
                {
                    case (int)ScopeNewSettings.CurrentDataEnum.Memory1:
                        dataCount = curveM1Ch[0].Data.Count;

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            y[i] = curveM1Ch[0].GetYAtXPosition(i);
                        }
                        break;

                    case (int)ScopeNewSettings.CurrentDataEnum.Memory2:
                        dataCount = curveM2Ch[0].Data.Count;

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            y[i] = curveM2Ch[0].GetYAtXPosition(i);
                        }
                        break;

                    default:
                        dataCount = CurveCh(0)[traceActive].Data.Count;

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            y[i] = CurveCh(0)[traceActive].GetYAtXPosition(i);
                        }
                        break;

                }




                //Channel 1 --> (cDC)(cRMS)(cFreq)

                freq1Found = calcul.CalculACDCF(dataCount, y, samplePeriod, out cDC, out cRMS, out cFreq);

                // The y buffer is reused for channel 2, since channel 1's results are already held
                // in cDC, cRMS and cFreq.
                switch (currentData)
                {
                    case (int)ScopeNewSettings.CurrentDataEnum.Memory1:
                        dataCount = curveM1Ch[1].Data.Count;

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            y[i] = curveM1Ch[1].GetYAtXPosition(i);
                        }
                        break;

                    case (int)ScopeNewSettings.CurrentDataEnum.Memory2:
                        dataCount = curveM2Ch[1].Data.Count;

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            y[i] = curveM2Ch[1].GetYAtXPosition(i);
                        }
                        break;

                    default:
                        dataCount = CurveCh(1)[traceActive].Data.Count;

                        for (int i = 0; i < nbrAcqPoints; i++)
                        {
                            y[i] = CurveCh(1)[traceActive].GetYAtXPosition(i);
                        }
                        break;
                }



                //Channel 2 --> (cDC2)(cRMS2)(cFreq2)

                freq2Found = calcul.CalculACDCF(dataCount, y, samplePeriod, out cDC2, out cRMS2, out cFreq2);


                //determine in which unit we must display the Freq
                if (freq1Found)
                {
                    // One divisor serves both channels. It is chosen from channel 1's frequency
                    // when that was found, otherwise from channel 2's: 2.5e6 gives 1e6, 2500 gives
                    // 1000, and 800 keeps 1. With channel 1 at 2.5e6 and channel 2 at 800, the
                    // labels read 2.5 and 0.0008.
                    if (cFreq > 1000000)
                    {
                        freqDivisor = 1000000;
                    }
                    else if (cFreq > 1000)
                    {
                        freqDivisor = 1000;
                    }
                }
                else if (freq2Found)
                {
                    if (cFreq2 > 1000000)
                    {
                        freqDivisor = 1000000;
                    }
                    else if (cFreq2 > 1000)
                    {
                        freqDivisor = 1000;
                    }
                }


                if (freq1Found)
                {
                    double cFreqF = cFreq / freqDivisor;
                    SetLabelTextThreadSafe(labelCh1Freq, CustomFormatFloat(cFreqF));

                    SetLabelTextThreadSafe(labelCh1RMS, cRMS.ToString("0.000"));
                }
                else
                {
                    // Without a frequency, both the frequency and the RMS show a question mark.
                    // The average is written either way.
                    SetLabelTextThreadSafe(labelCh1Freq, "?");
                    SetLabelTextThreadSafe(labelCh1RMS, "?");
                }
                SetLabelTextThreadSafe(labelCh1AVG, cDC.ToString("0.000"));



                if (freq2Found)
                {
                    double cFreq2F = cFreq2 / freqDivisor;
                    SetLabelTextThreadSafe(labelCh2Freq, CustomFormatFloat(cFreq2F));

                    SetLabelTextThreadSafe(labelCh2RMS, cRMS2.ToString("0.000"));
                }
                else
                {
                    SetLabelTextThreadSafe(labelCh2Freq, "?");
                    SetLabelTextThreadSafe(labelCh2RMS, "?");
                }
                SetLabelTextThreadSafe(labelCh2AVG, cDC2.ToString("0.000"));


                // The frequency title receives the same divisor, so its unit matches both values.
                UpdateFreqTitle(freqDivisor);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Dispatches on the changed setting's name, and names without a case here go to the base
        /// handler. Trigger level and slope changes redraw the curves, cursors and readouts at
        /// once. Custom time base and sampling changes only reset averaging.
        /// </summary>
        protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            // Read once before the switch, and the XYMode case uses these values.
            float trigSource = (int)scopeSettings["TrigSource"].Value;
            int viewMemories = (int)scopeSettings["ViewMemories"].Value;

            string name = args.Setting.Name;

            switch (name)
            {
                case "XYMode":
                    // Clears any averaging state before the markers are switched for the new mode.
                    ResetAllAveragingData();

                    if ((int)scopeSettings["XYMode"].Value == (int)ScopeNewSettings.OnOffEnum.Off)
                    {
                        // In time mode the trigger level and delay markers are hidden for the
                        // external source and shown for any other source.
                        if (trigSource == (float)ScopeNewSettings.SourceEnum.Ext)
                        {
                            graphicTrigLevel.DoDraw = false;
                            graphicTrigDelay.DoDraw = false;
                        }

                        else
                        {
                            graphicTrigLevel.DoDraw = true;
                            graphicTrigDelay.DoDraw = true;
                        }
                        graphicXCursor.DoDraw = false;

                        // Restores the label that XY mode changes to Y, and shows every channel
                        // position marker.
                        graphicPosTrace[1].Text = "2";
                        for (int i = 0; i < nbrChannels; i++)
                        {              
                            graphicPosTrace[i].DoDraw = true;
                        }
                        
                        // Memory, math and external markers are only switched on here. Those that
                        // are not selected keep whatever state they had.
                        if (viewMemories == (int)M1ViewingSelection.M1 ||
                            viewMemories == (int)M1ViewingSelection.M1andM2)
                        {
                            for (int i = 0; i < nbrChannels; i++)
                            {                                
                                graphicPosTraceM1[i].DoDraw = true;
                            }
                        }
                        if (viewMemories == (int)M1ViewingSelection.M2 ||
                            viewMemories == (int)M1ViewingSelection.M1andM2)
                        {
                            for (int i = 0; i < nbrChannels; i++)
                            {                                
                                graphicPosTraceM2[i].DoDraw = true;
                            }
                        }

                        if ((int)scopeSettings["ChMathFonction"].Value != (int)ScopeNewSettings.ChannelMath.None)
                        {
                            graphicPosTraceMath.DoDraw = true;
                        }

                        if ((int)scopeSettings["ChExtVisible"].Value == (int)ScopeNewSettings.OnOffEnum.On)
                        {
                            graphicPosTraceExt.DoDraw = true;
                        }
                    }
                    else
                    {

                        // XY mode hides the trigger markers and shows the X cursor. It keeps only
                        // marker 1, relabelled Y, and hides the memory, math and external markers.
                        graphicTrigLevel.DoDraw = false;
                        graphicTrigDelay.DoDraw = false;
                        graphicXCursor.DoDraw = true;
                        graphicPosTrace[1].Text = "Y";

                        
                        graphicPosTrace[0].DoDraw = false;

                        
                        graphicPosTrace[1].DoDraw = true;
                        

                        for (int i = 2; i < nbrChannels; i++)
                        {
                            graphicPosTrace[i].DoDraw = false;
                        }

                        for (int i = 0; i < nbrChannels; i++)
                        {                                    
                            graphicPosTraceM1[i].DoDraw = false;
                            graphicPosTraceM2[i].DoDraw = false;
                        }
                        
                        graphicPosTraceMath.DoDraw = false;
                        
                        graphicPosTraceExt.DoDraw = false;
                    }

                    this.Refresh();
                    break;

                case "TrigSource":
                    // The trigger object gets the new source before the level marker is
                    // repositioned.
                    scopeTrigger.TriggerSource = (ScopeNewSettings.SourceEnum)scopeSettings["TrigSource"].Value;
                    UpdateTrigLevelPosition();

                    // The level marker is shown for Ch1 and Ch2, for Ext only while the external
                    // curve is visible, and for any other source.
                    if ((int)scopeSettings["TrigSource"].Value == (int)ScopeNewSettings.SourceEnum.Ch1 ||
                        (int)scopeSettings["TrigSource"].Value == (int)ScopeNewSettings.SourceEnum.Ch2)
                    {
                        graphicTrigLevel.DoDraw = true;
                    }
                    else if ((int)scopeSettings["TrigSource"].Value == (int)ScopeNewSettings.SourceEnum.Ext)
                    {
                        if ((int)scopeSettings["ChExtVisible"].Value == (int)ScopeNewSettings.OnOffEnum.On)
                        {
                            graphicTrigLevel.DoDraw = true;
                        }
                        else
                        {
                            graphicTrigLevel.DoDraw = false;
                        }
                    }
                    else
                    {
                        graphicTrigLevel.DoDraw = true;
                    }

                    this.Refresh();
                    break;

                case "TrigLevel":
                    // Pushes the level into the trigger, then redraws right away. DisplayCurves
                    // and UpdateOtherData each take displayLock in turn.
                    scopeTrigger.TriggerLevel = (float)scopeSettings["TrigLevel"].Value;
                    UpdateTrigLevelPosition();

                    DisplayCurves();
                    DisplayCursors();
                    UpdateCursorsData();
                    UpdateOtherData();
                    break;
                case "TrigSlope":
                    scopeTrigger.TriggerSlope = (ScopeNewSettings.SlopeEnum)scopeSettings["TrigSlope"].Value;
                    DisplayCurves();
                    DisplayCursors();
                    UpdateCursorsData();
                    UpdateOtherData();
                    break;

                case "CustomTimeBaseUnit":
                case "CustomTimeBaseValue":
                case "CustomSamplingUnit":
                case "CustomSamplingValue":


                    // Changing a custom value or unit only resets averaging, and nothing is
                    // redrawn here.
                    ResetAllAveragingData();
                    break;

                case "Cursors":
                    // Copies the cursor type into scopeCursors before the cursors and their
                    // readouts are redrawn.
                    scopeCursors.CursorsType = scopeSettings.Cursors;
                    DisplayCursors();

                    UpdateCursorsData();
                    break;
                default:
                    base.OnSettingsChanged(sender, args);
                    break;
            }

        }

        /// <summary>
        /// Writes the level only to the settings. scopeTrigger receives a level through the
        /// TrigLevel case of OnSettingsChanged.
        /// </summary>
        protected override void UpdateTrigLevel(float level)
        {
            scopeSettings["TrigLevel"].Value = level;

        }

        /// <summary>
        /// Converts the two horizontal cursors into values on channel 1's and channel 2's axes.
        /// Each cursor position becomes a pixel row on the grid axis and is read back on each
        /// channel axis, so position, scale and invert all apply. Channel 1 is blanked in XY mode,
        /// and the time readouts are cleared in both modes.
        /// </summary>
        protected override void UpdateHorizontalCursorsData()
        {
            float chDataV0;
            float chDataV1;
            float chDataV0Bis;
            float chDataV1Bis; ;

            string format0 = "0.00";
            string format1 = "0.00";

            int visuMode = (int)scopeSettings["XYMode"].Value;


            int ch1Scale = (int)scopeSettings["Ch1Scale"].Value;//volt per division
            int ch2Scale = (int)scopeSettings["Ch2Scale"].Value;//volt per division

            // Scales below the _2_V enum value get three decimals instead of two. The raw enum
            // value is compared, so a Custom scale is judged by Custom's own numeric value.
            if (ch1Scale < (int)ScopeNewSettings.Scale._2_V)
            {
                format0 = "0.000";
            }
            if (ch2Scale < (int)ScopeNewSettings.Scale._2_V)
            {
                format1 = "0.000";
            }




            //calcul
            int vPixel;

            vPixel = graphicVAxis.GetImgDataFromAxisData(horizontalCursor1.Position);

            chDataV0 = curveVAxis[0].GetAxisDataFromImgData(vPixel);
            chDataV1 = curveVAxis[1].GetAxisDataFromImgData(vPixel);


            vPixel = graphicVAxis.GetImgDataFromAxisData(horizontalCursor2.Position);

            chDataV0Bis = curveVAxis[0].GetAxisDataFromImgData(vPixel);
            chDataV1Bis = curveVAxis[1].GetAxisDataFromImgData(vPixel);
           

            // These writes set Text directly, rather than going through SetLabelTextThreadSafe as
            // the vertical cursor method does.
            labelCh2C1.Text = chDataV1.ToString(format1);
            labelCh2C2.Text = chDataV1Bis.ToString(format1);

            // The difference is cursor 2 minus cursor 1.
            labelCh2Diff.Text = (chDataV1Bis - chDataV1).ToString(format1);

            if (visuMode == (int)ScopeNewSettings.OnOffEnum.Off)
            {
                labelCh1C1.Text = chDataV0.ToString(format0);
                labelCh1C2.Text = chDataV0Bis.ToString(format0);

                labelCh1Diff.Text = (chDataV0Bis - chDataV0).ToString(format0);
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
        /// Converts the two vertical cursors into positions on the active horizontal axis. In time
        /// mode it shows each channel's value there, the two times, and the frequency of their
        /// spacing. In XY mode the positions are channel 1 values, and only channel 1's readouts
        /// are filled.
        /// </summary>
        protected override void UpdateVerticalCursorsData()
        {
            int currentData;


            float timeBase;

            float x1;
            float y1;
            float x2;
            float y2; ;




            int visuMode = (int)scopeSettings["XYMode"].Value;


            currentData = (int)scopeSettings["CurrentData"].Value;

            // Read from the TimeBase setting, with Custom resolved to value times unit.
            timeBase = (int)scopeSettings["TimeBase"].Value;

            if (timeBase == (float)ScopeNewSettings.TimeBaseEnum.Custom)
            {
                float customValue = (float)scopeSettings["CustomTimeBaseValue"].Value;
                int customUnit = (int)scopeSettings["CustomTimeBaseUnit"].Value;
                timeBase = customValue * customUnit;
            }



            //calcul
            int hPixel;
            // Maps the grid position to a pixel column, then the pixel column to the active
            // trace's horizontal axis. That axis holds sample indices in time mode and channel 1
            // values in XY mode.
            hPixel = graphicHAxis.GetImgDataFromAxisData(verticalCursor1.Position);
            x1 = curveHAxis[traceActive].GetAxisDataFromImgData(hPixel);



            hPixel = graphicHAxis.GetImgDataFromAxisData(verticalCursor2.Position);
            x2 = curveHAxis[traceActive].GetAxisDataFromImgData(hPixel);



            if (visuMode == (int)ScopeNewSettings.OnOffEnum.Off)
            { //mode affichage "Y = f(t)" (dual-beam)


                // Values come from the memory selected by CurrentData, or from the live active
                // trace, read at the cursor's fractional x.
                switch (currentData)
                {
                    case (int)ScopeNewSettings.CurrentDataEnum.Memory1:

                        y1 = curveM1Ch[0].GetYAtXPosition(x1);
                        y2 = curveM1Ch[0].GetYAtXPosition(x2);

                        break;

                    case (int)ScopeNewSettings.CurrentDataEnum.Memory2:

                        y1 = curveM2Ch[0].GetYAtXPosition(x1);
                        y2 = curveM2Ch[0].GetYAtXPosition(x2);
                        break;

                    default:

                        y1 = CurveCh((int)Channel.Channel1)[traceActive].GetYAtXPosition(x1);
                        y2 = CurveCh((int)Channel.Channel1)[traceActive].GetYAtXPosition(x2);
                        
                        break;

                }

                SetLabelTextThreadSafe(labelCh1C1, y1.ToString("0.00"));
                SetLabelTextThreadSafe(labelCh1C2, y2.ToString("0.00"));
                SetLabelTextThreadSafe(labelCh1Diff, (y2 - y1).ToString("0.00"));


                switch (currentData)
                {
                    case (int)ScopeNewSettings.CurrentDataEnum.Memory1:

                        y1 = curveM1Ch[1].GetYAtXPosition(x1);
                        y2 = curveM1Ch[1].GetYAtXPosition(x2);

                        break;

                    case (int)ScopeNewSettings.CurrentDataEnum.Memory2:

                        y1 = curveM2Ch[1].GetYAtXPosition(x1);
                        y2 = curveM2Ch[1].GetYAtXPosition(x2);
                        break;

                    default:

                        y1 = CurveCh((int)Channel.Channel2)[traceActive].GetYAtXPosition(x1);
                        y2 = CurveCh((int)Channel.Channel2)[traceActive].GetYAtXPosition(x2);

                        break;
                }


                SetLabelTextThreadSafe(labelCh2C1, y1.ToString("0.00"));
                SetLabelTextThreadSafe(labelCh2C2, y2.ToString("0.00"));
                SetLabelTextThreadSafe(labelCh2Diff, (y2 - y1).ToString("0.00"));


               
                // Time is the cursor's fraction of the grid axis span times the full screen time,
                // which is timeBase times the division count. Position 2.5 on a span of 10, with
                // timeBase 1000 and 10 divisions, gives 2500.
                float time1 = (verticalCursor1.Position / (graphicHAxis.Max - graphicHAxis.Min)) * (timeBase * graphicGrid.VerticalDivisionNb);
                float time2 = (verticalCursor2.Position / (graphicHAxis.Max - graphicHAxis.Min)) * (timeBase * graphicGrid.VerticalDivisionNb);
                // Frequency is 1e9 divided by the unscaled time difference, so a difference of
                // 2500 gives 400000.00. Equal cursors give a question mark instead of a division
                // by zero.
                string freq = (time2 - time1 != 0) ? (1000000000 / (time2 - time1)).ToString("0.00") : "?";

                string text = LVLanguage.GetText("LKEY_130", Assembly.GetExecutingAssembly());
                // Uses the same bands and divisors as the time base label, applied to both times
                // after the frequency has been taken.
                if (timeBase < (int)ScopeNewSettings.TimeBaseEnum._100_us)
                {
                    time1 /= 1000;
                    time2 /= 1000;
                    text += LVLanguage.GetText("LKEY_199", Assembly.GetExecutingAssembly());
                }
                else if (timeBase < (int)ScopeNewSettings.TimeBaseEnum._100_ms)
                {
                    time1 /= (float)1e6;
                    time2 /= (float)1e6;
                    text += LVLanguage.GetText("LKEY_200", Assembly.GetExecutingAssembly());
                }
                else
                {
                    time1 /= (float)1e9;
                    time2 /= (float)1e9;
                    text += LVLanguage.GetText("LKEY_201", Assembly.GetExecutingAssembly());
                }


                SetLabelTextThreadSafe(labelTimeTitle, text);
                SetLabelTextThreadSafe(labelTimeC1, time1.ToString("0.00"));
                SetLabelTextThreadSafe(labelTimeC2, time2.ToString("0.00"));
                SetLabelTextThreadSafe(labelTimeDiff, (time2 - time1).ToString("0.00"));
                SetLabelTextThreadSafe(labelTimeFreq, freq);
            }
            else
            {
                //mode affichage "XY" (X autre que le temps (YY, LX)

                //Ch1
                SetLabelTextThreadSafe(labelCh1C1, x1.ToString("0.00"));
                // In XY mode x1 and x2 are the cursors read on the XY horizontal axis, so they are
                // channel 1 values.
                SetLabelTextThreadSafe(labelCh1C2, x2.ToString("0.00"));
                SetLabelTextThreadSafe(labelCh1Diff, (x2 - x1).ToString("0.00"));

                //Ch2
                SetLabelTextThreadSafe(labelCh2C1, "");
                // Channel 2 and the time readouts are left blank in XY mode.
                SetLabelTextThreadSafe(labelCh2C2, "");
                SetLabelTextThreadSafe(labelCh2Diff, "");

                //Time
                SetLabelTextThreadSafe(labelTimeC1, "");
                SetLabelTextThreadSafe(labelTimeC2, "");
                SetLabelTextThreadSafe(labelTimeDiff, "");
                SetLabelTextThreadSafe(labelTimeFreq, "");
            }
        }

        /// <summary>
        /// Builds a channel description and writes it to that channel's label. The text is a
        /// prefix, then Off when the input is off, otherwise the coupling and the scale with a unit
        /// chosen by size. Index 2 is the external channel, where ChExtVisible plays the role of
        /// the input switch and a Custom scale is not resolved.
        /// </summary>
        protected override void UpdateSettingCh(int channel)
        {
            int channelInput = 0;
            int channelCoupling = 0;

            float channelScale = 0;

            string text = "";

            LVLabel label = null;

            // A failed settings read is traced, and the method carries on with whatever fields
            // were set before the failure.
            try
            {
                switch (channel)
                {
                    case (int)Channel.Channel1:

                        text = LVLanguage.GetText("LKEY_165", Assembly.GetExecutingAssembly()) + " ";

                        channelInput = (int)scopeSettings["Ch1Input"].Value;
                        channelCoupling = (int)scopeSettings["Ch1Coupling"].Value;
                        channelScale = (int)scopeSettings["Ch1Scale"].Value;

                        if (channelScale == (int)ScopeNewSettings.Scale.Custom)
                        {
                            float customValue = (float)scopeSettings["Ch1CustomScaleValue"].Value;
                            int customUnit = (int)scopeSettings["Ch1CustomScaleUnit"].Value;
                            channelScale = customValue * customUnit;
                        }

                        label = labelCh1Desc;

                        break;

                    case (int)Channel.Channel2:

                        text = LVLanguage.GetText("LKEY_166", Assembly.GetExecutingAssembly()) + " ";

                        channelInput = (int)scopeSettings["Ch2Input"].Value;
                        channelCoupling = (int)scopeSettings["Ch2Coupling"].Value;
                        channelScale = (int)scopeSettings["Ch2Scale"].Value;


                        if (channelScale == (int)ScopeNewSettings.Scale.Custom)
                        {
                            float customValue = (float)scopeSettings["Ch2CustomScaleValue"].Value;
                            int customUnit = (int)scopeSettings["Ch2CustomScaleUnit"].Value;
                            channelScale = customValue * customUnit;
                        }

                        label = labelCh2Desc;

                        break;

                    case (int)Channel.ChannelExt:

                        text = LVLanguage.GetText("LKEY_190", Assembly.GetExecutingAssembly()) + " ";

                        channelInput = (int)scopeSettings["ChExtVisible"].Value;
                        channelCoupling = (int)scopeSettings["ChExtCoupling"].Value;
                        channelScale = (int)scopeSettings["ChExtScale"].Value;

                        label = labelChEDesc;

                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            if (channelInput == (int)ScopeNewSettings.OnOffEnum.Off)
            {
                text += LVDescGetter.GetTranslateDesc(ScopeNewSettings.OnOffEnum.Off);
            }
            else
            {

                if (channelCoupling == (int)ScopeNewSettings.AcDcEnum.AC)
                {
                    text += LVDescGetter.GetTranslateDesc(ScopeNewSettings.AcDcEnum.AC) + " ";
                }
                else
                {
                    text += LVDescGetter.GetTranslateDesc(ScopeNewSettings.AcDcEnum.DC) + " ";
                }

                // Below 1000 the scale is shown as is with the first unit text. Otherwise it is
                // divided by 1000 and shown with the second: 500 reads 500.0 and 2000 reads 2.0.
                if (channelScale < 1000)
                {
                    text += channelScale.ToString("0.0") + " " + LVLanguage.GetText("LKEY_191", Assembly.GetExecutingAssembly());
                }
                else
                {
                    channelScale /= 1000;
                    text += channelScale.ToString("0.0") + " " + LVLanguage.GetText("LKEY_192", Assembly.GetExecutingAssembly());
                }

            }

            

            SetLabelTextThreadSafe(label, text);
        }
        #endregion
        #endregion
    }
}
