/*
 * Shows the four saved image resolutions in spin boxes on load. On Save it writes them back as
 * floats, persists them and closes the form. Cancel and Escape close it without writing anything.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor.Tools
{
    /// <summary>
    /// The resolution the stamp and signature images are printed at (the StampResX/Y and
    /// SignResX/Y that MainForm puts into ChequeData).
    /// </summary>
    public class SetStampForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblStamp;
        private NumericUpDown nudStampX;
        private NumericUpDown nudStampY;
        private Label lblSign;
        private NumericUpDown nudSignX;
        private NumericUpDown nudSignY;
        private Label lblHint;
        private Button btnSave;
        private Button btnCancel;

        public SetStampForm()
        {
            InitializeComponent();
        }

        private void SetStampForm_Load(object sender, EventArgs e)
        {
            // Each spin box accepts 10 to 2400 with one decimal place, so a stored value outside
            // that range makes this assignment throw ArgumentOutOfRangeException.
            nudStampX.Value = (decimal)Settings.Default.StampResX;
            nudStampY.Value = (decimal)Settings.Default.StampResY;
            nudSignX.Value = (decimal)Settings.Default.SignResX;
            nudSignY.Value = (decimal)Settings.Default.SignResY;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Read as dots per inch, a 600-pixel-wide image prints 2 inches wide at 300 and 1 inch
            // wide at 600.
            Settings.Default.StampResX = (float)nudStampX.Value;
            Settings.Default.StampResY = (float)nudStampY.Value;
            Settings.Default.SignResX = (float)nudSignX.Value;
            Settings.Default.SignResY = (float)nudSignY.Value;
            Settings.Default.Save();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit around the spin box setup let Minimum, Maximum and Value be set in
        /// any order without range checks in between.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStamp = new System.Windows.Forms.Label();
            this.nudStampX = new System.Windows.Forms.NumericUpDown();
            this.nudStampY = new System.Windows.Forms.NumericUpDown();
            this.lblSign = new System.Windows.Forms.Label();
            this.nudSignX = new System.Windows.Forms.NumericUpDown();
            this.nudSignY = new System.Windows.Forms.NumericUpDown();
            this.lblHint = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudStampX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStampY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignY)).BeginInit();
            this.SuspendLayout();
            //
            // lblStamp
            //
            this.lblStamp.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblStamp.Location = new System.Drawing.Point(12, 15);
            this.lblStamp.Name = "lblStamp";
            this.lblStamp.Size = new System.Drawing.Size(110, 23);
            this.lblStamp.TabIndex = 0;
            this.lblStamp.Text = "Stamp (X, Y):";
            this.lblStamp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudStampX
            //
            this.nudStampX.DecimalPlaces = 1;
            this.nudStampX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudStampX.Location = new System.Drawing.Point(128, 15);
            this.nudStampX.Maximum = new decimal(new int[] { 2400, 0, 0, 0 });
            this.nudStampX.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudStampX.Name = "nudStampX";
            this.nudStampX.Size = new System.Drawing.Size(75, 23);
            this.nudStampX.TabIndex = 1;
            this.nudStampX.Value = new decimal(new int[] { 300, 0, 0, 0 });
            //
            // nudStampY
            //
            this.nudStampY.DecimalPlaces = 1;
            this.nudStampY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudStampY.Location = new System.Drawing.Point(209, 15);
            this.nudStampY.Maximum = new decimal(new int[] { 2400, 0, 0, 0 });
            this.nudStampY.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudStampY.Name = "nudStampY";
            this.nudStampY.Size = new System.Drawing.Size(75, 23);
            this.nudStampY.TabIndex = 2;
            this.nudStampY.Value = new decimal(new int[] { 300, 0, 0, 0 });
            //
            // lblSign
            //
            this.lblSign.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblSign.Location = new System.Drawing.Point(12, 47);
            this.lblSign.Name = "lblSign";
            this.lblSign.Size = new System.Drawing.Size(110, 23);
            this.lblSign.TabIndex = 3;
            this.lblSign.Text = "Signature (X, Y):";
            this.lblSign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudSignX
            //
            this.nudSignX.DecimalPlaces = 1;
            this.nudSignX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudSignX.Location = new System.Drawing.Point(128, 47);
            this.nudSignX.Maximum = new decimal(new int[] { 2400, 0, 0, 0 });
            this.nudSignX.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSignX.Name = "nudSignX";
            this.nudSignX.Size = new System.Drawing.Size(75, 23);
            this.nudSignX.TabIndex = 4;
            this.nudSignX.Value = new decimal(new int[] { 300, 0, 0, 0 });
            //
            // nudSignY
            //
            this.nudSignY.DecimalPlaces = 1;
            this.nudSignY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudSignY.Location = new System.Drawing.Point(209, 47);
            this.nudSignY.Maximum = new decimal(new int[] { 2400, 0, 0, 0 });
            this.nudSignY.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSignY.Name = "nudSignY";
            this.nudSignY.Size = new System.Drawing.Size(75, 23);
            this.nudSignY.TabIndex = 5;
            this.nudSignY.Value = new decimal(new int[] { 300, 0, 0, 0 });
            //
            // lblHint
            //
            this.lblHint.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblHint.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblHint.Location = new System.Drawing.Point(12, 78);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(272, 20);
            this.lblHint.TabIndex = 6;
            this.lblHint.Text = "Dots per inch: a higher value prints the image smaller.";
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(108, 106);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 28);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Location = new System.Drawing.Point(199, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 28);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // SetStampForm
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(296, 146);
            this.Controls.Add(this.lblStamp);
            this.Controls.Add(this.nudStampX);
            this.Controls.Add(this.nudStampY);
            this.Controls.Add(this.lblSign);
            this.Controls.Add(this.nudSignX);
            this.Controls.Add(this.nudSignY);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetStampForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stamp Resolution";
            this.Load += new System.EventHandler(this.SetStampForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudStampX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStampY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignY)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
