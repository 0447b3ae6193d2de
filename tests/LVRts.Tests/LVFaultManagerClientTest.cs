/*
 * Runs a fault manager server and its client over .NET Remoting on loopback, and checks the
 * connection notice and one fault-state update. The server uses a TCP channel on a free port with
 * the full type filter level, which remoting needs to pass object references such as the client's
 * callback. The client is created, left alone for half a second and only then subscribed, and the
 * test waits up to five seconds for each event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using FaultManager;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.LVFaultManager.Server;

namespace RaltaLia.LVRts.Tests
{
    [TestClass]
    public class LVFaultManagerClientTest
    {
        /// <summary>
        /// The client registers with the fault manager, tells a station listening after the client
        /// was made that it is connected, and receives the fault states the fault manager sets.
        /// </summary>
        [TestMethod]
        public void ConnectsAndReceivesFaultStates()
        {
            // Binding to port 0 lets the system choose a free port, and the listener is stopped at
            // once so the remoting channel can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ChannelServices.RegisterChannel(new TcpServerChannel(new Hashtable { { "name", "FaultManagerTest" }, { "port", port }, { "bindTo", "127.0.0.1" } },
                new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full }), false);
            FaultManagerServer server = new FaultManagerServer();
            RemotingServices.Marshal(server, "LVFaultManager.rem");

            LVFaultManagerClient client = new LVFaultManagerClient("127.0.0.1", port, true, new ContractVersion { Major = 1 });
            ManualResetEvent connected = new ManualResetEvent(false), received = new ManualResetEvent(false);
            Thread.Sleep(500); // the station's window is built after the client
            client.ConnectionStateChanged += (sender, e) => connected.Set();
            FaultStates states = null;
            client.Callback.ReceivedFaultStates += (sender, e) => { states = e.Faults; received.Set(); };
            // The connection must show both through the event and through ConnectedFaultMan.
            Assert.IsTrue(connected.WaitOne(5000) && client.ConnectedFaultMan);

            // The server pushes one state under the key "Mti;checkBox1", and the callback must
            // deliver it with the same value.
            server.SetStates(new FaultStates { States = new[] { new KeyValuePair<string, State>("Mti;checkBox1", State.Active) } });
            Assert.IsTrue(received.WaitOne(5000));
            Assert.AreEqual(State.Active, states.States[0].Value);
            client.Dispose();
        }
    }
}
