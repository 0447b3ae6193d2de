using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using RaltaLia.Radar.Common.RcsIsar.Resources.Translation;
using RaltaLia.RadarCommon;

using RaltaLia.X.Settings;

using RaltaLia.Localization;

#pragma warning disable CS1591	// Avoid warnings about missing XML comments.

namespace RaltaLia.Radar.Common.RcsIsar
{
	/// <summary>
	/// Summary description for OptionsDlg.
	/// </summary>
	public class RcsIsarOptionsDlg : LVRtsOptionsDlg
	{
		#region Constructor

		//! Default constructor.
		//!
		public RcsIsarOptionsDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The fault manager settings are hidden, and the dialog is cut to half its designed
			// height; for example, 400 becomes 200.
			this.faultManagerGroupBox.Visible = false;

			Size = new Size(Size.Width, Size.Height/2);

			InitializeLanguageList();
		}
		
		//! Cleaning up any resources being used.
		//!
		//! @param disposing A Boolean value that indicates whether  if the Dispose  method was called from user-code or from runtime.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		
		#endregion

		#region Windows Form Designer generated code
		#pragma warning disable IDE1006	// Autoriser des noms qui ne suivent pas les conventions de nommage.
		private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#pragma warning restore IDE1006	// Autoriser des noms qui ne suivent pas les conventions de nommage.
		#endregion

		/// <summary>
		/// Since the cultures in RCS are different than in other modules.
		/// </summary>
		private void InitializeLanguageList()
		{
			string [] validLanguages = { "en", "fr", "es" };

			// Copied to a list first, because removing from Items while enumerating it would
			// throw.
			List<LVCultureInfo> languageItems = languagesComboBox.Items.Cast<LVCultureInfo>().ToList();

			foreach (LVCultureInfo currentInfo in languageItems)
			{
                // Matched on the two-letter code, so regional variants such as fr-CA are also
                // kept.
                if (!validLanguages.Contains(currentInfo.CultureInfo.TwoLetterISOLanguageName))
                {
                    languagesComboBox.Items.Remove(currentInfo);
                }
            }

            // An unsupported current UI language is switched to English.
            if (!validLanguages.Contains(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))
            {
				LVLanguage.SetLanguage(new LVCultureInfo(new System.Globalization.CultureInfo("en")).ToString());
			}
        }
	}
}
