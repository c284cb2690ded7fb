/*
 * These tests feed NMEA text to CNMEAParser, either as whole strings through Feed or from NMEA.txt
 * in 256-byte pieces read by SIO. They check the kept RMC position and raw sentence. They also
 * check that a bad checksum, a void status or a sentence cut by Reset leaves the last position
 * unchanged. South and west must give negative degrees, and sentences rebuilt by RMC and GSA must
 * come out the same under two cultures.
 */
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MIF.Primitives;
using MyNMEA;
using MyUtils;
using SerialIO;
using Xunit;

namespace CMifEditor.Tests {
  public class GpsTests {
    const string Rmc = "$GPRMC,120000.00,A,4241.4000,N,02319.2000,E,2.5,045.0,131226,,,A*52\r\n";
    /// <summary>
    /// The status field is V, so the parser drops this sentence as not valid.
    /// </summary>
    const string RmcVoid = "$GPRMC,120001.00,V,4241.5000,N,02319.5000,E,2.5,045.0,131226,,,N*4D\r\n";
    const string RmcOther = "$GPRMC,120002.00,A,4241.6000,N,02319.6000,E,2.5,045.0,131226,,,A*56\r\n";
    const string RmcSouthWest = "$GPRMC,120003.00,A,3352.1200,S,15112.6000,W,2.5,045.0,131226,,,A*56\r\n";

    static void Feed(CNMEAParser aParser, string aText) {
      byte[] bytes = Encoding.ASCII.GetBytes(aText);
      // The whole string goes in as a single buffer.
      aParser.ParseBuffer(bytes, bytes.Length);
    }

    [Fact]
    public void GpsModePlacesAPointAtTheLastRmcAndSavesItsSentence() {
      string path = MapFileTests.CopyTownMap();
      MIF.MIFFile map = new MIF.MIFFile(path);
      Assert.True(map.Read());
      PictureBox pb = new PictureBox();
      pb.Image = new System.Drawing.Bitmap(400, 300);
      Assert.True(map.DrawInit(pb));
      CNMEAParser parser = new CNMEAParser();
      GPS gps = new GPS();

      // As frmMain's timers do: NMEA.txt in pieces of 256 bytes, then the position.
      using(SIO sio = new SIO("COM1", "NMEA.txt", SIO.Source.FILE)) {
        Assert.True(sio.Open());
        byte[] buf = new byte[256];
        int cnt;
        while((cnt = sio.Read(buf, 0, buf.Length)) > 0) parser.ParseBuffer(buf, cnt);
      }
      gps.ReadFromParser(parser);
      map.DrawPoint(new Styles(67, 1, 0, 0xFFFFFF, 15), gps.PixCoordinates, pb, gps.GPSRawMsg);

      // The last RMC in NMEA.txt is 4241.7600 N, 02319.8000 E: 42 + 41.76/60 = 42.696 and 23 +
      // 19.8/60 = 23.33.
      Assert.Equal(42.696, parser.m_dRMCLatitude, 9);
      Assert.Equal(23.33, parser.m_dRMCLongitude, 9);
      MIFPoint point = map[5] as MIFPoint;
      // The point must land within one pixel of the fix, since one pixel spans 1/mPixelsPerDegree
      // degrees on each axis.
      Assert.InRange(point.X - 23.33, -1.0 / MapTrans.mPixelsPerDegree.Width, 1.0 / MapTrans.mPixelsPerDegree.Width);
      Assert.InRange(point.Y - 42.696, -1.0 / MapTrans.mPixelsPerDegree.Height, 1.0 / MapTrans.mPixelsPerDegree.Height);
      Assert.True(map.Save());
      // The point is object 5 after the map's five objects, and its .GPS line is its index
      // followed by the sentence it was placed from.
      Assert.Equal(new[] { "5. $GPRMC,120229.00,A,4241.7600,N,02319.8000,E,2.5,045.0,131226,,,A*54" },
                   File.ReadAllLines(Path.ChangeExtension(path, ".GPS")));
    }

    [Fact]
    public void BadChecksumVoidStatusAndResetLeaveThePosition() {
      CNMEAParser parser = new CNMEAParser();
      Feed(parser, Rmc);
      // The parser handles the sentence at the second checksum character, before the CR LF
      // arrives, so RawRMC has no line break.
      Assert.Equal(Rmc.Trim(), parser.RawRMC);

      // "*57" no longer matches the sentence, so the checksum test fails.
      Feed(parser, RmcOther.Replace("*56", "*57"));
      Feed(parser, RmcVoid);
      // The first 30 characters are dropped by Reset. The rest has no '$', so the parser ignores
      // it.
      Feed(parser, RmcOther.Substring(0, 30));
      parser.Reset();
      Feed(parser, RmcOther.Substring(30));

      Assert.Equal(Rmc.Trim(), parser.RawRMC);
      // 4241.4000 gives 42 + 41.4/60 = 42.69.
      Assert.Equal(42 + 41.4 / 60, parser.m_dRMCLatitude, 9);
      Assert.Equal(23 + 19.2 / 60, parser.m_dRMCLongitude, 9);
    }

    [Fact]
    public void RebuiltSentencesDoNotDependOnTheCulture() {
      string gsa = "$GPGSA,A,3,04,05,09,12,24,25,29,31,,,,,1.8,1.0,1.5*3D";
      CultureInfo culture = Thread.CurrentThread.CurrentCulture;
      try {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        string[] invariant = { RMC.Parse(Rmc.Trim()).ToString(), GSA.Parse(gsa).ToString() };
        // de-DE writes a comma for the decimal point, so culture-bound formatting would change 1.8
        // to 1,8.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal(invariant, new[] { RMC.Parse(Rmc.Trim()).ToString(), GSA.Parse(gsa).ToString() });
      } finally {
        // The thread culture is restored even when an assert fails.
        Thread.CurrentThread.CurrentCulture = culture;
      }
    }

    [Fact]
    public void SouthAndWestAreNegative() {
      CNMEAParser parser = new CNMEAParser();
      Feed(parser, RmcSouthWest);
      // 3352.12 S gives -(33 + 52.12/60), about -33.8687.
      Assert.Equal(-(33 + 52.12 / 60), parser.m_dRMCLatitude, 9);
      Assert.Equal(-(151 + 12.6 / 60), parser.m_dRMCLongitude, 9);
    }
  }
}
