namespace DualSpectrum
{
	/// <summary>
	/// 	Enumerate Graph Position
	/// </summary>
	public enum GraphPosition
	{
		/// <summary>
		/// Underlying values are 0 and 1 in declaration order.
		/// </summary>
		UpperGraph,
		LowerGraph
	};
}
