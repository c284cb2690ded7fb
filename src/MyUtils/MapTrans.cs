/*
 * Converts between degrees and bitmap pixels through shared static state: a base point drawn at
 * the bitmap centre, a pixels-per-degree scale and the bitmap size. Init must succeed first,
 * because both conversions throw until then. Zoom and Move change the scale and the base point in
 * place. PointDouble and SizeDouble are the double pairs these calls take.
 */
using System;
using System.Drawing;

namespace MyUtils {
  public struct PointDouble {
    public double X;
    public double Y;
    public PointDouble(double aX, double aY) {
      X = aX;
      Y = aY;
    }
  }

  public struct SizeDouble {
    public double Width;
    public double Height;
    public SizeDouble(double aWidth, double aHeight) {
      Width = aWidth;
      Height = aHeight;
    }
  }

  public sealed class MapTrans {
    private static double mAspectRatio;
    private static bool isInit = false;

    public static bool IsInit {
      get { return isInit; }
      set { isInit = value; }
    }

    private static PointDouble mBasePoint = new PointDouble();
    public static PointDouble BasePoint {
      get { return MapTrans.mBasePoint; }
      set { MapTrans.mBasePoint = value; }
    }
    public static Size mPixelsPerDegree = new Size();

    private static Size mBitmapSize = new Size();
    public static Size BitmapSize {
      get { return mBitmapSize; }
    }

    private static SizeDouble mMapSize = new SizeDouble();

    /// <summary>
    /// Pixel Y grows downward while latitude grows upward. With base (23,42), 1000 px per degree
    /// and an 800x600 bitmap, (23.5,42.25) gives x = 500+400 = 900 and y = 600-250-300 = 50. The
    /// offsets are truncated to int.
    /// </summary>
    public static void GetPixel(double deg_x, double deg_y, out int pix_x, out int pix_y) {
      if(!isInit) throw new ApplicationException("MapTrans not initialized!");
      pix_x = (int)((deg_x - mBasePoint.X) * mPixelsPerDegree.Width) + mBitmapSize.Width / 2;
      pix_y = mBitmapSize.Height - (int)((deg_y - mBasePoint.Y) * mPixelsPerDegree.Height) - mBitmapSize.Height / 2;
    }

    /// <summary>
    /// Point is a struct, so the pixel coordinates reach the caller through an out parameter.
    /// </summary>
    public static void GetPixel(PointDouble deg_point, out Point out_pix_point) {
      out_pix_point = GetPixel(deg_point);
    }

    public static Point GetPixel(PointDouble deg_point) {
      int x, y;
      GetPixel(deg_point.X, deg_point.Y, out x, out y);
      return new Point(x, y);
    }

    /// <summary>
    /// This is the inverse of GetPixel. For pixel (900,50) with the same settings it gives
    /// (900-400)/1000+23 = 23.5 and (600-350)/1000+42 = 42.25.
    /// </summary>
    public static void GetDegree(int pix_x, int pix_y, out double deg_x, out double deg_y) {
      if(!isInit) throw new ApplicationException("MapTrans not initialized!");
      deg_x = (pix_x - mBitmapSize.Width/2) / (double)mPixelsPerDegree.Width  + mBasePoint.X;
      deg_y = (mBitmapSize.Height - (pix_y + mBitmapSize.Height/2)) / (double)mPixelsPerDegree.Height + mBasePoint.Y;
    }

    /// <summary>
    /// PointDouble is a struct, so the degree coordinates reach the caller through an out
    /// parameter.
    /// </summary>
    public static void GetDegree(Point pix_point, out PointDouble out_deg_point) {
      out_deg_point = GetDegree(pix_point);
    }

    public static PointDouble GetDegree(Point pix_point) {
      double x, y;
      GetDegree(pix_point.X, pix_point.Y, out x, out y);
      return new PointDouble(x, y);
    }

    /// <summary>
    /// The scale is bitmap pixels over map degrees, truncated; 800 px over 0.8 degrees gives 1000.
    /// A non-positive map size falls back to Consts.PixelsPerDegree. isInit becomes true only if
    /// the body completes.
    /// </summary>
    public static void Init(double aBasePoint_x, double aBasePoint_y, double aMapSizeDeg_width, double aMapSizeDeg_height, int aBitmapSize_width, int aBitmapSize_height) {
      try {
        mBasePoint.X = aBasePoint_x;
        mBasePoint.Y = aBasePoint_y;
        mMapSize.Width = aMapSizeDeg_width;
        mMapSize.Height = aMapSizeDeg_height;
        mBitmapSize.Width = aBitmapSize_width;
        mBitmapSize.Height = aBitmapSize_height;
        if(aMapSizeDeg_width > 0 && aMapSizeDeg_height > 0) {
          mPixelsPerDegree.Width = (int)(aBitmapSize_width/aMapSizeDeg_width);
          mPixelsPerDegree.Height = (int)(aBitmapSize_height/aMapSizeDeg_height);
        } else {
          mPixelsPerDegree = Consts.PixelsPerDegree;
        }
        // The height-to-width ratio is kept so Zoom can rescale both axes proportionally.
        mAspectRatio = (double)mPixelsPerDegree.Height / mPixelsPerDegree.Width;
      } catch {
        isInit = false;
        return;
      }
      isInit = true;
    }

    public static void Init(PointDouble aBasePoint, SizeDouble aMapSize, Size aBitmapSize) {
      Init(aBasePoint.X,aBasePoint.Y,
           aMapSize.Width,aMapSize.Height,
           aBitmapSize.Width, aBitmapSize.Height);
    }

    /// <summary>
    /// Adds aKoef to the horizontal scale and derives the vertical one from the saved ratio; width
    /// 1000 with ratio 1.5 plus 100 gives 1100 by 1650.
    /// </summary>
    public static void Zoom(int aKoef, PointDouble aBasePoint) {
      mPixelsPerDegree.Width += aKoef;
      mPixelsPerDegree.Height = (int)(mPixelsPerDegree.Width * mAspectRatio);
      mBasePoint = aBasePoint;
    }

    /// <summary>
    /// Subtracts the delta from the base point, so the map content moves by +delta.
    /// </summary>
    public static void Move(PointDouble aDelta) {
      mBasePoint.X -= aDelta.X;
      mBasePoint.Y -= aDelta.Y;
    }
  }
}
