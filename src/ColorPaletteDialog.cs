using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyUtils.Controls {
  /// <summary>
  /// Modal grid of colour swatches at a screen point: a click on a swatch sets Color and closes
  /// with OK; Escape or closing gives Cancel.
  /// </summary>
  public class ColorPaletteDialog : Form {
    private const int SwatchSize = 20;
    private static readonly int[] Levels = { 0x00, 0x80, 0xC0, 0xFF };
    private Color mColor;

    public Color Color {
      get { return mColor; }
    }

    public ColorPaletteDialog(int aX, int aY) {
      InitializeComponent();
      Location = new Point(aX, aY);
    }

    private void swatch_Click(object sender, EventArgs e) {
      mColor = (sender as Control).BackColor;
      DialogResult = DialogResult.OK;
    }

    protected override bool ProcessDialogKey(Keys keyData) {
      if(keyData == Keys.Escape) {
        DialogResult = DialogResult.Cancel;
        return true;
      }
      return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// One row a red level, and a column for each green and blue level.
    /// </summary>
    private void InitializeComponent() {
      this.SuspendLayout();
      int n = Levels.Length;
      for(int r = 0; r < n; r++) {
        for(int g = 0; g < n; g++) {
          for(int b = 0; b < n; b++) {
            Panel swatch = new Panel();
            swatch.BackColor = Color.FromArgb(Levels[r], Levels[g], Levels[b]);
            swatch.BorderStyle = BorderStyle.FixedSingle;
            swatch.Location = new Point((g * n + b) * SwatchSize, r * SwatchSize);
            swatch.Size = new Size(SwatchSize, SwatchSize);
            swatch.Click += new EventHandler(this.swatch_Click);
            this.Controls.Add(swatch);
          }
        }
      }
      this.ClientSize = new Size(n * n * SwatchSize, n * SwatchSize);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Name = "ColorPaletteDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.Manual;
      this.Text = "Colour";
      this.ResumeLayout(false);
    }
  }
}
