/*
 * Declares the application-level settings (a language code, a version number and a year span) with
 * their defaults, addressed through the Setting enum. OnSettingsChanged has an empty body, so
 * changes to these settings trigger no write or other action here.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVOScope
{
	public class LVOScopeSettings : LVCommonSettings
	{
		public enum Setting
		{
			#region Valeurs d'énumération
			Language,
			Version,
			FromYear,
			ToYear
			#endregion
		}

		public new LVSetting this[Setting s]
		{
			get { return base[(int) s]; }
		}

		public LVOScopeSettings()
		{
			mSettings.Add(new LVSetting("en", (int) Setting.Language, typeof(string)));			
			mSettings.Add(new LVSetting(2.0f, (int) Setting.Version, typeof(float)));
			mSettings.Add(new LVSetting(2006, (int) Setting.FromYear, typeof(int)));
			mSettings.Add(new LVSetting(2015, (int) Setting.ToYear, typeof(int)));
		}

		protected override void OnSettingsChanged(object sender, EventArgs e)
		{
		
		}
	}
}
