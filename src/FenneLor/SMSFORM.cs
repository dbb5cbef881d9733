/*
 * Builds a cheque message from MainForm's values when the form loads and lets the user edit it and
 * type a mobile number. On Send, both go to an SMSManager made from the saved gateway settings,
 * and whatever it returns is shown in the answer label. Enter also triggers Send.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// Sends an SMS about the cheque on the main window (bank, number, date, payee) to the number
    /// typed, through the SMS gateway in the settings, and shows the gateway's answer.
    /// </summary>
    public class SMSFORM : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblNumber;
        private System.Windows.Forms.TextBox txtNumber;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lblAnswer;

        public SMSFORM()
        {
            InitializeComponent();
        }

        private void SMSFORM_Load(object sender, EventArgs e)
        {
            // The values are read only once, at load, so later changes on the main window appear
            // only when the form is opened again; the text as edited by the user is what gets
            // sent.
            txtMessage.Text = "Cheque No. " + MainForm.ChequeNo + " of " + MainForm.BankName +
                " dated " + MainForm.ChequeDate + " has been issued to " + MainForm.Payee + ".";
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // A number made only of spaces counts as empty, and the trimmed number is what is
            // passed on.
            if (txtNumber.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the mobile number to send the SMS to.", "Send SMS",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Cursor = Cursors.WaitCursor;
            // A new manager is built on every click from the current settings, so changed gateway
            // settings take effect at the next send.
            SMSManager sms = new SMSManager(Settings.Default.SmsApiUrl, Settings.Default.SmsEmail,
                Settings.Default.SmsKey, Settings.Default.SmsMask);
            // SendSMS returns the gateway's answer, or the error text when the post failed.
            lblAnswer.Text = sms.SendSMS(txtNumber.Text.Trim(), txtMessage.Text);
            Cursor = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblNumber = new System.Windows.Forms.Label();
            this.txtNumber = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.lblAnswer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblNumber
            //
            this.lblNumber.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblNumber.Location = new System.Drawing.Point(12, 15);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.Size = new System.Drawing.Size(100, 20);
            this.lblNumber.TabIndex = 0;
            this.lblNumber.Text = "Mobile number:";
            //
            // txtNumber
            //
            this.txtNumber.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtNumber.Location = new System.Drawing.Point(118, 12);
            this.txtNumber.Name = "txtNumber";
            this.txtNumber.Size = new System.Drawing.Size(270, 23);
            this.txtNumber.TabIndex = 1;
            //
            // lblMessage
            //
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblMessage.Location = new System.Drawing.Point(12, 47);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(100, 20);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "Message:";
            //
            // txtMessage
            //
            this.txtMessage.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtMessage.Location = new System.Drawing.Point(118, 44);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(270, 90);
            this.txtMessage.TabIndex = 3;
            //
            // btnSend
            //
            this.btnSend.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnSend.Location = new System.Drawing.Point(298, 144);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(90, 30);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            //
            // lblAnswer
            //
            this.lblAnswer.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            this.lblAnswer.Location = new System.Drawing.Point(12, 182);
            this.lblAnswer.Name = "lblAnswer";
            this.lblAnswer.Size = new System.Drawing.Size(376, 40);
            this.lblAnswer.TabIndex = 5;
            //
            // SMSFORM
            //
            this.AcceptButton = this.btnSend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 230);
            this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.txtNumber);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.lblAnswer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SMSFORM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send SMS";
            this.Load += new System.EventHandler(this.SMSFORM_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
