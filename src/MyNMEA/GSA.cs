/*
 * Holds one GSA sentence: the selection mode, the fix status, up to 12 satellite numbers and the
 * three dilution-of-precision values. The satellite list spans twelve comma-separated pieces, so
 * Parse regroups them into the single indexer field 3. That field's setter splits them again into
 * a fixed 12-slot array, and its getter rebuilds the text, so ToString emits the pieces back in
 * sentence order.
 */
using System;
using System.Text;
using MyUtils;

namespace MyNMEA
{
    public sealed class GSA:NMEA_Msg
    {
        
        #region Свойства

        private string m_Smode;
        private string m_SmodeStr
        {
            get { return m_Smode; }
            set { m_Smode = value; }
        }
        
        private ushort m_FixStatus;
        private string m_FixStatusStr
        {
            get { return m_FixStatus.ToString(); }
            set { MyConvert.TryParseUInt16(value, out m_FixStatus);}
        }

        /// <summary>
        /// There are twelve slots, one per channel, and slot i takes the i-th satellite piece. The
        /// getter prints a slot holding 0 as an empty piece and always writes 11 commas, so slots
        /// 4, 5, 0, 9 followed by zeros give 4,5,,9,,,,,,,,. The setter writes only as many slots
        /// as there are pieces and leaves later slots unchanged. A 13th piece throws, and Parse
        /// turns that into null.
        /// </summary>
        private ushort[] m_SatUsedInChannel = new ushort[12];
        private string m_SatUsedInChannelStr
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                for(int i = 0;i<12;i++)
                {
                    if(m_SatUsedInChannel[i] > 0) sb.Append(m_SatUsedInChannel[i].ToString());
                    if(i < 11) sb.Append(',');
                }

                return sb.ToString();
            }
            set
            {
                string[] lArr = Strings.Split(value, new char[] { (',') }, false);

                for (int i = 0; i < lArr.Length; i++)
                {
                    MyConvert.TryParseUInt16(lArr[i], out m_SatUsedInChannel[i]);
                }
            }
        }

        private double m_PDOP;
        private string m_PDOPStr
        {
            get {return m_PDOP.ToString(MyUtils.Consts.nfi);}
            set { MyConvert.TryParseDouble(value, out m_PDOP); }
        }
        
        private double m_HDOP;
        private string m_HDOPStr
        {
            get { return m_HDOP.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_HDOP); }
        }
        
        private double m_VDOP;
        private string m_VDOPStr
        {
            get { return m_VDOP.ToString(MyUtils.Consts.nfi); }
            set { MyConvert.TryParseDouble(value, out m_VDOP); }
        }
        
        #endregion

        public GSA(int aFieldsCount) : base(aFieldsCount) { }

        public override string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m_NameStr;
                    case 1: return m_SmodeStr;
                    case 2: return m_FixStatusStr;
                    case 3: return m_SatUsedInChannelStr;
                    case 4: return m_PDOPStr;
                    case 5: return m_HDOPStr;
                    case 6: return m_VDOPStr;
                    case 7: return m_CSStr;
                    default: return "";
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m_NameStr = value; break;
                    case 1: m_SmodeStr = value; break;
                    case 2: m_FixStatusStr = value; break;
                    case 3: m_SatUsedInChannelStr = value; break;
                    case 4: m_PDOPStr = value; break;
                    case 5: m_HDOPStr = value; break;
                    case 6: m_VDOPStr = value; break;
                    case 7: m_CSStr = value; break;
                    default: break;
                }
            }
        }

        #region Члены

        public static bool IsCorrectGSA(string aString)
        {
            return NMEA_Msg.IsCorrectCheckSum(aString) && Misc.IsGSAMessage(aString);
        }

        /// <summary>
        /// The split pieces go into three groups. Pieces 0 to 2 go to fields 0 to 2, and the last
        /// four pieces go to fields 4 to 7 (PDOP, HDOP, VDOP, checksum). Everything in between is
        /// joined with commas into field 3. With 19 pieces, pieces 3 to 14 become the satellite
        /// list and 15 to 18 the tail. Fewer than four pieces start the tail loop at a negative
        /// index, which throws and yields null.
        /// </summary>
        public static GSA Parse(string aMessage)
        {
            try
            {
                GSA lGSA = new GSA(8);
                lGSA.m_RawMessage = aMessage;

                string[] lArr = Strings.Split(aMessage, new char[] { ',', '*' }, false);

                StringBuilder sb = new StringBuilder();
                int lArrInd = 0;

                for (int i = 0; i < 3; i++)
                {
                    if (i >= lArr.Length) break;
                    lGSA[i] = lArr[i];
                }
                lArrInd = 3;

                for (int i = lArrInd; i < lArr.Length - 4; i++)
                {
                    if (i >= lArr.Length) break;
                    sb.Append(lArr[i]);
                    if (i < lArr.Length - 5) sb.Append(',');
                }
                lGSA[lArrInd] = sb.ToString();
                lArrInd += 1;

                for (int i = lArr.Length - 4; i < lArr.Length; i++)
                {
                    if (i > lArr.Length - 1) break;
                    lGSA[lArrInd] = lArr[i];
                    lArrInd += 1;
                }

                return lGSA;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Always reports valid; the fix status in field 2 is not consulted.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }
        #endregion
    }
}
