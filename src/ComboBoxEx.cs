/*
 * Provides an owner-drawn combo box whose entries can be ComboBoxExItem objects carrying an index
 * into the control's ImageList. OnDrawItem paints each row: first the background and focus
 * rectangle, then the image and shifted text, or the text alone. If anything on that path throws,
 * it falls back to plain ToString text.
 */
using System;using System.Collections.Generic;using System.Text;using System.Windows.Forms;using System.Drawing;using System.Drawing.Design;namespace MyUtils.Controls {
/// <summary>
/// Owner-drawn combo box that paints an optional image from ImageList before each item's text;
/// without an ImageList the items are drawn as plain text.
/// </summary>
public class ComboBoxEx : ComboBox {ImageList imageList;
  public ImageList ImageList {
    get { return imageList; }
    set { imageList = value; }
  }
  public ComboBoxEx() : base() {DrawMode = DrawMode.OwnerDrawFixed;}
  protected override void OnDrawItem(DrawItemEventArgs ea) {ea.DrawBackground();ea.DrawFocusRectangle();
  ComboBoxExItem item;Rectangle bounds = ea.Bounds;SolidBrush brush = new SolidBrush(ea.ForeColor);
      // This block throws when ImageList is unset, when the entry is not a ComboBoxExItem, or when
      // the index is -1. The catch then draws Items[i].ToString(), or the control's Text for index
      // -1.
      try {item = (ComboBoxExItem)Items[ea.Index];Size sz = imageList.ImageSize;
        // The text starts ImageSize.Width pixels right of the row's left edge so it clears the
        // image; with 16-pixel images it begins at Left+16.
        if (item.ImageIndex != -1) {imageList.Draw(ea.Graphics, bounds.Left, bounds.Top, item.ImageIndex);ea.Graphics.DrawString(item.Text, ea.Font, brush, bounds.Left + sz.Width, bounds.Top);}
        else  {ea.Graphics.DrawString(item.Text, ea.Font, brush, bounds.Left, bounds.Top);}}
      catch {if (ea.Index != -1) { ea.Graphics.DrawString((Items[ea.Index].ToString()), ea.Font, brush, bounds.Left, bounds.Top);}else { ea.Graphics.DrawString(this.Text, ea.Font, brush, bounds.Left, bounds.Top);}}
      brush.Dispose();base.OnDrawItem(ea);}
  public class ComboBoxExItem {private string _text;private int _imageIndex;
    public string Text {
      get { return _text; }
      set { _text = value; }}    
    public int ImageIndex {
      get { return _imageIndex; }
      set { _imageIndex = value; }
    }    
    /// <summary>
    /// An ImageIndex of -1 marks an item without an image, and OnDrawItem then draws only its text.
    /// </summary>
    public ComboBoxExItem() : this("") {}
    public ComboBoxExItem(string text) : this(text, -1) {}
    public ComboBoxExItem(string text, int imageIndex) {_text = text;_imageIndex = imageIndex;}
    public override string ToString() {return _text;}}}}
