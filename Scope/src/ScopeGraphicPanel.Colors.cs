/*
 * Applies color-setting changes to the oscilloscope display. The setting that raised the event is
 * matched by its Id, and its Color value is copied to every curve, position marker, cursor, axis,
 * grid or label that uses it. The panel is then repainted. The module's CurrentData setting
 * decides whether a channel title label follows a memory color or the last-acquisition color.
 * Traces kept for persistence are recolored across all NBR_TRACE_MAX_PERSISTENCE slots so that
 * older traces match the new color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Instruments;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Instruments.Scope
{
    public partial class ScopeGraphicPanel : DockContent, ITranslatableContainer
    {

        public enum Curve
        {
            Ch1,
            Ch2,
            Ext,
            XY,
        }

        /// <summary>Memories shown, as the values of ScopeNewSettings.ViewMemoriesEnum.</summary>
        public enum M1ViewingSelection { None, M1, M2, M1andM2 }

        /// <summary>
        /// Delegate type for a method that takes a label and the color to apply to it.
        /// </summary>
        private delegate void SetColorCallback(LVLabel label, Color color);

        /// <summary>
        /// Delegate type for a method that takes a label and the text to put on it.
        /// </summary>
        private delegate void SetTextCallback(LVLabel label, string text);

        /// <summary>
        /// The sender must be an LVSetting whose Value holds a boxed Color, or the casts throw
        /// InvalidCastException. An Id that matches no case changes nothing and does not repaint.
        /// </summary>
        private void OnColorSettingsChanged(object sender, EventArgs e)
        {
            ScopeModule module = Scope.GetApp().Module;
            // CurrentData is read as an int and compared with CurrentDataEnum values below. For
            // example, when it equals Memory1, a Memory1Ch1Color change also recolors
            // labelCh1Title, while a Memory2Ch1Color change updates only the Memory 2 items.
            int currentData = (int)Scope.GetApp().Module.ScopeNewSettings["CurrentData"].Value;
            switch (((LVSetting)sender).Id)
            {
                case (int)ScopeColorSettings.Setting.XYColor:
                    // Each persistence slot of the XY curve gets the same color, so persisted XY
                    // traces never keep the old one.
                    for (int index = 0; index < NBR_TRACE_MAX_PERSISTENCE; ++index)
                    {
                        // Item and dot colors are always set together so that both renderings of a
                        // curve match.
                        curveXY[index].ItemColor = (Color)((LVSetting)sender).Value;
                        curveXY[index].DotColor = (Color)((LVSetting)sender).Value;
                    }
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.ExtColor:
                    curveExt.ItemColor = (Color)((LVSetting)sender).Value;
                    curveExt.DotColor = (Color)((LVSetting)sender).Value;
                    graphicPosTraceExt.ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursorExt.ItemColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.MathColor:
                    curveMath.ItemColor = (Color)((LVSetting)sender).Value;
                    curveMath.DotColor = (Color)((LVSetting)sender).Value;
                    graphicPosTraceMath.ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursorMath.ItemColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.Memory2Ch2Color:
                    // The memory arrays are indexed by zero-based channel: Ch2 settings use index
                    // 1 and Ch1 settings use index 0.
                    curveM2Ch[1].ItemColor = (Color)((LVSetting)sender).Value;
                    curveM2Ch[1].DotColor = (Color)((LVSetting)sender).Value;
                    graphicPosTraceM2[1].ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursorM2[1].ItemColor = (Color)((LVSetting)sender).Value;
                    // The channel 2 title only takes this color while Memory 2 is the data being
                    // shown. Otherwise it keeps the color of whatever is displayed.
                    if (currentData == (int)ScopeNewSettings.CurrentDataEnum.Memory2)
                        labelCh2Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.Memory2Ch1Color:
                    curveM2Ch[0].ItemColor = (Color)((LVSetting)sender).Value;
                    curveM2Ch[0].DotColor = (Color)((LVSetting)sender).Value;
                    graphicPosTraceM2[0].ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursorM2[0].ItemColor = (Color)((LVSetting)sender).Value;
                    if (currentData == (int)ScopeNewSettings.CurrentDataEnum.Memory2)
                        labelCh1Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.Memory1Ch2Color:
                    curveM1Ch[1].ItemColor = (Color)((LVSetting)sender).Value;
                    curveM1Ch[1].DotColor = (Color)((LVSetting)sender).Value;
                    graphicPosTraceM1[1].ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursorM1[1].ItemColor = (Color)((LVSetting)sender).Value;
                    if (currentData == (int)ScopeNewSettings.CurrentDataEnum.Memory1)
                        labelCh2Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.Memory1Ch1Color:
                    curveM1Ch[0].ItemColor = (Color)((LVSetting)sender).Value;
                    curveM1Ch[0].DotColor = (Color)((LVSetting)sender).Value;
                    graphicPosTraceM1[0].ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursorM1[0].ItemColor = (Color)((LVSetting)sender).Value;
                    if (currentData == (int)ScopeNewSettings.CurrentDataEnum.Memory1)
                        labelCh1Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.LastAcquisition2Color:
                    for (int index = 0; index < NBR_TRACE_MAX_PERSISTENCE; ++index)
                    {
                        // CurveCh(channel) is indexed by persistence slot, and every slot up to
                        // NBR_TRACE_MAX_PERSISTENCE is recolored.
                        CurveCh(1)[index].ItemColor = (Color)((LVSetting)sender).Value;
                        CurveCh(1)[index].DotColor = (Color)((LVSetting)sender).Value;
                    }
                    graphicPosTrace[1].ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursor[1].ItemColor = (Color)((LVSetting)sender).Value;
                    if (currentData == (int)ScopeNewSettings.CurrentDataEnum.LastAcquisition)
                        labelCh2Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.LastAcquisition1Color:
                    for (int index = 0; index < NBR_TRACE_MAX_PERSISTENCE; ++index)
                    {
                        CurveCh(0)[index].ItemColor = (Color)((LVSetting)sender).Value;
                        CurveCh(0)[index].DotColor = (Color)((LVSetting)sender).Value;
                    }
                    graphicPosTrace[0].ItemColor = (Color)((LVSetting)sender).Value;
                    posTraceCursor[0].ItemColor = (Color)((LVSetting)sender).Value;
                    // The channel 1 color also drives the X cursor and its graphic, which no other
                    // case touches.
                    graphicXCursor.ItemColor = (Color)((LVSetting)sender).Value;
                    xCursor.ItemColor = (Color)((LVSetting)sender).Value;
                    if (currentData == (int)ScopeNewSettings.CurrentDataEnum.LastAcquisition)
                        labelCh1Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.Cursor2Color:
                    // The cursor items are not assigned a color in this method. DisplayCursors is
                    // called, and then only the cursor title label is recolored directly.
                    DisplayCursors();
                    labelCurs2Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.Cursor1Color:
                    DisplayCursors();
                    labelCurs1Title.ForeColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.AxisColor:
                    graphicHAxis.ItemColor = (Color)((LVSetting)sender).Value;
                    graphicVAxis.ItemColor = (Color)((LVSetting)sender).Value;
                    // The axis color is shared by the trigger level and trigger delay markers and
                    // their cursors.
                    graphicTrigLevel.ItemColor = (Color)((LVSetting)sender).Value;
                    trigLevelCursor.ItemColor = (Color)((LVSetting)sender).Value;
                    graphicTrigDelay.ItemColor = (Color)((LVSetting)sender).Value;
                    trigDelayCursor.ItemColor = (Color)((LVSetting)sender).Value;
                    // The grid border follows the axis color, while GridColor below sets only the
                    // grid's item color.
                    graphicGrid.BorderColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                case (int)ScopeColorSettings.Setting.GridColor:
                    graphicGrid.ItemColor = (Color)((LVSetting)sender).Value;
                    Refresh();
                    break;
                // The background color goes to the graphic panel and its north, south, west, east
                // and main regions, to the form itself and to each title, measurement and
                // description label, so none of them keeps the old background. Foreground colors
                // are left as they are.
                case (int)ScopeColorSettings.Setting.BackgroundColor:
                    graphicPanel.BackColor = (Color)((LVSetting)sender).Value;
                    graphicPanel.NorthPanelcolor = (Color)((LVSetting)sender).Value;
                    graphicPanel.SouthPanelcolor = (Color)((LVSetting)sender).Value;
                    graphicPanel.WestPanelcolor = (Color)((LVSetting)sender).Value;
                    graphicPanel.EastPanelcolor = (Color)((LVSetting)sender).Value;
                    graphicPanel.MainPanelcolor = (Color)((LVSetting)sender).Value;
                    BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1Title.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2Title.BackColor = (Color)((LVSetting)sender).Value;
                    labelTimeTitle.BackColor = (Color)((LVSetting)sender).Value;
                    labelCurs1Title.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1C1.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2C1.BackColor = (Color)((LVSetting)sender).Value;
                    labelTimeC1.BackColor = (Color)((LVSetting)sender).Value;
                    labelCurs2Title.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1C2.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2C2.BackColor = (Color)((LVSetting)sender).Value;
                    labelTimeC2.BackColor = (Color)((LVSetting)sender).Value;
                    labelDiffTitle.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1Diff.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2Diff.BackColor = (Color)((LVSetting)sender).Value;
                    labelTimeDiff.BackColor = (Color)((LVSetting)sender).Value;
                    labelTimeFreq.BackColor = (Color)((LVSetting)sender).Value;
                    labelRMSTitle.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1RMS.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2RMS.BackColor = (Color)((LVSetting)sender).Value;
                    labelAVGTitle.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1AVG.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2AVG.BackColor = (Color)((LVSetting)sender).Value;
                    labelFreqTitle.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1Freq.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2Freq.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh1Desc.BackColor = (Color)((LVSetting)sender).Value;
                    labelCh2Desc.BackColor = (Color)((LVSetting)sender).Value;
                    labelChEDesc.BackColor = (Color)((LVSetting)sender).Value;
                    labelTimeBaseDesc.BackColor = (Color)((LVSetting)sender).Value;
                    labelTrigState.BackColor = (Color)((LVSetting)sender).Value;
                    labelTrigSource.BackColor = (Color)((LVSetting)sender).Value;
                    // Refresh is Control.Refresh, which invalidates the control and repaints it at
                    // once, so each change shows immediately.
                    Refresh();
                    break;
            }
        }
    }
}
