/*
 * Lets the user pick a bank and edit its two flip offsets, stored in Settings.Default under the
 * template's SettingsPrefix plus "_Flip_X" or "_Flip_Y". Load fills the list from
 * ChequeTemplateRegistry and selects the first entry, which raises SelectedIndexChanged and loads
 * that bank's values. Save writes both values, persists all settings and shows a status line,
 * which the next selection clears. Closing drops unsaved edits.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FenneLor.ChequeSystem;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// Edits, per bank, the millimetre offsets &lt;prefix&gt;_Flip_X and _Flip_Y that MainForm's
    /// printDocument2_PrintPage adds to the back-of-cheque lines.
    /// </summary>
    public class FlipAdjustment : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblBank;
        private ComboBox cmbBank;
        private Label lblX;
        private NumericUpDown nudX;
        private Label lblY;
        private NumericUpDown nudY;
        private Label lblStatus;
        private Button btnSave;
        private Button btnClose;

        public FlipAdjustment()
        {
            InitializeComponent();
        }

        private void FlipAdjustment_Load(object sender, EventArgs e)
        {
            // BankId order is the order of MainForm's flip bank list and GetBankPrefix(int).
            foreach (ChequeTemplate template in ChequeTemplateRegistry.GetAll().OrderBy(t => t.BankId))
                cmbBank.Items.Add(template.DisplayName);
            // With no templates registered the list is empty and this assignment throws, so at
            // least one template is required.
            cmbBank.SelectedIndex = 0;
        }

        private string SelectedPrefix
        {
            // Looks up the template by the shown display name. For a prefix P the keys become
            // P_Flip_X and P_Flip_Y.
            get { return ChequeTemplateRegistry.GetByDisplayName(cmbBank.SelectedItem.ToString()).SettingsPrefix; }
        }

        private void cmbBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbBank.SelectedIndex < 0) return;
            // The settings must hold ints. Both spin boxes span -100 to 100, and a stored value
            // outside that range makes the Value setter throw.
            nudX.Value = (int)Settings.Default[SelectedPrefix + "_Flip_X"];
            nudY.Value = (int)Settings.Default[SelectedPrefix + "_Flip_Y"];
            lblStatus.Text = "";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Settings.Default[SelectedPrefix + "_Flip_X"] = (int)nudX.Value;
            Settings.Default[SelectedPrefix + "_Flip_Y"] = (int)nudY.Value;
            // Save persists every changed setting, not only these two.
            Settings.Default.Save();
            lblStatus.Text = "Saved for " + cmbBank.SelectedItem;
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
            this.lblX = new System.Windows.Forms.Label();
            this.nudX = new System.Windows.Forms.NumericUpDown();
            this.lblY = new System.Windows.Forms.Label();
            this.nudY = new System.Windows.Forms.NumericUpDown();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).BeginInit();
            this.SuspendLayout();
            //
            // lblBank
            //
            this.lblBank.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblBank.Location = new System.Drawing.Point(12, 15);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(80, 23);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "Bank:";
            this.lblBank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cmbBank
            //
            this.cmbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBank.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbBank.Location = new System.Drawing.Point(98, 15);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(250, 23);
            this.cmbBank.TabIndex = 1;
            this.cmbBank.SelectedIndexChanged += new System.EventHandler(this.cmbBank_SelectedIndexChanged);
            //
            // lblX
            //
            this.lblX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblX.Location = new System.Drawing.Point(12, 50);
            this.lblX.Name = "lblX";
            this.lblX.Size = new System.Drawing.Size(80, 23);
            this.lblX.TabIndex = 2;
            this.lblX.Text = "X (mm):";
            this.lblX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudX
            //
            this.nudX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudX.Location = new System.Drawing.Point(98, 50);
            this.nudX.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudX.Name = "nudX";
            this.nudX.Size = new System.Drawing.Size(70, 23);
            this.nudX.TabIndex = 3;
            //
            // lblY
            //
            this.lblY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblY.Location = new System.Drawing.Point(184, 50);
            this.lblY.Name = "lblY";
            this.lblY.Size = new System.Drawing.Size(70, 23);
            this.lblY.TabIndex = 4;
            this.lblY.Text = "Y (mm):";
            this.lblY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // nudY
            //
            this.nudY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudY.Location = new System.Drawing.Point(260, 50);
            this.nudY.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudY.Name = "nudY";
            this.nudY.Size = new System.Drawing.Size(70, 23);
            this.nudY.TabIndex = 5;
            //
            // lblStatus
            //
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.lblStatus.Location = new System.Drawing.Point(12, 82);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(336, 20);
            this.lblStatus.TabIndex = 6;
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(172, 108);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 28);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClose.Location = new System.Drawing.Point(263, 108);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(85, 28);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            //
            // FlipAdjustment
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(360, 148);
            this.Controls.Add(this.lblBank);
            this.Controls.Add(this.cmbBank);
            this.Controls.Add(this.lblX);
            this.Controls.Add(this.nudX);
            this.Controls.Add(this.lblY);
            this.Controls.Add(this.nudY);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlipAdjustment";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flip Cheque Adjustment";
            this.Load += new System.EventHandler(this.FlipAdjustment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudY)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
