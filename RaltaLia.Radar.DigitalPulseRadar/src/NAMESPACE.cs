/*
 * An empty public class with only a default constructor.
 */
using System.Resources;

using RaltaLia.Drawing;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Localization;

namespace RaltaLia.Radar.DigitalPulseRadar
{
	public class NAMESPACE
	{
		public NAMESPACE()
		{
		}
	}
}
