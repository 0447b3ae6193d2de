/*
 * Shows the current radar module's "General" settings in a categorized property grid with help and
 * translation support, and redraws the grid when any of seven module settings changes. The
 * constructor runs in a fixed order. It builds the controls, points both help targets at the
 * LVRTS0.chm file under the x86 Program Files folder, and registers the language provider. It then
 * subscribes to the settings and applies the current UI language last. The base class supplies the
 * property grid, the help provider and RefreshGrid, and it calls InitializePropertyGrid to fill
 * the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

using RaltaLia.Windows.GuiComponents;
using RaltaLia.RadarCommon;

namespace RaltaLia.Radar.DigitalPulseRadar
{
	public class LVDprModuleSettingsPanel : LVSettingsPanel, RaltaLia.Localization.ITranslatableContainer
	{
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider mLanguageProvider;
		private System.ComponentModel.IContainer components;

		public LVDprModuleSettingsPanel()
		{
			// mLanguageProvider is created inside InitializeComponent, so this call must come
			// before the provider is registered below, or a null provider would be stored.
			InitializeComponent();

			// The designer sets mHelpProvider.HelpNamespace to an empty string, so these two
			// assignments are what give the panel and its help provider a usable file path.
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir()+"\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			// Each panel instance is its own key in this table, which links the panel to the
			// provider that holds its translation IDs.
			RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);

			// The same handler is attached to all seven settings, so a value changed anywhere else
			// shows up in the grid.
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Faults].SettingChanged += new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Noise].SettingChanged += new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.NoiseLevel].SettingChanged += new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.ComparatorOutputPolarity].SettingChanged += new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.PpiGain].SettingChanged += new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.BaselineAdjustementUpdate].SettingChanged += new EventHandler(OnSettingChanged);
			RadarApp.GetApp().CurrentModule.Settings[(int)LVRtsDprModuleSettings.Setting.Stc].SettingChanged += new EventHandler(OnSettingChanged);

			// This runs after registration so the provider is known when the culture name (for
			// example "fr-FR") is applied.
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		public ResourceManager GetRessMgr()
		{
			return RaltaLia.Localization.LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// The grid receives only the current module's settings that are activated under the
		/// "General" category.
		/// </summary>
		protected override PropertyBag InitializePropertyGrid()
		{
			
			PropertyBag pageOfSettings = new PropertyBag();

			ActivateSection(RadarApp.GetApp().CurrentModule.Settings, pageOfSettings, new LVSettingCategory("General"));
			return pageOfSettings;
		}		

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mLanguageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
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
			// LVRtsDprModuleSettingsPanel
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(200, 200);
			this.DockPadding.Bottom = 3;
			this.DockPadding.Top = 3;
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, @"Html\Settings.htm");
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "LVRtsDprModuleSettingsPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.mLanguageProvider.SetTranslationID(this, "LKEY_68");
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// The sender is ignored, and any of the seven settings triggers a full grid refresh.
		/// </summary>
		protected void OnSettingChanged(object sender, EventArgs args)
		{
			RefreshGrid();
		}
	}
}
