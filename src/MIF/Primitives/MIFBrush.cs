/*
 * Holds a MIF brush as a pattern number and two integer colors. It can copy the brush and turn it
 * into a GDI+ brush, a Color or one text line.
 */
using System.Drawing;
using MyUtils;
using MyUtils.Primitives;

namespace MIF.Primitives
{
	public class MIFBrush
	{
		private int mPattern;
		private int mForeColor;
		private int mBackColor;
		public MIFBrush(int aPattern, int aForeColor, int aBackColor)
		{
			mPattern = aPattern;
			mForeColor = aForeColor;
			mBackColor = aBackColor;
		}
		public MIFBrush():this(Defaults.Brush_pattern,Defaults.Brush_forecolor,Defaults.Brush_backcolor){}
		public MIFBrush(MIFBrush aMIFBrush):this(aMIFBrush.mPattern,aMIFBrush.mForeColor,aMIFBrush.mBackColor){}
		/// <summary>
		/// Only the back color reaches the brush; pattern and fore color are not used. The caller
		/// owns and must dispose the returned SolidBrush.
		/// </summary>
		public SolidBrush NewBrush() 
		{
			return new SolidBrush(MyUtils.MyConvert.Rgb24ToColor(mBackColor));
		}
		public int MIFBackColor
		{
			get{return mBackColor;}
			set{mBackColor = value;}
		}
		public Color BackColor
		{
			get {return MyUtils.MyConvert.Rgb24ToColor(mBackColor);}
		}
		public override string ToString()
		{
			// The label is right-aligned in nine characters, so the defaults give "    Brush
			// (2,16777215,16777215)" followed by CRLF.
			return string.Format("{0,9} ({1},{2},{3})\r\n","Brush",mPattern,mForeColor,mBackColor);
		}

	}
}
