/*
 * Shows the boolean "locale" setting as one check box. Load reads it, Save stores the check state,
 * persists it and closes, and Cancel or Escape leaves it unchanged.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// Sets the "locale" setting that MainForm.NumberToWords reads when it writes the amount in
    /// words.
    /// </summary>
    public class Locale : Form
    {
        private System.ComponentModel.IContainer components = null;

        private CheckBox chkLocale;
        private Button btnSave;
        private Button btnCancel;

        public Locale()
        {
            InitializeComponent();
        }

        private void Locale_Load(object sender, EventArgs e)
        {
            // The unboxing cast needs the setting to hold a bool, or it throws
            // InvalidCastException.
            chkLocale.Checked = (bool)Settings.Default["locale"];
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Settings.Default["locale"] = chkLocale.Checked;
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
            this.chkLocale = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // chkLocale
            //
            this.chkLocale.AutoSize = true;
            this.chkLocale.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.chkLocale.Location = new System.Drawing.Point(15, 15);
            this.chkLocale.Name = "chkLocale";
            this.chkLocale.Size = new System.Drawing.Size(230, 19);
            this.chkLocale.TabIndex = 0;
            this.chkLocale.Text = "Use the locale for the amount in words";
            this.chkLocale.UseVisualStyleBackColor = true;
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(116, 50);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 28);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Location = new System.Drawing.Point(207, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // Locale
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(304, 90);
            this.Controls.Add(this.chkLocale);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Locale";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Locale";
            this.Load += new System.EventHandler(this.Locale_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
