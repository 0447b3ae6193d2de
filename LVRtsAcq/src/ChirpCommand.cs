using RaltaLia.Acq;
using RaltaLia.SyriLio.BeldaVia.Data;
using System;
using System.Linq;

namespace RaltaLia.SyriLio.BeldaVia
{
    /// <summary>
    /// Class encapsulating all 9616 chirp commands. Note that this class only creates the command data and does not
    /// send it out.
    /// </summary>
    public class ChirpCommand
    {
        #region Structures

        /// <summary>
        /// Structure enclosing all commands ID
        /// </summary>
        public enum ID
        {
            Acknowledge         = 49,
            Origin              = 64,
            Span                = 65,
            Modulation          = 66,
            IFChirpOutput       = 67,
            MonitorAOutput      = 68,
            MonitorBOutput      = 69,
            Domain              = 70,
            BT                  = 71,
            WeightingWindow     = 72,
            ScopeProbe1         = 73,
            ScopeProbe2         = 74,
            ScopeExtTrig        = 75,
            SpectrumProbe1      = 76,
            RefreshScope        = 77,
            RefreshSpectrum     = 78,
            ScopeTimebase       = 79,
            AskForPresence      = 80,
            SpectrumProbe2      = 81,
            UpdateFirmware      = 82
        }
        /// <summary>
        /// Structure enclosing all result code received from 9616 Chirp
        /// </summary>
        public enum ResultCode
        {
            None                = 0,
            HeaderError         = 1,
            CRCError            = 2,
            UnknownCommand      = 3,
            InvalidCommandLength= 4,
            Timeout             = 5,
            InvalidParam        = 6,
            ScopeDataReady      = 7,
            SpectrumDataReady   = 8,
            FirmwareTransfering = 9,
            TransferInterupted  = 10,
            AckNotReady         = -1,
            UnknownError        = -2
        }
        /// <summary>
        /// Structure enclosing the command bytes structure
        /// </summary>
        public enum CommandStructure
        {
            Header = 0,
            Length,
            Id,
            DataLsb,
            DataMsb,
            CRC
        }
        /// <summary>
        /// Structure enclosing the Ack bytes structure
        /// </summary>
        public enum AckStructure
        { 
            Header = 0,
            Length,
            Id,
            Data,
            CRC
        }
        #endregion

        // Constant declarations
        //======================
        public const byte HEADER        = 0x55;
        public const byte ACK_HEADER    = 0xAB;
        public const byte COMMAND_SIZE  = 6;
        public const byte COMMAND_LARGE_SIZE = 8;
        public const byte ACK_LENGTH    = 5;
        public const byte DUMMY_DATA    = 255;

        /// <summary>
        /// Create the command data arrays
        /// </summary>
        /// <param name="commandId">Command ID</param>
        /// <param name="data">Command data</param>
        /// <returns>The command byte array</returns>
        private static byte[] CreateCommand(ChirpCommand.ID commandId, short data)
        {
            // Frame layout: header, total length, command id, data LSB, data MSB, CRC. For
            // example, Origin(1406) gives 1406 = 0x057E, so the frame is 55 06 40 7E 05 followed
            // by the CRC.
            byte[] cmd = new byte[COMMAND_SIZE];
            cmd[(byte) CommandStructure.Header]   = HEADER;
            // The length byte counts the whole frame, header and CRC included, so it is always 6
            // here.
            cmd[(byte) CommandStructure.Length]   = (byte) cmd.Length;
            cmd[(byte) CommandStructure.Id]       = (byte) commandId;
            cmd[(byte) CommandStructure.DataLsb]  = (byte) (data & 0xFF);
            // This is an arithmetic shift, so a negative value would put 0xFF in the MSB. The
            // public builders reject negatives before they get here.
            cmd[(byte) CommandStructure.DataMsb]  = (byte)(data >> 8);
            // The CRC must be computed last, because it covers the id and data bytes written
            // above.
            cmd[(byte) CommandStructure.CRC]      = CRC(cmd);
            return cmd;
        }
        /// <summary>
        /// Create the large command data array (only used for update FW)
        /// </summary>
        /// <param name="commandId">Command ID</param>
        /// <param name="data">Command data</param>
        /// <returns>The command byte array</returns>
        private static byte[] CreateLargeCommand( ChirpCommand.ID commandId, Int32 data )
        {
            // Large frame layout: header, length (8), id, four data bytes from least to most
            // significant, then the CRC at index 7.
            byte[] cmd  = new byte[COMMAND_LARGE_SIZE];
            cmd[(byte) CommandStructure.Header]     = HEADER;
            cmd[(byte) CommandStructure.Length]     = (byte) cmd.Length;
            cmd[(byte) CommandStructure.Id]         = (byte) commandId;
            cmd[(byte) CommandStructure.DataLsb]    = (byte) (data & 0xFF);
            cmd[((byte)CommandStructure.DataLsb)+1] = (byte)((data & 0xFF00)>>8);
            cmd[((byte)CommandStructure.DataLsb)+2] = (byte)((data & 0xFF0000) >>16);
            // Casting to byte keeps only the low 8 bits, so the arithmetic shift cannot add sign
            // bits to this byte. For example, 0x00012345 gives the bytes 45 23 01 00.
            cmd[((byte)CommandStructure.DataLsb)+3] = (byte) (data >> 24);
            // The CRC sits two places after the normal CRC index because the four data bytes push
            // it from index 5 to index 7.
            cmd[((byte)CommandStructure.CRC)+2]     = CRC(cmd); // 2 extra data bytes for large command
            return cmd;
        }
        /// <summary>
        /// Create the command data arrays
        /// </summary>
        /// <param name="commandId">Command ID</param>
        /// <returns>The command byte array</returns>
        private static byte[] CreateCommand(ChirpCommand.ID commandId)
        {
            // The dummy value 255 is sent as LSB 0xFF and MSB 0x00.
            return (CreateCommand(commandId, DUMMY_DATA));
        }
        /// <summary>
        /// Calculates the CRC based on the input command data
        /// </summary>
        /// <param name="command">Command byte array</param>
        /// <returns>The calculated CRC</returns>
        private static byte CRC(byte[] command)
        {
            Int16   i;
            byte    j;
            byte[]  shift_reg   = {1,1,1,1,1,1,1,1};
            byte    output;
            byte    crc = 0;
            // The CRC covers the bytes from the id up to the byte before the CRC. That is indices
            // 2 to 4 for a 6-byte frame and 2 to 6 for any other length, so only 6- and 8-byte
            // frames are laid out correctly.
            int     numByte = (command.GetLength(0) == COMMAND_SIZE) ? ((byte)CommandStructure.CRC) : (byte)(CommandStructure.CRC+2); // 4 bytes of data for large command
            
            // Calculation based on Feedback and Data Shift Register State Diagram (Pg 14 - HP 16500A. Service Manual Pg. 532)
            // Note: the comments refer to the diagram above
            for (i = ((byte)CommandStructure.Id); i < numByte; ++i)
            {
                // Process 1 byte
                for (j = 0; j < 8; ++j)
                {
                    // 1. Calculate XOR of the data and the MSB of the shift register (indexed 7)
                    output = (byte) (((command[i] >> j) & 1) ^ shift_reg[7]);

                    // 2. Enable shift out M(i-1) from Shift Register Bit 7 to 6
                    shift_reg[7] = shift_reg[6];

                    // 3. Enable shift 
                    shift_reg[6] = shift_reg[5];
                    // The feedback bit is XORed into register bits 5, 3, 2 and 1 and loaded into
                    // bit 0. Changing these taps, or the order of the assignments, changes every
                    // CRC and the device will reject the frames.
                    shift_reg[5] = (byte) (shift_reg[4] ^ output);
                    shift_reg[4] = shift_reg[3];
                    shift_reg[3] = (byte) (shift_reg[2] ^ output);
                    shift_reg[2] = (byte) (shift_reg[1] ^ output);
                    shift_reg[1] = (byte) (shift_reg[0] ^ output);

                    // 4. Enable load data into 7
                    shift_reg[0] = output;
                }
            }

            // Encapsulate shift register
            for (int i2 = (byte)CommandStructure.Header; i2 < 8; ++i2)
            {
                // Register bit n becomes bit n of the CRC. The shifted values never overlap, so
                // adding them is the same as ORing them.
                crc += (byte) (shift_reg[i2] << i2);
            }
            return crc;
        }
        /// <summary>
        /// Method validating the command data is within valid range
        /// </summary>
        /// <param name="data">data value</param>
        /// <param name="maxRange">valid data range</param>
        private static void ValidateData(short data, short maxRange)
        {
            // The upper limit is inclusive, so for example Span accepts 0, 1 and 2.
            if (data < 0 || data > maxRange)
                throw new System.Exception("Command parameter not within command limits.");
        }
        /// <summary>
        /// Method validating the command data is within valid range min - max
        /// </summary>
        /// <param name="data">data value</param>
        /// <param name="maxRange">valid data range</param>
        private static void ValidateData(short data, short minRange, short maxRange)
        {
            if (data < minRange || data > maxRange)
                throw new System.Exception("Command parameter not within command limits.");
        }
        private static void ValidateDataProbe(short data, short maxRange)
        {

            // The dummy value 255 is let through even when it is above the range, so a probe
            // command can carry the same no-value marker that CreateCommand(id) uses.
            if (data != DUMMY_DATA)
            {
                if (data < 0 || data > maxRange)
                    throw new System.Exception("Command parameter not within command limits.");
            }
        }

        #region Commands
        /// <summary>
        /// Create ask for presence command (query which type of chirp pulse compression)
        /// </summary>
        /// <returns>The command data array</returns>
        public static byte[] AskForPresence()
        {
            return (CreateCommand(ChirpCommand.ID.AskForPresence));
        }
        /// <summary>
        /// Create the origin command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] Origin(short data)
        {
            // The origin accepts 0 to 1406 inclusive, which needs both data bytes.
            ChirpCommand.ValidateData(data, 1406);
            return (CreateCommand(ChirpCommand.ID.Origin, data));
        }
        /// <summary>
        /// Create the span command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] Span(short data)
        {
            ChirpCommand.ValidateData(data, 2);
            return (CreateCommand(ChirpCommand.ID.Span, data));
        }
        /// <summary>
        /// Create the modulation command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] Modulation(short data)
        {
            ChirpCommand.ValidateData(data, 1);
            return (CreateCommand(ChirpCommand.ID.Modulation, data));
        }
        /// <summary>
        /// Create the ifchirpoutput command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] IFChirpOutput(short data)
        {
            ChirpCommand.ValidateData(data, 2);
            return (CreateCommand(ChirpCommand.ID.IFChirpOutput, data));
        }
        /// <summary>
        /// Create the Monitor A output command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] MonitorAOutput(short data)
        {
            ChirpCommand.ValidateData(data, 6);
            return (CreateCommand(ChirpCommand.ID.MonitorAOutput, data));
        }
        /// <summary>
        /// Create the Monitor B output command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] MonitorBOutput(short data)
        {
            ChirpCommand.ValidateData(data, 6);
            return (CreateCommand(ChirpCommand.ID.MonitorBOutput, data));
        }
        /// <summary>
        /// Create the Domain command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] Domain(short data)
        {
            ChirpCommand.ValidateData(data, 1);
            return (CreateCommand(ChirpCommand.ID.Domain, data));
        }
        /// <summary>
        /// Create the BT command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] BT(short data)
        {
            ChirpCommand.ValidateData(data, 1);
            return (CreateCommand(ChirpCommand.ID.BT, data));
        }
        /// <summary>
        /// Create the Weighting window command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] WeightingWindow(short data)
        {
            ChirpCommand.ValidateData(data, 4);
            return (CreateCommand(ChirpCommand.ID.WeightingWindow, data));
        }

        /// <summary>
        /// Create the Scope Probe  command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] ScopeProbe1(short data)
        {
            // The probe commands accept 0 to 6 or the dummy value 255.
            ChirpCommand.ValidateDataProbe(data, 6);
            return (CreateCommand(ChirpCommand.ID.ScopeProbe1, data));
        }
        /// <summary>
        /// Create the Scope Probe  command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] ScopeProbe2(short data)
        {
            ChirpCommand.ValidateDataProbe(data, 6);
            return (CreateCommand(ChirpCommand.ID.ScopeProbe2, data));
        }
        /// <summary>
        /// Create the Scope external trig command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] ScopeExternalTrig(short data)
        {
            ChirpCommand.ValidateDataProbe(data, 6);
            return (CreateCommand(ChirpCommand.ID.ScopeExtTrig, data));
        }
        /// <summary>
        /// Create the Spectrum probe 1 command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] SpectrumProbe1(short data)
        {
            // The spectrum probes accept 0 to 5 or the dummy value 255.
            ChirpCommand.ValidateDataProbe(data, 5);
            return (CreateCommand(ChirpCommand.ID.SpectrumProbe1, data));
        }
        /// <summary>
        /// Create the Spectrum probe 2 command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] SpectrumProbe2(short data)
        {
            ChirpCommand.ValidateDataProbe(data, 5);
            return (CreateCommand(ChirpCommand.ID.SpectrumProbe2, data));
        }

        /// <summary>
        /// Create the RefreshScope  command data array
        /// </summary>
        /// <returns>The command data array</returns>
        public static byte[] RefreshScope()
        {
            return (CreateCommand(ChirpCommand.ID.RefreshScope));
        }

        /// <summary>
        /// Create the RefreshSpetrum command data array
        /// </summary>
        /// <returns>The command data array</returns>
        public static byte[] RefreshSpectrum()
        {
            return (CreateCommand(ChirpCommand.ID.RefreshSpectrum));
        }
        /// <summary>
        /// Create the Update FW command data array
        /// </summary>
        /// <param name="data">The data to send along with the command</param>
        /// <returns>The command data array</returns>
        public static byte[] UpdateFirmware(byte[] data)
        {
            // Only the length of the image is encoded, as a 32-bit value in the large frame. The
            // image bytes themselves are not part of this command.
            return (CreateLargeCommand(ChirpCommand.ID.UpdateFirmware, data.GetLength(0)));
        }

        /// <summary>
        /// Create the Scope timebase command data array
        /// </summary>
        /// <param name="data">The command data to set in the command array</param>
        /// <returns>The command data array</returns>
        public static byte[] ScopeTimebase(short data)
        {
            // The timebase has a lower limit as well: only 8 to 14 inclusive is accepted.
            ValidateData(data, 8, 14);
            return (CreateCommand(ChirpCommand.ID.ScopeTimebase, data));
        }
        #endregion
        #region Utility Methods
        /// <summary>
        /// Hook for dumping the command data; currently does nothing
        /// </summary>
        /// <param name="command">The chirp command data</param>
        static public void DumpCommand(byte[] command)
        {
        }
        #endregion
    }
}
