using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using MyUtils;

namespace MIF.Primitives {
  public class MIFColumn {
    public string mName;
    public string mType;

    public MIFColumn(string aName, string aType) {
      mName = aName;
      mType = aType;
    }

    /// <summary>
    /// Expects "name type": the name ends at the first space and the type is the rest of the
    /// line; a line with fewer than two words throws.
    /// </summary>
    public static MIFColumn Parse(string aLine) {
      aLine = aLine.Trim();
      string[] words = aLine.Split(new char[] {' '}, 2);
      return new MIFColumn(words[0], words[1].Trim());
    }

    public override string ToString() {
      return mName + " ( " + mType + " ) ";
    }

    /// <summary>
    /// The hash uses only the name.
    /// </summary>
    public override int GetHashCode() {
      return mName.GetHashCode();
    }
  }

  public class ObjectColumn {
    public int Width;
    public string Name = "";
    public string Value = "";
    public string Type = "";

    public ObjectColumn(string aName, string aValue, string aType) {
      if(aName != null) Name = aName;
      if(aValue != null) Value = aValue;
      if(aType != null) Type = aType;
    }


    /// <summary>
    /// Parse the Type of the column and determines what are the width and the decimals
    /// </summary>
    /// <param name="aMIFType">Should be one of CHAR, INTEGER, DECIMAL, FLOAT, DATE</param>
    public bool GetMIFTypeAndWidth(out string aMIFType, out int aWidth, out int aDecimals) {
      aMIFType = "";
      aWidth = 0;
      aDecimals = 0;
      if(Type == null) return false;
      string[] words = MyUtils.Strings.Split(Type, new char[] {' ', '\t', '(', ')', ',', '.' });
      if(words.Length <= 0) return false;
      aMIFType = words[0];
      // SMALL INTEGER is the one type of two words, and it has no width.
      if(words.Length > 1 && String.Compare(words[0] + " " + words[1], MIF.MIFTypes.SmallInteger, true) == 0) {
        aMIFType = MIF.MIFTypes.SmallInteger;
        return true;
      }
      if(words.Length > 1) aWidth = Int32.Parse(words[1]);
      if(words.Length > 2) aDecimals = Int32.Parse(words[2]);
      return true;
    }

    /// <summary>
    /// Name and value are left-aligned and padded to 10 characters around the border text.
    /// </summary>
    public string MakeRow(string BorderStr) {
      StringBuilder result = new StringBuilder();
      result.Append(Name.PadRight(10));
      result.Append(BorderStr);
      result.Append(Value.PadRight(10));
      return result.ToString();
    }

    public static string MakeRowLabel(string aBorderStr) {
      StringBuilder result = new StringBuilder();
      result.Append("Име".PadRight(10));
      result.Append(aBorderStr);
      result.Append("Стойност".PadRight(10));
      return result.ToString();
    }

  }

  public class ObjectColumns : System.Collections.ArrayList {
    public int Add(ObjectColumn value) {
      return base.Add(value);
    }

    /// <summary>
    /// Values of CHAR columns are wrapped in double quotes; the delimiter goes only between values.
    /// </summary>
    public string ConvertToString(char aDelimiter) {
      StringBuilder result = new StringBuilder((int)aDelimiter);
      for(int i=0; i<Count; i++) {
        bool isComplex = IsComplex((this[i] as ObjectColumn).Type);
        if(isComplex) result.Append('\"');
        result.Append((this[i] as ObjectColumn).Value);
        if(isComplex) result.Append('\"');
        if(i < Count-1) result.Append(aDelimiter);
      }
      return result.ToString();
    }

    public ObjectColumns(int aSize) : base(aSize) { }

    /// <summary>
    /// CHAR columns are the ones whose values are quoted in the MID file.
    /// </summary>
    static bool IsComplex(string aType) {
      return aType.Trim().StartsWith("CHAR", System.StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Splits one MID row on the first character of the header delimiter, as MIDData.Save writes
    /// it; a delimiter inside double quotes belongs to the value. The quotes that ConvertToString
    /// puts around CHAR values are taken off, and columns past the end of the row get "".
    /// </summary>
    public static ObjectColumns Parse(string aLine, MIFFile.MIFHeader aHeader) {
      char delimiter = aHeader.mDelimiter[0];
      System.Collections.ArrayList fields = new System.Collections.ArrayList();
      StringBuilder field = new StringBuilder();
      bool inQuotes = false;
      foreach(char c in aLine) {
        if(c == '\"') inQuotes = !inQuotes;
        if(c == delimiter && !inQuotes) {
          fields.Add(field.ToString());
          field.Length = 0;
        } else field.Append(c);
      }
      fields.Add(field.ToString());

      ObjectColumns result = new ObjectColumns(aHeader.mColumns.Length);
      for(int i=0; i<aHeader.mColumns.Length; i++) {
        string value = i < fields.Count ? fields[i] as string : "";
        string type = aHeader.mColumns[i].mType;
        if(IsComplex(type) && value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\""))
          value = value.Substring(1, value.Length - 2);
        result.Add(new ObjectColumn(aHeader.mColumns[i].mName, value, type));
      }
      return result;
    }

    public void InitFromHeader(MIFFile.MIFHeader aMIFHeader) {
      for(int i=0; i<aMIFHeader.mColumns.Length; i++) {
        // Each column starts with the two-character value "" (two quote marks).
        Add(new ObjectColumn(aMIFHeader.mColumns[i].mName, "\"\"", aMIFHeader.mColumns[i].mType));
      }
    }
  }

  public class ObjectColumns_S : System.Collections.ArrayList {
    public int Add(ObjectColumns value) {
      return base.Add(value);
    }
  }

  public abstract class BaseObject {
    public abstract bool IsSelected { get; set; }
    public abstract bool Draw(Bitmap aBitmap);
    public abstract bool DoSelect(double x, double y, double select_distance);
    public ObjectColumns Properties;    
    protected bool mIsSelected = false;
    protected double mMinX = 0;
    protected double mMinY = 0;
    protected double mMaxX = 0;
    protected double mMaxY = 0;

    protected System.Collections.ArrayList m_GPSRawStrings = new System.Collections.ArrayList();

    public System.Collections.ArrayList GPSRawStrings {
      get { return m_GPSRawStrings; }
      set { m_GPSRawStrings = value; }
    }

    public double MinX {
      get { return mMinX; }
    }
    
    public double MinY {
      get { return mMinY; }
    }
    
    public double MaxX {
      get { return mMaxX; }
    }
    
    public double MaxY {
      get { return mMaxY; }
    }

    /// <summary>
    /// Writes ToString() one non-empty line at a time; any failure returns false.
    /// </summary>
    public bool Save(CommandWriter aStreamWriter) {
      try {
        string Value = this.ToString();
        string[] Result = Value.Split(new char[]{'\n', '\r'}, StringSplitOptions.RemoveEmptyEntries);
        foreach(string str in Result) {
          aStreamWriter.WriteLine(str);
        }
      } catch {
        return false;
      }
      return true;
    }

    public override string ToString() {
      return @"none";
    }
  }
}
