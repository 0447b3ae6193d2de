/*
 * Empty public class with only a parameterless constructor and no members.
 */
namespace RaltaLia.SyriLio.LVDataMonitor
{
	public class NAMESPACE
	{
		public NAMESPACE()
		{
		}
	}
}
