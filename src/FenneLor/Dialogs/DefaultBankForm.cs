/*
 * Lists the non-empty myValue entries of the bank table from
 * GroupedDropDownList.clsBanksList.mGenBanksList in a drop-down and preselects the one stored in
 * the DefaultBank setting. Save writes the chosen name back and closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// Set My Default Bank: keeps the display name of the bank MainForm selects when it opens in
    /// the DefaultBank setting.
    /// </summary>
    public class DefaultBankForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblBank;
        private ComboBox cmbBank;
        private Button btnSave;
        private Button btnClose;

        public DefaultBankForm()
        {
            InitializeComponent();
        }

        private void DefaultBankForm_Load(object sender, EventArgs e)
        {
            foreach (DataRow row in GroupedDropDownList.clsBanksList.mGenBanksList().Rows)
            {
                string bankName = row["myValue"].ToString();
                // Blank names are skipped, so they can't be chosen or saved.
                if (!string.IsNullOrEmpty(bankName))
                    cmbBank.Items.Add(bankName);
            }
            // If the stored name is not among the items, nothing is selected and Save asks for a
            // bank.
            cmbBank.SelectedItem = Settings.Default.DefaultBank;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cmbBank.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a bank.", "Select Bank", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Settings.Default.DefaultBank = cmbBank.Text;
            // Save persists the user setting; without it the choice would last only this run.
            Settings.Default.Save();
            Close();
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
            this.lblBank = new System.Windows.Forms.Label();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblBank
            //
            this.lblBank.Location = new System.Drawing.Point(12, 15);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(90, 20);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "Default Bank:";
            //
            // cmbBank
            //
            this.cmbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBank.Location = new System.Drawing.Point(108, 12);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(300, 21);
            this.cmbBank.TabIndex = 1;
            //
            // btnSave
            //
            this.btnSave.Location = new System.Drawing.Point(222, 45);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 28);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(318, 45);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // DefaultBankForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(424, 88);
            this.Controls.Add(this.lblBank);
            this.Controls.Add(this.cmbBank);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultBankForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set My Default Bank";
            this.Load += new System.EventHandler(this.DefaultBankForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
