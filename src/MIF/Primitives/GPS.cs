/*
 * Keeps one GPS position both in degrees and in pixels, and draws it as a red circle with a black
 * cross. Positions come either from ReadData, which replays NMEA sentences from a text file, or
 * from ReadFromParser, which copies the latest RMC fix out of a CNMEAParser. Both paths store the
 * degrees in Coordinates, make that point MapTrans.BasePoint and then convert it to pixels.
 * MapTrans must already be initialised, or GetPixel throws.
 */
using System;
using System.Drawing;
using MyNMEA;

namespace MIF.Primitives {
  public class GPS {
    public MyUtils.PointDouble Coordinates;
    public Point PixCoordinates;
    private Rectangle m_PosRect;
    private string m_GPSRawMsg;

    public string GPSRawMsg {
      get { return m_GPSRawMsg; }
    }

    public GPS() {
      Coordinates = new MyUtils.PointDouble();
      PixCoordinates = new Point();
      m_PosRect = new Rectangle();
    }

    public void DrawPosition(Graphics gr) {
      m_PosRect.Width = m_PosRect.Height = 30;
      // The marker is a 30-pixel square centred on PixCoordinates; for (100,100) the rectangle
      // starts at (85,85).
      m_PosRect.X = PixCoordinates.X - m_PosRect.Width/2;
      m_PosRect.Y = PixCoordinates.Y - m_PosRect.Height/2;
      Pen GPSPen = new Pen(Color.Red, 3);
      gr.DrawEllipse(GPSPen, m_PosRect);
      // The cross arms are inset 10 pixels from the circle, so each arm spans the middle 10
      // pixels; for (100,100) the horizontal arm runs from x 95 to 105.
      gr.DrawLine(Pens.Black, new Point(m_PosRect.X+10, m_PosRect.Y+m_PosRect.Height/2), new Point(m_PosRect.X+m_PosRect.Width-10, m_PosRect.Y+m_PosRect.Height/2));
      gr.DrawLine(Pens.Black, new Point(m_PosRect.X+m_PosRect.Width/2, m_PosRect.Y+10), new Point(m_PosRect.X+m_PosRect.Width/2, m_PosRect.Y+m_PosRect.Height-10));
      GPSPen.Dispose();
    }

    public void ReadData() {
      try {
        using (System.IO.StreamReader sr = new System.IO.StreamReader(@"D:\User\Projects\MIFFile\test_data\NMEA.txt")) {
          string line = sr.ReadLine();
          int cnt = 0;
          // Reading stops at end of file or at the first blank line. Lines that are not valid NMEA
          // are skipped.
          while(line != null && line.Trim() != "") {
            NMEA enmea = NMEA.None;
            if(!NMEA_Msg.IsCorrectNMEA(line, out enmea)) {
              line = sr.ReadLine();
              continue;
            }
            NMEA_Msg nmeaMsg = null;
            // GGA, GLL and RMC set a position only when IsValid, and an invalid sentence skips the
            // line. GSA, GSV and VTG are parsed but leave Coordinates unchanged, yet still reach
            // the pixel update and the count. Any other type ends the replay.
            switch(enmea) {
              case NMEA.GGA:
                nmeaMsg = GGA.Parse(line);
                if(!nmeaMsg.IsValid()) {
                  line = sr.ReadLine();
                  continue;
                }
                Coordinates.X = ((GGA)nmeaMsg).LongitudeDeg;
                Coordinates.Y = ((GGA)nmeaMsg).LatitudeDeg;
                break;
              case NMEA.GLL:
                nmeaMsg = GLL.Parse(line);
                if(!nmeaMsg.IsValid()) {
                  line = sr.ReadLine();
                  continue;
                }
                Coordinates.X = ((GLL)nmeaMsg).LongitudeDeg;
                Coordinates.Y = ((GLL)nmeaMsg).LatitudeDeg;
                break;
              case NMEA.GSA:
                nmeaMsg = GSA.Parse(line);
                break;
              case NMEA.GSV:
                nmeaMsg = GSV.Parse(line);
                break;
              case NMEA.RMC:
                nmeaMsg = RMC.Parse(line);
                if(!nmeaMsg.IsValid()) {
                  line = sr.ReadLine();
                  continue;
                }
                Coordinates.X = ((RMC)nmeaMsg).LongitudeDeg;
                Coordinates.Y = ((RMC)nmeaMsg).LatitudeDeg;
                break;
              case NMEA.VTG:
                nmeaMsg = VTG.Parse(line);
                break;
              default:
                return;
            }
            // Since the base point equals the fix, GetPixel returns the bitmap centre, for example
            // (400,300) on an 800x600 bitmap.
            MyUtils.MapTrans.BasePoint = Coordinates;
            int x, y;
            MyUtils.MapTrans.GetPixel(Coordinates.X, Coordinates.Y, out x, out y);
            PixCoordinates.X = x;
            PixCoordinates.Y = y;
            cnt++;
            // Sleeps one second after every sixth accepted sentence.
            if(cnt == 6) {
              cnt = 0;
              System.Threading.Thread.Sleep(1000);
            }
            line = sr.ReadLine();
          }
        }
      } catch {}
    }

    /// <summary>
    /// Uses the parser's RMC longitude and latitude, and keeps its raw RMC sentence for GPSRawMsg.
    /// </summary>
    public void ReadFromParser(CNMEAParser aParser) {
      Coordinates.X = aParser.m_dRMCLongitude;
      Coordinates.Y = aParser.m_dRMCLatitude;
      m_GPSRawMsg = aParser.RawRMC;
      MyUtils.MapTrans.BasePoint = Coordinates;
      int x, y;
      MyUtils.MapTrans.GetPixel(Coordinates.X, Coordinates.Y, out x, out y);
      PixCoordinates.X = x;
      PixCoordinates.Y = y;
    }
  }
}
