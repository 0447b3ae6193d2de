/*
 * Exposes radar synchronizer commands on a Cp210xController by forwarding each call to one
 * RadarSynchronizerCommandFactory and returning the bytes it builds, without sending them in this
 * code.
 */
namespace Cp210xWrapper.RadarSynchronizer
{
    public class RadarSynchronizerController : Cp210xController
    {
        /// <summary>
        /// Every wrapper method depends on this being set; it is protected, so a subclass may
        /// replace it.
        /// </summary>
        protected RadarSynchronizerCommandFactory commandFactory;

        public byte[] PrfCode(byte data)
        {
            return commandFactory.PrfCode(data);
        }

        public byte[] PrfMode(byte data)
        {
            return commandFactory.PrfMode(data);
        }

        public byte[] RotationMode(byte data)
        {
            return commandFactory.RotationMode(data);
        }

        public byte[] DisplayMode(byte data)
        {
            return commandFactory.DisplayMode(data);
        }

        public byte[] Speed(int data)
        {
            // Range checks happen in the factory, not here.
            return commandFactory.Speed(data);
        }

        public byte[] GetParameters()
        {
            return commandFactory.GetParameters();
        }

        /// <summary>
        /// Sets the radar factory that each wrapper method forwards to.
        /// </summary>
        public RadarSynchronizerController() : base()
        {
            commandFactory = new RadarSynchronizerCommandFactory();
        }
    }
}
