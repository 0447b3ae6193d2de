/*
 * Turns each radar transmitter operation into a byte array. It builds a Command from
 * RadarTransmitterCommand and hands it to the base CommandFactory's CreateCommand, with HEADER
 * given to the base constructor. Setter operations first pass their argument and a per-operation
 * limit to ValidateData, which runs before CreateCommand. The parameter query, the presence check
 * and the bitstream update skip that check.
 */
#region Using Directives


using Usb.Controller;

using FtdiUsbDll.Controller;

#endregion

namespace FtdiUsbDll.RadarTransmitter
{
    public class RadarTransmitterCommandFactory : CommandFactory
    {
        public static readonly byte HEADER = 0x58;
        public static readonly byte ACK_HEADER = 0xAD;
        public static readonly byte ACK_PARAMS_HEADER = 0xAB;
        public static readonly byte ACK_PARAMS_LENGTH = 12;

        public RadarTransmitterCommandFactory() : base(HEADER)
        {
        }

        public byte[] RfPower(byte data)
        {
            // Each setter passes its own limit to ValidateData: 1 here, then 3, 24, 1000, 102 and
            // 500 for the later setters in order.
            ValidateData(data, 1);

            return CreateCommand(RadarTransmitterCommand.RfPower(data));
        }

        public byte[] Mode(byte data)
        {
            ValidateData(data, 3);

            return CreateCommand(RadarTransmitterCommand.Mode(data));
        }

        public byte[] PulseWidth(byte data)
        {
            ValidateData(data, 24);

            return CreateCommand(RadarTransmitterCommand.PulseWidth(data));
        }

        public byte[] FrequencyCarrier(short data)
        {
            ValidateData(data, 1000);

            return CreateCommand(RadarTransmitterCommand.FrequencyCarrier(data));
        }

        public byte[] FmFrequency(byte data)
        {
            ValidateData(data, 102);

            return CreateCommand(RadarTransmitterCommand.FmFrequency(data));
        }

        public byte[] FmDeviation(short data)
        {
            ValidateData(data, 500);

            return CreateCommand(RadarTransmitterCommand.FmDeviation(data));
        }

        public byte[] GetParameters()
        {
            return CreateCommand(RadarTransmitterCommand.GetParameters());
        }

        public byte[] AskForPresence()
        {
            return CreateCommand(RadarTransmitterCommand.AskForPresence());
        }

        /// <summary>
        /// The file size goes straight into the int payload of the 'H' command with no ValidateData
        /// call.
        /// </summary>
        public byte[] UpdateBitStream(int fileSize)
        {
            return CreateCommand(RadarTransmitterCommand.UpdateBitStream(fileSize));
        }
    }
}
