/*
 * Builds the instrument's application settings: a language defaulting to "en", the product version
 * read from the executing assembly's file information, and two fixed year bounds, each keyed by
 * its Setting value.
 */
#region Imports
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting.Messaging;

using RaltaLia;
#endregion  // Imports

namespace RaltaLia.Instruments.Scope
{
    /// <summary>
    /// Application settings of the instrument.
    /// </summary>
    public class ScopeAppSettings : LVCommonSettings
    {
        #region Enumérations
        public enum Setting { Language, Version, FromYear, ToYear };
        #endregion // Enumérations

        #region Constructeur et finaliseur
        public ScopeAppSettings()
        {
            mSettings.Add(new LVSetting("en", (int)Setting.Language, typeof(string), null));

            // Construct the settings list.
            FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(
                Assembly.GetExecutingAssembly().Location);
            // ProductVersion is null when the assembly file carries no version information.
            mSettings.Add(new LVSetting(fileInfo.ProductVersion, (int)Setting.Version, typeof(string)));

            mSettings.Add(new LVSetting(2007, (int)Setting.FromYear, typeof(int)));
            mSettings.Add(new LVSetting(2015, (int)Setting.ToYear, typeof(int)));
        }
        #endregion // Constructeur et finaliseur

        #region Accesseurs
        /// <summary>
        /// Hides the base integer indexer so callers pass a Setting member; the member's integer
        /// value is what the base lookup receives.
        /// </summary>
        public new LVSetting this[Setting s]
        {
            get { return base[(int)s]; }
        }
        #endregion

        #region Méthodes protégées
        protected override void OnSettingsChanged(object sender, System.EventArgs args)
        {

        }
        #endregion // Méthodes protégées
    }
}
