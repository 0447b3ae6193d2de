using RaltaLia.Localization;

namespace RaltaLia.SyriLio.ScopeRts.Resources.Translation
{
    /// <summary>
    /// Texts of the ScopeRts translation table (RaltaLia.SyriLio.ScopeRts.Resources.Translation.Strings);
    /// null while the assembly embeds no table.
    /// </summary>
    public class Strings
    {
        public static string LKEY_205
        {
            get { return LVLanguage.GetText("LKEY_205", typeof(Strings).Assembly); }
        }
    }
}
