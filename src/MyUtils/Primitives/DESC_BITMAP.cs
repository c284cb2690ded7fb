namespace MyUtils.Primitives {
  /// <summary>
  /// One symbol's cell in SYMBOLS.bmp, in pixels.
  /// </summary>
  public class DESC_BITMAP {
    public int X1;
    public int Y1;
    public int WIDTH;
    public int HEIGHT;
    public DESC_BITMAP(int aX1, int aY1, int aWidth, int aHeight) {
      X1 = aX1;
      Y1 = aY1;
      WIDTH = aWidth;
      HEIGHT = aHeight;
    }
  }
}
