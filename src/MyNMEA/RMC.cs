/*
 * Holds one RMC sentence as typed fields and fills them from raw text. Parse splits the message on
 * commas and the asterisk and writes each token through the integer indexer, whose position
 * selects a private string property. Numeric properties parse into doubles, the date property
 * parses ddMMyy text, and the rest store text as is. LatitudeDeg and LongitudeDeg combine stored
 * values with their hemisphere letters through Misc, and the indexer's getter turns stored values
 * back into text, so both switches must map positions 0 to 13 alike.
 */
using System;

using MyUtils;

namespace MyNMEA
{
	/// <summary>
	/// Summary description for RMC.
	/// </summary>
	public sealed class RMC : NMEA_Msg
	{
		/// <summary>
		/// Latitude and longitude stay as the doubles parsed from the sentence; LatitudeDeg and
		/// LongitudeDeg convert them only when read, each paired with its N/S or E/W letter.
		/// </summary>
		private double		m_UtcTime;
		private string		m_Status;
		private double		m_Latitude;
		private string		m_NS_Indicator;
		private double		m_Longitude;
		private string		m_EW_Indicator;
		private double		m_SpeedInKnots;
		private double		m_CourseOverGround;
		private DateTime	m_Date;
		private double		m_MV;
		private string		m_MVE;
		private string		m_Mode;

		/// <summary>
		/// Writing parses the text into m_UtcTime through MyConvert.TryParseDouble and reading
		/// formats the double with Consts.nfi, so text read back can differ from the input: a field
		/// such as 093015.00 comes back without its leading zero, and the same holds for every
		/// numeric property here.
		/// </summary>
		private string m_UtcTimeStr
		{
			get
			{
				return m_UtcTime.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_UtcTime );
			}
		}

		private string m_StatusStr
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
			}
		}

		private string m_LatitudeStr
		{
			get
			{
				return m_Latitude.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_Latitude );
			}
		}

		public double LatitudeDeg
		{
			get
			{
				return Misc.NmeaFormatDegreesToDegrees( m_Latitude, m_NS_Indicator );
			}
		}

		private string m_NS_IndicatorStr
		{
			get
			{
				return m_NS_Indicator;
			}
			set
			{
				m_NS_Indicator = value;
			}
		}

		private string m_LongitudeStr
		{
			get
			{
				return m_Longitude.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_Longitude );
			}
		}

		public double LongitudeDeg
		{
			get
			{
				return Misc.NmeaFormatDegreesToDegrees( m_Longitude, m_EW_Indicator );
			}
		}

		private string m_EW_IndicatorStr
		{
			get
			{
				return m_EW_Indicator;
			}
			set
			{
				m_EW_Indicator = value;
			}
		}

		private string m_SpeedInKnotsStr
		{
			get
			{
				return m_SpeedInKnots.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_SpeedInKnots );
			}
		}

		private string m_CourseOverGroundStr
		{
			get
			{
				return m_CourseOverGround.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_CourseOverGround );
			}
		}

		private string m_DateStr
		{
			get
			{
				return m_Date.ToString( "ddMMyy" );
			}
			// DateTime.ParseExact throws on text that is not in ddMMyy form, and Parse turns that
			// exception into a null result for the whole sentence.
			set
			{
				m_Date = DateTime.ParseExact( value,"ddMMyy",null );
			}
		}

		private string m_MVStr
		{
			get
			{
				return m_MV.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_MV );
			}
		}

		private string m_MVEStr
		{
			get
			{
				return m_MVE;
			}
			set
			{
				m_MVE = value;
			}
		}

		private string m_ModeStr
		{
			get
			{
				return m_Mode;
			}
			set
			{
				m_Mode = value;
			}
		}

		public RMC( int aFieldsCount ) : base( aFieldsCount )
		{
		}

		/// <summary>
		/// Position 0 is the sentence name and 13 the checksum, both held in NMEA_Msg; reads
		/// outside 0 to 13 return an empty string and writes there are dropped.
		/// </summary>
		public override string this[ int index ]
		{
			get
			{
				switch( index )
				{
					case 0:
						return m_NameStr;
					case 1:
						return m_UtcTimeStr;
					case 2:
						return m_StatusStr;
					case 3:
						return m_LatitudeStr;
					case 4:
						return m_NS_IndicatorStr;
					case 5:
						return m_LongitudeStr;
					case 6:
						return m_EW_IndicatorStr;
					case 7:
						return m_SpeedInKnotsStr;
					case 8:
						return m_CourseOverGroundStr;
					case 9:
						return m_DateStr;
					case 10:
						return m_MVStr;
					case 11:
						return m_MVEStr;
					case 12:
						return m_ModeStr;
					case 13:
						return m_CSStr;
					default:
						return "";
				}
			}
			set
			{
				switch( index )
				{
					case 0:
						m_NameStr = value;
						break;
					case 1:
						m_UtcTimeStr = value;
						break;
					case 2:
						m_StatusStr = value;
						break;
					case 3:
						m_LatitudeStr = value;
						break;
					case 4:
						m_NS_IndicatorStr = value;
						break;
					case 5:
						m_LongitudeStr = value;
						break;
					case 6:
						m_EW_IndicatorStr = value;
						break;
					case 7:
						m_SpeedInKnotsStr = value;
						break;
					case 8:
						m_CourseOverGroundStr = value;
						break;
					case 9:
						m_DateStr = value;
						break;
					case 10:
						m_MVStr = value;
						break;
					case 11:
						m_MVEStr = value;
						break;
					case 12:
						m_ModeStr = value;
						break;
					case 13:
						m_CSStr = value;
						break;
				}			
			}
		}

		public static RMC Parse( string aMessage )
		{
			try
			{
				// Fourteen fields cover the name, twelve data fields and the checksum. Each token
				// goes to the position it had in the message, so in $GPRMC,093015.00,A,... token 1
				// becomes the time and token 2 the status; null tokens are skipped and leave their
				// field at its default.
				RMC aRmc = new RMC( 14 );
				aRmc.m_RawMessage = aMessage;

				string[] fieldsArr = Strings.Split( aMessage, new char[] { ',','*' }, false );

				for ( int i = 0; i < fieldsArr.GetLength( 0 ); i++ )
				{
					if ( fieldsArr[i] == null )
					{
						continue;
					}

					aRmc[ i ] = fieldsArr[ i ];
				}

				return aRmc;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Misc.IsRMCMessage runs only when the checksum test passes.
		/// </summary>
		public static bool IsCorrectRMC( string aString )
		{
			return NMEA_Msg.IsCorrectCheckSum( aString ) && Misc.IsRMCMessage( aString );				
		}

		public override bool IsValid()
		{
			// Only status Misc.VALID ("A") counts as valid. Null or any other status is rejected.
			if ( m_Status != Misc.VALID ) 
				return false;

			return true;
		}
	}
}
