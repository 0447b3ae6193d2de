/*
 * Sets up the scope display panel when it loads, as long as the application and its module both
 * exist. It first attaches OnSettingsChanged and OnColorSettingsChanged to the module's
 * acquisition settings and color settings. It then builds a grid with visible reference axes,
 * hidden scaling axes, draggable position markers, cursor lines and curve objects, and registers
 * each one with graphicPanel. Colors are read from the module's color settings. Once every
 * drawable is in place, it calls the display and cursor update methods and writes a few settings
 * back so their current values are pushed through.
 */
using System;
using RaltaLia.Instruments.ScriptObject;
using RaltaLia.Instruments.Scope.Interface;
using RaltaLia.Instruments.Scope.Module;
using RaltaLia.Instruments.Scope.InstrumentUserControl;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using static RaltaLia.Instruments.Scope.Scope;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.Scope
{
    public partial class ScopeGraphicPanel : DockContent, ITranslatableContainer
    {
        /// <summary>
        /// If GetApp() or its Module is null at load, the method returns before attaching any
        /// handler or adding anything to graphicPanel, so the panel stays empty. The steps run in
        /// dependency order: reference axes first, then markers that take positions from those
        /// axes, then cursors that copy marker positions, then curves that bind to the hidden axes.
        /// </summary>
        protected virtual void OnLoad(object sender, EventArgs e)
        {
            ScopeNewSettings settings;
            // Declared dynamic, so each indexer lookup, each SettingChanged subscription and each
            // .Value read is bound at run time. A wrong member name or a color value of an
            // unexpected type fails with a runtime binder exception here, not at compile time.
            dynamic colorSettings;

            // Only gets the initial trigger level of 0 further down, which is then passed on to
            // UpdateTrigLevel.
            float trigLevelValue;


            if (GetApp() == null)
            {
                return;
            }

            if (GetApp().Module == null)
            {
                return;
            }
            ScopeModule scopeModule = GetApp().Module;
            colorSettings = GetApp().Module.ColorSettings;
            // The subscriptions below are made before the default positions are written further
            // down, so those later writes already happen with OnSettingsChanged attached.
            settings = GetApp().Module.ScopeNewSettings;

            // Abonnements aux paramètres
            settings["Ch1Input"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Ch1Invert"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Ch1Scale"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Ch1Coupling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Ch2Input"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Ch2Invert"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Ch2Scale"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Ch2Coupling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["ChExtVisible"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["ChExtScale"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["ChExtCoupling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["ChMathFonction"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["XYMode"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["DisplayMode"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Average"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Persistence"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["ViewMemories"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["ShowLastAcq"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["CurrentData"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);

            // The time base, sampling, position, memory-enable and trigger-position keys feed the
            // same OnSettingsChanged handler as the channel and display keys above, so one handler
            // serves every key listed here.
            settings["TimeBase"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["XYSampling"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Position1"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Position2"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Mem1Enabled"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["Mem2Enabled"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
            settings["TrigPosition"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);

            // Every color entry feeds the single OnColorSettingsChanged handler through a plain
            // EventHandler, unlike the settings above, which use
            // RaltaLia.Settings.SettingsHandler.
            colorSettings[ScopeColorSettings.Setting.BackgroundColor].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.AxisColor].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.GridColor].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.Cursor1Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.Cursor2Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.MathColor].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.ExtColor].SettingChanged += new EventHandler(OnColorSettingsChanged);
            colorSettings[ScopeColorSettings.Setting.XYColor].SettingChanged += new EventHandler(OnColorSettingsChanged);



            // The panel background and the grid background read the same BackgroundColor entry, so
            // both start out identical.
            this.BackColor = colorSettings[ScopeColorSettings.Setting.BackgroundColor].Value;

            // The grid gets 10 vertical and 8 horizontal divisions. The reference axes below are
            // sized to match, with the horizontal axis running 0 to 10 and the vertical axis 0 to
            // 8, both with spacing 1.
            graphicGrid = new LVGraphicGrid();
            graphicGrid.VerticalDivisionNb = 10;
            graphicGrid.HorizontalDivisionNb = 8;
            graphicGrid.BackgroundColor = colorSettings[ScopeColorSettings.Setting.BackgroundColor].Value;
            graphicGrid.BorderColor = colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            graphicGrid.ItemColor = colorSettings[ScopeColorSettings.Setting.GridColor].Value;
            graphicPanel.AddDrawableToPanel(graphicGrid, Orientation.Square);

            // The horizontal reference axis spans 0 to 10 and shows no numbers at any position.
            // Its DivInOtherAxis of 8 equals the vertical axis range, and the vertical axis below
            // mirrors this with 10.
            graphicHAxis.Min = 0;
            graphicHAxis.Max = 10;
            graphicHAxis.Spacing = 1;
            graphicHAxis.Orientation = Orientation.Horizontal;
            graphicHAxis.ShowNumbers = false;
            graphicHAxis.ShowFirstNumber = false;
            graphicHAxis.ShowLastNumber = false;
            graphicHAxis.DivInOtherAxis = 8;
            graphicHAxis.NoOtherDiv = 4;
            graphicHAxis.NbrSubDivision = 5;
            graphicHAxis.ItemColor = colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            graphicPanel.AddDrawableToPanel(graphicHAxis, Orientation.Square);

            graphicVAxis.Min = 0;
            graphicVAxis.Max = 8;
            graphicVAxis.Spacing = 1;
            graphicVAxis.Orientation = Orientation.Vertical;
            graphicVAxis.ShowNumbers = false;
            graphicVAxis.ShowFirstNumber = false;
            graphicVAxis.ShowLastNumber = false;
            graphicVAxis.DivInOtherAxis = 10;
            graphicVAxis.NoOtherDiv = 5;
            graphicVAxis.NbrSubDivision = 5;
            graphicVAxis.ItemColor = colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            graphicPanel.AddDrawableToPanel(graphicVAxis, Orientation.Square);

            // The per-channel vertical axes run from -0.5 to 0.5 and are never drawn. They are the
            // vertical scales that the channel, external and XY curves bind to further down. Every
            // element is configured, including the last one, which curveExt uses.
            for (int i = 0; i < curveVAxis.Length; i++)
            {
                curveVAxis[i].Min = -0.5f;
                curveVAxis[i].Max = 0.5f;
                curveVAxis[i].Spacing = 1;
                curveVAxis[i].Orientation = Orientation.Vertical;
                curveVAxis[i].DoDraw = false;
                graphicPanel.AddDrawableToPanel(curveVAxis[i], Orientation.Square);
            }

            // Only the first NBR_TRACE_MAX_PERSISTENCE entries of curveHAxis are set up here. Max
            // is nbrDisplayedPoints - 1, so point indices from 0 to the last one span the axis;
            // with 1000 displayed points, for example, the axis runs from 0 to 999.
            for (int i = 0; i < NBR_TRACE_MAX_PERSISTENCE; i++)
            {
                curveHAxis[i].Min = 0;
                curveHAxis[i].Max = nbrDisplayedPoints - 1;
                curveHAxis[i].Spacing = 1;
                curveHAxis[i].Orientation = Orientation.Horizontal;
                curveHAxis[i].DoDraw = false;
                graphicPanel.AddDrawableToPanel(curveHAxis[i], Orientation.Square);
            }

            // Memory 1 and memory 2 each get their own hidden vertical axes, with the same -0.5 to
            // 0.5 range as the live channels. This lets memory curves be scaled apart from the
            // live ones.
            for (int i = 0; i < curveVM1Axis.Length; i++)
            {
                curveVM1Axis[i].Min = -0.5f;
                curveVM1Axis[i].Max = 0.5f;
                curveVM1Axis[i].Spacing = 1;
                curveVM1Axis[i].Orientation = Orientation.Vertical;
                curveVM1Axis[i].DoDraw = false;
                graphicPanel.AddDrawableToPanel(curveVM1Axis[i], Orientation.Square);
            }

            for (int i = 0; i < curveVM2Axis.Length; i++)
            {
                curveVM2Axis[i].Min = -0.5f;
                curveVM2Axis[i].Max = 0.5f;
                curveVM2Axis[i].Spacing = 1;
                curveVM2Axis[i].Orientation = Orientation.Vertical;
                curveVM2Axis[i].DoDraw = false;
                graphicPanel.AddDrawableToPanel(curveVM2Axis[i], Orientation.Square);
            }

            // Each memory has one horizontal axis, shared by both of its channel curves, with the
            // same 0 to nbrDisplayedPoints - 1 range as the live traces.
            curveHM1Axis.Min = 0;
            curveHM1Axis.Max = nbrDisplayedPoints - 1;
            curveHM1Axis.Spacing = 1;
            curveHM1Axis.Orientation = Orientation.Horizontal;
            curveHM1Axis.DoDraw = false;
            graphicPanel.AddDrawableToPanel(curveHM1Axis, Orientation.Square);

            curveHM2Axis.Min = 0;
            curveHM2Axis.Max = nbrDisplayedPoints - 1;
            curveHM2Axis.Spacing = 1;
            curveHM2Axis.Orientation = Orientation.Horizontal;
            curveHM2Axis.DoDraw = false;
            graphicPanel.AddDrawableToPanel(curveHM2Axis, Orientation.Square);

            // The math curve gets its own hidden vertical scale, separate from the channel and
            // memory axes.
            curveVMathAxis.Min = -0.5f;
            curveVMathAxis.Max = 0.5f;
            curveVMathAxis.Spacing = 1;
            curveVMathAxis.Orientation = Orientation.Vertical;
            curveVMathAxis.DoDraw = false;
            graphicPanel.AddDrawableToPanel(curveVMathAxis, Orientation.Square);

            graphicTrigLevel.MoveabledAxis = graphicVAxis;  // l'axe suivant lequel le curseur va se déplacer
            graphicTrigLevel.MoveabledPos = 0;  // la position sur l'axe déplaçable
            graphicTrigLevel.LockedAxis = graphicHAxis;     // l'axe de verrouillage: un axe perpendiculaire ou parallèle à celui de déplacement
            // Reads LockedAxis.Min, so the LockedAxis assignment on the line above has to stay
            // ahead of it. With graphicHAxis the pin value is 0.
            graphicTrigLevel.LockedPos = graphicTrigLevel.LockedAxis.Min;    // la position sur l'axe de verrouillage
            graphicTrigLevel.ItemColor = colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            graphicTrigLevel.LineWidth = 1;
            graphicTrigLevel.DoDraw = true;
            graphicTrigLevel.CanBeSelected = true;
            graphicTrigLevel.Inverted = false;
            graphicTrigLevel.AxisRef = false;
            graphicPanel.AddDrawableToPanel(graphicTrigLevel, Orientation.Vertical);
            // The chained assignment sets both scopeTrigger.TriggerLevel and the local to 0, and
            // the same 0 is then passed to UpdateTrigLevel.
            scopeTrigger.TriggerLevel = trigLevelValue = 0;
            UpdateTrigLevel(trigLevelValue);

            // Insérer les positions des traces

            for (int i = nbrChannels - 1; i >= 0; i--)
            {
                // Markers are added from the highest channel index down, so index 0 is registered
                // last. Each marker starts at the middle of the vertical axis: (8 - 0) * 0.5 + 0 =
                // 4.
                graphicPosTrace[i].MoveabledAxis = graphicVAxis;
                graphicPosTrace[i].MoveabledPos = (graphicPosTrace[i].MoveabledAxis.Max - graphicPosTrace[i].MoveabledAxis.Min) * 0.5f + graphicPosTrace[i].MoveabledAxis.Min;
                graphicPosTrace[i].LockedAxis = graphicHAxis;
                // LockedPos is taken from the marker's own Length, not from an axis bound.
                graphicPosTrace[i].LockedPos = graphicPosTrace[i].Length;
                graphicPosTrace[i].LineWidth = 1;
                graphicPosTrace[i].DoDraw = true;
                graphicPosTrace[i].CanBeSelected = true;
                graphicPosTrace[i].Inverted = true;
                // Labels are 1-based: index 0 shows "1" and index 1 shows "2".
                graphicPosTrace[i].Text = (i + 1).ToString();
                graphicPosTrace[i].AxisRef = false;
                graphicPanel.AddDrawableToPanel(graphicPosTrace[i], Orientation.VerticalInverted);
            }

            // Colors are set for indices 0 and 1 only, so these lines need at least two entries in
            // graphicPosTrace. Any index from 2 up keeps its default color.
            graphicPosTrace[0].ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
            graphicPosTrace[1].ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
            // Both stored positions start at 0.5, while the markers above start halfway up the 0
            // to 8 axis, at 4.
            settings.Position1 = 0.5f;
            settings.Position2 = 0.5f;

            for (int i = nbrChannels - 1; i >= 0; i--)
            {
                graphicPosTraceM1[i].MoveabledAxis = graphicVAxis;
                // The midpoint is computed from graphicPosTrace[i]'s axis rather than this
                // marker's own, but both are graphicVAxis, so the result is still 4. Memory
                // markers start hidden (DoDraw false) but stay selectable.
                graphicPosTraceM1[i].MoveabledPos = (graphicPosTrace[i].MoveabledAxis.Max - graphicPosTrace[i].MoveabledAxis.Min) * 0.5f + graphicPosTrace[i].MoveabledAxis.Min;
                graphicPosTraceM1[i].LockedAxis = graphicHAxis;
                graphicPosTraceM1[i].LockedPos = graphicPosTraceM1[i].Length;
                graphicPosTraceM1[i].LineWidth = 1;
                graphicPosTraceM1[i].DoDraw = false;
                graphicPosTraceM1[i].CanBeSelected = true;
                graphicPosTraceM1[i].Inverted = true;
                graphicPosTraceM1[i].Text = (i + 1).ToString();
                graphicPosTraceM1[i].AxisRef = false;
                graphicPanel.AddDrawableToPanel(graphicPosTraceM1[i], Orientation.VerticalInverted);

            }

            graphicPosTraceM1[0].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
            graphicPosTraceM1[1].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
            // Memory 1 positions are written through the string indexer, while Position1 and
            // Position2 above use properties. Neither of these keys is among the ones subscribed
            // above.
            settings["PositionM1Ch1"].Value = 0.5f;
            settings["PositionM1Ch2"].Value = 0.5f;



            for (int i = nbrChannels - 1; i >= 0; i--)
            {
                graphicPosTraceM2[i].MoveabledAxis = graphicVAxis;
                // Uses the same midpoint as memory 1, again computed through
                // graphicPosTrace[i].MoveabledAxis, which is graphicVAxis, so each memory 2 marker
                // starts at 4.
                graphicPosTraceM2[i].MoveabledPos = (graphicPosTrace[i].MoveabledAxis.Max - graphicPosTrace[i].MoveabledAxis.Min) * 0.5f + graphicPosTrace[i].MoveabledAxis.Min;
                graphicPosTraceM2[i].LockedAxis = graphicHAxis;
                graphicPosTraceM2[i].LockedPos = graphicPosTraceM2[i].Length;
                graphicPosTraceM2[i].LineWidth = 1;
                graphicPosTraceM2[i].DoDraw = false;
                graphicPosTraceM2[i].CanBeSelected = true;
                graphicPosTraceM2[i].Inverted = true;
                graphicPosTraceM2[i].Text = (i + 1).ToString();
                graphicPosTraceM2[i].AxisRef = false;
                graphicPanel.AddDrawableToPanel(graphicPosTraceM2[i], Orientation.VerticalInverted);

            }

            graphicPosTraceM2[0].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
            graphicPosTraceM2[1].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
            settings["PositionM2Ch1"].Value = 0.5f;
            settings["PositionM2Ch2"].Value = 0.5f;

            graphicPosTraceMath.MoveabledAxis = graphicVAxis;
            // The math marker computes its midpoint from its own axis, 4 on the 0 to 8 range. It
            // is labelled "M" and starts hidden, like the memory markers.
            graphicPosTraceMath.MoveabledPos = (graphicPosTraceMath.MoveabledAxis.Max - graphicPosTraceMath.MoveabledAxis.Min) * 0.5f + graphicPosTraceMath.MoveabledAxis.Min;
            graphicPosTraceMath.LockedAxis = graphicHAxis;
            graphicPosTraceMath.LockedPos = graphicPosTraceMath.Length;
            graphicPosTraceMath.LineWidth = 1;
            graphicPosTraceMath.DoDraw = false;
            graphicPosTraceMath.CanBeSelected = true;
            graphicPosTraceMath.Inverted = true;
            graphicPosTraceMath.Text = "M";
            graphicPosTraceMath.AxisRef = false;
            graphicPanel.AddDrawableToPanel(graphicPosTraceMath, Orientation.VerticalInverted);

            graphicPosTraceMath.ItemColor = colorSettings[ScopeColorSettings.Setting.MathColor].Value;
            settings["PositionMath"].Value = 0.5f;

            graphicPosTraceExt.MoveabledAxis = graphicVAxis;
            // The external-channel marker follows the same pattern with the label "E". It also
            // starts hidden at 4.
            graphicPosTraceExt.MoveabledPos = (graphicPosTraceExt.MoveabledAxis.Max - graphicPosTraceExt.MoveabledAxis.Min) * 0.5f + graphicPosTraceExt.MoveabledAxis.Min;
            graphicPosTraceExt.LockedAxis = graphicHAxis;
            graphicPosTraceExt.LockedPos = graphicPosTraceExt.Length;
            graphicPosTraceExt.LineWidth = 1;
            graphicPosTraceExt.DoDraw = false;
            graphicPosTraceExt.CanBeSelected = true;
            graphicPosTraceExt.Inverted = true;
            graphicPosTraceExt.Text = "E";
            graphicPosTraceExt.AxisRef = false;
            graphicPanel.AddDrawableToPanel(graphicPosTraceExt, Orientation.VerticalInverted);

            graphicPosTraceExt.ItemColor = colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
            // Unlike the position keys written above, TrigPosition is one of the subscribed keys.
            settings["TrigPosition"].Value = 0.5f;

            /*******************************************/

            /*Cursors to follow courbes on scope*/
            for (int i = nbrChannels - 1; i >= 0; i--)
            {
                // Each follow cursor is a horizontal line on the vertical axis that copies its
                // marker's MoveabledPos (4), so the markers have to be positioned before this loop
                // runs. All start hidden and without triangles.
                posTraceCursor[i].Axis = graphicVAxis;
                posTraceCursor[i].DrawTriangles = false;
                posTraceCursor[i].DoDraw = false;
                posTraceCursor[i].Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
                posTraceCursor[i].Position = graphicPosTrace[i].MoveabledPos;
                graphicPanel.AddDrawableToPanel(posTraceCursor[i], Orientation.Square);
            }

            // Cursor colors match the marker colors for the same channel, and again are set only
            // for indices 0 and 1.
            posTraceCursor[0].ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
            posTraceCursor[1].ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;

            for (int i = nbrChannels - 1; i >= 0; i--)
            {
                posTraceCursorM1[i].Axis = graphicVAxis;
                posTraceCursorM1[i].DrawTriangles = false;
                posTraceCursorM1[i].DoDraw = false;
                posTraceCursorM1[i].Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
                // Memory 1 cursors take their start from graphicPosTraceM1, and the memory 2 loop
                // below takes it from graphicPosTraceM2; each value is 4 here.
                posTraceCursorM1[i].Position = graphicPosTraceM1[i].MoveabledPos;
                graphicPanel.AddDrawableToPanel(posTraceCursorM1[i], Orientation.Square);
            }

            posTraceCursorM1[0].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
            posTraceCursorM1[1].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;

            for (int i = nbrChannels - 1; i >= 0; i--)
            {
                posTraceCursorM2[i].Axis = graphicVAxis;
                posTraceCursorM2[i].DrawTriangles = false;
                posTraceCursorM2[i].DoDraw = false;
                posTraceCursorM2[i].Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
                posTraceCursorM2[i].Position = graphicPosTraceM2[i].MoveabledPos;
                graphicPanel.AddDrawableToPanel(posTraceCursorM2[i], Orientation.Square);
            }

            posTraceCursorM2[0].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
            posTraceCursorM2[1].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;

            posTraceCursorMath.Axis = graphicVAxis;
            posTraceCursorMath.DrawTriangles = false;
            posTraceCursorMath.DoDraw = false;
            posTraceCursorMath.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
            // The math and external follow cursors copy the positions of their own markers, both
            // 4, so those markers must be set up first.
            posTraceCursorMath.Position = graphicPosTraceMath.MoveabledPos;
            graphicPanel.AddDrawableToPanel(posTraceCursorMath, Orientation.Square);

            posTraceCursorMath.ItemColor = colorSettings[ScopeColorSettings.Setting.MathColor].Value;

            posTraceCursorExt.Axis = graphicVAxis;
            posTraceCursorExt.DrawTriangles = false;
            posTraceCursorExt.DoDraw = false;
            posTraceCursorExt.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
            posTraceCursorExt.Position = graphicPosTraceExt.MoveabledPos;
            graphicPanel.AddDrawableToPanel(posTraceCursorExt, Orientation.Square);

            posTraceCursorExt.ItemColor = colorSettings[ScopeColorSettings.Setting.ExtColor].Value;

            /***************************************************/


            // Ajout des curseurs verticaux
            xCursor.Axis = graphicHAxis;
            // xCursor and trigDelayCursor are vertical lines on the horizontal axis, and
            // trigLevelCursor is a horizontal line on the vertical axis. All three start hidden
            // and are given no Position here.
            xCursor.DrawTriangles = false;
            xCursor.DoDraw = false;
            xCursor.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
            xCursor.ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
            graphicPanel.AddDrawableToPanel(xCursor, Orientation.Square);

            trigDelayCursor.Axis = graphicHAxis;
            trigDelayCursor.DrawTriangles = false;
            trigDelayCursor.DoDraw = false;
            trigDelayCursor.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
            trigDelayCursor.ItemColor = colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            graphicPanel.AddDrawableToPanel(trigDelayCursor, Orientation.Square);

            trigLevelCursor.Axis = graphicVAxis;
            trigLevelCursor.DrawTriangles = false;
            trigLevelCursor.DoDraw = false;
            trigLevelCursor.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
            trigLevelCursor.ItemColor = colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            graphicPanel.AddDrawableToPanel(trigLevelCursor, Orientation.Square);



            graphicXCursor.MoveabledAxis = graphicHAxis;    // l'axe suivant lequel le curseur va se déplacer
            // The X marker starts at the horizontal midpoint: (10 - 0) * 0.5 + 0 = 5.
            graphicXCursor.MoveabledPos =  0.5f * (graphicXCursor.MoveabledAxis.Max - graphicXCursor.MoveabledAxis.Min) + graphicXCursor.MoveabledAxis.Min;  // la position sur l'axe déplaçable
            // Reads graphicVAxis.Max directly, so unlike the trigger-level marker it does not
            // depend on LockedAxis being assigned first. It pins the marker at the top value 8.
            graphicXCursor.LockedPos = graphicVAxis.Max;     // la position sur l'axe de verrouillage
            graphicXCursor.LockedAxis = graphicVAxis;    // l'axe de verrouillage : un axe perpendiculaire ou parallèle à celui de déplacement
            graphicXCursor.ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
            graphicXCursor.LineWidth = 1;
            graphicXCursor.DoDraw = false;
            graphicXCursor.CanBeSelected = true;
            graphicXCursor.Inverted = true;
            graphicXCursor.Text = "X";
            graphicXCursor.AxisRef = false;
            graphicPanel.AddDrawableToPanel(graphicXCursor, Orientation.HorizontalInverted);

            settings["PositionX"].Value = 0.5f;

            // The trigger-delay marker starts at 0, the left end of the horizontal axis, pinned at
            // the top value 8 of the vertical axis. Unlike the X marker, it is drawn from the
            // start. Its LockedPos reads graphicVAxis directly, so these assignments can come in
            // any order.
            graphicTrigDelay.MoveabledPos =  0;  // la position sur l'axe déplaçable
            graphicTrigDelay.LockedPos = graphicVAxis.Max;     // la position sur l'axe de verrouillage
            graphicTrigDelay.MoveabledAxis = graphicHAxis;    // l'axe suivant lequel le curseur va se déplacer
            graphicTrigDelay.LockedAxis = graphicVAxis;    // l'axe de verrouillage : un axe perpendiculaire ou parallèle à celui de déplacement
            graphicTrigDelay.ItemColor = colorSettings[ScopeColorSettings.Setting.AxisColor].Value;
            graphicTrigDelay.LineWidth = 1;
            graphicTrigDelay.DoDraw = true;
            graphicTrigDelay.CanBeSelected = true;
            graphicTrigDelay.Inverted = true;
            graphicTrigDelay.Text = "T";
            graphicTrigDelay.AxisRef = false;
            graphicPanel.AddDrawableToPanel(graphicTrigDelay, Orientation.HorizontalInverted);

            // Called before any curve below is configured. The CurveCh, curveExt, curveXY, memory
            // and math curves are all touched only after it.
            GenerateCurves();

            // There are sixteen curves per channel, from index 15 down to 0, and each is paired
            // with curveHAxis[i], so entries 0 to 15 of curveHAxis are used. Channel 0 curves use
            // curveVAxis[0] and channel 1 curves use curveVAxis[1]. DoDraw is not set for these
            // live curves.
            for (int i = 15; i >= 0; i--)
            {
                // CurveCh(0) is called anew for each property, so it has to return the same curves
                // on every call for these settings to land on one set.
                CurveCh(0)[i].DotRadius = 1;
                CurveCh(0)[i].ShowCurves = true;
                CurveCh(0)[i].ShowPoints = false;
                CurveCh(0)[i].HorizontalAxis = curveHAxis[i];
                CurveCh(0)[i].VerticalAxis = curveVAxis[0];
                CurveCh(0)[i].ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
                CurveCh(0)[i].DotColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
                graphicPanel.AddDrawableToPanel(CurveCh(0)[i], Orientation.Square);

            }
            for (int i = 15; i >= 0; i--)
            {
                CurveCh(1)[i].DotRadius = 1;
                CurveCh(1)[i].ShowCurves = true;
                CurveCh(1)[i].ShowPoints = false;
                CurveCh(1)[i].HorizontalAxis = curveHAxis[i];
                CurveCh(1)[i].VerticalAxis = curveVAxis[1];
                CurveCh(1)[i].ItemColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
                CurveCh(1)[i].DotColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
                graphicPanel.AddDrawableToPanel(CurveCh(1)[i], Orientation.Square);

            }

            curveExt.DotRadius = 1;
            curveExt.ShowCurves = true;
            curveExt.ShowPoints = false;
            // The external curve shares the horizontal axis of the trace at traceActive, read once
            // at load, and uses the last vertical axis in curveVAxis. It starts hidden.
            curveExt.HorizontalAxis = curveHAxis[traceActive];
            curveExt.VerticalAxis = curveVAxis[curveVAxis.Length - 1];
            curveExt.DoDraw = false;
            curveExt.ItemColor = colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
            curveExt.DotColor = colorSettings[ScopeColorSettings.Setting.ExtColor].Value;
            graphicPanel.AddDrawableToPanel(curveExt, Orientation.Square);

            for (int i = 15; i >= 0; i--)
            {
                // XY curves use curveVAxis[1], the same vertical scale as channel 1's curves, with
                // one horizontal axis per index like the channel curves. XYColor is used for both
                // the line and the dots.
                curveXY[i].DotRadius = 1;
                curveXY[i].ShowCurves = true;
                curveXY[i].ShowPoints = false;
                curveXY[i].HorizontalAxis = curveHAxis[i];
                curveXY[i].VerticalAxis = curveVAxis[1];
                curveXY[i].ItemColor = colorSettings[ScopeColorSettings.Setting.XYColor].Value;
                curveXY[i].DotColor = colorSettings[ScopeColorSettings.Setting.XYColor].Value;
                graphicPanel.AddDrawableToPanel(curveXY[i], Orientation.Square);
            }

            // Memoires
            curveM1Ch[0].DotRadius = 1;
            // Memory curves draw lines without points and start hidden. Both channels of a memory
            // share its horizontal axis, while each channel has its own vertical axis.
            curveM1Ch[0].ShowCurves = true;
            curveM1Ch[0].ShowPoints = false;
            curveM1Ch[0].DoDraw = false;
            curveM1Ch[0].HorizontalAxis = curveHM1Axis;
            curveM1Ch[0].VerticalAxis = curveVM1Axis[0];
            curveM1Ch[0].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
            curveM1Ch[0].DotColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch1Color].Value;
            graphicPanel.AddDrawableToPanel(curveM1Ch[0], Orientation.Square);

            curveM1Ch[1].DotRadius = 1;
            curveM1Ch[1].ShowCurves = true;
            curveM1Ch[1].ShowPoints = false;
            curveM1Ch[1].DoDraw = false;
            curveM1Ch[1].HorizontalAxis = curveHM1Axis;
            curveM1Ch[1].VerticalAxis = curveVM1Axis[1];
            curveM1Ch[1].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
            curveM1Ch[1].DotColor = colorSettings[ScopeColorSettings.Setting.Memory1Ch2Color].Value;
            graphicPanel.AddDrawableToPanel(curveM1Ch[1], Orientation.Square);

            // Memory 2 mirrors memory 1, using curveHM2Axis and curveVM2Axis.
            curveM2Ch[0].DotRadius = 1;
            curveM2Ch[0].ShowCurves = true;
            curveM2Ch[0].ShowPoints = false;
            curveM2Ch[0].DoDraw = false;
            curveM2Ch[0].HorizontalAxis = curveHM2Axis;
            curveM2Ch[0].VerticalAxis = curveVM2Axis[0];
            curveM2Ch[0].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
            curveM2Ch[0].DotColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch1Color].Value;
            graphicPanel.AddDrawableToPanel(curveM2Ch[0], Orientation.Square);

            curveM2Ch[1].DotRadius = 1;
            curveM2Ch[1].ShowCurves = true;
            curveM2Ch[1].ShowPoints = false;
            curveM2Ch[1].DoDraw = false;
            curveM2Ch[1].HorizontalAxis = curveHM2Axis;
            curveM2Ch[1].VerticalAxis = curveVM2Axis[1];
            curveM2Ch[1].ItemColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
            curveM2Ch[1].DotColor = colorSettings[ScopeColorSettings.Setting.Memory2Ch2Color].Value;
            graphicPanel.AddDrawableToPanel(curveM2Ch[1], Orientation.Square);

            curveMath.DotRadius = 1;
            curveMath.ShowCurves = true;
            curveMath.ShowPoints = false;
            curveMath.DoDraw = false;
            // Like curveExt, the math curve borrows the horizontal axis at traceActive, but it
            // uses its own vertical scale, curveVMathAxis.
            curveMath.HorizontalAxis = curveHAxis[traceActive];
            curveMath.VerticalAxis = curveVMathAxis;
            curveMath.ItemColor = colorSettings[ScopeColorSettings.Setting.MathColor].Value;
            curveMath.DotColor = colorSettings[ScopeColorSettings.Setting.MathColor].Value;
            graphicPanel.AddDrawableToPanel(curveMath, Orientation.Square);

            // curseurs TCURS
            verticalCursor1.Axis = graphicHAxis;
            // The TCURS pair starts at 3 and 7 on the 0 to 10 horizontal axis. DoDraw is not set
            // for these cursors, unlike the cursors added earlier.
            verticalCursor1.DrawTriangles = false;
            verticalCursor1.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
            verticalCursor1.ItemColor = colorSettings[ScopeColorSettings.Setting.Cursor1Color].Value;
            verticalCursor1.Position = 3;
            graphicPanel.AddDrawableToPanel(verticalCursor1, Orientation.Square);

            verticalCursor2.Axis = graphicHAxis;
            verticalCursor2.DrawTriangles = false;
            verticalCursor2.Orientation = LVGraphicCursor.CursorOrientation.Vertical;
            verticalCursor2.ItemColor = colorSettings[ScopeColorSettings.Setting.Cursor2Color].Value;
            verticalCursor2.Position = 7;
            graphicPanel.AddDrawableToPanel(verticalCursor2, Orientation.Square);

            // curseurs VCURS
            horizontalCursor1.Axis = graphicVAxis;
            // The VCURS pair starts at 3 and 7 on the 0 to 8 vertical axis and uses the same
            // Cursor1 and Cursor2 colors as the TCURS pair.
            horizontalCursor1.DrawTriangles = false;
            horizontalCursor1.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
            horizontalCursor1.ItemColor = colorSettings[ScopeColorSettings.Setting.Cursor1Color].Value;
            horizontalCursor1.Position = 3;
            graphicPanel.AddDrawableToPanel(horizontalCursor1, Orientation.Square);

            horizontalCursor2.Axis = graphicVAxis;
            horizontalCursor2.DrawTriangles = false;
            horizontalCursor2.Orientation = LVGraphicCursor.CursorOrientation.Horizontal;
            horizontalCursor2.ItemColor = colorSettings[ScopeColorSettings.Setting.Cursor2Color].Value;
            horizontalCursor2.Position = 7;
            graphicPanel.AddDrawableToPanel(horizontalCursor2, Orientation.Square);

            // The title labels use the same color entries as channel 1, channel 2, cursor 1 and
            // cursor 2.
            labelCh1Title.ForeColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition1Color].Value;
            labelCh2Title.ForeColor = colorSettings[ScopeColorSettings.Setting.LastAcquisition2Color].Value;
            labelCurs1Title.ForeColor = colorSettings[ScopeColorSettings.Setting.Cursor1Color].Value;
            labelCurs2Title.ForeColor = colorSettings[ScopeColorSettings.Setting.Cursor2Color].Value;

            // These updates are called only once every axis, marker, cursor and curve above has
            // been configured and registered.
            DisplayCurves();
            DisplayCursors();
            UpdateCursorsData();
            UpdateTrigLevelPosition();
            UpdateOtherData();

            // The writes come last, after the panel is fully built. RefreshMode is the only key
            // written here that is not among the keys subscribed above.
            settings.Write("TimeBase"); //Fait un refresh du TimeBase 
            settings.Write("RefreshMode"); //Fait un refresh du RefreshMode
            settings.Write("Ch1Coupling"); //Fait un refresh du Ch1 Coupling
            settings.Write("Ch2Coupling"); //Fait un refresh du Ch2 Coupling
            settings.Write("ChExtCoupling"); //Fait un refresh du ChE Coupling
        }
    }
}
