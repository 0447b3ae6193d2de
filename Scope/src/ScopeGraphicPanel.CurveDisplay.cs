/*
 * Copies the live scope channels into one of two memory curve pairs, and recomputes which curves
 * the graphic panel draws and how their axes are scaled. StoreMemory fills the M1 or M2 pair from
 * the active trace of both channels. It also records a horizontal start (posTrigM1/posTrigM2) and
 * per-channel on flags (m1ChOn/m2ChOn), which DisplayCurves reads back later. DisplayCurves
 * rereads the settings on each call and takes one of two paths. XY mode plots channel 1 against
 * channel 2 and hides everything else. Time mode sets the visibility of the channel, memory, math
 * and external curves, builds the math curve and fits every axis.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Settings;

namespace RaltaLia.Instruments.Scope
{
    public partial class ScopeGraphicPanel : DockContent, ITranslatableContainer
    {
        /// <summary>
        /// memNo 0 selects the M1 pair and any other value selects M2. Each curve gets one sample
        /// per acquisition index from 0 to nbrAcqPoints-1, so the stored x values are plain sample
        /// indices. The curves are added to the panel here, but DisplayCurves decides whether they
        /// are drawn.
        /// </summary>
        public void StoreMemory(int memNo)
        {
            LVGraphicPointCurve memory1 = memNo == 0 ? curveM1Ch[0] : curveM2Ch[0];
            LVGraphicPointCurve memory2 = memNo == 0 ? curveM1Ch[1] : curveM2Ch[1];

            ScopeModule module = Scope.GetApp().Module;
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

            float y;
            int i;

            int ch1Input = (int)settings["Ch1Input"].Value;
            int ch2Input = (int)settings["Ch2Input"].Value;

            // Clearing first makes a second store into the same memory replace the old samples
            // instead of appending to them.
            memory1.ClearData();
            for (i = 0; i < nbrAcqPoints; i++)
            {
                y = CurveCh(0)[traceActive].GetYAtXPosition(i);
                memory1.AddData(i, y);
            }
            // Memory curves get their own axes, so DisplayCurves can place them with the stored
            // horizontal start and the per-memory vertical positions, independently of the live
            // traces.
            memory1.HorizontalAxis = memNo == 0 ? curveHM1Axis : curveHM2Axis;
            memory1.VerticalAxis = memNo == 0 ? curveVM1Axis[0] : curveVM2Axis[0];
            graphicPanel.AddDrawableToPanel(memory1, RaltaLia.Windows.Forms.Orientation.All);

            memory2.ClearData();
            for (i = 0; i < nbrAcqPoints; i++)
            {
                y = CurveCh(1)[traceActive].GetYAtXPosition(i);
                memory2.AddData(i, y);
            }
            memory2.HorizontalAxis = memNo == 0 ? curveHM1Axis : curveHM2Axis;
            memory2.VerticalAxis = memNo == 0 ? curveVM1Axis[1] : curveVM2Axis[1];
            graphicPanel.AddDrawableToPanel(memory2, RaltaLia.Windows.Forms.Orientation.All);

            // Store mem positions
            if (memNo == 0)
            {
                // The current horizontal minimum becomes the memory's start index. Only memNo 0
                // and 1 record anything here; any other value fills the M2 curves but leaves
                // posTrigM2 and m2ChOn unchanged.
                posTrigM1 = curveHAxis[traceActive].Min;
                // A channel counts as on when its input setting is anything but Off. The flag is
                // captured at store time, so later input changes do not alter which stored
                // channels are shown.
                m1ChOn[0] = ch1Input != (int)ScopeNewSettings.OnOffEnum.Off;
                m1ChOn[1] = ch2Input != (int)ScopeNewSettings.OnOffEnum.Off;
            }
            else if (memNo == 1)
            {
                posTrigM2 = curveHAxis[traceActive].Min;
                m2ChOn[0] = ch1Input != (int)ScopeNewSettings.OnOffEnum.Off;
                m2ChOn[1] = ch2Input != (int)ScopeNewSettings.OnOffEnum.Off;
            }
        }

        /// <summary>
        /// Nothing from earlier calls carries over except the curve and axis fields and the values
        /// StoreMemory recorded, so calling this after any setting change brings the display up to
        /// date.
        /// </summary>
        public virtual void DisplayCurves()
        {
            ScopeModule instr = Scope.GetApp().Module;
            ScopeNewSettings settings = instr.ScopeNewSettings;
            int[] chInput = new int[2];
            int[] chScale = new int[2];
            int[] chInvert = new int[2];
            float[] chPosition = new float[2];
            float[] m1ChPosition = new float[2];
            float[] m2ChPosition = new float[2];
            chInput[0] = (int)settings["Ch1Input"].Value;
            chScale[0] = (int)settings["Ch1Scale"].Value;
            chInvert[0] = (int)settings["Ch1Invert"].Value;
            chPosition[0] = settings.Position1;
            m1ChPosition[0] = settings.PositionM1Ch1;
            m1ChPosition[1] = settings.PositionM1Ch2;
            float posX = settings.PositionX;
            chInput[1] = (int)settings["Ch2Input"].Value;
            chScale[1] = (int)settings["Ch2Scale"].Value;
            chInvert[1] = (int)settings["Ch2Invert"].Value;
            chPosition[1] = settings.Position2;
            m2ChPosition[0] = settings.PositionM2Ch1;
            m2ChPosition[1] = settings.PositionM2Ch2;

            int traceSelected;
            int viewMemories = (int)settings["ViewMemories"].Value;
            EnabledDisabledEnum mem1Enabled = settings.Mem1Enabled;
            EnabledDisabledEnum mem2Enabled = settings.Mem2Enabled;
            int showLastAcq = (int)settings["ShowLastAcq"].Value;
            int mathOn = (int)settings["ChMathFonction"].Value;
            float mathPos = settings.PositionMath;
            float trigPos = settings.TrigPosition;
            int xyMode = (int)settings["XYMode"].Value;
            int xySamples = (int)settings["Persistence"].Value;
            int isExtActive = (int)settings["ChExtVisible"].Value;
            int extScale = (int)settings["ChExtScale"].Value;

            float curveLen;

            if (xyMode == (int)ScopeNewSettings.OnOffEnum.On)
            {
                // Each point takes the channel 1 sample as x and the channel 2 sample at the same
                // index as y.
                curveXY[traceActive].ClearData();
                for (int j = 0; j < nbrAcqPoints; j++)
                {
                    float ch1Val = CurveCh(0)[traceActive].GetYAtXPosition(j);
                    float ch2Val = CurveCh(1)[traceActive].GetYAtXPosition(j);
                    curveXY[traceActive].AddData(ch1Val, ch2Val);
                }
                curveXY[traceActive].DoDraw = true;
                curveMath.DoDraw = false;
                // Every one of the nbrTrace traces of both channels is hidden, not just the active
                // one.
                for (int j = 0; j < nbrTrace; j++)
                {
                    CurveCh(0)[j].DoDraw = false;
                    CurveCh(1)[j].DoDraw = false;
                }
                curveExt.DoDraw = false;
                curveM1Ch[0].DoDraw = false;
                curveM1Ch[1].DoDraw = false;
                curveM2Ch[0].DoDraw = false;
                curveM2Ch[1].DoDraw = false;

                // interval is 1000 divided by the graphic span, so the axis span equals scale ×
                // graphic span / 1000. With a span of 10 and a scale of 500, interval is 100 and
                // the axis runs from -2.5 to 2.5.
                float interval = 1000.0f / (graphicHAxis.Max - graphicHAxis.Min);
                curveHAxis[traceActive].Min = -chScale[0] / interval / 2;
                curveHAxis[traceActive].Max = chScale[0] / interval / 2;
                interval = 1000.0f / (graphicVAxis.Max - graphicVAxis.Min);
                curveVAxis[1].Min = -chScale[1] / interval / 2;
                curveVAxis[1].Max = chScale[1] / interval / 2;

                // The position value is the fraction of the span placed below zero. A span of 5
                // with posX 0.25 gives -1.25 to 3.75, and 0.5 centers zero. The horizontal axis
                // uses PositionX, not the channel 1 position.
                curveLen = curveHAxis[traceActive].Max - curveHAxis[traceActive].Min;
                curveHAxis[traceActive].Min = -posX * curveLen;
                curveHAxis[traceActive].Max = (1 - posX) * curveLen;

                curveLen = curveVAxis[1].Max - curveVAxis[1].Min;
                curveVAxis[1].Min = -chPosition[1] * curveLen;
                curveVAxis[1].Max = (1 - chPosition[1]) * curveLen;

                // Negating both ends reverses the axis direction while zero stays at the same
                // fraction of the span.
                if (chInvert[0] == (int)ScopeNewSettings.OnOffEnum.On)
                {
                    curveHAxis[traceActive].Min = -curveHAxis[traceActive].Min;
                    curveHAxis[traceActive].Max = -curveHAxis[traceActive].Max;
                }

                if (chInvert[1] == (int)ScopeNewSettings.OnOffEnum.On)
                {
                    curveVAxis[1].Min = -curveVAxis[1].Min;
                    curveVAxis[1].Max = -curveVAxis[1].Max;
                }
            }
            else
            {
                curveXY[traceActive].DoDraw = false;

                // Both turns on both memories. A memory is also drawn only while its Mem1Enabled
                // or Mem2Enabled setting is Enabled.
                bool memoryDisplayedCh1 = viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Memory1 || viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Both;
                bool memoryDisplayedCh2 = viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Memory2 || viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Both;

                curveM1Ch[0].DoDraw = memoryDisplayedCh1 && mem1Enabled == EnabledDisabledEnum.Enabled;
                curveM1Ch[1].DoDraw = memoryDisplayedCh1 && mem1Enabled == EnabledDisabledEnum.Enabled;
                curveM2Ch[0].DoDraw = memoryDisplayedCh2 && mem2Enabled == EnabledDisabledEnum.Enabled;
                curveM2Ch[1].DoDraw = memoryDisplayedCh2 && mem2Enabled == EnabledDisabledEnum.Enabled;

                #region Show signals to be displayed
                // The sum is built in screen coordinates. Channel 2 is shifted so its zero lines
                // up with channel 1's zero, the offsets from zero are added, and the result is
                // mapped back through channel 1's axis. For example, with c1V0 200, c2V0 150,
                // c1Value 180 and c2Value 140, channel 2 becomes 190. The result is 170, that is
                // -20 plus -10 relative to channel 1's zero.
                if (mathOn == (int)ScopeNewSettings.ChannelMath.Ch1PlusCh2)
                {
                    curveMath.ClearData();
                    for (int i = 0; i < nbrAcqPoints; i++)
                    {
                        // The loop ends at the shorter of the two channels' data lists, so the
                        // math curve can hold fewer than nbrAcqPoints points.
                        if (i >= CurveCh(0)[traceActive].Data.Count || i >= CurveCh(1)[traceActive].Data.Count)
                            break;
                        int c1Value = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(0)[traceActive].Data[i].Y);
                        int c2Value = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(1)[traceActive].Data[i].Y);
                        int c1V0 = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(0);
                        int c2V0 = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(0);
                        c2Value -= c2V0 - c1V0;
                        float val = CurveCh(0)[traceActive].VerticalAxis.GetAxisDataFromImgData(c1Value + c2Value - c1V0);
                        curveMath.AddData(i, val);
                    }
                }

                if (mathOn == (int)ScopeNewSettings.ChannelMath.Ch1LessCh2)
                {
                    curveMath.ClearData();
                    for (int i = 0; i < nbrAcqPoints; i++)
                    {
                        if (i >= CurveCh(0)[traceActive].Data.Count || i >= CurveCh(1)[traceActive].Data.Count)
                            break;
                        int c1Value = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(0)[traceActive].Data[i].Y);
                        int c2Value = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(CurveCh(1)[traceActive].Data[i].Y);
                        int c1V0 = CurveCh(0)[traceActive].VerticalAxis.GetImgDataFromAxisData(0);
                        int c2V0 = CurveCh(1)[traceActive].VerticalAxis.GetImgDataFromAxisData(0);
                        c2Value -= c2V0 - c1V0;
                        // Here channel 2's offset is subtracted instead. With the same numbers,
                        // 180 - 190 + 200 gives 190, an offset of -20 - (-10) = -10.
                        float val = CurveCh(0)[traceActive].VerticalAxis.GetAxisDataFromImgData(c1Value - c2Value + c1V0);
                        curveMath.AddData(i, val);
                    }
                }
                // The curve is visible for any mode other than None. Only the two modes above
                // rebuild its data.
                curveMath.DoDraw = mathOn != (int)ScopeNewSettings.ChannelMath.None;

                curveExt.DoDraw = isExtActive == (int)ScopeNewSettings.OnOffEnum.On;

                // The value returned here is used as the first sample index of the displayed
                // window on the active horizontal axis, set at the end of this branch.
                traceSelected = CalculTrig();
                for (int j = 0; j < nbrTrace; j++)
                {
                    // All traces of a channel share one visibility. They need the input not Off
                    // and ShowLastAcq On.
                    CurveCh(0)[j].DoDraw = chInput[0] != (int)ScopeNewSettings.OnOffEnum.Off && showLastAcq == (int)ScopeNewSettings.OnOffEnum.On;
                }
                // A memory channel also needs to have been on when it was stored, as recorded by
                // StoreMemory.
                curveM1Ch[0].DoDraw = m1ChOn[0] && memoryDisplayedCh1 && mem1Enabled == EnabledDisabledEnum.Enabled;
                curveM2Ch[0].DoDraw = m2ChOn[0] && memoryDisplayedCh2 && mem2Enabled == EnabledDisabledEnum.Enabled;
                for (int j = 0; j < nbrTrace; j++)
                {
                    CurveCh(1)[j].DoDraw = chInput[1] != (int)ScopeNewSettings.OnOffEnum.Off && showLastAcq == (int)ScopeNewSettings.OnOffEnum.On;
                }
                curveM1Ch[1].DoDraw = m1ChOn[1] && memoryDisplayedCh1 && mem1Enabled == EnabledDisabledEnum.Enabled;
                curveM2Ch[1].DoDraw = m2ChOn[1] && memoryDisplayedCh2 && mem2Enabled == EnabledDisabledEnum.Enabled;

                // Memory axes reuse the channel's current span, so stored curves follow the
                // present scale but keep their own position offsets. They are computed before the
                // inversion step, so only the live axis is reversed.
                for (int j = 0; j < 2; j++)
                {
                    float interval = 1000.0f / (graphicVAxis.Max - graphicVAxis.Min);
                    curveVAxis[j].Min = -chScale[j] / interval / 2;
                    curveVAxis[j].Max = chScale[j] / interval / 2;
                    curveLen = curveVAxis[j].Max - curveVAxis[j].Min;
                    curveVAxis[j].Min = -chPosition[j] * curveLen;
                    curveVAxis[j].Max = (1 - chPosition[j]) * curveLen;
                    curveVM1Axis[j].Min = -m1ChPosition[j] * curveLen;
                    curveVM1Axis[j].Max = (1 - m1ChPosition[j]) * curveLen;
                    curveVM2Axis[j].Min = -m2ChPosition[j] * curveLen;
                    curveVM2Axis[j].Max = (1 - m2ChPosition[j]) * curveLen;

                    if (chInvert[j] == (int)ScopeNewSettings.OnOffEnum.On)
                    {
                        curveVAxis[j].Min = -curveVAxis[j].Min;
                        curveVAxis[j].Max = -curveVAxis[j].Max;
                    }

                }

                // The length is read after any inversion, so an inverted channel 1 gives a
                // negative length and a reversed math axis.
                curveLen = curveVAxis[0].Max - curveVAxis[0].Min;
                curveVMathAxis.Min = -mathPos * curveLen;
                curveVMathAxis.Max = (1 - mathPos) * curveLen;
                float curInterval = 1000.0f / (graphicVAxis.Max - graphicVAxis.Min);
                // The last vertical axis uses ChExtScale for its span and TrigPosition for its
                // offset, with the same formulas as the channels.
                int lastIdx = curveVAxis.Length - 1;
                curveVAxis[lastIdx].Min = -extScale / curInterval / 2;
                curveVAxis[lastIdx].Max = extScale / curInterval / 2;
                curveLen = curveVAxis[lastIdx].Max - curveVAxis[lastIdx].Min;
                curveVAxis[lastIdx].Min = -trigPos * curveLen;
                curveVAxis[lastIdx].Max = (1 - trigPos) * curveLen;

                // Each horizontal window covers nbrDisplayedPoints sample indices. A start of 100
                // with 500 displayed points shows indices 100 to 599.
                curveHM1Axis.Min = posTrigM1;
                curveHM1Axis.Max = posTrigM1 + nbrDisplayedPoints - 1;
                curveHM2Axis.Min = posTrigM2;
                curveHM2Axis.Max = posTrigM2 + nbrDisplayedPoints - 1;
                curveHAxis[traceActive].Min = traceSelected;
                curveHAxis[traceActive].Max = traceSelected + nbrDisplayedPoints - 1;
                #endregion
            }
            // Both paths end here, so all visibility and axis changes appear in a single redraw.
            graphicPanel.Refresh();
        }
    }
}
