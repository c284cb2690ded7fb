/*
 * Holds one GSV sentence: the message count, this message's number, the satellites-in-view total
 * and up to four satellite records of four values each. Parse gathers every piece between the
 * header and the checksum into indexer field 4. That field's setter cuts the text into groups of
 * four and parses each group into a nested ChannelData. Its getter joins the records back, so the
 * base ToString can rebuild the sentence. IsValid always returns true.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MyUtils;

namespace MyNMEA
{
    public sealed class GSV:NMEA_Msg
    {
        #region Свойства

        private ushort m_NoMsg;
        private string m_NoMsgStr
        {
            get { return m_NoMsg.ToString(); }
            set { MyConvert.TryParseUInt16(value, out m_NoMsg); }
        }
        
        private ushort m_MsgNo;
        private string m_MsgNoStr
        {
            get { return m_MsgNo.ToString(); }
            set { MyConvert.TryParseUInt16(value, out m_MsgNo); }
        }
        
        private ushort m_NoSv;
        private string m_NoSvStr
        {
            get { return m_NoSv.ToString(); }
            set { MyConvert.TryParseUInt16(value, out m_NoSv); }
        }
        
        /// <summary>
        /// Holds at most four records per sentence. The getter walks them in order and skips any
        /// record not marked IsRead.
        /// </summary>
        ChannelData[] m_Channels = new ChannelData[4];
        private string m_ChannelsStr
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                for(int i = 0; i < m_Channels.Length; i++)
                {
                    if (m_Channels[i] == null) break;
                    if (m_Channels[i].IsRead == false) continue;
                    sb.Append(m_Channels[i].ToString());
                    sb.Append(',');
                }

                // Drops the comma added after the last record. This needs at least one record to
                // have been appended, since an empty builder has no character to remove.
                sb.Remove(sb.Length - 1, 1);

                return sb.ToString();
            }
            set
            {
                string[] lArr = Strings.Split(value, new char[] { (',') }, false);

                // Every one of the four slots is rebuilt. A slot past the end of the text is left
                // null, so the getter stops there.
                for(int i = 0; i < m_Channels.Length; i++)
                {
                    StringBuilder sb = new StringBuilder();
                    int lCnt = 0;
                    // Group i takes pieces 4i to 4i+3. With 10 pieces, slot 0 gets pieces 0 to 3,
                    // slot 1 pieces 4 to 7, slot 2 pieces 8 and 9, and slot 3 is null. A full
                    // group is joined without a trailing comma because the loop breaks at the
                    // fourth piece. A short group like slot 2 ends with a comma.
                    for (int j = i * 4;j < i * 4 + 4; j++)
                    {
                        if (j > lArr.Length - 1) break;
                        sb.Append(lArr[j]);
                        ++lCnt;
                        if (lCnt == 4) break;
                        sb.Append(',');
                    }
                    m_Channels[i] = i * 4 < lArr.Length ? ChannelData.Parse(sb.ToString()) : null;
                }
            }
        }
      
        #endregion

        public GSV(int aFieldsCount) : base(aFieldsCount) { }

        public override string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m_NameStr;
                    case 1: return m_NoMsgStr;
                    case 2: return m_MsgNoStr;
                    case 3: return m_NoSvStr;
                    case 4: return m_ChannelsStr;
                    case 5: return m_CSStr;
                    default: return "";
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m_NameStr = value; break;
                    case 1: m_NoMsgStr = value; break;
                    case 2: m_MsgNoStr = value; break;
                    case 3: m_NoSvStr = value; break;
                    case 4: m_ChannelsStr = value; break;
                    case 5: m_CSStr = value; break;
                    default: break;
                }
            }
        }

        #region Члены

        /// <summary>
        /// Pieces 0 to 3 go to fields 0 to 3, and pieces 4 up to the second-last are rejoined into
        /// field 4. The last piece is the checksum for field 5. With 21 pieces, pieces 4 to 19 form
        /// the four records and piece 20 is the checksum. Any exception yields null, and with no
        /// pieces at all, lArr[lArr.Length - 1] cannot succeed.
        /// </summary>
        public static GSV Parse(string aMessage)
        {
            try
            {
                GSV lGSV = new GSV(6);
                lGSV.m_RawMessage = aMessage;

                string[] lArr = Strings.Split(aMessage, new char[] { ',', '*' }, false);

                StringBuilder sb = new StringBuilder();
                int lArrInd = 0;

                for (int i = 0; i < 4; i++)
                {
                    if (i >= lArr.Length) break;
                    lGSV[i] = lArr[i];
                }
                lArrInd = 4;

                for (int i = lArrInd; i < lArr.Length - 1; i++)
                {
                    sb.Append(lArr[i]);
                    if (i < lArr.Length - 2) sb.Append(',');
                }
                lGSV[lArrInd] = sb.ToString();
                
                lArrInd += 1;
                lGSV[lArrInd] = lArr[lArr.Length - 1];

                return lGSV;
            }
            catch
            {
                return null;
            }
        }

        public static bool IsCorrectGSV(string aString)
        {
            return NMEA_Msg.IsCorrectCheckSum(aString) && Misc.IsGSVMessage(aString);
        }

        public override bool IsValid()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Holds one satellite record: id, elevation, azimuth and signal-to-noise value at
        /// positions 0 to 3. Parse fills it from a comma-joined group and sets IsRead, and ToString
        /// prints it back with zero values left empty.
        /// </summary>
        internal class ChannelData
        {
            #region Свойства

            const int FieldsCount = 4;

            private ushort m_SV_ID;
            private string m_SV_IDStr
            {
                get { return m_SV_ID.ToString(); }
                set { MyConvert.TryParseUInt16(value, out m_SV_ID); }
            }

            private double m_ElvDegree;
            private string m_ElvDegreeStr
            {
                get { return m_ElvDegree.ToString(MyUtils.Consts.nfi); }
                set { MyConvert.TryParseDouble(value, out m_ElvDegree); }
            }

            private double m_AzDegree;
            private string m_AzDegreeStr
            {
                get { return m_AzDegree.ToString(MyUtils.Consts.nfi); }
                set { MyConvert.TryParseDouble(value, out m_AzDegree); }
            }
            
            private double m_SNR;
            private string m_SNRStr
            {
                get { return m_SNR.ToString(MyUtils.Consts.nfi); }
                set { MyConvert.TryParseDouble(value, out m_SNR); }
            }
            
            #endregion

            public string this[int index]
            {
                get
                {
                    switch (index)
                    {
                        case 0: return m_SV_IDStr;
                        case 1: return m_ElvDegreeStr;
                        case 2: return m_AzDegreeStr;
                        case 3: return m_SNRStr;
                        default: return "";
                    }
                }
                set
                {
                    switch (index)
                    {
                        case 0: m_SV_IDStr = value; break;
                        case 1: m_ElvDegreeStr = value; break;
                        case 2: m_AzDegreeStr = value; break;
                        case 3: m_SNRStr = value; break;
                        default: break;
                    }
                }
            }

            /// <summary>
            /// Set only at the end of Parse. A record built any other way stays false and is
            /// skipped by the outer getter.
            /// </summary>
            public bool IsRead = false;

            #region Члены

            /// <summary>
            /// Pieces past index 3 are ignored by the indexer, and null pieces are skipped. Any
            /// exception returns null, which leaves that slot null and stops the outer getter
            /// there.
            /// </summary>
            public static ChannelData Parse(string aStr)
            {
                try
                {
                    ChannelData lChannelData = new ChannelData();

                    string[] lArr = Strings.Split(aStr, new char[] { ',' }, false);

                    for (int i = 0; i < lArr.Length; i++)
                    {
                        if (lArr[i] == null) continue;
                        lChannelData[i] = lArr[i];
                    }

                    lChannelData.IsRead = true;

                    return lChannelData;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Any field whose text is "0" is printed empty, and the three commas are always
            /// present. For example, satellite 20 with elevation, azimuth and SNR all 0 prints as
            /// 20,,,.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < FieldsCount; i++)
                {
                    if (this[i] != "0") sb.Append(this[i].ToString());
                    if (i < FieldsCount - 1) sb.Append(',');
                }

                return sb.ToString();
            }

            #endregion

        }
    }
}
