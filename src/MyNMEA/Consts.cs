namespace MyNMEA
{
    /// <summary>
    /// Hemisphere letters of the NMEA sentences.
    /// </summary>
    public class Consts
    {
        public const string c_South = "S";
        public const string c_West = "W";
    }
}
