/*
 * Declares an empty public class that has only a parameterless constructor.
 */
namespace RaltaLia.Radar.AnalogPulseRadar
{
	public class NAMESPACE
	{
		public NAMESPACE()
		{
		}

	}
}
