/*
 * Analog pulse radar module that builds an acquisition factory and functionality, picks a
 * connection mode from the resulting connection state, then creates and configures its module form
 * and exposes it through mControls. InitializeAcq runs first inside Initialize, so the
 * functionality and ConnectionMode are settled before the form reads them.
 * InitRemotingRelationship connects to a remote factory and creates remote objects in array order,
 * with retries, storing them in the named known instrument's RemoteObjects list. Dispose later
 * walks those lists to close window proxies, then stops and disposes the functionality and the
 * factory.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Runtime.Remoting;

using RaltaLia.SyriLio.LVRadarDisplay;
using RaltaLia.SyriLio.ScopeRts;

using RaltaLia.Acq;
using RaltaLia.Instruments;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;
using RaltaLia.SyriLio.BeldaVia;
using RaltaLia.RadarCommon;

namespace RaltaLia.Radar.AnalogPulseRadar
{
    public class LVAprModule: RadarCommon.RtsModule
    {
        #region membres de donnees
        
        private LVAprModuleFrm	mModuleForm;
        #endregion

        public LVAprModule()
        {
            // Each known instrument type keeps a RemoteObjects list that InitRemotingRelationship
            // fills and Dispose scans.
            mKnownInstruments.Add(new LVModule.KnownInstrumentType(Type.GetType("RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplayAnalogic, LVRadarDisplay")));
            mKnownInstruments.Add(new LVModule.KnownInstrumentType(Type.GetType("RaltaLia.Instruments.Scope.Scope, Scope")));
            mSettings = new LVRtsAprModuleSettings();
            // Subscribes OnTranslate to the static language-change event.
            LVLanguage.Translate += new EventHandler(OnTranslate);
        
        }

        public override void Dispose()
        {
            // Blocks the calling thread for 500 ms before any teardown step runs.
            Thread.Sleep(500);
            #region fermeture du functionality .. 
            // The functionality is stopped first, but it is disposed only after the remote proxies
            // are closed.
            if (mFunctionality != null)
                mFunctionality.Stop();
            #endregion
            #region mFormContainer
            if (mModuleForm != null)
                mModuleForm.Hide();
            #endregion

            #region Suppression des IInstruments
            // For each known instrument, only the first remote object that is an IWindowsFormProxy
            // is closed; the break leaves the inner loop whether Close succeeded or threw.
            foreach (LVModule.KnownInstrumentType knownInstrument in mKnownInstruments)
            {
                foreach (object remoteObject in knownInstrument.RemoteObjects)
                {
                    #region Dispose IWindowsFormProxy
                    if (remoteObject is IWindowsFormProxy)
                    {
                        try
                        {
                            // Both events are reset before Close, and mWaitForClose is set once
                            // Close returns; WaitOne then blocks until mWaitForClosingEvent is set
                            // again.
                            mWaitForClosingEvent.Reset();
                            mWaitForClose.Reset();
                            ((IWindowsFormProxy)remoteObject).Close();
                            mWaitForClose.Set();
                            mWaitForClosingEvent.WaitOne();
                        }
                        catch (Exception ex)
                        {
                            // Failures are only traced, so disposal goes on with the next known
                            // instrument.
                            Trace.WriteLine("LVRtsAprModule : " + ex.Message);
                        }
                        break;
                    }
                    #endregion
                }
            }
            #endregion
            #region dispose du functionality
            // The cast relies on InitializeAcq having created an LVAprFunctionality.
            if (mFunctionality != null)
                ((LVAprFunctionality)mFunctionality).Dispose();
            #endregion
            #region dispose
            if (mAcqFactory != null)
            {
                ((RtsAcqFactory)mAcqFactory).Dispose();
                // Cleared so that a second Dispose skips the factory.
                mAcqFactory = null;
            }
            #endregion
        }

        /// <summary>
        /// Création des objets d'acquisition "Client" (proxy vers le serveur).
        /// </summary>
        /// <returns></returns>
        public override int Initialize()
        {
            //Cartes Interfaces
            InitializeAcq();
            //set IsStandAlone
            mModuleForm = new LVAprModuleFrm();
            // ConnectionMode may already have been switched to StandAlone by InitializeAcq when no
            // card was found.
            mModuleForm.IsStandAlone = false;
            if (ConnectionMode == ModuleConnectionMode.StandAlone)
                mModuleForm.IsStandAlone = true;
            //mise à jour des controles RCP et Radar
            if (mFunctionality.isRtm9431_30() || mModuleForm.IsStandAlone)
            {
                // In stand-alone mode all four flags stay false.
                bool radarSynchronizer = false;
                bool radarTransmitter = false;
                bool radarSynchronizerAntennaController = false;
                bool dualChannelSampler = false;

                //En Stand Alone il est toujours à false
                if (!mModuleForm.IsStandAlone)
                {
                    ((LVRtmFunctionality)mFunctionality).Controller.VerifyConnectedUSBDevice();
                    // radarSynchronizer is true only when RTM9635 is among the cards found.
                    if (mFunctionality.CardsRequiredFound.Contains(Cards.RTM9635))
                        radarSynchronizer = true;

                    if (((LVRtmFunctionality)mFunctionality).Controller.RadarTransmitter != null)
                        radarTransmitter = true;

                    if (((LVRtmFunctionality)mFunctionality).Controller.DualChannelSampler != null)
                        dualChannelSampler = true;

                    if (((LVRtmFunctionality)mFunctionality).Controller.RadarSychronizerAntennaController != null)
                        radarSynchronizerAntennaController = true;
                }


                // Settings are written first, then the four device flags are passed on, then the
                // remote device settings are initialized.
                mModuleForm.WriteSettings();
                mModuleForm.InitializeRemoteControlParameter(radarSynchronizer, radarTransmitter, radarSynchronizerAntennaController, dualChannelSampler);
                mModuleForm.InitializeRemoteDeviceSettings();
            }

            // The same connection string is shown again by the handler when the state becomes
            // SuccessfullyConnected.
            string connectionString = ((RadarCommon.LVRtsSettings)RadarApp.GetApp().Settings)[RadarCommon.LVRtsSettings.Setting.ConnectionString].ToString();
            mModuleForm.SetStatusBarText(ConnectionMode, connectionString);

            mControls.Add(mModuleForm);

            #region Verifier si besoin de demarrer le thread de verif du remote control

            if (!mModuleForm.IsStandAlone)
            {
                // The reading thread starts only in communication mode and only when the form
                // reports a synchronizer, transmitter or dual channel sampler; an antenna
                // controller alone does not start it.
                if(mModuleForm.RadarSynchronizer || mModuleForm.RadarTransmitter || mModuleForm.DualChannelSampler)
                    mModuleForm.StartThreadReadRemoteControl();
                 
            }

            #endregion
            // Always returns 0; a missing connection surfaces instead as CloseAppRequest thrown
            // from InitializeAcq.
            return 0;
        }

        protected override void InitializeAcq()
        {
            // Constructor arguments are passed as an object array: the analog operation and 9000.
            mAcqFactory = new RtsAcqFactory(new object[] { RtsOperation.Analogic, 9000 });

            // In stand-alone mode the functionality is built with an extra true argument.
            if(ConnectionMode  == ModuleConnectionMode.StandAlone)
                mFunctionality = new LVAprFunctionality(mAcqFactory, true);
            else
                mFunctionality = new LVAprFunctionality(mAcqFactory);


            // Throwing here stops Initialize before any form is created.
            if (mFunctionality.ConnectionState == ConnectionState.NoConnectionAvailable)
                throw new CloseAppRequest();

            // With no card required or connected, the module falls back to StandAlone and records
            // RTM9635 as found; other states leave ConnectionMode unchanged.
            if (mFunctionality.ConnectionState == ConnectionState.NoCardRequired || mFunctionality.ConnectionState == ConnectionState.NoCardConnected)
            {
                ConnectionMode = ModuleConnectionMode.StandAlone;
                mFunctionality.CardsRequiredFound.Add(Cards.RTM9635);
            }

            if (mFunctionality.ConnectionState == ConnectionState.SuccessfullyConnected)
                ConnectionMode = ModuleConnectionMode.Communication;

            // The handler is attached before Start, so state changes raised from then on reach it.
            mFunctionality.ConnectionStateChanged += new EventHandler(LVRtsAprModule_ConnectionStateChanged);

            mFunctionality.Start();
            ((LVAprFunctionality)mFunctionality).RequestMainForm += new LVRtmFunctionality.RequestMainFormHandler(OnRequestMainForm);
        }

        /// <summary>
        /// Création des objets distants sur le serveur.
        /// </summary>
        /// <param name="knownInstrumentName">Nom du KnownInstrument qui requiert l'objet distant. Si la création de l'objet réussit,
        /// l'objet sera ajouté à RemoteObjects de ce KnownInstrument.</param>
        /// <param name="types">Tableau Type[] dont les éléments de type Type, correspondent aux types des objets distants devant être
        /// créés. Le premier élément sera celui demandé explicitement. Les autres objets seront créés en cascade, en suivant l'ordre
        /// établi dans le tableau.</param>

        protected override void InitRemotingRelationship(System.Type[] types, string knownInstrumentName, string channelUri)
        {               

            // All remote objects below are created through this proxy to the factory at
            // channelUri.
            IFactory iFactory = (IFactory)RemotingServices.Connect(
                typeof(IFactory), channelUri);

            // nbTry counts attempts for the current type only; i advances and nbTry resets only
            // after a non-null object is stored.
            int nbTry = 0;
            for (int i = 0; i < types.Length; )
            {
                try
                {
                    //Il faut catcher l'exception si le TcpProxy n'est pas prêt (simple solution)
                    nbTry += 1;
                    // The 30th attempt breaks out of the whole loop, so at most 29 CreateInstance
                    // calls are made per type and any later types are not created.
                    if (nbTry == 30)
                    {
                        Trace.WriteLine("Impossible d'obtenir une instance du type remote " + types[i].FullName);
                        break;
                    }
                    object remoteObject = iFactory.CreateInstance(types[i], null);

                    if (remoteObject != null)
                    {
                        if (remoteObject is IInstrument)
                        {
                            ((IInstrument)remoteObject).Closing += new InstrumentClosingHandler(mInstrumentEventSink.OnInstrumentClosing);
                            ((IInstrument)remoteObject).Loaded += new InstrumentLoadedHandler(mInstrumentEventSink.OnInstrumentLoaded);
                        }
                        // The object joins the named known instrument's RemoteObjects, which
                        // Dispose later scans.
                        mKnownInstruments[knownInstrumentName].RemoteObjects.Add(remoteObject);
                        i++;
                        nbTry = 0;
                    }
                    else
                    {
                        // A null result waits 20 ms on attempts 1 to 17 and 2000 ms on attempts 18
                        // to 29; for example attempt 18 already waits two seconds.
                        if (nbTry < 18)
                            Thread.Sleep(20);
                        else
                            Thread.Sleep(2000);
                    }

                }
                catch (Exception ex)
                {
                    // Each exception sets mWaitForLoadedEvent, and the retry follows at once
                    // without any sleep.
                    mWaitForLoadedEvent.Set();
                    Trace.WriteLine(knownInstrumentName + " : échec de la tentative " + nbTry.ToString() + " pour la création du type " + types[i].FullName + " : " + ex.Message);
                }

            }
            // The flag is cleared whether every type was created or the loop gave up.
            mRemotingInitializationInProgress = false;
        }

        /// <summary>
        /// NoCardConnected switches the form to stand-alone with an empty status text,
        /// SuccessfullyConnected shows the connection string, and other states are ignored; the
        /// ThreadSafe setters are used here, while Initialize uses the plain one.
        /// </summary>
        private void LVRtsAprModule_ConnectionStateChanged(object sender, EventArgs e)
        {
            if (mFunctionality.ConnectionState == ConnectionState.NoCardConnected)
            {
                mModuleForm.SetStatusBarTextThreadSafe(ModuleConnectionMode.StandAlone, "");
                mModuleForm.IsStandAlone = true;
            }
            else if (mFunctionality.ConnectionState == ConnectionState.SuccessfullyConnected)
            {
                string connectionString = ((RadarCommon.LVRtsSettings)RadarApp.GetApp().Settings)[RadarCommon.LVRtsSettings.Setting.ConnectionString].ToString();
                mModuleForm.SetStatusBarTextThreadSafe(ModuleConnectionMode.Communication, connectionString);
            }
        }
    }
}
