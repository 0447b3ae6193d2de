/*
 * Declares an empty public class with no members in this namespace.
 */
namespace RaltaLia.SyriLio.LVOScopeRts
{
    public class NAMESPACE
    {
    }
}
