/*
 * Tests clicking a styled point onto a white test map, checking its coordinates, drawing, save and
 * reload, then shape 31 and the symbol chooser.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MIF.Primitives;
using MyUtils;
using MyUtils.Controls;
using Xunit;

namespace CMifEditor.Tests {
  public class SymbolTests {
    /// <summary>
    /// MapTrans.Init sets static state, so each test that calls this sets up the same transform
    /// again.
    /// </summary>
    internal static PictureBox WhiteMap() {
      PictureBox pb = new PictureBox();
      pb.Image = new Bitmap(400, 300);
      using(Graphics g = Graphics.FromImage(pb.Image)) g.Clear(Color.White);
      // 40000 px a degree of longitude and 50000 of latitude, (23.325, 42.693) at the centre.
      MapTrans.Init(23.325, 42.693, 0.01, 0.006, 400, 300);
      return pb;
    }

    [Fact]
    public void DrawPointPlacesTheStyleSymbolAtTheClick() {
      // A random temp folder gives every run a fresh path for new.MIF.
      string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(dir);
      MIF.MIFFile map = new MIF.MIFFile(Path.Combine(dir, "new.MIF"));
      PictureBox pb = WhiteMap();

      map.DrawPoint(new Styles(40, 1, 0, 0xFFFFFF, 12), new Point(100, 50), pb, null);

      // Click (100,50) lies 100 px left of and above the centre (200,150): X = 23.325 − 100/40000
      // = 23.3225, Y = 42.693 + 100/50000 = 42.695, as screen y grows downward.
      MIFPoint point = map[0] as MIFPoint;
      Assert.Equal(23.3225, point.X, 9);
      Assert.Equal(42.695, point.Y, 9);
      Assert.Equal(Color.Black.ToArgb(), (pb.Image as Bitmap).GetPixel(105, 55).ToArgb());
      Assert.True(map.Save());
      Assert.Contains("Symbol (40,0,12)", File.ReadAllText(map.mMifFileName));
      MIF.MIFFile reopened = new MIF.MIFFile(map.mMifFileName);
      Assert.True(reopened.Read());
      Assert.Equal(40, (reopened[0] as MIFPoint).mSymbol.Shape);
    }

    [Fact]
    public void Shape31DrawsNothing() {
      Bitmap bmp = new Bitmap(40, 40);
      using(Graphics g = Graphics.FromImage(bmp)) {
        g.Clear(Color.White);
        // Draw reports success although shape 31 leaves the bitmap white.
        Assert.True(new MIFSymbol(31, 0, 20).Draw(10, 10, g, false));
      }
      Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(20, 20).ToArgb());
    }

    [Fact]
    public void ChooserListsEveryShapeKeyedByItsCode() {
      using(MIFFile.frmChooseSymbol frm = new MIFFile.frmChooseSymbol()) {
        ComboBoxEx cb = frm.Controls["cbSymbol"] as ComboBoxEx;
        Assert.Equal(37, cb.Items.Count);
        Assert.Equal(37, cb.ImageList.Images.Count);
        // Finding the text "40" selects image index 9, so entries match by code, not position.
        Strings.ComboFind(cb, "40");
        Assert.Equal("40", Strings.ComboGet(cb));
        Assert.Equal(9, (cb.SelectedItem as ComboBoxEx.ComboBoxExItem).ImageIndex);
      }
    }
  }
}
