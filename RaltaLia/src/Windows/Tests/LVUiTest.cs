/*
 * Checks the instrument window controls through what they show and accept: how axes in an
 * LVGraphicPanel map values to pixels, how a triangle cursor is hit, what a grid paints on screen
 * and on paper, which text a numeric box keeps, how docked content shows and hides, whether a
 * modal dialog leaves its owner enabled, and how a language switch retranslates a control. Each
 * test builds its own controls. The panel tests start from NewPanel, so their pixel numbers follow
 * from its 100 x 60 main panel. The language test registers its provider in LVLanguage's static
 * table and removes it again at the end.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Orientation = RaltaLia.Windows.Forms.Orientation;

namespace RaltaLia.Windows.Tests
{
    [TestClass]
    public class LVUiTest
    {
        /// <summary>A panel 140 x 100 with 20-pixel borders leaves a 100 x 60 main panel.</summary>
        private static LVGraphicPanel NewPanel()
        {
            return new LVGraphicPanel { Size = new Size(140, 100), NorthPanelWidth = 20, SouthPanelWidth = 20, WestPanelWidth = 20, EastPanelWidth = 20 };
        }

        [TestMethod]
        public void AxisMapsValueToPixelAndBack()
        {
            LVGraphicPanel panel = NewPanel();
            LVGraphicLinAxis horizontal = new LVGraphicLinAxis { Min = 0, Max = 10, Orientation = Orientation.Horizontal };
            LVGraphicLinAxis vertical = new LVGraphicLinAxis { Min = -1, Max = 1, Orientation = Orientation.Vertical, DoDraw = false };
            panel.AddDrawableToPanel(horizontal, Orientation.Bottom);
            panel.AddDrawableToPanel(vertical, Orientation.Square);
            // The 100 pixels of the main width run from 0 to 99, so Min 0 maps to 0 and Max 10 to
            // 99.
            Assert.AreEqual(0, horizontal.GetImgDataFromAxisData(0));
            Assert.AreEqual(99, horizontal.GetImgDataFromAxisData(10));
            // The value 5 lands on pixel 49 or 50, which reads back as 4.95 or 5.05, so the round
            // trip holds within 0.1.
            Assert.AreEqual(5f, horizontal.GetAxisDataFromImgData(horizontal.GetImgDataFromAxisData(5)), 0.1f);
            // Vertical pixels grow downwards: the maximum is at the top.
            Assert.AreEqual(0, vertical.GetImgDataFromAxisData(1));
            // The 60 pixels of the main height run from 0 to 59, so the minimum -1 is on the
            // bottom row.
            Assert.AreEqual(59, vertical.GetImgDataFromAxisData(-1));
            // Widening the panel by 100 pixels gives a 200-pixel main width, and the axis follows
            // it with no new call, so 10 now maps to 199.
            panel.Size = new Size(240, 100);
            Assert.AreEqual(199, horizontal.GetImgDataFromAxisData(10));
        }

        [TestMethod]
        public void TriangleCursorIsTargetedOnlyOnItsMarker()
        {
            LVGraphicPanel panel = NewPanel();
            LVGraphicLinAxis horizontal = new LVGraphicLinAxis { Min = 0, Max = 10, Orientation = Orientation.Horizontal };
            LVGraphicLinAxis vertical = new LVGraphicLinAxis { Min = 0, Max = 8, Orientation = Orientation.Vertical };
            panel.AddDrawableToPanel(horizontal, Orientation.Square);
            panel.AddDrawableToPanel(vertical, Orientation.Square);
            // The marker sits at value 0 of the horizontal axis, which is pixel 0, and at value 4
            // of the vertical axis, about halfway down the 60 rows.
            LVGraphicLinTriangleCursor level = new LVGraphicLinTriangleCursor(15, 7) { MoveabledAxis = vertical, MoveabledPos = 4, LockedAxis = horizontal, LockedPos = 0, CanBeSelected = true };
            panel.AddDrawableToPanel(level, Orientation.Vertical);
            int y = vertical.GetImgDataFromAxisData(4);
            Assert.IsTrue(level.IsTargeted(5, y));
            // Points 20 pixels below the marker, or 30 pixels to its right, must miss it.
            Assert.IsFalse(level.IsTargeted(5, y + 20));
            Assert.IsFalse(level.IsTargeted(30, y));
            // With selection turned off, even a point on the marker is not a target.
            level.CanBeSelected = false;
            Assert.IsFalse(level.IsTargeted(5, y));
        }

        /// <summary>A grid whose dots and gaps take one colour (the scope's, as it prints) shows its division lines over the panel, and prints only them on the paper.</summary>
        [TestMethod]
        public void GridShowsItsDivisionLinesAndPrintsInkOnly()
        {
            LVGraphicPanel panel = NewPanel();
            // With background, items and border all lime, every pixel that the grid paints is
            // lime, whichever part painted it.
            panel.AddDrawableToPanel(new LVGraphicGrid { BackgroundColor = Color.Lime, ItemColor = Color.Lime, BorderColor = Color.Lime }, Orientation.Square);
            // The main panel is at (20, 20): the first of 10 vertical divisions of its 99 pixels at x = 9.
            using (Bitmap screen = panel.Print())
            {
                Assert.AreEqual(Color.Lime.ToArgb(), screen.GetPixel(29, 40).ToArgb());
                // Between the division lines the test expects the panel's black, not the grid's
                // lime background.
                Assert.AreEqual(Color.Black.ToArgb(), screen.GetPixel(25, 23).ToArgb(), "between the lines, the panel");
            }
            using (Bitmap paper = new Bitmap(140, 100))
            using (Graphics g = Graphics.FromImage(paper))
            {
                // The paper is cleared to white first, so every pixel that Print leaves alone
                // stays white.
                g.Clear(Color.White);
                // Printing at the origin onto paper the size of the panel keeps the pixel
                // coordinates the same as in the screen image.
                panel.Print(g, Point.Empty, paper.Size);
                Assert.AreEqual(Color.Lime.ToArgb(), paper.GetPixel(29, 40).ToArgb());
                Assert.AreEqual(Color.White.ToArgb(), paper.GetPixel(25, 23).ToArgb(), "between the lines, the paper");
            }
        }

        [TestMethod]
        public void NumericTextBoxRefusesText()
        {
            LVNumericTextBox box = new LVNumericTextBox { AllowFloat = false, AllowNegative = false };
            box.Text = "12";
            // Input with a letter is refused and the last accepted text stays.
            box.Text = "12a";
            Assert.AreEqual("12", box.Text);
            // A negative number is refused as well because AllowNegative is false, so "12" is
            // still kept.
            box.Text = "-3";
            Assert.AreEqual("12", box.Text);
            Assert.AreEqual(12f, box.NumericValue);
        }

        [TestMethod]
        public void DockPanelShowsAndHidesItsContent()
        {
            using (Form form = new Form())
            {
                DockPanel dockPanel = new DockPanel { Dock = DockStyle.Fill };
                form.Controls.Add(dockPanel);
                DockContent content = new DockContent { Text = "Settings" };
                // New content counts as hidden until it is shown in a panel.
                Assert.IsTrue(content.IsHidden);
                content.Show(dockPanel, DockState.DockRight);
                Assert.IsFalse(content.IsHidden);
                // The content's pane is placed in the panel's right dock window.
                Assert.AreSame(dockPanel.DockWindows[DockState.DockRight], content.Pane.Parent);
                content.Hide();
                Assert.IsTrue(content.IsHidden);
                // Show with no panel shows the hidden content again.
                content.Show();
                Assert.IsFalse(content.IsHidden);
            }
        }

        /// <summary>
        /// A modal form that ends itself by Hide (an OK button), its Closing cancelled to be shown again, leaves its
        /// owner usable, also after a show ended by Close() (a Cancel button).
        /// </summary>
        [TestMethod]
        public void ModalFormHidingItselfLeavesItsOwnerEnabled()
        {
            using (Form owner = new Form())
            using (LVForm dialog = new LVForm())
            {
                // The owner is shown first so that it has a window which ShowDialog can disable
                // while the dialog runs.
                owner.Show();
                // The end delegate is read when the posted call runs, so changing it later picks
                // how the next dialog ends.
                System.Action end = dialog.Close;
                // Cancelling Closing and hiding instead makes Close end the modal loop like Hide
                // does, so the same form can be shown again.
                dialog.Closing += (sender, e) => { e.Cancel = true; dialog.Hide(); };
                // BeginInvoke posts the end until after Shown, when the modal loop is already
                // running.
                dialog.Shown += (sender, e) => dialog.BeginInvoke(end);
                dialog.ShowDialog(owner);
                Assert.IsTrue(owner.Enabled, "after Cancel");
                // The second run ends with Hide directly, after a first run that ended with Close.
                end = dialog.Hide;
                dialog.ShowDialog(owner);
                Assert.IsTrue(owner.Enabled, "after Cancel, then OK");
            }
        }

        /// <summary>
        /// A form that reports itself as translatable and gives LVLanguage.GetTranslateResManager's
        /// manager for the assembly that holds this test.
        /// </summary>
        private class TranslatedForm : LVForm, ITranslatableContainer
        {
            public ResourceManager GetRessMgr()
            {
                return LVLanguage.GetTranslateResManager(GetType().Assembly);
            }
        }

        [TestMethod]
        public void LanguageSwitchTranslatesRegisteredContainers()
        {
            using (TranslatedForm form = new TranslatedForm())
            {
                Button button = new Button { Text = "x" };
                LVLanguagePropertyProvider provider = new LVLanguagePropertyProvider();
                provider.SetTranslationID(button, "Axis_Frequency");
                // Registering the form with its provider is what lets a language switch reach the
                // button.
                LVLanguage.LanguagePropertyProviderHashtable.Add(form, provider);
                LVLanguage.SetLanguage("en");
                // The button's ID is looked up in the table, so its text "x" is replaced.
                Assert.AreEqual("Frequency", button.Text);
                // The registration is removed so that the static table does not keep this form for
                // later tests.
                LVLanguage.LanguagePropertyProviderHashtable.Remove(form);
                provider.Dispose();
            }
        }
    }
}
