/*
 * The constructor copies each column into m_Edited and lists each copy as a row under a header
 * line. Selecting a row loads its value into the text box, and each change to the text goes back
 * into that copy and redraws the row. OK first checks every copy with IsValidValue and only then
 * writes all of the values into the caller's columns, in index order. Cancel closes without
 * touching them.
 */
namespace MIFFile {
	using System;
	using System.Windows.Forms;

	using MIF;
	using MIF.Primitives;

	/// <summary>
	/// Shows and edits the attribute row of one object. The values are edited on copies and go
	/// into the row only when every one of them fits its column's type.
	/// </summary>
	public class frmObjectProperties : System.Windows.Forms.Form {
		/// <summary>
		/// This separator is placed between the cells of the header and of every row, and both
		/// controls use a monospace font to keep the cells in columns.
		/// </summary>
		const string m_Border = " | ";

		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.ListBox lbRows;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private ObjectColumns m_Columns;
		/// <summary>
		/// Index i here matches aColumns[i] and list row i, and every handler relies on that.
		/// </summary>
		private ObjectColumn[] m_Edited;

		public frmObjectProperties(ObjectColumns aColumns) {
			InitializeComponent();
			m_Columns = aColumns;
			m_Edited = new ObjectColumn[aColumns.Count];
			lblHeader.Text = ObjectColumn.MakeRowLabel(m_Border);
			for (int i=0; i<aColumns.Count; i++) {
				ObjectColumn col = aColumns[i] as ObjectColumn;
				// A fresh ObjectColumn is made for each column, so typing changes only the copy
				// until OK is pressed.
				m_Edited[i] = new ObjectColumn(col.Name, col.Value, col.Type);
				lbRows.Items.Add(m_Edited[i].MakeRow(m_Border));
			}
			// Selecting row 0 raises SelectedIndexChanged, which loads its value into the box.
			// With no columns nothing is selected, and text changes are ignored.
			if (lbRows.Items.Count > 0) lbRows.SelectedIndex = 0;
		}

		/// <summary>
		/// The dialog result is ignored, because btnOK_Click has already written the values by the
		/// time the form closes with OK.
		/// </summary>
		public static void Run(BaseObject aObject) {
			using (frmObjectProperties frm = new frmObjectProperties(aObject.Properties)) {
				frm.ShowDialog();
			}
		}

		/// <summary>
		/// The MIFTypes check of the column's type decides; a type that MIFTypes doesn't name
		/// passes.
		/// </summary>
		public static bool IsValidValue(ObjectColumn aColumn) {
			string type;
			int width, decimals;
			// A column whose type and width can't be read passes unchecked.
			if (!aColumn.GetMIFTypeAndWidth(out type, out width, out decimals)) return true;
			string value = aColumn.Value;
			// The compare ignores case, so "integer" is checked as Integer.
			if (string.Compare(type, MIFTypes.Character, true) == 0) return MIFTypes.IsCharacter(value, width);
			if (string.Compare(type, MIFTypes.Integer, true) == 0) return MIFTypes.IsInteger(value);
			if (string.Compare(type, MIFTypes.SmallInteger, true) == 0) return MIFTypes.IsSmallInteger(value);
			if (string.Compare(type, MIFTypes.Float, true) == 0) return MIFTypes.IsFloat(value);
			if (string.Compare(type, MIFTypes.Decimal, true) == 0) return MIFTypes.IsDecimal(value, width, decimals);
			if (string.Compare(type, MIFTypes.Date, true) == 0) return MIFTypes.IsDate(value);
			if (string.Compare(type, MIFTypes.Logical, true) == 0) return MIFTypes.IsLogical(value);
			return true;
		}

		private void lbRows_SelectedIndexChanged(object sender, EventArgs e) {
			if (lbRows.SelectedIndex < 0) return;
			// Setting Text raises TextChanged, and the equality check there turns it into a no-op.
			txtValue.Text = m_Edited[lbRows.SelectedIndex].Value;
		}

		private void txtValue_TextChanged(object sender, EventArgs e) {
			int i = lbRows.SelectedIndex;
			if (i < 0 || m_Edited[i].Value == txtValue.Text) return;
			m_Edited[i].Value = txtValue.Text;
			lbRows.Items[i] = m_Edited[i].MakeRow(m_Border);
		}

		/// <summary>
		/// A bad value is told by its column, and the form stays open on that row.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e) {
			// The first bad column in index order is the one shown and reported.
			for (int i=0; i<m_Edited.Length; i++) {
				if (IsValidValue(m_Edited[i])) continue;
				lbRows.SelectedIndex = i;
				MessageBox.Show(string.Format("Wrong value for {0} ({1})", m_Edited[i].Name, m_Edited[i].Type));
				return;
			}
			// Nothing is written until every value has passed, so the originals are never left
			// half updated.
			for (int i=0; i<m_Edited.Length; i++) {
				(m_Columns[i] as ObjectColumn).Value = m_Edited[i].Value;
			}
			// btnOK has no DialogResult of its own, so this line is the only place OK closes the
			// form.
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent() {
			this.lblHeader = new System.Windows.Forms.Label();
			this.lbRows = new System.Windows.Forms.ListBox();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			this.lblHeader.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
			this.lblHeader.Location = new System.Drawing.Point(8, 8);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(300, 16);
			this.lblHeader.TabIndex = 0;
			// 
			// lbRows
			// 
			this.lbRows.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
			this.lbRows.Location = new System.Drawing.Point(8, 26);
			this.lbRows.Name = "lbRows";
			this.lbRows.Size = new System.Drawing.Size(300, 150);
			this.lbRows.TabIndex = 1;
			this.lbRows.SelectedIndexChanged += new System.EventHandler(this.lbRows_SelectedIndexChanged);
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(8, 182);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(300, 20);
			this.txtValue.TabIndex = 2;
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(152, 210);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(233, 210);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// frmObjectProperties
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(316, 241);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.lbRows);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmObjectProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Object";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
