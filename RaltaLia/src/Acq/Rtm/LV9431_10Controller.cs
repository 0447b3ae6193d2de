using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RaltaLia.Acq.Rtm
{
    /// <summary>
    /// Controller of the LV9431-10 RTM. Commands go over TCP to the RTM command port, little-endian:
    /// a command byte, its arguments, then the RTM reply. The RTM sends its frames to the acquisition
    /// port as [int tag = LVAcqDataType][int length][bytes]; each frame goes to the buffers of its tag.
    /// </summary>
    public class LV9431_10Controller : MarshalByRefObject, IRtmController, IIo, IBufferController, IController
    {
        /// <summary>
        /// TCP port of the RTM command channel.
        /// </summary>
        public const int RTM_PORT = 8094;

        private TcpClient mClient;
        private BinaryReader mReader;
        private BinaryWriter mWriter;
        private TcpListener mAcqListener;
        private TcpClient mAcqClient;
        private LVAcqDataVirtualBuffer mBuffers = new LVAcqDataVirtualBuffer();
        private LVRtmParameterInfoProvider mInfoProvider;

        public bool IsConnected
        {
            get { return mClient != null; }
        }

        /// <summary>
        /// False: errors come back as LVRtmException from the calls, and a dropped acquisition link
        /// raises ConnectionError.
        /// </summary>
        public bool EventDrivenException
        {
            get { return false; }
        }

        /// <summary>Raised (on the acquisition thread) when the RTM drops the acquisition link.</summary>
        public event EventHandler<LVRtmExcpetionEventArgs> ConnectionError;

        /// <summary>Device ids of the USB devices on the RTM (set by VerifyConnectedUSBDevice), null when absent.</summary>
        public string RadarTransmitter { get; private set; }
        public string DualChannelSampler { get; private set; }
        public string RadarSychronizerAntennaController { get; private set; }

        /// <summary>
        /// Connects to the RTM at <paramref name="ip"/> if needed and compares its identity
        /// (processor, processor id, FPGA model) with the expected one.
        /// </summary>
        public ValidationResult ValidateRTM(string ip, string processor, int processorId, FpgaModel fpga)
        {
            if (!IsConnected)
                Connect(ip);
            lock (this)
            {
                Send('I');
                bool valid = mReader.ReadString() == processor & mReader.ReadInt32() == processorId & mReader.ReadUInt32() == (uint)fpga;
                return valid ? ValidationResult.Valid : ValidationResult.Invalid;
            }
        }

        /// <summary>Asks the RTM which USB devices (9620 transmitter, 9605 sampler, 9602 synchronizer) hang on it.</summary>
        public void VerifyConnectedUSBDevice()
        {
            RadarTransmitter = DualChannelSampler = RadarSychronizerAntennaController = null;
            lock (this)
            {
                Send('U');
                for (int count = mReader.ReadInt32(); count > 0; count--)
                {
                    string model = mReader.ReadString(), deviceId = mReader.ReadString();
                    if (model == "9620") RadarTransmitter = deviceId;
                    else if (model == "9605") DualChannelSampler = deviceId;
                    else if (model == "9602") RadarSychronizerAntennaController = deviceId;
                }
            }
        }

        public string FirmwareVersion()
        {
            lock (this)
            {
                Send('V');
                return mReader.ReadString();
            }
        }

        /// <summary>Writes a 32-bit word of RTM memory.</summary>
        public void WriteMemory(uint address, uint value)
        {
            lock (this)
            {
                Send('W', address, 4, value);
                mReader.ReadUInt32();
            }
        }

        /// <summary>Shows the text on the RTM display.</summary>
        public void WriteLcd(string text)
        {
            lock (this)
            {
                Send('L', text);
                mReader.ReadUInt32();
            }
        }

        public virtual ControllerType GetControllerType()
        {
            return ControllerType.LV9431_10;
        }

        public void Connect(string ip)
        {
            try
            {
                mClient = new TcpClient(ip, RTM_PORT);
            }
            catch (SocketException e)
            {
                throw new LVRtmException(LVRtmException.CONNECTION_FAILED, "RTM " + ip + ": " + e.Message);
            }
            mReader = new BinaryReader(mClient.GetStream());
            mWriter = new BinaryWriter(mClient.GetStream());
        }

        public void OpenAcqPort(int port)
        {
            mAcqListener = new TcpListener(IPAddress.Any, port);
            mAcqListener.Start();
            // Stand-alone (not connected): the port stays open, with no RTM to send to it.
            if (IsConnected)
                lock (this)
                {
                    Send('A', port);
                    mReader.ReadUInt32();
                }
            Thread thread = new Thread(ReceiveFrames);
            thread.Name = "RTM acquisition " + port;
            thread.IsBackground = true;
            thread.Start();
        }

        public void Disconnect()
        {
            TcpClient client = mClient;
            mClient = null;
            if (client != null)
                client.Close();
            if (mAcqListener != null)
                mAcqListener.Stop();
            if (mAcqClient != null)
                mAcqClient.Close();
        }

        public void Dispose()
        {
            Disconnect();
        }

        public uint[] ReadMemory(uint address, int count)
        {
            lock (this)
            {
                Send('M', address, count);
                uint[] words = new uint[count];
                for (int i = 0; i < count; i++)
                    words[i] = mReader.ReadUInt32();
                return words;
            }
        }

        public void AddBuffer(LVAcqDataBuffer buffer)
        {
            mBuffers.AddBuffer(buffer);
        }

        public void SetParameterInfoProvider(LVRtmParameterInfoProvider infoProvider)
        {
            mInfoProvider = infoProvider;
        }

        /// <summary>
        /// Writes a parameter (any module's RtmParameter) at the address its info provider gives;
        /// stand-alone (not connected) there is no RTM to write to.
        /// </summary>
        public void Write(object param, object value)
        {
            if (!IsConnected) return;
            int id = Convert.ToInt32(param);
            lock (this)
            {
                Send('W', mInfoProvider.GetParamAddress(id), mInfoProvider.GetParamSize(id), Convert.ToUInt32(value));
                mReader.ReadUInt32();
            }
        }

        /// <summary>
        /// Reads a parameter; the value is a boxed uint.
        /// </summary>
        public object Read(object param)
        {
            int id = Convert.ToInt32(param);
            lock (this)
            {
                Send('R', mInfoProvider.GetParamAddress(id), mInfoProvider.GetParamSize(id));
                return mReader.ReadUInt32();
            }
        }

        public void WriteFtdi(byte[] packet, string deviceId)
        {
            lock (this)
            {
                Send('F', deviceId, packet);
                mReader.ReadUInt32();
            }
        }

        public void WriteCP210X(byte[] packet, string deviceId)
        {
            lock (this)
            {
                Send('C', deviceId, packet);
                mReader.ReadUInt32();
            }
        }

        public byte[] ReadFtdi(string command, string deviceId, int nbBytes, ref int errorCode)
        {
            return ReadDevice('f', command, deviceId, nbBytes, ref errorCode);
        }

        public byte[] ReadCP210X(string command, string deviceId, int nbBytes, ref int errorCode)
        {
            return ReadDevice('c', command, deviceId, nbBytes, ref errorCode);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private byte[] ReadDevice(char command, string hexCommand, string deviceId, int nbBytes, ref int errorCode)
        {
            lock (this)
            {
                Send(command, hexCommand, deviceId, nbBytes);
                errorCode = mReader.ReadInt32();
                return mReader.ReadBytes(nbBytes);
            }
        }

        private void Send(char command, params object[] args)
        {
            if (mClient == null)
                throw new LVRtmException(LVRtmException.NOT_CONNECTED, "RTM non connecté");
            mWriter.Write((byte)command);
            foreach (object arg in args)
            {
                if (arg is uint)
                    mWriter.Write((uint)arg);
                else if (arg is int)
                    mWriter.Write((int)arg);
                else if (arg is string)
                    mWriter.Write((string)arg);
                else
                {
                    mWriter.Write(((byte[])arg).Length);
                    mWriter.Write((byte[])arg);
                }
            }
            mWriter.Flush();
        }

        private void ReceiveFrames()
        {
            try
            {
                mAcqClient = mAcqListener.AcceptTcpClient();
                BinaryReader reader = new BinaryReader(mAcqClient.GetStream());
                while (true)
                {
                    int tag = reader.ReadInt32();
                    byte[] frame = reader.ReadBytes(reader.ReadInt32());
                    foreach (LVAcqDataBuffer buffer in mBuffers.FindBuffers(tag))
                        buffer.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception e)
            {
                // Ends with the connection: Disconnect, or the RTM gone (ConnectionError).
                Console.WriteLine("RTM acquisition: " + e.Message);
                if (mClient != null)
                    ConnectionError?.Invoke(this, new LVRtmExcpetionEventArgs(LVRtmException.CONNECTION_LOST));
            }
        }
    }

    /// <summary>
    /// Controller of the LV9431-20 RTM; same protocol as the LV9431-10.
    /// </summary>
    public class LV9431_20Controller : LV9431_10Controller
    {
        public override ControllerType GetControllerType()
        {
            return ControllerType.LV9431_20;
        }
    }
}
