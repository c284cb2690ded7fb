/*
 * Holds one GLL sentence: latitude and longitude with their hemisphere letters, UTC time, a status
 * letter and a mode letter, mapped to field positions 0 to 8 through the indexer. Parse fills the
 * fields from the split sentence, the base ToString reads them back, and IsValid judges the
 * sentence from the status letter alone. The coordinates come before the time here, unlike in GGA,
 * so the same index names a different field in each class.
 */
using System;
using MyUtils;

namespace MyNMEA
{
    public sealed class GLL:NMEA_Msg
    {
        
        #region Свойства

        private double m_Latitude;
        private string m_LatitudeStr
        {
            get { return m_Latitude.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_Latitude); }
        }
        /// <summary>
        /// Converts ddmm.mmmm to signed decimal degrees. For example, 4916.45 with a non-south
        /// indicator gives 49 + 16.45 / 60 = 49.274167.
        /// </summary>
        public double LatitudeDeg
        {
            get 
            {
                return Misc.NmeaFormatDegreesToDegrees(m_Latitude, m_NS_Indicator);
            }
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
            get
            {
                return Misc.NmeaFormatDegreesToDegrees(m_Longitude, m_EW_Indicator);
            }
        }
        
        private string m_EW_Indicator;
        private string m_EW_IndicatorStr
        {
            get { return m_EW_Indicator; }
            set { m_EW_Indicator = value; }
        }
        
        private double m_UtcTime;
        private string m_UtcTimeStr
        {
            get { return m_UtcTime.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_UtcTime); }
        }
        
        /// <summary>
        /// The status letter is kept as raw text, and IsValid compares it by value with Misc.VALID.
        /// </summary>
        private string m_Valid;
        private string m_ValidStr
        {
            get { return m_Valid; }
            set { m_Valid = value; }
        }
        
        private string m_Mode;
        private string m_ModeStr
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        #endregion

        public GLL(int aFieldsCount) : base(aFieldsCount) { }

        /// <summary>
        /// Index 5 is the time and 6 the status, after the two coordinate pairs, and 8 is the
        /// checksum. The base ToString puts no comma after the mode at 7, so it runs straight into
        /// the checksum text, which starts with '*'.
        /// </summary>
        public override string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m_NameStr;
                    case 1: return m_LatitudeStr;
                    case 2: return m_NS_IndicatorStr;
                    case 3: return m_LongitudeStr;
                    case 4: return m_EW_IndicatorStr;
                    case 5: return m_UtcTimeStr;
                    case 6: return m_ValidStr;
                    case 7: return m_ModeStr;
                    case 8: return m_CSStr;
                    default: return "";
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m_NameStr = value; break;
                    case 1: m_LatitudeStr = value; break;
                    case 2: m_NS_IndicatorStr = value; break;
                    case 3: m_LongitudeStr = value; break;
                    case 4: m_EW_IndicatorStr = value; break;
                    case 5: m_UtcTimeStr = value; break;
                    case 6: m_ValidStr = value; break;
                    case 7: m_ModeStr = value; break;
                    case 8: m_CSStr = value; break;
                    default: break;
                }
            }
        }

        #region Члены

        /// <summary>
        /// Builds the object with 9 fields and copies piece i into field i. Pieces past index 8 are
        /// dropped by the indexer. Any exception, such as a checksum piece that Convert.ToInt32
        /// cannot read as hex, gives a null result.
        /// </summary>
        public static GLL Parse(string aMessage)
        {
            try
            {
                GLL lGLL = new GLL(9);
                lGLL.m_RawMessage = aMessage;

                string[] lArr = Strings.Split(aMessage, new char[] { ',', '*' }, false);

                for (int i = 0; i < lArr.Length; i++)
                {
                    if (lArr[i] == null) continue;
                    lGLL[i] = lArr[i];
                }

                return lGLL;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Requires both a matching checksum and the $GPGLL prefix; no field content is inspected.
        /// </summary>
        public static bool IsCorrectGLL(string aString)
        {
            return NMEA_Msg.IsCorrectCheckSum(aString) && Misc.IsGLLMessage(aString);
        }

        /// <summary>
        /// Only a status of exactly Misc.VALID ("A") counts as valid. A null
        /// status counts as invalid.
        /// </summary>
        public override bool IsValid()
        {
            if (m_Valid != Misc.VALID) return false;
            else return true;
        }

        #endregion
    }
}
