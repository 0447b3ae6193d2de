/*
 * Lists the Rcs parameters, numbered from FunctionnalityStartFlag 0 to SarParameter 4.
 */
namespace RaltaLia.SyriLio.BeldaVia.Data.Rcs
{
    public enum RtmParameter
    {
        FunctionnalityStartFlag,
        Card9634,
        Prf,
        InterfaceReady,
        SarParameter
    }
}
