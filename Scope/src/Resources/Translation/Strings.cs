using RaltaLia.Localization;

namespace RaltaLia.Instruments.Scope.Resources.Translation
{
    /// <summary>
    /// Texts of the scope's translation table (RaltaLia.Instruments.Scope.Resources.Translation.Strings);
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
