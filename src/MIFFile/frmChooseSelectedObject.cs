/*
 * Run turns a list of candidate objects into one choice: an empty list or a single object returns
 * at once, and otherwise the dialog gets one row per object in list order. A row's index is
 * therefore also the object's index in the list. OK, Enter or a double-click on a row closes the
 * dialog with OK.
 */
namespace MIFFile {
	using System;
	using System.Collections;
	using System.Windows.Forms;

	using MIF.Primitives;

	/// <summary>
	/// Lets the user pick one of the objects that lie within the click's tolerance.
	/// </summary>
	public class frmChooseSelectedObject : System.Windows.Forms.Form {
		private System.Windows.Forms.ListBox lbObjects;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmChooseSelectedObject() {
			InitializeComponent();
		}

		/// <summary>
		/// No candidate gives false. One is taken without a window; among several the user picks
		/// one, and Cancel gives false.
		/// </summary>
		public static bool Run(ArrayList aObjects, ref object aSelected) {
			if (aObjects.Count == 0) return false;
			if (aObjects.Count == 1) {
				aSelected = aObjects[0];
				return true;
			}
			using (frmChooseSelectedObject frm = new frmChooseSelectedObject()) {
				// Every element must be a BaseObject, or the cast in the loop throws.
				foreach (BaseObject obj in aObjects) {
					// A point at 23.32, 42.69 would read "MIFPoint (23.32, 42.69) - (23.32,
					// 42.69)".
					frm.lbObjects.Items.Add(string.Format("{0} ({1}, {2}) - ({3}, {4})", obj.GetType().Name, obj.MinX, obj.MinY, obj.MaxX, obj.MaxY));
				}
				// Row 0 is preselected, so OK without a click takes the first object.
				frm.lbObjects.SelectedIndex = 0;
				if (frm.ShowDialog() != DialogResult.OK) return false;
				aSelected = aObjects[frm.lbObjects.SelectedIndex];
				return true;
			}
		}

		private void lbObjects_DoubleClick(object sender, EventArgs e) {
			if (lbObjects.SelectedIndex < 0) return;
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent() {
			this.lbObjects = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbObjects
			// 
			this.lbObjects.Location = new System.Drawing.Point(8, 8);
			this.lbObjects.Name = "lbObjects";
			this.lbObjects.Size = new System.Drawing.Size(360, 108);
			this.lbObjects.TabIndex = 0;
			this.lbObjects.DoubleClick += new System.EventHandler(this.lbObjects_DoubleClick);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(212, 124);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(293, 124);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frmChooseSelectedObject
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 155);
			this.Controls.Add(this.lbObjects);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmChooseSelectedObject";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose object";
			this.ResumeLayout(false);
		}
	}
}
