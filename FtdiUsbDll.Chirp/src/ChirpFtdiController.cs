/*
 * Gives an FtdiController some of the chirp commands by forwarding each call to its own
 * ChirpCommandFactory and returning the bytes unchanged. These methods build bytes but do not send
 * them, so the caller must transmit the result. Validation exceptions thrown by the factory reach
 * the caller unhandled.
 */
using FtdiUsbDll.Controller;

namespace FtdiUsbDll.Chirp
{
    public class ChirpFtdiController : FtdiController 
    {
        /// <summary>
        /// Each controller instance gets its own factory; it is protected so subclasses can reach
        /// factory commands that are not forwarded here.
        /// </summary>
        protected ChirpCommandFactory commandFactory = new ChirpCommandFactory();
        
        public byte[] Domain(short data)
        {
            return commandFactory.Domain(data);
        }

        public byte[] ScopeProbe1(short data)
        {
            return commandFactory.ScopeProbe1(data);
        }

        public byte[] ScopeProbe2(short data)
        {
            return commandFactory.ScopeProbe2(data);
        }

        public byte[] ScopeExternalTrig(short data)
        {
            return commandFactory.ScopeExternalTrig(data);
        }

        public byte[] SpectrumProbe1(short data)
        {
            return commandFactory.SpectrumProbe1(data);
        }

        public byte[] SpectrumProbe2(short data)
        {
            return commandFactory.SpectrumProbe2(data);
        }

        public byte[] RefreshScope()
        {
            return commandFactory.RefreshScope();
        }

        public byte[] RefreshSpectrum()
        {
            return commandFactory.RefreshSpectrum();
        }

        public byte[] ScopeTimebase(short data)
        {
            return commandFactory.ScopeTimebase(data);
        }

        public byte[] AskForPresence()
        {
            return commandFactory.AskForPresence();
        }
    }
}
