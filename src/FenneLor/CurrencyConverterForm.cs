/*
 * Fetches conversion rates once when the window opens and converts typed amounts between any two
 * of them. The Load handler downloads the JSON asynchronously, copies its "rates" object into the
 * rates dictionary, fills both currency lists from the dictionary's keys and only then enables
 * Convert, which the designer creates disabled. The Click handler reads that dictionary and the
 * two selections, so its lookups depend on Load having finished successfully.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Windows.Forms;
using FenneLor.Properties;
using Newtonsoft.Json.Linq;

namespace FenneLor
{
    /// <summary>
    /// Converts an amount between two currencies at the rates fetched, when the window opens, from
    /// the rates URL in the settings: JSON whose "rates" object gives each currency's rate against
    /// one common base.
    /// </summary>
    public class CurrencyConverterForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.TextBox txtAmount;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.ComboBox cmbFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.ComboBox cmbTo;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.Label lblResult;

        /// <summary>
        /// Filled by the Load handler and only read afterwards; the formula in btnConvert_Click
        /// treats each value as units of that currency per one unit of the common base.
        /// </summary>
        private readonly Dictionary<string, decimal> rates = new Dictionary<string, decimal>();

        public CurrencyConverterForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Async void because it is an event handler; the form stays responsive while the request
        /// is pending, and the status label shows the wait.
        /// </summary>
        private async void CurrencyConverterForm_Load(object sender, EventArgs e)
        {
            lblResult.Text = "Fetching rates...";
            try
            {
                string json;
                using (HttpClient client = new HttpClient())
                    json = await client.GetStringAsync(Settings.Default.CurrencyRatesUrl);
                // A missing "rates" member or a value that cannot be cast to decimal throws into
                // the catch below, and the lists are then left empty.
                foreach (KeyValuePair<string, JToken> rate in (JObject)JObject.Parse(json)["rates"])
                    rates[rate.Key] = (decimal)rate.Value;
            }
            catch (Exception ex)
            {
                // The await can finish after the user has closed the window, and its controls are
                // disposed by then, so nothing is touched.
                if (IsDisposed) return;
                lblResult.Text = "Rates are not available.";
                MessageBox.Show("The currency rates could not be fetched: " + ex.Message, "Currency Converter",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Same check on the success path before the lists and label are filled.
            if (IsDisposed) return;

            foreach (string currency in rates.Keys)
            {
                cmbFrom.Items.Add(currency);
                cmbTo.Items.Add(currency);
            }
            cmbFrom.SelectedIndex = 0;
            // With a single currency both lists start on it; otherwise To starts on the second
            // entry, so the default pair differs.
            cmbTo.SelectedIndex = cmbTo.Items.Count > 1 ? 1 : 0;
            lblResult.Text = "";
            btnConvert.Enabled = true;
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            decimal amount;
            // NumberStyles.Number with the current culture accepts a sign, group separators and a
            // decimal point, e.g. "1,234.50" under an English culture.
            if (!decimal.TryParse(txtAmount.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out amount))
            {
                MessageBox.Show("Please enter a valid amount.", "Currency Converter",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string from = (string)cmbFrom.SelectedItem;
            string to = (string)cmbTo.SelectedItem;
            // Both rates are against the same base, so the amount goes through the base.
            decimal result = amount / rates[from] * rates[to];
            // Worked example: 100 from a currency rated 2 to one rated 3 goes 100 / 2 = 50 base
            // units, then 50 * 3 = 150; the amount shows up to two decimals and the result up to
            // four, e.g. 1234.56789 appears as 1,234.5679.
            lblResult.Text = amount.ToString("#,##0.##") + " " + from + " = " + result.ToString("#,##0.####") + " " + to;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblAmount = new System.Windows.Forms.Label();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.cmbFrom = new System.Windows.Forms.ComboBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.cmbTo = new System.Windows.Forms.ComboBox();
            this.btnConvert = new System.Windows.Forms.Button();
            this.lblResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblAmount
            //
            this.lblAmount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblAmount.Location = new System.Drawing.Point(12, 15);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(60, 20);
            this.lblAmount.TabIndex = 0;
            this.lblAmount.Text = "Amount:";
            //
            // txtAmount
            //
            this.txtAmount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtAmount.Location = new System.Drawing.Point(78, 12);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(150, 23);
            this.txtAmount.TabIndex = 1;
            //
            // lblFrom
            //
            this.lblFrom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblFrom.Location = new System.Drawing.Point(12, 47);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(60, 20);
            this.lblFrom.TabIndex = 2;
            this.lblFrom.Text = "From:";
            //
            // cmbFrom
            //
            this.cmbFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbFrom.Location = new System.Drawing.Point(78, 44);
            this.cmbFrom.Name = "cmbFrom";
            this.cmbFrom.Size = new System.Drawing.Size(100, 23);
            this.cmbFrom.TabIndex = 3;
            //
            // lblTo
            //
            this.lblTo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblTo.Location = new System.Drawing.Point(190, 47);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(30, 20);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "To:";
            //
            // cmbTo
            //
            this.cmbTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbTo.Location = new System.Drawing.Point(226, 44);
            this.cmbTo.Name = "cmbTo";
            this.cmbTo.Size = new System.Drawing.Size(100, 23);
            this.cmbTo.TabIndex = 5;
            //
            // btnConvert
            //
            this.btnConvert.Enabled = false;
            this.btnConvert.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnConvert.Location = new System.Drawing.Point(236, 80);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(90, 30);
            this.btnConvert.TabIndex = 6;
            this.btnConvert.Text = "Convert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            //
            // lblResult
            //
            this.lblResult.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblResult.Location = new System.Drawing.Point(12, 120);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(314, 40);
            this.lblResult.TabIndex = 7;
            //
            // CurrencyConverterForm
            //
            this.AcceptButton = this.btnConvert;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 170);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.txtAmount);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.cmbFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.cmbTo);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.lblResult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurrencyConverterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Live Currency Converter";
            this.Load += new System.EventHandler(this.CurrencyConverterForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
