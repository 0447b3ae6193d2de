/*
 * Checks each setting and serializes the matching RadarSynchronizerCommand through the base
 * CreateCommand under header byte 94; the controller forwards its calls here.
 */
using Usb.Controller;

namespace Cp210xWrapper.RadarSynchronizer
{
    public class RadarSynchronizerCommandFactory : CommandFactory
    {
        /// <summary>
        /// The new keyword hides the base HEADER, and as a static field it is set before any
        /// constructor runs, so base(HEADER) receives 94.
        /// </summary>
        protected static new byte HEADER = 94;

        public RadarSynchronizerCommandFactory() : base(HEADER)
        {
        }

        public byte[] PrfCode(byte data)
        {
            ValidateData(data, 4);
            return CreateCommand(RadarSynchronizerCommand.PrfCode(data));
        }

        public byte[] PrfMode(byte data)
        {
            ValidateData(data, 1);
            return CreateCommand(RadarSynchronizerCommand.PrfMode(data));
        }

        public byte[] RotationMode(byte data)
        {
            ValidateData(data, 2);
            return CreateCommand(RadarSynchronizerCommand.RotationMode(data));
        }

        public byte[] DisplayMode(byte data)
        {
            ValidateData(data, 1);
            return CreateCommand(RadarSynchronizerCommand.DisplayMode(data));
        }

        public byte[] Speed(int data)
        {
            // Speed is the only int setting, and it is checked against both a lower bound of 20736
            // and an upper bound of 103680.
            ValidateData(data, 20736, 103680);
            return CreateCommand(RadarSynchronizerCommand.Speed(data));
        }

        public byte[] GetParameters()
        {
            // There is no ValidateData call, because the data is always 0.
            return CreateCommand(RadarSynchronizerCommand.GetParameters());
        }
    }
}
