/*
 * Collects the keywords of the MIF text format as string constants. They cover the header clauses
 * (version, charset, delimiter, unique, index, coordinate system, transform, columns), the Data
 * marker, the object kinds from point to collection, and the style clauses for symbol, pen, brush,
 * font and smoothing.
 */
using System;

namespace MIF
{
	public class MIFWords
	{
		public const string Version = "Version";
		public const string CharSet = "Charset";
		public const string Delimiter = "Delimiter";
		public const string Unique = "Unique";
		public const string Index = "Index";
		public const string CoordSys = "CoordSys";
		public const string Transform = "Transform";
		public const string Columns = "Columns";
		public const string Data = "Data";
		/// <summary>
		/// Lowercase, unlike every other keyword here.
		/// </summary>
		public const string None = "none";
		public const string Point = "Point";
		public const string Line = "Line";
		public const string Pline = "Pline";
		public const string Region = "Region";
		public const string Arc = "Arc";
		public const string Text = "Text";
		public const string Rect = "Rect";
		public const string RoundRect = "RoundRect";
		public const string Ellipse = "Ellipse";
		public const string MultiPoint = "MultiPoint";
		public const string Collection = "Collection";
		public const string Symbol = "Symbol";
		public const string Pen = "Pen";
		public const string Smooth = "Smooth";
		public const string Brush = "Brush";
		public const string Center = "Center";
		public const string Font = "Font";
		public const string Multiple = "Multiple";
	}
}
