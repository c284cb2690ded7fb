/*
 * These tests drive selection, deletion and attribute editing on MIF.MIFFile, and drive frmMain
 * through reflection to reach its private handlers and fields. The map tests build a map in memory
 * or copy the town map. The form tests change values through the controls and then check the saved
 * .MID. The undo test replays clicks through DoOper and checks the Enabled state of the Undo item
 * after the context menu recomputes it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using MIF.Primitives;
using MIFFile;
using MyUtils;
using Xunit;

namespace CMifEditor.Tests {
  public class SelectEditTests {
    static MouseEventArgs LeftClick(Point aPoint) {
      return new MouseEventArgs(MouseButtons.Left, 1, aPoint.X, aPoint.Y, 0);
    }

    [Fact]
    public void SelectPicksTheObjectUnderTheClickOnly() {
      PictureBox pb = SymbolTests.WhiteMap();
      MIF.MIFFile map = new MIF.MIFFile("select.MIF");
      // A horizontal line at latitude 42.693 from 23.32 to 23.33, and a point above it at 42.695.
      MIFLine line = new MIFLine(new MIFNode(23.32, 42.693, true), new MIFNode(23.33, 42.693, true), null);
      MIFPoint point = new MIFPoint(23.3225, 42.695, new MIFSymbol(40, 0, 12));
      map.AddObject(line);
      map.AddObject(point);
      ArrayList selected = new ArrayList();

      // Pixel (300, 152) lies on the line and away from the point, so only the line is taken.
      map.Select(new Point(300, 152), LeftClick(new Point(300, 152)), null, pb, selected);
      Assert.Same(line, Assert.Single(selected));

      // Pixel (300, 250) is near neither object, and the list is refilled, so the earlier line is
      // gone.
      map.Select(new Point(300, 250), LeftClick(new Point(300, 250)), null, pb, selected);
      Assert.Empty(selected);
    }

    [Fact]
    public void DeleteKeepsObjectsAndRowsAligned() {
      MIF.MIFFile map = new MIF.MIFFile("delete.MIF");
      map.mMIFHeader.mColumns = new[] { new MIFColumn("Name", "Char(20)") };
      MIFPoint[] points = { new MIFPoint(1, 1, null), new MIFPoint(2, 2, null), new MIFPoint(3, 3, null) };
      foreach(MIFPoint p in points) {
        map.AddObject(p);
        (p.Properties[0] as ObjectColumn).Value = p.X.ToString();
      }

      // Removing the middle object must also remove row 1 of the MID data.
      map.Remove(new ArrayList { points[1] });

      Assert.Equal(new[] { points[0], points[2] }, map.mMIFData.Objects.Cast<MIFPoint>());
      Assert.Equal(new[] { "1", "3" }, map.mMIDData.mRows.Cast<ObjectColumns>().Select(r => (r[0] as ObjectColumn).Value));
    }

    [Fact]
    public void EditedValuesAreSavedToTheMid() {
      string path = MapFileTests.CopyTownMap();
      MIF.MIFFile map = new MIF.MIFFile(path);
      Assert.True(map.Read());

      using(frmObjectProperties frm = new frmObjectProperties(map[0].Properties)) {
        // PerformClick only clicks a button that can be selected, which needs the form shown.
        frm.Show();
        TextBox value = frm.Controls["txtValue"] as TextBox;
        // Row 0 is preselected, so this edits the first column.
        value.Text = "Town hall";
        (frm.Controls["lbRows"] as ListBox).SelectedIndex = 1;
        // Selecting row 1 loaded its value into the box, and this replaces it.
        value.Text = "3";
        (frm.Controls["btnOK"] as Button).PerformClick();
      }

      Assert.True(map.Save());
      // The Char value is written in quotes and the Integer bare, tab-separated.
      Assert.Equal("\"Town hall\"\t3", File.ReadAllLines(Path.ChangeExtension(path, ".MID"))[0]);
    }

    static bool Valid(string aType, string aValue) {
      return frmObjectProperties.IsValidValue(new ObjectColumn("Column", aValue, aType));
    }

    [Fact]
    public void AttributeCheckAcceptsAndRefusesByType() {
      // Char(5) allows up to 5 characters, so "abcdef" fails.
      Assert.True(Valid("Char(5)", "abc"));
      Assert.False(Valid("Char(5)", "abcdef"));
      Assert.True(Valid("Integer", "12"));
      Assert.False(Valid("integer", "abc"));
      // Decimal(5,1) allows one decimal place, so "1.25" fails.
      Assert.False(Valid("Decimal(5,1)", "1.25"));
      Assert.False(Valid("Logical", "yes"));
      // Time is not one of the checked types, so any text passes.
      Assert.True(Valid("Time", "anything"));
      Assert.True(Valid("SMALL INTEGER", "12"));
      // "Small Integer" matches SMALL INTEGER, because the compare ignores case.
      Assert.False(Valid("Small Integer", "abc"));
    }

    [Fact]
    public void DistanceIsTheSameBothWays() {
      Assert.Equal(Geometry.DistPointToPoint(23.32, 42.69, 23.33, 60.0), Geometry.DistPointToPoint(23.33, 60.0, 23.32, 42.69), 6);
    }

    /// <summary>
    /// frmMain's handlers are private, so they are found and called through reflection.
    /// </summary>
    static object Call(frmMain aForm, string aMethod, params object[] aArgs) {
      return typeof(frmMain).GetMethod(aMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aForm, aArgs);
    }

    static FieldInfo Field(string aName) {
      return typeof(frmMain).GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance);
    }

    [Fact]
    public void UndoTakesOnlyWhatWasDrawnAndIsStillThere() {
      MIF.MIFFile map = new MIF.MIFFile(MapFileTests.CopyTownMap());
      Assert.True(map.Read());
      using(frmMain frm = new frmMain()) {
        // Load runs the form's setup before a map is attached.
        Call(frm, "frmMain_Load", frm, EventArgs.Empty);
        Field("m_MIFFile").SetValue(frm, map);
        Assert.True(map.DrawInit(Field("pbMain").GetValue(frm) as PictureBox));
        Call(frm, "btnLine_Click", Field("btnLine").GetValue(frm), EventArgs.Empty);
        ToolStripMenuItem undo = Field("undoToolStripMenuItem").GetValue(frm) as ToolStripMenuItem;
        // Each call stands in for one mouse click at (aX, 100) in the line tool.
        void Click(int aX) {
          Field("m_MouseDownPoint").SetValue(frm, new Point(aX, 100));
          Call(frm, "DoOper");
        }
        // One click, Undo, then a whole line of two clicks.
        Click(50);
        // Undo drops the single click of an unfinished line.
        Call(frm, "undoToolStripMenuItem_Click_1", null, EventArgs.Empty);
        Click(100);
        Click(150);
        // After the undo, the two clicks make a complete line, added after the map's five objects.
        MIFLine line = map[5] as MIFLine;
        Assert.Equal(2, line.GPSRawStrings.Count);

        (Field("m_SelectedObjects").GetValue(frm) as ArrayList).Add(line);
        Call(frm, "deleteToolStripMenuItem_Click", null, EventArgs.Empty);
        // Opening the context menu recomputes whether Undo is enabled.
        Call(frm, "contextMenuStrip1_Opening", null, new CancelEventArgs());
        Assert.False(undo.Enabled);
        // Deleting object 5 leaves object 4 in place.
        Assert.IsType<MIFEmpty>(map[4]);

        // A line begun, then File > Close: nothing is left to undo.
        Click(200);
        Call(frm, "closeToolStripMenuItem_Click", null, EventArgs.Empty);
        Call(frm, "contextMenuStrip1_Opening", null, new CancelEventArgs());
        Assert.False(undo.Enabled);
      }
    }
  }
}
