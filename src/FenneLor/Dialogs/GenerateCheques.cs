/*
 * Records a run of cheque numbers against a chequebook chosen from a list joined across banks,
 * accounts and chequebooks. Load builds that list with a computed display column. The add button
 * validates the chosen chequebook and the two numbers, checks GeneratedCheques for any number
 * already in the range, and only then inserts one row per number. The selected ChequebookID, taken
 * through the combo box's value member, keys both the check and the inserts.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Add Cheques: adds the cheque numbers from a first to a last number (GeneratedCheques) to a
    /// chosen chequebook, from which MainForm offers them until each is used.
    /// </summary>
    public class GenerateCheques : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblChequebook;
        private ComboBox cmbChequebook;
        private Label lblFirst;
        private TextBox txtFirst;
        private Label lblLast;
        private TextBox txtLast;
        private Button btnGenerate;
        private Button btnClose;

        public GenerateCheques()
        {
            InitializeComponent();
        }

        private void GenerateCheques_Load(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                // The inner joins leave out any chequebook whose account or bank row is missing,
                // and the ordering groups the list by bank, then account, then chequebook.
                new SqlCeDataAdapter(@"SELECT c.ChequebookID, c.ChequebookName, a.AccountNumber, b.BankName FROM Chequebooks c
                    INNER JOIN Accounts a ON c.AccountID = a.AccountID INNER JOIN Banks b ON a.BankID = b.BankID
                    ORDER BY b.BankName, a.AccountNumber, c.ChequebookName", conn).Fill(dt);
            }
            // An expression column the DataTable computes per row; bank "Bank A", account 1234 and
            // chequebook "Book 1" show as "Bank A - 1234 - Book 1".
            dt.Columns.Add("Chequebook", typeof(string), "BankName + ' - ' + AccountNumber + ' - ' + ChequebookName");
            cmbChequebook.DataSource = dt;
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            long first, last;
            if (cmbChequebook.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a chequebook.", "Select Chequebook", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // NumberStyles.None accepts digits only, so signs, inner spaces, separators and
            // decimals fail to parse; "0100" parses as 100, and a value above long.MaxValue fails
            // too. Trim strips outer spaces first.
            if (!long.TryParse(txtFirst.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out first)
                || !long.TryParse(txtLast.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out last))
            {
                MessageBox.Show("Please enter the first and last cheque numbers.", "Enter Cheque Numbers", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Equal numbers pass this test and add a single cheque.
            if (last < first)
            {
                MessageBox.Show("The last cheque number must not be less than the first.", "Invalid Range", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                // BETWEEN includes both ends, so any existing number from first to last stops the
                // whole range before anything is written; for 100 to 150 with 120 already present,
                // no row is added.
                SqlCeCommand check = new SqlCeCommand("SELECT COUNT(*) FROM GeneratedCheques WHERE ChequebookID = @ChequebookID AND ChequeNumber BETWEEN @First AND @Last", conn);
                check.Parameters.AddWithValue("@ChequebookID", cmbChequebook.SelectedValue);
                check.Parameters.AddWithValue("@First", first);
                check.Parameters.AddWithValue("@Last", last);
                if ((int)check.ExecuteScalar() > 0)
                {
                    MessageBox.Show("This chequebook already has some of the numbers " + first + " to " + last + ".", "Cheques Exist", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // One INSERT per number, with last included, on the same open connection; 100 to
                // 105 adds six rows.
                for (long number = first; number <= last; number++)
                {
                    SqlCeCommand cmd = new SqlCeCommand("INSERT INTO GeneratedCheques (ChequebookID, ChequeNumber) VALUES (@ChequebookID, @ChequeNumber)", conn);
                    cmd.Parameters.AddWithValue("@ChequebookID", cmbChequebook.SelectedValue);
                    cmd.Parameters.AddWithValue("@ChequeNumber", number);
                    cmd.ExecuteNonQuery();
                }
            }
            // Reached only after every number in the range has been inserted.
            MessageBox.Show("Cheques " + first + " to " + last + " have been added.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            this.lblChequebook = new System.Windows.Forms.Label();
            this.cmbChequebook = new System.Windows.Forms.ComboBox();
            this.lblFirst = new System.Windows.Forms.Label();
            this.txtFirst = new System.Windows.Forms.TextBox();
            this.lblLast = new System.Windows.Forms.Label();
            this.txtLast = new System.Windows.Forms.TextBox();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblChequebook
            //
            this.lblChequebook.Location = new System.Drawing.Point(12, 15);
            this.lblChequebook.Name = "lblChequebook";
            this.lblChequebook.Size = new System.Drawing.Size(100, 20);
            this.lblChequebook.TabIndex = 0;
            this.lblChequebook.Text = "Chequebook:";
            //
            // cmbChequebook
            //
            this.cmbChequebook.DisplayMember = "Chequebook";
            this.cmbChequebook.ValueMember = "ChequebookID";
            this.cmbChequebook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChequebook.Location = new System.Drawing.Point(118, 12);
            this.cmbChequebook.Name = "cmbChequebook";
            this.cmbChequebook.Size = new System.Drawing.Size(300, 21);
            this.cmbChequebook.TabIndex = 1;
            //
            // lblFirst
            //
            this.lblFirst.Location = new System.Drawing.Point(12, 45);
            this.lblFirst.Name = "lblFirst";
            this.lblFirst.Size = new System.Drawing.Size(100, 20);
            this.lblFirst.TabIndex = 2;
            this.lblFirst.Text = "First Cheque No:";
            //
            // txtFirst
            //
            this.txtFirst.Location = new System.Drawing.Point(118, 42);
            this.txtFirst.Name = "txtFirst";
            this.txtFirst.Size = new System.Drawing.Size(300, 20);
            this.txtFirst.TabIndex = 3;
            //
            // lblLast
            //
            this.lblLast.Location = new System.Drawing.Point(12, 74);
            this.lblLast.Name = "lblLast";
            this.lblLast.Size = new System.Drawing.Size(100, 20);
            this.lblLast.TabIndex = 4;
            this.lblLast.Text = "Last Cheque No:";
            //
            // txtLast
            //
            this.txtLast.Location = new System.Drawing.Point(118, 71);
            this.txtLast.Name = "txtLast";
            this.txtLast.Size = new System.Drawing.Size(300, 20);
            this.txtLast.TabIndex = 5;
            //
            // btnGenerate
            //
            this.btnGenerate.Location = new System.Drawing.Point(118, 102);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(145, 28);
            this.btnGenerate.TabIndex = 6;
            this.btnGenerate.Text = "Add Cheques";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(328, 102);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // GenerateCheques
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.btnGenerate;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(434, 145);
            this.Controls.Add(this.lblChequebook);
            this.Controls.Add(this.cmbChequebook);
            this.Controls.Add(this.lblFirst);
            this.Controls.Add(this.txtFirst);
            this.Controls.Add(this.lblLast);
            this.Controls.Add(this.txtLast);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenerateCheques";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Cheques";
            this.Load += new System.EventHandler(this.GenerateCheques_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
