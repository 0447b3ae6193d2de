/*
 * Shows the analog pulse radar module's settings in a property grid and keeps that grid current
 * while settings change. The constructor first builds the designer controls, then points both help
 * properties at one compiled help file and registers the language provider. It then attaches a
 * single change handler to thirty settings of the current module and applies the UI culture last.
 * InitializePropertyGrid fills the grid from one settings category. On any subscribed change,
 * OnSettingChanged may switch the STC maximum between read-only and editable, and then redraws the
 * grid.
 */
using System;
using System.ComponentModel;
using RaltaLia.RadarCommon;
using RaltaLia.Windows.GuiComponents;


namespace RaltaLia.Radar.AnalogPulseRadar
{
	/// <summary>
    /// Settings panel for the analog pulse radar module.
	/// </summary>
	public class LVAprModuleSettingsPanel :  RaltaLia.Windows.GuiComponents.LVSettingsPanel, RaltaLia.Localization.ITranslatableContainer
        
	{
        /// <summary>
        /// Created in InitializeComponent and owned by the components container, so it is only
        /// non-null once that method has run.
        /// </summary>
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
        /// <summary>
        /// Container that holds designer-created components, including the language provider.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
		/// <summary>
		/// Needs RadarApp to have a current module at construction, because every subscription
		/// below indexes that module's Settings by an enum value cast to int.
		/// </summary>
		public LVAprModuleSettingsPanel() : base()
		{

			// Must run first: it creates mLanguageProvider, which is registered below, and sets
			// mHelpProvider.HelpNamespace to an empty string, which the next lines overwrite.
			InitializeComponent();
         
			//The control help file name
		    this.HelpNamespace = (RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()  + "\\Zallevia Didactic\\Helps\\LVRTS0.chm");
			//Set the same path to the help provider too
			mHelpProvider.HelpNamespace = (RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm");
			
		    // Registers the provider, which carries the panel's translation ID set in
		    // InitializeComponent, under this panel instance as key.
		    RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, this.mLanguageProvider);

                //Register to all parameters so that the grid gets refreshed when one of them changes
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.AutoDetecMode].SettingChanged += new EventHandler(OnSettingChanged);
            // Every subscription uses the same handler, which tells the settings apart by the
            // sender it receives.
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.Clamping].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.ComparatorOutputPolarity].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.Delay].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.FaultMti].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.FaultPpi].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.FlagIagc].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.FlagLogLin].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.FlagMti].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.FlagMtiAntilog].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.FlagStc].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.GainMti].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.IAGCThreshold].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.NbrIntegratorPulse].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.NoiseLevel].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.NoiseMode].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.PulseCounterMode].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.RainDeltaR].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.RainDeltaTeta].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.RainLevel].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.RainMode].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.RainR].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.RainTeta].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.ResetEventCntr].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.SeaDir].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.SeaLevel].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.SeaMode].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.StartEventCntr].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.STCWeighing].SettingChanged += new EventHandler(OnSettingChanged);
            RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsAprModuleSettings.Setting.VidIntegrator].SettingChanged += new EventHandler(OnSettingChanged);

            // Runs last, after registration and subscriptions, with the current UI culture name
            // such as "en-US".
            SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }
        
        /// <summary>
        /// Returns the translation resource manager for the assembly that contains this panel,
        /// looked up through LVLanguage.
        /// </summary>
        public System.Resources.ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

        /// <summary>
        /// Builds a new bag on each call and fills it, through ActivateSection, with the current
        /// module's settings in the "Analog_Ppi" category only.
        /// </summary>
        protected override PropertyBag InitializePropertyGrid()
        {
            PropertyBag bag = new PropertyBag();
            ActivateSection(RadarApp.GetApp().CurrentModule.Settings, bag, new LVSettingCategory("Analog_Ppi"));
            return bag;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            this.components = new System.ComponentModel.Container();
            this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(components);
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.HelpVisible = true;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.ToolbarVisible = true;
            // 
            // mHelpProvider
            // 
            this.mHelpProvider.HelpNamespace = "";
            // 
            // LVAprModuleSettingsPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(200, 200);
            this.DockPadding.Bottom = 3;
            this.DockPadding.Top = 3;
            this.HelpFileName = "LVRTS0.chm";
            this.mHelpProvider.SetHelpKeyword(this, "Html\\Settings.htm");
            this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "LVRtsAprModuleSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.mLanguageProvider.SetTranslationID(this, "LKEY_68");
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Shared by all subscribed settings; the cast throws InvalidCastException if the sender is
        /// not an LVSetting. The grid is refreshed on every call, whichever setting changed.
        /// </summary>
        protected void OnSettingChanged(object sender, System.EventArgs args)
        {

            LVSetting setting = (LVSetting)sender;
            // Only the setting whose Id matches Param.ESTC changes read-only state.
            if (setting.Id == (int)LVRtsAprModuleSettings.Param.ESTC)
            {
                bool estc=false;
                // Example: a value of STC.STC2 gives estc true, so the STC maximum becomes
                // read-only; any other STC value makes it editable again.
                if ((LVRtsAprModuleSettings.STC)setting.Value==LVRtsAprModuleSettings.STC.STC2)
                    estc=true;
                else
                    estc=false;
                // Looked up from the current module at event time, then located in the grid by its
                // name and category.
                LVSetting stcMax = RadarApp.GetApp().CurrentModule.Settings[(int)(LVRtsAprModuleSettings.Param.STC_MAX)];
                this.SetSettingReadOnly(estc, stcMax.Name, stcMax.Category);
          }
            RefreshGrid();

        }
    }
}
