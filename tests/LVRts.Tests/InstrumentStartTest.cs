using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments;
using RaltaLia.Localization;
using RaltaLia.RadarCommon;
using RaltaLia.SyriLio.LVDataMonitor;

namespace RaltaLia.LVRts.Tests
{
    [TestClass]
    public class InstrumentStartTest
    {
        private class Module : RtsModule
        {
            public Module() { mKnownInstruments.Add(new KnownInstrumentType(typeof(LVDataMonitor))); }
            protected override void InitializeAcq() { }
            public System.Collections.IList RemoteObjects => mKnownInstruments["LVDataMonitor"].RemoteObjects;
        }

        /// <summary>
        /// The module starts the instrument host; the instrument's form raises Loaded on its own thread and
        /// waits in it, and the module, joined to the instrument and its form, hands the form its language.
        /// </summary>
        [TestMethod]
        public void InstrumentLoadedOnItsFormThreadIsJoinedAndGetsTheLanguage()
        {
            LVLanguage.SetLanguage("en");
            Module module = new Module();
            module.StartInstrument(typeof(LVDataMonitor));
            Assert.AreEqual(2, module.RemoteObjects.Count);
            FormProxy proxy = (FormProxy)module.RemoteObjects[1];
            for (int i = 0; i < 100 && proxy.Language != "en"; i++) Thread.Sleep(100);
            Assert.AreEqual("en", proxy.Language);
            proxy.Close();
        }
    }
}

// The instrument host serves only the instruments it knows by name: this one takes the data monitor's.
namespace RaltaLia.SyriLio.LVDataMonitor
{
    public class LVDataMonitor : LVInstrument, IInstrument
    {
        public event InstrumentLoadedHandler Loaded;
        public event InstrumentClosingHandler Closing;

        public LVDataMonitor(IFactory acqFactory, string hWnd) : base(acqFactory, hWnd)
        {
            mMainForm = new Form();
            IntPtr window = mMainForm.Handle; // its window exists when it loads, as the instruments' forms' do
            mMainForm.Load += (sender, e) =>
            {
                while (Loaded == null) Application.DoEvents();
                Loaded(new LVInstrumentEventArgs(this));
            };
        }
    }

    /// <summary>Takes the language on its form's thread, and waits for it.</summary>
    public class FormProxy : MarshalByRefObject, IWindowsFormProxy
    {
        private Form mForm;
        public FormProxy(Form form) { mForm = form; }
        public string Language { get; private set; }
        public Form Owner { set { } }
        public void Close() { mForm.Invoke(new Action(mForm.Close)); }
        public void SetLanguage(string language) { mForm.Invoke(new Action(() => Language = language)); }
        public void ResetSettings() { }
        public void Show() { }
        public void Activate() { }
        public object GetRealObject() { return mForm; }
    }

    public class LVDataMonitorFactory : MarshalByRefObject, IFactory
    {
        public object CreateInstance(Type type, object[] args)
        {
            // Null until the instrument has its form: the module asks again.
            Form form = LVApp.GetApp(typeof(LVDataMonitor))?.MainForm;
            return form == null ? null : type == typeof(IInstrument) ? LVApp.GetApp(typeof(LVDataMonitor)) : new FormProxy(form);
        }

        public object GetInstanceOf(Type type) { throw new NotSupportedException(); }
        public object CreateMultiInstance(Type type, int count, object[] args) { throw new NotSupportedException(); }
        public object GetMultiInstanceOf(Type type, int index) { throw new NotSupportedException(); }
        public int GetNbInstance(Type type) { throw new NotSupportedException(); }
        public void RemoveInstance(Type type, int index) { throw new NotSupportedException(); }
    }
}
