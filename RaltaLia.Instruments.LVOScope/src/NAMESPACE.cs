/*
 * Declares an empty class with only a parameterless constructor in this namespace.
 */
namespace RaltaLia.Instruments.LVOScope
{
	public class NAMESPACE
	{
		public NAMESPACE()
		{
		}
	}
}
