/*
 * Converts colours to and from 24-bit RGB integers, and parses numbers, returning false instead of
 * throwing. By default it uses the en-US number format in Consts.
 */
using System;
using System.Drawing;

namespace MyUtils {
  public class MyConvert {
    /// <summary>
    /// Function which converts int value with RGB set of flags to Color
    /// </summary>
    public static Color Rgb24ToColor(int aRGB) {
      // Forces the top byte to 0xFF so the colour is opaque; 0x00FF8000 becomes R 255, G 128, B 0,
      // and any bits already in the top byte are lost.
      return Color.FromArgb(aRGB | unchecked((int)0xFF000000));
    }

    /// <summary>
    /// Function which converts Color value to int value as a set of RGB flags.
    /// Alpha component is ignored.
    /// </summary>
    public static int ColorToRgb24(Color aColor) {
      // R=255, G=128, B=0 packs to 0xFF8000, which is 16744448.
      uint result;
      result = (uint)( aColor.R << 16 );
      result |= (uint)( aColor.G << 8 );
      result |= (uint)aColor.B;
      return (int)result;
    }

    /// <summary>
    /// Any exception from Parse, such as bad format, overflow or null input, yields 0 and false.
    /// </summary>
    public static bool TryParseDouble(string aStrValue, out double aValue, IFormatProvider aFormatPrivider) {
      try {
        aValue = Double.Parse(aStrValue, aFormatPrivider);
        return true;
      } catch {
        aValue = 0;
        return false;
      }
    }

    public static bool TryParseDouble(string aStrValue, out double aValue) {
      return MyConvert.TryParseDouble(aStrValue, out aValue, Consts.nfi);      
    }

    public static bool TryParseInt(string aStrValue, out int aValue, IFormatProvider aFormatPrivider) {
      try {
        aValue = Int32.Parse(aStrValue, aFormatPrivider);
        return true;
      } catch {
        aValue = 0;
        return false;
      }
    }

    public static bool TryParseInt(string aStrValue, out int aValue) {
      return MyConvert.TryParseInt(aStrValue, out aValue, Consts.nfi);            
    }


    public static bool TryParseUInt16(string aStrValue, out ushort aValue, IFormatProvider aFormatPrivider) {
      try {
        aValue = ushort.Parse(aStrValue, aFormatPrivider);
        return true;
      } catch {
        aValue = 0;
        return false;
      }
    }

    public static bool TryParseUInt16(string aStrValue, out ushort aValue) {
      return MyConvert.TryParseUInt16(aStrValue, out aValue, Consts.nfi);
    }

  }
}
