/*
 * Checks the chirp controller against a connected device: acknowledges read one at a time on
 * channel A, a spectrum refresh that raises DataReadySpectrum with a decoded frame, the sample
 * decoding on its own, and the module's form drawing both graphs and a cursor readout. Tests that
 * connect call Disconnect in a finally block, so a failed assert still releases the device. The
 * refresh tests wait up to five seconds for their handler to set a ManualResetEvent, and only then
 * read the frame it stored.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DualSpectrum;
using RaltaLia.Radar.Chirp;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace DualSpectrum.Tests
{
    [TestClass]
    public class ChirpTest
    {
        /// <summary>The controller with its channel A reachable by the test.</summary>
        class ChirpProbe : ChirpController
        {
            public ChirpCommand.ResultCode Ack() { return ReadAcknowledge(); }
            public void Send(byte[] command) { WriteCommand(command); }
        }

        /// <summary>
        /// Searches the control tree depth first and tests each child before its own children, so
        /// the first match in Controls order wins. A null name matches any control of type T, and
        /// null is returned when nothing matches.
        /// </summary>
        static T Find<T>(Control parent, string name = null) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t && (name == null || c.Name == name)) return t;
                T found = Find<T>(c, name);
                if (found != null) return found;
            }
            return null;
        }

        [TestMethod]
        public void CommandIsAcknowledgedOnceThenNothingIsPending()
        {
            ChirpProbe chirp = new ChirpProbe();
            try
            {
                Assert.IsTrue(chirp.Connect());
                chirp.Send(ChirpCommand.Span(1));
                // One command gives exactly one acknowledge: the first read returns None, and a
                // second read with nothing new sent reports AckNotReady instead of repeating it.
                Assert.AreEqual(ChirpCommand.ResultCode.None, chirp.Ack());
                Assert.AreEqual(ChirpCommand.ResultCode.AckNotReady, chirp.Ack());
            }
            finally { chirp.Disconnect(); }
        }

        [TestMethod]
        public void TwoAcknowledgesReadAtOnceAreRefused()
        {
            ChirpProbe chirp = new ChirpProbe();
            try
            {
                Assert.IsTrue(chirp.Connect());
                chirp.Send(ChirpCommand.Span(1));
                // Both commands are written before any read, so two acknowledges are waiting; the
                // read refuses that with UnknownError rather than returning either one.
                chirp.Send(ChirpCommand.Domain(0));
                Assert.AreEqual(ChirpCommand.ResultCode.UnknownError, chirp.Ack());
            }
            finally { chirp.Disconnect(); }
        }

        [TestMethod]
        public void RefreshSpectrumDeliversTheDecodedFrameAfterDataReady()
        {
            ChirpController chirp = new ChirpController();
            DualSpectrumData data = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            chirp.DataReadySpectrum += (s, e) => { data = (DualSpectrumData)e.Data; ready.Set(); };
            try
            {
                Assert.IsTrue(chirp.Connect());
                chirp.RefreshSpectrum();
                // The event is set only after the handler has stored the frame, so data is safe to
                // read once WaitOne returns true.
                Assert.IsTrue(ready.WaitOne(5000));
                // The stand-in sends two tones of amplitude 12000 and 6000.
                Assert.AreEqual(12000 / 32768.0, Math.Sqrt(data.CH1_I[7] * data.CH1_I[7] + data.CH1_Q[7] * data.CH1_Q[7]), 1e-3);
                // The magnitude of bin 7, sqrt(I² + Q²), must equal the tone amplitude on the same
                // 1/32768 scale as the decoding: 12000 / 32768 ≈ 0.366 for channel 1 and 6000 /
                // 32768 ≈ 0.183 for channel 2, within 0.001.
                Assert.AreEqual(6000 / 32768.0, Math.Sqrt(data.CH2_I[7] * data.CH2_I[7] + data.CH2_Q[7] * data.CH2_Q[7]), 1e-3);
            }
            finally { chirp.Disconnect(); }
        }

        [TestMethod]
        public void SpectrumSamplesAreSignedLittleEndianOver32768()
        {
            DualSpectrumData data = new DualSpectrumData();
            byte[] frame = new byte[DualSpectrumData.NB_BYTES];
            frame[8 * 3 + 1] = 0x40;            // point 3, CH1_I = 16384
            frame[8 * 3 + 6] = 0x00; frame[8 * 3 + 7] = 0xC0;   // point 3, CH2_Q = -16384
            // SetBuffer reads each sample as a signed little-endian 16-bit value and divides it by
            // 32768: 0x4000 = 16384 gives 0.5, 0xC000 = -16384 gives -0.5, and the untouched zero
            // bytes of CH1_Q give 0.
            data.SetBuffer(frame);
            Assert.AreEqual(0.5f, data.CH1_I[3]);
            Assert.AreEqual(-0.5f, data.CH2_Q[3]);
            Assert.AreEqual(0f, data.CH1_Q[3]);
            // A buffer of 4095 bytes makes SetBuffer throw.
            Assert.ThrowsException<Exception>(() => data.SetBuffer(new byte[4095]));
        }

        [TestMethod]
        public void RefreshDrawsBothGraphsAndTheVerticalCursorReadsTrace1()
        {
            ChirpController chirp = new ChirpController();
            DualSpectrumModule module = new DualSpectrumModule(chirp);
            DualSpectrumData data = null;
            ManualResetEvent drawn = new ManualResetEvent(false);
            chirp.DataReadySpectrum += (s, e) => { data = (DualSpectrumData)e.Data; drawn.Set(); };
            try
            {
                Assert.IsTrue(chirp.Connect());
                // The refresh goes through the form's menu, clicking the entry tagged View.Refresh
                // under the second top-level item, so the test follows the same path as a user.
                Form form = module.ModuleForm;
                ((ToolStripMenuItem)form.MainMenuStrip.Items[1]).DropDownItems.Cast<ToolStripItem>().First(i => (string)i.Tag == "View.Refresh").PerformClick();
                Assert.IsTrue(drawn.WaitOne(5000));

                DualSpectrumGraphicPanel upper = Find<DualSpectrumGraphicPanel>(form, "graphicPanel1");
                DualSpectrumGraphicPanel lower = Find<DualSpectrumGraphicPanel>(form, "graphicPanel2");
                // The first point of each graph must match the frame: the upper panel's Trace1
                // shows CH1_I and the lower panel's Trace2 shows CH2_Q.
                Assert.AreEqual(data.CH1_I[0], upper.Trace1.GetYAtXPosition(0), 1e-5);
                Assert.AreEqual(data.CH2_Q[0], lower.Trace2.GetYAtXPosition(0), 1e-5);

                DualSpectrumSettings settings = (DualSpectrumSettings)Find<DualSpectrumSettingsPanel>(form).SelectedObject;
                settings["Cursors"].Value = DualSpectrumSettings.CursorEnum.Vertical;
                DualSpectrumCursorDataPanel readout = Find<DualSpectrumCursorDataPanel>(form, "cursorDataPanel1");
                // Labels use the current culture, so the expected text is built with the same
                // "0.00" format rather than written as a literal.
                Assert.AreEqual(1.5f.ToString("0.00"), Find<Label>(readout, "frequencyCursor1Label").Text);
                // The parsed label is compared with the trace's own value at x = 1.5 within 0.07,
                // not exactly.
                Assert.AreEqual(upper.Trace1.GetYAtXPosition(1.5f), float.Parse(Find<Label>(readout, "trace1Cursor1Label").Text), 0.07);
            }
            finally { chirp.Disconnect(); }
        }
    }
}
