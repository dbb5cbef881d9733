/*
 * Fills a list with the names of the installed printers on load. Each time a printer is picked, it
 * builds PrinterSettings for that printer and reports in the label whether any of its paper sizes
 * is of kind A4. Nothing is saved, and Close or Escape dismisses the form.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Lists the installed printers and says whether the chosen one offers an A4 paper size,
    /// which the flip print asks the printer for.
    /// </summary>
    public class Support : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListBox lstPrinters;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnClose;

        public Support()
        {
            InitializeComponent();
        }

        private void Support_Load(object sender, EventArgs e)
        {
            // InstalledPrinters yields printer names as strings, which is why the selected item
            // can be cast back to string below.
            foreach (string printer in PrinterSettings.InstalledPrinters)
                lstPrinters.Items.Add(printer);
            lblResult.Text = lstPrinters.Items.Count == 0
                ? "No printers are installed."
                : "Choose a printer to see whether it supports A4 paper.";
        }

        private void lstPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, and then there is no
            // item to check.
            if (lstPrinters.SelectedItem == null) return;
            string name = (string)lstPrinters.SelectedItem;
            // PaperSizes is a non-generic collection, so it is cast to PaperSize before the
            // search. A size counts only by its Kind, not by its name or dimensions.
            PrinterSettings settings = new PrinterSettings { PrinterName = name };
            // The flip print looks for the size whose Kind is A4, as checked here.
            bool a4 = settings.PaperSizes.Cast<PaperSize>().Any(paper => paper.Kind == PaperKind.A4);
            lblResult.Text = a4
                ? name + " supports A4 paper: flip cheques can be printed on it."
                : name + " does not offer A4 paper, which the flip print needs.";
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
            this.lstPrinters = new System.Windows.Forms.ListBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lstPrinters
            //
            this.lstPrinters.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lstPrinters.IntegralHeight = false;
            this.lstPrinters.Location = new System.Drawing.Point(12, 12);
            this.lstPrinters.Name = "lstPrinters";
            this.lstPrinters.Size = new System.Drawing.Size(376, 150);
            this.lstPrinters.TabIndex = 0;
            this.lstPrinters.SelectedIndexChanged += new System.EventHandler(this.lstPrinters_SelectedIndexChanged);
            //
            // lblResult
            //
            this.lblResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblResult.Location = new System.Drawing.Point(12, 170);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(376, 40);
            this.lblResult.TabIndex = 1;
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClose.Location = new System.Drawing.Point(298, 216);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // Support
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(400, 258);
            this.Controls.Add(this.lstPrinters);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Support";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Is My Printer Supported?";
            this.Load += new System.EventHandler(this.Support_Load);
            this.ResumeLayout(false);
        }
    }
}
