/*
 * Shows scope curves that come from one of two sources: a remoting acquisition factory or a chirp
 * controller's DataReadyScope event. Each constructor builds the settings and a factory proxy, and
 * records the mode in moduleType. StartThreadAcq then picks a path. Chirp subscribes
 * UpdateDataChirp; any other mode starts an LVAcqClient that calls InitializeData and UpdateData.
 * Both update methods cast the payload to ScopeData, pass its Channel1, Channel2 and ExtTrig to
 * ModuleForm, and mark EnabledLastAcq. Dispose stops the client, unsubscribes from the controller
 * and disposes child controls.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.Instruments.Scope;
using RaltaLia.Settings;
using RaltaLia.Utilitaries;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.SyriLio.ScopeRts
{
    public class ScopeRtsModule : ScopeModule
    {
        #region Enum

        public enum ModuleType
        {
            None,
            Dpr,
            Apr,
            Rtt,
            Rpaa,
            Chirp
        }
        #endregion

        #region Fields
        private IAcqClient acqClient;
        private RaltaLia.SyriLio.BeldaVia.Data.ScopeData curvePoints;
        private RaltaLia.SyriLio.BeldaVia.IChirpController chirpController;
        private Thread acqThreadChirp;
        #endregion

        #region Constructors
        public ScopeRtsModule(IntPtr hParent, ModuleType type, string aUri)
            : base(hParent, new ScopeRtsNewSettings(type))
        {

            // Connects through .NET Remoting to the factory at that URI; GetObject only
            // builds a proxy, so a missing service surfaces later, when InitializeData calls
            // CreateInstance.
            mAcqFactory = (IFactory)Activator.GetObject(typeof(IFactory), aUri);
            moduleType = type;
        }

        /// <summary>
        /// Still creates a factory proxy, at a fixed local endpoint, though the chirp path never
        /// calls InitializeData.
        /// </summary>
        public ScopeRtsModule(IntPtr hParent, ModuleType type, RaltaLia.SyriLio.BeldaVia.IChirpController chirpCtrl)
            : base(hParent, new ScopeRtsNewSettings(type, chirpCtrl))
        {
            chirpController = chirpCtrl;
            mAcqFactory = (IFactory)Activator.GetObject(typeof(IFactory), "tcp://localhost:" + 9000.ToString() + "/LVRtsAcq.rem");
            moduleType = type;
        }

        #endregion

        #region Properties
        public ModuleType moduleType
        {
            get;
            set;
        }

        /// <summary>
        /// The parameter hides the moduleType property, so the argument decides the path and the
        /// stored value is ignored.
        /// </summary>
        public void StartThreadAcq(ModuleType moduleType)
        {
            if (moduleType == ModuleType.Chirp)
                StartThreadsChirp();
            else
                StartThreads();
        }
        #endregion

        #region Methods
        public override void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        public override void StartInstrument(Type instrument)
        {
        }

        public void StartThreads()
        {
            // InitializeData and UpdateData are handed over as delegates before the client thread
            // is resumed.
            acqClient = new LVAcqClient(InitializeData, UpdateData);

            ((LVAcqClient)acqClient).ResumeThread();
        }

        public void StartThreadsChirp()
        {
            // Each call adds one more subscription, and Dispose removes only one.
            chirpController.DataReadyScope += new EventHandler<RaltaLia.SyriLio.BeldaVia.DataReadyChirpEventArgs>(UpdateDataChirp);
        }

        public override void Dispose()
        {
            // Null in chirp mode or when StartThreads was never called.
            if (acqClient != null)
            {
                ((LVAcqClient)acqClient).StopThread();
            }

            if (chirpController != null)
            {
                // A new delegate instance still removes the handler, because delegates compare
                // equal by target and method.
                chirpController.DataReadyScope -= new EventHandler<RaltaLia.SyriLio.BeldaVia.DataReadyChirpEventArgs>(UpdateDataChirp);
            }

            foreach (Control ctrl in Controls)
            {
                ctrl.Dispose();
            }

            base.Dispose();
        }

        #endregion

        #region InitializeMethods
        public override int Initialize()
        {
            // The form receives the same scopeNewSettings whose EnabledLastAcq the update methods
            // set.
            Controls.Add(new ScopeRtsModuleForm(mParentWindow, scopeNewSettings));

            return 0;
        }

        protected override void InitializeAcq()
        {
        }

        protected IAcqDataProvider InitializeData()
        {
            IBasicAcqDataProvider dataAcqProvider;

            // This is the first real remote call, so an unreachable factory fails here.
            dataAcqProvider = (IBasicAcqDataProvider)mAcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);

            dataAcqProvider.InitDataReception(typeof(RaltaLia.SyriLio.BeldaVia.Data.ScopeData), 1);

            return dataAcqProvider;
        }
        #endregion

        #region UpdateMethods
        protected void UpdateData(LVAcqData[] aData)
        {
            // Null or empty batches are ignored, and only element 0 is drawn.
            if ((aData == null) || (aData.Length == 0))
            {
                return;
            }
            // The cast is outside the try, so a payload that is not ScopeData throws to the
            // caller.
            curvePoints = (RaltaLia.SyriLio.BeldaVia.Data.ScopeData)aData[0];
            try
            {
                ((ScopeModuleForm)ModuleForm).UpdateData(curvePoints.Channel1, curvePoints.Channel2, curvePoints.ExtTrig);

                // Set once, on the first frame that reaches the form without throwing; a failed
                // update leaves it unchanged.
                if (scopeNewSettings.EnabledLastAcq != EnabledDisabledEnum.Enabled)
                {
                    scopeNewSettings.EnabledLastAcq = EnabledDisabledEnum.Enabled;
                }
            }
            catch
            {
                Trace.Write("Erreur dans le refresh des données");
            }
        }

        protected void UpdateDataChirp(Object sender, RaltaLia.SyriLio.BeldaVia.DataReadyChirpEventArgs e)
        {
            // No application instance means the frame is dropped.
            if (Instruments.Scope.Scope.GetApp() == null)
                return;
            // As in UpdateData, a wrong payload type throws back to whoever raised the event.
            curvePoints = (RaltaLia.SyriLio.BeldaVia.Data.ScopeData)e.Data;
            try
            {
                ((ScopeModuleForm)ModuleForm).UpdateData(curvePoints.Channel1, curvePoints.Channel2, curvePoints.ExtTrig);

                if (scopeNewSettings.EnabledLastAcq != EnabledDisabledEnum.Enabled)
                {
                    scopeNewSettings.EnabledLastAcq = EnabledDisabledEnum.Enabled;
                }
            }
            catch
            {
                Trace.Write("Erreur dans le refresh des données");
            }
        }
        #endregion

    }
}
