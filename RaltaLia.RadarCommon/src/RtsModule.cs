/*
 * Base class for modules that host instrument proxies. Its main job is keeping those proxies in
 * step with the application: resetting their settings, pushing the current UI language and
 * removing the loaded and closing handlers once those events have fired. Three manual-reset events
 * start signalled. The loaded and closing handlers set two of them, and OnInstrumentClosing blocks
 * on the third before it does anything. OnTranslate also asks the functionality to rewrite the
 * module name on the RTM display. Win32 calls let a module bring an instrument window to the front
 * by its title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.Drawing;
using RaltaLia.Instruments;
using RaltaLia.Legacy;
using RaltaLia.Localization;
using RaltaLia.RadarCommon.Resources.Translation;
using RaltaLia.RadarCommon;
using RaltaLia.Windows.GuiComponents;
using Timer = System.Threading.Timer;
namespace RaltaLia.RadarCommon
{
    public abstract class RtsModule : LVFileModule, IInitializable
    {
        [DllImport("USER32.DLL", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// All three events are created signalled, so any WaitOne on them returns immediately until
        /// something resets them.
        /// </summary>
        protected ManualResetEvent mWaitForLoadedEvent = new ManualResetEvent(true);
        protected ManualResetEvent mWaitForClose       = new ManualResetEvent(true);
        protected ManualResetEvent mWaitForClosingEvent = new ManualResetEvent(true);


        /// <summary>
        /// ResetInstrumentsSettings
        /// </summary>
        public override void ResetInstrumentsSettings()
        {
            // Every remote object of every known instrument type is visited, and only
            // IWindowsFormProxy objects are reset. The base reset runs after the proxies.
            IEnumerator sEnum = mKnownInstruments.GetEnumerator();
            while (sEnum.MoveNext())
            {
                IEnumerator objEnum = ((KnownInstrumentType)sEnum.Current).RemoteObjects.GetEnumerator();

                while (objEnum.MoveNext())
                {
                    object remoteObj = objEnum.Current;
                    if (remoteObj is IWindowsFormProxy)
                    {
                        ((IWindowsFormProxy)remoteObj).ResetSettings();
                    }
                }
            }

            base.ResetInstrumentsSettings();
        }

        #region Window

        public static void BringInstrumentToFront(string instrumentName)
        {
            // With a null class name, FindWindow matches a top-level window by its exact title.
            // IntPtr.Zero means no window was found, and the method then does nothing.
            IntPtr instrumentWindow = FindWindow(null, instrumentName);
            {
                if (instrumentWindow == IntPtr.Zero)
                    return;
            }
            SetForegroundWindow(instrumentWindow);
        }
        #endregion

        /// <summary>
        /// OnInstrumentLoaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {

            #region register Remove instrument event

            string name = e.InstrumentType.Name;

            // The indexer expects an entry for this instrument name already to exist in
            // mKnownInstruments.
            foreach (object remoteObject in mKnownInstruments[name].RemoteObjects)
            {
                // Unregister to loaded event
                if (remoteObject is IInstrument)
                {
                    Trace.WriteLine(mInstrumentEventSink.GetType().ToString());
                    ((IInstrument)remoteObject).Loaded -=
                        new InstrumentLoadedHandler(mInstrumentEventSink.OnInstrumentLoaded);
                }

                if (remoteObject is IWindowsFormProxy)
                {
                    // A freshly loaded proxy is given the application's current language so its
                    // window matches the rest of the UI.
                    string language = LVLanguage.GetLanguage();
                    ((IWindowsFormProxy)remoteObject).SetLanguage(language);
                }
            }
            mWaitForLoadedEvent.Set();


            mWaitForClosingEvent.Set();
            #endregion
        }

        /// <summary>
        /// OnInstrumentClosing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
        {
            // This blocks the closing handler until mWaitForClose is signalled.
            mWaitForClose.WaitOne();
            string name = e.InstrumentType.Name;

            // Only unregisters the closing event.
            foreach (object remoteObject in mKnownInstruments[name].RemoteObjects)
            {
                // Unregister to closing event
                if (remoteObject is IInstrument)
                {
                    try
                    {
                        IInstrument instr = (IInstrument)remoteObject;
                        // RemoteObjects is cleared while the foreach is still enumerating it. The
                        // break that follows is what keeps the enumerator from moving on over the
                        // changed collection, so only the first IInstrument is handled.
                        mKnownInstruments[name].RemoteObjects.Clear();
                        instr.Closing -=
                            new InstrumentClosingHandler(
                                mInstrumentEventSink.OnInstrumentClosing);
                        break;
                    }
                    catch (System.Exception e1)
                    {
                        Trace.WriteLine("RtsModule : " + e1.Message);
                        break;
                    }
                }
            }            
            // Both the loaded and closing events are signalled whether or not unregistering
            // succeeded.
            mWaitForLoadedEvent.Set();
            mWaitForClosingEvent.Set();
        }

        /// <summary>
        /// OnRequestMainForm
        /// </summary>
        /// <returns></returns>
        protected Form OnRequestMainForm()
        {
            return RadarApp.GetApp().MainForm;
        }

        /// <summary>
        /// Only the first IWindowsFormProxy of each instrument type receives the language, because
        /// of the break.
        /// </summary>
        protected void OnTranslate(object sender, EventArgs e)
        {
            string language = LVLanguage.GetLanguage();
            IEnumerator sEnum = mKnownInstruments.GetEnumerator();
            while (sEnum.MoveNext())
            {
                IEnumerator objEnum = ((KnownInstrumentType)sEnum.Current).RemoteObjects.GetEnumerator();

                while (objEnum.MoveNext())
                {
                    object remoteObject = objEnum.Current;
                    if (remoteObject is IWindowsFormProxy)
                    {
                        ((IWindowsFormProxy)remoteObject).SetLanguage(language);
                        break;
                    }
                }

            }
            if (Functionality != null)
            {
                // Casting through object compiles for any Functionality type, but it throws at run
                // time if the object is not an LVRtmFunctionality.
                LVRtmFunctionality func = (LVRtmFunctionality)(object)Functionality;
                func.WriteFunctionalityModuleNameToRtmLCD();
            }

        }
    }
}
