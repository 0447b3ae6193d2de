/*
 * Hosts the scope instrument on top of remoting: the constructor gets a proxy to a remote IFactory
 * from the URI, publishes its own ScopeFactory on a local TCP channel and hooks the module's main
 * form. The form's Load event raises Loaded once a subscriber exists. Its Closed event raises
 * Closing and then disposes, which unhooks both handlers and disposes the module.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using WeifenLuo.WinFormsUI.Docking;
using System.Threading;
using RaltaLia;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments.Scope.MathProperties;
using WeifenLuo.WinFormsUI;
using System.Collections.Generic;

namespace RaltaLia.Instruments.Scope
{
    public class NAMESPACE
    {
        public NAMESPACE() { }
    }

    public class Scope : LVInstrument, IInstrument
    {
        #region Variables locales

        protected ScopeModule module;
        protected static Type scopeType;
        protected ScopeAppSettings appSettings;

        static System.Runtime.Remoting.Channels.IChannel tcpChannel = null;

        #endregion // Variables locales

        #region Constructeurs et finaliseur
        /// <summary>
        /// Activator.GetObject only builds a transparent proxy for the URI; no network call is made
        /// until a factory member is used.
        /// </summary>
        public Scope(ScopeModule scopeModule, String uri, string ahMainWnd)
            : base((IFactory)Activator.GetObject(typeof(IFactory), uri), ahMainWnd)
        {
            InitRemoteService(typeof(Scope), typeof(ScopeFactory));
            mMainForm = scopeModule.ModuleForm;
            module = scopeModule;
            // Kept static so GetApp can resolve the instance; scopeType is null until a Scope has
            // been constructed.
            scopeType = GetType();
            mSettings = new ScopeAppSettings();

            mMainForm.Closed += new EventHandler(OnMainFormClosing);
            mMainForm.Load += new EventHandler(OnMainFormLoading);
        }

        public override void Dispose()
        {
            // Removing a new delegate works because delegates compare equal by target and method,
            // so this detaches the constructor's handlers.
            mMainForm.Closed -= new EventHandler(OnMainFormClosing);
            mMainForm.Load -= new EventHandler(OnMainFormLoading);
            Module.Dispose();
            base.Dispose();
        }
        #endregion // Constructeurs et finaliseur

        #region Propriétés
        public IFactory AcqFactory
        {
            get { return mAcqFactory; }
        }

        public ScopeModule Module
        {
            get { return module; }
        }
        #endregion // Propriétés

        public event InstrumentClosingHandler Closing;
        public event InstrumentLoadedHandler Loaded;

        #region Méthodes publiques

        /// <summary>
        /// Called when the application settings have changed to update all panels if necessary.
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        public void OnSettingsChanged(Object sender, EventArgs e)
        {
        }

        public void run()
        {
            Application.Run(mMainForm);
        }
        #endregion // Méthodes publiques

        #region Méthodes static publiques
        public static Scope GetApp()
        {
            return (Scope)LVApp.GetApp(scopeType);
        }
        #endregion

        #region Méthodes static privées
        static void InitRemoteService(Type instrumentType, Type instrumentFactoryType)
        {
            // Listen on port
            string channelName = instrumentType.FullName + ".Channel";

            // Fixed listening port; if it is already taken, setting up the channel throws, and the
            // catch below swallows the error.
            int port = 9270;

            System.Collections.IDictionary props = new System.Collections.Hashtable();
            props["name"] = channelName;
            props["port"] = port;
            // rejectRemoteRequests limits the channel to connections from the local machine;
            // TypeFilterLevel.Full lets the binary formatter deserialize every type in incoming
            // calls, not just the low filter set.
            props["rejectRemoteRequests"] = true;
            BinaryServerFormatterSinkProvider serverFormater = new BinaryServerFormatterSinkProvider();
            serverFormater.TypeFilterLevel = TypeFilterLevel.Full;

            try
            {
                // Create Tcp channel for remoting
                if (tcpChannel == null)
                {
                    tcpChannel = new TcpChannel(props
                        , new BinaryClientFormatterSinkProvider()
                        , serverFormater);
                }
                ChannelServices.RegisterChannel(tcpChannel, false);

                // Singleton mode makes one ScopeFactory instance answer every client of the .rem
                // URI, and its null lease keeps it alive.
                RemotingConfiguration.RegisterWellKnownServiceType(instrumentFactoryType, instrumentFactoryType.Name + ".rem", WellKnownObjectMode.Singleton);
            }
            catch (Exception ) { }
        }

        private void OnMainFormClosing(object sender, EventArgs e)
        {
            if (Closing != null)
                Closing(new LVInstrumentEventArgs(this));
            Dispose();
        }

        private void OnMainFormLoading(object sender, EventArgs e)
        {
            // Pumps messages and sleeps 100 ms per pass, waiting at most about one second for a
            // Loaded subscriber; with none after ten passes the event is not raised.
            for (int i = 0; Loaded == null && i < 10; ++i)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }

            if (Loaded != null)
                Loaded(new LVInstrumentEventArgs(this));
        }

        #endregion

    }

}
