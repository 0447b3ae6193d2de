/*
 * Detects the trigger point, chooses a vertical scale that fits a curve, and handles mouse
 * dragging on the scope panel. CalculTrig picks the curve for the trigger source, and
 * GetTrigOffset scans it for a crossing of the trigger level. GetTrigOffset sets the shared
 * isTriggered flag and returns a sample offset. The center, bottom, right and left panels each
 * have three mouse handlers. The down handler marks a cursor or handle as selected; the move
 * handler converts the pointer coordinate to axis data, clamps it and writes it back to a cursor,
 * a trigger setting or a trace position; the up handler clears the selection. The move handlers
 * then call UpdateCursorsData along with Refresh or DisplayCurves, so the display follows the new
 * values.
 */
using System;
using ScopePlugIn = RaltaLia.Instruments.Scope.ScopeModule;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RaltaLia.Instruments.Scope;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.Scope
{
    public partial class ScopeGraphicPanel : DockContent, ITranslatableContainer
    {

        /// <summary>
        /// Resets isTriggered, takes the curve of the active trace for the configured trigger
        /// source, and passes the crossing search to GetTrigOffset. A source other than Ch1, Ch2 or
        /// Ext returns offset 0 and leaves isTriggered false.
        /// </summary>
        protected int CalculTrig()
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;
            ScopeNewSettings scopeNewSettings = Scope.GetApp().Module.ScopeNewSettings;

            // Cleared first, so a source with no curve, or a search that finds no crossing, leaves
            // the panel reported as not triggered.
            isTriggered = false;
            ScopeNewSettings.SourceEnum sourceTrig = scopeTrigger.TriggerSource;
            LVGraphicPointCurve curveTrig;
            switch (sourceTrig)
            {
                case ScopeNewSettings.SourceEnum.Ch1:
                    curveTrig = CurveCh(0)[traceActive];
                    break;
                case ScopeNewSettings.SourceEnum.Ch2:
                    curveTrig = CurveCh(1)[traceActive];
                    break;
                case ScopeNewSettings.SourceEnum.Ext:
                    curveTrig = curveExt;
                    break;
                default:
                    return 0;
            }
            return GetTrigOffset(curveTrig);
        }

        /// <summary>
        /// Scans pairs of samples, starting at the trigger delay, for the first crossing of the
        /// trigger level in the configured slope direction. The loop covers nbrAcqPoints -
        /// nbrDisplayedPoints start positions, so a displayed window starting at a match stays
        /// inside the acquisition. The offset returned is relative to the delay. When no crossing
        /// is found it stays 0 and isTriggered is not set.
        /// </summary>
        private int GetTrigOffset(LVGraphicPointCurve curve)
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;
            float trigLevel;
            ScopeNewSettings.SlopeEnum trigSlope;
            int trigDelay, trigOffset;

            ScopeNewSettings scopeNewSettings = Scope.GetApp().Module.ScopeNewSettings;

            trigLevel = scopeTrigger.TriggerLevel;
            trigSlope = scopeTrigger.TriggerSlope;
            trigDelay = scopeTrigger.TriggerDelay;

            trigOffset = 0;

            // Example: nbrAcqPoints 2000, nbrDisplayedPoints 1000 and trigDelay 50 test i from 50
            // to 1049, each step reading samples i and i+1.
            for (int i = trigDelay; i < (nbrAcqPoints - nbrDisplayedPoints + trigDelay); i++)
            {
                // A negative delay would read before the first sample, so the index is raised to
                // 0, while the loop bound still includes the negative delay.
                if (i < 0)
                {
                    i = 0;
                }
                
                // A rising edge needs the sample at or below the level and the next sample
                // strictly above it, so a flat signal sitting exactly at the level never triggers.
                if (trigSlope == ScopeNewSettings.SlopeEnum.Rising)
                {
                    if (curve.GetYAtXPosition(i) <= trigLevel && curve.GetYAtXPosition(i + 1) > trigLevel)
                    {
                        isTriggered = true;
                        // The offset points to the first sample past the level, minus the delay.
                        // Example: trigDelay 10, level 0.5, sample 14 = 0.4 and sample 15 = 0.6
                        // give 15 - 10 = 5.
                        trigOffset = i + 1 - trigDelay;
                        break;
                    }
                }
                else if (trigSlope == ScopeNewSettings.SlopeEnum.Falling)
                {
                    // A falling edge mirrors the rising case: the sample at or above the level,
                    // then the next strictly below it.
                    if (curve.GetYAtXPosition(i) >= trigLevel && curve.GetYAtXPosition(i + 1) < trigLevel)
                    {
                        isTriggered = true;
                        trigOffset = i + 1 - trigDelay;
                        break;
                    }
                }
            }

            return trigOffset;
        }

        /// <summary>
        /// Supplies the candidate scales for SelectOptimalScale. Enum.GetValues returns them
        /// ordered by underlying value, and the search below tries them in that order. An override
        /// can return a different set, but SelectOptimalScale unboxes each element as int.
        /// </summary>
        protected virtual Array GetAllScalesWithoutCustom()
        {
            return Enum.GetValues(typeof(ScopeNewSettings.Scale));
        }

        /// <summary>
        /// Returns the first candidate scale whose range, split around the channel's position,
        /// holds the whole curve. Channels 0 and 1 use the Ch1 or Ch2 curve with Position1 or
        /// Position2. Channel 2 uses the external curve with TrigPosition. Channel 3 uses the Ch1
        /// curve against the horizontal axis span and PositionX. Any other channel returns the
        /// first candidate. If no candidate fits, the last one is returned.
        /// </summary>
        protected virtual int SelectOptimalScale(int channel)
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;
            // The sample scan overwrites these starting values: min ends up holding the largest Y
            // value and max the smallest, and the fit test below uses them in that sense. With an
            // empty curve they keep these starting values.
            float min = -32000;
            float max = 32000;
            Array arrayAllScaleValues;

            float coefY1 = 0, coefY2 = 0;

            LVGraphicPointCurve curveGraph;
            float pos;

            arrayAllScaleValues = GetAllScalesWithoutCustom();
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

            if (channel == 0)
            {
                curveGraph = CurveCh(0)[traceActive];
                pos = settings.Position1;
                // coefY1 is the part of the axis span above the position and coefY2 the part below
                // it. Example: span 8 and pos 0.25 give coefY1 6 and coefY2 2.
                coefY1 = (graphicVAxis.Max - graphicVAxis.Min) * (1 - pos);
                coefY2 = (graphicVAxis.Max - graphicVAxis.Min) * (pos);
            }
            else if (channel == 1)
            {
                curveGraph = CurveCh(1)[traceActive];
                pos = settings.Position2;
                coefY1 = (graphicVAxis.Max - graphicVAxis.Min) * (1 - pos);
                coefY2 = (graphicVAxis.Max - graphicVAxis.Min) * (pos);
            }
            else if (channel == 2)
            {
                curveGraph = curveExt;
                pos = settings.TrigPosition;
                coefY1 = (graphicVAxis.Max - graphicVAxis.Min) * (1 - pos);
                coefY2 = (graphicVAxis.Max - graphicVAxis.Min) * (pos);
            }
            else if (channel == 3)
            {
                curveGraph = CurveCh(0)[traceActive];
                pos = settings.PositionX;
                coefY1 = (graphicHAxis.Max - graphicHAxis.Min) * (1 - pos);
                coefY2 = (graphicHAxis.Max - graphicHAxis.Min) * (pos);
            }
            else
            {
                return (int)arrayAllScaleValues.GetValue(0);
            }

            for (int i = 0; i < curveGraph.Data.Count; i++)
            {
                if (curveGraph.GetYAtXPosition(i) > min)
                {
                    min = curveGraph.GetYAtXPosition(i);
                }
                if (curveGraph.GetYAtXPosition(i) < max)
                {
                    max = curveGraph.GetYAtXPosition(i);
                }
            }

            for (int i = 0; i < arrayAllScaleValues.Length; i++)
            {
                // A scale fits when the peak is below scale/1000 times the room above and the
                // negated trough is below scale/1000 times the room below. Example with coefY1 6
                // and coefY2 2: peak 1.1 and trough -0.3 fail at scale 100 (limit 0.6), but pass
                // at scale 200 (limits 1.2 and 0.4).
                if (min < (((int)arrayAllScaleValues.GetValue(i)) / 1000f * coefY1) && -max < ((((int)arrayAllScaleValues.GetValue(i)) / 1000f * coefY2)))
                {
                    return (int)arrayAllScaleValues.GetValue(i);
                }
            }
            // No candidate fitted, so the last one is used; this is the highest underlying value
            // when all values are positive.
            return (int)arrayAllScaleValues.GetValue(arrayAllScaleValues.Length - 1);
        }

        /// <summary>
        /// Starts a cursor drag when the press lands on the grid in a horizontal or vertical cursor
        /// mode. The cursor nearest the pointer, in axis units, becomes selectedCursor and jumps to
        /// the pointer. OnCenterPanelObjMove then drags that cursor until OnCenterPanelObjMouseUp
        /// clears it. Other cursor modes do nothing.
        /// </summary>
        private void OnCenterPanelObjMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;

            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

            ScopeNewSettings.CursorsEnum cursorType = scopeCursors.CursorsType;

            if (cursorType == ScopeNewSettings.CursorsEnum.Horizontal || cursorType == ScopeNewSettings.CursorsEnum.BothH)
            {
                // Only a hit on the grid starts a drag. If no hit object is a grid, selectedCursor
                // is unchanged, but the cursor data is still refreshed below.
                for (int i = 0; i < obj.Length; i++)
                {
                    if (obj.GetValue(i) is LVGraphicGrid)
                    {
                        float pos = graphicVAxis.GetAxisDataFromImgData(y);
                        // Ties go to cursor 1. Example: cursors at 1.0 and 3.0 with the pointer at
                        // 2.0 select cursor 1.
                        if (Math.Abs(pos - horizontalCursor1.Position) <= Math.Abs(pos - horizontalCursor2.Position))
                        {
                            selectedCursor = horizontalCursor1;
                        }
                        else
                        {
                            selectedCursor = horizontalCursor2;
                        }
                        // ModifierKeys is compared for equality, so this needs Ctrl alone. The
                        // other cursor moves by the same delta to keep the spacing, then is
                        // clamped to its axis, which can shrink the spacing at the edges. This
                        // shift must come before the selected cursor is moved, because the delta
                        // uses the selected cursor's old position.
                        if (Control.ModifierKeys == Keys.Control)
                        {
                            if (selectedCursor == horizontalCursor2)
                            {
                                // Example: cursor 2 at 3.0 is selected and the pointer is at 4.0,
                                // so cursor 1 moves from 1.0 to 2.0.
                                horizontalCursor1.Position += pos - horizontalCursor2.Position;
                                if (horizontalCursor1.Position > horizontalCursor1.Axis.Max)
                                {
                                    horizontalCursor1.Position = horizontalCursor1.Axis.Max;
                                }
                                if (horizontalCursor1.Position < horizontalCursor1.Axis.Min)
                                {
                                    horizontalCursor1.Position = horizontalCursor1.Axis.Min;
                                }
                            }
                            else if (selectedCursor == horizontalCursor1)
                            {
                                horizontalCursor2.Position += pos - horizontalCursor1.Position;
                                if (horizontalCursor2.Position > horizontalCursor2.Axis.Max)
                                {
                                    horizontalCursor2.Position = horizontalCursor2.Axis.Max;
                                }
                                if (horizontalCursor2.Position < horizontalCursor2.Axis.Min)
                                {
                                    horizontalCursor2.Position = horizontalCursor2.Axis.Min;
                                }
                            }
                        }
                        ((LVGraphicCursor)selectedCursor).Position = pos;
                        break;
                    }
                }

                // Runs whether or not a grid was hit, so in these modes every press refreshes the
                // cursor readouts and the display.
                UpdateCursorsData();
                Refresh();
            }
            else if (cursorType == ScopeNewSettings.CursorsEnum.Vertical || cursorType == ScopeNewSettings.CursorsEnum.BothV)
            {
                // Mirrors the horizontal branch, using the x coordinate, the horizontal axis and
                // the vertical cursors.
                for (int i = 0; i < obj.Length; i++)
                {
                    if (obj.GetValue(i) is LVGraphicGrid)
                    {
                        float pos = graphicHAxis.GetAxisDataFromImgData(x);
                        if (Math.Abs(pos - verticalCursor1.Position) <= Math.Abs(pos - verticalCursor2.Position))
                        {
                            selectedCursor = verticalCursor1;
                        }
                        else
                        {
                            selectedCursor = verticalCursor2;
                        }
                        if (Control.ModifierKeys == Keys.Control)
                        {
                            if (selectedCursor == verticalCursor2)
                            {
                                verticalCursor1.Position += pos - verticalCursor2.Position;
                                if (verticalCursor1.Position > verticalCursor1.Axis.Max)
                                {
                                    verticalCursor1.Position = verticalCursor1.Axis.Max;
                                }
                                if (verticalCursor1.Position < verticalCursor1.Axis.Min)
                                {
                                    verticalCursor1.Position = verticalCursor1.Axis.Min;
                                }
                            }
                            else if (selectedCursor == verticalCursor1)
                            {
                                verticalCursor2.Position += pos - verticalCursor1.Position;
                                if (verticalCursor2.Position > verticalCursor2.Axis.Max)
                                {
                                    verticalCursor2.Position = verticalCursor2.Axis.Max;
                                }
                                if (verticalCursor2.Position < verticalCursor2.Axis.Min)
                                {
                                    verticalCursor2.Position = verticalCursor2.Axis.Min;
                                }
                            }
                        }
                        ((LVGraphicCursor)selectedCursor).Position = pos;
                        break;
                    }
                }

                UpdateCursorsData();
                Refresh();
            }
        }

        /// <summary>
        /// Drags the cursor chosen in OnCenterPanelObjMouseDown. With no selection, either before a
        /// grid press or after mouse up, it does nothing. The pointer is converted to axis data and
        /// clamped to the axis range before it is applied, so the cursor stays within the axis.
        /// </summary>
        private void OnCenterPanelObjMove(object sender, int x, int y)
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

            ScopeNewSettings.CursorsEnum cursorType = scopeCursors.CursorsType;

            if (selectedCursor != null)
            {
                if (cursorType == ScopeNewSettings.CursorsEnum.Horizontal || cursorType == ScopeNewSettings.CursorsEnum.BothH)
                {
                    float pos = graphicVAxis.GetAxisDataFromImgData(y);
                    if (pos > graphicVAxis.Max)
                    {
                        pos = graphicVAxis.Max;
                    }
                    else if (pos < graphicVAxis.Min)
                    {
                        pos = graphicVAxis.Min;
                    }
                    // Ctrl moves the paired cursor by the same delta as in
                    // OnCenterPanelObjMouseDown. The delta is taken from the selected cursor's
                    // position before that cursor is updated.
                    if (Control.ModifierKeys == Keys.Control)
                    {
                        if (selectedCursor == horizontalCursor2)
                        {
                            horizontalCursor1.Position += pos - horizontalCursor2.Position;
                            if (horizontalCursor1.Position > horizontalCursor1.Axis.Max)
                            {
                                horizontalCursor1.Position = horizontalCursor1.Axis.Max;
                            }
                            if (horizontalCursor1.Position < horizontalCursor1.Axis.Min)
                            {
                                horizontalCursor1.Position = horizontalCursor1.Axis.Min;
                            }
                        }
                        else if (selectedCursor == horizontalCursor1)
                        {
                            horizontalCursor2.Position += pos - horizontalCursor1.Position;
                            if (horizontalCursor2.Position > horizontalCursor2.Axis.Max)
                            {
                                horizontalCursor2.Position = horizontalCursor2.Axis.Max;
                            }
                            if (horizontalCursor2.Position < horizontalCursor2.Axis.Min)
                            {
                                horizontalCursor2.Position = horizontalCursor2.Axis.Min;
                            }
                        }
                    }
                    ((LVGraphicCursor)selectedCursor).Position = pos;
                }
                else if (cursorType == ScopeNewSettings.CursorsEnum.Vertical || cursorType == ScopeNewSettings.CursorsEnum.BothV)
                {
                    float pos = graphicHAxis.GetAxisDataFromImgData(x);
                    if (pos > graphicHAxis.Max)
                    {
                        pos = graphicHAxis.Max;
                    }
                    else if (pos < graphicHAxis.Min)
                    {
                        pos = graphicHAxis.Min;
                    }
                    if (Control.ModifierKeys == Keys.Control)
                    {
                        if (selectedCursor == verticalCursor2)
                        {
                            verticalCursor1.Position += pos - verticalCursor2.Position;
                            if (verticalCursor1.Position > verticalCursor1.Axis.Max)
                            {
                                verticalCursor1.Position = verticalCursor1.Axis.Max;
                            }
                            if (verticalCursor1.Position < verticalCursor1.Axis.Min)
                            {
                                verticalCursor1.Position = verticalCursor1.Axis.Min;
                            }
                        }
                        else if (selectedCursor == verticalCursor1)
                        {
                            verticalCursor2.Position += pos - verticalCursor1.Position;
                            if (verticalCursor2.Position > verticalCursor2.Axis.Max)
                            {
                                verticalCursor2.Position = verticalCursor2.Axis.Max;
                            }
                            if (verticalCursor2.Position < verticalCursor2.Axis.Min)
                            {
                                verticalCursor2.Position = verticalCursor2.Axis.Min;
                            }
                        }
                    }
                    ((LVGraphicCursor)selectedCursor).Position = pos;
                }

                // The readouts and redraw follow every move while a cursor is selected, even when
                // the cursor mode matches neither branch.
                UpdateCursorsData();
                Refresh();
            }

        }

        /// <summary>
        /// Ends a center-panel drag; later moves are ignored until a new grid press selects a
        /// cursor.
        /// </summary>
        private void OnCenterPanelObjMouseUp()
        {
            selectedCursor = null;
        }

        /// <summary>
        /// The trigger-delay handle is tested first and returns on a hit, so when it overlaps the
        /// X-cursor handle only the delay is dragged. A handle must be both hit and drawn to be
        /// picked. Picking it shows its guide cursor until mouse up.
        /// </summary>
        private void OnBottomPanelObjMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            if (graphicTrigDelay.IsTargeted(x, y) && graphicTrigDelay.DoDraw)
            {
                trigDelayCursorSelected = true;
                trigDelayCursor.DoDraw = true;
                Refresh();
                return;
            }
            if (graphicXCursor.IsTargeted(x, y) && graphicXCursor.DoDraw)
            {
                xCursorSelected = true;
                xCursor.DoDraw = true;
                Refresh();
            }
        }

        /// <summary>
        /// Applies a bottom-panel drag to the handle that OnBottomPanelObjMouseDown selected; the
        /// delay handle wins if both flags are set. The clamped handle position is copied to its
        /// guide cursor, converted to a setting value, and the curves are redrawn.
        /// </summary>
        private void OnBottomPanelObjMove(object sender, int x, int y)
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;
            float pos;
            int posDelay;
            float posX;
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;


            if (trigDelayCursorSelected)
            {
                pos = graphicTrigDelay.MoveabledAxis.GetAxisDataFromImgData(x);
                if (pos > graphicTrigDelay.MoveabledAxis.Max)
                {
                    pos = graphicTrigDelay.MoveabledAxis.Max;
                }
                else if (pos < graphicTrigDelay.MoveabledAxis.Min)
                {
                    pos = graphicTrigDelay.MoveabledAxis.Min;
                }
                graphicTrigDelay.MoveabledPos = pos;
                trigDelayCursor.Position = graphicTrigDelay.MoveabledPos;
                // The handle position, as a fraction of the handle axis span, is scaled to the
                // active trace's horizontal span and truncated to an int. Example: handle axis
                // 0..10, position 2.5 and trace axis 0..1000 give a delay of 250.
                posDelay = (int)(graphicTrigDelay.MoveabledPos / (graphicTrigDelay.MoveabledAxis.Max - graphicTrigDelay.MoveabledAxis.Min) * (curveHAxis[traceActive].Max - curveHAxis[traceActive].Min));
                scopeTrigger.TriggerDelay = posDelay;
                DisplayCurves();
                UpdateCursorsData();
            }
            else if (xCursorSelected)
            {
                pos = graphicXCursor.MoveabledAxis.GetAxisDataFromImgData(x);
                if (pos > graphicXCursor.MoveabledAxis.Max)
                {
                    pos = graphicXCursor.MoveabledAxis.Max;
                }
                else if (pos < graphicXCursor.MoveabledAxis.Min)
                {
                    pos = graphicXCursor.MoveabledAxis.Min;
                }
                graphicXCursor.MoveabledPos = pos;
                xCursor.Position = graphicXCursor.MoveabledPos;
                // The handle position becomes a fraction of the handle axis span plus that axis's
                // Min. Example: handle axis 0..10 at position 5 gives 0.5.
                posX = (graphicXCursor.MoveabledPos / (graphicXCursor.MoveabledAxis.Max - graphicXCursor.MoveabledAxis.Min) + graphicXCursor.MoveabledAxis.Min);
                settings["PositionX"].Value = posX;
                DisplayCurves();
                UpdateCursorsData();
            }
        }

        /// <summary>
        /// Clears both bottom-panel selections and hides both guide cursors in one step, whichever
        /// handle was picked.
        /// </summary>
        private void OnBottomPanelObjMouseUp()
        {
            trigDelayCursorSelected = false;
            xCursorSelected = false;
            trigDelayCursor.DoDraw = false;
            xCursor.DoDraw = false;
            Refresh();
        }

        /// <summary>
        /// Selects the trigger-level handle only when it is both hit and drawn. Its guide cursor
        /// stays visible until OnRightPanelObjMouseUp.
        /// </summary>
        private void OnRightPanelObjMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            if (graphicTrigLevel.IsTargeted(x, y) && graphicTrigLevel.DoDraw)
            {
                trigLevelCursorSelected = true;
                trigLevelCursor.DoDraw = true;
                Refresh();
            }
        }

        /// <summary>
        /// Converts the dragged handle position into a trigger level in the units of the trigger
        /// source's vertical axis. It stores the level in scopeTrigger, calls the UpdateTrigLevel
        /// hook and redraws.
        /// </summary>
        private void OnRightPanelObjMove(object sender, int x, int y)
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;
            ScopeColorSettings colorSettings = Scope.GetApp().Module.ColorSettings;
            ScopeNewSettings settings = Scope.GetApp().Module.ScopeNewSettings;

            if (trigLevelCursorSelected)
            {
                float level;
                ScopeNewSettings.SourceEnum trigSource;
                float pos = graphicTrigLevel.MoveabledAxis.GetAxisDataFromImgData(y);

                if (pos > graphicTrigLevel.MoveabledAxis.Max)
                {
                    pos = graphicTrigLevel.MoveabledAxis.Max;
                }
                else if (pos < graphicTrigLevel.MoveabledAxis.Min)
                {
                    pos = graphicTrigLevel.MoveabledAxis.Min;
                }
                graphicTrigLevel.MoveabledPos = pos;
                trigLevelCursor.Position = graphicTrigLevel.MoveabledPos;
                // The handle color is reset to the configured axis color on every drag step.
                graphicTrigLevel.ItemColor = (Color)colorSettings[ScopeColorSettings.Setting.AxisColor].Value;

                trigSource = scopeTrigger.TriggerSource;

                // Source values above 2 are reduced by 3, so they index the same curveVAxis
                // entries as the first three sources. Example: 3 maps to 0 and 4 maps to 1.
                if ((int)trigSource > 2)
                {
                    trigSource = (ScopeNewSettings.SourceEnum)((int)trigSource - 3);
                }

                // The handle position, as a fraction of the handle axis span, is mapped onto the
                // source axis. Example: handle axis 0..8 at 6 gives 0.75; source axis -1..1 then
                // gives 0.75 × 2 - 1 = 0.5.
                level = (graphicTrigLevel.MoveabledPos / (graphicTrigLevel.MoveabledAxis.Max - graphicTrigLevel.MoveabledAxis.Min) * (curveVAxis[(int)trigSource].Max - curveVAxis[(int)trigSource].Min) + curveVAxis[(int)trigSource].Min);
                scopeTrigger.TriggerLevel = level;
                UpdateTrigLevel(level);
                DisplayCurves();
                UpdateCursorsData();
            }
        }
        /// <summary>
        /// Empty hook called with each new trigger level during a right-panel drag; a derived panel
        /// can override it to act on the level.
        /// </summary>
        protected virtual void UpdateTrigLevel(float level)
        {

        }
        /// <summary>
        /// Ends the trigger-level drag and hides its guide cursor, so later right-panel moves do
        /// nothing until the handle is pressed again.
        /// </summary>
        private void OnRightPanelObjMouseUp()
        {
            trigLevelCursorSelected = false;
            trigLevelCursor.DoDraw = false;
            Refresh();
        }

        /// <summary>
        /// Selects at most one channel handle per press, testing each channel's main, M1 and M2
        /// handles in that order and stopping at the first hit. The Math and Ext handles are tested
        /// afterwards in any case, so one of them can be selected along with a channel handle.
        /// </summary>
        private void OnLeftPanelObjMouseDown(object sender, int x, int y, LVGraphicDrawable[] obj)
        {
            for (int i = 0; i < nbrChannels; i++)
            {
                if (graphicPosTrace[i].IsTargeted(x, y) && graphicPosTrace[i].DoDraw)
                {
                    posTraceCursorSelected[i] = true;
                    posTraceCursor[i].DoDraw = true;
                    break;
                }
                else if (graphicPosTraceM1[i].IsTargeted(x, y) && graphicPosTraceM1[i].DoDraw)
                {
                    posTraceCursorM1Selected[i] = true;
                    posTraceCursorM1[i].DoDraw = true;
                    break;
                }
                else if (graphicPosTraceM2[i].IsTargeted(x, y) && graphicPosTraceM2[i].DoDraw)
                {
                    posTraceCursorM2Selected[i] = true;
                    posTraceCursorM2[i].DoDraw = true;
                    break;
                }
            }
            if (graphicPosTraceMath.IsTargeted(x, y) && graphicPosTraceMath.DoDraw)
            {
                posTraceCursorMathSelected = true;
                posTraceCursorMath.DoDraw = true;
            }
            else if (graphicPosTraceExt.IsTargeted(x, y) && graphicPosTraceExt.DoDraw)
            {
                posTraceCursorExtSelected = true;
                posTraceCursorExt.DoDraw = true;
            }
            Refresh();
        }

        /// <summary>
        /// Finds the handle to drag from the selection flags. A selected Math or Ext handle
        /// replaces any channel handle the loop found. With nothing selected the method does
        /// nothing.
        /// </summary>
        private void OnLeftPanelObjMove(object sender, int x, int y)
        {
            ScopePlugIn plugIn = Scope.GetApp().Module;

            float posTrace;
            LVGraphicLinTriangleCursor graphicPosTraceActive = null;
            LVGraphicCursor posTraceCursorActive = null;

            for (int i = 0; i < nbrChannels; i++)
            {
                if (posTraceCursorSelected[i])
                {
                    graphicPosTraceActive = graphicPosTrace[i];
                    posTraceCursorActive = posTraceCursor[i];
                    break;
                }
                else if (posTraceCursorM1Selected[i])
                {
                    graphicPosTraceActive = graphicPosTraceM1[i];
                    posTraceCursorActive = posTraceCursorM1[i];
                    break;
                }
                else if (posTraceCursorM2Selected[i])
                {
                    graphicPosTraceActive = graphicPosTraceM2[i];
                    posTraceCursorActive = posTraceCursorM2[i];
                    break;
                }
            }
            if (posTraceCursorMathSelected)
            {
                graphicPosTraceActive = graphicPosTraceMath;
                posTraceCursorActive = posTraceCursorMath;
            }
            else if (posTraceCursorExtSelected)
            {
                graphicPosTraceActive = graphicPosTraceExt;
                posTraceCursorActive = posTraceCursorExt;
            }

            if (graphicPosTraceActive != null)
            {
                posTrace = graphicPosTraceActive.MoveabledAxis.GetAxisDataFromImgData(y);
                if (posTrace > graphicPosTraceActive.MoveabledAxis.Max)
                {
                    posTrace = graphicPosTraceActive.MoveabledAxis.Max;
                }
                else if (posTrace < graphicPosTraceActive.MoveabledAxis.Min)
                {
                    posTrace = graphicPosTraceActive.MoveabledAxis.Min;
                }
                graphicPosTraceActive.MoveabledPos = posTrace;
                posTraceCursorActive.Position = graphicPosTraceActive.MoveabledPos;
                // The handle position becomes a fraction of the handle axis span plus that axis's
                // Min. Example: axis 0..10 at 7 gives 0.7.
                float posTraceData = (graphicPosTraceActive.MoveabledPos / (graphicPosTraceActive.MoveabledAxis.Max - graphicPosTraceActive.MoveabledAxis.Min) + graphicPosTraceActive.MoveabledAxis.Min);

                // The handle is passed along with the value; within this method, that is the only
                // way the trace's identity reaches StoreTracePosition.
                StoreTracePosition(graphicPosTraceActive, posTraceData);

                DisplayCurves();
                UpdateCursorsData();
            }
        }

        /// <summary>
        /// Clears every left-panel selection flag and hides every trace guide cursor, whichever was
        /// dragged, so later moves do nothing until a new press.
        /// </summary>
        private void OnLeftPanelObjMouseUp()
        {
            for (int i = 0; i < nbrChannels; i++)
            {
                posTraceCursorSelected[i] = false;
                posTraceCursorM1Selected[i] = false;
                posTraceCursorM2Selected[i] = false;
                posTraceCursor[i].DoDraw = false;
                posTraceCursorM1[i].DoDraw = false;
                posTraceCursorM2[i].DoDraw = false;
            }
            posTraceCursorMathSelected = false;
            posTraceCursorExtSelected = false;
            posTraceCursorMath.DoDraw = false;
            posTraceCursorExt.DoDraw = false;
            Refresh();
        }
    }
}
