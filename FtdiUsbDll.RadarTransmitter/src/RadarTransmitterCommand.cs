/*
 * Maps each radar transmitter operation to a Command keyed by a single ASCII opcode, from '@' for
 * RF power through 'H' for the bitstream update. Each Command carries a byte, short or int
 * payload, or no payload at all. Acknowledge and AckGetParameters hold the ASCII reply codes.
 */
using Usb.Controller;

using FtdiUsbDll.Controller;

namespace FtdiUsbDll.RadarTransmitter
{
    public class RadarTransmitterCommand
    {
        public static readonly byte Acknowledge = (byte)'1';
        public static readonly byte AckGetParameters = (byte)'3';

        public static Command RfPower(byte data)
        {
            return new Command((byte)'@', data);
        }

        public static Command Mode(byte data)
        {
            return new Command((byte)'A', data);
        }

        public static Command PulseWidth(byte data)
        {
            return new Command((byte)'B', data);
        }

        public static Command FrequencyCarrier(short data)
        {
            return new Command((byte)'C', data);
        }

        public static Command FmFrequency(byte data)
        {
            return new Command((byte)'D', data);
        }

        public static Command FmDeviation(short data)
        {
            return new Command((byte)'E', data);
        }

        /// <summary>
        /// GetParameters and AskForPresence carry only the opcode, with no data bytes.
        /// </summary>
        public static Command GetParameters()
        {
            return new Command((byte)'F');
        }

        public static Command AskForPresence()
        {
            return new Command((byte)'G');
        }

        /// <summary>
        /// Unlike the other payload overloads, the int size is passed together with an extra
        /// argument of 8.
        /// </summary>
        public static Command UpdateBitStream(int data)
        {
            return new Command((byte)'H', data, 8);
        }
    }
}
