/*
 * An empty public class whose only constructor takes no arguments and does nothing.
 */
namespace RaltaLia.RadarCommon
{
    public class NAMESPACE
    {
        public NAMESPACE()
        {
        }
    }
}
