/*
 * Turns chirp settings into byte arrays ready to send. Each public method first checks its
 * argument against that command's limits, then gets a Command from ChirpCommand and passes it to
 * the inherited CreateCommand, which builds the bytes using the 0x55 header given to the base
 * constructor. Most methods check with the inherited ValidateData, but the probe commands use the
 * local ValidateDataProbe. A value that fails a check throws before any bytes are built.
 */
using Usb.Controller;

namespace FtdiUsbDll.Chirp
{
    public class ChirpCommandFactory : global::Usb.Controller.CommandFactory
    {
        /// <summary>
        /// Public constant 0xAB, distinct from the 0x55 header this factory puts on its own
        /// commands.
        /// </summary>
        public const byte ACK_HEADER = 0xAB;
        private static readonly byte HEADER = 0x55;

        public ChirpCommandFactory() : base(HEADER)
        {
        }

        /// <summary>
        /// Accepts 255 whatever maxRange is; any other value must lie in 0..maxRange inclusive, or
        /// a System.Exception is thrown. For example, with maxRange 6, the values 255 and 6 pass,
        /// while 7 and -1 throw.
        /// </summary>
        private void ValidateDataProbe(short data, short maxRange)
        {
            if(data != 255)
            {
                if(data < 0 || data > maxRange)
                {
                    throw new global::System.Exception("Command parameter not within command limits.");
                }
            }
        }
        
        public byte[] AskForPresence()
        {
            return CreateCommand(ChirpCommand.AskForPresence());
        }

        public byte[] Origin(short data) 
        {
            // 0x57e is 1406 in decimal, the largest upper limit passed anywhere in this class.
            ValidateData(data, 0x57e);
            return CreateCommand(ChirpCommand.Origin(data));
        }

        public byte[] Span(short data) 
        {
            ValidateData(data, 0x2);
            return CreateCommand(ChirpCommand.Span(data));
        }

        public byte[] Modulation(short data)
        {
            ValidateData(data, 0x1);
            return CreateCommand(ChirpCommand.Modulation(data));
        }

        public byte[] IFChirpOutput(short data) 
        {
            ValidateData(data, 0x2);
            return CreateCommand(ChirpCommand.IFChirpOutput(data));
        }

        public byte[] MonitorAOutput(short data) 
        {
            ValidateData(data, 0x6);
            return CreateCommand(ChirpCommand.MonitorAOutput(data));
        }

        public byte[] MonitorBOutput(short data) 
        {
            ValidateData(data, 0x6);
            return CreateCommand(ChirpCommand.MonitorBOutput(data));
        }

        public byte[] Domain(short data)
        {
            ValidateData(data, 0x1);
            return CreateCommand(ChirpCommand.Domain(data));
        }

        public byte[] BT(short data)
        {
            ValidateData(data, 0x1);
            return CreateCommand(ChirpCommand.BT(data));
        }

        public byte[] WeightingWindow(short data)
        {
            ValidateData(data, 0x4);
            return CreateCommand(ChirpCommand.WeightingWindow(data));
        }

        public byte[] ScopeProbe1(short data)
        {
            // Uses ValidateDataProbe rather than ValidateData, so 255 is accepted here as well as
            // 0..6.
            ValidateDataProbe(data, 0x6);
            return CreateCommand(ChirpCommand.ScopeProbe1(data));
        }

        public byte[] ScopeProbe2(short data)
        {
            ValidateDataProbe(data, 0x6);
            return CreateCommand(ChirpCommand.ScopeProbe2(data));
        }

        public byte[] ScopeExternalTrig(short data)
        {
            ValidateDataProbe(data, 0x6);
            return CreateCommand(ChirpCommand.ScopeExtTrig(data));
        }

        public byte[] SpectrumProbe1(short data)
        {
            ValidateDataProbe(data, 0x5);
            return CreateCommand(ChirpCommand.SpectrumProbe1(data));
        }

        public byte[] SpectrumProbe2(short data)
        {
            ValidateDataProbe(data, 0x5);
            return CreateCommand(ChirpCommand.SpectrumProbe2(data));
        }

        public byte[] RefreshScope()
        {
            return CreateCommand(ChirpCommand.RefreshScope());
        }

        public byte[] RefreshSpectrum()
        {
            return CreateCommand(ChirpCommand.RefreshSpectrum());
        }

        public byte[] UpdateFirmware(byte[] data)
        {
            // Only the array length reaches the command: a 4096-byte image yields
            // ChirpCommand.UpdateFirmware(4096), and the bytes themselves are not included. A null
            // array throws NullReferenceException from GetLength.
            return CreateCommand(ChirpCommand.UpdateFirmware(data.GetLength(0)));
        }

        public byte[] ScopeTimebase(short data)
        {
            // The only call here to the three-argument ValidateData overload, which it calls with
            // 8 and 14.
            ValidateData(data, 8, 14);
            return CreateCommand(ChirpCommand.ScopeTimebase(data));
        }
    }
}
