/*
 * Turns sampler commands into byte frames. Each method gets its Command from
 * DualChannelSamplerCommand and passes it to the inherited CreateCommand. Range and Origin first
 * check their argument through ValidateData. The fixed header byte is handed to the base class at
 * construction, so it is shared by every frame this factory makes.
 */
using System;

namespace FtdiUsbDll.DualChannelSampler
{
    public class DualChannelSamplerCommandFactory : Usb.Controller.CommandFactory
    {
        private static readonly byte HEADER = 0x65;
        /// <summary>
        /// These are public constants describing the parameters reply; the builders here never use
        /// them.
        /// </summary>
        public static readonly byte ACK_PARAMS_HEADER = 0xAB;
        public static readonly byte ACK_PARAMS_LENGTH = 0x07;

        public DualChannelSamplerCommandFactory() : base(HEADER)
        {

        }

        public byte[] Range(byte range)
        {
            ValidateData(range, 0x02);
            return CreateCommand(DualChannelSamplerCommand.Range(range));
        }
        public byte[] Origin(short origin)
        {
            // Origin is checked against two values, 0x01 and 0x0FA0 (4000 decimal), before its
            // command is built.
            ValidateData(origin, 0x01, 0x0FA0);
            return CreateCommand(DualChannelSamplerCommand.Origin(origin));
        }

        /// <summary>
        /// Request DualChannelSampler setting params.
        /// </summary>
        public byte[] GetParameters()
        {
            return CreateCommand(DualChannelSamplerCommand.GetParameters());
        }

        /// <summary>
        /// Request DualChannelSampler presence.
        /// </summary>
        public byte[] AskForPresence()
        {
            return CreateCommand(DualChannelSamplerCommand.AskForPresence());
        }
        /// <summary>
        /// Change the bitstream on the eeprom.
        /// </summary>
        public byte[] UpdateBitStream(Int32 fileSize)
        {
            return CreateCommand(DualChannelSamplerCommand.UpdateBitStream(fileSize));
        }

    }
}
