/*
 * Groups symbol, line and fill style values into one struct.
 */
using System.Drawing;

namespace MyUtils {
  public struct Styles {
    //Pen
    public int SymbolID;
    public int SymbolSize;
    public int LineWidth;
    public int LineColor;
    public int SolidColor;
    /// <summary>
    /// aSymbolSize comes last here, unlike the field order.
    /// </summary>
    public Styles(int aSymbolID, int aLineWidth, int aLineColor, int aSolidColor, int aSymbolSize) {
      SymbolID = aSymbolID;
      SymbolSize = aSymbolSize;
      LineWidth = aLineWidth;
      LineColor = aLineColor;
      SolidColor = aSolidColor;
    }
  }
}
