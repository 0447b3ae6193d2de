/*
 * Defines an empty class in this namespace with only a parameterless constructor.
 */
namespace RaltaLia.SyriLio.ScopeRts
{
    public class NAMESPACE
    {
        public NAMESPACE()
        {
        }
    }
}
