using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace RaltaLia.SyriLio.BeldaVia
{
    /// <summary>
    /// Factory d'acquisition.  Cette factory est utilisée pour instancier les autres composantes
    /// faisant partie de l'acquisition sur le module RTS.
    /// </summary>
    public sealed class RtsAcqFactory : MarshalByRefObject, IFactory, IDisposable
    {
        //Sera définit en passant le type d'opération en arg au constructeur
        private static RtsOperation mCurrentRtsOperation;

        private static int mNumInstances = 0;

        #region Properties

        /// <summary>
        ///  Obtient le nom de la composante.
        /// </summary>
        public string ComponentName
        {
            get { return AppDomain.CurrentDomain.FriendlyName; }
        }

        private static Hashtable mRemoteObjects = new Hashtable();

        #endregion Properties

        #region Constructeurs

        /// <summary>
        /// Constructeur de la classe.
        /// L'appel du constructeur par défaut exige que IRtmController soit créé
        /// avant les autres instances.
        /// </summary>
        public RtsAcqFactory()
            : this(null)
        {

        }

        /// <summary>
        /// Constructeur de la classe.
        /// </summary>
        /// <param name="initParams">
        /// Liste d'arguments qui doit contenir un paramètre du type RtsOperation et un paramètre
        /// numérique représentant le port utilisé pour la communication TCP avec le client local du module RTS.
        /// </param>
        public RtsAcqFactory(object[] initParams)
        {
            // Les valeurs par défaut
            int port = 9000;

            if (initParams != null)
            {
                if (initParams[0] is RtsOperation)
                    mCurrentRtsOperation = (RtsOperation)initParams[0];

                if (initParams[1] is int)
                    port = (int)initParams[1];
            }

            if (mNumInstances == 0)
            {
                try
                {
                    TcpChannel serveurChannel = new TcpChannel(port);
                    ChannelServices.RegisterChannel(serveurChannel, false);
                    RemotingConfiguration.RegisterWellKnownServiceType(
                        typeof(RtsAcqFactory),
                        "LVRtsAcq.rem", WellKnownObjectMode.Singleton);
                    mNumInstances++;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        #endregion Constructeurs

        #region Methodes

        public int GetNbInstance(Type type)
        {
            throw new NotImplementedException();
        }

        public object CreateInstance(Type interfaceType, object[] args)
        {
            Type[] lTypes = this.GetType().Assembly.GetTypes();
            //Parcours des types contenus dans l'assembly
            String lTypeName = String.Empty;
            String lAssemblyName = this.GetType().Assembly.GetName().Name;
            if (interfaceType == null)
                throw new Exception("interfaceType null");

            if (interfaceType.IsInterface)
            {
                foreach (Type lType in lTypes)
                {
                    if (interfaceType.IsAssignableFrom(lType))
                    {
                        lTypeName = lType.FullName;
                        break;
                    }
                }
            }
            else
            {
                foreach (Type lType in lTypes)
                {
                    if (interfaceType == lType)
                    {
                        lTypeName = lType.FullName;
                        break;
                    }
                }
            }

            if (lTypeName == String.Empty
                && this.GetType().Assembly != interfaceType.Assembly)
            {
                lTypes = interfaceType.Assembly.GetTypes();
                lAssemblyName = interfaceType.Assembly.GetName().Name;
                foreach (Type lType in lTypes)
                {
                    if (interfaceType.IsAssignableFrom(lType) && !lType.IsInterface)
                    {
                        lTypeName = lType.FullName;
                        break;
                    }
                }
            }

            //Crée selon l'objet demandé
            //RtmController est le seul a accepter 1 instance de IController, on le traite donc à part.
            //Les autres composantes qui l'utilisent (ex: DataAcquisition) auront elles même une instance de IController
            //qui renverra l'instance non remote du Rtm.
            if (lTypeName.Equals("RaltaLia.Acq.Rtm.LV9431_10Controller")
                || lTypeName.Equals("RaltaLia.Acq.Rtm.LV9431_20Controller"))
            {
                IObjectHandle rtm = null;
                rtm = (IObjectHandle)mRemoteObjects[interfaceType];
                if (rtm == null)
                {
                    rtm = AppDomain.CurrentDomain.CreateInstance(lAssemblyName, lTypeName); //Crée une nouvelle instance de RTM
                    //Si le rtm vient d'être créé, on l'ajoute à la hashtable sous toutes ses interfaces publiques.

                    mRemoteObjects.Add(typeof(IBufferController), rtm);
                    mRemoteObjects.Add(typeof(IIo), rtm);
                    mRemoteObjects.Add(typeof(IRtmController), rtm);
                    mRemoteObjects.Add(typeof(IController), rtm);
                }
                else if (typeof(IController).IsAssignableFrom(interfaceType))
                {
                    throw new Exception("Impossible d'obtenir une deuxième référence sur IRtmController.");
                }

                return rtm.Unwrap();
            }
            else if(lTypeName.Equals("RaltaLia.Radar.Chirp.ChirpController"))
            {
                IObjectHandle chirp = null;
                chirp = (IObjectHandle)mRemoteObjects[interfaceType];
                if (chirp == null)
                {
                    chirp = AppDomain.CurrentDomain.CreateInstance(lAssemblyName, lTypeName); //Crée une nouvelle instance du chirp
                    //Si le chirp vient d'être créé, on l'ajoute à la hashtable.

                    mRemoteObjects.Add(typeof(IChirpController), chirp);
                }
                else if (typeof(IController).IsAssignableFrom(interfaceType))
                {
                    throw new Exception("Impossible d'obtenir une deuxième référence sur IRtmController.");
                }

                return chirp.Unwrap();
            }
            else
            {
                //Si `interfaceType` est implémenté dans l'assembly courant, définit une instance de l'implémentation
                //Sinon, définit une instance de l'implementation contenu dans l'assembly de `interfaceType`.
                IObjectHandle controller = AppDomain.CurrentDomain.CreateInstance(lAssemblyName, lTypeName, true,
                    System.Reflection.BindingFlags.Default, null, new object[] { this }, null, null);

                if (!typeof(IAcqDataProvider).IsAssignableFrom(interfaceType))
                    mRemoteObjects.Add(interfaceType, controller);

                return controller.Unwrap();
            }
        }

        public void Dispose()
        {
            //Dispose les instances de IController de la table
            foreach (IObjectHandle o in mRemoteObjects.Values)
            {
                if (o != null)
                {
                    object obj = o.Unwrap();    //Obtient la référence de l'objet.
                    if (obj.GetType().GetInterfaces().Contains(typeof(IController)))
                        ((IController)obj).Dispose();
                }
            }
            mRemoteObjects.Clear();
        }

        public object GetInstanceOf(Type type)
        {
            IObjectHandle rtm = (IObjectHandle)mRemoteObjects[type];
            if (rtm != null)
                return rtm.Unwrap();
            return null;
        }

        public object CreateMultiInstance(Type interfaceType, int index, object[] args)
        {
            throw new NotImplementedException();
        }

        public object GetMultiInstanceOf(Type type, int index)
        {
            throw new NotImplementedException();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public override string ToString()
        {
            return AppDomain.CurrentDomain.FriendlyName + ": " + this.GetType().FullName;
        }

        public void RemoveInstance(Type type, int index)
        {
            throw new NotImplementedException();
        }

        #endregion Methodes
    }
}
