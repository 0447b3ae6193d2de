/*
 * Runs the acquisition server in a separate AppDomain through RtsAcqFactory, published over TCP
 * remoting on a free loopback port, and reaches its IFactory from the test's domain. Through that
 * factory the test connects an IRtmController to the RtmBox, writes MonitorRefreshData via IIo,
 * and reads the box memory at the address the parameter provider gives. Two LVAcqClient threads
 * then share one initializer and one update callback. The test waits up to ten seconds for both
 * frame kinds and checks their content.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.BeldaVia.Data;

namespace RaltaLia.SyriLio.BeldaVia.Tests
{
    /// <summary>
    /// A client reaches the acquisition server (own application domain) over TCP remoting, writes a
    /// parameter to the RTM stand-in through IIo and receives decoded frames through LVAcqClient.
    /// </summary>
    [TestClass]
    public class LVRtsAcqRemotingTest
    {
        /// <summary>
        /// Binding to port 0 lets the system choose a free port, which is read from the endpoint;
        /// the listener is stopped at once so the port can be bound again by the server.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [TestMethod]
        public void ClientWritesParameterAndReceivesFrames()
        {
            RtmBox.RtmBox box = new RtmBox.RtmBox();
            box.Start(LV9431_10Controller.RTM_PORT);
            try
            {
                int port = FreePort();
                AppDomainSetup setup = new AppDomainSetup();
                setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
                // The constructor arguments are a single object[] holding the operation mode and
                // the port that RtsAcqFactory publishes on.
                AppDomain.CreateDomain("LVRtsAcq", null, setup).CreateInstanceAndUnwrap("LVRtsAcq", typeof(RtsAcqFactory).FullName,
                    false, 0, null, new object[] { new object[] { RtsOperation.Digital, port } }, null, null);
                // A client channel is registered before Activator.GetObject so that a proxy for
                // the tcp URL can be returned.
                ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                IFactory factory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:" + port + "/LVRtsAcq.rem");

                IRtmController rtm = (IRtmController)factory.CreateInstance(typeof(IRtmController), null);
                rtm.Connect("127.0.0.1");
                // The assertion below reads the box at GetParamAddress for the same parameter, so
                // it follows whatever address the provider derives from these three values.
                LVRtsDprParameterInfoProvider infoProvider = new LVRtsDprParameterInfoProvider(new ulong[] { 0x80000000, 0x80000480, 0x80000B00 });
                IIo io = (IIo)factory.GetInstanceOf(typeof(IIo));
                io.SetParameterInfoProvider(infoProvider);
                io.Write(Data.Dpr.RtmParameter.MonitorRefreshData, 1u);
                Assert.AreEqual(1u, box.Memory[infoProvider.GetParamAddress((int)Data.Dpr.RtmParameter.MonitorRefreshData)]);

                // A second free port is requested for the acquisition data stream.
                rtm.OpenAcqPort(FreePort());
                LVPpiData ppi = null;
                ScopeData scope = null;
                ManualResetEvent received = new ManualResetEvent(false);
                // Each client runs initialize on its own thread, and the thread name chooses the
                // frame type: "PPI" gives LVPpiData, and any other name gives ScopeData.
                InitializeAcq initialize = () =>
                {
                    IBasicAcqDataProvider provider = (IBasicAcqDataProvider)factory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
                    provider.InitDataReception(Thread.CurrentThread.Name == "PPI" ? typeof(LVPpiData) : typeof(ScopeData), 8);
                    return provider;
                };
                // Keeps the latest frame of each type; the ?? keeps the earlier one when a frame
                // is of the other type. The event is set only once both types have been seen, by
                // whichever thread delivers the second.
                UpdateData update = data =>
                {
                    foreach (LVAcqData frame in data)
                    {
                        ppi = frame as LVPpiData ?? ppi;
                        scope = frame as ScopeData ?? scope;
                    }
                    if (ppi != null && scope != null)
                        received.Set();
                };
                LVAcqClient ppiClient = new LVAcqClient("PPI", initialize, update);
                LVAcqClient scopeClient = new LVAcqClient("Scope", initialize, update);
                ppiClient.ResumeThread();
                scopeClient.ResumeThread();
                // WaitOne returns false after 10000 ms if both frame kinds have not arrived.
                Assert.IsTrue(received.WaitOne(10000), "No frame received");
                ppiClient.StopThread();
                scopeClient.StopThread();

                // The stand-in puts a target in samples 30 to 33 of every PPI line.
                Assert.IsTrue(ppi[31] >= 200);
                Assert.AreEqual(601, scope.Channel1.Length);
                ((IDisposable)factory).Dispose();
            }
            finally
            {
                // Stops the box even when an assertion above fails.
                box.Stop();
            }
        }
    }
}
