using System;

namespace Usb.Controller
{
    /// <summary>
    /// Command structure enumerator.
    /// </summary>
    public enum CommandStructure
    {
        /// <summary>
        /// Command Header.
        /// </summary>
        Header = 0,

        /// <summary>
        /// Command length.
        /// </summary>
        Length = 1,

        /// <summary>
        /// Command Id.
        /// </summary>
        Id = 2,

        /// <summary>
        /// Command data LSB.
        /// </summary>
        DataLsb = 3,

        /// <summary>
        /// Command data MSB.
        /// </summary>
        DataMsb = 4,

        /// <summary>
        /// CRC byte code.
        /// </summary>
        CRC = (DataMsb + 1)
    }

    /// <summary>
    /// Transducer command factory base class.
    /// Command factory for Transducer.
    /// The command will contain USB transfer bytes.
    /// </summary>
    public class CommandFactory
    {
        #region Constants

        /// <summary>
        /// Data start index.
        /// </summary>
        public const byte DATA_START_INDEX = (byte)CommandStructure.DataLsb;

        /// <summary>
        /// Dummy data max value.
        /// </summary>
        public const byte DUMMY_DATA = 255;

        #endregion

        #region Fields

        /// <summary>
        /// Command header.
        /// </summary>
        byte header;

        #endregion

        /// <summary>
        /// Command factory constructor.
        /// </summary>
        /// <param name="header">Command header.</param>
        public CommandFactory(byte header)
        {
            this.header = header;
        }

        /// <summary>
        /// Property returning the Header for this command type.
        /// </summary>
        public byte Header
        {
            get { return header; }
        }

        /// <summary>
        /// Returns a byte array containing the commanded details.
        /// </summary>
        /// <param name="command">The command to send to Transducer.</param>
        /// <returns>Byte[], USB transfer details in byte array format.</returns>
        protected byte[] CreateCommand(Command command)
        {
            // The packet is exactly Length bytes, and the last byte is always reserved for the
            // CRC.
            byte[] packet = new byte[command.Length];
            int lengthMinus1 = command.Length-1;

            packet[(int)CommandStructure.Header] = header;
            // Length is cast to a byte, so values above 255 wrap in the length field while the
            // array keeps its real size.
            packet[(int)CommandStructure.Length] = (byte)command.Length;
            packet[(int)CommandStructure.Id] = command.Id;

            // Create data bytes.
            for (int index = DATA_START_INDEX; index < (lengthMinus1); index++)
            {
                // Data goes out least significant byte first; for Data 0x1234 with length 6, index
                // 3 gets 0x34 and index 4 gets 0x12.
                int shift = (index - DATA_START_INDEX) * 8;

                // Beyond four data bytes the shift reaches 32 or more, and C# masks int shifts to
                // five bits, so the bytes repeat instead of becoming zero.
                packet[index] = (byte)(command.Data >> shift);
            }

            // Put in last position.
            packet[lengthMinus1] = CRC(packet);

            return packet;
        }

        /// <summary>
        /// Validates that data is in range 0-(maxRange)
        /// </summary>
        /// <param name="data">Command data.</param>
        /// <param name="maxRange">Max legal value for the given command.</param>
        protected void ValidateData(int data, int maxRange)
        {
            // The lower bound defaults to zero, so negative data is rejected.
            ValidateData(data, 0, maxRange);
        }

        /// <summary>
        /// Validates that data is in range (minRange)-(maxRange)
        /// </summary>
        /// <param name="data">Command data.</param>
        /// <param name="minRange">Min legal value for the given command.</param>
        /// <param name="maxRange">Max legal value for the given command.</param>
        protected void ValidateData(int data, int minRange, int maxRange)
        {
            // Both limits are inclusive.
            if (data < minRange || data > maxRange)
            {
                throw new Exception("Command parameter not within command limits.");
            }
        }

        /// <summary>
        /// Static method to calculate CRC on command array.
        /// </summary>
        /// <param name="command">Byte array.</param>
        /// <returns>The CRC byte.</returns>
        public static byte CRC(byte[] command)
        {
            // An empty array gives zero without running the shift register.
            if (command.Length == 0)
            {
                return (0);
            }

            short bit;
            // The register starts at all ones, so even a packet with no covered bytes gives a
            // nonzero CRC of 0xFF.
            byte[] CRCSeed = new byte[8] { 1, 1, 1, 1, 1, 1, 1, 1 };
            byte CRCOut;
            byte result = new byte();
            int lengthMinus1 = command.Length - 1;

            // Create CRC from the ID and Data bytes.
            for (short index = (short)CommandStructure.Id; index < lengthMinus1; index++)
            {
                bit = command[index];
                
                for (short j = 0; j < 8; j++)
                {
                    // Bits are taken least significant first and compared with the top register
                    // cell.
                    CRCOut = (byte)(((bit >> j) & 1) ^ CRCSeed[7]);

                    CRCSeed[7] = CRCSeed[6];
                    CRCSeed[6] = CRCSeed[5];

                    // The feedback goes into cells 5, 3, 2, 1 and 0 after the shift, so the order
                    // of these assignments matters.
                    CRCSeed[5] = (byte)(CRCSeed[4] ^ CRCOut);
                    CRCSeed[4] = CRCSeed[3];
                    CRCSeed[3] = (byte)(CRCSeed[2] ^ CRCOut);
                    CRCSeed[2] = (byte)(CRCSeed[1] ^ CRCOut);
                    CRCSeed[1] = (byte)(CRCSeed[0] ^ CRCOut);

                    CRCSeed[0] = CRCOut;
                }
            }

            // Return the CRC.
            for (int j = 0; j < 8; j++)
            {
                // Cell j becomes bit j of the result; each term is a different power of two, so
                // the additions never carry.
                result += (byte)(((CRCSeed[j]) << j));
            }

            return result;
        }

        /// <summary>
        /// Outputs command bytes in hex and decimal format.
        /// </summary>
        /// <param name="command">The command to be printed.</param>
        public static void DumpCommand(byte[] command)
        {
            // Do nothing.
        }
    }
}
