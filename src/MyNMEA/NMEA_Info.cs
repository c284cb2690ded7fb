namespace MyNMEA
{	
	/// <summary>
	/// None is 0, so an unset value means no known sentence type.
	/// </summary>
	public enum NMEA
	{
		None,
		GGA,
		GLL,
		GSA,
		GSV,
		RMC,
		VTG
	}

	/// <summary>
	/// States are listed in the order a sentence is read.
	/// </summary>
	enum NP_STATE
	{ 
		NP_STATE_SOM,       // waiting for start of message character
		NP_STATE_CMD,       // waiting for a 5 letter command
		NP_STATE_DATA,      // waiting for a 'carriage-return,line-feed' pair
		NP_STATE_CHECKSUM_1,// waiting for the first byte of a checksum
		NP_STATE_CHECKSUM_2 // waiting for the second byte of a checksum
	}

	public struct CNPSatInfo
	{
		public int	m_wPRN;
		public int	m_wSignalQuality;
		public bool	m_bUsedInSolution;
		public int	m_wAzimuth;
		public int	m_wElevation;
	}
}
