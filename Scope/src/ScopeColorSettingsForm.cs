using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Windows.GuiComponents;

namespace RaltaLia.Instruments.Scope
{
	/// <summary>
	/// Summary description for ScopeColorSettingsForm.
	/// </summary>
	public class ScopeColorSettingsForm : LVSettingsPanel, ITranslatableContainer 
	{
		protected LVLanguagePropertyProvider mLanguagePropertyProvider;

		private System.ComponentModel.IContainer components;

		public ScopeColorSettingsForm()
		{
			InitializeComponent();

			LVLanguage.LanguagePropertyProviderHashtable.Add( this, mLanguagePropertyProvider ) ;

			// Set the language to the current thread
			SetLanguage(Thread.CurrentThread.CurrentUICulture.Name);
		}

		#region ITranslatableContainer Implementation
		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager( Assembly.GetExecutingAssembly() );
		}
		#endregion

        public void SortColorSettings(PropertySort sort)
        {
            this.propertyGrid.PropertySort = sort;
            this.InitializePropertyGrid();
        }
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool bDisposing )
		{
			if( bDisposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( bDisposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Returns the property bag of the color settings, or null if the application is not ready.
		/// </summary>
		protected override PropertyBag InitializePropertyGrid()
		{
            // Get the settings
            if ( ( Scope.GetApp() != null ) && ( Scope.GetApp().Module != null ) )
            {
                PropertyBag	pb = new PropertyBag();
                ActivateSection( 
                    Scope.GetApp().Module.ColorSettings
                    , pb
                    , new LVSettingCategory( "Color") );
                return pb;
            }

			return null;
		}

		protected void OnSettingChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor.
		/// The Forms designer might need it.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.mLanguagePropertyProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(192, 260);
            // 
            // ScopeColorSettingsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(192, 266);
            this.mHelpProvider.SetShowHelp(this, true);
            this.Name = "ScopeColorSettingsForm";
            this.TabText = "Color Settings";
            this.Text = "Color Settings";
            this.mLanguagePropertyProvider.SetTranslationID(this, "LKEY_211");
            this.ResumeLayout(false);

        }
		#endregion
	}
}
