/*
 * Defines the default colors of the scope display as settings. Each of the fourteen Setting
 * members gets one LVSetting with a default Color, its id, three translation keys, the "Color"
 * category and a type validater built for Color. The enum-typed indexer turns a member into its
 * integer id for the base lookup.
 */
using System;
using System.Drawing;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.Scope
{
    /// <summary>
    /// This class handles all personalized settings for the Color tab settings
    /// </summary>
    public class ScopeColorSettings : LVCommonSettings
    {
        #region Enumérations
        /// <summary>
        /// Members take ids 0 to 13 in declaration order, XYColor being 0 and BackgroundColor 13;
        /// these ids are what each LVSetting below receives.
        /// </summary>
        public enum Setting { XYColor, ExtColor, MathColor, Memory2Ch2Color, Memory2Ch1Color,
            Memory1Ch2Color, Memory1Ch1Color, LastAcquisition2Color, LastAcquisition1Color, Cursor2Color, Cursor1Color,
            AxisColor, GridColor, BackgroundColor };
        #endregion // Enumérations

        #region Constants
        /// <summary>
        /// Matches the fourteen members of Setting (ids 0 to 13), so it is the first id past this
        /// enumeration; adding or removing a member means updating it by hand.
        /// </summary>
        public const int BASE_OTHER_SETTINGS = 14;  // Number of settings that are NOT associated with a channel in the Setting enumeration.
        #endregion // Constants

        #region Constructeur et finaliseur
        public ScopeColorSettings()
        {
            // Entries are added in an order that differs from their ids: BackgroundColor (13)
            // first, then AxisColor (11) before GridColor (12); code that walks the list by
            // position sees this order, not enum order.
            mSettings.Add(new LVSetting(Color.Black
                , (int)Setting.BackgroundColor
                , "LKEY_140"
                , "LKEY_152"
                , "LKEY_153"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            // All fourteen entries share the same second translation key, a one-element "Color"
            // category array, a null eighth argument and one Color type validater; only the
            // default, the id and the first and third keys differ.
            mSettings.Add(new LVSetting(Color.SpringGreen
                , (int)Setting.AxisColor
                , "LKEY_141"
                , "LKEY_152"
                , "LKEY_154"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            mSettings.Add(new LVSetting(Color.DarkGreen
                , (int)Setting.GridColor
                , "LKEY_142"
                , "LKEY_152"
                , "LKEY_155"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            // From Cursor1Color on, ids fall by one with each add (10, 9, 8 down to 0), and each
            // channel pair is added channel 1 first.
            mSettings.Add(new LVSetting(Color.Coral
                , (int)Setting.Cursor1Color
                , "LKEY_143"
                , "LKEY_152"
                , "LKEY_156"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            mSettings.Add(new LVSetting(Color.Lavender
                , (int)Setting.Cursor2Color
                , "LKEY_144"
                , "LKEY_152"
                , "LKEY_157"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            mSettings.Add(new LVSetting(Color.Yellow
                , (int)Setting.LastAcquisition1Color
                , "LKEY_145"
                , "LKEY_152"
                , "LKEY_158"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            // LastAcquisition2Color shares its Cyan default with XYColor, so both traces start
            // with the same color.
            mSettings.Add(new LVSetting(Color.Cyan
                , (int)Setting.LastAcquisition2Color
                , "LKEY_146"
                , "LKEY_152"
                , "LKEY_159"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            // With three arguments, Color.FromArgb sets red 0, green 128, blue 255 and a fully
            // opaque alpha of 255.
            mSettings.Add(new LVSetting(Color.FromArgb(0, 128, 255)
                , (int)Setting.Memory1Ch1Color
                , "LKEY_147"
                , "LKEY_152"
                , "LKEY_160"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            mSettings.Add(new LVSetting(Color.Goldenrod
                , (int)Setting.Memory1Ch2Color
                , "LKEY_148"
                , "LKEY_152"
                , "LKEY_161"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            mSettings.Add(new LVSetting(Color.Moccasin
                , (int)Setting.Memory2Ch1Color
                , "LKEY_149"
                , "LKEY_152"
                , "LKEY_162"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            mSettings.Add(new LVSetting(Color.Khaki
                , (int)Setting.Memory2Ch2Color
                , "LKEY_150"
                , "LKEY_152"
                , "LKEY_163"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            mSettings.Add(new LVSetting(Color.BlanchedAlmond
                , (int)Setting.MathColor
                , "LKEY_151"
                , "LKEY_152"
                , "LKEY_164"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            // ExtColor and XYColor follow MathColor with translation keys outside the consecutive
            // run used by all the entries before them.
            mSettings.Add(new LVSetting(Color.Magenta
                , (int)Setting.ExtColor
                , "LKEY_187"
                , "LKEY_152"
                , "LKEY_188"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
            // XYColor is the last entry added and carries id 0, the lowest Setting value.
            mSettings.Add(new LVSetting(Color.Cyan
                , (int)Setting.XYColor
                , "LKEY_168"
                , "LKEY_152"
                , "LKEY_169"
                , typeof(Color)
                , new LVSettingCategory[] { new LVSettingCategory("Color") }
                , null
                , new IValidater[] { new LVTypeValidater(typeof(Color)) })
                );
        }
        #endregion // Constructeur et finaliseur

        #region Accesseurs
        /// <summary>
        /// Hides the base indexer and only casts the member to its integer id; which entry comes
        /// back depends on the base lookup.
        /// </summary>
        public new LVSetting this[Setting s]
        {
            get { return base[(int)s]; }
        }
        #endregion

        #region Méthodes publiques
        #endregion // Méthodes publiques

        #region Méthodes protégées
        /// <summary>
        /// This method will be called every time a pair of Setting/Value is changed
        /// (this will occur in a local context)
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event arguments</param>
        protected override void OnSettingsChanged(object sender, EventArgs e)
        {

        }
        #endregion // Méthodes protégées
    }
}
