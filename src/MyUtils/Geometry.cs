using System;
using System.Drawing;

namespace MyUtils {
  public class Geometry {
    /// <summary>
    /// Spherical Earth radius in metres used by every distance here.
    /// </summary>
    private const double cdblRad = 6370997.0; // 6370997 meters

    /// <summary>
    /// Takes X as longitude and Y as latitude in degrees and returns metres along a sphere of
    /// radius cdblRad.
    /// </summary>
    public static double DistPointToPoint(double x1, double y1, double x2, double y2) {
      // Деклариране на променливи
      // Данни: двете координати на две точки в градуси
      // Резултат: разстояние в метри
      // Дефинира се глобална стойност cdblRad която съдържа радиуса на
      // земята в метри
      // converted to radians
      double p1 = Math.PI * (x1 / 180);
      double p2 = Math.PI * (x2 / 180);
      double j1 = Math.PI * (y1 / 180);
      double j2 = Math.PI * (y2 / 180);

      // изчислими са междинните стойности
      double A = Math.Sqrt(2*(cdblRad * Math.Cos(j1))*(cdblRad * Math.Cos(j1))*(1 - Math.Cos(p1 - p2)));
      double B = Math.Sqrt(2*(cdblRad * Math.Cos(j2))*(cdblRad * Math.Cos(j2))*(1 - Math.Cos(p1 - p2)));
      double C = Math.Sqrt(2*(cdblRad * cdblRad )*(1 - Math.Cos(j1 - j2)));

      // изчислява се минимално разстояние между тези точки
      double d = C * C - (A - B)/2 * ((A - B)/2);
      // f is the straight chord between the two points; the arc is recovered from it below.
      double f = Math.Sqrt( d + (A + B)/2*((A + B)/2) );

      double z = 1 - (f/cdblRad)*(f/cdblRad)/2;
      // A zero chord means the same point; this also avoids dividing by zero in the arccos form
      // below.
      if(z==1) return 0; // ако е същата точка, разстонието е нула

      // Arctangent form of arccos(z); 2*Atan(1) is pi/2.
      z = Math.Atan(-z/Math.Sqrt(-z * z + 1)) + 2*Math.Atan(1);
      return Math.Abs(cdblRad*z); // изчислява се разстоянието
    }

    /// <summary>
    /// Изчислява разстоянието m от точка до права определена с две точки. Всички точки са в градуси.
    /// </summary>
    /// <param name="x1">Координата X на първата точка на правата</param>
    /// <param name="y1">Координата Y на първата точка на правата</param>
    /// <param name="x2">Координата X на втората точка на правата</param>
    /// <param name="y2">Координата Y на втората точка на правата</param>
    /// <param name="x">Координата X на дадената точка</param>
    /// <param name="y">Координата Y на дадената точка</param>
    public static double DistPointToLine(double x1, double y1, double x2, double y2, double x, double y) {
      // Projects the point onto the infinite line; for a segment of zero length the projection is
      // the single point.
      double xp, yp; double a, b, c, d;
      if(x1 == x2 && y1 == y2) {
        xp = x1;
        yp = y1;
      } else {
        a = x2 - x1;
        b = y2 - y1;
        c = a*x + b*y;
        d = a*y1 - b*x1;
        xp = (a*c - b*d) / (a*a + b*b);
        yp = (b*c + a*d) / (a*a + b*b);
      }
      double x11, x22, y11, y22;
      if(x1 < x2) {
        x11 = x1; x22 = x2;
      } else {
        x11 = x2; x22 = x1;
      }
      if(y1 < y2) {
        y11 = y1; y22 = y2;
      } else {
        y11 = y2; y22 = y1;
      }
      // If the projection falls outside the segment's bounding box it is clamped to the nearer end
      // point.
      if(!((xp >= x11 && xp <= x22) && (yp >= y11 && yp <= y22))) {
        if((xp-x1)*(xp-x1) + (yp-y1)*(yp-y1) < (xp-x2)*(xp-x2) + (yp-y2)*(yp-y2)) {
          xp = x1; yp = y1;
        } else {
          xp = x2; yp = y2;
        }
      }
      return Geometry.DistPointToPoint(x, y, xp, yp);
    }

    /// <summary>
    /// Planar distance in screen pixels, scaled separately per axis and truncated. Example: 0.001
    /// deg by 0.001 deg at 1000 px/deg gives 1.41, returned as 1.
    /// </summary>
    public static int DistFromDegPointToDegPointInPixels(double x1, double y1, double x2, double y2, Size aPixelsPerDegree) {
      double X = (x2 - x1);
      X *= aPixelsPerDegree.Width;
      double Y = (y2 - y1);
      Y *= aPixelsPerDegree.Height;
      double Result = Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2));
      return (int)Result;
    }

    /// <summary>
    /// Same projection and clamping as DistPointToLine, but measured in pixels.
    /// </summary>
    public static int DistDegLineToDegPointInPixels(double x1, double y1, double x2, double y2, double x, double y, Size aPixelsPerDegree) {
      double xp, yp; double a, b, c, d;
      if(x1 == x2 && y1 == y2) {
        xp = x1;
        yp = y1;
      } else {
        a = x2 - x1;
        b = y2 - y1;
        c = a*x + b*y;
        d = a*y1 - b*x1;
        xp = (a*c - b*d) / (a*a + b*b);
        yp = (b*c + a*d) / (a*a + b*b);
      }
      double x11, x22, y11, y22;
      if(x1 < x2) {
        x11 = x1; x22 = x2;
      } else {
        x11 = x2; x22 = x1;
      }
      if(y1 < y2) {
        y11 = y1; y22 = y2;
      } else {
        y11 = y2; y22 = y1;
      }
      if(!((xp >= x11 && xp <= x22) && (yp >= y11 && yp <= y22))) {
        if((xp-x1)*(xp-x1) + (yp-y1)*(yp-y1) < (xp-x2)*(xp-x2) + (yp-y2)*(yp-y2)) {
          xp = x1; yp = y1;
        } else {
          xp = x2; yp = y2;
        }
      }
      return Geometry.DistFromDegPointToDegPointInPixels(x, y, xp, yp, aPixelsPerDegree);
    }
  }
}
