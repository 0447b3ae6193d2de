using System;
using RaltaLia.Instruments;
using RaltaLia.Components;
using System.Resources;
using System.Reflection;

using RaltaLia.Localization;
using System.Windows.Forms;
using RaltaLia.Acq;

namespace RaltaLia.RadarCommon
{
    /// <summary>
    /// This class manages the LVRts application settings.
    /// </summary>
    public class LVRtsSettings : LVCommonSettings
    {
        /// <summary>
        /// This enumeration identifies all the LVRtsSettings.
        /// </summary>
        public enum Setting
        {
            /// <summary>
            /// Identifies the Rtm IP address setting.
            /// </summary>
            RtmIp,
            /// <summary>
            /// Identifies the Language setting.
            /// </summary>
            Language,
            /// <summary>
            /// Identifies the Version setting.
            /// </summary>
            Version,
            /// <summary>
            /// Identifies the FromYear setting.
            /// </summary>
            FromYear,
            /// <summary>
            /// Identifies the ToYear setting.
            /// </summary>
            ToYear,
            /// <summary>
            /// Identifies the Fault Manager address setting.
            /// </summary>
            FaultManagerAddress,
            /// <summary>
            /// Identifies the Fault Manager port setting.
            /// </summary>
            PortNumber,
            /// <summary>
            /// Identifies the Fault Manager activation setting.
            /// </summary>
            EnableFaultManager,
            /// <summary>
            /// Identifies the contract version setting.
            /// </summary>
            ContractVersion,
            /// <summary>
            /// Names the modules read the RTM address, version and copyright years under.
            /// </summary>
            ConnectionString = RtmIp, mIpDefault = RtmIp, RT9431_IpAdress = RtmIp,
            VERSION = Version, COPY_BIRTHYEAR = FromYear, COPY_YEAR = ToYear
        };

        #region Constructors

        /// <summary>
        /// This constructor instantiates the settings with their default
        /// values.
        /// </summary>
        public LVRtsSettings()
            : base()
        {
            //Add ofSupportedLanguages

            LVSetting languageSetting =
                new LVSetting(
                    XMLLVRtsSettings.GetLanguage(),
                    (int)LVRtsSettings.Setting.Language,
                    null,
                    null,
                    null,
                    typeof(string),
                    new LVSettingCategory[] { new LVSettingCategory("App") },
                    null,
                    new IValidater[] { new LVTypeValidater(typeof(string)) });

            // Setting enum values double as setting ids, so the indexer can look up any entry with
            // base[(int)s].
            this.mSettings.Add(languageSetting);

            string RtmIp = "";
            string FaultManagerAddress = "";
            bool FaultManagerIsEnabled = false;
            int portNumber = 8002;
            // All four reads share one try block, so a failure in any of them stops startup. The
            // initial values above exist only for definite assignment and are never used after a
            // failure.
            try
            {
                RtmIp = XMLLVRtsSettings.GetRtmAddress();
                FaultManagerAddress = XMLLVRtsSettings.GetFaultManagerAddress();
                FaultManagerIsEnabled = XMLLVRtsSettings.GetEnableFaultManager();
                portNumber = XMLLVRtsSettings.GetFaultManagerPortNumber();
            }
            catch 
            { 
                // The splash is closed before the message box appears. CloseAppRequest then ends
                // startup rather than continuing without these settings.
                LVSplasher.Close();
                MessageBox.Show(
                    LVLanguage.GetText("LKEY_18", Assembly.GetExecutingAssembly()), 
                    LVLanguage.GetText("LKEY_19", Assembly.GetExecutingAssembly()), 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.None,
                    MessageBoxDefaultButton.Button1, 
                    MessageBoxOptions.DefaultDesktopOnly); 
                throw new CloseAppRequest();
            }

            // Unlike the Language and FaultManagerAddress entries, this entry gets no category or
            // validator.
            mSettings.Add(new LVSetting(RtmIp, (int)Setting.RtmIp, typeof(string)));
            // Version is the ProductVersion of the file this assembly was loaded from. It is not
            // read from any settings file.
            System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            mSettings.Add(new LVSetting(info.ProductVersion, (int)Setting.Version, typeof(string)));
            // FromYear and ToYear are fixed constants (2006 to 2024), not values read from XML.
            mSettings.Add(new LVSetting(2006, (int)Setting.FromYear, typeof(int)));
            mSettings.Add(new LVSetting(2024, (int)Setting.ToYear, typeof(int)));
            mSettings.Add(new LVSetting(FaultManagerIsEnabled, (int)Setting.EnableFaultManager, typeof(bool)));
            // This entry uses the same "App" category and string validator as the Language entry.
            mSettings.Add(
                new LVSetting(
                    FaultManagerAddress,
                    (int)Setting.FaultManagerAddress,
                    null,
                    null,
                    null,
                    typeof(string),
                    new LVSettingCategory[] { new LVSettingCategory("App") },
                    null,
                    new IValidater[] { new LVTypeValidater(typeof(string)) }));

            mSettings.Add(new LVSetting(portNumber, (int)Setting.PortNumber, typeof(int)));

            //Add ContractVersion for Fault Manager
            RaltaLia.LVFaultManager.Server.ContractVersion contractVersion = new LVFaultManager.Server.ContractVersion();
            // The Fault Manager contract version is always 1.0 here.
            contractVersion.Major = 1;
            contractVersion.Minor = 0;
            mSettings.Add(new LVSetting(contractVersion, (int)Setting.ContractVersion, typeof(LVFaultManager.Server.ContractVersion)));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets an LVSetting instance using its LVRtsSettings.Setting.
        /// </summary>
        public new LVSetting this[LVRtsSettings.Setting s]
        {
            // Hides the base integer indexer so callers can pass a Setting value directly.
            get { return base[(int)s]; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Saves the chanes to the disk when the changes are sent from an LVSetting.
        /// </summary>
        /// <param name="sender">The LVSetting that triggered the settings change.</param>
        /// <param name="args">Standard event arguments.</param>
        protected override void OnSettingsChanged(object sender, EventArgs args)
        {
            LVSetting lvSetting = (LVSetting)sender;
            // Only a Language change is acted on here; changes to other settings are not written
            // by this override. The match depends on Id's hash code equalling the Language enum
            // value.
            if (lvSetting.Id.GetHashCode() == (int)LVRtsSettings.Setting.Language)
            {
                string language = (string)lvSetting.Value;
                // The live language is switched first, and only then written to the user settings
                // file.
                LVLanguage.SetLanguage(language);
                XMLLVRtsSettings.SetLanguage(language);
            }
        }
        #endregion
    }
}
