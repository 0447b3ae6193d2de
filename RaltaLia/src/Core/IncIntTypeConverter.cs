using System.ComponentModel;

namespace RaltaLia
{
	/// <summary>Edits an integer setting as text; named by string by the settings that use it.</summary>
	public class IncIntTypeConverter : Int32Converter
	{
	}
}
