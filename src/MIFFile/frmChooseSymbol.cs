/*
 * The constructor cuts one picture per symbol table entry out of the MIFSymbol.mSymbols sheet into
 * ilSymbols, in table order, and then fills the combo. Run preselects the current shape code,
 * shows the form at the given screen point and reads the chosen item back as a number.
 */
namespace MIFFile {
	using System.Drawing;
	using System.Windows.Forms;

	using MyUtils;
	using MyUtils.Primitives;
	using MIF.Primitives;

	/// <summary>
	/// Lists every point symbol with its picture from SYMBOLS.bmp.
	/// </summary>
	public class frmChooseSymbol : System.Windows.Forms.Form {
		private MyUtils.Controls.ComboBoxEx cbSymbol;
		private System.Windows.Forms.ImageList ilSymbols;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmChooseSymbol() {
			InitializeComponent();
			// Image i is the cell of table entry i, so a combo item whose image index is a table
			// position shows that entry's picture.
			for (int i=0; i<MIFSymbol.desc_symbol_s.Count; i++) {
				DESC_BITMAP desc = MIFSymbol.desc_symbol_s.GetByIndex(i) as DESC_BITMAP;
				// For a cell with X1 80, Y1 0 and size 20 by 20, this copies the 20-pixel square
				// that starts 80 pixels from the left of the sheet, in the sheet's own pixel
				// format.
				ilSymbols.Images.Add(MIFSymbol.mSymbols.Clone(new Rectangle(desc.X1, desc.Y1, desc.WIDTH, desc.HEIGHT), MIFSymbol.mSymbols.PixelFormat));
			}
			MIFSymbol.PutToComboShape(cbSymbol.Items);
		}

		/// <summary>
		/// Shows the list at screen point aX, aY with aCurrent chosen. OK gives true and the chosen
		/// shape; Cancel gives false and aChosen = aCurrent.
		/// </summary>
		public static bool Run(int aCurrent, out int aChosen, int aX, int aY) {
			// An out parameter must be set before any return, and this value is also what Cancel
			// leaves behind.
			aChosen = aCurrent;
			using (frmChooseSymbol frm = new frmChooseSymbol()) {
				frm.Location = new Point(aX, aY);
				Strings.ComboFind(frm.cbSymbol, aCurrent.ToString());
				if (frm.ShowDialog() != DialogResult.OK) return false;
				// The text that ComboGet returns has to parse as an integer, or int.Parse throws.
				aChosen = int.Parse(Strings.ComboGet(frm.cbSymbol));
				return true;
			}
		}

		private void InitializeComponent() {
			this.cbSymbol = new MyUtils.Controls.ComboBoxEx();
			this.ilSymbols = new System.Windows.Forms.ImageList();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ilSymbols
			// 
			this.ilSymbols.ImageSize = new System.Drawing.Size(20, 20);
			// 
			// cbSymbol
			// 
			this.cbSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSymbol.ImageList = this.ilSymbols;
			this.cbSymbol.ItemHeight = 20;
			this.cbSymbol.Location = new System.Drawing.Point(8, 8);
			this.cbSymbol.Name = "cbSymbol";
			this.cbSymbol.Size = new System.Drawing.Size(150, 26);
			this.cbSymbol.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(8, 42);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(86, 42);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frmChooseSymbol
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(166, 73);
			this.Controls.Add(this.cbSymbol);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmChooseSymbol";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Symbol";
			this.ResumeLayout(false);
		}
	}
}
