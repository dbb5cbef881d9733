/*
 * Edits the four print margins. Load copies MarginLeft, MarginRight, MarginTop and MarginBottom
 * from Settings.Default into spin boxes limited to 0–1000. Save writes them back, persists the
 * settings and closes. Cancel, Escape or closing the window drops the edits. At 100 per inch, 1000
 * is ten inches.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// The margins of the cheque print, in hundredths of an inch, kept in the Margin* settings that
    /// MainForm gives its print document.
    /// </summary>
    public class Form7 : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblLeft;
        private NumericUpDown nudLeft;
        private Label lblRight;
        private NumericUpDown nudRight;
        private Label lblTop;
        private NumericUpDown nudTop;
        private Label lblBottom;
        private NumericUpDown nudBottom;
        private Label lblUnit;
        private Button btnSave;
        private Button btnCancel;

        public Form7()
        {
            InitializeComponent();
        }

        private void Form7_Load(object sender, EventArgs e)
        {
            // A stored margin below 0 or above 1000 makes the Value setter throw, which stops the
            // load.
            nudLeft.Value = Settings.Default.MarginLeft;
            nudRight.Value = Settings.Default.MarginRight;
            nudTop.Value = Settings.Default.MarginTop;
            nudBottom.Value = Settings.Default.MarginBottom;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Settings.Default.MarginLeft = (int)nudLeft.Value;
            Settings.Default.MarginRight = (int)nudRight.Value;
            Settings.Default.MarginTop = (int)nudTop.Value;
            Settings.Default.MarginBottom = (int)nudBottom.Value;
            // Enter also reaches this handler, since btnSave is the AcceptButton.
            Settings.Default.Save();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblLeft = new System.Windows.Forms.Label();
            this.nudLeft = new System.Windows.Forms.NumericUpDown();
            this.lblRight = new System.Windows.Forms.Label();
            this.nudRight = new System.Windows.Forms.NumericUpDown();
            this.lblTop = new System.Windows.Forms.Label();
            this.nudTop = new System.Windows.Forms.NumericUpDown();
            this.lblBottom = new System.Windows.Forms.Label();
            this.nudBottom = new System.Windows.Forms.NumericUpDown();
            this.lblUnit = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBottom)).BeginInit();
            this.SuspendLayout();
            //
            // lblLeft
            //
            this.lblLeft.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblLeft.Location = new System.Drawing.Point(12, 15);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(60, 23);
            this.lblLeft.TabIndex = 0;
            this.lblLeft.Text = "Left:";
            this.lblLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudLeft
            //
            this.nudLeft.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudLeft.Location = new System.Drawing.Point(78, 15);
            this.nudLeft.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudLeft.Name = "nudLeft";
            this.nudLeft.Size = new System.Drawing.Size(70, 23);
            this.nudLeft.TabIndex = 1;
            //
            // lblRight
            //
            this.lblRight.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblRight.Location = new System.Drawing.Point(160, 15);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(60, 23);
            this.lblRight.TabIndex = 2;
            this.lblRight.Text = "Right:";
            this.lblRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudRight
            //
            this.nudRight.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudRight.Location = new System.Drawing.Point(226, 15);
            this.nudRight.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudRight.Name = "nudRight";
            this.nudRight.Size = new System.Drawing.Size(70, 23);
            this.nudRight.TabIndex = 3;
            //
            // lblTop
            //
            this.lblTop.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblTop.Location = new System.Drawing.Point(12, 47);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(60, 23);
            this.lblTop.TabIndex = 4;
            this.lblTop.Text = "Top:";
            this.lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudTop
            //
            this.nudTop.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudTop.Location = new System.Drawing.Point(78, 47);
            this.nudTop.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudTop.Name = "nudTop";
            this.nudTop.Size = new System.Drawing.Size(70, 23);
            this.nudTop.TabIndex = 5;
            //
            // lblBottom
            //
            this.lblBottom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblBottom.Location = new System.Drawing.Point(160, 47);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(60, 23);
            this.lblBottom.TabIndex = 6;
            this.lblBottom.Text = "Bottom:";
            this.lblBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudBottom
            //
            this.nudBottom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudBottom.Location = new System.Drawing.Point(226, 47);
            this.nudBottom.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudBottom.Name = "nudBottom";
            this.nudBottom.Size = new System.Drawing.Size(70, 23);
            this.nudBottom.TabIndex = 7;
            //
            // lblUnit
            //
            this.lblUnit.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblUnit.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblUnit.Location = new System.Drawing.Point(12, 78);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(284, 20);
            this.lblUnit.TabIndex = 8;
            this.lblUnit.Text = "In hundredths of an inch (100 = 1 inch).";
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(120, 106);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 28);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Location = new System.Drawing.Point(211, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 28);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // Form7
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(308, 146);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.nudLeft);
            this.Controls.Add(this.lblRight);
            this.Controls.Add(this.nudRight);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.nudTop);
            this.Controls.Add(this.lblBottom);
            this.Controls.Add(this.nudBottom);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form7";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Margins";
            this.Load += new System.EventHandler(this.Form7_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBottom)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
