/*
 * Tests LVDrawingDocument through a TestDocument that loads an embedded test diagram into a 200 x
 * 100 TestPanel and fits it. Clicks are simulated by calling the panel's mouse-down and mouse-up
 * handlers directly. The document records each view mode change, so a test can check them. The
 * tests cover name lookup, probe docking by clicks, and zoom bounds with view history.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Drawing;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Windows.Tests
{
    [TestClass]
    public class LVDrawingDocumentTest
    {
        /// <summary>The panel clicked by the test.</summary>
        private class TestPanel : LVInteractiveDisplayPanel
        {
            /// <summary>
            /// The fixed size sets the pixel coordinates that the tests click at.
            /// </summary>
            public TestPanel() : base(true) { Size = new Size(200, 100); }

            public void ClickAt(int x, int y)
            {
                // A left press and its release at the same point make one click in panel pixels.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        /// <summary>TestDiagram.xml: a 10 x 10 rectangle with a test point in its centre, fitted in 200 x 100 pixels.</summary>
        private class TestDocument : LVDrawingDocument
        {
            public List<LVInteractiveDisplayPanel.MouseMode> Modes = new List<LVInteractiveDisplayPanel.MouseMode>();

            public TestDocument()
            {
                mSchemasDisplayPanel = new TestPanel();
                mXmlRessource = "RaltaLia.UI.Tests.TestDiagram.xml";
                mRessourcesFile = "TestDiagram_res";
                InitializeControl();
                AutoFitDrawing();
            }

            public TestPanel Panel => (TestPanel)mSchemasDisplayPanel;

            /// <summary>
            /// Records each mode it receives, which the zoom test compares afterwards.
            /// </summary>
            protected override void OnViewModeChanged(object sender, LVInteractiveDisplayPanel.MouseMode mM) { Modes.Add(mM); }
        }

        [TestMethod]
        public void GetObjectFindsTheDiagramObjectsByName()
        {
            TestDocument document = new TestDocument();
            Assert.AreEqual("Gain", ((LVMultiText)document.GetObject("MultiText_1")).Text);
            // TESTPOINT_1 here and TestPoint_1 in the docking test both find the test point.
            Assert.IsInstanceOfType(document.GetObject("TESTPOINT_1"), typeof(LVTestPoint));
            Assert.IsNull(document.GetObject("SEGMENT_1"));
            Assert.AreEqual(0, document.PanelControl.GetLayer(0).GetObjectOrder("RECTANGLE_1"));
            // The diagram has a single layer, so index 1 gives null.
            Assert.IsNull(document.PanelControl.GetLayer(1));
        }

        [TestMethod]
        public void DraggedProbeDocksOnlyOnATestPoint()
        {
            TestDocument document = new TestDocument();
            ((LVTestPoint)document.GetObject("TestPoint_1")).TP = 7;
            List<string> events = new List<string>();
            document.PanelControl.DockedProbe += (s, e) => events.Add("docked " + ((LVProbeEventArgs)e).ID + " on " + ((LVProbeEventArgs)e).TP);
            document.PanelControl.UnDockedProbe += (s, e) => events.Add("undocked " + ((LVProbeEventArgs)e).ID);
            document.PanelControl.ReplaceProbeInToolBar += (s, e) => events.Add("back " + ((LVProbeEventArgs)e).ID);
            // The probe is only being dragged, so no event fires until it is dropped.
            document.PanelControl.DragProbe(1);
            // On the rectangle's edge, away from the test point: the probe stays dragged.
            document.Panel.ClickAt(150, 50);
            Assert.AreEqual(0, events.Count);
            // With the 10 x 10 drawing fitted to 200 x 100, x 150 lies on the rectangle's right
            // edge and (101, 51) is one pixel from the central test point, so this click docks
            // probe 1 on TP 7.
            document.Panel.ClickAt(101, 51);
            // Deleting a docked probe undocks it first and then sends it back to the toolbar, in
            // that order.
            document.PanelControl.DeleteProbe(1);
            CollectionAssert.AreEqual(new[] { "docked 1 on 7", "undocked 1", "back 1" }, events);
        }

        [TestMethod]
        public void ZoomStaysWithinItsBoundsAndPreviousViewGoesBack()
        {
            TestDocument document = new TestDocument();
            // Two zoom clicks at the centre end at 2, the upper bound set here.
            document.PanelControl.SetZoomBounds(0.5f, 2f);
            document.ZoomMode();
            document.Panel.ClickAt(100, 50);
            document.Panel.ClickAt(100, 50);
            Assert.AreEqual(2f, document.PanelControl.Zoom, 1e-4);
            document.PreviousView();
            document.PreviousView();
            Assert.AreEqual(1f, document.PanelControl.Zoom, 1e-4);
            // Only the switch to zoom mode is reported; the clicks and view steps add no mode
            // changes.
            CollectionAssert.AreEqual(new[] { LVInteractiveDisplayPanel.MouseMode.ZOOM_MODE }, document.Modes);
        }
    }
}
