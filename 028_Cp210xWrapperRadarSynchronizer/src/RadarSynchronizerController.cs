namespace Cp210xWrapper.RadarSynchronizer
{
    public class RadarSynchronizerController : Cp210xController
    {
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
            return commandFactory.Speed(data);
        }

        public byte[] GetParameters()
        {
            return commandFactory.GetParameters();
        }

        /// <summary>
        /// Replaces the factory the base controller holds. Each wrapper method forwards to it, and
        /// its casts rely on it being a RadarSynchronizerCommandFactory.
        /// </summary>
        public RadarSynchronizerController() : base()
        {
            // This assignment runs only after the base constructor finishes, so the base
            // constructor never sees the radar factory.
            commandFactory = new RadarSynchronizerCommandFactory();
        }
    }
}
