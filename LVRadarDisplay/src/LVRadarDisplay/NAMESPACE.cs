/*
 * Declares an empty public class in the display namespace, with no members.
 */
namespace RaltaLia.SyriLio.LVRadarDisplay
{
	public class NAMESPACE
    {
    }
}
