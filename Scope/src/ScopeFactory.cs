/*
 * Acts as the remote entry point that hands out scope objects. CreateInstance chooses by the
 * requested interface's short name: it returns the running Scope for IInstrument, or a new
 * ScopeFormProxy around its main form for IWindowsFormProxy, and it throws for any other name.
 */
using System;
using System.Collections;
using System.Diagnostics;

using System.Windows.Forms;

using RaltaLia.AcqInterfaces;

namespace RaltaLia.Instruments.Scope
{
    /// <summary>
    /// Summary description for ScopeFactory.
    /// </summary>
    public sealed class ScopeFactory : MarshalByRefObject, IFactory
    {
        private Hashtable mRemoteObjects = new Hashtable();

        #region Constructeurs et finaliseur

        public ScopeFactory()
        {
            Trace.WriteLine("Création d'une instance de " + GetType().FullName);
        }
        #endregion

        #region Implémentation des membres de IFactory
        public object CreateInstance(Type interfaceType, object[] args)
        {
            // Name drops the namespace, so any interface named IInstrument or IWindowsFormProxy
            // matches wherever it is declared; args is never read.
            string type = interfaceType.Name;
            object objectInstance = null;

            switch (type)
            {
                case "IInstrument":
                    {
                        objectInstance = (Scope)LVApp.GetApp(typeof(Scope));
                        break;
                    }
                case "IWindowsFormProxy":
                    {
                        Form f = Scope.GetApp().MainForm;
                        if (f != null)
                        {
                            // Each call wraps the form in a fresh proxy; when the form is null the
                            // method returns null instead of throwing.
                            objectInstance = new ScopeFormProxy(f);
                        }
                        break;
                    }
                default:
                    {
                        throw new Exception("Le type " + interfaceType.FullName + " n'est pas connu de " + GetType().FullName);
                    }
            }
            return objectInstance;
        }

        public object GetInstanceOf(Type type)
        {
            throw new NotImplementedException();
        }

        public object CreateMultiInstance(Type interfaceType, int index, object[] args)
        {
            throw new Exception("Not implemented");
        }

        public object GetMultiInstanceOf(Type type, int index)
        {
            throw new Exception("Not implemented");
        }

        public int GetNbInstance(Type type)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null lease keeps the singleton factory alive for as long as the process runs, so
        /// remote clients never lose it to lease expiry.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        public void RemoveInstance(Type type, int index)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
