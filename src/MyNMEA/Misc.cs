/*
 * Static helpers that recognise sentence types by their $GP prefix and convert NMEA ddmm.mmmm
 * coordinates to decimal degrees. The result is negated when the hemisphere matches Consts.c_South
 * or Consts.c_West.
 */
using System;

namespace MyNMEA
{
    public class Misc
    {
        public const string VALID = "A"; 

        public static bool IsGGAMessage(string aString)
        {
            return aString.StartsWith("$GPGGA");
        }
        public static bool IsGLLMessage(string aString)
        {
            return aString.StartsWith("$GPGLL");
        }
        public static bool IsGSAMessage(string aString)
        {
            return aString.StartsWith("$GPGSA");
        }
        public static bool IsGSVMessage(string aString)
        {
            return aString.StartsWith("$GPGSV");
        }
        public static bool IsRMCMessage(string aString)
        {
            return aString.StartsWith("$GPRMC");
        }
        public static bool IsVTGMessage(string aString)
        {
            return aString.StartsWith("$GPVTG");
        }
        /// <summary>
        /// Any indicator that equals neither the south nor the west constant keeps the result
        /// positive, including an unrecognised one.
        /// </summary>
        public static double NmeaFormatDegreesToDegrees(double aNmeaFormatDegrees, string aE_W_N_S)
        {
            int lCoefEW_NS = 1;
            if (string.Compare(aE_W_N_S, Consts.c_South) == 0) lCoefEW_NS = -1;
            if (string.Compare(aE_W_N_S, Consts.c_West) == 0) lCoefEW_NS = -1;
            return lCoefEW_NS * Misc.NmeaFormatDegreesToDegrees(aNmeaFormatDegrees);

        }
        /// <summary>
        /// Whole hundreds are degrees and the remainder is minutes: 3723.2475 gives 37 + 23.2475 /
        /// 60 = 37.387458.
        /// </summary>
        public static double NmeaFormatDegreesToDegrees(double aNmeaFormatDegrees)
        {
            double lDeg = Math.Truncate(aNmeaFormatDegrees / 100);

            double lMin = aNmeaFormatDegrees % 100;

            return lDeg + lMin / 60;

        }
    }
}
