using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia.Data.Apr;

namespace RaltaLia.SyriLio.BeldaVia
{
    /// <summary>
    /// Cette classe permet de contrôler les sondes du Rts-Apr.
    /// </summary>
    public class SyriLioAprProbeController : LVProbeController
    {
        //Variable pour sauvegarder l'état des points de test utilisés comme sonde.
        private uint mScopeTestPoint;
        private uint mExternalTrigTestPoint;

        public SyriLioAprProbeController(IFactory acqFactory)
            : base(acqFactory)
        {
        }

        protected override void ManageScopeProbe(Action action, int idProbe, int idModule, int idTestPoint)
        {
            switch (action)
            {
                case Action.Set:
                    SetScopeProbe(idProbe, idModule, idTestPoint);
                    break;
                case Action.Remove:
                    RemoveScopeProbe(idProbe, idModule, idTestPoint);
                    break;
                default:
                    throw new System.Exception("Action " + action.ToString() + "non supportée");
            }
        }

        protected void SetScopeProbe(int idProbe, int idModule, int idTestPoint)
        {
            RemoveScopeProbe(idProbe, idModule, idTestPoint);

            int tp = idTestPoint;

            switch (idProbe)
            {
                // Les sondes sont inversées pour permettre une compatibilité avec les versions 4.x du logiciel.
                // Ceci est uniquement valide sur le Rts.  Sur les autres modules, il n'y a pas de soucis puisque l'ordre des points de test et sondes est identique.
                case 0:     // ScopeProbe2
                    mScopeTestPoint |= ((uint)tp << 0);
                    break;
                case 1:     // ScopeProbe1
                    mScopeTestPoint |= ((uint)tp << 16);
                    break;
                case 2:     // ScopeExternalTrig
                    mExternalTrigTestPoint |= ((uint)tp << 0);
                    break;
                default:
                    throw new System.Exception("ID de sonde non valide");
            }

            // Envoie la requêtes d'écriture sur les registres HW
            mIIo.Write(RtmParameter.AprScopeTestPointMux, mScopeTestPoint);
            mIIo.Write(RtmParameter.AprExternalTrigMux, mExternalTrigTestPoint);
        }

        protected void RemoveScopeProbe(int idProbe, int idModule, int idTestPoint)
        {
            switch (idProbe)
            {
                case 0:     // ScopeProbe2
                    mScopeTestPoint &= 0xFFFF0000;
                    break;
                case 1:     // ScopeProbe1
                    mScopeTestPoint &= 0x0000FFFF;
                    break;
                case 2:     // ScopeExternalTrig
                    mExternalTrigTestPoint &= 0xFFFF0000;
                    break;
                default:
                    throw new System.Exception("ID de sonde non valide");
            }

            // Envoie la requêtes d'écriture sur les registres HW
            mIIo.Write(RtmParameter.AprScopeTestPointMux, mScopeTestPoint);
            mIIo.Write(RtmParameter.AprExternalTrigMux, mExternalTrigTestPoint);
        }
    }
}
