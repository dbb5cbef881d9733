/*
 * Edits three print-style strings kept in the application settings. The text boxes are filled from
 * the settings on load, and Save writes all three back, persists them and closes the form. Cancel
 * and Escape close it without writing anything.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// The cheque's print style that MainForm puts into ChequeData: the text printed before and
    /// after the amount, and the text printed before the bearer's cross.
    /// </summary>
    public class StyleForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblPrefix;
        private TextBox txtPrefix;
        private Label lblSuffix;
        private TextBox txtSuffix;
        private Label lblCross;
        private TextBox txtCross;
        private Button btnSave;
        private Button btnCancel;

        public StyleForm()
        {
            InitializeComponent();
        }

        private void StyleForm_Load(object sender, EventArgs e)
        {
            // Filled on every load, so edits left unsaved at an earlier opening are discarded.
            txtPrefix.Text = Settings.Default.AmountPrefix;
            txtSuffix.Text = Settings.Default.AmountSuffix;
            txtCross.Text = Settings.Default.CrossString;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Settings.Default.AmountPrefix = txtPrefix.Text;
            Settings.Default.AmountSuffix = txtSuffix.Text;
            Settings.Default.CrossString = txtCross.Text;
            // Without this call the new values last only until the program exits.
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
            this.lblPrefix = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.lblSuffix = new System.Windows.Forms.Label();
            this.txtSuffix = new System.Windows.Forms.TextBox();
            this.lblCross = new System.Windows.Forms.Label();
            this.txtCross = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblPrefix
            //
            this.lblPrefix.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPrefix.Location = new System.Drawing.Point(12, 15);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Size = new System.Drawing.Size(110, 23);
            this.lblPrefix.TabIndex = 0;
            this.lblPrefix.Text = "Amount prefix:";
            this.lblPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtPrefix
            //
            this.txtPrefix.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtPrefix.Location = new System.Drawing.Point(128, 15);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(160, 23);
            this.txtPrefix.TabIndex = 1;
            //
            // lblSuffix
            //
            this.lblSuffix.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblSuffix.Location = new System.Drawing.Point(12, 47);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(110, 23);
            this.lblSuffix.TabIndex = 2;
            this.lblSuffix.Text = "Amount suffix:";
            this.lblSuffix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtSuffix
            //
            this.txtSuffix.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtSuffix.Location = new System.Drawing.Point(128, 47);
            this.txtSuffix.Name = "txtSuffix";
            this.txtSuffix.Size = new System.Drawing.Size(160, 23);
            this.txtSuffix.TabIndex = 3;
            //
            // lblCross
            //
            this.lblCross.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblCross.Location = new System.Drawing.Point(12, 79);
            this.lblCross.Name = "lblCross";
            this.lblCross.Size = new System.Drawing.Size(110, 23);
            this.lblCross.TabIndex = 4;
            this.lblCross.Text = "Before the cross:";
            this.lblCross.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtCross
            //
            this.txtCross.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtCross.Location = new System.Drawing.Point(128, 79);
            this.txtCross.Name = "txtCross";
            this.txtCross.Size = new System.Drawing.Size(160, 23);
            this.txtCross.TabIndex = 5;
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(112, 116);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 28);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Location = new System.Drawing.Point(203, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // StyleForm
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 156);
            this.Controls.Add(this.lblPrefix);
            this.Controls.Add(this.txtPrefix);
            this.Controls.Add(this.lblSuffix);
            this.Controls.Add(this.txtSuffix);
            this.Controls.Add(this.lblCross);
            this.Controls.Add(this.txtCross);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StyleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cheque Style";
            this.Load += new System.EventHandler(this.StyleForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
