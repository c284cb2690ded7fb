/*
 * These tests read the town map from data/ into objects and attribute rows, save it, and reopen it
 * to compare. They also parse a hand-written header, a multi-section polyline and a quoted
 * comma-delimited row. Each test that touches files works on its own copy in a random temp folder,
 * so saving never changes data/.
 */
using System.IO;
using System.Linq;
using MIF.Primitives;
using Xunit;

// MapTrans keeps the view in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CMifEditor.Tests {
  public class MapFileTests {
    /// <summary>
    /// Copies the town map of data/ into a folder of its own and gives the path of its .MIF.
    /// </summary>
    internal static string CopyTownMap() {
      // The random folder name keeps copies from different tests apart.
      string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(dir);
      foreach(string ext in new[] { ".MIF", ".MID" })
        File.Copy(Path.Combine("data", "town" + ext), Path.Combine(dir, "town" + ext));
      // The .MID is copied beside the .MIF with the same base name.
      return Path.Combine(dir, "town.MIF");
    }

    static string[] Texts(MIF.MIFFile aMap) {
      // Objects are compared by their text, since each reopened object is a new instance.
      return aMap.mMIFData.Objects.Cast<object>().Select(o => o.ToString()).ToArray();
    }

    [Fact]
    public void OpenReadsObjectsAndAttributes() {
      MIF.MIFFile map = new MIF.MIFFile(CopyTownMap());
      Assert.True(map.Read());

      // The map's "none" entry becomes a MIFEmpty at index 4.
      Assert.Equal(new[] { typeof(MIFPoint), typeof(MIFLine), typeof(MIFPolyLine), typeof(MIFRegion), typeof(MIFEmpty) },
                   map.mMIFData.Objects.Cast<object>().Select(o => o.GetType()));
      // 35 is the shape code stored in the point's Symbol clause.
      Assert.Equal(35, (map[0] as MIFPoint).mSymbol.Shape);
      Assert.Equal(255, (map[1] as MIFLine).MIFPen.MIFColor);
      Assert.Equal(65280, (map[3] as MIFRegion).MIFBrush.MIFBackColor);
      Assert.Equal("Main street", (map[1].Properties[0] as ObjectColumn).Value);
      // An Integer attribute is still held as text.
      Assert.Equal("1", (map[3].Properties[1] as ObjectColumn).Value);
      Assert.Equal("Integer", (map[3].Properties[1] as ObjectColumn).Type);
      // The none entry stays out of the extents that the view is centred on.
      Assert.Equal(23.32, map.mMIFData.GetMinX());
      Assert.Equal(42.69, map.mMIFData.GetMinY());
      Assert.Equal(23.33, map.mMIFData.GetMaxX());
      Assert.Equal(42.696, map.mMIFData.GetMaxY());
    }

    [Fact]
    public void SaveWritesMapThatOpensToTheSameObjectsAndRows() {
      string path = CopyTownMap();
      string mid = Path.ChangeExtension(path, ".MID");
      string[] rows = File.ReadAllLines(mid);
      MIF.MIFFile map = new MIF.MIFFile(path);
      Assert.True(map.Read());

      // Save rewrites the files in place, and the reopened map must match the one that was saved.
      Assert.True(map.Save());

      MIF.MIFFile reopened = new MIF.MIFFile(path);
      Assert.True(reopened.Read());
      Assert.Equal(Texts(map), Texts(reopened));
      // After saving, the header names the tab as delimiter.
      Assert.Equal("\t", reopened.mMIFHeader.mDelimiter);
      // Every MID row must come back exactly as it was read.
      Assert.Equal(rows, File.ReadAllLines(mid));
      // Save also writes a .GPS file, even for a map that was drawn without GPS.
      Assert.True(File.Exists(Path.ChangeExtension(path, ".GPS")));
    }

    [Fact]
    public void HeaderKeepsWholeColumnTypes() {
      string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".MIF");
      // This header has no Delimiter line, and the column types carry spaces and a width.
      File.WriteAllLines(path, new[] { "Version 300", "Columns 2", "  Name   Char(20)", "  Rooms SMALL INTEGER", "Data", "none" });
      File.WriteAllLines(Path.ChangeExtension(path, ".MID"), new[] { "\"Hall\"\t2" });
      MIF.MIFFile map = new MIF.MIFFile(path);

      Assert.True(map.Read());
      // Types are kept whole, "SMALL INTEGER" with its space and "Char(20)" with its width.
      Assert.Equal(new[] { "Char(20)", "SMALL INTEGER" }, map.mMIFHeader.mColumns.Select(c => c.mType));
      // The tab-separated row still splits, and the quotes around Hall are removed.
      Assert.Equal("Hall", (map[0].Properties[0] as ObjectColumn).Value);
      Assert.True(MIF.MIFFile.MIFHeader.IsHeaderObject("Version 300"));
      Assert.False(MIF.MIFFile.MIFHeader.IsHeaderObject("Data"));
    }

    [Fact]
    public void MultipleSectionPolylineKeepsItsNodes() {
      // Two sections, of 3 and then 2 node lines, followed by a Pen clause.
      MIFPolyLine pline = MIFPolyLine.Parse("Pline Multiple 2\r\n  3\r\n0 0\r\n1 1\r\n2 0\r\n  2\r\n5 5\r\n6 6\r\n    Pen (1,2,0)");

      Assert.Equal(new[] { "0 0", "1 1", "2 0" }, (pline.mSections[0] as MIFSection).Nodes.Cast<object>().Select(n => n.ToString()));
      Assert.Equal(new[] { "5 5", "6 6" }, (pline.mSections[1] as MIFSection).Nodes.Cast<object>().Select(n => n.ToString()));
    }

    [Fact]
    public void ParseKeepsQuotedDelimiterAndFillsMissingFields() {
      MIF.MIFFile.MIFHeader header = new MIF.MIFFile.MIFHeader();
      header.mDelimiter = ",";
      // Three columns, but the row below gives only two fields.
      header.mColumns = new[] { new MIFColumn("Name", "Char(30)"), new MIFColumn("Floors", "Integer"), new MIFColumn("Note", "Char(10)") };

      ObjectColumns row = ObjectColumns.Parse("\"Main street, north\",3", header);

      // The comma inside quotes stays part of the first field, and the missing Note becomes "".
      Assert.Equal(new[] { "Main street, north", "3", "" }, row.Cast<ObjectColumn>().Select(c => c.Value));
      // Writing back quotes both Char values, including the empty one, and leaves the Integer
      // bare.
      Assert.Equal("\"Main street, north\",3,\"\"", row.ConvertToString(','));
    }
  }
}
