namespace RaltaLia.Radar.AnalogPulseRadar
{
    using RaltaLia.AcqInterfaces;
    using RaltaLia.Acq;
    using RaltaLia.SyriLio.LVRadarDisplay;
    using RaltaLia.SyriLio.BeldaVia.Data.Apr;
    using RaltaLia.SyriLio;
    using RaltaLia.RadarCommon;
    using System.Collections.Generic;
    using RaltaLia.Acq.Rtm;
    using RaltaLia.Localization;
    using RaltaLia.LocalizationInterfaces;
    using System.Reflection;
    /// <summary>
    /// Functionality class of the analog pulse radar application.
    /// </summary>
    public class LVAprFunctionality : RtsFunctionality, System.IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LVAprFunctionality"/> class.
        /// </summary>
        /// <param name="acqFactory">Acq factory to construct new instances of objects.</param>
        public LVAprFunctionality(IFactory acqFactory) :
            this(acqFactory, false)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Any exception from Disconnect is swallowed, and in that case mController keeps its
            // reference.
            try
            {
                this.Controller.Disconnect();
                this.mController = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LVAprFunctionality"/> class.
        /// </summary>
        /// <param name="acqFactory">Acq factory to construct new instances of objects.</param>
        /// <param name="bStandAlone">Indicates whether the application is launched in stand alone mode.</param>
        public LVAprFunctionality(IFactory acqFactory, bool bStandAlone) :
            base()
        {
            // After clearing, the list holds exactly these three models.
            this.model9431Available.Clear();
            this.model9431Available.Add("9431-10");
            this.model9431Available.Add("9431-20");
            this.model9431Available.Add("9431-30");

            this.CreateController(acqFactory, bStandAlone);

            LVRtsSettings settings = (LVRtsSettings)RadarApp.GetApp().Settings;
            if (bStandAlone == true)
            {
                // The loopback address is the stand-alone marker: Start skips register defaults
                // and Initialize skips the memory read while it is set.
                this.msIp = "127.0.0.1";
            }
            else
            {
                this.msIp = settings[LVRtsSettings.Setting.mIpDefault].ToString();
                this.model = this.GetXmlAdminSettings().GetDefaultRtmModel();
                
                // This is an exact type match, so a subclass or any other controller type leaves
                // the file paths unset and skips validation.
                if (this.Controller.GetType() == typeof(LV9431_10Controller))
                {
                    this.msBitPath = @"..\9431-10 Files\LVRtsApr.bit";
                    this.msOutPath = @"..\9431-10 Files\LVRtsApr.out";
                    this.msDllPath = @"..\9431-10 Files\LVRtsApr.dll";
                    this.msFirmwarePath = @"..\9431-10 Files\firmware9431.cce";
                    this.ValidateRtmType(this.Controller.GetType());
                }
                else if (this.Controller.GetType() == typeof(LV9431_20Controller))
                {
                    this.msBitPath = @"..\9431-20 Files\RTM_9622.bit";
                    this.msOutPath = @"..\9431-20 Files\RTM-9622.out";
                    this.msDllPath = @"..\9431-20 Files\ServerRTM-9622";
                    this.msFirmwarePath = @"..\9431-20 Files\LVRTMServer-arm";
                    this.ValidateRtmType(this.Controller.GetType());
                }

            }

            this.ConnectToRtm();
            this.mController.SetParameterInfoProvider(this.mInfoProvider);
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public override void Start()
        {
            this.Controller.OpenAcqPort(8096);
            // The error handler is registered only when the controller does not report exceptions
            // through events.
            if (this.Controller.EventDrivenException == false)
            {
                this.RegisterAsErrorHandler();
            }

            // Register defaults are only written to a real module, never in stand-alone mode.
            if (this.msIp != "127.0.0.1")
            {
                RadarApp.GetApp().CurrentModule.Settings.Write();
                //No input selected or TR Enable feature, as special settings don't exist anymore.

                //Select no triggers by default
                this.mController.Write(RtmParameter.eRegisterTriggerNegativeThreshold, 0u);
                this.mController.Write(RtmParameter.eRegisterTriggerPositiveThreshold, 0u);
                this.mController.Write(RtmParameter.eRegisterReturnTriggerNegativeThreshold, 0u);
                this.mController.Write(RtmParameter.eRegisterReturnTriggerPositiveThreshold, 0u);

                //Select center of the channel as sampling point by default
                this.mController.Write(RtmParameter.eRegisterReturnSamplingPointPosition, 1u);
               
                //Select the internal clock by default
                this.mController.Write(RtmParameter.eRegisterClockSelection, 1u);
            }
        }

        /// <summary>
        /// Returns the offset where the start flags are located in the RTM memory.
        /// </summary>
        /// <returns>The offset in 32-bit units.</returns>
        public override int GetFunctionalityStartFlagOffset()
        {
            // Every controller type other than LV9431_10 gets the -20 provider's offset.
            if (this.Controller.GetControllerType() == ControllerType.LV9431_10)
            {
                return LVRtsAprParameterInfoProvider.GetStartFlagOffset();
            }
            else
            {
                return LVRtsAprParameterInfoProvider_20.GetStartFlagOffset();
            }
        }

        /// <summary>
        /// Returns the module name.
        /// </summary>
        /// <returns>The module name.</returns>
        public override string GetFunctionalityModuleName()
        {
            // The module must be exactly LVAprModule; a subclass gets the other display name.
            if (RadarApp.GetApp().CurrentModule.GetType() == typeof(LVAprModule))
            {
                return Resources.Translation.Strings.RaltaLia_LVRts_LVRtsAprModuleLCD;
            }
            else
            {
                return Resources.Translation.Strings.RaltaLia_LVRts_RpaaModuleLCD;
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void Initialize()
        {
            LVMessagePopper.Show(LVLanguage.GetText("LKEY_8", Assembly.GetExecutingAssembly()));
            uint[] memInfoBase;
            if (this.msIp != "127.0.0.1")
            {
                // Reads five 32-bit words at the start address for every controller type, but only
                // words 0, 2 and 3 go to the parameter info provider.
                memInfoBase = this.Controller.ReadMemory(LVRtsAprParameterInfoProvider.mStartAddress, 5);
            }
            else
            {
                // With the loopback address no module memory is read, so fixed values stand in;
                // four entries suffice because only indices 0, 2 and 3 are used below.
                memInfoBase = new uint[] { 1, 2, 3, 4 };
            }

            if (this.Controller.GetControllerType() == ControllerType.LV9431_10)
            {
                this.mInfoProvider = new LVRtsAprParameterInfoProvider(new ulong[] { memInfoBase[0], memInfoBase[2], memInfoBase[3] });
            }
            else
            {
                this.mInfoProvider = new LVRtsAprParameterInfoProvider_20(new ulong[] { memInfoBase[0], memInfoBase[2], memInfoBase[3] });
            }

            this.mController.SetParameterInfoProvider(this.mInfoProvider);
            LVMessagePopper.SetMessage(LVLanguage.GetText("LKEY_9", Assembly.GetExecutingAssembly()));
            // Both lists are cleared first so that running Initialize again does not add
            // duplicates.
            this.cardsRequired.Clear();
            // The card registers, whose names end with the card number that the check parses.
            this.cardsRequired.Add(RtmParameter.Card9630);
            this.cardsRequired.Add(RtmParameter.Card9631);
            this.cardsRequired.Add(RtmParameter.Card9632);
            this.equivalentCards.Clear();
            // A 9635 card is accepted in place of a required 9632.
            List<Cards> value = new List<Cards>();
            value.Add(Cards.CARD_9635);
            this.equivalentCards.Add(Cards.CARD_9632, value);
        }
    }
}
