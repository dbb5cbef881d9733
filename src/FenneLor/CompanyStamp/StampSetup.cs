/*
 * A dialog that shows the three saved stamp image paths, lets each be replaced through a file
 * dialog and, on Save, writes all three back to the settings. The path boxes are read-only, so
 * Browse is the only way to change a path; Cancel closes without writing anything.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor.CompanyStamp
{
    /// <summary>
    /// Chooses the image files of the three company stamps (StampPath1..3) that StampSelection
    /// and the advanced batch print choose between.
    /// </summary>
    public class StampSetup : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblStamp1;
        private TextBox txtStamp1;
        private Button btnBrowse1;
        private Label lblStamp2;
        private TextBox txtStamp2;
        private Button btnBrowse2;
        private Label lblStamp3;
        private TextBox txtStamp3;
        private Button btnBrowse3;
        private Button btnSave;
        private Button btnCancel;

        public StampSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new array on each read, in the order of the settings keys: index 0 is StampPath1, 1 is
        /// StampPath2, 2 is StampPath3.
        /// </summary>
        private TextBox[] PathBoxes
        {
            get { return new[] { txtStamp1, txtStamp2, txtStamp3 }; }
        }

        private void StampSetup_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; i++)
                PathBoxes[i].Text = (string)Settings.Default["StampPath" + (i + 1)];
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // One handler serves all three Browse buttons; any sender other than the first two
            // buttons fills the third box.
            TextBox target = sender == btnBrowse1 ? txtStamp1 : sender == btnBrowse2 ? txtStamp2 : txtStamp3;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*";
                if (dialog.ShowDialog() == DialogResult.OK)
                    target.Text = dialog.FileName;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 3; i++)
            {
                string n = (i + 1).ToString();
                // All three paths are written back on each save, changed or not.
                Settings.Default["StampPath" + n] = PathBoxes[i].Text;
                // The stamp already chosen for printing follows its new image.
                if ((bool)Settings.Default["Stamp" + n + "Selected"])
                    Settings.Default["SelectedStamp"] = PathBoxes[i].Text;
            }
            // Settings are saved before closing, so the new paths are kept across restarts.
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
            this.lblStamp1 = new System.Windows.Forms.Label();
            this.txtStamp1 = new System.Windows.Forms.TextBox();
            this.btnBrowse1 = new System.Windows.Forms.Button();
            this.lblStamp2 = new System.Windows.Forms.Label();
            this.txtStamp2 = new System.Windows.Forms.TextBox();
            this.btnBrowse2 = new System.Windows.Forms.Button();
            this.lblStamp3 = new System.Windows.Forms.Label();
            this.txtStamp3 = new System.Windows.Forms.TextBox();
            this.btnBrowse3 = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblStamp1
            //
            this.lblStamp1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblStamp1.Location = new System.Drawing.Point(12, 15);
            this.lblStamp1.Name = "lblStamp1";
            this.lblStamp1.Size = new System.Drawing.Size(60, 23);
            this.lblStamp1.TabIndex = 0;
            this.lblStamp1.Text = "Stamp 1:";
            this.lblStamp1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtStamp1
            //
            this.txtStamp1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtStamp1.Location = new System.Drawing.Point(78, 15);
            this.txtStamp1.Name = "txtStamp1";
            this.txtStamp1.ReadOnly = true;
            this.txtStamp1.Size = new System.Drawing.Size(300, 23);
            this.txtStamp1.TabIndex = 1;
            //
            // btnBrowse1
            //
            this.btnBrowse1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBrowse1.Location = new System.Drawing.Point(384, 13);
            this.btnBrowse1.Name = "btnBrowse1";
            this.btnBrowse1.Size = new System.Drawing.Size(85, 27);
            this.btnBrowse1.TabIndex = 2;
            this.btnBrowse1.Text = "Browse...";
            this.btnBrowse1.UseVisualStyleBackColor = true;
            this.btnBrowse1.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblStamp2
            //
            this.lblStamp2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblStamp2.Location = new System.Drawing.Point(12, 48);
            this.lblStamp2.Name = "lblStamp2";
            this.lblStamp2.Size = new System.Drawing.Size(60, 23);
            this.lblStamp2.TabIndex = 3;
            this.lblStamp2.Text = "Stamp 2:";
            this.lblStamp2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtStamp2
            //
            this.txtStamp2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtStamp2.Location = new System.Drawing.Point(78, 48);
            this.txtStamp2.Name = "txtStamp2";
            this.txtStamp2.ReadOnly = true;
            this.txtStamp2.Size = new System.Drawing.Size(300, 23);
            this.txtStamp2.TabIndex = 4;
            //
            // btnBrowse2
            //
            this.btnBrowse2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBrowse2.Location = new System.Drawing.Point(384, 46);
            this.btnBrowse2.Name = "btnBrowse2";
            this.btnBrowse2.Size = new System.Drawing.Size(85, 27);
            this.btnBrowse2.TabIndex = 5;
            this.btnBrowse2.Text = "Browse...";
            this.btnBrowse2.UseVisualStyleBackColor = true;
            this.btnBrowse2.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblStamp3
            //
            this.lblStamp3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblStamp3.Location = new System.Drawing.Point(12, 81);
            this.lblStamp3.Name = "lblStamp3";
            this.lblStamp3.Size = new System.Drawing.Size(60, 23);
            this.lblStamp3.TabIndex = 6;
            this.lblStamp3.Text = "Stamp 3:";
            this.lblStamp3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtStamp3
            //
            this.txtStamp3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtStamp3.Location = new System.Drawing.Point(78, 81);
            this.txtStamp3.Name = "txtStamp3";
            this.txtStamp3.ReadOnly = true;
            this.txtStamp3.Size = new System.Drawing.Size(300, 23);
            this.txtStamp3.TabIndex = 7;
            //
            // btnBrowse3
            //
            this.btnBrowse3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBrowse3.Location = new System.Drawing.Point(384, 79);
            this.btnBrowse3.Name = "btnBrowse3";
            this.btnBrowse3.Size = new System.Drawing.Size(85, 27);
            this.btnBrowse3.TabIndex = 8;
            this.btnBrowse3.Text = "Browse...";
            this.btnBrowse3.UseVisualStyleBackColor = true;
            this.btnBrowse3.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(293, 118);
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
            this.btnCancel.Location = new System.Drawing.Point(384, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 28);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // StampSetup
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(481, 158);
            this.Controls.Add(this.lblStamp1);
            this.Controls.Add(this.txtStamp1);
            this.Controls.Add(this.btnBrowse1);
            this.Controls.Add(this.lblStamp2);
            this.Controls.Add(this.txtStamp2);
            this.Controls.Add(this.btnBrowse2);
            this.Controls.Add(this.lblStamp3);
            this.Controls.Add(this.txtStamp3);
            this.Controls.Add(this.btnBrowse3);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StampSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Company Stamp";
            this.Load += new System.EventHandler(this.StampSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
