using RaltaLia.Acq;
using RaltaLia.Acq.Rtm;
using System;
using RaltaLia.SyriLio.BeldaVia.Data;
using RaltaLia.SyriLio.BeldaVia.Data.Dpr;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.SyriLio.BeldaVia
{
    /// <summary>
    /// Cette classe permet de faire l'acquisition sur le module LV9210-90 (RTS-DPR).
    /// </summary>
    public class LVDataMonitorAcqDataProvider : LVDedicatedAcqDataProvider
    {
        /// <summary>
        /// Constructeur de la classe.
        /// </summary>
        /// <param name="acqFactory">La factory d'acquisition servant à initialiser le IRtmController, IBufferController et IIo utilisés par cet acquisition data provider.</param>
        public LVDataMonitorAcqDataProvider(IFactory acqFactory)
        {
            // Initialise les contrôleurs
            mBufferController = (IBufferController)acqFactory.GetInstanceOf(typeof(IRtmController));
            mIIo = (IIo)acqFactory.GetInstanceOf(typeof(IRtmController));

            // Initialise les membres de la base (LVAcqDataProvider)
            InitDataReception(typeof(LVDataMonitorData), 1);
        }

        public override LVAcqData[] GetData()
        {
            try
            {
                LVAcqData[] dataMonitor;
                dataMonitor = base.GetData(666);	//On passe en param la durée d'acquisition

                RequestData();	//On relance l'acquisition

                return dataMonitor;
            }
            catch (Exception)
            {
                return new LVAcqData[] { new LVDataMonitorData() };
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
            const uint one = 0x1;
            mIIo.Write(RtmParameter.MonitorRefreshData, one);
        }
    }
}
