/*
 * Wraps an LVTcpClient as a named console test client. The constructor builds it with a 4096-byte
 * buffer and hooks receive, error, connect and disconnect handlers, and then Connect, Send and
 * Disconnect pass straight through to it. Outgoing text is prefixed with the client's name and
 * ASCII-encoded. Incoming bytes are cut to the reported count and decoded as ASCII before
 * printing. The port matches the one SomeServer.Start listens on, so the two classes pair up.
 */
using System;

using RaltaLia.Net;

namespace RaltaLia.Net.Tests
{
    public class SomeClient
    {
        #region Variables membres
        
        private const int BUFFER_SIZE = 4096;
        private const int LISTEN_TO_PORT = 666;
        LVTcpClient mTcpClient;
        string mName;

        #endregion

        #region Constructeurs

        public SomeClient(string name)
        {
            mName = name;
            // The receive and error callbacks are passed into the constructor, so they are in
            // place before any Connect call.
            mTcpClient = new LVTcpClient(BUFFER_SIZE,
                                             new ReceiveHandler(OnReceiveData),
                                             new ErrorHandler(OnError));
            mTcpClient.Connected    += new EventHandler(OnConnect);
            mTcpClient.Disconnected += new EventHandler(OnDisconnect);
        }
        #endregion

        #region MÃ©thodes

        public void Connect(string hostIp)
        {
            Console.WriteLine("{0} is connecting to : {1}:{2}", mName, hostIp, LISTEN_TO_PORT);
            mTcpClient.Connect(hostIp, LISTEN_TO_PORT);
        }

        public void Disconnect()
        {
            mTcpClient.Disconnect();
        }

        public void Send(string message)
        {
            string txt = String.Format("Client '{0}' says: {1}", mName, message);
            // Encoding.ASCII turns any non-ASCII character into '?', so a name or message with
            // accented letters arrives with question marks in their place.
            mTcpClient.Send(System.Text.Encoding.ASCII.GetBytes(txt.ToCharArray()));
        }
        #endregion

        #region Gestion des Ã©vÃ©nements
        private void OnConnect(object sender, EventArgs e)
        {
            Console.WriteLine("{0} is successfully connected to : {1}", mName, ((LVTcpClient)sender).RemoteEndPoint);
        }

        private void OnDisconnect(object sender, EventArgs e)
        {
            Console.WriteLine("{0} closed his connection.", mName);
        }

        private void OnError(LVTcpBase sender, Exception e)
        {
            Console.WriteLine(e.Message);
        }

        private void OnReceiveData(LVTcpBase sender, LVTcpClientArgs e)
        {
            // Only the first ByteCount bytes of DataBuffer are copied, so nothing past that count
            // gets decoded. For example, with ByteCount 5, a 5-character string is printed.
            byte[] buff = new byte[e.ByteCount];
            Array.Copy(e.DataBuffer, 0, buff, 0, e.ByteCount);
            Console.Write("Client '{0}' received: {1}", mName, new string(System.Text.Encoding.ASCII.GetChars(buff)));
        }
        #endregion
    }
}
