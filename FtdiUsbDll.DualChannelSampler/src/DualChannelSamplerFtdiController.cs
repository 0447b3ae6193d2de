/*
 * Gives an FtdiController a way to build sampler command frames through its own factory instance.
 * Each method only returns the factory's bytes and sends nothing, so transmission is left to the
 * caller.
 */
using FtdiUsbDll.Controller;

namespace FtdiUsbDll.DualChannelSampler
{
    public class DualChannelSamplerFtdiController : FtdiController
    {
        protected DualChannelSamplerCommandFactory commandFactory = new DualChannelSamplerCommandFactory();

        public byte[] AskForPresence()
        {
            return commandFactory.AskForPresence();
        }
        public byte[] GetParameters()
        {
            return commandFactory.GetParameters();
        }
        public byte[] Range(byte range)
        {
            return commandFactory.Range(range);
        }
        public byte[] Origin(short origin)
        {
            return commandFactory.Origin(origin);
        }
    }
}
