/*
 * Runs the oscilloscope display as a standalone program. It connects to a remote acquisition
 * factory, receives two data streams on background client threads and polls for scope data on a
 * timer. Main builds the module, calls StartThreads then StartTimer, then hands control to run.
 * The client threads call InitializeData for their provider and UpdateData with received data,
 * which is marshalled onto the window's thread through mDisplayContext. Both methods pick their
 * branch by Thread.CurrentThread.Name, so the client names must match their case labels.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.SyriLio.BeldaVia.Data;
using Rtt = RaltaLia.SyriLio.BeldaVia.Data.Rtt;
using RaltaLia.Instruments.LVOScope;
using RaltaLia.SyriLio;

namespace RaltaLia.SyriLio.LVOScopeRts
{
    public class LVOScopeRtsModule : LVOScopeModule
    {
        protected IIo mIIo;

        /// <summary>
        /// Holds the two LVAcqClient instances created by StartThreads; Dispose stops each of them.
        /// </summary>
        protected System.Collections.ArrayList mAcqClients;

        private System.Windows.Forms.Timer mDataTimer = null;

        /// <summary>
        /// Context of the window's thread, on which the received data change the display.
        /// </summary>
        private SynchronizationContext mDisplayContext;

        /// <summary>
        /// With two or more arguments, args[0] is the factory URI and args[1] the parent window
        /// handle as an integer.
        /// </summary>
        [STAThread]
        public static void Main(String[] args)
        {
            Application.EnableVisualStyles();
            Application.DoEvents();

            LVOScope lLVOScope ;
            LVOScopeRtsModule lModule;
            Icon lOscopeIcon = null;

            if (args.Length >= 2)
            {
                lModule = new LVOScopeRtsModule((IntPtr)(Convert.ToInt32(args[1])), args[0]);
                lModule.Initialize();
                lLVOScope = new LVOScope(lModule, args[0], args[1]);
            }
            else
            {
                // Without enough arguments it uses a local TCP URI on port 9000, a zero parent
                // handle and an empty second argument.
                lModule = new LVOScopeRtsModule(IntPtr.Zero, "tcp://localhost:" + 9000.ToString() + "/LVRtsAcq.rem");
                lModule.Initialize();
                lLVOScope = new LVOScope(lModule, "tcp://localhost:" + 9000.ToString() + "/LVRtsAcq.rem", "");
            }

            Stream lIconStream = typeof(LVOScopeRtsModule).Assembly.GetManifestResourceStream("RaltaLia.LVRts.LVOScopeRts.OScope.ico");
            lOscopeIcon = new Icon(lIconStream);

            if (lOscopeIcon == null)
            {
                lModule.Icon = null;
            }
            else
            {
                lModule.Icon = lOscopeIcon;
            }

            // The display context is captured inside StartThreads, so it must run on this thread,
            // before the scope's run.
            lModule.StartThreads();
            lModule.StartTimer();

            lLVOScope.run();
        }

        public LVOScopeRtsModule(IntPtr hParent, string aUri)
            : base(hParent)
        {
            // Gets a remoting proxy for the URI; mIIo is then fetched through the factory, so this
            // assignment must come first.
            mAcqFactory = (IFactory)Activator.GetObject(typeof(IFactory), aUri);
            mIIo = (IIo)AcqFactory.GetInstanceOf(typeof(IIo));
        }

        public void StartThreads()
        {
            mAcqClients = new System.Collections.ArrayList();
            // Created before either thread resumes, since UpdateData sends through it.
            mDisplayContext = new WindowsFormsSynchronizationContext();

            mAcqClients.Add(new LVAcqClient("OScopeData", new InitializeAcq(this.InitializeData), new UpdateData(this.UpdateData)));
            mAcqClients.Add(new LVAcqClient("TrackerInfoData", new InitializeAcq(this.InitializeData), new UpdateData(this.UpdateData)));

            ((LVAcqClient)mAcqClients[0]).ResumeThread();
            ((LVAcqClient)mAcqClients[1]).ResumeThread();
        }

        /// <summary>
        /// Expects StartTimer and StartThreads to have run, and stops the request timer before the
        /// client threads.
        /// </summary>
        public override void Dispose()
        {
            mDataTimer.Enabled = false;
            mDataTimer.Tick -= new EventHandler(mDataTimer_Tick); 
            mDataTimer.Dispose();

            for (int i = 0; i < mAcqClients.Count; i++)
                 ((LVAcqClient)mAcqClients[i]).StopThread();
            
            base.Dispose();
        }

        public override void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        protected IAcqDataProvider InitializeData()
        {
            IBasicAcqDataProvider lAcqDataProvider = null;

            // An unknown thread name returns a null provider.
            switch (Thread.CurrentThread.Name)
            {
                case "OScopeData":
                    lAcqDataProvider = (IBasicAcqDataProvider)LVOScope.GetApp().AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
                    lAcqDataProvider.InitDataReception(typeof(LVOScopeData), 1);
                    break;
                case "TrackerInfoData":
                    lAcqDataProvider = (IBasicAcqDataProvider)LVOScope.GetApp().AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
                    lAcqDataProvider.InitDataReception(typeof(LVTrackerInfoData), 1);
                    break;
            }
            return lAcqDataProvider;
        }
           
        protected void UpdateData(LVAcqData[] aData)
        {
            if (aData == null || aData.Length == 0)
                return;

            // Runs on the client thread named in StartThreads, which waits while the window's thread
            // updates the display; each stream updates only its own part of it.
            string lThreadName = Thread.CurrentThread.Name;
            // The thread name is read before Send, because inside the delegate the current thread
            // is the window's thread.
            mDisplayContext.Send(delegate {
            switch (lThreadName)
            {
                case "OScopeData":
                    ((LVOScopeModuleForm)LVOScope.GetApp().Module.ModuleForm).Points = ((LVOScopeData)aData[0]).Points;
                    break;
                case "TrackerInfoData":
                    ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.RangeGateDistance].Value = ((LVTrackerInfoData)aData[0]).RangeGateDistance;
                    ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Range].Value = ((LVTrackerInfoData)aData[0]).Range;
                    ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Status].Value = ((LVTrackerInfoData)aData[0]).Status;
                    ((LVOScopeModuleSettings)LVOScope.GetApp().Module.Settings)[LVOScopeModuleSettings.Setting.Azimuth].Value = UpdateAzimuth(((LVTrackerInfoData)aData[0]).Azimuth);
                    ((LVOScopeModuleForm)LVOScope.GetApp().Module.ModuleForm).GraphicPanel.Refresh();
                    break;
            }
            }, null);
        }
        
        private void StartTimer()
        {
            mDataTimer = new System.Windows.Forms.Timer();
            // A Windows Forms timer ticks on the window's thread every 150 ms.
            mDataTimer.Interval = 150;
            mDataTimer.Tick += new EventHandler(mDataTimer_Tick);
            mDataTimer.Enabled = true;
        }

        /// <summary>
        /// Converts a count from 0 to 1023 into degrees from 0 to 359, turned around and shifted by
        /// 90; -1 stays -1. For example, 256 gives 90 degrees, then (450-90)%360 = 0, and 0 gives
        /// 450%360 = 90.
        /// </summary>
        private int UpdateAzimuth(int anAzimuth)
        {
            int lRetAzimuth = -1;

            if (anAzimuth != -1)
                lRetAzimuth = (int)((450 - Math.Floor((float)anAzimuth / 1024f * 360f)) % 360);
            return lRetAzimuth;
        } 

        private void mDataTimer_Tick(object sender, EventArgs e)
        {
            if (mIIo != null)
            {
                try
                {
                    // Each tick writes 1 to the scope card request parameter; a failed write is
                    // only traced, so the timer keeps running.
                    mIIo.Write(Rtt.RtmParameter.OscopeCardRequest, 1u);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("O-Scope Request Data Failed : " + ex.Message);
                }
            }
        }

    }
}
