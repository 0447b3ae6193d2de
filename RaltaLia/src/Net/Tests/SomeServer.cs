using System;
using System.Net;
using System.Net.Sockets;

using RaltaLia.Net;

namespace RaltaLia.Net.Tests
{
    public class SomeServer
    {
        #region Variables membres

        LVTcpServer mTcpServer;

        #endregion

        #region Constructeurs

        public SomeServer()
        {
            mTcpServer = new LVTcpServer( 10,
                                            new ReceiveHandler(OnReceiveData),
                                            new ConnectionRequestHandler(OnConnectionRequest),
                                            new ErrorHandler(OnError));
        }
        #endregion

        public IPEndPoint[] Clients
        {
            get
            {
             return mTcpServer.Clients;
            }
        }
        #region MÃ©thodes

        public void Send(IPEndPoint[] clients, string message)
        {
            mTcpServer.Send(clients, System.Text.Encoding.ASCII.GetBytes(message.ToCharArray()));
        }
        
        public void Start()
        {
            mTcpServer.Start("127.0.0.1", 666);
        }

        public void Stop()
        {
            mTcpServer.Stop();
        }
        #endregion

        #region Gestion des Ã©vÃ©nements
        /// <summary>
        /// Prints the server's ClientCount at the moment of the request and uses nothing from the
        /// requesting socket.
        /// </summary>
        private void OnConnectionRequest(Socket sender)
        {
            Console.WriteLine("{0} client(s) request(s)", mTcpServer.ClientCount);
        }

        private void OnError(LVTcpBase sender, Exception e)
        {
            Console.WriteLine(e.Message);
        }

        private void OnReceiveData(LVTcpBase sender, LVTcpClientArgs e)
        {
            string txt = String.Format("Server received : {0}", new string(System.Text.Encoding.ASCII.GetChars(e.DataBuffer)));
            Console.WriteLine(txt);
        }
        #endregion
    }
}
