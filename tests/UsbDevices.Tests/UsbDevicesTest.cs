/*
 * Drives the USB device wrappers (chirp channels A and B, the dual-channel sampler, the radar
 * transmitter, the CP210x synchronizer and the base FTDI controller) against the device libraries,
 * writing commands and checking replies byte by byte. Exchange pairs one write with one read, and
 * AssertAck checks the five-byte acknowledge. Commands built with out-of-range parameters throw
 * while being built, so nothing is sent.
 */
using System;
using System.Linq;
using Cp210xWrapper.RadarSynchronizer;
using FtdiUsbDll;
using FtdiUsbDll.Chirp;
using FtdiUsbDll.Controller;
using FtdiUsbDll.DualChannelSampler;
using FtdiUsbDll.RadarTransmitter;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Usb.Controller;

namespace UsbDevices.Tests
{
    /// <summary>
    /// The USB device wrappers against the driver stand-ins of stubs/ (ftd2xx, CP210x).
    /// </summary>
    [TestClass]
    public class UsbDevicesTest
    {
        const string ChirpA = "9616 FM Pulse Compression A", ChirpB = "9616 FM Pulse Compression B";

        /// <summary>
        /// Expects the device to answer each command with one reply, read right after the write.
        /// </summary>
        static byte[] Exchange(FtdiController controller, byte[] command)
        {
            controller.Write(command);
            return controller.ReadData();
        }

        static void AssertAck(byte[] ack, byte header, byte id, int code)
        {
            // An acknowledge is the device's header, the length 5, the acknowledge id and the
            // result code, with its CRC in byte 4; bytes after these five are not checked.
            CollectionAssert.AreEqual(new byte[] { header, 5, id, (byte)code }, ack.Take(4).ToArray());
            Assert.AreEqual(CommandFactory.CRC(ack), ack[4]);
        }

        [TestMethod]
        public void ChirpAcknowledgesCommandAndSendsScopeFrameOnRefresh()
        {
            ChirpFtdiController a = new ChirpFtdiController(), b = new ChirpFtdiController();
            Assert.IsTrue(a.Open(ChirpA));
            Assert.IsTrue(b.Open(ChirpB));
            try
            {
                AssertAck(Exchange(a, a.AskForPresence()), ChirpCommandFactory.ACK_HEADER, ChirpCommand.Acknowledge, ResultCode.None);
                AssertAck(Exchange(a, a.RefreshScope()), ChirpCommandFactory.ACK_HEADER, ChirpCommand.Acknowledge, ResultCode.None);
                // RefreshScope gets two acknowledges on channel A: None for the command, then
                // ScopeDataReady, read without writing anything. Only after that is the scope
                // frame read from channel B.
                AssertAck(a.ReadData(), ChirpCommandFactory.ACK_HEADER, ChirpCommand.Acknowledge, ChirpResultCode.ScopeDataReady);
                byte[] frame = b.ReadData();
                Assert.AreEqual(7220, frame.Length);
                // The frame is 7220 bytes long, and bytes 5 and 6 hold 601 read low byte first.
                Assert.AreEqual(601, frame[6] << 8 | frame[5]);
            }
            finally
            {
                a.Close();
                b.Close();
            }
        }

        [TestMethod]
        public void DeviceRefusesBadChecksumShortFrameAndParameterOutOfRange()
        {
            ChirpFtdiController a = new ChirpFtdiController();
            Assert.IsTrue(a.Open(ChirpA));
            try
            {
                byte[] command = a.Domain(1);
                // XOR with 0xFF flips every bit of the last byte, so the checksum can no longer
                // match.
                command[command.Length - 1] ^= 0xFF;
                AssertAck(Exchange(a, command), ChirpCommandFactory.ACK_HEADER, ChirpCommand.Acknowledge, ResultCode.CRCError);
                // Cutting a valid command to its first 5 bytes gives InvalidCommandLength rather
                // than a CRC error.
                AssertAck(Exchange(a, a.Domain(1).Take(5).ToArray()), ChirpCommandFactory.ACK_HEADER, ChirpCommand.Acknowledge, ResultCode.InvalidCommandLength);
                AssertAck(Exchange(a, new ChirpCommandFactory().Origin(0x57e)), ChirpCommandFactory.ACK_HEADER, ChirpCommand.Acknowledge, ResultCode.None);
                // ScopeTimebase(7) throws while the command is being built, whereas
                // ScopeProbe1(255) builds a 6-byte command.
                Assert.ThrowsException<Exception>(() => a.ScopeTimebase(7));
                Assert.AreEqual(6, a.ScopeProbe1(255).Length);
            }
            finally
            {
                a.Close();
            }
        }

        [TestMethod]
        public void SamplerReturnsItsParametersAfterAcknowledge()
        {
            DualChannelSamplerFtdiController sampler = new DualChannelSamplerFtdiController();
            Assert.IsTrue(sampler.Open("9605 Dual Channel Sampler"));
            try
            {
                AssertAck(Exchange(sampler, sampler.Range(2)), 0xAB, DualChannelSamplerCommand.Acknowledge, ResultCode.None);
                AssertAck(Exchange(sampler, sampler.Origin(2001)), 0xAB, DualChannelSamplerCommand.Acknowledge, ResultCode.None);
                sampler.Write(sampler.GetParameters());
                int bytesRead = 0;
                // ReadDataAsString renders each packet as space-separated hex bytes on its own
                // CRLF-ended line; here a 7-byte parameter packet and a 5-byte acknowledge make 12
                // bytes.
                string[] packets = sampler.ReadDataAsString(ref bytesRead).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.AreEqual(12, bytesRead);
                // The bytes 02 and D1 07 match Range(2) and Origin(2001), since 0x07D1 = 2001 read
                // low byte first.
                StringAssert.StartsWith(packets[0], "AB 07 33 02 D1 07 ");
                StringAssert.StartsWith(packets[1], "AB 05 50 00 ");
                // Origin(0) throws, while 2001 was accepted.
                Assert.ThrowsException<Exception>(() => sampler.Origin(0));
            }
            finally
            {
                sampler.Close();
            }
        }

        [TestMethod]
        public void TransmitterSetsCarrierAndRefusesPulseWidthOutOfRange()
        {
            RadarTransmitterFtdiController transmitter = new RadarTransmitterFtdiController();
            Assert.IsTrue(transmitter.Open("9620 Radar Transmitter"));
            try
            {
                AssertAck(Exchange(transmitter, transmitter.FrequencyCarrier(1000)), RadarTransmitterCommandFactory.ACK_HEADER, RadarTransmitterCommand.Acknowledge, ResultCode.None);
                byte[] reply = Exchange(transmitter, transmitter.GetParameters());
                // The parameter reply is ACK_PARAMS_LENGTH bytes plus five, with AckGetParameters
                // as its id in byte 2.
                Assert.AreEqual(RadarTransmitterCommandFactory.ACK_PARAMS_LENGTH + 5, reply.Length);
                Assert.AreEqual(RadarTransmitterCommand.AckGetParameters, reply[2]);
                // The carrier reads back from bytes 6 and 7, low byte first: 1000 is 0xE8, 0x03.
                Assert.AreEqual(1000, reply[6] | reply[7] << 8);
                Assert.ThrowsException<Exception>(() => transmitter.PulseWidth(25));
            }
            finally
            {
                transmitter.Close();
            }
        }

        [TestMethod]
        public void SynchronizerBuildsSevenByteFrames()
        {
            RadarSynchronizerController synchronizer = new RadarSynchronizerController();
            // GetParameters needs no device: it builds the seven-byte frame of header 0x5E, length
            // 7, id 6, three zero bytes and the checksum.
            CollectionAssert.AreEqual(new byte[] { 0x5E, 7, 6, 0, 0, 0, 0xF6 }, synchronizer.GetParameters());
            byte[] speed = synchronizer.Speed(103680);
            // Speed puts its value in three bytes, low byte first: 103680 = 0x019500 gives 0x00,
            // 0x95, 0x01, and byte 6 is the CRC of the frame.
            CollectionAssert.AreEqual(new byte[] { 0x5E, 7, 5, 0x00, 0x95, 0x01 }, speed.Take(6).ToArray());
            Assert.AreEqual(CommandFactory.CRC(speed), speed[6]);
            // A speed of 20735 throws, while 103680 was accepted.
            Assert.ThrowsException<Exception>(() => synchronizer.Speed(20735));
            // An unknown device name gives an empty list rather than an exception.
            Assert.AreEqual(0, synchronizer.DetectHardware("no such device").Count);
        }

        [TestMethod]
        public void ControllerOpensOnlyPresentDevicesOnce()
        {
            FtdiController controller = new FtdiController();
            Assert.IsFalse(controller.Open("9999 absent"));
            // Write before a successful Open throws.
            Assert.ThrowsException<Exception>(() => controller.Write(new byte[] { 1 }));
            Assert.IsTrue(controller.Open(ChirpA));
            // A controller holds one device at a time: opening B while A is open fails.
            Assert.IsFalse(controller.Open(ChirpB));
            FT_DEVICE_INFO_NODE[] devices = null;
            Assert.AreEqual(FT_STATUS.FT_OK, new FtdiUsbWrapper().GetDeviceInfoDetail(ref devices));
            // The device list still reports B while this controller has A open.
            CollectionAssert.Contains(devices.Select(d => d.Description).ToArray(), ChirpB);
            Assert.IsTrue(controller.Close());
            // After Close, the library version text reports that no device is connected.
            StringAssert.Contains(controller.GetLibraryVersion(), "Not connected");
        }
    }
}
