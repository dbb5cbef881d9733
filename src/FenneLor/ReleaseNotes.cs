/*
 * Shows a text file kept in the program's folder in a read-only, scrolling text box, loaded once
 * when the form loads, with a Close button that Escape also triggers.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Shows the release notes shipped beside the program (ReleaseNotes.txt).
    /// </summary>
    public class ReleaseNotes : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txtNotes;
        private System.Windows.Forms.Button btnClose;

        public ReleaseNotes()
        {
            InitializeComponent();
        }

        private void ReleaseNotes_Load(object sender, EventArgs e)
        {
            // Built on the program's base directory rather than the working directory, so the file
            // is found however the program was started.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReleaseNotes.txt");
            try
            {
                txtNotes.Text = File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing or locked file, is shown in the box in place of
                // the notes instead of stopping the form.
                txtNotes.Text = "The release notes could not be read from " + path + ": " + ex.Message;
            }
            txtNotes.Select(0, 0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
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
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // txtNotes
            //
            this.txtNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtNotes.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtNotes.Location = new System.Drawing.Point(12, 12);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.ReadOnly = true;
            this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNotes.Size = new System.Drawing.Size(520, 300);
            this.txtNotes.TabIndex = 0;
            //
            // btnClose
            //
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClose.Location = new System.Drawing.Point(442, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 30);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // ReleaseNotes
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(544, 364);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "ReleaseNotes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Release Notes";
            this.Load += new System.EventHandler(this.ReleaseNotes_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
