/*
 * Shows the vertical color legend for the PPI display, with one band per palette color and numeric
 * limits between the bands. The palette depends on the PPI mode setting: ColorCoded mode uses
 * LVRTSDisplayConstants.ColorCoded, and any other mode uses MultiColors. The constructor and
 * OnSettingChanged both size NumberOfValue to the chosen palette and then call
 * AssignColorAndValues, so the legend follows the setting for as long as the form lives. Text is
 * localized through the language provider registered in the constructor and through the LVLanguage
 * Translate event.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.AcqInterfaces;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.SyriLio.LVRadarDisplay;

//+-------------------------------------------------------+
//| Class représentant la fenêtre de Scale                |
//+-------------------------------------------------------+
namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class ColorDisplayScaleForm : ColorScaleForm, ITranslatableContainer
	{
		private IContainer components;
		private LVLanguagePropertyProvider languageProvider;
		/// <summary>
		/// True when the PPI mode is ColorCoded; it selects which palette AssignColorAndValues
		/// reads.
		/// </summary>
		protected bool colorCoded;

		public ColorDisplayScaleForm()
		{
			this.InitializeComponent();
			// The provider is created in InitializeComponent, so that call has to come before this
			// registration.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			this.VerticalScale=true;
			if ((LVRadarDisplaySettings.PpiMode)LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.PPIMODE_ENUM].Value == LVRadarDisplaySettings.PpiMode.ColorCoded)
			{			
				this.colorCoded = true;
				// NumberOfValue is rewritten only when it differs from the palette length;
				// InitializeComponent leaves it at 16.
				if (LVRTSDisplayConstants.ColorCoded.Length != this.NumberOfValue)
				{
					this.NumberOfValue = LVRTSDisplayConstants.ColorCoded.Length;
				}
			}
			else
			{
				this.colorCoded = false;
				if (LVRTSDisplayConstants.MultiColors.Length != this.NumberOfValue)
				{
					this.NumberOfValue = LVRTSDisplayConstants.MultiColors.Length;
				}
			}	
			// Keeps the legend in step with later PPI mode changes, which OnSettingChanged
			// handles.
			LVRadarDisplay.GetApp().Settings[LVRadarDisplaySettings.PPIMODE_ENUM].SettingChanged +=new System.EventHandler(this.OnSettingChanged);

			this.AssignColorAndValues();
			LVLanguage.Translate += new EventHandler(this.LVLanguage_Translate);
			this.SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}


		public ResourceManager GetRessMgr() 
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly()); 
		}

		#region Event Handling ------------------------------------------------------------
		protected virtual void OnSettingChanged(object sender, System.EventArgs args)
		{
			// Only the PPI mode setting is handled; each branch repeats the constructor's sizing
			// and then reassigns the bands.
			if (((LVSetting)sender).Id == LVRadarDisplaySettings.PPIMODE_ENUM) 
			{			
				if ((LVRadarDisplaySettings.PpiMode)((LVSetting)sender).Value == LVRadarDisplaySettings.PpiMode.ColorCoded)
				{	
					this.colorCoded = true;
					if (LVRTSDisplayConstants.ColorCoded.Length != this.NumberOfValue)
					{
						this.NumberOfValue = LVRTSDisplayConstants.ColorCoded.Length;
					}
					this.AssignColorAndValues();
				}
				else
				{
					this.colorCoded = false;
					if (LVRTSDisplayConstants.MultiColors.Length != this.NumberOfValue)
					{
						this.NumberOfValue = LVRTSDisplayConstants.MultiColors.Length;
					}
					this.AssignColorAndValues();
				}				
			}		
		}
		#endregion


	
		#region Initialization of all controls

		private void InitializeComponent()
		{		
			this.components = new System.ComponentModel.Container();
			this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
			// 
			// unitsLabel
			// 
			this.unitsLabel.Location = new System.Drawing.Point(80, 31);
			this.unitsLabel.Name = "unitsLabel";
			// 
			// mHelpProvider
			// 
			this.mHelpProvider.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			// 
			// ColorDisplayScaleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(123, 342);
			this.HelpFileName = "LVRTS0.chm";
			this.HelpKeyword = "Html\\View Menu On Radar Display.htm";
			this.mHelpProvider.SetHelpKeyword(this, "Html\\View Menu On Radar Display.htm");
			this.HelpNamespace = RaltaLia.Windows.Forms.LVForm.GetProgramFilesX86Dir() + "\\Zallevia Didactic\\Helps\\LVRTS0.chm";
			this.HelpNavigator = System.Windows.Forms.HelpNavigator.Topic;
			this.mHelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.HelpString = "";
			this.mHelpProvider.SetHelpString(this, "");
			this.MinimumSize = new System.Drawing.Size(75, 375);
			this.Name = "ColorDisplayScaleForm";
			this.NumberOfValue = 16;
			this.mHelpProvider.SetShowHelp(this, true);
			this.Text = "Color Scale";
			this.languageProvider.SetTranslationID(this, "LKEY_145");
			this.VerticalScale = true;

		}
		#endregion

		#region Color Scale's Methodes

		/// <summary>
		/// Fills the scale from the top down: entry i gets palette color N-i-1, so the last palette
		/// color comes first. The loop runs to i = N inclusive because N colors need N+1 limits.
		/// Each limit is (N-i)/16*1.5 with a fixed 16: N=16 gives 1.5 at i=0, 0.75 at i=8 and 0 at
		/// i=16, and a 12-color palette would start at 1.125.
		/// </summary>
		protected void AssignColorAndValues()
		{
			int i;			
			if (this.colorCoded)
			{
				for (i = 0; i <= this.NumberOfValue; i++)
				{
					if (i < this.NumberOfValue)
					{
						this[i] = LVRTSDisplayConstants.ColorCoded[this.NumberOfValue - i - 1];
					}
					this[i,DataBox.Max] = ((float)(this.NumberOfValue - i)) / 16 * 1.5F;
				}	

			}
			else
			{
				for (i = 0; i <= this.NumberOfValue; i++)
				{
					if (i < this.NumberOfValue)
					{
						this[i] = LVRTSDisplayConstants.MultiColors[this.NumberOfValue - i - 1];
					}
					this[i,DataBox.Max] = ((float)(this.NumberOfValue - i)) / 16 * 1.5F;
				}	

		}
		}

		#endregion

		#region Modification for the multi-language project
		 /// <summary>
		/// Handles the 'Translate' event of the static LVLanguage class.
		/// This method update every string resources of the form with the selected language.
		/// </summary>
		/// <returns>void</returns> 
		/// <param name="sender">LVLanguage</param>
		/// <param name="e">EventArgs</param>
		private void LVLanguage_Translate(object sender, EventArgs e)
		{
			//Traduction du text (propriété) du unitsLabel.
			this.unitsLabel.Text =  LVLanguage.GetText("LKEY_144",Assembly.GetExecutingAssembly());	
		}
		#endregion

	
	}
}
