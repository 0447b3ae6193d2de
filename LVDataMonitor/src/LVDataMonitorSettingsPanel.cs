/*
 * Settings panel for the data monitor. It fills a property grid from the application's settings in
 * the DataMonitor category and translates itself through a language provider. It also keeps the
 * grid current when the azimuth setting changes. The constructor runs InitializeComponent first,
 * because that creates the provider it then registers. When the panel is first shown, the grid's
 * description area is enlarged through reflection on the grid's inner controls.
 */
namespace RaltaLia.SyriLio.LVDataMonitor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Resources;
	using RaltaLia.Windows.GuiComponents;
	using RaltaLia.Localization;
	using RaltaLia.Windows.Forms;

	/// <summary>
	/// Summary description for LVDataMonitorSettingsPanel.
	/// </summary>	
	public class LVDataMonitorSettingsPanel : LVSettingsPanel, ITranslatableContainer
	{
		/// <summary>
		/// Created in InitializeComponent and registered by the constructor, with this panel as the
		/// key.
		/// </summary>
		private LVLanguagePropertyProvider mLanguageProvider;
		private System.ComponentModel.IContainer components;

		public LVDataMonitorSettingsPanel()
		{
			InitializeComponent();			

			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);

			// The same handler is attached to thirteen settings, but only an Azimuth change
			// triggers a refresh; the other changes have no effect.
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.LimitView].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor1Enabled].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor1Prf].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor1SpectralComponent].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor2Enabled].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor2Prf].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor2SpectralComponent].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor3Enabled].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor3Prf].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Monitor3SpectralComponent].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.OutputMode].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.SectorSelector].SettingChanged +=new EventHandler(OnSettingChanged);
			LVDataMonitor.GetApp().Settings[(int)LVDataMonitorSettings.Setting.Azimuth].SettingChanged +=new EventHandler(OnSettingChanged);

			// Applies the language of the current thread's UI culture once, at construction.
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}


		#region ITranslatableContainer Members

		public ResourceManager GetRessMgr()
		{
			// Translations come from the assembly this panel is compiled into.
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		#endregion


		protected void OnSettingChanged(object sender, EventArgs args)
		{		
			// The sender is cast to LVSetting, so only setting objects may raise this handler.
			if( ((LVSetting)sender).Id == (int)LVDataMonitorSettings.Setting.Azimuth )
			{
				propertyGrid.Refresh();
			}
		}

		protected override PropertyBag InitializePropertyGrid()
		{
			PropertyBag PropertyTable;
			PropertyTable	= new PropertyBag();

			// Only settings in the DataMonitor category are shown.
			ActivateSection(LVDataMonitor.GetApp().Settings, 
				PropertyTable, 
				new LVSettingCategory("DataMonitor"));						
			return PropertyTable;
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
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			// 
			// LVDataMonitorSettingsPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(200, 200);
			this.DockPadding.Bottom = 3;
			this.DockPadding.Top = 3;
			this.HelpFileName = "LVRTS0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\View Menu On Data Monitor.htm");
			this.HelpKeyword = "Html\\View Menu On Data Monitor.htm";
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "LVDataMonitorSettingsPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.mLanguageProvider.SetTranslationID(this, "LKEY_39");
			this.Shown += new System.EventHandler(this.LVDataMonitorSettingsPanel_OnShown);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Walks the grid's controls to find the one whose type is named DocComment. It marks that
		/// control as user-sized through a private field on its base type, then sets its Lines
		/// count.
		/// </summary>
		private void ResizeDescriptionArea(PropertyGrid grid, int lines)
		{
			try{
				Control.ControlCollection controls = grid.GetType().GetProperty("Controls").GetValue(grid,null) as Control.ControlCollection;

				foreach(Control c in controls)
				{
					PropertyInfo propInf;
					Type controlType = c.GetType();
				
					if("DocComment" == controlType.Name)
					{
						FieldInfo userSetField = controlType.BaseType.GetField("userSized",BindingFlags.NonPublic|BindingFlags.Instance);
						userSetField.SetValue(c,true);
						propInf = controlType.GetProperty("Lines");
						propInf.SetValue(c, lines,null);
						grid.HelpVisible=true;
						break;
					}				
				}
			} catch(Exception e) {
				// Any reflection failure, such as an inner member that cannot be found, is only
				// printed, and the description area keeps its default size.
				System.Console.WriteLine(e);
			}
		}

		private void LVDataMonitorSettingsPanel_OnShown(object sender, System.EventArgs e)
		{
			// Eight lines of help text are reserved when the panel is first shown.
			ResizeDescriptionArea(propertyGrid,8);
		}
	}
}
