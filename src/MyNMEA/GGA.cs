/*
 * Holds one GGA position fix as typed fields and moves them to and from the sentence's positional
 * text. Parse splits the sentence on ',' and '*' and feeds each piece through the indexer. The
 * indexer's position number picks the private string property that parses the piece into its
 * backing field. Reading the indexer back, as the base ToString does, formats each field as text
 * again. LatitudeDeg and LongitudeDeg turn the stored ddmm.mmmm values and their hemisphere
 * letters into signed decimal degrees, and IsValid looks only at the fix indicator.
 */
using System;
using MyUtils;

namespace MyNMEA
{
    public sealed class GGA : NMEA_Msg
    {

        #region Свойства

        /// <summary>
        /// Each numeric field has a private string property beside it. Its setter parses without
        /// throwing, and its getter prints the stored number. Text read back is therefore rebuilt
        /// from the value rather than copied, so a time of 092750.000 reads back as 92750. The
        /// exact received text stays in m_RawMessage.
        /// </summary>
        private double m_UtcTime;
        private string m_UtcTimeStr
        {
            get { return m_UtcTime.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_UtcTime); }
        }
        
        private double m_Latitude;
        private string m_LatitudeStr
        {
            get { return m_Latitude.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_Latitude); }
        }
        /// <summary>
        /// The sign comes from the indicator parsed from field 3, so the result is only signed
        /// correctly once both fields 2 and 3 have been set.
        /// </summary>
        public double LatitudeDeg
        {
            get { return Misc.NmeaFormatDegreesToDegrees(m_Latitude, m_NS_Indicator); }
        }
        
        private string m_NS_Indicator;
        private string m_NS_IndicatorStr
        {
            get { return m_NS_Indicator; }
            set { m_NS_Indicator = value; }
        }
        
        private double m_Longitude;
        private string m_LongitudeStr
        {
            get { return m_Longitude.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_Longitude); }
        }
        public double LongitudeDeg
        {
            get { return Misc.NmeaFormatDegreesToDegrees(m_Longitude, m_EW_Indicator); }
        }
        
        private string m_EW_Indicator;
        private string m_EW_IndicatorStr
        {
            get { return m_EW_Indicator; }
            set { m_EW_Indicator = value; }
        }
        
        private ushort m_PosFixIndicator;
        private string m_PosFixIndicatorStr
        {
            get { return m_PosFixIndicator.ToString(); }
            set { MyConvert.TryParseUInt16(value, out m_PosFixIndicator); }
        }
        
        private ushort m_SatellitesUsed;
        private string m_SatellitesUsedStr
        {
            get { return string.Format("{0}", m_SatellitesUsed); }
            set { MyConvert.TryParseUInt16(value, out m_SatellitesUsed); }
        }
        
        private double m_HDOP;
        private string m_HDOPStr
        {
            get { return m_HDOP.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_HDOP); }
        }
        
        private double m_MSL_Altitude;
        private string m_MSL_AltitudeStr
        {
            get { return m_MSL_Altitude.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_MSL_Altitude); }
        }
        
        private string m_MSL_Units;
        private string m_MSL_UnitsStr
        {
            get { return m_MSL_Units; }
            set { m_MSL_Units = value; }
        }
        
        private double m_AltRef;
        private string m_AltRefStr
        {
            get { return m_AltRef.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_AltRef); }
        }
        
        private string m_AltRef_Units;
        private string m_AltRef_UnitsStr
        {
            get { return m_AltRef_Units; }
            set { m_AltRef_Units = value; }
        }
        
        private double m_DiffAge;
        private string m_DiffAgeStr
        {
            get { return m_DiffAge.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_DiffAge); }
        }
        
        private double m_DiffStation;

        private string m_DiffStationStr
        {
            get { return m_DiffStation.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_DiffStation); }
        }
        
        #endregion


        /// <summary>
        /// aFieldsCount sets how many indexer positions the base ToString prints. Parse passes 16
        /// to cover the name, the 14 data fields and the checksum.
        /// </summary>
        public GGA(int aFieldsCount) : base(aFieldsCount) { }

        /// <summary>
        /// Positions follow the sentence: 0 is the leading piece such as $GPGGA, 1 to 14 are the
        /// data fields and 15 is the checksum. Any other index reads as an empty string and is
        /// ignored on write, so surplus pieces never fail.
        /// </summary>
        public override string this[int index]
        {
            get 
            {
                switch (index)
                {
                    case 0: return m_NameStr;
                    case 1: return m_UtcTimeStr;
                    case 2: return m_LatitudeStr;
                    case 3: return m_NS_IndicatorStr;
                    case 4: return m_LongitudeStr;
                    case 5: return m_EW_IndicatorStr;
                    case 6: return m_PosFixIndicatorStr;
                    case 7: return m_SatellitesUsedStr;
                    case 8: return m_HDOPStr;
                    case 9: return m_MSL_AltitudeStr;
                    case 10: return m_MSL_UnitsStr;
                    case 11: return m_AltRefStr;
                    case 12: return m_AltRef_UnitsStr;
                    case 13: return m_DiffAgeStr;
                    case 14: return m_DiffStationStr;
                    case 15: return m_CSStr;
                    default: return "";
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m_NameStr = value; break;
                    case 1: m_UtcTimeStr = value; break;
                    case 2: m_LatitudeStr = value; break;
                    case 3: m_NS_IndicatorStr = value; break;
                    case 4: m_LongitudeStr = value; break;
                    case 5: m_EW_IndicatorStr = value; break;
                    case 6: m_PosFixIndicatorStr = value; break;
                    case 7: m_SatellitesUsedStr = value; break;
                    case 8: m_HDOPStr = value; break;
                    case 9: m_MSL_AltitudeStr = value; break;
                    case 10: m_MSL_UnitsStr = value; break;
                    case 11: m_AltRefStr = value; break;
                    case 12: m_AltRef_UnitsStr = value; break;
                    case 13: m_DiffAgeStr = value; break;
                    case 14: m_DiffStationStr = value; break;
                    case 15: m_CSStr = value; break;
                    default: break;
                }
            }
        }

        #region Члены

        /// <summary>
        /// Piece i is assigned to field i, in order, and a null piece leaves its field at the
        /// default. Any exception is swallowed and yields null instead of a partly filled object.
        /// One example is a checksum piece that is not hex reaching index 15.
        /// </summary>
        public static GGA Parse(string aMessage)
        {
            try
            {
                GGA lGGA = new GGA(16);
                lGGA.m_RawMessage = aMessage;

                string[] lArr = Strings.Split(aMessage, new char[] { ',', '*' }, false);

                for(int i = 0; i < lArr.Length; i++)
                {
                    if (lArr[i] == null) continue;
                    lGGA[i] = lArr[i];
                }

                return lGGA;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Checks only the checksum and the $GPGGA prefix; no field content is inspected.
        /// </summary>
        public static bool IsCorrectGGA(string aString)
        {
            return NMEA_Msg.IsCorrectCheckSum(aString) && Misc.IsGGAMessage(aString);
        }

        /// <summary>
        /// A fix indicator of 0 marks the fix as unusable. 0 is also the value the field has before
        /// field 6 is ever set.
        /// </summary>
        public override bool IsValid()
        {
            if (m_PosFixIndicator == 0) return false;
            else return true;
        }

        #endregion


    }
}
