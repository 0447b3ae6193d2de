using RaltaLia.Acq;
using System;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.Acq.Rtm;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.BeldaVia
{
    /// <summary>
    /// Acquisition provider pour le 9419 (Isar).
    /// </summary>
    public class IsarAcqDataProvider : LVDedicatedAcqDataProvider
    {
        public IsarAcqDataProvider(IFactory acqFactory)
        {
            mBufferController = (IBufferController)acqFactory.GetInstanceOf(typeof(IRtmController));
            mIIo = (IIo)acqFactory.GetInstanceOf(typeof(IRtmController));
            InitDataReception(typeof(RcsIsarAcqData), 1);
        }

        public override LVAcqData[] GetData()
        {
            try
            {
                return base.GetData(666);  //On passe en param la durée d'acquisition
            }
            catch (Exception)
            {
                return new LVAcqData[] { new RcsIsarAcqData() };
            }
        }

        /// <summary>
        /// Cette méthode permet d'initialiser la réception des données.
        /// </summary>
        /// <param name="dataType">Type des données à recevoir.</param>
        /// <param name="bufferSize">Le nombre de données contenues dans le buffer.</param>
        protected override void InitDataReception(Type dataType, int bufferSize)
        {
            // Initialise le buffer d'acquisition
            mDataType = dataType;
            mDataBuffer = new LVAcqDataBuffer(dataType, bufferSize, true);

            // Envoie la requête de lecture sur le canal B au IRtmController via le ICommonBufferController
            mBufferController.AddBuffer(mDataBuffer);

            // Indique que l'acquisition est disponible.
            mIsReady = true;
        }

        protected override void RequestData()
        {
            // Non nécessaire car l'acquisition sur le 9419 tourne continuellement.
        }
    }
}
