/*
 * Names the MIF column types and checks whether a string value fits each one. The parse-based
 * checks catch the parse exception and return false. The width and decimal checks compare
 * character counts instead.
 */
using System;
using MyUtils;

namespace MIF
{
	public class MIFTypes
	{
		public const string Character = "CHAR";
		public const string Integer = "INTEGER";
		public const string SmallInteger = "SMALL INTEGER";
		public const string Float = "FLOAT";
		public const string Decimal = "DECIMAL";
		public const string Date = "DATE";
		public const string Logical = "LOGICAL";
		
		/// <summary>
		/// True when the value has at most aWidth characters, so an empty string always fits.
		/// </summary>
		public static bool IsCharacter(string aString, int aWidth)
		{
			return aString.Length <= aWidth;
		}

		/// <summary>
		/// Integer is checked against the 64-bit long range and SmallInteger against 32-bit int, so
		/// "3000000000" passes IsInteger but not IsSmallInteger.
		/// </summary>
		public static bool IsInteger(string aString)
		{
			try
			{
				long.Parse(aString);
			}
			catch
			{
				return false;
			}
			return true;
		}
		public static bool IsSmallInteger(string aString)
		{
			try
			{
				int.Parse(aString);
			}
			catch
			{
				return false;
			}
			return true;
		}
		public static bool IsFloat(string aString)
		{
			try
			{
				float.Parse(aString);
			}
			catch
			{
				return false;
			}
			return true;
		}
		public static bool IsDecimal(string aString, int aWidth, int aDecimals)
		{
			// Only leading and trailing separators are trimmed, so an inner one still counts
			// toward the width: "12.34" with width 4 has length 5 and fails.
			if (aString.Trim(',','.').Length > aWidth)
				return false;
			// The second piece is taken as the fractional part and may hold at most aDecimals
			// characters.
			string[] sa = Strings.Split(aString,new char[] {',','.'});
			if (sa.Length > 1) if (sa[1].Length > aDecimals)
				return false;
			return true;
		}
		public static bool IsDate(string aString)
		{
			try
			{
				DateTime.Parse(aString);
			}
			catch
			{
				return false;
			}
			return true;
		}
		public static bool IsLogical(string aString)
		{
			// Only the exact uppercase "T" and "F" pass.
			if (aString != "F" && aString != "T")
				return false;
			return true;
		}





	}
}
