namespace MIFFile {
    partial class frmMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.endOperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.odMIF = new System.Windows.Forms.OpenFileDialog();
            this.sdMIF = new System.Windows.Forms.SaveFileDialog();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.btnNone = new System.Windows.Forms.Button();
            this.btnRegion = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnPLine = new System.Windows.Forms.Button();
            this.btnMove = new System.Windows.Forms.Button();
            this.btnLine = new System.Windows.Forms.Button();
            this.btnPoint = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.pnlStyles = new System.Windows.Forms.Panel();
            this.pnlSym = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSymbolSize = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFillColor = new System.Windows.Forms.Button();
            this.btnBorderColor = new System.Windows.Forms.Button();
            this.cbLineWidth = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbMain = new System.Windows.Forms.PictureBox();
            this.timerSIOPool = new System.Windows.Forms.Timer(this.components);
            this.btnDraw = new System.Windows.Forms.Button();
            this.btnGPS = new System.Windows.Forms.Button();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.pnlGPS = new System.Windows.Forms.Panel();
            this.timerGetGPSDATA = new System.Windows.Forms.Timer(this.components);
            this.msMain.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.pnlControl.SuspendLayout();
            this.pnlStyles.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).BeginInit();
            this.pnlAction.SuspendLayout();
            this.pnlGPS.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.msMain.Size = new System.Drawing.Size(374, 24);
            this.msMain.TabIndex = 0;
            this.msMain.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.endOperToolStripMenuItem,
            this.undoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(161, 92);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // propToolStripMenuItem
            // 
            this.propToolStripMenuItem.Name = "propToolStripMenuItem";
            this.propToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.propToolStripMenuItem.Text = "Info/Edit object";
            this.propToolStripMenuItem.Click += new System.EventHandler(this.propToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.deleteToolStripMenuItem.Text = "Delete object";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // endOperToolStripMenuItem
            // 
            this.endOperToolStripMenuItem.Name = "endOperToolStripMenuItem";
            this.endOperToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.endOperToolStripMenuItem.Text = "End object";
            this.endOperToolStripMenuItem.Click += new System.EventHandler(this.endOperToolStripMenuItem_Click);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.undoToolStripMenuItem.Text = "Undo object";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click_1);
            // 
            // odMIF
            // 
            this.odMIF.FileName = "openFileDialog1";
            // 
            // pnlControl
            // 
            this.pnlControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlControl.Controls.Add(this.btnNone);
            this.pnlControl.Controls.Add(this.btnRegion);
            this.pnlControl.Controls.Add(this.btnSelect);
            this.pnlControl.Controls.Add(this.btnPLine);
            this.pnlControl.Controls.Add(this.btnMove);
            this.pnlControl.Controls.Add(this.btnLine);
            this.pnlControl.Controls.Add(this.btnPoint);
            this.pnlControl.Controls.Add(this.btnZoomOut);
            this.pnlControl.Controls.Add(this.btnZoomIn);
            this.pnlControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlControl.Location = new System.Drawing.Point(0, 24);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(374, 44);
            this.pnlControl.TabIndex = 14;
            // 
            // btnNone
            // 
            this.btnNone.Location = new System.Drawing.Point(297, 1);
            this.btnNone.Name = "btnNone";
            this.btnNone.Size = new System.Drawing.Size(75, 21);
            this.btnNone.TabIndex = 12;
            this.btnNone.Text = "btnNone";
            this.btnNone.UseVisualStyleBackColor = true;
            this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
            // 
            // btnRegion
            // 
            this.btnRegion.Location = new System.Drawing.Point(223, 21);
            this.btnRegion.Name = "btnRegion";
            this.btnRegion.Size = new System.Drawing.Size(75, 21);
            this.btnRegion.TabIndex = 11;
            this.btnRegion.Text = "btnRegion";
            this.btnRegion.UseVisualStyleBackColor = true;
            this.btnRegion.Click += new System.EventHandler(this.btnRegion_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(223, 1);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 21);
            this.btnSelect.TabIndex = 7;
            this.btnSelect.Text = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnPLine
            // 
            this.btnPLine.Location = new System.Drawing.Point(149, 21);
            this.btnPLine.Name = "btnPLine";
            this.btnPLine.Size = new System.Drawing.Size(75, 21);
            this.btnPLine.TabIndex = 10;
            this.btnPLine.Text = "btnPLine";
            this.btnPLine.UseVisualStyleBackColor = true;
            this.btnPLine.Click += new System.EventHandler(this.btnPLine_Click);
            // 
            // btnMove
            // 
            this.btnMove.Location = new System.Drawing.Point(149, 1);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new System.Drawing.Size(75, 21);
            this.btnMove.TabIndex = 6;
            this.btnMove.Text = "btnMove";
            this.btnMove.UseVisualStyleBackColor = true;
            this.btnMove.Click += new System.EventHandler(this.btnMove_Click);
            // 
            // btnLine
            // 
            this.btnLine.Location = new System.Drawing.Point(75, 21);
            this.btnLine.Name = "btnLine";
            this.btnLine.Size = new System.Drawing.Size(75, 21);
            this.btnLine.TabIndex = 9;
            this.btnLine.Text = "btnLine";
            this.btnLine.UseVisualStyleBackColor = true;
            this.btnLine.Click += new System.EventHandler(this.btnLine_Click);
            // 
            // btnPoint
            // 
            this.btnPoint.Location = new System.Drawing.Point(1, 21);
            this.btnPoint.Name = "btnPoint";
            this.btnPoint.Size = new System.Drawing.Size(75, 21);
            this.btnPoint.TabIndex = 8;
            this.btnPoint.Text = "btnPoint";
            this.btnPoint.UseVisualStyleBackColor = true;
            this.btnPoint.Click += new System.EventHandler(this.btnPoint_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Location = new System.Drawing.Point(75, 1);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(75, 21);
            this.btnZoomOut.TabIndex = 5;
            this.btnZoomOut.Text = "btnZoomOut";
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Location = new System.Drawing.Point(1, 1);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(75, 21);
            this.btnZoomIn.TabIndex = 4;
            this.btnZoomIn.Text = "btnZoomIn";
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // pnlStyles
            // 
            this.pnlStyles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStyles.Controls.Add(this.pnlSym);
            this.pnlStyles.Controls.Add(this.label1);
            this.pnlStyles.Controls.Add(this.cbSymbolSize);
            this.pnlStyles.Controls.Add(this.label4);
            this.pnlStyles.Controls.Add(this.label2);
            this.pnlStyles.Controls.Add(this.btnFillColor);
            this.pnlStyles.Controls.Add(this.btnBorderColor);
            this.pnlStyles.Controls.Add(this.cbLineWidth);
            this.pnlStyles.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlStyles.Location = new System.Drawing.Point(0, 0);
            this.pnlStyles.Name = "pnlStyles";
            this.pnlStyles.Size = new System.Drawing.Size(299, 48);
            this.pnlStyles.TabIndex = 15;
            // 
            // pnlSym
            // 
            this.pnlSym.Location = new System.Drawing.Point(3, 16);
            this.pnlSym.Name = "pnlSym";
            this.pnlSym.Size = new System.Drawing.Size(21, 21);
            this.pnlSym.TabIndex = 19;
            this.pnlSym.Click += new System.EventHandler(this.pnlSym_Click);
            this.pnlSym.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSym_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Symbol";
            // 
            // cbSymbolSize
            // 
            this.cbSymbolSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbSymbolSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSymbolSize.FormattingEnabled = true;
            this.cbSymbolSize.Location = new System.Drawing.Point(43, 15);
            this.cbSymbolSize.Name = "cbSymbolSize";
            this.cbSymbolSize.Size = new System.Drawing.Size(47, 21);
            this.cbSymbolSize.TabIndex = 1;
            this.cbSymbolSize.SelectedIndexChanged += new System.EventHandler(this.cbSymbolSize_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(89, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Line width";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Size";
            // 
            // btnFillColor
            // 
            this.btnFillColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFillColor.Location = new System.Drawing.Point(237, 15);
            this.btnFillColor.Name = "btnFillColor";
            this.btnFillColor.Size = new System.Drawing.Size(49, 21);
            this.btnFillColor.TabIndex = 4;
            this.btnFillColor.Text = "Fill";
            this.btnFillColor.UseVisualStyleBackColor = true;
            this.btnFillColor.Click += new System.EventHandler(this.btnFillColor_Click);
            // 
            // btnBorderColor
            // 
            this.btnBorderColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBorderColor.Location = new System.Drawing.Point(186, 15);
            this.btnBorderColor.Name = "btnBorderColor";
            this.btnBorderColor.Size = new System.Drawing.Size(49, 21);
            this.btnBorderColor.TabIndex = 3;
            this.btnBorderColor.Text = "Border";
            this.btnBorderColor.UseVisualStyleBackColor = true;
            this.btnBorderColor.Click += new System.EventHandler(this.btnBorderColor_Click);
            // 
            // cbLineWidth
            // 
            this.cbLineWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbLineWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLineWidth.FormattingEnabled = true;
            this.cbLineWidth.Location = new System.Drawing.Point(92, 15);
            this.cbLineWidth.Name = "cbLineWidth";
            this.cbLineWidth.Size = new System.Drawing.Size(92, 21);
            this.cbLineWidth.TabIndex = 2;
            this.cbLineWidth.SelectedIndexChanged += new System.EventHandler(this.cbLineWidth_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 463);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(374, 19);
            this.panel1.TabIndex = 17;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(372, 17);
            this.lblStatus.TabIndex = 0;
            // 
            // pbMain
            // 
            this.pbMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pbMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbMain.ContextMenuStrip = this.contextMenuStrip1;
            this.pbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbMain.Location = new System.Drawing.Point(0, 116);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(374, 347);
            this.pbMain.TabIndex = 18;
            this.pbMain.TabStop = false;
            this.pbMain.DoubleClick += new System.EventHandler(this.pbMain_DoubleClick);
            this.pbMain.Click += new System.EventHandler(this.pbMain_Click);
            this.pbMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbMain_MouseDown);
            this.pbMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbMain_MouseMove);
            // 
            // timerSIOPool
            // 
            this.timerSIOPool.Tick += new System.EventHandler(this.timerSIOPool_Tick);
            // 
            // btnDraw
            // 
            this.btnDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDraw.Location = new System.Drawing.Point(14, 24);
            this.btnDraw.Name = "btnDraw";
            this.btnDraw.Size = new System.Drawing.Size(49, 21);
            this.btnDraw.TabIndex = 22;
            this.btnDraw.Text = "Draw";
            this.btnDraw.UseVisualStyleBackColor = true;
            this.btnDraw.Click += new System.EventHandler(this.btnDraw_Click);
            // 
            // btnGPS
            // 
            this.btnGPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGPS.Location = new System.Drawing.Point(14, 3);
            this.btnGPS.Name = "btnGPS";
            this.btnGPS.Size = new System.Drawing.Size(49, 21);
            this.btnGPS.TabIndex = 21;
            this.btnGPS.Text = "GPS";
            this.btnGPS.UseVisualStyleBackColor = true;
            this.btnGPS.Click += new System.EventHandler(this.btnGPS_Click);
            // 
            // pnlAction
            // 
            this.pnlAction.Controls.Add(this.pnlGPS);
            this.pnlAction.Controls.Add(this.pnlStyles);
            this.pnlAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAction.Location = new System.Drawing.Point(0, 68);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(374, 48);
            this.pnlAction.TabIndex = 19;
            // 
            // pnlGPS
            // 
            this.pnlGPS.Controls.Add(this.btnGPS);
            this.pnlGPS.Controls.Add(this.btnDraw);
            this.pnlGPS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGPS.Location = new System.Drawing.Point(299, 0);
            this.pnlGPS.Name = "pnlGPS";
            this.pnlGPS.Size = new System.Drawing.Size(75, 48);
            this.pnlGPS.TabIndex = 23;
            // 
            // timerGetGPSDATA
            // 
            this.timerGetGPSDATA.Interval = 1000;
            this.timerGetGPSDATA.Tick += new System.EventHandler(this.timerGetGPSDATA_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 482);
            this.Controls.Add(this.pbMain);
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.msMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MainMenuStrip = this.msMain;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmMain";
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.pnlControl.ResumeLayout(false);
            this.pnlStyles.ResumeLayout(false);
            this.pnlStyles.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbMain)).EndInit();
            this.pnlAction.ResumeLayout(false);
            this.pnlGPS.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
