/*
 * Holds one VTG sentence as typed fields and fills them from raw text. Parse splits the message
 * and writes tokens through the integer indexer, which routes positions 0 to 9 to private string
 * properties. The true course and both speeds parse into doubles, while the magnetic course and
 * the unit letters are kept as text. IsValid accepts any parsed sentence.
 */
using System;
using MyUtils;

namespace MyNMEA
{
	/// <summary>
	/// Summary description for VTG.
	/// </summary>
	public sealed class VTG : NMEA_Msg
	{
		/// <summary>
		/// m_CourseOGM is a string, unlike m_CourseOG, so the magnetic course reads back exactly as
		/// received instead of being reformatted.
		/// </summary>
		private double		m_CourseOG;
		private string		m_T;
		private string		m_CourseOGM;
		private string		m_M;
		private double		m_SpeedOG;
		private string		m_N;
		private double		m_SpeedInKmH;
		private string		m_K;

		private string m_CourseOGStr
		{
			get
			{
				return m_CourseOG.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_CourseOG );
			}
		}

		private string m_TStr
		{
			get
			{
				return m_T;
			}
			set
			{
				m_T = value;
			}
		}

		private string m_CourseOGMStr
		{
			get
			{
				return m_CourseOGM;
			}
			set
			{
				m_CourseOGM = value;
			}
		}

		private string m_MStr
		{
			get
			{
				return m_M;
			}
			set
			{
				m_M = value;
			}
		}

		private string m_SpeedOGStr
		{
			get
			{
				return m_SpeedOG.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_SpeedOG );
			}
		}

		private string m_NStr
		{
			get
			{
				return m_N;
			}
			set
			{
				m_N = value;
			}
		}

		private string m_SpeedInKmHStr
		{
			get
			{
				return m_SpeedInKmH.ToString(MyUtils.Consts.nfi);
			}
			set
			{
				MyConvert.TryParseDouble( value, out m_SpeedInKmH );
			}
		}

		private string m_KStr
		{
			get
			{
				return m_K;
			}
			set
			{
				m_K = value;
			}
		}


		public VTG( int aFieldsCount ) : base( aFieldsCount )
		{
		}

		/// <summary>
		/// Positions 0 and 9 are the name and checksum held in NMEA_Msg; other positions read as
		/// empty and writes to them are ignored.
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
						return m_CourseOGStr;
					case 2:
						return m_TStr;
					case 3:
						return m_CourseOGMStr;
					case 4:
						return m_MStr;
					case 5:
						return m_SpeedOGStr;
					case 6:
						return m_NStr;
					case 7:
						return m_SpeedInKmHStr;
					case 8:
						return m_KStr;
					case 9:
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
						m_CourseOGStr = value;
						break;
					case 2:
						m_TStr = value;
						break;
					case 3:
						m_CourseOGMStr = value;
						break;
					case 4:
						m_MStr = value;
						break;
					case 5:
						m_SpeedOGStr = value;
						break;
					case 6:
						m_NStr = value;
						break;
					case 7:
						m_SpeedInKmHStr = value;
						break;
					case 8:
						m_KStr = value;
						break;
					case 9:
						m_CSStr = value;
						break;
				}
			}
		}

		/// <summary>
		/// Splitting on ',' and '*' places the checksum last. Any exception while filling
		/// fields makes this return null.
		/// </summary>
		public static VTG Parse( string aMessage )
		{
			try
			{
				VTG aVTG = new VTG( 10 );
				aVTG.m_RawMessage = aMessage;

				string[] fieldsArr = Strings.Split( aMessage, new char[] { ',','*' }, false );

				// Trace: $GPVTG,054.7,T,034.4,M,005.5,N,010.2,K*48 splits into ten tokens, 0 to 8
				// land on their own positions and 48 on position 9; with a mode letter before the
				// asterisk there are eleven, the letter at token 9 is dropped and token 10 goes to
				// position 9.
				for ( int i = 0; i < fieldsArr.GetLength( 0 ); i++ )
				{
					if ( fieldsArr[i] == null )
					{
						continue;
					}

					// The checksum is the last token, also when a mode indicator, which has no
					// field here, stands before it.
					if ( i == fieldsArr.GetLength( 0 ) - 1 )
						aVTG[ 9 ] = fieldsArr[ i ];
					else if ( i < 9 )
						aVTG[ i ] = fieldsArr[ i ];
				}

				return aVTG;
			}
			catch
			{
				return null;
			}
		}

		public static bool IsCorrectVTG( string aString )
		{
			return NMEA_Msg.IsCorrectCheckSum( aString ) && Misc.IsVTGMessage( aString );
		}

		/// <summary>
		/// Always returns true, so every sentence that Parse returns counts as valid.
		/// </summary>
		public override bool IsValid()
		{
			return true;
		}
	}
}
