/*
 * Records one answer to the batch prompt in the application settings and closes. Yes and No both
 * go through SaveAnswer, which writes Btn_No and the checkbox state and saves them before closing,
 * so the answer is in Settings once the window is gone.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// Asked between the rows of a batch print. The batch loops read the answer from the settings:
    /// Btn_No true stops the batch, DoNotAsk true prints the remaining rows without asking again.
    /// </summary>
    public class CustomDialog : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblQuestion;
        private CheckBox chkDoNotAsk;
        private Button btnYes;
        private Button btnNo;

        public CustomDialog()
        {
            InitializeComponent();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            SaveAnswer(false);
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            SaveAnswer(true);
        }

        /// <summary>
        /// Closing the window any other way saves nothing, leaving the previous values in place.
        /// </summary>
        private void SaveAnswer(bool stop)
        {
            Settings.Default["Btn_No"] = stop;
            // Saved with either button, so No with the box ticked still stores DoNotAsk true.
            Settings.Default["DoNotAsk"] = chkDoNotAsk.Checked;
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
            this.lblQuestion = new System.Windows.Forms.Label();
            this.chkDoNotAsk = new System.Windows.Forms.CheckBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblQuestion
            //
            this.lblQuestion.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblQuestion.Location = new System.Drawing.Point(12, 12);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(300, 40);
            this.lblQuestion.TabIndex = 0;
            this.lblQuestion.Text = "Do you want to continue printing the next cheque?";
            //
            // chkDoNotAsk
            //
            this.chkDoNotAsk.AutoSize = true;
            this.chkDoNotAsk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.chkDoNotAsk.Location = new System.Drawing.Point(15, 60);
            this.chkDoNotAsk.Name = "chkDoNotAsk";
            this.chkDoNotAsk.Size = new System.Drawing.Size(200, 19);
            this.chkDoNotAsk.TabIndex = 1;
            this.chkDoNotAsk.Text = "Don't ask again for this batch";
            this.chkDoNotAsk.UseVisualStyleBackColor = true;
            //
            // btnYes
            //
            this.btnYes.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnYes.Location = new System.Drawing.Point(136, 92);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(85, 28);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "Yes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            //
            // btnNo
            //
            this.btnNo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnNo.Location = new System.Drawing.Point(227, 92);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(85, 28);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "No";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            //
            // CustomDialog
            //
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 132);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.chkDoNotAsk);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Batch Printing";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
