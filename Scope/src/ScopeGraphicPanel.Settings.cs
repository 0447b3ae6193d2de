/*
 * Keeps the scope panel's markers, cursors and curves in step with the stored scope settings, and
 * runs a per-channel running average over acquired data. SynchronizeCursorsWithSettings maps each
 * stored fractional position onto its marker's axis. OnSettingsChanged reacts to one named setting
 * at a time by switching which markers and curves draw, then redraws curves, cursors and readouts
 * whatever the setting was. AverageData creates one buffer each for Ch1, Ch2 and Ext on first use
 * and blends every new acquisition into it; ResetAllAveragingData drops the buffers so the next
 * acquisition starts a fresh average. UpdateTrigLevelPosition turns the trigger level into a
 * fraction of the source channel's axis and places the trigger marker there.
 */
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Acq.Devices.Impl;

namespace RaltaLia.Instruments.Scope
{
    public partial class ScopeGraphicPanel : DockContent, ITranslatableContainer
    {
        /// <summary>
        /// Synchronise les curseurs Trig, position trace et les curseurs de tension
        /// Avec les données de ScopeNewSettings
        /// </summary>
        public void SynchronizeCursorsWithSettings()
        {
            // The settings object is fetched once and read for every marker below, so all markers
            // come from the same snapshot.
            ScopeNewSettings scopeSettings = Scope.GetApp().Module.ScopeNewSettings;

            float position = scopeSettings.Position1;
            // Each stored position is multiplied by the axis span and shifted by the axis minimum.
            // With Min = 0 and Max = 10, a stored 0.5 becomes 5. The same value goes to both the
            // graphic marker and its cursor, so they stay together.
            position = position * (graphicPosTrace[0].MoveabledAxis.Max - graphicPosTrace[0].MoveabledAxis.Min) + graphicPosTrace[0].MoveabledAxis.Min;
            graphicPosTrace[0].MoveabledPos = position;
            posTraceCursor[0].Position = position;

            // Each marker maps through its own axis, so the same stored fraction can land on
            // different values when the axes differ.
            position = scopeSettings.Position2;
            position = position * (graphicPosTrace[1].MoveabledAxis.Max - graphicPosTrace[1].MoveabledAxis.Min) + graphicPosTrace[1].MoveabledAxis.Min;
            graphicPosTrace[1].MoveabledPos = position;
            posTraceCursor[1].Position = position;

            // The memory 1 and memory 2 markers for each channel follow the same fraction-to-axis
            // mapping as the live trace markers.
            position = scopeSettings.PositionM1Ch1;
            position = position * (graphicPosTraceM1[0].MoveabledAxis.Max - graphicPosTraceM1[0].MoveabledAxis.Min) + graphicPosTraceM1[0].MoveabledAxis.Min;
            graphicPosTraceM1[0].MoveabledPos = position;
            posTraceCursorM1[0].Position = position;

            position = scopeSettings.PositionM1Ch2;
            position = position * (graphicPosTraceM1[1].MoveabledAxis.Max - graphicPosTraceM1[1].MoveabledAxis.Min) + graphicPosTraceM1[1].MoveabledAxis.Min;
            graphicPosTraceM1[1].MoveabledPos = position;
            posTraceCursorM1[1].Position = position;

            position = scopeSettings.PositionM2Ch1;
            position = position * (graphicPosTraceM2[0].MoveabledAxis.Max - graphicPosTraceM2[0].MoveabledAxis.Min) + graphicPosTraceM2[0].MoveabledAxis.Min;
            graphicPosTraceM2[0].MoveabledPos = position;
            posTraceCursorM2[0].Position = position;

            position = scopeSettings.PositionM2Ch2;
            position = position * (graphicPosTraceM2[1].MoveabledAxis.Max - graphicPosTraceM2[1].MoveabledAxis.Min) + graphicPosTraceM2[1].MoveabledAxis.Min;
            graphicPosTraceM2[1].MoveabledPos = position;
            posTraceCursorM2[1].Position = position;

            position = scopeSettings.PositionMath;
            position = position * (graphicPosTraceMath.MoveabledAxis.Max - graphicPosTraceMath.MoveabledAxis.Min) + graphicPosTraceMath.MoveabledAxis.Min;
            graphicPosTraceMath.MoveabledPos = position;
            posTraceCursorMath.Position = position;

            // The stored trigger position drives the Ext marker and its cursor, not a marker of
            // its own.
            position = scopeSettings.TrigPosition;
            position = position * (graphicPosTraceExt.MoveabledAxis.Max - graphicPosTraceExt.MoveabledAxis.Min) + graphicPosTraceExt.MoveabledAxis.Min;
            graphicPosTraceExt.MoveabledPos = position;
            posTraceCursorExt.Position = position;

            // The four measurement cursors are not read from settings; every call puts them back
            // at the fixed values 3 and 7.
            verticalCursor1.Position = 3f;
            verticalCursor2.Position = 7f;
            horizontalCursor1.Position = 3f;
            horizontalCursor2.Position = 7f;

            // Curves are redrawn before the cursor readouts are refreshed, so the readouts match
            // the new positions.
            DisplayCurves();
            UpdateCursorsData();
        }

        /// <summary>
        /// Designer components are released only on an explicit dispose (disposing true); the base
        /// class then releases the docked window itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Running exponential average: each call gives the new samples weight 1/(Average+1). With
        /// Average = 3 the weight is 0.25, so a stored 2 and a new 6 give 6*0.25 + 2*0.75 = 3. With
        /// Average = 0 the weight is 1 and the buffer just copies the data. For a curve id other
        /// than Ch1, Ch2 or Ext, no buffer is created or written, so the call has no effect.
        /// </summary>
        protected void AverageData(float[] curveData, Curve curveId)
        {
            int value = (int)Scope.GetApp().Module.ScopeNewSettings["Average"].Value;
            float factor = 1f / (float)(value + 1);
            if (IsAveragingDataIsNullFromCurve(curveId))
            {
                // A new buffer holds zeros. Forcing the weight to 1 on this first call makes the
                // buffer start equal to the incoming data instead of being pulled toward zero.
                InitAveragingDataFromCurveAndLength(curveId, curveData.Length);
                factor = 1f;
            }
            CalculAveragingDataFromCurveDataAndFactor(curveId, curveData, factor);
        }

        /// <summary>
        /// Starts as true, so any curve id without a buffer of its own reports that it needs
        /// initialising.
        /// </summary>
        protected bool IsAveragingDataIsNullFromCurve(Curve curveId)
        {
            bool result = true;
            switch (curveId)
            {
                case Curve.Ch1:
                    result = (averageDataCh1 == null);
                    break;

                case Curve.Ch2:
                    result = (averageDataCh2 == null);
                    break;

                case Curve.Ext:
                    result = (averageDataExt == null);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The buffer length is fixed here from the first acquisition after a reset. Curve ids
        /// outside the three cases allocate nothing.
        /// </summary>
        protected void InitAveragingDataFromCurveAndLength(Curve curveId, int length)
        {
            switch (curveId)
            {
                case Curve.Ch1:
                    averageDataCh1 = new float[length];
                    break;

                case Curve.Ch2:
                    averageDataCh2 = new float[length];
                    break;

                case Curve.Ext:
                    averageDataExt = new float[length];
                    break;
            }
        }

        /// <summary>
        /// Expects the buffer for curveId to exist and to be at least curveData.Length long, as
        /// AverageData arranges on the first call. Each element becomes new*factor +
        /// old*(1-factor): with factor 0.5, old 4 and new 8, the result is 6. The switch sits
        /// inside the loop, so the curve id is checked again for every sample.
        /// </summary>
        protected void CalculAveragingDataFromCurveDataAndFactor(Curve curveId, float[] curveData, float factor)
        {
            for (int i = 0; i < curveData.Length; i++)
            {
                switch (curveId)
                {
                    case Curve.Ch1:
                        averageDataCh1[i] = curveData[i] * factor + averageDataCh1[i] * (1f - factor);
                        break;

                    case Curve.Ch2:
                        averageDataCh2[i] = curveData[i] * factor + averageDataCh2[i] * (1f - factor);
                        break;

                    case Curve.Ext:
                        averageDataExt[i] = curveData[i] * factor + averageDataExt[i] * (1f - factor);
                        break;
                }
            }
        }

        /// <summary>
        /// With all three buffers gone, the next AverageData call for each curve reallocates and
        /// seeds the buffer from fresh data. Samples taken under the previous setting are therefore
        /// never blended with new ones.
        /// </summary>
        protected void ResetAllAveragingData()
        {
            averageDataCh1 = null;
            averageDataCh2 = null;
            averageDataExt = null;
        }

        /// <summary>
        /// Every color setting is read up front, even though only the CurrentData case uses them.
        /// The switch handles the named setting, and the calls after it run for every name,
        /// including names no case matches.
        /// </summary>
        protected virtual void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            ScopeNewSettings scopeNewSettings = Scope.GetApp().Module.ScopeNewSettings;
            int viewMemories = (int)scopeNewSettings["ViewMemories"].Value;
            ScopeColorSettings colorSettings = Scope.GetApp().Module.ColorSettings;
            Color lastAcquisition1Color = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
            Color lastAcquisition2Color = (Color)colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
            Color memory1Ch1Color = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
            Color memory1Ch2Color = (Color)colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
            Color memory2Ch1Color = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
            Color memory2Ch2Color = (Color)colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
            switch (args.Setting.Name)
            {
                case "DisplayMode":
                    {
                        // Dots mode draws points only. Any other mode draws connected lines only.
                        // ShowCurves and ShowPoints are always set as opposites.
                        bool showPoints = (ScopeNewSettings.DisplayModeEnum)scopeNewSettings["DisplayMode"].Value == ScopeNewSettings.DisplayModeEnum.Dots;
                        // Walks every persistence slot for each channel and the XY curve. Slots or
                        // curves not yet created are null and are skipped.
                        for (int j = 0; j < NBR_TRACE_MAX_PERSISTENCE; j++)
                        {
                            for (int k = 0; k < nbrChannels; k++)
                            {
                                if (CurveCh(k)[j] != null)
                                {
                                    CurveCh(k)[j].ShowCurves = !showPoints;
                                }
                                if (CurveCh(k)[j] != null)
                                {
                                    CurveCh(k)[j].ShowPoints = showPoints;
                                }
                            }
                            if (curveXY[j] != null)
                            {
                                curveXY[j].ShowCurves = !showPoints;
                            }
                            if (curveXY[j] != null)
                            {
                                curveXY[j].ShowPoints = showPoints;
                            }
                        }
                        // The Ext, memory and math curves have a single instance each, not one per
                        // persistence slot, so they are handled outside the slot loop.
                        if (curveExt != null)
                        {
                            curveExt.ShowCurves = !showPoints;
                        }
                        if (curveExt != null)
                        {
                            curveExt.ShowPoints = showPoints;
                        }
                        for (int l = 0; l < nbrChannels; l++)
                        {
                            if (curveM1Ch[l] != null)
                            {
                                curveM1Ch[l].ShowCurves = !showPoints;
                            }
                            if (curveM1Ch[l] != null)
                            {
                                curveM1Ch[l].ShowPoints = showPoints;
                            }
                            if (curveM2Ch[l] != null)
                            {
                                curveM2Ch[l].ShowCurves = !showPoints;
                            }
                            if (curveM2Ch[l] != null)
                            {
                                curveM2Ch[l].ShowPoints = showPoints;
                            }
                        }
                        if (curveMath != null)
                        {
                            curveMath.ShowCurves = !showPoints;
                        }
                        if (curveMath != null)
                        {
                            curveMath.ShowPoints = showPoints;
                        }
                        // Refresh repaints the control so the new line or point style shows at
                        // once.
                        Refresh();
                        break;
                    }
                // The trigger marker's height depends on the source channel's axis, so it is
                // recomputed when a trace position or the trigger position changes.
                case "Position1":
                case "Position2":
                case "TrigPosition":
                    UpdateTrigLevelPosition();
                    break;

                case "ViewMemories":
                    // Each branch sets both memory marker sets explicitly. A value that matches
                    // none of the four branches leaves the flags as they were.
                    if ((ScopeNewSettings.ViewMemoriesEnum)scopeNewSettings["ViewMemories"].Value == ScopeNewSettings.ViewMemoriesEnum.Off)
                    {
                        for (int n = 0; n < nbrChannels; n++)
                        {
                            graphicPosTraceM1[n].DoDraw = false;
                            graphicPosTraceM2[n].DoDraw = false;
                        }
                    }
                    else if ((ScopeNewSettings.ViewMemoriesEnum)scopeNewSettings["ViewMemories"].Value == ScopeNewSettings.ViewMemoriesEnum.Memory1)
                    {
                        for (int ch = 0; ch < nbrChannels; ch++)
                        {
                            graphicPosTraceM1[ch].DoDraw = true;
                            graphicPosTraceM2[ch].DoDraw = false;
                        }
                    }
                    else if ((ScopeNewSettings.ViewMemoriesEnum)scopeNewSettings["ViewMemories"].Value == ScopeNewSettings.ViewMemoriesEnum.Memory2)
                    {
                        for (int ch = 0; ch < nbrChannels; ch++)
                        {
                            graphicPosTraceM1[ch].DoDraw = false;
                            graphicPosTraceM2[ch].DoDraw = true;
                        }
                    }
                    else if ((ScopeNewSettings.ViewMemoriesEnum)scopeNewSettings["ViewMemories"].Value == ScopeNewSettings.ViewMemoriesEnum.Both)
                    {
                        for (int ch = 0; ch < nbrChannels; ch++)
                        {
                            graphicPosTraceM1[ch].DoDraw = true;
                            graphicPosTraceM2[ch].DoDraw = true;
                        }
                    }

                    Refresh();
                    break;

                case "ChMathFonction":
                    // The math marker is shown for any math function except None.
                    if ((ScopeNewSettings.ChannelMath)scopeNewSettings["ChMathFonction"].Value == ScopeNewSettings.ChannelMath.None)
                    {
                        graphicPosTraceMath.DoDraw = false;
                    }
                    else
                    {
                        graphicPosTraceMath.DoDraw = true;
                    }
                    Refresh();
                    break;

                case "ChExtVisible":
                    // The Ext marker follows the Ext visibility switch; any value other than Off
                    // shows it.
                    if ((ScopeNewSettings.OnOffEnum)scopeNewSettings["ChExtVisible"].Value == ScopeNewSettings.OnOffEnum.Off)
                    {
                        graphicPosTraceExt.DoDraw = false;
                    }
                    else
                    {
                        graphicPosTraceExt.DoDraw = true;
                    }
                    Refresh();
                    break;

                case "XYMode":
                    // Averages are dropped first, because XY mode changes what the buffered
                    // channel data represents.
                    ResetAllAveragingData();
                    if ((ScopeNewSettings.OnOffEnum)scopeNewSettings["XYMode"].Value == ScopeNewSettings.OnOffEnum.Off)
                    {
                        graphicTrigLevel.DoDraw = true;
                        graphicTrigDelay.DoDraw = true;
                        graphicXCursor.DoDraw = false;
                        // Restores the channel 2 label that XY mode replaces with "Y".
                        graphicPosTrace[1].Text = "2";
                        for (int i = 0; i < nbrChannels; i++)
                        {
                            graphicPosTrace[i].DoDraw = true;
                        }

                        // Turning XY mode on hides the memory, math and Ext markers. This branch
                        // only switches them back on where their own settings ask for it.
                        if (viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Memory1 || viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Both)
                        {
                            for (int m = 0; m < nbrChannels; m++)
                            {
                                graphicPosTraceM1[m].DoDraw = true;
                            }
                        }
                        if (viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Memory2 || viewMemories == (int)ScopeNewSettings.ViewMemoriesEnum.Both)
                        {
                            for (int ch = 0; ch < nbrChannels; ch++)
                            {
                                graphicPosTraceM2[ch].DoDraw = true;
                            }
                        }

                        if ((int)scopeNewSettings["ChMathFonction"].Value != (int)ScopeNewSettings.ChannelMath.None)
                        {
                            graphicPosTraceMath.DoDraw = true;
                        }

                        if ((int)scopeNewSettings["ChExtVisible"].Value == (int)ScopeNewSettings.OnOffEnum.On)
                        {
                            graphicPosTraceExt.DoDraw = true;
                        }
                        Refresh();
                        // This break leaves the switch, so the common redraw calls after it still
                        // run.
                        break;
                    }

                    // In XY mode the trigger level and delay markers are hidden and the X cursor
                    // is shown. Only the channel 2 marker stays visible, relabelled "Y". The loop
                    // from index 2 hides any further channel markers.
                    graphicTrigLevel.DoDraw = false;
                    graphicTrigDelay.DoDraw = false;
                    graphicXCursor.DoDraw = true;
                    graphicPosTrace[1].Text = "Y";
                    graphicPosTrace[0].DoDraw = false;
                    graphicPosTrace[1].DoDraw = true;
                    for (int ch = 2; ch < nbrChannels; ch++)
                    {
                        graphicPosTrace[ch].DoDraw = false;
                    }
                    for (int ch = 0; ch < nbrChannels; ch++)
                    {
                        graphicPosTraceM1[ch].DoDraw = false;
                        graphicPosTraceM2[ch].DoDraw = false;
                    }
                    graphicPosTraceMath.DoDraw = false;
                    graphicPosTraceExt.DoDraw = false;
                    Refresh();
                    break;

                case "Persistence":
                    // Persistence counts extra traces kept on screen, so a setting of 3 gives 4
                    // active slots. Drawing restarts at slot 0.
                    nbrTrace = (int)scopeNewSettings["Persistence"].Value + 1;
                    traceActive = 0;
                    // Every slot is cleared so that no stale traces from the old depth remain.
                    for (int slot = 0; slot < NBR_TRACE_MAX_PERSISTENCE; slot++)
                    {
                        for (int ch = 0; ch < nbrChannels; ch++)
                        {
                            CurveCh(ch)[slot].ClearData();
                        }
                        curveXY[slot].ClearData();
                    }
                    // Slots from nbrTrace up to the maximum are hidden. With nbrTrace = 4, only
                    // slots 4 and above stop drawing.
                    for (int slot = nbrTrace; slot < NBR_TRACE_MAX_PERSISTENCE; slot++)
                    {
                        for (int ch = 0; ch < nbrChannels; ch++)
                        {
                            CurveCh(ch)[slot].DoDraw = false;
                        }
                        curveXY[slot].DoDraw = false;
                    }
                    break;

                case "CurrentData":
                    // The channel title colors follow the data source on display: the last
                    // acquisition, memory 1 or memory 2.
                    if ((ScopeNewSettings.CurrentDataEnum)scopeNewSettings["CurrentData"].Value == ScopeNewSettings.CurrentDataEnum.LastAcquisition)
                    {
                        labelCh1Title.ForeColor = lastAcquisition1Color;
                        labelCh2Title.ForeColor = lastAcquisition2Color;
                    }
                    else if ((ScopeNewSettings.CurrentDataEnum)scopeNewSettings["CurrentData"].Value == ScopeNewSettings.CurrentDataEnum.Memory1)
                    {
                        labelCh1Title.ForeColor = memory1Ch1Color;
                        labelCh2Title.ForeColor = memory1Ch2Color;
                    }
                    else if ((ScopeNewSettings.CurrentDataEnum)scopeNewSettings["CurrentData"].Value == ScopeNewSettings.CurrentDataEnum.Memory2)
                    {
                        labelCh1Title.ForeColor = memory2Ch1Color;
                        labelCh2Title.ForeColor = memory2Ch2Color;
                    }
                    // The cursor readouts are refreshed here so they read from the newly selected
                    // data source.
                    UpdateCursorsData();
                    break;

                // A change in average depth, time base or XY sampling discards the running
                // averages, so the next acquisition starts a new one.
                case "Average":
                case "TimeBase":
                case "XYSampling":
                    ResetAllAveragingData();
                    break;
            }
            // Runs after every setting change, matched or not, so curves, cursors and readouts
            // always reflect the current settings.
            DisplayCurves();
            DisplayCursors();
            UpdateCursorsData();
            UpdateOtherData();
        }

        /// <summary>
        /// Turns the trigger level into a 0 to 1 fraction of the source channel's vertical axis.
        /// With Min -5, Max 5 and level 2.5, posY = 7.5/10 = 0.75. Ch1 and Ch2 use the first two
        /// axes and Ext uses the last one. Any other source returns without moving the marker or
        /// refreshing.
        /// </summary>
        protected void UpdateTrigLevelPosition()
        {
            ScopeNewSettings scopeSettings = Scope.GetApp().Module.ScopeNewSettings;
            ScopeColorSettings colorSettings = Scope.GetApp().Module.ColorSettings;
            ScopeNewSettings.SourceEnum triggerSource = this.scopeTrigger.TriggerSource;
            float triggerLevel = this.scopeTrigger.TriggerLevel;
            bool extHidden = (int)scopeSettings["ChExtVisible"].Value != (int)ScopeNewSettings.OnOffEnum.On;
            float posY;
            switch(triggerSource)
            {
                case ScopeNewSettings.SourceEnum.Ch1:
                    posY = (triggerLevel - curveVAxis[0].Min) / (curveVAxis[0].Max - curveVAxis[0].Min);
                    break;
                case ScopeNewSettings.SourceEnum.Ch2:
                     posY = (triggerLevel - curveVAxis[1].Min) / (curveVAxis[1].Max - curveVAxis[1].Min);
                    break;
                case ScopeNewSettings.SourceEnum.Ext:
                    posY = (triggerLevel - curveVAxis[curveVAxis.Length - 1].Min) / (curveVAxis[curveVAxis.Length - 1].Max - curveVAxis[curveVAxis.Length - 1].Min);
                    break;

                default: return;
            }

            // A level beyond either end of the axis pins the marker to that edge and turns it red.
            // An in-range level restores the axis color.
            if (posY > 1f)
            {
                posY = 1f;
                graphicTrigLevel.ItemColor = Color.Red;
            }
            else if (posY < 0f)
            {
                posY = 0f;
                graphicTrigLevel.ItemColor = Color.Red;
            }
            else
            {
                graphicTrigLevel.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            }
            // The fraction is mapped onto the marker's own axis. With that axis running 0 to 10, a
            // posY of 0.75 places the marker at 7.5.
            graphicTrigLevel.MoveabledPos = posY * (graphicTrigLevel.MoveabledAxis.Max - graphicTrigLevel.MoveabledAxis.Min) + graphicTrigLevel.MoveabledAxis.Min;
            // Only the graphic panel is repainted here, not the whole control.
            graphicPanel.Refresh();
        }
    }
}
