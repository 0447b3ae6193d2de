/*
 * Serves remote requests for instrument objects. CreateInstance maps the requested interface
 * either to the running LVOScope application or to a new form proxy around its main form, and
 * throws for any other interface. The factory is published as a remoting singleton, so all clients
 * share it.
 */
namespace RaltaLia.Instruments.LVOScope
{
    using RaltaLia.AcqInterfaces;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Windows.Forms;

    public sealed class LVOScopeFactory : MarshalByRefObject, RaltaLia.AcqInterfaces.IFactory
    {
        private Hashtable mRemoteObjects = new Hashtable();

        public LVOScopeFactory()
        {
            Trace.WriteLine("Création d'une instance de " + base.GetType().FullName);
        }

        public object CreateInstance(Type interfaceType, object[] args)
        {
            object instance = null;
            string name = interfaceType.Name;
            // Matches on the simple type name only, so an interface named IInstrument or
            // IWindowsFormProxy from any namespace is accepted.
            switch (name)
            {
                case "IInstrument":
                    instance = LVOScope.GetApp();
                    break;
                // Each call wraps the main form in a fresh proxy; when the form is null the result
                // is null rather than an exception.
                case "IWindowsFormProxy":
                    Form oWindow = LVOScope.GetApp().MainForm;
                    if (oWindow != null)
                    {
                        instance = new LVOScopeFormProxy(oWindow);
                    }
                    break;
                default:
                    throw new Exception(string.Concat(new object[] { "Le type ", interfaceType.FullName, " n'est pas connu de ", base.GetType().FullName }));
            }
            return instance;
        }

        public object GetInstanceOf(Type type)
        {
            throw new NotImplementedException();
        }

        public object CreateMultiInstance(Type interfaceType, int index, object[] args)
        {
            throw new NotImplementedException();
        }

        public object GetMultiInstanceOf(Type type, int index)
        {
            throw new NotImplementedException();
        }

        public int GetNbInstance(Type type)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A null lease keeps the singleton alive for the life of the process instead of letting it
        /// expire after the default remoting idle time.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void RemoveInstance(Type type, int index)
        {
            throw new NotImplementedException();
        }
    }
}
