namespace MyUtils
{
	/// <summary>
	/// Summary description for MousePointer.
	/// </summary>
	public enum MousePointer
	{
		/// <summary>
		/// None is 0, the default when no tool is chosen.
		/// </summary>
		None = 0,
		ZoomIn,
		ZoomOut, 
		Move,
		Select,
		Point,
		Line,
		PLine,
		Region
	}
}
