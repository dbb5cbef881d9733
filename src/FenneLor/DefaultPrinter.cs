/*
 * Lets the user pick one installed printer and stores its name in the DefaultPrinterName setting.
 * Load lists the names from PrinterSettings.InstalledPrinters and preselects the stored one; Save
 * writes the selection and saves the settings, while Cancel closes through its DialogResult
 * without writing anything.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor
{
    /// <summary>
    /// Chooses, among the installed printers, the one the program prints to. The name is kept in
    /// DefaultPrinterName, which MainForm's PerformRefresh gives its print documents.
    /// </summary>
    public class DefaultPrinter : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblPrinters;
        private ListBox lstPrinters;
        private Button btnSave;
        private Button btnCancel;

        public DefaultPrinter()
        {
            InitializeComponent();
        }

        private void DefaultPrinter_Load(object sender, EventArgs e)
        {
            foreach (string printer in PrinterSettings.InstalledPrinters)
                lstPrinters.Items.Add(printer);

            // An empty setting means the system's default printer, which is then the one shown
            // as chosen.
            string current = Settings.Default.DefaultPrinterName;
            if (string.IsNullOrEmpty(current))
                current = new PrinterSettings().PrinterName;
            // A name that is not in the list, such as a printer since removed, leaves nothing
            // selected, so Save then asks for a choice.
            lstPrinters.SelectedItem = current;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is selected when no printer is installed or the stored name matched none of
            // the listed ones.
            if (lstPrinters.SelectedItem == null)
            {
                MessageBox.Show("Please select a printer.", "Select Printer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Settings.Default.DefaultPrinterName = lstPrinters.SelectedItem.ToString();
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
            this.lblPrinters = new System.Windows.Forms.Label();
            this.lstPrinters = new System.Windows.Forms.ListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblPrinters
            //
            this.lblPrinters.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPrinters.Location = new System.Drawing.Point(12, 9);
            this.lblPrinters.Name = "lblPrinters";
            this.lblPrinters.Size = new System.Drawing.Size(300, 20);
            this.lblPrinters.TabIndex = 0;
            this.lblPrinters.Text = "Print cheques to:";
            //
            // lstPrinters
            //
            this.lstPrinters.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lstPrinters.IntegralHeight = false;
            this.lstPrinters.Location = new System.Drawing.Point(12, 32);
            this.lstPrinters.Name = "lstPrinters";
            this.lstPrinters.Size = new System.Drawing.Size(300, 140);
            this.lstPrinters.TabIndex = 1;
            //
            // btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(136, 182);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 28);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Location = new System.Drawing.Point(227, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // DefaultPrinter
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 222);
            this.Controls.Add(this.lblPrinters);
            this.Controls.Add(this.lstPrinters);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultPrinter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Default Printer";
            this.Load += new System.EventHandler(this.DefaultPrinter_Load);
            this.ResumeLayout(false);
        }
    }
}
