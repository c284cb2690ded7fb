using System.Text;

namespace MyNMEA
{
    /// <summary>
    /// Reads NMEA sentences from a byte stream that may arrive in pieces of any size and keeps the
    /// position of the last valid RMC sentence.
    /// </summary>
    public class CNMEAParser
    {
        private NP_STATE m_State = NP_STATE.NP_STATE_SOM;
        private StringBuilder m_Sentence = new StringBuilder();
        private int m_CmdLength;

        public double m_dRMCLatitude;
        public double m_dRMCLongitude;

        private string m_RawRMC;
        public string RawRMC
        {
            get { return m_RawRMC; }
        }

        /// <summary>
        /// Drops the sentence read so far; the position of the last RMC stays.
        /// </summary>
        public void Reset()
        {
            m_State = NP_STATE.NP_STATE_SOM;
            m_Sentence.Length = 0;
        }

        public void ParseBuffer(byte[] aBuf, int aCount)
        {
            for (int i = 0; i < aCount; i++)
            {
                ParseByte((char)aBuf[i]);
            }
        }

        /// <summary>
        /// A '$' always starts a new sentence; a line break before the checksum drops the
        /// sentence.
        /// </summary>
        private void ParseByte(char c)
        {
            if (c == '$')
            {
                Reset();
                m_Sentence.Append(c);
                m_CmdLength = 0;
                m_State = NP_STATE.NP_STATE_CMD;
                return;
            }
            if (m_State == NP_STATE.NP_STATE_SOM) return;
            if (c == '\r' || c == '\n')
            {
                Reset();
                return;
            }
            m_Sentence.Append(c);
            switch (m_State)
            {
                case NP_STATE.NP_STATE_CMD:
                    m_CmdLength++;
                    if (m_CmdLength == 5) m_State = NP_STATE.NP_STATE_DATA;
                    break;
                case NP_STATE.NP_STATE_DATA:
                    if (c == '*') m_State = NP_STATE.NP_STATE_CHECKSUM_1;
                    break;
                case NP_STATE.NP_STATE_CHECKSUM_1:
                    m_State = NP_STATE.NP_STATE_CHECKSUM_2;
                    break;
                case NP_STATE.NP_STATE_CHECKSUM_2:
                    ProcessSentence(m_Sentence.ToString());
                    Reset();
                    break;
            }
        }

        private void ProcessSentence(string aSentence)
        {
            NMEA lType;
            if (!NMEA_Msg.IsCorrectNMEA(aSentence, out lType) || lType != NMEA.RMC) return;
            RMC lRmc = RMC.Parse(aSentence);
            if (lRmc == null || !lRmc.IsValid()) return;
            m_dRMCLatitude = lRmc.LatitudeDeg;
            m_dRMCLongitude = lRmc.LongitudeDeg;
            m_RawRMC = aSentence;
        }
    }
}
