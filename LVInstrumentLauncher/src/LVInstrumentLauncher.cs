/*
 * Hosts one instrument in its own process, with the instrument loaded from an assembly named on
 * the command line. Main loads that assembly, finds the instrument type by its full name and the
 * first type implementing IFactory, then opens a TCP remoting channel on a port fixed per
 * instrument type and publishes that factory as a singleton. It then gets a proxy to the
 * acquisition server's factory at the given URI, builds the instrument with that proxy and the
 * parent handle, and runs the instrument's main form.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Services;
using System.Windows.Forms;
using System.Diagnostics;

namespace RaltaLia.Instruments
{
    class LVInstrumentLauncher
    {
        /// <summary>
        /// Hosts one instrument: args are the instrument's assembly, its type's full name, the
        /// acquisition server's URI and the parent window handle (decimal, optional).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Assembly a = Assembly.LoadFrom(args[0]);
            // If no type has that full name this is null, and InitRemoteService then throws when
            // it reads FullName.
            Type instrumentType = GetInstrumentType(args[1], a);
            InitRemoteService(instrumentType, GetInstrumentFactoryType(a));
            RaltaLia.AcqInterfaces.IFactory acqFactory = (RaltaLia.AcqInterfaces.IFactory)Activator.GetObject(typeof(RaltaLia.AcqInterfaces.IFactory), args[2]);
            // The instrument type must derive from LVApp and have a constructor taking (IFactory,
            // string); a missing handle argument becomes an empty string.
            LVApp instrument = (LVApp)Activator.CreateInstance(instrumentType, acqFactory, args.Length > 3 ? args[3] : "");
            Application.Run(instrument.MainForm);
        }

        private static Type GetInstrumentType(string instrumentTypeName, Assembly a)
        {
        Type instrumentType = null;
        Type[] types;

        // GetTypes throws ReflectionTypeLoadException when some type's dependency cannot load; the
        // handler only traces a hint and rethrows.
        try
        {
            types = a.GetTypes();
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.WriteLine("Un type n'est pas trouve? Vérifiez si DirectX est installé.");
            throw ex;
        }

        foreach (Type t in types)
            {
                // Exact, case-sensitive match on the namespace-qualified name; the first match
                // wins.
                if (t.FullName == instrumentTypeName)
                {
                    instrumentType = t;
                    break;
                }
            }

            return instrumentType;
        }

        private static Type GetInstrumentFactoryType(Assembly a)
        {
            Type instrumentFactoryType = null;

            Type[] types = a.GetTypes();

            foreach (Type t in types)
            {
                // Takes the first type in GetTypes order that is assignable to IFactory; with
                // none, the result is null and service registration fails.
                if (typeof(RaltaLia.AcqInterfaces.IFactory).IsAssignableFrom(t))
                {
                    instrumentFactoryType = t;
                    break;
                }
            }

            return instrumentFactoryType;
        }

        private static void InitRemoteService(Type instrumentType, Type instrumentFactoryType)
        {
            String channelName = instrumentType.FullName + ".Channel";
            int port = 0;
            
            // Each supported instrument listens on its own fixed port; the Analogic and RPAA
            // displays share 9010, so only one of them can bind it at a time.
            switch (instrumentType.FullName)
            {
                case "RaltaLia.SyriLio.LVDataMonitor.LVDataMonitor":
                    port = 9005;
                    break;
                case "RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplayAnalogic":
                case "RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplayRPAA":
                    port = 9010;
                    break;
                case "RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplayDigital":
                    port = 9015;
                    break;
                case "RaltaLia.SyriLio.LVRadarDisplay.LVRadarDisplayTracking":
                    port = 9280;
                    break;
                default:
                    throw new Exception("Impossible de créer un canal pour l'instrument " + instrumentType.FullName);
            }

            IDictionary props = new Hashtable();
            props["name"] = channelName;
            props["port"] = port;
            // Makes the TCP channel refuse connections from other machines.
            props["rejectRemoteRequests"] = true;
            BinaryServerFormatterSinkProvider serverProv = new BinaryServerFormatterSinkProvider();
            serverProv.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
            ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Tcp.TcpChannel(props, new BinaryClientFormatterSinkProvider(), serverProv), false);
            // One shared factory instance answers every client at the URI "<factory class
            // name>.rem" on this channel.
            RemotingConfiguration.RegisterWellKnownServiceType(instrumentFactoryType, instrumentFactoryType.Name + ".rem", WellKnownObjectMode.Singleton);
        }
    }
}
