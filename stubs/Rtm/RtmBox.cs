// Stand-in for the RTM box (LV9431 real-time module), the training hardware that the acquisition
// layer (RaltaLia.Acq.Rtm.LV9431_10Controller) reaches over Ethernet. It listens on a loopback
// address (127.0.0.2 for the program, as the shipped settings say; 127.0.0.1 is the programs'
// stand-alone marker), holds register values written to it, and streams synthetic acquisition
// frames. The USB devices of the radar set are plugged into it: the 9620 radar transmitter and the
// 9605 dual-channel sampler (FTDI), reached through the FTDI driver (its stand-in stubs/ftd2xx),
// and the 9602 radar synchronizer (CP210x), emulated here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FtdiUsbDll.Controller;
using Usb.Controller;

namespace RtmBox
{
    public class RtmBox
    {
        public const int COMMAND_PORT = 8094;

        /// <summary>
        /// Size in bytes of the frames of each tag (the LVAcqDataType order): PPI, azimuth, MTD,
        /// surveillance, clutter map, data monitor, alarm count, pulse counter, radar info, TRMS,
        /// tracker info, scope, SAR, RCS/ISAR, O-scope points.
        /// </summary>
        private static readonly int[] FRAME_SIZES = { 132, 4, 1732, 388, 132, 1168, 4, 4, 8, 8, 12, 7220, 1388, 682, 2048 };
        private const int TRACKER_TAG = 10;
        private const int SCOPE_TAG = 11;
        private const int OSCOPE_TAG = 14;
        private const int SCOPE_POINTS = 601;
        private const int DATA_MONITOR_TAG = 5;
        private const int RCS_ISAR_TAG = 13;
        private const int PULSE_COUNTER_TAG = 7;
        private const int TRMS_TAG = 9;

        /// <summary>USB ids of the FTDI devices on the box and their driver descriptions.</summary>
        private static readonly Dictionary<string, string> FTDI_DEVICES = new Dictionary<string, string>
            { { "0bad001b", "9620 Radar Transmitter" }, { "0bad001c", "9605 Dual Channel Sampler" } };
        private const string SYNCHRONIZER_ID = "0bad001d";
        /// <summary>Period count the synchronizer takes for 0 rpm.</summary>
        private const int ZERO_SPEED_COUNT = 103680;

        private TcpListener mListener;
        private volatile bool mRunning;
        private Dictionary<string, FtdiController> mFtdi = new Dictionary<string, FtdiController>();

        /// <summary>
        /// Settings of the 9602 synchronizer by command id: 1 PRF code, 2 PRF mode, 3 rotation mode,
        /// 4 display mode, 5 speed (period count; bit 20 set for the positive direction).
        /// </summary>
        public int[] Synchronizer = { 0, 0, 0, 0, 0, ZERO_SPEED_COUNT };

        /// <summary>
        /// RTM memory: 32-bit words by address. At 0x80000400 the base addresses of the memory regions.
        /// </summary>
        public Dictionary<uint, uint> Memory = new Dictionary<uint, uint>();

        public RtmBox()
        {
            uint[] bases = { 0x80000000, 0x80000400, 0x80000480, 0x80000B00, 0x80000C00 };
            for (int i = 0; i < bases.Length; i++)
                Memory[0x80000400 + (uint)(4 * i)] = bases[i];
            // The APR card registers (Data.Apr.RtmParameter Card9630..Card9632, words 41..43 after the
            // connection state): the cards are in (1).
            for (uint card = 41; card <= 43; card++)
                mCards.Add(0x80000004 + 4 * card);
            // Cards 9630, 9631 and 9632 are in place: their registers in the DPR map (parameters 34 to 36,
            // one word each after the first of base 0x80000000) read 1, found.
            for (uint parameter = 34; parameter <= 36; parameter++)
                mCards.Add(0x80000004 + 4 * parameter);
            foreach (uint card in mCards)
                Memory[card] = 1;
        }

        /// <summary>The card registers: the cards in the box report there, a module's writes leave them.</summary>
        private HashSet<uint> mCards = new HashSet<uint>();

        /// <summary>
        /// Model it answers as (identity query): "9431-10", else an LV9431-20 type RTM.
        /// </summary>
        public string Model = "9431-20";

        /// <summary>Args: [address (127.0.0.2) [port (8094) [model (9431-20)]]].</summary>
        public static void Main(string[] args)
        {
            RtmBox box = new RtmBox();
            if (args.Length > 2)
                box.Model = args[2];
            box.Start(IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.2"), args.Length > 1 ? int.Parse(args[1]) : COMMAND_PORT);
            Console.WriteLine("RTM stand-in " + box.Model + " on " + box.mListener.LocalEndpoint);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            Start(IPAddress.Loopback, port);
        }

        public void Start(IPAddress address, int port)
        {
            mListener = new TcpListener(address, port);
            mListener.Start();
            mRunning = true;
            Run(() => { while (mRunning) { TcpClient client = mListener.AcceptTcpClient(); Run(() => Serve(client)); } });
        }

        public void Stop()
        {
            mRunning = false;
            mListener.Stop();
        }

        private static void Run(ThreadStart job)
        {
            Thread thread = new Thread(() => { try { job(); } catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { } });
            thread.IsBackground = true;
            thread.Start();
        }

        private uint Get(uint address)
        {
            lock (Memory)
                return Memory.TryGetValue(address, out uint value) ? value : 0;
        }

        /// <summary>
        /// Answers the commands of one controller (see LV9431_10Controller).
        /// </summary>
        private void Serve(TcpClient client)
        {
            BinaryReader reader = new BinaryReader(client.GetStream());
            BinaryWriter writer = new BinaryWriter(client.GetStream());
            while (mRunning)
            {
                char command = (char)reader.ReadByte();
                switch (command)
                {
                    case 'W':
                        uint address = reader.ReadUInt32();
                        int size = reader.ReadInt32();
                        uint value = reader.ReadUInt32();
                        lock (Memory)
                            if (!mCards.Contains(address))
                                Memory[address] = size >= 4 ? value : value & (uint)((1 << (8 * size)) - 1);
                        Console.WriteLine("RTM write 0x{0:X8} = {1}", address, Get(address));
                        writer.Write(0u);
                        break;
                    case 'R':
                        address = reader.ReadUInt32();
                        reader.ReadInt32();
                        writer.Write(Get(address));
                        break;
                    case 'M':
                        address = reader.ReadUInt32();
                        int count = reader.ReadInt32();
                        for (int i = 0; i < count; i++)
                            writer.Write(Get(address + (uint)(4 * i)));
                        break;
                    case 'A':
                        int port = reader.ReadInt32();
                        IPAddress host = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
                        Run(() => Stream(host, port));
                        writer.Write(0u);
                        break;
                    case 'I':
                        bool model10 = Model == "9431-10";
                        writer.Write(model10 ? "SMC6XX-1" : "OMAP-L138");
                        writer.Write(model10 ? 0x1A39 : 0);
                        writer.Write(model10 ? 0x25300Eu : 0x6516u);
                        break;
                    case 'U':
                        writer.Write(FTDI_DEVICES.Count + 1);
                        foreach (KeyValuePair<string, string> device in FTDI_DEVICES)
                        {
                            writer.Write(device.Value.Substring(0, 4));
                            writer.Write(device.Key);
                        }
                        writer.Write("9602");
                        writer.Write(SYNCHRONIZER_ID);
                        break;
                    case 'V':
                        writer.Write("1.0");
                        break;
                    case 'L':
                        Console.WriteLine("RTM display: " + reader.ReadString());
                        writer.Write(0u);
                        break;
                    case 'F':
                    case 'C':
                        Device(command == 'F', reader.ReadString(), reader.ReadBytes(reader.ReadInt32()));
                        writer.Write(0u);
                        break;
                    case 'f':
                    case 'c':
                        string hex = reader.ReadString();
                        byte[] frame = new byte[hex.Length / 2];
                        for (int i = 0; i < frame.Length; i++)
                            frame[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                        byte[] answer = Device(command == 'f', reader.ReadString(), frame);
                        count = reader.ReadInt32();
                        writer.Write(answer != null && answer.Length == count ? 0 : 1);
                        Array.Resize(ref answer, count);
                        writer.Write(answer);
                        break;
                    default:
                        throw new IOException("Unknown command " + command);
                }
                writer.Flush();
            }
        }

        /// <summary>
        /// Hands a frame to a USB device and returns its answer (printed); null if no such device
        /// or it refuses the frame.
        /// </summary>
        private byte[] Device(bool ftdi, string deviceId, byte[] frame)
        {
            byte[] answer = ftdi ? Ftdi(deviceId, frame) : deviceId == SYNCHRONIZER_ID ? Synchronize(frame) : null;
            Console.WriteLine("RTM device {0}: {1} -> {2}", deviceId, BitConverter.ToString(frame), answer == null ? "refused" : BitConverter.ToString(answer));
            return answer;
        }

        /// <summary>
        /// An FTDI device answers through the driver: a parameter frame, then its acknowledgement.
        /// </summary>
        private byte[] Ftdi(string deviceId, byte[] frame)
        {
            lock (mFtdi)
            {
                if (!mFtdi.TryGetValue(deviceId, out FtdiController device))
                {
                    device = new FtdiController();
                    if (!FTDI_DEVICES.ContainsKey(deviceId) || !device.Open(FTDI_DEVICES[deviceId]))
                        return null;
                    mFtdi[deviceId] = device;
                }
                device.Write(frame);
                return device.ReadData();
            }
        }

        /// <summary>
        /// The 9602 synchronizer: takes a frame [0x5E][7][id][data LSB first, 3 bytes][CRC] and
        /// answers GetParameters (id 6) with [0x5E][8][period count, 3 bytes][bit 7 direction +,
        /// bits 4-6 PRF code, bits 2-3 rotation mode, bit 1 PRF mode, bit 0 display mode][bit 7
        /// zero speed][CRC]. A wrong header, length, id or CRC is refused.
        /// </summary>
        private byte[] Synchronize(byte[] frame)
        {
            if (frame.Length != 7 || frame[0] != 0x5E || frame[1] != 7 || frame[2] < 1 || frame[2] > 6 || frame[6] != CommandFactory.CRC(frame))
                return null;
            lock (Synchronizer)
            {
                if (frame[2] < 6)
                {
                    Synchronizer[frame[2]] = frame[3] | frame[4] << 8 | frame[5] << 16;
                    return new byte[0];
                }
                int s = Synchronizer[5], period = s & 0xFFFFF;
                byte[] reply = { 0x5E, 8, (byte)period, (byte)(period >> 8), (byte)(period >> 16),
                    (byte)((s >> 20 & 1) << 7 | Synchronizer[1] << 4 | Synchronizer[3] << 2 | Synchronizer[2] << 1 | Synchronizer[4]),
                    (byte)(period == ZERO_SPEED_COUNT ? 0x80 : 0), 0 };
                reply[7] = CommandFactory.CRC(reply);
                return reply;
            }
        }

        /// <summary>
        /// Sends frames to the acquisition port: a PPI line, the azimuth and the RCS/ISAR frame every 20 ms, every other
        /// kind every 100 ms. Each frame is [int tag][int length][bytes].
        /// </summary>
        private void Stream(IPAddress host, int port)
        {
            Random random = new Random();
            using (TcpClient client = new TcpClient())
            {
                client.Connect(host, port);
                BinaryWriter writer = new BinaryWriter(client.GetStream());
                for (int tick = 0; mRunning; tick++)
                {
                    int azimuth = (tick * 8) % 2048;
                    for (int tag = 0; tag < FRAME_SIZES.Length; tag++)
                    {
                        if (tag > 1 && tag != RCS_ISAR_TAG && tick % 5 != 0)
                            continue;
                        byte[] frame = new byte[FRAME_SIZES[tag]];
                        if (tag <= 1)
                        {
                            frame[0] = (byte)(azimuth >> 8);
                            frame[1] = (byte)azimuth;
                        }
                        // PPI echo: noise and a target between samples 30 and 33.
                        for (int i = 0; tag == 0 && i < 64; i++)
                            frame[4 + 2 * i] = (byte)(random.Next(20) + (i >= 30 && i < 34 ? 200 : 0));
                        if (tag == SCOPE_TAG)
                            FillScope(frame, tick);
                        if (tag == TRACKER_TAG || tag == OSCOPE_TAG)
                            FillTracking(frame, tick, random);
                        if (tag == DATA_MONITOR_TAG)
                            FillDataMonitor(frame, tick);
                        if (tag == RCS_ISAR_TAG)
                            FillRcsIsar(frame, tick, random);
                        // Pulse counter: the frames sent so far; TRMS: two RMS values (V) swaying around 0.5 and 0.25.
                        if (tag == PULSE_COUNTER_TAG)
                            BitConverter.GetBytes(tick).CopyTo(frame, 0);
                        for (int i = 0; tag == TRMS_TAG && i < 2; i++)
                            BitConverter.GetBytes((float)((0.5 + 0.1 * Math.Sin(tick / 50.0)) / (i + 1))).CopyTo(frame, 4 * i);
                        writer.Write(tag);
                        writer.Write(frame.Length);
                        writer.Write(frame);
                    }
                    writer.Flush();
                    Thread.Sleep(20);
                }
            }
        }

        /// <summary>
        /// Tracking radar, with a target drifting out along the 1.8 km range: the tracker info (range
        /// gate float in bytes 0-3, trailing the target by 6 samples; lock bit in byte 5, range code 0
        /// in byte 7, azimuth in bytes 8-9) or the O-scope video (256 I then 256 Q float32 samples:
        /// noise and the target's echo).
        /// </summary>
        private static void FillTracking(byte[] frame, int tick, Random random)
        {
            int target = 40 + (tick / 5) % 200;
            if (frame.Length == FRAME_SIZES[TRACKER_TAG])
            {
                BitConverter.GetBytes((target - 6) * 1.8f / 256).CopyTo(frame, 0);
                frame[5] = 1;
                frame[8] = (byte)((tick >> 8) & 3);
                frame[9] = (byte)tick;
                return;
            }
            for (int i = 0; i < 512; i++)
            {
                double echo = Math.Exp(-Math.Pow(i % 256 - target, 2) / 8);
                BitConverter.GetBytes((float)(0.05 * random.NextDouble() + (i < 256 ? 0.8 : 0.5) * echo)).CopyTo(frame, 4 * i);
            }
        }

        /// <summary>
        /// Data monitor frame: 3 monitors of 64 spectral lines. Per monitor from byte 4 + 388 k: its
        /// number, the lines as big-endian int16 (32767 = 1.5 V), then the thresholds as little-endian
        /// int32. A peak moves along the lines over a 0.6 V threshold (1.8 V, off scale, on line 0).
        /// </summary>
        private static void FillDataMonitor(byte[] frame, int tick)
        {
            frame[0] = 3;
            frame[1] = 64;
            for (int monitor = 0; monitor < 3; monitor++)
            {
                int offset = 4 + 388 * monitor;
                frame[offset] = (byte)monitor;
                for (int i = 0; i < 64; i++)
                {
                    double distance = (i - (tick / 5 + 20 * monitor) % 64) / 3.0;
                    short line = (short)(32767 / 1.5 * (0.2 + 1.2 * Math.Exp(-distance * distance)));
                    frame[offset + 4 + 2 * i] = (byte)(line >> 8);
                    frame[offset + 5 + 2 * i] = (byte)line;
                    BitConverter.GetBytes((int)(32767 / 1.5 * (i == 0 ? 1.8 : 0.6))).CopyTo(frame, offset + 132 + 4 * i);
                }
            }
        }

        /// <summary>
        /// RCS/ISAR frame (every 20 ms, the turntable turning one degree per frame pair): 170 I then 170 Q
        /// samples as little-endian 10-bit values (511 = 0 V, 512 steps per 1.5 V), then the azimuth in
        /// degrees. Echoes: a fixed clutter at sample 40, and at samples 83 to 87 a target whose amplitude
        /// follows |cos| of the azimuth and whose phase turns twice as fast; noise of a few steps.
        /// </summary>
        private static void FillRcsIsar(byte[] frame, int tick, Random random)
        {
            int azimuth = tick / 2 % 360;
            double angle = azimuth * Math.PI / 180;
            for (int i = 0; i < 170; i++)
            {
                double amplitude = (i == 40 ? 0.3 : 0) + (i >= 83 && i <= 87 ? 0.2 + 0.8 * Math.Abs(Math.Cos(angle)) : 0);
                double phase = i >= 83 && i <= 87 ? 2 * angle : 0;
                for (int q = 0; q < 2; q++)
                {
                    int raw = Math.Max(0, Math.Min(1023, (int)(511 + amplitude * (q == 0 ? Math.Cos(phase) : Math.Sin(phase)) * 512 / 1.5) + random.Next(-3, 4)));
                    frame[340 * q + 2 * i] = (byte)raw;
                    frame[340 * q + 2 * i + 1] = (byte)(raw >> 8);
                }
            }
            frame[680] = (byte)azimuth;
            frame[681] = (byte)(azimuth >> 8);
        }

        /// <summary>
        /// Scope frame: point count in bytes 5 (low) and 6 (high), then three curves of float32 from
        /// byte 8: a sine, a cosine of half amplitude, and a square trigger.
        /// </summary>
        private static void FillScope(byte[] frame, int tick)
        {
            frame[5] = SCOPE_POINTS & 0xFF;
            frame[6] = SCOPE_POINTS >> 8;
            for (int i = 0; i < SCOPE_POINTS; i++)
            {
                double phase = 2 * Math.PI * (i + tick) / 100;
                float[] values = { (float)Math.Sin(phase), (float)(0.5 * Math.Cos(phase)), (i + tick) % 100 < 50 ? 1f : 0f };
                for (int curve = 0; curve < 3; curve++)
                    BitConverter.GetBytes(values[curve]).CopyTo(frame, 8 + 4 * (curve * SCOPE_POINTS + i));
            }
        }
    }
}
