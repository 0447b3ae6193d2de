/*
 * Shows the module's "OScope" settings in a property grid panel with localized text and help. The
 * constructor builds the components, registers the language provider and points both help settings
 * at the help file. It also subscribes to the four color settings, whose changes refresh the grid.
 * InitializePropertyGrid fills the grid from the module settings. Once the form is shown, the
 * grid's description area is enlarged by reflection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Threading;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.LVOScope
{
	public class LVOScopeSettingsForm : LVSettingsPanel, ITranslatableContainer
	{
		protected LVLanguagePropertyProvider mLanguagePropertyProvider;
		private System.ComponentModel.IContainer components=null;

		public LVOScopeSettingsForm()
		{						
			InitializeComponent();
			// This must come after InitializeComponent, which creates mLanguagePropertyProvider;
			// registering earlier would store null for this form.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguagePropertyProvider);        
			this.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm"; 
			this.mHelpProvider.HelpNamespace = LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";   

			((LVOScopeModuleSettings)(LVOScope.GetApp().Module.Settings))[LVOScopeModuleSettings.Setting.CurveColor].SettingChanged += new EventHandler(OnSettingsChanged);

			((LVOScopeModuleSettings)(LVOScope.GetApp().Module.Settings))[LVOScopeModuleSettings.Setting.GridColor].SettingChanged += new EventHandler(OnSettingsChanged);

			((LVOScopeModuleSettings)(LVOScope.GetApp().Module.Settings))[LVOScopeModuleSettings.Setting.AxisColor].SettingChanged += new EventHandler(OnSettingsChanged);

			((LVOScopeModuleSettings)(LVOScope.GetApp().Module.Settings))[LVOScopeModuleSettings.Setting.BackgroundColor].SettingChanged += new EventHandler(OnSettingsChanged);

			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
        }      
		
		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager( Assembly.GetExecutingAssembly());
		}
       
		protected override void Dispose( bool bDisposing )
		{
			if( bDisposing)
			{   
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(bDisposing);
		}
		
		#region Components Designer generated code        

		/// <summary>
		/// Returns null when the application or its module is not available; otherwise only
		/// settings in the "OScope" category are put into the bag.
		/// </summary>
		protected override PropertyBag InitializePropertyGrid() 
		{
			if (null != LVOScope.GetApp() && null != LVOScope.GetApp().Module)
			{
				PropertyBag bag = new PropertyBag();			
				ActivateSection
					(((LVOScopeModuleSettings) LVOScope.GetApp().Module.Settings), 
					bag, new LVSettingCategory("OScope")); 
		
				return bag;
			}

			return null;
		}
	
		protected void OnSettingsChanged(object sender, EventArgs e)
		{
			LVSetting s = (LVSetting) sender;

			// All four color cases do the same refresh so the grid re-reads the changed value; any
			// other id is ignored.
			switch(s.Id)
			{
				case (int) LVOScopeModuleSettings.Setting.CurveColor :
					this.propertyGrid.Refresh();
					break;

				case (int) LVOScopeModuleSettings.Setting.GridColor :
					this.propertyGrid.Refresh();
					break;

				case (int) LVOScopeModuleSettings.Setting.AxisColor :
					this.propertyGrid.Refresh();
					break;

				case (int) LVOScopeModuleSettings.Setting.BackgroundColor :
					this.propertyGrid.Refresh();
					break;
			}
		}

		private void InitializeComponent()
		{
				this.components = new System.ComponentModel.Container();
				this.mLanguagePropertyProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
				this.SuspendLayout();
				// 
				// propertyGrid
				// 
				this.propertyGrid.HelpVisible = true;
				this.propertyGrid.Name = "propertyGrid";
				this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
				this.propertyGrid.Size = new System.Drawing.Size(192, 260);
				this.propertyGrid.ToolbarVisible = true;
				// 
				// mHelpProvider
				// 
				this.mHelpProvider.HelpNamespace = "";
				// 
				// LVOScopeSettingsForm
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(192, 266);
				this.DockPadding.Bottom = 3;
				this.DockPadding.Top = 3;
				this.HelpFileName = "LVRTS0.chm";
				this.mHelpProvider.SetHelpKeyword(this, "Html\\OScope.htm");
				this.HelpKeyword = "Html\\OScope.htm";
				this.HelpNamespace = "";
				this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
				this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
				this.Name = "LVOScopeSettingsForm";
				this.mHelpProvider.SetShowHelp(this, true);
				this.Text = "O-Scope Display Settings";
				this.mLanguagePropertyProvider.SetTranslationID(this, "LKEY_26");
				this.ResumeLayout(false);
				this.Shown += new EventHandler(LVOScopeSettings_OnShown);
		}
		#endregion
		
		/// <summary>
		/// Relies on the grid's non-public internals. It finds the child control whose type is
		/// named DocComment, sets the userSized field on that type's base type to true, and sets
		/// its Lines property. Any reflection failure, such as a missing member, is caught and
		/// printed to the console.
		/// </summary>
		private void ResizeDescriptionArea(System.Windows.Forms.PropertyGrid grid, int lines)
		{
			try 
			{
				Type gridType = grid.GetType();

				foreach(Control ctl in (Control.ControlCollection)gridType.GetProperty("Controls").GetValue(grid,null))
				{
					Type t = ctl.GetType();            
					if("DocComment" == t.Name) 
					{
						t.BaseType.GetField("userSized", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ctl, true);
						t.GetProperty("Lines").SetValue(ctl, lines, null);
                        grid.HelpVisible = true;                            
						return;
					}			  
                
				} 			
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			} 
		}        

        /// <summary>
        /// Enlarges the description area to 8 lines when the form is shown.
        /// </summary>
        private void LVOScopeSettings_OnShown(object sender, EventArgs e)
        {
            ResizeDescriptionArea(this.propertyGrid, 8);
        }
	}    
}
