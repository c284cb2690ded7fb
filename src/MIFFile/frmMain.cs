/*
 * A map editor form that loads a MIF file, renders it into one bitmap shown in pbMain, and lets
 * the user zoom, pan, select, restyle and draw points, lines, polylines and regions. A tool button
 * sets m_MousePointer, and a click on the map (or Draw in GPS mode) runs DoOper, which acts at
 * m_MouseDownPoint according to that tool. Polylines and regions are built over several clicks in
 * m_ClickedPoints, m_GPSRawStrings and a MIFSection, and are finished when End object sets
 * m_EndOper and replays a click. In GPS mode two timers feed NMEA bytes to a parser and move
 * m_MouseDownPoint to the current fix. Load must run CreateObjects before Shown runs PrepareForm,
 * which uses the bitmap graphics and lists it creates.
 */
namespace MIFFile {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;

	using MyUtils;
	using MIF;
	using MIF.Primitives;

	using SerialIO;
	using MyNMEA;

	public partial class frmMain : System.Windows.Forms.Form {
		#region Objects and Consts
		/// <summary>
		/// Upper bound for m_ZoomCnt in DoOper; it is counted from the view at open time, since
		/// opening resets m_ZoomCnt to 0.
		/// </summary>
		const int m_ZoomLimit = 100;
		/// <summary>
		/// Size of buf, the most bytes read from m_SIO on one poll.
		/// </summary>
		const int BUFSIZE = 256;

		/// <summary>
		/// Stays null until a file both reads and initialises for drawing, and again after Close;
		/// handlers that use it without a check rely on the panels and menu items PrepareForm
		/// disables.
		/// </summary>
		private MIF.MIFFile m_MIFFile;

		/// <summary>
		/// The bitmap behind pbMain.Image, created once at pbMain's size during Load; m_Graphics
		/// draws into the same bitmap.
		/// </summary>
		private Bitmap m_Bitmap;
		private Graphics m_Graphics;
		private MousePointer m_MousePointer;

		/// <summary>
		/// Pixel point DoOper acts on: set by mouse down, or by the GPS timer in GPS mode, and
		/// moved along while panning.
		/// </summary>
		private Point m_MouseDownPoint;
		private Point m_MouseMovePoint;

		private MouseEventArgs m_MouseDownEventArgs;
		/// <summary>
		/// Held from KeyDown until KeyUp sets it to null, so Select sees the key pressed at click
		/// time, or null.
		/// </summary>
		private KeyEventArgs m_KeyDownEventArgs;

		/// <summary>
		/// Filled by m_MIFFile.Select; the style handlers change only element 0.
		/// </summary>
		private ArrayList m_SelectedObjects;

		/// <summary>
		/// Passed as is to zoom in and negated to zoom out, so each zoom-out step reverses one
		/// zoom-in step.
		/// </summary>
		private int m_Zoom_koef = 50000;
		private int m_ZoomCnt = 0;

		/// <summary>
		/// Pixel points of the object being drawn, one per click, kept in step with
		/// m_GPSRawStrings; while not empty, Undo discards them instead of editing a stored object.
		/// </summary>
		private ArrayList m_ClickedPoints = new ArrayList(0);

		private GPS m_GPS;			// GPS position of last input string (drawing automating)
		private SIO m_SIO;			// NMEA-input from COM-port
		private CNMEAParser m_Parser;
		private ArrayList m_GPSRawStrings;	// NMEA strings set each object's fields

		/// <summary>
		/// True when no polyline or region is open; the PLine and Region tools and their first
		/// click set it false, while End object and Undo set it back.
		/// </summary>
		private bool m_EndOper = true;
		private ArrayList m_tmpClickedPoints = new ArrayList(0);
		/// <summary>
		/// Objects under construction; a null pline or region on the next click starts a new one,
		/// and section is the single section being filled.
		/// </summary>
		private MIF.Primitives.MIFPolyLine pline = null;
		private MIF.Primitives.MIFSection section = null;
		private MIF.Primitives.MIFRegion region = null;

		/// <summary>
		/// Style given to new objects; selecting an object copies its pen, brush or symbol back
		/// into the controls.
		/// </summary>
		private Styles m_CurrentStyle = new Styles(Defaults.Symbol_Shape, Defaults.Line_width, Defaults.Line_color, Defaults.Brush_backcolor, Defaults.Symbol_Size);
		private MyUtils.Controls.ColorPaletteDialog m_ColorDialog = null;


		private bool mIsGPS = false;

		private System.Random rnd = new Random();
		/// <summary>
		/// Objects added since the file was opened; Undo decrements it when it removes a whole
		/// object, and the context menu enables Undo only while it is positive or clicks are
		/// pending.
		/// </summary>
		private int cnt_opers = 0;

		/// <summary>
		/// Reused on every poll; only the first cnt bytes returned by Read are parsed.
		/// </summary>
		private byte[] buf = new byte[BUFSIZE];
		
		private System.Windows.Forms.MenuStrip msMain;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.OpenFileDialog odMIF;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.SaveFileDialog sdMIF;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem propToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem endOperToolStripMenuItem;
		private System.Windows.Forms.Panel pnlControl;
		private System.Windows.Forms.Button btnRegion;
		private System.Windows.Forms.Button btnPLine;
		private System.Windows.Forms.Button btnLine;
		private System.Windows.Forms.Button btnPoint;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnMove;
		private System.Windows.Forms.Button btnZoomOut;
		private System.Windows.Forms.Button btnZoomIn;
		private System.Windows.Forms.Button btnNone;
		private System.Windows.Forms.Panel pnlStyles;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnFillColor;
		private System.Windows.Forms.Button btnBorderColor;
		private System.Windows.Forms.ComboBox cbLineWidth;
		private System.Windows.Forms.ComboBox cbSymbolSize;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.PictureBox pbMain;
		private System.Windows.Forms.Timer timerSIOPool;
		private System.Windows.Forms.Button btnDraw;
		private System.Windows.Forms.Button btnGPS;
		private System.Windows.Forms.Panel pnlAction;
		private System.Windows.Forms.Panel pnlGPS;
		private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;

		private System.Windows.Forms.Panel pnlSym;
		private System.Windows.Forms.Timer timerGetGPSDATA;
		#endregion

		/// <summary>
		/// Builds only the controls; bitmap, GPS and serial objects are created in Load.
		/// </summary>
		public frmMain() {
			// Required for Windows Form Designer support
			InitializeComponent();
			
		}

		#region Aux methods

		/// <summary>
		/// True for the four tools that create objects.
		/// </summary>
		private bool MousePointerDraw(MousePointer aMousePointer) {
			return aMousePointer == MousePointer.Point
					|| aMousePointer == MousePointer.Line
					|| aMousePointer == MousePointer.PLine
					|| aMousePointer == MousePointer.Region;
		}

		/// <summary>
		/// Disables the File menu in GPS mode and marks the GPS button green while it is on.
		/// </summary>
		private void SetGpsState() {
			fileToolStripMenuItem.Enabled = !mIsGPS;
			if (mIsGPS) {
				btnGPS.BackColor = Color.Green;
			}
			else {
				btnGPS.BackColor = SystemColors.Control;
			}
		}

		/// <summary>
		/// With clicks pending, drops the unfinished object, unlocks the panels and redraws the map
		/// from the file, erasing the partial section. Otherwise it shortens or removes the last
		/// object in the file: a region loses the node before its closing node, and when 2 or fewer
		/// nodes remain it is removed. For example A,B,C,A becomes A,B,A and then A,A, which is
		/// removed. A polyline loses its last node and is removed at 1 node. Any other object is
		/// removed whole.
		/// </summary>
		private void Undo() {
			if (m_ClickedPoints.Count > 0) {
				m_ClickedPoints.Clear() ;
				m_GPSRawStrings.Clear();
				region = null;
				pline = null;
				m_EndOper = true;
				pnlControl.Enabled = true;
				pnlStyles.Enabled = true;
				fileToolStripMenuItem.Enabled = !mIsGPS;
				btnGPS.Enabled = true;
				m_MIFFile.Draw(pbMain.Image as Bitmap);
				pbMain.Invalidate();
			}
			else {
				
				// Taken as the most recently drawn object; the menu offers this path only when
				// cnt_opers > 0 and no object is open.
				BaseObject lastObj = m_MIFFile.mMIFData.Objects[m_MIFFile.mMIFData.Objects.Count-1] as BaseObject;
				
				if (lastObj is MIFRegion) {
					MIFRegion ra = lastObj as MIFRegion;
					MIFSection sa = ra.mSections[0] as MIFSection;
					int lastInd = sa.Nodes.Count-1;
					sa.RemoveAt(lastInd-1);
					if (sa.Nodes.Count <= 2) {
						m_MIFFile.RemoveAt(m_MIFFile.mMIFData.Objects.Count-1);
						cnt_opers--;
					}
				}
				else if (lastObj is MIFPolyLine) {
					MIFPolyLine lpl = lastObj as MIFPolyLine;
					MIFSection sa = lpl.mSections[0] as MIFSection;
					int lastInd = sa.Nodes.Count-1;
					sa.RemoveAt(lastInd);
					if (sa.Nodes.Count <= 1) {
						m_MIFFile.RemoveAt(m_MIFFile.mMIFData.Objects.Count-1);
						cnt_opers--;
					}
				}
				else {
					m_MIFFile.RemoveAt(m_MIFFile.mMIFData.Objects.Count-1);
					cnt_opers--;
				}
				
				m_MIFFile.Draw(pbMain.Image as Bitmap);
				pbMain.Invalidate();
			}
		}
		/// <summary>
		/// Makes the panel's buttons act as a radio group by colour; contextMenuStrip1_Opening
		/// tests btnSelect for green to know the Select tool is active.
		/// </summary>
		private void AdjustPnlRadio(Panel aPanel, Control aClickedControl) {
			aClickedControl.BackColor = Color.Green;
			for (int i=0; i<aPanel.Controls.Count; i++) {
				if (aPanel.Controls[i] != aClickedControl)
					aPanel.Controls[i].BackColor = SystemColors.Control;
			}
		}

		/// <summary>
		/// Returns the form to its no-file state; runs on Shown and on Close.
		/// </summary>
		private void PrepareForm() {
			try {
				MIFSymbol.PutToComboSize(this.cbSymbolSize.Items);
			}
			catch (TypeInitializationException e) {
				MessageBox.Show(e.InnerException.Message);
			}
			MIFLine.PutToComboLineWidth(this.cbLineWidth.Items);

			// Selects the combo entries whose text matches the current style values.
			MyUtils.Strings.ComboFind(cbSymbolSize, m_CurrentStyle.SymbolSize.ToString());
			MyUtils.Strings.ComboFind(cbLineWidth, m_CurrentStyle.LineWidth.ToString());
			this.btnBorderColor.BackColor = MyConvert.Rgb24ToColor(m_CurrentStyle.LineColor);
			this.btnFillColor.BackColor = MyConvert.Rgb24ToColor(m_CurrentStyle.SolidColor);

			// Passes btnNone as sender so it is highlighted; the null EventArgs is never read.
			btnNone_Click(btnNone, null);

			pnlControl.Enabled = false;
			pnlStyles.Enabled = false;
			pnlGPS.Enabled = false;
			saveToolStripMenuItem.Enabled = false;
			closeToolStripMenuItem.Enabled = false;

			m_MIFFile = null;
			// Stops MouseMove from converting pixels to degrees until a file sets up the transform
			// again.
			MapTrans.IsInit = false;
			// With no file, Undo has nothing to act on.
			m_ClickedPoints.Clear();
			m_GPSRawStrings.Clear();
			cnt_opers = 0;
			
			// Blanks the shared bitmap so the old map disappears.
			m_Graphics.Clear(Color.White);
			pbMain.Invalidate();
			lblStatus.Text = "";
		}
		#endregion 

		#region Objects creation

		/// <summary>
		/// Creates the map bitmap at pbMain's current size and attaches it as pbMain.Image. The SIO
		/// is given a port name, a file name and Source.FILE as the input source.
		/// </summary>
		private void CreateObjects() {
			m_Bitmap = new System.Drawing.Bitmap(pbMain.Width, pbMain.Height);
			m_Graphics = Graphics.FromImage(m_Bitmap);
			pbMain.Image = m_Bitmap;

			m_MouseDownPoint = new System.Drawing.Point(0,0);
			m_MouseMovePoint = new System.Drawing.Point(0,0);

			m_SelectedObjects = new ArrayList();

			m_GPS = new GPS();

			m_SIO = new SIO("COM1", "NMEA.txt", SIO.Source.FILE);
			m_Parser = new CNMEAParser();

			m_GPSRawStrings = new ArrayList();
		}

		/// <summary>
		/// Releases the bitmap, its graphics and the serial source.
		/// </summary>
		private void DisposeObjects() {
			m_Bitmap.Dispose();
			m_Graphics.Dispose();
			m_SIO.Dispose();
		}

		#endregion
	
		#region Events handlers
		
		/// <summary>
		/// Reads the chosen file into a new MIFFile and initialises drawing on pbMain; only when
		/// both succeed does it replace m_MIFFile and reset selection, objects under construction,
		/// counters and zoom steps.
		/// </summary>
		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Relative to the current directory; RestoreDirectory puts the working directory back
			// after the dialog.
			odMIF.InitialDirectory = ".\\";
			odMIF.Filter = "MIF files(*.MIF)|*.MIF";
			odMIF.RestoreDirectory = true;
			if (odMIF.ShowDialog() != DialogResult.OK) return;
			
			// A failed Read or DrawInit returns before the panels are enabled, and m_MIFFile
			// keeps the file that was open before.
			MIF.MIFFile mifFile = new MIF.MIFFile(odMIF.FileName);
			if (!mifFile.Read()) {
				MessageBox.Show("Error reading file!");
				return;
			}
			if (!mifFile.DrawInit(pbMain)) {
				MessageBox.Show("Error reading file!");
				return;
			}
			m_MIFFile = mifFile;
			this.Text = odMIF.FileName;
			
			m_SelectedObjects.Clear();
			pline = null;
			section = null;
			region = null;

			pnlControl.Enabled = true;
			pnlStyles.Enabled = true;
			pnlGPS.Enabled = true;
			btnNone_Click(btnNone, null);
			m_ClickedPoints.Clear();
			m_GPSRawStrings.Clear();
			cnt_opers = 0;
			saveToolStripMenuItem.Enabled = true;
			closeToolStripMenuItem.Enabled = true;
			m_ZoomCnt = 0;
		}

		private void frmMain_Load(object sender, EventArgs e) {
			CreateObjects();
		}

		/// <summary>
		/// Each tool button sets the pointer mode and cursor and highlights itself in pnlControl.
		/// </summary>
		private void btnZoomIn_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.ZoomIn;
			pbMain.Cursor = Cursors.Cross;
			AdjustPnlRadio(pnlControl, sender as Control);
		}

		private void btnZoomOut_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.ZoomOut;
			pbMain.Cursor = Cursors.Cross;
			AdjustPnlRadio(pnlControl, sender as Control);
		}
		
		private void btnMove_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.Move;
			pbMain.Cursor = Cursors.Hand;
			AdjustPnlRadio(pnlControl, sender as Control);
		}

		private void btnSelect_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.Select;
			pbMain.Cursor = Cursors.Arrow;
			AdjustPnlRadio(pnlControl, sender as Control);
		}

		/// <summary>
		/// Also called from code with a null EventArgs; disables all style controls.
		/// </summary>
		private void btnNone_Click(object sender, EventArgs ev) {
			m_MousePointer = MousePointer.None;
			pbMain.Cursor = Cursors.Default;
			AdjustPnlRadio(pnlControl, sender as Control);
			SetState(false, false, false);
		}

		private void btnPoint_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.Point;
			pbMain.Cursor = Cursors.Cross;
			AdjustPnlRadio(pnlControl, sender as Control);
			SetState(true, false, false);
		}

		/// <summary>
		/// Enables only the style controls that apply: symbol and size for points, width and border
		/// for lines, and fill as well for regions.
		/// </summary>
		private void SetState(bool IsPoint, bool IsLines, bool IsRegion) {
			this.pnlSym.Enabled = IsPoint;
			this.cbSymbolSize.Enabled = IsPoint;
			this.cbLineWidth.Enabled = IsRegion || IsLines;
			this.btnBorderColor.Enabled = IsRegion || IsLines;
			this.btnFillColor.Enabled = IsRegion;
		}
		
		private void btnLine_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.Line;
			pbMain.Cursor = Cursors.Cross;
			AdjustPnlRadio(pnlControl, sender as Control);
			SetState(false, true, false);
		}

		private void btnPLine_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.PLine;
			pbMain.Cursor = Cursors.Cross;
			// Set at tool choice so End object is offered in the context menu at once.
			m_EndOper = false;
			AdjustPnlRadio(pnlControl, sender as Control);
			SetState(false, true, false);
		}

		private void btnRegion_Click(object sender, EventArgs e) {
			m_MousePointer = MousePointer.Region;
			pbMain.Cursor = Cursors.Cross;
			m_EndOper = false;
			AdjustPnlRadio(pnlControl, sender as Control);
			SetState(false, false, true);
		}

		/// <summary>
		/// Ignored in GPS mode so the mouse cannot overwrite the GPS-driven point.
		/// </summary>
		private void pbMain_MouseDown(object sender, MouseEventArgs e) {
			if (mIsGPS) return;
			m_MouseDownEventArgs = e;
			m_MouseDownPoint.X = e.X;
			m_MouseDownPoint.Y = e.Y;
		}
		
		/// <summary>
		/// Shows the cursor position in degrees once a file is open. With the Move tool and the
		/// left button held, each event pans by the step since the previous event, then makes the
		/// current point the new start. For example, down at (100,100) and move to (105,98) pans by
		/// (5,-2), and the next step is measured from (105,98).
		/// </summary>
		private void pbMain_MouseMove(object sender, MouseEventArgs e) {
			m_MouseMovePoint.X = e.X;
			m_MouseMovePoint.Y = e.Y;
			// print coords
			if (m_MIFFile == null) return;
			if (!MapTrans.IsInit) return;
			PointDouble coord = MapTrans.GetDegree(m_MouseMovePoint);
			lblStatus.Text = string.Format("{0} lon ,{1} lat", coord.X, coord.Y);
			// do oper
			switch (m_MousePointer) {
				case MousePointer.Move:
					if (e.Button != MouseButtons.Left) break;
					m_MIFFile.Move(m_MouseDownPoint, m_MouseMovePoint, pbMain);
					m_MouseDownPoint = m_MouseMovePoint;
					break;
			}
		}

		/// <summary>
		/// The menu item is enabled only while a file is open.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, EventArgs e) {
			if (!m_MIFFile.Save()) MessageBox.Show("Error durring Save");
			else MessageBox.Show("Save successfull");
		}

		private void frmMain_KeyDown(object sender, KeyEventArgs e) {
			m_KeyDownEventArgs = e;
		}

		/// <summary>
		/// Properties open only for exactly one selected object.
		/// </summary>
		private void propToolStripMenuItem_Click(object sender, EventArgs e) {
			if (m_SelectedObjects == null) return;
			if (m_SelectedObjects.Count != 1) return;
			
			frmObjectProperties.Run(m_SelectedObjects[m_SelectedObjects.Count-1] as BaseObject);
		}

		/// <summary>
		/// Counting must happen before Remove, while indexes still match. For example, with 10
		/// objects and cnt_opers 3, firstDrawn is 7; deleting the object at index 8 leaves
		/// cnt_opers at 2.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
			// Objects drawn since the file was opened are the last cnt_opers in the list, and
			// Undo takes them from the end, so a deleted one no longer counts.
			int firstDrawn = m_MIFFile.mMIFData.Objects.Count - cnt_opers;
			for (int i=0; i<m_SelectedObjects.Count; i++) {
				if (m_MIFFile.IndexOf(m_SelectedObjects[i] as BaseObject) >= firstDrawn) cnt_opers--;
			}
			m_MIFFile.Remove(m_SelectedObjects);
			m_MIFFile.Draw(pbMain.Image as Bitmap);
			pbMain.Invalidate();
		}

		private void frmMain_KeyUp(object sender, KeyEventArgs e) {
			m_KeyDownEventArgs = null;
		}
		
		/// <summary>
		/// Properties and Delete need the Select tool and exactly one selection; End object needs
		/// an open object; Undo needs pending clicks or drawn objects with none open.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {

			this.propToolStripMenuItem.Enabled = this.btnSelect.BackColor == Color.Green
					&& m_SelectedObjects.Count == 1;
			this.deleteToolStripMenuItem.Enabled = this.propToolStripMenuItem.Enabled;
			this.endOperToolStripMenuItem.Enabled = !m_EndOper;
			this.undoToolStripMenuItem.Enabled = (m_ClickedPoints.Count > 0) || (cnt_opers > 0 && m_EndOper == true);
		}

		/// <summary>
		/// With m_EndOper true, the replayed click takes the finishing branch of the PolyLine or
		/// Region case; the null EventArgs passes pbMain_Click's right-button filter, and the GPS
		/// guard passes because m_EndOper is now true.
		/// </summary>
		private void endOperToolStripMenuItem_Click(object sender, EventArgs e) {
			m_EndOper = true;
			pbMain_Click(pbMain, null);
			pnlControl.Enabled = true;
			pnlStyles.Enabled = true;
			fileToolStripMenuItem.Enabled = !mIsGPS;
			btnGPS.Enabled = true;
		}
		#endregion

		private void frmMain_Shown(object sender, EventArgs e) {
			PrepareForm();
		}
		
		private void toolcbSymbolID_SelectedIndexChanged(object sender, EventArgs e) {
		}

		/// <summary>
		/// Updates the style and, if the first selected object is a point of another size, resizes
		/// it and redraws.
		/// </summary>
		private void cbSymbolSize_SelectedIndexChanged(object sender, EventArgs e) {
			m_CurrentStyle.SymbolSize = Int32.Parse(Strings.ComboGet(cbSymbolSize));
			if (m_SelectedObjects.Count > 0) {
				BaseObject bo = m_SelectedObjects[0] as BaseObject;
				if (bo is MIFPoint) {
					if ((bo as MIFPoint).mSymbol.Size == Int32.Parse(Strings.ComboGet(cbSymbolSize))) return;
					(bo as MIFPoint).mSymbol.Size = Int32.Parse(Strings.ComboGet(cbSymbolSize));
					m_MIFFile.Draw(m_Bitmap);
					pbMain.Invalidate();
				}
			}
		}

		/// <summary>
		/// Applies the width to the first selected line, polyline or region; a point is left
		/// unchanged.
		/// </summary>
		private void cbLineWidth_SelectedIndexChanged(object sender, EventArgs e) {
			m_CurrentStyle.LineWidth = Int32.Parse(Strings.ComboGet(cbLineWidth));
			if (m_SelectedObjects.Count > 0) {
				BaseObject bo = m_SelectedObjects[0] as BaseObject;
				if (bo is MIFPoint) return;
				if (bo is MIFLine) {
					(bo as MIFLine).MIFPen.Width = Int32.Parse(Strings.ComboGet(cbLineWidth));
				}
				if (bo is MIFPolyLine) {
					(bo as MIFPolyLine).SetMIFPenWidth(Int32.Parse(Strings.ComboGet(cbLineWidth)));
				}
				if (bo is MIFRegion) {
					(bo as MIFRegion).mMIFPen.Width = Int32.Parse(Strings.ComboGet(cbLineWidth));
				}
				m_MIFFile.Draw(m_Bitmap);
				pbMain.Invalidate();
			}
		}

		/// <summary>
		/// The palette opens at the mouse position; cancelling leaves the style and objects
		/// unchanged. If the color is the same as the selected object's, no redraw happens.
		/// </summary>
		private void btnBorderColor_Click(object sender, EventArgs e) {
			using (m_ColorDialog = new MyUtils.Controls.ColorPaletteDialog(Control.MousePosition.X, Control.MousePosition.Y)) {
				if (m_ColorDialog.ShowDialog() != DialogResult.OK) return;
				m_CurrentStyle.LineColor = MyConvert.ColorToRgb24(m_ColorDialog.Color);
				this.btnBorderColor.BackColor = m_ColorDialog.Color;
			}
			if (m_SelectedObjects.Count > 0) {
				BaseObject bo = m_SelectedObjects[0] as BaseObject;
				if (bo is MIFPoint) return;
				if (bo is MIFLine) {
					if ((bo as MIFLine).MIFPen.MIFColor == MyConvert.ColorToRgb24(this.btnBorderColor.BackColor)) return;
					(bo as MIFLine).MIFPen.MIFColor = MyConvert.ColorToRgb24(this.btnBorderColor.BackColor);
				}
				if (bo is MIFPolyLine) {
					if ((bo as MIFPolyLine).MIFPen.MIFColor == MyConvert.ColorToRgb24(this.btnBorderColor.BackColor)) return;
					(bo as MIFPolyLine).SetMIFPenColor(MyConvert.ColorToRgb24(this.btnBorderColor.BackColor));
				}
				if (bo is MIFRegion) {
					if ((bo as MIFRegion).MIFPen.MIFColor == MyConvert.ColorToRgb24(this.btnBorderColor.BackColor)) return;
					(bo as MIFRegion).SetMIFPenColor(MyConvert.ColorToRgb24(this.btnBorderColor.BackColor));
				}
				m_MIFFile.Draw(m_Bitmap);
				pbMain.Invalidate();
			}
		}

		/// <summary>
		/// Fill applies only to a selected region; other object types keep the new color only in
		/// the style.
		/// </summary>
		private void btnFillColor_Click(object sender, EventArgs e) {
			using (m_ColorDialog = new MyUtils.Controls.ColorPaletteDialog(Control.MousePosition.X, Control.MousePosition.Y)) {
				if (m_ColorDialog.ShowDialog() != DialogResult.OK) return;
				m_CurrentStyle.SolidColor = MyConvert.ColorToRgb24(m_ColorDialog.Color);
				this.btnFillColor.BackColor = m_ColorDialog.Color;
			}
			if (m_SelectedObjects.Count > 0) {
				BaseObject bo = m_SelectedObjects[0] as BaseObject;
				if (bo is MIFPoint) return;
				if (bo is MIFLine) return;
				if (bo is MIFPolyLine) return;
				if (bo is MIFRegion) {
					if ((bo as MIFRegion).MIFBrush.MIFBackColor == MyConvert.ColorToRgb24(this.btnFillColor.BackColor)) return;
					(bo as MIFRegion).SetMIFBrushColor(MyConvert.ColorToRgb24(this.btnFillColor.BackColor));
				}
				m_MIFFile.Draw(m_Bitmap);
				pbMain.Invalidate();
			}
		}
		
		/// <summary>
		/// Runs the active tool at m_MouseDownPoint; does nothing until a file is open.
		/// </summary>
		private void DoOper() {
			if (m_MIFFile == null) return;
			MIFNode mn;
			switch (m_MousePointer) {
				#region ZoomIn
				case MousePointer.ZoomIn:
					// Zoom in stops after m_ZoomLimit steps and zoom out at 0, so after 3
					// zoom-ins, exactly 3 zoom-outs take effect.
					if (m_ZoomCnt == m_ZoomLimit) break;
					m_MIFFile.Zoom(m_Zoom_koef, m_MouseDownPoint, pbMain);
					m_ZoomCnt++;
					break;
				#endregion
				#region ZoomOut
				case MousePointer.ZoomOut:
					if (m_ZoomCnt == 0) break;
					m_MIFFile.Zoom(-m_Zoom_koef, m_MouseDownPoint, pbMain);
					m_ZoomCnt--;
					break;
				#endregion
				#region Select
				case MousePointer.Select:
					// Then copies the first selected object's style into the controls and enables
					// the controls that fit its type.
					m_MIFFile.Select(m_MouseDownPoint, m_MouseDownEventArgs, m_KeyDownEventArgs, pbMain, m_SelectedObjects);
					if (m_SelectedObjects.Count > 0) {
						if (m_SelectedObjects[0] is MIFPoint) {
							this.SetState(true, false, false);
							m_CurrentStyle.SymbolID = (m_SelectedObjects[0] as MIFPoint).mSymbol.Shape;
							this.pnlSym.Refresh();
						}
						if (m_SelectedObjects[0] is MIFLine) {
							this.SetState(false, true, false);
							MyUtils.Strings.ComboFind(cbLineWidth, (m_SelectedObjects[0] as MIFLine).MIFPen.Width.ToString());
							this.btnBorderColor.BackColor = (m_SelectedObjects[0] as MIFLine).MIFPen.Color;
						}
						if (m_SelectedObjects[0] is MIFPolyLine) {
							this.SetState(false, true, false);
							MyUtils.Strings.ComboFind(cbLineWidth, (m_SelectedObjects[0] as MIFPolyLine).MIFPen.Width.ToString());
							this.btnBorderColor.BackColor = (m_SelectedObjects[0] as MIFPolyLine).MIFPen.Color;
						}
						if (m_SelectedObjects[0] is MIFRegion) {
							this.SetState(false, true, true);
							MyUtils.Strings.ComboFind(cbLineWidth, (m_SelectedObjects[0] as MIFRegion).MIFPen.Width.ToString());
							this.btnBorderColor.BackColor = (m_SelectedObjects[0] as MIFRegion).MIFPen.Color;
							this.btnFillColor.BackColor = (m_SelectedObjects[0] as MIFRegion).MIFBrush.BackColor;
						}
					}
					break;
				#endregion
				#region Point
				case MousePointer.Point:
					// One click makes one point, tagged with the latest raw GPS message.
					m_MIFFile.DrawPoint(m_CurrentStyle, m_MouseDownPoint, pbMain, this.m_GPS.GPSRawMsg);
					m_EndOper = true;
					cnt_opers++;
					break;
				#endregion
				#region Line
				case MousePointer.Line:
					// A line needs two clicks; the first stays pending, where Undo can drop it,
					// until the second draws the line.
					m_ClickedPoints.Add(m_MouseDownPoint);
					m_GPSRawStrings.Add(this.m_GPS.GPSRawMsg);
					if (m_ClickedPoints.Count == 2) {
						m_MIFFile.DrawLine(m_CurrentStyle,
							(Point)(m_ClickedPoints[0]),
							(Point)(m_ClickedPoints[1]),
							pbMain,
							m_GPSRawStrings);
						m_ClickedPoints.Clear();
						m_GPSRawStrings.Clear();
						m_EndOper = true;
						cnt_opers++;
					}
					break;
				#endregion
				#region PolyLine
				case MousePointer.PLine:
					// The first click creates the section and polyline with the current style, and
					// locks tools, styles, File and GPS so nothing can change while the object is
					// open.
					if (pline == null) {
						m_EndOper = false;
						this.pnlControl.Enabled = false;
						this.pnlStyles.Enabled = false;
						this.fileToolStripMenuItem.Enabled = false;
						this.btnGPS.Enabled = false;
						section = new MIFSection(new ArrayList(), SectionType.PolyLine, new MIFPen(m_CurrentStyle.LineWidth, Defaults.Pen_pattern, m_CurrentStyle.LineColor), new MIFBrush(Defaults.Brush_pattern, m_CurrentStyle.SolidColor, m_CurrentStyle.SolidColor));
						pline = new MIFPolyLine(false, new MIFPen(m_CurrentStyle.LineWidth, Defaults.Pen_pattern, m_CurrentStyle.LineColor), new ArrayList());
					}
					// Each click stores the pixel point, the raw GPS message and a node in
					// degrees; the partial line is drawn from the second click on.
					if (!m_EndOper) {
						m_ClickedPoints.Add(new Point(m_MouseDownPoint.X, m_MouseDownPoint.Y));
						m_GPSRawStrings.Add(this.m_GPS.GPSRawMsg);
						mn = new MIFNode(MapTrans.GetDegree(m_MouseDownPoint).X, MapTrans.GetDegree(m_MouseDownPoint).Y, true);
						section.AddNode(mn);
						if (m_ClickedPoints.Count >= 2) {
							section.Draw(pbMain.Image as Bitmap);
							pbMain.Invalidate();
						}
					}
					else {
						// A polyline with fewer than 2 nodes is dropped; setting pline to null
						// lets the next click start a new one with the same tool.
						if (section.Nodes.Count > 1) {
							pline.AddSection(section);
							pline.GPSRawStrings.AddRange(m_GPSRawStrings);
							m_MIFFile.AddObject(pline);
							cnt_opers++;
						}
						m_ClickedPoints.Clear();
						m_GPSRawStrings.Clear();
						pline = null;
					}
					break;
				#endregion
				#region Region
				// Same flow as the polyline, but the section is a polygon.
				case MousePointer.Region:
					if (region == null) {
						m_EndOper = false;
						this.pnlControl.Enabled = false;
						this.pnlStyles.Enabled = false;
						this.fileToolStripMenuItem.Enabled = false;
						this.btnGPS.Enabled = false;
						section = new MIFSection(new ArrayList(), SectionType.Polygon, new MIFPen(m_CurrentStyle.LineWidth, Defaults.Pen_pattern, m_CurrentStyle.LineColor), new MIFBrush(Defaults.Brush_pattern, m_CurrentStyle.SolidColor, m_CurrentStyle.SolidColor));
						region = new MIFRegion(new ArrayList(), new MIFPen(m_CurrentStyle.LineWidth, Defaults.Pen_pattern, m_CurrentStyle.LineColor), new MIFBrush(Defaults.Brush_pattern, m_CurrentStyle.SolidColor, m_CurrentStyle.SolidColor), new MIFNode(0.0, 0.0, true));
					}
					if (!m_EndOper) {
						m_ClickedPoints.Add(new Point(m_MouseDownPoint.X, m_MouseDownPoint.Y));
						m_GPSRawStrings.Add(this.m_GPS.GPSRawMsg);
						mn = new MIFNode(MapTrans.GetDegree(m_MouseDownPoint).X, MapTrans.GetDegree(m_MouseDownPoint).Y, true);
						section.AddNode(mn);
						if (m_ClickedPoints.Count >= 2) {
							section.Draw(pbMain.Image as Bitmap);
							pbMain.Invalidate();
						}
					}
					else {
						// Closes the ring by repeating the first node, e.g. clicks A,B,C give
						// A,B,C,A; this is why Undo removes the node before the last.
						if (m_ClickedPoints.Count >= 2) {
							section.AddNode(section.Nodes[0] as MIFNode);
							section.Draw(pbMain.Image as Bitmap);
							pbMain.Invalidate();
						}
						if (section.Nodes.Count > 1) {
							region.AddSection(section);
							region.GPSRawStrings.AddRange(m_GPSRawStrings);
							m_MIFFile.AddObject(region);
							cnt_opers++;
						}
						m_ClickedPoints.Clear();
						m_GPSRawStrings.Clear();
						region = null;
					}
					break;
				#endregion
			}
		}

		private void undoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Undo();
		}

		/// <summary>
		/// Turning GPS on opens the source, clears partial parser state and starts both timers.
		/// Turning it off stops them, closes the source and redraws the map to erase the position
		/// marker.
		/// </summary>
		private void btnGPS_Click(object sender, EventArgs e) {
			mIsGPS = !mIsGPS;

			btnDraw.Enabled = mIsGPS;
			if (mIsGPS) {
				this.m_SIO.Open();
				this.m_Parser.Reset();
				this.timerSIOPool.Enabled = true;
				this.timerGetGPSDATA.Enabled = true;
			}
			else {
				this.timerSIOPool.Enabled = false;
				this.timerGetGPSDATA.Enabled = false;
				this.m_SIO.Close();

				m_MIFFile.Draw(pbMain.Image as Bitmap);
				pbMain.Invalidate();
			}
			SetGpsState();
		}

		/// <summary>
		/// Polls up to BUFSIZE bytes per tick into the parser; with no Interval set, the timer uses
		/// the default 100 ms. A timeout resets the parser and discards any partial sentence.
		/// </summary>
		private void timerSIOPool_Tick(object sender, EventArgs e) {
			try {
				int cnt = this.m_SIO.Read(buf, 0, buf.Length);
				m_Parser.ParseBuffer(buf, cnt);
				Application.DoEvents();
			}
			catch (TimeoutException) {
				m_Parser.Reset();
			}
		}

		/// <summary>
		/// In GPS mode clicks are ignored while an object is open, so points are added only through
		/// Draw; otherwise a click acts at the GPS point, because MouseDown does not update it.
		/// </summary>
		private void pbMain_Click(object sender, EventArgs e) {
			if (mIsGPS && !m_EndOper) return;
			// A right button click only opens the context menu; End object comes here with null.
			if (e is MouseEventArgs && (e as MouseEventArgs).Button == MouseButtons.Right) return;
			DoOper();
		}

		/// <summary>
		/// Acts at the position the GPS timer last placed in m_MouseDownPoint.
		/// </summary>
		private void btnDraw_Click(object sender, EventArgs e) {
			if (!mIsGPS) return;
			DoOper();
		}

		/// <summary>
		/// Centres the view on the middle of the data extent, e.g. X from 30 to 40 gives 35.
		/// </summary>
		private void pbMain_DoubleClick(object sender, EventArgs e) {
			if (m_MIFFile == null) return;
			MapTrans.BasePoint = new PointDouble{
				X = m_MIFFile.mMIFData.GetMinX() + (m_MIFFile.mMIFData.GetMaxX()-m_MIFFile.mMIFData.GetMinX())/2,
				Y = m_MIFFile.mMIFData.GetMinY() + (m_MIFFile.mMIFData.GetMaxY()-m_MIFFile.mMIFData.GetMinY())/2};
			m_MIFFile.Draw(pbMain.Image as Bitmap);
			pbMain.Invalidate();
		}

		private void undoToolStripMenuItem_Click_1(object sender, EventArgs e) {
			Undo();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
			Close();
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
			// Answering No cancels the close.
			e.Cancel = MessageBox.Show("Exit?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No;
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e) {
			this.PrepareForm();
			this.closeToolStripMenuItem.Enabled = false;
		}

		/// <summary>
		/// A disabled symbol panel is painted black instead of showing the symbol.
		/// </summary>
		private void pnlSym_Paint(object sender, PaintEventArgs e) {
			if ((sender as Control).Enabled)
				MIFSymbol.DrawSymbol(e.Graphics, m_CurrentStyle.SymbolID);
			else
				e.Graphics.Clear(Color.Black);
		}

		private void pnlSym_Click(object sender, EventArgs e) {
			// Returns early on cancel; on success the chosen symbol is written straight into
			// m_CurrentStyle.SymbolID and is then applied to a selected point.
			if (!frmChooseSymbol.Run(m_CurrentStyle.SymbolID, out m_CurrentStyle.SymbolID, 0, 0)) return;
			this.pnlSym.Invalidate();
			this.pnlSym.Refresh();
			if (m_SelectedObjects.Count > 0) {
				BaseObject bo = m_SelectedObjects[0] as BaseObject;
				if (bo is MIFPoint) {
					if ((bo as MIFPoint).mSymbol.Shape == m_CurrentStyle.SymbolID) return;
					(bo as MIFPoint).mSymbol.Shape = m_CurrentStyle.SymbolID;
					m_MIFFile.Draw(m_Bitmap);
					pbMain.Invalidate();
				}
			}
		}

		/// <summary>
		/// Every 1000 ms, moves m_MouseDownPoint to the fix's pixel position and redraws the map,
		/// erasing the previous marker. It then redraws any open section with 2 or more clicks and
		/// draws the marker into the shared bitmap.
		/// </summary>
		private void timerGetGPSDATA_Tick(object sender, EventArgs e) {
			this.m_GPS.ReadFromParser(this.m_Parser);
			this.m_MouseDownPoint.X = this.m_GPS.PixCoordinates.X;
			this.m_MouseDownPoint.Y = this.m_GPS.PixCoordinates.Y;

			this.m_MIFFile.Draw(this.pbMain.Image as Bitmap);
			if (this.m_ClickedPoints.Count >= 2)
				this.section.Draw(this.pbMain.Image as Bitmap);
			this.m_GPS.DrawPosition(this.m_Graphics);
			this.pbMain.Invalidate();
		}
	}
}
