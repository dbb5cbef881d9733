/*
 * Paints a label that draws NewText rotated by RotateAngle degrees, pivoting on the control's
 * centre, in its ForeColor and Font, then runs the normal label painting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenneLor
{
    class RotatedLabel : System.Windows.Forms.Label
    {
        public int RotateAngle { get; set; }
        public string NewText { get; set; }
       

        protected override void OnPaint(PaintEventArgs e)
        {
            Brush brush = new SolidBrush(this.ForeColor);
            // The origin moves to the centre before rotating so the text turns about that point; a
            // 100×40 label starts the string at (50, 20).
            e.Graphics.TranslateTransform(this.Width / 2, this.Height / 2);
            e.Graphics.RotateTransform(RotateAngle);
            e.Graphics.DrawString(NewText, this.Font, brush, 0, 0);
            brush.Dispose();
            base.OnPaint(e);
        }
        private System.Windows.Forms.Label label1;
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "";
            this.ResumeLayout(false);

        }
    }
}
