using RaltaLia.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace DualSpectrum
{
    /// <summary>
    /// Owns no panels itself; it only pairs each graph panel with its cursor panel and keeps the
    /// upper and lower pair in step.
    /// </summary>
    public class DualSpectrumGraphsManager
    {
        // graphic panel of the upper graph
        private DualSpectrumGraphicPanel graphicPanel1;

        // graphic panel of the lower graph
        private DualSpectrumGraphicPanel graphicPanel2;

        // cursor panel area of the upper graph
        private DualSpectrumCursorDataPanel cursorPanel1;

        // cursor panel area of the lower graph
        private DualSpectrumCursorDataPanel cursorPanel2;

        /// <summary>
        /// The panels are stored before initialization because InitializePanels reads these fields;
        /// all four must be non-null.
        /// </summary>
        public DualSpectrumGraphsManager(DualSpectrumGraphicPanel gp1, DualSpectrumGraphicPanel gp2, 
            DualSpectrumCursorDataPanel cp1, DualSpectrumCursorDataPanel cp2, DualSpectrumSettings settings)
        {
            graphicPanel1 = gp1;
            graphicPanel2 = gp2;
            cursorPanel1 = cp1;
            cursorPanel2 = cp2;
            InitializePanels(settings);
        }

        /// <Summary>
        /// Displays the data in the corresponding chart and controls.
        /// </Summary>
        public void DisplayCurves(RaltaLia.SyriLio.BeldaVia.Data.DualSpectrumData data)
        {
            graphicPanel1.DisplayCurves(data);
            graphicPanel2.DisplayCurves(data);
            // Cursor readouts are refreshed only after both graphs hold the new curves, so each
            // readout reflects the data just drawn.
            cursorPanel1.UpdateCursorsData();
            cursorPanel2.UpdateCursorsData();
        }

        /// <Summary>
        /// Updates both graphs
        /// </Summary>
        public void UpdateGraphs()
        {
            graphicPanel1.UpdateGraph();
            graphicPanel2.UpdateGraph();
        }

        /// <Summary>
        /// Initializes the panels of the graphics and controls
        /// </Summary>
        private void InitializePanels(DualSpectrumSettings settings)
        {
            graphicPanel1.InitializePanel(settings, GraphPosition.UpperGraph);
            graphicPanel2.InitializePanel(settings, GraphPosition.LowerGraph);
            // Each cursor panel is bound to the graph panel of the same position, so the graphs
            // must be initialized first with their position.
            cursorPanel1.InitializePanel(settings, graphicPanel1);
            cursorPanel2.InitializePanel(settings, graphicPanel2);
        }
    }
}
