/*
 * Backs up the database by copying it into a folder picked with a folder browser. The folder box
 * is read-only, so Browse is the only way to fill it, and Backup refuses to run while it is empty.
 * A successful copy reports the full target path and closes with DialogResult.OK; a failed one
 * shows the error and leaves the dialog open for another try.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Copies the database file to a folder the user chooses, under a name that carries the date
    /// and time of the copy, so earlier backups in the same folder are kept.
    /// </summary>
    public class BackupForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblFolder;
        private TextBox txtFolder;
        private Button btnBrowse;
        private Button btnBackup;
        private Button btnClose;

        public BackupForm()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    txtFolder.Text = dialog.SelectedPath;
            }
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFolder.Text))
            {
                MessageBox.Show("Please choose a folder for the backup.", "Choose Folder", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // The file name changes once per second, so backups taken in different seconds
                // never overwrite each other.
                string target = Path.Combine(txtFolder.Text, "TranscationRecords_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".sdf");
                // The source name carries no folder, so it is found in the process's current
                // directory; File.Copy without an overwrite flag throws when the target already
                // exists, and the catch below reports that.
                File.Copy("TranscationRecords.sdf", target);
                MessageBox.Show("Backup saved to " + target, "Backup Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Backup failed: " + ex.Message, "Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnBackup = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblFolder
            //
            this.lblFolder.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblFolder.Location = new System.Drawing.Point(12, 9);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(300, 20);
            this.lblFolder.TabIndex = 0;
            this.lblFolder.Text = "Save the backup in:";
            //
            // txtFolder
            //
            this.txtFolder.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtFolder.Location = new System.Drawing.Point(12, 32);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.ReadOnly = true;
            this.txtFolder.Size = new System.Drawing.Size(300, 23);
            this.txtFolder.TabIndex = 1;
            //
            // btnBrowse
            //
            this.btnBrowse.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBrowse.Location = new System.Drawing.Point(318, 30);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(85, 27);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // btnBackup
            //
            this.btnBackup.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnBackup.Location = new System.Drawing.Point(227, 70);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(85, 28);
            this.btnBackup.TabIndex = 3;
            this.btnBackup.Text = "Backup";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClose.Location = new System.Drawing.Point(318, 70);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 28);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            //
            // BackupForm
            //
            this.AcceptButton = this.btnBackup;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(415, 110);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Backup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
