using System.Collections;
using System.Windows.Forms;

namespace MyUtils.Primitives {
  /// <summary>
  /// The symbol table keyed by shape code, 31 to 67. Each shape has its cell in one row of
  /// SYMBOLS.bmp, in the order of the codes.
  /// </summary>
  public class DESC_SYMBOL_S : SortedList {
    private const int FirstShape = 31;
    private const int LastShape = 67;
    private const int CellSize = 20;

    public DESC_SYMBOL_S() {
      for(int shape = FirstShape; shape <= LastShape; shape++) {
        Add(shape, new DESC_BITMAP((shape - FirstShape) * CellSize, 0, CellSize, CellSize));
      }
    }

    /// <summary>
    /// One item a shape: the code is both the text and the key, and the item's image index is
    /// the shape's entry in the table.
    /// </summary>
    public void PutToCombo(ComboBox.ObjectCollection aItems) {
      aItems.Clear();
      for(int i = 0; i < Count; i++) {
        Strings.ItemsAdd(aItems, GetKey(i).ToString(), GetKey(i).ToString(), i);
      }
    }
  }
}
