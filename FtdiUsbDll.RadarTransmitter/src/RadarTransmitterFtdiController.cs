/*
 * Adds radar-transmitter operations to the FTDI controller. Each call is delegated to this
 * controller's own RadarTransmitterCommandFactory, and the encoded bytes it returns are passed
 * back unchanged.
 */
#region Using Directives


using Usb.Controller;

using FtdiUsbDll.Controller;

#endregion

namespace FtdiUsbDll.RadarTransmitter
{
    public class RadarTransmitterFtdiController : FtdiController
    {
        #region Fields

        /// <summary>
        /// One factory per controller instance, created with the object. Every public method below
        /// reads it, and being protected it is visible to subclasses.
        /// </summary>
        protected RadarTransmitterCommandFactory commandFactory = new RadarTransmitterCommandFactory();

        #endregion

        #region Public API

        public byte[] AskForPresence()
        {
            return commandFactory.AskForPresence();
        }

        /// <summary>
        /// Range checks on data happen in the factory's ValidateData call, not in this layer.
        /// </summary>
        public byte[] RfPower(byte data)
        {
            return commandFactory.RfPower(data);
        }

        public byte[] GetParameters()
        {
            return commandFactory.GetParameters();
        }

        public byte[] Mode(byte data)
        {
            return commandFactory.Mode(data);
        }

        public byte[] PulseWidth(byte data)
        {
            return commandFactory.PulseWidth(data);
        }

        public byte[] FrequencyCarrier(short data)
        {
            return commandFactory.FrequencyCarrier(data);
        }

        public byte[] FmFrequency(byte data)
        {
            return commandFactory.FmFrequency(data);
        }

        public byte[] FmDeviation(short data)
        {
            return commandFactory.FmDeviation(data);
        }
        #endregion
    }
}
