/*
 * Hosts the radar display's settings property grid and picks which group of settings it shows.
 * InitializePropertyGrid builds one or more property bags from setting categories, chosen by the
 * concrete application type, and returns the one to display. The constructor subscribes
 * OnSettingChanged to the change event of each listed setting. That handler switches the displayed
 * bag when Mode or Surveillance changes, and re-selects and refreshes the grid on every event so
 * edited values are redrawn. When the form is shown, the grid's description area is enlarged
 * through reflection.
 */
using System;
using System.Windows.Forms;

using RaltaLia;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;
using System.Reflection;			//Assembly

namespace RaltaLia.SyriLio.LVRadarDisplay
{
    public class LVRadarDisplaySettingsPanel : LVSettingsPanel, ITranslatableContainer
    {
		/// <summary>
		/// Supplies translation ids for this panel; it is registered globally in the constructor so
		/// language changes reach the panel.
		/// </summary>
		private LVLanguagePropertyProvider mLanguageProvider;
		private System.ComponentModel.IContainer components;

		//Pour le changement de propri-s sur le PropertyGrid
		PropertyBag radar_selected;
		/// <summary>
		/// One bag per digital category, created only for the digital application; radar_selected,
		/// just above, is the bag currently bound to the grid.
		/// </summary>
		PropertyBag radar_ppi;
        PropertyBag radar_mtd;
        PropertyBag radar_surveillance;
		/// <summary>
		/// The single bag used by the RPAA, analog and tracking applications.
		/// </summary>
		PropertyBag radar_analog;

		#region Initialization
		public LVRadarDisplaySettingsPanel()
		{
			// This call is required by the Windows Form Designer
			InitializeComponent();
			
			// InitializeComponent must run first, because it creates mLanguageProvider, which is
			// registered here with this panel as its key.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, mLanguageProvider);

			//Pour le changement de proprété sur le PropertyGrid s'il y en a.
            //Les seuls éléments qui peuvent changer peuvent
            //changer les 'items' peuvent être:
            //"Mode" (Pour digital)
            //"Surveilance" (Pour digital)
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.AlarmCounter].SettingChanged += new EventHandler(OnSettingChanged);
			// Every setting subscribed in this list fires OnSettingChanged. Only Mode and
			// Surveillance change which bag is shown; the others just re-bind and redraw the grid.
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.BackgroundAlpha].SettingChanged += new EventHandler(OnSettingChanged);
			//Juste pour savoir quel 'PropertyBag' (défini dans le InitializeSettingsPanel) on doit afficher sur la grille!
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.ClutterMapManThreshold].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.ClutterMapThreshold].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.DisplayColor].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Ebl].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.EblPosition].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.FftMapManThreshold].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.FftMapThreshold].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Freeze].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.GeographyFileName].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.History].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MapDisplayColor].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MapRequest].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MapType].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Mode].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MtdIntensity].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.MtdThreshold].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiDisplayMode].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiIntensity].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.PpiThreshold].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Primitives].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Range].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.RangeRings].SettingChanged += new EventHandler(OnSettingChanged);
			LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Surveillance].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.UseGeography].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Vrm].SettingChanged += new EventHandler(OnSettingChanged);
            LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.VrmPosition].SettingChanged += new EventHandler(OnSettingChanged);

			//Au cas où quelqu'un changerai la langue...
			SetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

        #endregion

        #region ITranslatableContainer Members
        public System.Resources.ResourceManager GetRessMgr()
		{
			// Translations come from the resource manager built for this executing assembly.
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }
        /// <summary>
        /// Redraws the grid without changing the selected bag; the digital and tracking settings
        /// call it after changing a setting in code.
        /// </summary>
        public void RefreshPropertyGridSettings()
        {
            propertyGrid.Refresh();
        }
        #endregion
        #region Selon le type de radar choisi on charge la liste de propri-s correspodant et le *changement* de propriété##################################
        /// <summary>
        /// Tests the application type in order: RPAA first, then analog or tracking, then digital.
        /// Each branch loads its own category into a new bag. For any other type no bag is built,
        /// and radar_selected is returned as it was, null if it was never set.
        /// </summary>
        protected override PropertyBag InitializePropertyGrid()
        {
            //Déterminer le type de radar
            if (LVRadarDisplay.GetApp() is LVRadarDisplayRPAA)
            {
                radar_analog = new PropertyBag();
                base.ActivateSection(LVRadarDisplay.GetApp().Settings, radar_analog, new LVSettingCategory("AnalogRPAA_Ppi"));
                radar_selected = radar_analog;
            }
			else if (LVRadarDisplay.GetApp() is LVRadarDisplayAnalogic || LVRadarDisplay.GetApp() is LVRadarDisplayTracking)
			{
                radar_analog = new PropertyBag();
				base.ActivateSection(LVRadarDisplay.GetApp().Settings, radar_analog, new LVSettingCategory("Analog_Ppi"));
				radar_selected = radar_analog;
			}
            else if (LVRadarDisplay.GetApp() is LVRadarDisplayDigital)
            {
                // The digital application loads all three categories up front, so switching mode
                // or surveillance later only swaps which bag is shown.
                radar_ppi = new PropertyBag();
                base.ActivateSection(LVRadarDisplay.GetApp().Settings, radar_ppi, new LVSettingCategory("Digital_Ppi"));
                radar_mtd = new PropertyBag();
                base.ActivateSection(LVRadarDisplay.GetApp().Settings, radar_mtd, new LVSettingCategory("Digital_Mtd"));
                radar_surveillance = new PropertyBag();
                base.ActivateSection(LVRadarDisplay.GetApp().Settings, radar_surveillance, new LVSettingCategory("Digital_Surveillance"));

                // PPI shows the PPI bag. MTD shows the surveillance bag unless Surveillance reads
                // No, in which case it shows the MTD bag. Any other mode value falls back to the
                // PPI bag.
                if ((LVRadarDisplaySettings.Mode.PPI) == ((LVRadarDisplaySettings.Mode)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Mode].Value))
                {
                    radar_selected = radar_ppi;
                }
                else if ((LVRadarDisplaySettings.Mode.MTD) == ((LVRadarDisplaySettings.Mode)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Mode].Value))
                {
                    if ((YesNoEnum.No) != ((YesNoEnum)LVRadarDisplay.GetApp().Settings[(int)LVRadarDisplaySettings.Setting.Surveillance].Value))
                    {
                        radar_selected = radar_surveillance;
                    }
                    else
                    {
                        radar_selected = radar_mtd;
                    }
                }
                else
                {
                    radar_selected = radar_ppi;
                }

            }
            return radar_selected;
        }
        /// <summary>
        /// Runs for each subscribed setting. In the Surveillance case the value is read as
        /// OnOffEnum: On shows the surveillance bag, and anything else shows the MTD bag.
        /// </summary>
        protected void OnSettingChanged(object sender, EventArgs args)
        {
            //pour le changement de propriété dans la grille de propri-s si il y en a.
            switch(((LVSetting)sender).Id)
            {
                case (int)LVRadarDisplaySettings.Setting.Surveillance:
                    //S=> changé à Yes(1);
                    //S=> changé à No(0);
                    if ((OnOffEnum.On) == ((OnOffEnum)((LVSetting)sender).Value))
                    {
                        //mode digital, surveillance actif donc les propri-s affichées sont celles de "surveillance"
                        radar_selected = radar_surveillance;
                    }
                    else
                    {
                        radar_selected = radar_mtd;
                    }
                    break;

                // On a Mode change, PPI shows the PPI bag, while MTD checks the current
                // Surveillance setting the same way InitializePropertyGrid does. Other mode values
                // keep the current bag.
                case (int)LVRadarDisplaySettings.Setting.Mode:
                    switch ((LVRadarDisplaySettings.Mode)((LVSetting)sender).Value)
                    {
                        case LVRadarDisplaySettings.Mode.PPI:
                            radar_selected = radar_ppi;
                            break;
                        case LVRadarDisplaySettings.Mode.MTD:
                            if ((YesNoEnum.No) != ((YesNoEnum)((LVRadarDisplaySettings)LVRadarDisplay.GetApp().Settings)[LVRadarDisplaySettings.Setting.Surveillance].Value))
                            {
                                radar_selected = radar_surveillance;
                            }
                            else
                            {
                                radar_selected = radar_mtd;
                            }
                            break;
                    }
                    break;
            }
            // Reached for every subscribed setting, so the grid is re-bound and redrawn even when
            // the bag did not change, which shows values changed in code.
            propertyGrid.SelectedObject = radar_selected;
            propertyGrid.Refresh();
        }
        #endregion

		#region InitializeComponent
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			this.mLanguageProvider = new LVLanguagePropertyProvider(this.components);
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
            this.propertyGrid.HelpVisible = true;
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGrid.ToolbarVisible = true;
			// 
			// LVHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = global::RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\SYRILIO0.chm";
			// 
			// LVRadarDisplaySettingsPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(200, 200);
			this.DockPadding.Bottom = 3;
			this.DockPadding.Top = 3;
			this.HelpFileName = "SYRILIO0.chm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\View Menu On Radar Display.htm");
			this.HelpKeyword = "Html\\View Menu On Radar Display.htm";
			this.HelpNamespace = global::RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\SYRILIO0.chm";
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpString = "";
			this.mHelpProvider.SetHelpString(this, "");
			this.Name = "LVRadarDisplaySettingsPanel";
			this.mHelpProvider.SetShowHelp(this, true);
			this.mLanguageProvider.SetTranslationID(this, "LKEY_19");
			this.Shown += LVRadarDisplaySettingsPanel_OnShown;
			this.ResumeLayout(false);

		}
        /// <summary>
        /// PropertyGrid offers no public setting for the height of its help area. This method
        /// therefore finds the child control whose type is named DocComment, marks it user-sized
        /// through the private userSized field of its base type, and sets its Lines property. Any
        /// reflection failure is printed to the console and the grid keeps its default size.
        /// </summary>
        private void ResizeDescriptionArea(PropertyGrid grid, int lines)
        {
            try
            {
                foreach (Control c in (Control.ControlCollection)grid.GetType().GetProperty("Controls").GetValue(grid, null))
                {
                    Type tControl = c.GetType();
                    // Stops at the first DocComment control found; the HelpVisible line keeps the
                    // resized area displayed.
                    if ("DocComment" == tControl.Name)
                    {
                        tControl.BaseType.GetField("userSized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(c, true);
                        tControl.GetProperty("Lines").SetValue(c, lines, null);
                        grid.HelpVisible = true;
                      
                        break;
                    }
                }
            }
            catch (Exception ex)
            { System.Console.WriteLine(ex); }
        }
        private void LVRadarDisplaySettingsPanel_OnShown(object sender, EventArgs e)
        {
            // Runs when the form is shown and gives the help area 8 lines.
            ResizeDescriptionArea(propertyGrid, 8);
        }
		#endregion
	}
}
