/*
 * Fetches a file from the link passed to the constructor into the user's temporary folder, then
 * runs it. Load names the target after the last segment of the link's path, hooks two WebClient
 * events and starts an asynchronous download. The progress event moves the bar; the completion
 * event disposes the client, reports any error, starts the file and closes the window. The form
 * closes itself on both success and failure.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Downloads the new version from the url the update check read from update.xml, showing the
    /// progress, saves it in the temporary folder and starts it.
    /// </summary>
    public class Download : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar progressBar1;

        private readonly string downloadLink;
        private string savePath;
        private WebClient client;

        public Download(string downloadLink)
        {
            InitializeComponent();
            this.downloadLink = downloadLink;
        }

        private void Download_Load(object sender, EventArgs e)
        {
            Uri uri = new Uri(downloadLink);
            // For a link ending in /files/setup.exe the file is saved as setup.exe in the temp
            // folder; a query string is not part of LocalPath, so it never enters the name.
            savePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(uri.LocalPath));
            lblStatus.Text = "Downloading " + downloadLink;
            client = new WebClient();
            client.DownloadProgressChanged += client_DownloadProgressChanged;
            client.DownloadFileCompleted += client_DownloadFileCompleted;
            client.DownloadFileAsync(uri, savePath);
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, matching the bar's default range.
            progressBar1.Value = e.ProgressPercentage;
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The client is released first, because every path below ends by closing the form.
            client.Dispose();
            if (e.Error != null)
            {
                MessageBox.Show("The update could not be downloaded: " + e.Error.Message, "Download",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            progressBar1.Value = 100;
            lblStatus.Text = "Saved to " + savePath;
            try
            {
                // Process.Start opens the saved file through the shell, so an executable runs and
                // other file types open in their associated program.
                Process.Start(savePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The update was saved to " + savePath + " but could not be started: " + ex.Message,
                    "Download", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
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
            this.lblStatus = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            //
            // lblStatus
            //
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(416, 36);
            this.lblStatus.TabIndex = 0;
            //
            // progressBar1
            //
            this.progressBar1.Location = new System.Drawing.Point(12, 54);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(416, 23);
            this.progressBar1.TabIndex = 1;
            //
            // Download
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 90);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Download";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Downloading Update";
            this.Load += new System.EventHandler(this.Download_Load);
            this.ResumeLayout(false);
        }
    }
}
