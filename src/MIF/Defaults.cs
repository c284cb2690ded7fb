/*
 * Default values for MIF header fields and for symbol, pen, brush and line styles, plus the color
 * and pixel distance used when showing or picking selected objects.
 */
using System.Drawing;
using MIF.Primitives;


namespace MIF
{
	internal class Defaults
	{
		public const int Header_Version = 300;
		public const string Header_Charset = "WindowsCyrillic";
		public const string Header_Delimiter = "\t";
		public const int Symbol_Shape = 67;
		public const int Symbol_Color = 0x000000;
		public const int Symbol_Size = 15;
		public const int Pen_width = 1;
		public const int Pen_pattern = 2;
		public const int Pen_color = 0x000000;
		public const int Brush_pattern = 2;
		public const int Brush_forecolor = 0xFFFFFF;
		public const int Brush_backcolor = 0xFFFFFF;
		
		public const int Line_width = 1;
		public const int Line_color = 0x000000;

	 /// <summary>
	 /// This is static readonly rather than const because Color is a struct, and a C# const cannot
	 /// hold a struct.
	 /// </summary>
	 public readonly static Color SelectColor = Color.LimeGreen;
	
	  /// <summary>
	  /// Measured in screen pixels, not map units.
	  /// </summary>
	  public const int DistToObjectToSelectInPixels = 5;
	}
}
