/*
 * Hosts the oscilloscope instrument as a Windows Forms application reachable over .NET remoting.
 * Construction gets a factory proxy from the given URI for the base class, opens a local TCP
 * channel that publishes LVOScopeFactory, and hooks the module form's Load and Closed events. run
 * blocks in the form's message loop. Closing the form calls Dispose, which raises Closing and then
 * tears down the module and the base. On load, the instrument waits briefly for a Loaded
 * subscriber before raising that event.
 */
namespace RaltaLia.Instruments.LVOScope
{
    using RaltaLia.AcqInterfaces;
    using RaltaLia.AcqInterfaces.Data;
    using RaltaLia.AcqInterfaces.Protocols;
    using System;
    using System.Collections;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Runtime.Serialization.Formatters;
    using System.Threading;
    using System.Windows.Forms;

    public class LVOScope : LVInstrument, IInstrument
    {
        [field: NonSerialized]
        public event InstrumentClosingHandler Closing;

        [NonSerialized]
        protected LVOScopeModule mModule;

        [field: NonSerialized]
        public event InstrumentLoadedHandler Loaded;

        /// <summary>
        /// The base constructor runs first, so the factory proxy exists before the channel opens;
        /// Activator.GetObject only builds a proxy and does not contact the URI at this point.
        /// </summary>
        public LVOScope(LVOScopeModule oScopeModule, string uri, string ahMainWnd) : base((IFactory) Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
        {
            InitRemoteService(typeof(LVOScope), typeof(LVOScopeFactory));
            this.mMainForm = oScopeModule.ModuleForm;
            this.mModule = oScopeModule;
            this.mSettings = new LVOScopeSettings();
            this.mMainForm.Closed += new EventHandler(this.mMainForm_Closed);
            this.mMainForm.Load += new EventHandler(this.mMainForm_Load);
        }

        /// <summary>
        /// Closing is raised before anything is released, so subscribers still see a live
        /// instrument; the module is disposed before the base.
        /// </summary>
        public override void Dispose()
        {
            if (this.Closing != null)
            {
                 this.Closing(new LVInstrumentEventArgs(this));
            }
            this.mMainForm.Closed -= new EventHandler(this.mMainForm_Closed);
            this.mMainForm.Load -= new EventHandler(this.mMainForm_Load);
            Module.Dispose();
            base.Dispose();
        }

        public RaltaLia.AcqInterfaces.IFactory AcqFactory
        {
            get
            {
                return this.mAcqFactory;
            }
        }

        public static LVOScope GetApp()
        {
            return (LVOScope)LVApp.GetApp(typeof(LVOScope));
        }

        public LVOScopeModule Module
        {
            get
            {
                return mModule;
            }
        }

        public void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        public void run()
        {
            Application.Run(mMainForm);
        }

        /// <summary>
        /// Registering a channel under a name that is already registered throws, so constructing a
        /// second LVOScope in one process fails here; rejectRemoteRequests limits the channel to
        /// callers on the same machine.
        /// </summary>
        private static void InitRemoteService(Type instrumentType, Type instrumentFactoryType)
        {
            string channelName = instrumentType.FullName + ".Channel";
            int port = 9035;  // default LVOScope port
            Hashtable properties = new Hashtable();
            properties["name"] = channelName;
            properties["port"] = port;
            properties["rejectRemoteRequests"] = true;
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider), false);
            // One factory instance serves every client, at LVOScopeFactory.rem on port 9035.
            RemotingConfiguration.RegisterWellKnownServiceType(instrumentFactoryType, instrumentFactoryType.Name + ".rem", WellKnownObjectMode.Singleton);
        }

        private void mMainForm_Closed(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void mMainForm_Load(object sender, EventArgs e)
        {
            // Pumps messages for up to 5 × 500 ms = 2.5 s so a client can attach to Loaded; the
            // loop ends as soon as one does, and with no subscriber the event is skipped.
            for (int i = 0; (this.Loaded == null) && (i < 5); i++)
            {
                Application.DoEvents();
                Thread.Sleep(500);
            }
            if (this.Loaded != null)
            {
                this.Loaded(new LVInstrumentEventArgs(this));
            }
        }
    }
}
