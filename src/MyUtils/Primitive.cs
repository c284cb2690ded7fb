/*
 * Holds shared constants and string helpers: delimiter splitting, cutting NUL-padded buffers, and
 * combo box items that hide a lookup key in a fixed-width tail of the item text. ItemsAdd and
 * ComboAdd write that key, ItemsGet and ComboGet read it back, and ComboFind selects an item by
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Drawing;

namespace MyUtils {
  public class Consts {
    /// <summary>
    /// The en-US culture is built without user overrides, so '.' is always the decimal separator
    /// whatever the machine settings are.
    /// </summary>
    public static readonly NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
    /// <summary>
    /// Fallback scale that MapTrans.Init uses when the map size in degrees is not positive.
    /// </summary>
    public static readonly Size PixelsPerDegree = new Size(1000000, 1000000);
  }

  public sealed class Strings {
    public static bool IsNullOrEmpty(string aString) {
      if(aString == null) return true;
      if(aString == "") return true;
      return false;
    }

    /// <summary>
    /// With RemoveEmpty, empty pieces are dropped in two passes, first counting and then copying;
    /// "CHAR(10)" split on space and parentheses gives "CHAR" and "10".
    /// </summary>
    public static string[] Split(string aString, char[] aDelimiters, bool RemoveEmpty) {
      string[] result;
      string[] temp = aString.Split(aDelimiters);
      result = temp;
      if(RemoveEmpty) {
        int size = 0;
        for(int i=0; i<temp.Length; i++) {
          if(temp[i] == String.Empty) continue;
          size++;
        }
        result = new string[size];
        int j = 0;
        for(int i=0; i<temp.Length; i++) {
          if(temp[i] == String.Empty) continue;
          result[j] = temp[i];
          j++;
        }
      }
      return result;
    }

    public static string[] Split(string aString, char[] aDelimiters) {
      return Split(aString, aDelimiters, true);
    }

    /// <summary>
    /// The result keeps only the characters before the first NUL; without a NUL the whole string is
    /// returned.
    /// </summary>
    public static string MakeNullTerminatedString(char[] aCharArray) {
      string result = new string(aCharArray);
      int nullIdx = result.IndexOf('\x0000');
      if(nullIdx >= 0) result = result.Remove(nullIdx, result.Length-nullIdx);
      return result;
    }

    public static string MakeNullTerminatedString(byte[] aByteArray, Encoding aEncoding) {
      string result = aEncoding.GetString(aByteArray);
      int nullIdx = result.IndexOf('\x0000');
      if(nullIdx >= 0) result = result.Remove(nullIdx, result.Length-nullIdx);
      return result;
    }

    public static string MakeNullTerminatedString(byte[] aByteArray) {
      string result = Encoding.ASCII.GetString(aByteArray);
      int nullIdx = result.IndexOf('\x0000');
      if(nullIdx >= 0) result = result.Remove(nullIdx, result.Length-nullIdx);
      return result;
    }

    public static void ItemsAdd(System.Windows.Forms.ComboBox.ObjectCollection aItems, string aString, string aStrIndex) {
      // Right-aligns the key in a 400-character field after the display text; "Red" with key "7"
      // becomes "Red", then 399 spaces and "7".
      aItems.Add(String.Format("{0}{1,400}", aString, aStrIndex));
    }

    public static void ItemsAdd(System.Windows.Forms.ComboBox.ObjectCollection aItems, string aString, string aStrIndex, int aImageIndex) {
      aItems.Add(new Controls.ComboBoxEx.ComboBoxExItem(String.Format("{0}{1,400}", aString, aStrIndex), aImageIndex ));
    }

    public static void ComboAdd(System.Windows.Forms.ComboBox aCombo, string aString, string aStrIndex) {
      ItemsAdd(aCombo.Items, aString, aStrIndex);
    }

    public static void ComboAdd(Controls.ComboBoxEx aCombo, string aString, string aStrIndex, int aImageIndex) {
      ItemsAdd(aCombo.Items, aString, aStrIndex, aImageIndex);
    }

    public static string ItemsGet(System.Windows.Forms.ComboBox.ObjectCollection aItems, int Idx) {
      if(Idx < 0) return "";
      string Val = "";
      if (aItems[Idx] is Controls.ComboBoxEx.ComboBoxExItem) Val = (aItems[Idx] as Controls.ComboBoxEx.ComboBoxExItem).Text;
      else Val = aItems[Idx] as string;
      // Takes the last 400 characters and trims them, which returns the key written by ItemsAdd,
      // for example "7".
      return Val.Substring(Val.Length - 400, 400).Trim();
    }

    public static string ComboGet(System.Windows.Forms.ComboBox aCombo) {
      return ItemsGet(aCombo.Items, aCombo.SelectedIndex);
    }

    /// <summary>
    /// Selects the first item whose key matches and leaves the selection unchanged when none does.
    /// </summary>
    public static void ComboFind(System.Windows.Forms.ComboBox aCombo, string aStrIndex) {
      for(int i=0; i<aCombo.Items.Count; i++) {
        if(aStrIndex == ItemsGet(aCombo.Items,i)) {
          aCombo.SelectedIndex = i;
          return;
        }
      }
    }
  }
}
