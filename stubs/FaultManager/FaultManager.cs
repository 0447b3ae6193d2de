// Stand-in for the fault manager server (another program of the product, on the instructor's PC):
// stations (the trainer programs) register with it over .NET Remoting and send the faults they
// offer; lines typed on its console set fault states ("<fault id> Active|InActive|...") and send
// them to every station.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using RaltaLia.LVFaultManager.Server;

namespace FaultManager
{
    public class FaultManagerServer : MarshalByRefObject, ILVFaultManager
    {
        private readonly List<LVFaultManagerCallback> mStations = new List<LVFaultManagerCallback>();

        /// <summary>Serves contract 1.x.</summary>
        public bool Register(ContractVersion version, LVFaultManagerCallback callback)
        {
            lock (mStations)
                if (version.Major == 1 && !mStations.Exists(station => ReferenceEquals(station, callback)))
                {
                    mStations.Add(callback);
                    Console.WriteLine("Station registered");
                }
            return version.Major == 1;
        }

        public void SetFaults(LVFaultManagerCallback callback, FaultList faults)
        {
            foreach (FaultGroup group in faults.FaultGroups)
                foreach (Fault fault in group.Faults)
                    Console.WriteLine(fault.Id + " " + fault.State);
        }

        /// <summary>
        /// Sends the states to every station; a station gone is dropped. Stations are told apart by
        /// reference: Equals on a proxy would call the station, gone or not.
        /// </summary>
        public void SetStates(FaultStates states)
        {
            lock (mStations)
                for (int i = mStations.Count - 1; i >= 0; i--)
                    try { mStations[i].SetFaultStates(states); }
                    catch (Exception) { mStations.RemoveAt(i); }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Args: [port (8002)]; listens on 127.0.0.1.</summary>
        public static void Main(string[] args)
        {
            Hashtable properties = new Hashtable { { "port", args.Length > 0 ? int.Parse(args[0]) : 8002 }, { "bindTo", "127.0.0.1" } };
            ChannelServices.RegisterChannel(new TcpChannel(properties, null, new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full }), false);
            FaultManagerServer server = new FaultManagerServer();
            RemotingServices.Marshal(server, "LVFaultManager.rem");
            Console.WriteLine("Fault manager stand-in on 127.0.0.1:" + properties["port"]);
            for (string line; (line = Console.ReadLine()) != null;)
            {
                string[] words = line.Split(' ');
                if (words.Length == 2 && Enum.TryParse(words[1], out State state))
                    server.SetStates(new FaultStates { States = new[] { new KeyValuePair<string, State>(words[0], state) } });
            }
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
