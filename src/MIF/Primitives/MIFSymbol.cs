/*
 * Holds a MIF point symbol as shape, color and size, and draws it by copying one cell of a shared
 * bitmap loaded from SYMBOLS.bmp. A static DESC_SYMBOL_S keyed by shape number supplies
 * DESC_BITMAP entries with each cell's position and size in that bitmap. DrawSymbol paints an
 * unscaled preview of one shape, and the PutToCombo methods fill shape and size lists. Draw places
 * a symbol at a point, scaled to a square of Size pixels, with an optional frame when selected.
 */
using System.Drawing;
using System.Resources;
using MyUtils;
using MyUtils.Primitives;

namespace MIF.Primitives
{
	public class MIFSymbol
	{
		private int mShape;
		private int mColor;
		private int mSize;
		public const int MinSize = 1;
		public const int MaxSize = 48;					 
		/// <summary>
		/// Loaded relative to the working directory when the type is first used; if the file is
		/// missing, the Bitmap constructor throws and the type initializer fails.
		/// </summary>
		public static Bitmap mSymbols = new Bitmap("SYMBOLS.bmp");
		public static DESC_SYMBOL_S desc_symbol_s = new DESC_SYMBOL_S();
		public static void DrawSymbol(Graphics gr,int aShape)
		{
			// Clears the whole clip area to white first, so an earlier preview does not show
			// through.
			gr.FillRectangle(Brushes.White,gr.ClipBounds);
			
			// The cell is looked up by list position shape-31, not by key, then trimmed: shifted 3
			// px right and 4 px down, and made 2 px narrower and shorter. It is drawn at the
			// origin without scaling.
			int X1 = (desc_symbol_s.GetByIndex(aShape-31) as DESC_BITMAP).X1 + 3;
			int Y1 = (desc_symbol_s.GetByIndex(aShape-31) as DESC_BITMAP).Y1 + 4;
		  int WIDTH = (desc_symbol_s.GetByIndex(aShape - 31) as DESC_BITMAP).WIDTH - 2;
		  int HEIGHT = (desc_symbol_s.GetByIndex(aShape - 31) as DESC_BITMAP).HEIGHT - 2;
		  Rectangle rect_image = new Rectangle(X1, Y1, WIDTH, HEIGHT);

      gr.DrawImage(mSymbols, 0, 0, rect_image, GraphicsUnit.Pixel);
		}
		public int Shape
		{
			get { return mShape; }
			set { mShape = value;	}
		}
		public int Color
		{
			get { return mColor; }
			set { mColor = value;	}
		}
		public int Size
		{
			get { return mSize; }
			set { mSize = value;}
		}
		public static void PutToComboShape(System.Windows.Forms.ComboBox.ObjectCollection aItems)
		{
			desc_symbol_s.PutToCombo(aItems);
		}
		public static void PutToComboSize(System.Windows.Forms.ComboBox.ObjectCollection aItems)
		{
			aItems.Clear();
			// The list runs from MinSize to MaxSize, both offered.
			for (int i = MinSize;i <= MaxSize; i++)
			{
				Strings.ItemsAdd(aItems,i.ToString(),i.ToString());
			}
		}
		public MIFSymbol(int aShape,int aColor,int aSize)
		{
			mShape = aShape;
			mColor = aColor;
			mSize = aSize;
		}
		public override string ToString()
		{
			return string.Format("{0} ({1},{2},{3})\r\n","Symbol",mShape,mColor,mSize);
		}
		public MIFSymbol():this(Defaults.Symbol_Shape,Defaults.Symbol_Color,Defaults.Symbol_Size)
		{
		}
		public bool Draw(		int x,int y,
										Graphics gr, bool IsSelected)
		{
			// Shape 31 draws nothing but still reports success.
			if (mShape == 31) 
				return true;			

		  // Here the cell is found through its key, so the shape number must be present in
		  // desc_symbol_s.
		  DESC_BITMAP desc = desc_symbol_s.GetByIndex(desc_symbol_s.IndexOfKey(mShape)) as DESC_BITMAP;
        
      Rectangle rect_image = new Rectangle(desc.X1, desc.Y1,
                                           desc.WIDTH,desc.HEIGHT);
      // Size is used as both pixel width and height, so the cell is stretched to Size by Size, for
      // example 15 by 15 for the default.
      Rectangle dest_rect = new Rectangle(x, y, mSize, mSize);

      gr.DrawImage(mSymbols, dest_rect,
                      rect_image,
                      GraphicsUnit.Pixel);

      if (IsSelected)
      {
        // Shrinks by one pixel because DrawRectangle's outline covers width+1 pixels, which keeps
        // the frame inside the symbol's square.
        dest_rect.Height -= 1;
        dest_rect.Width -= 1;
        Pen pen = new System.Drawing.Pen(Defaults.SelectColor);
        gr.DrawRectangle(pen, dest_rect);
        pen.Dispose();
      }
      return true;

		}



	}

}
