using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.SyriLio.Global.Common;
using System;

namespace RaltaLia.SyriLio.BeldaVia
{
    /// <summary>
    /// Cette classe permet de contrôler les sondes du 9616.
    /// </summary>
    public class ChirpProbeController : MarshalByRefObject, IProbeController
    {
        /// <summary>
        /// Null until InitializeChirpController is called; SetProbe and RemoveProbe use it without
        /// a check.
        /// </summary>
        private IChirpController chirpController;

        //Variable pour sauvegarder l'état des points de test utilisés comme sonde.
        private uint mScopeTestPoint;
        private uint mExternalTrigTestPoint;

        /// <summary>
        /// Ajoute une sonde.
        /// </summary>
        /// <param name="idProbe">L'id de la sonde à ajouter. 0: ScopeProbe1, 1: ScopeProbe2, 2: ScopeExternalTrig, 3: SpectrumProbe1, 4: SpectrumProbe2</param>
        /// <param name="idInstrument">Valeurs autorisées: 1: DSO.</param>
        /// <param name="idModule">Sans utilité pour le 9616.</param>
        /// <param name="idTestPoint">ID du test point à afficher sur l'instrument.  Valeurs autorisées: AllInstruments.Testpoint.</param>
        public void SetProbe(int idProbe, int idInstrument, int idModule, int idTestPoint)
        {
            // idInstrument and idModule are ignored; only idProbe selects the channel.
            switch (idProbe)
            {
                case (int)ProbeId.ScopeProbe1:
                    // In an unchecked context the cast keeps only the low 8 bits, so 300 becomes
                    // 44. 255 is the same value RemoveProbe sends.
                    chirpController.ScopeProbe1((byte)idTestPoint);
                    break;
                case (int)ProbeId.ScopeProbe2:
                    chirpController.ScopeProbe2((byte)idTestPoint);
                    break;
                case (int)ProbeId.ScopeExternalTrig:
                    chirpController.ScopeExternalTrig((byte)idTestPoint);
                    break;
                case (int)ProbeId.SpectrumProbe1:
                    chirpController.SpectrumProbe1((byte)idTestPoint);
                    break;
                case (int)ProbeId.SpectrumProbe2:
                    chirpController.SpectrumProbe2((byte)idTestPoint);
                    break;
                default:
                    // Any idProbe outside the five ProbeId cases ends up here, and nothing is sent
                    // to the controller.
                    throw new Exception("ID de sonde non valide");
            }
        }

        /// <summary>
        /// Retire une sonde.
        /// </summary>
        /// <param name="idProbe">L'id de la sonde à retirer. 0: ScopeProbe1, 1: ScopeProbe2, 2: ScopeExternalTrig, 3: SpectrumProbe1, 4: SpectrumProbe2</param>
        /// <param name="idInstrument">Valeurs autorisées: 1: DSO.</param>
        /// <param name="idModule"> Sans utilité pour le 9616.</param>
        /// <param name="idTestPoint">ID du test point à afficher sur l'instrument.  Valeurs autorisées: AllInstruments.Testpoint.</param>
        public void RemoveProbe(int idProbe, int idInstrument, int idModule, int idTestPoint)
        {
            // idTestPoint is ignored here; every channel is cleared by sending 255.
            switch (idProbe)
            {
                case (int)ProbeId.ScopeProbe1:
                    chirpController.ScopeProbe1(255);
                    break;
                case (int)ProbeId.ScopeProbe2:
                    chirpController.ScopeProbe2(255);
                    break;
                case (int)ProbeId.ScopeExternalTrig:
                    chirpController.ScopeExternalTrig(255);
                    break;
                case (int)ProbeId.SpectrumProbe1:
                    chirpController.SpectrumProbe1(255);
                    break;
                case (int)ProbeId.SpectrumProbe2:
                    chirpController.SpectrumProbe2(255);
                    break;
                default:
                    throw new Exception("ID de sonde non valide");
            }
        }

        public void RemoveAllProbes()
        {
            // Both overloads always throw, so all probes cannot be cleared through this class.
            throw new NotImplementedException("Cette méthode n'est pas utilisée dans SYRILIO");
        }

        public void RemoveAllProbes(int idInstrument)
        {
            throw new NotImplementedException("Cette méthode n'est pas utilisée dans SYRILIO");
        }

        /// <summary>
        /// There is no null check, so passing null makes later probe calls fail. Calling this again
        /// replaces the controller.
        /// </summary>
        public void InitializeChirpController(IChirpController chirpCtrl)
        {
            chirpController = chirpCtrl;
        }

        public enum Action
        {
            Set,
            Remove,
            RemoveAll
        }
    }
}
