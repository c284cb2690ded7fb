namespace MIF.Primitives
{
	/// <summary>
	/// Summary description for CoordSys.
	/// </summary>
	public enum CoordSys
	{
		/// <summary>
		/// WGS84 is 0, so it is the default of an unset CoordSys.
		/// </summary>
		WGS84,	// Geographic - longlat WGS84
		UTM 	// Cartesian - Universal Transverse Mercator
	}
}
