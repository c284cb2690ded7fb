/*
 * Holds a MIF pen as width, pattern and integer color, with default and copy constructors. It
 * converts the pen to a GDI+ pen or to one text line.
 */
using System.Drawing;
using MyUtils;
using MyUtils.Primitives;

namespace MIF.Primitives
{
	public class MIFPen
	{
		private int mWidth;
		private int mPattern;
		private int mColor;
		public MIFPen():this(Defaults.Pen_width,Defaults.Pen_pattern,Defaults.Pen_color){}
		public MIFPen(MIFPen aMIFPen):this(aMIFPen.mWidth,aMIFPen.mPattern,aMIFPen.mColor){}
		public MIFPen(int aWidth, int aPattern, int aColor)
		{
			mWidth = aWidth;
			mPattern = aPattern;
			mColor = aColor;
		}
		public Pen NewPen()
		{
			// Pattern does not reach the GDI+ pen; the caller owns and must dispose the returned
			// Pen.
			return new Pen(MyConvert.Rgb24ToColor(mColor),mWidth);
		}
		public int Width
		{
			get{return mWidth;}
			set{mWidth = value;}
		}
		public int MIFColor
		{
			get{return mColor;}
			set{mColor = value;}
		}
		public Color Color
		{
			get {return MyUtils.MyConvert.Rgb24ToColor(mColor);}
		}
		public override string ToString()
		{
			// The label is right-aligned in seven characters, so the defaults give "    Pen
			// (1,2,0)" followed by CRLF.
			return string.Format("{0,7} ({1},{2},{3})\r\n","Pen",mWidth,mPattern,mColor);
		}
	}
}
