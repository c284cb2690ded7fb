/*
 * Base class for all sentence classes. Subclasses map field positions to typed fields through the
 * abstract indexer. This class supplies the shared name and checksum fields, the XOR checksum
 * check and a ToString that joins the fields back into a sentence. IsCorrectNMEA classifies raw
 * text by trying each known type in turn.
 */
using System;
using System.Text;

namespace MyNMEA
{
    public abstract class NMEA_Msg
    {

        #region Свойства

        public readonly int FieldsCount;

        public abstract string this[int index] { get; set; }

        protected string m_RawMessage;

        protected string m_Name;
        protected string m_NameStr
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        /// <summary>
        /// The checksum is stored as a number. The getter prints '*' plus two uppercase hex digits,
        /// so 0x1D reads back as *1D, and the setter throws on text that is not hex.
        /// </summary>
        protected int m_CS;
        protected string m_CSStr
        {
            get { return string.Format("*{0}", m_CS.ToString("X2"));}
            set { m_CS = Convert.ToInt32(value, 16); }
        }
        #endregion

        #region Члены

        /// <summary>
        /// XORs every character up to the first '*', skipping any '$'. Taking the first character
        /// as the start value gives the same result as XOR from 0. A character above 255 makes
        /// Convert.ToByte throw, and nothing here catches it.
        /// </summary>
        protected static int CalcCheckSumStr(string aStrMsg)
        {
            int lCS = 0;

            foreach (char c in aStrMsg)
            {
                if (c == '$') continue;
                if(c == '*') break;
                if (lCS == 0) lCS = Convert.ToByte(c);
                else lCS ^= Convert.ToByte(c);
            }

            return lCS;
        }

        /// <summary>
        /// Reads everything after the first '*' as hex. The result is 0 if that text holds anything
        /// else, such as a line ending, or if there is no '*'.
        /// </summary>
        protected static int GetCheckSum(string aStrMsg)
        {
            try
            {
                return Convert.ToInt32(aStrMsg.Substring(aStrMsg.IndexOf('*') + 1), 16);
            }
            catch
            {
                return 0;
            }
        }
        
        protected static bool IsCorrectCheckSum(string aStrMsg)
        {
            return GetCheckSum(aStrMsg) == CalcCheckSumStr(aStrMsg);
        }
        
        #endregion


        public NMEA_Msg(int aFieldCount)
        {
            this.FieldsCount = aFieldCount;
        }

        /// <summary>
        /// Commas go after fields 0 to FieldsCount - 3 only. The last data field therefore runs
        /// straight into the checksum text, which already starts with '*'.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < this.FieldsCount; i++)
            {
                sb.Append(this[i]);
                if (i < this.FieldsCount - 2) sb.Append(',');
            }

            return sb.ToString();
        }

        /// <summary>
        /// The checks run in a fixed order, and the first type whose prefix and checksum both match
        /// wins. On false the out value stays NMEA.None.
        /// </summary>
        public static bool IsCorrectNMEA(string aMsg, out NMEA aenENMA)
        {
            aenENMA = NMEA.None;

            if (GGA.IsCorrectGGA(aMsg))
            {
                aenENMA = NMEA.GGA;
                return true;
            }
            else if (GLL.IsCorrectGLL(aMsg))
            {
                aenENMA = NMEA.GLL;
                return true;
            }
            else if (GSA.IsCorrectGSA(aMsg))
            {
                aenENMA = NMEA.GSA;
                return true;
            }
            else if (GSV.IsCorrectGSV(aMsg))
            {
                aenENMA = NMEA.GSV;
                return true;
            }
            else if (RMC.IsCorrectRMC(aMsg))
            {
                aenENMA = NMEA.RMC;
                return true;
            }
            else if (VTG.IsCorrectVTG(aMsg))
            {
                aenENMA = NMEA.VTG;
                return true;
            }

            return false;
        }

        public abstract bool IsValid();

    }
}
