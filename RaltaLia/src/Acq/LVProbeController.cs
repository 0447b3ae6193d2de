/*
 * Routes set, remove and remove-all requests from clients to a single ManageScopeProbe that
 * subclasses implement over the RTM register access taken from the factory. Instrument ids are
 * never passed on.
 */
using System;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Probe controller of a module: connects its test points to the scope probes through the RTM.
    /// </summary>
    public abstract class LVProbeController : MarshalByRefObject, IProbeController
    {
        public enum Action
        {
            Set,
            Remove,
            RemoveAll
        }

        protected IIo mIIo;

        protected LVProbeController(IFactory acqFactory)
        {
            mIIo = (IIo)acqFactory.GetInstanceOf(typeof(IRtmController));
        }

        public void SetProbe(int idProbe, int idInstrument, int idModule, int idTestPoint)
        {
            ManageScopeProbe(Action.Set, idProbe, idModule, idTestPoint);
        }

        public void RemoveProbe(int idProbe, int idInstrument, int idModule, int idTestPoint)
        {
            ManageScopeProbe(Action.Remove, idProbe, idModule, idTestPoint);
        }

        public void RemoveAllProbes()
        {
            ManageScopeProbe(Action.RemoveAll, -1, -1, -1);
        }

        public void RemoveAllProbes(int idInstrument)
        {
            // Makes the same call as the overload without arguments, so the instrument id does not
            // narrow the removal.
            ManageScopeProbe(Action.RemoveAll, -1, -1, -1);
        }

        protected abstract void ManageScopeProbe(Action action, int idProbe, int idModule, int idTestPoint);

        /// <summary>
        /// A null lease keeps the remoted object alive for as long as the process runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
