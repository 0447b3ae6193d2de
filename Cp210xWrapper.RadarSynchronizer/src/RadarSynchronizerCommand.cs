/*
 * Builds the radar synchronizer's six command objects, each pairing a fixed one-byte id (0x01 to
 * 0x06) with a data value; the factory checks that value and turns the command into bytes.
 */
using Usb.Controller;

namespace Cp210xWrapper.RadarSynchronizer
{
    public class RadarSynchronizerCommand : Command
    {
        /// <summary>
        /// Every command passes the same third argument, 7, to the base Command.
        /// </summary>
        public RadarSynchronizerCommand(byte id, int data) : base(id, data, 7)
        {
        }

        public static Command PrfCode(byte data)
        {
            return new RadarSynchronizerCommand(0x01, data);
        }

        public static Command PrfMode(byte data)
        {
            return new RadarSynchronizerCommand(0x02, data);
        }

        public static Command RotationMode(byte data)
        {
            return new RadarSynchronizerCommand(0x03, data);
        }

        public static Command DisplayMode(byte data)
        {
            return new RadarSynchronizerCommand(0x04, data);
        }

        public static Command Speed(int data)
        {
            return new RadarSynchronizerCommand(0x05, data);
        }

        public static Command GetParameters()
        {
            // This request takes no input, so its data is fixed at 0.
            return new RadarSynchronizerCommand(0x06, 0);
        }
    }
}
