/*
 * Lets the user pick an address-book entry and prints it onto an envelope through a preview. Load
 * fills the combo box from the AddressBook table, the print button opens the preview dialog bound
 * to printDocument1, and that dialog raises PrintPage, which reads the combo box's current row and
 * draws its fields. The combo box selection is the only state shared between the button and the
 * drawing, so a row must be chosen before the preview is shown.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Print Envelope: prints a No. 10 envelope addressed to a chosen address-book entry, shown
    /// first in print preview, from which it is sent to the printer.
    /// </summary>
    public class EnvelopeForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblEntry;
        private ComboBox cmbEntry;
        private Button btnPrint;
        private Button btnClose;
        private PrintDocument printDocument1;
        private PrintPreviewDialog printPreviewDialog1;

        public EnvelopeForm()
        {
            InitializeComponent();
        }

        private void EnvelopeForm_Load(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                // SELECT * brings in every AddressBook column, so the FullName, CompanyName,
                // Address, City and Cell1 columns that PrintPage reads by name, and the ID value
                // member, all come from here; Fill opens and closes the connection itself.
                new SqlCeDataAdapter("SELECT * FROM AddressBook ORDER BY FullName", conn).Fill(dt);
            }
            cmbEntry.DataSource = dt;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // With no row chosen, PrintPage would have no row to read, so the preview is not
            // opened.
            if (cmbEntry.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an address.", "Select Address", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // The preview renders its pages by raising PrintPage, and printing from the
                // preview window raises it again for the printer.
                printPreviewDialog1.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Preview Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Draws the entry's name, company, address, city and first cell number, one to a line
        /// (empty ones left out), from the middle of the envelope.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            DataRowView row = (DataRowView)cmbEntry.SelectedItem;
            using (Font font = new Font("Arial", 12F))
            {
                // Text starts at 45% across and down the page; for a 950 by 412 page that is 427.5
                // across and 185.4 down.
                float x = e.PageBounds.Width * 0.45f;
                float y = e.PageBounds.Height * 0.45f;
                foreach (string column in new[] { "FullName", "CompanyName", "Address", "City", "Cell1" })
                {
                    string text = row[column].ToString().Trim();
                    // Blank fields are skipped without moving y, so no empty line is left in the
                    // address; a DBNull value gives an empty string through ToString and is
                    // skipped too.
                    if (text == "") continue;
                    e.Graphics.DrawString(text, font, Brushes.Black, x, y);
                    // Each line moves down by its own measured height, so the lines stack without
                    // overlapping.
                    y += e.Graphics.MeasureString(text, font).Height;
                }
            }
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

        /// <summary>
        /// PaperSize takes hundredths of an inch, so 950 by 412 is a 9.5 by 4.12 inch page; binding
        /// the preview to printDocument1 is what makes showing it raise PrintPage.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblEntry = new System.Windows.Forms.Label();
            this.cmbEntry = new System.Windows.Forms.ComboBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.SuspendLayout();
            //
            // lblEntry
            //
            this.lblEntry.Location = new System.Drawing.Point(12, 15);
            this.lblEntry.Name = "lblEntry";
            this.lblEntry.Size = new System.Drawing.Size(60, 20);
            this.lblEntry.TabIndex = 0;
            this.lblEntry.Text = "To:";
            //
            // cmbEntry
            //
            this.cmbEntry.DisplayMember = "FullName";
            this.cmbEntry.ValueMember = "ID";
            this.cmbEntry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntry.Location = new System.Drawing.Point(78, 12);
            this.cmbEntry.Name = "cmbEntry";
            this.cmbEntry.Size = new System.Drawing.Size(300, 21);
            this.cmbEntry.TabIndex = 1;
            //
            // btnPrint
            //
            this.btnPrint.Location = new System.Drawing.Point(78, 45);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(145, 28);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print Envelope";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(288, 45);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // printDocument1
            //
            this.printDocument1.DefaultPageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Envelope #10", 950, 412);
            this.printDocument1.DocumentName = "Envelope";
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            //
            // printPreviewDialog1
            //
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(800, 500);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            //
            // EnvelopeForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.btnPrint;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(394, 88);
            this.Controls.Add(this.lblEntry);
            this.Controls.Add(this.cmbEntry);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnvelopeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Envelope";
            this.Load += new System.EventHandler(this.EnvelopeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
