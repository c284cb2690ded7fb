namespace MIF.Primitives
{
	/// <summary>
	/// Summary description for SectionType.
	/// </summary>
	public enum SectionType
	{
		/// <summary>
		/// Polygon is explicitly 0, making it the default. PolyLine is 1.
		/// </summary>
		Polygon = 0,
		PolyLine	
	}
}
