/*
 * Maintains the Banks and Accounts tables of TranscationRecords.sdf from a dialog driven by the
 * bank list. Load fills the list from clsBanksList's myValue column; choosing a bank runs
 * cmbBank_SelectedIndexChanged, which sets the buttons by whether the bank has a Banks row and
 * binds its accounts to lstAccounts. Each add or remove handler opens its own connection, writes,
 * then calls that handler again so the buttons and list show the new state. Removal goes child
 * first: a bank only once it has no accounts, an account only once it has no chequebooks.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Accounts Setup: adds and removes banks (Banks) and each bank's accounts with an opening
    /// balance (Accounts). Bank names come from clsBanksList, so they match the text of MainForm's
    /// bank list, which its account list is looked up by.
    /// </summary>
    public class AccountsSetup : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblBank;
        private ComboBox cmbBank;
        private Button btnAddBank;
        private Button btnRemoveBank;
        private ListBox lstAccounts;
        private Label lblAccountNo;
        private TextBox txtAccountNo;
        private Label lblBalance;
        private TextBox txtBalance;
        private Button btnAddAccount;
        private Button btnRemoveAccount;
        private Button btnClose;

        public AccountsSetup()
        {
            InitializeComponent();
        }

        private void AccountsSetup_Load(object sender, EventArgs e)
        {
            // Rows with an empty myValue are skipped, so only named banks can be chosen.
            foreach (DataRow row in GroupedDropDownList.clsBanksList.mGenBanksList().Rows)
            {
                string bankName = row["myValue"].ToString();
                if (!string.IsNullOrEmpty(bankName))
                    cmbBank.Items.Add(bankName);
            }
        }

        /// <summary>
        /// Lists the chosen bank's accounts. Add Bank is offered only for a bank not yet added,
        /// and the other buttons only for one that is.
        /// </summary>
        private void cmbBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                // The bank is matched by name, and cmbBank.Text is the selected item's text
                // because the list is a DropDownList.
                bool added = GetBankID(conn) != -1;
                // Before a bank is added only Add Bank works, since accounts need its BankID;
                // afterwards Add Bank is off, so the same name is not inserted twice from here.
                btnAddBank.Enabled = !added;
                btnRemoveBank.Enabled = added;
                btnAddAccount.Enabled = added;
                btnRemoveAccount.Enabled = added;

                // AccountID and AccountNumber are the ValueMember and DisplayMember set in the
                // designer; a bank not yet added gives an empty table and so an empty list.
                SqlCeCommand cmd = new SqlCeCommand("SELECT a.AccountID, a.AccountNumber FROM Accounts a INNER JOIN Banks b ON a.BankID = b.BankID WHERE b.BankName = @BankName ORDER BY a.AccountNumber", conn);
                cmd.Parameters.AddWithValue("@BankName", cmbBank.Text);
                DataTable dt = new DataTable();
                new SqlCeDataAdapter(cmd).Fill(dt);
                lstAccounts.DataSource = dt;
            }
        }

        /// <summary>The chosen bank's BankID, or -1 when it has not been added.</summary>
        private int GetBankID(SqlCeConnection conn)
        {
            using (SqlCeCommand cmd = new SqlCeCommand("SELECT BankID FROM Banks WHERE BankName = @BankName", conn))
            {
                cmd.Parameters.AddWithValue("@BankName", cmbBank.Text);
                object id = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no row matches, which maps to -1; a match is
                // unboxed as int.
                return id == null || id == DBNull.Value ? -1 : (int)id;
            }
        }

        private void btnAddBank_Click(object sender, EventArgs e)
        {
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("INSERT INTO Banks (BankName) VALUES (@BankName)", conn);
                cmd.Parameters.AddWithValue("@BankName", cmbBank.Text);
                cmd.ExecuteNonQuery();
            }
            // Rerunning the selection handler switches the buttons to the added state and shows
            // the new bank's empty account list.
            cmbBank_SelectedIndexChanged(sender, e);
        }

        private void btnRemoveBank_Click(object sender, EventArgs e)
        {
            // lstAccounts holds this bank's accounts, so a non-empty list means Accounts rows
            // still point at its BankID.
            if (lstAccounts.Items.Count > 0)
            {
                MessageBox.Show("Please remove the accounts of " + cmbBank.Text + " first.", "Remove Bank", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("DELETE FROM Banks WHERE BankName = @BankName", conn);
                cmd.Parameters.AddWithValue("@BankName", cmbBank.Text);
                cmd.ExecuteNonQuery();
            }
            cmbBank_SelectedIndexChanged(sender, e);
        }

        private void btnAddAccount_Click(object sender, EventArgs e)
        {
            string accountNo = txtAccountNo.Text.Trim();
            decimal balance;
            // After the trim, surrounding spaces are neither stored nor compared, and an all-blank
            // entry is refused.
            if (accountNo == "")
            {
                MessageBox.Show("Please Enter the Account Number.", "Enter Account", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Uses the current culture with the default number styles, so "1,500.25" parses under
            // an English culture while a currency symbol is refused.
            if (!decimal.TryParse(txtBalance.Text, out balance))
            {
                MessageBox.Show("Please enter a valid number for the opening balance.", "Invalid Balance", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                // Saved cheques (OutgoingChequeRecords) and the batch lists know an account by its
                // number alone, so a number is taken once across all banks.
                SqlCeCommand check = new SqlCeCommand("SELECT COUNT(*) FROM Accounts WHERE AccountNumber = @AccountNumber", conn);
                check.Parameters.AddWithValue("@AccountNumber", accountNo);
                // COUNT(*) comes back as int; a match under any bank stops the insert before it
                // runs.
                if ((int)check.ExecuteScalar() > 0)
                {
                    MessageBox.Show("Account " + accountNo + " already exists.", "Account Exists", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                SqlCeCommand cmd = new SqlCeCommand("INSERT INTO Accounts (BankID, AccountNumber, Balance) VALUES (@BankID, @AccountNumber, @Balance)", conn);
                // Runs on the same open connection; Add Account is only enabled once the bank has
                // a Banks row, so the new row gets its real BankID.
                cmd.Parameters.AddWithValue("@BankID", GetBankID(conn));
                cmd.Parameters.AddWithValue("@AccountNumber", accountNo);
                cmd.Parameters.AddWithValue("@Balance", balance);
                cmd.ExecuteNonQuery();
            }
            // The fields are cleared only after a successful insert; on any refusal above they
            // keep the input for correction.
            txtAccountNo.Text = "";
            txtBalance.Text = "";
            cmbBank_SelectedIndexChanged(sender, e);
        }

        private void btnRemoveAccount_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, which includes a bank with no accounts.
            if (lstAccounts.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an account.", "Remove Account", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                SqlCeCommand check = new SqlCeCommand("SELECT COUNT(*) FROM Chequebooks WHERE AccountID = @AccountID", conn);
                // SelectedValue is the AccountID from the bound table's ValueMember, not the
                // number shown.
                check.Parameters.AddWithValue("@AccountID", lstAccounts.SelectedValue);
                // An account with any Chequebooks row is kept, so no chequebook is left pointing
                // at a deleted account.
                if ((int)check.ExecuteScalar() > 0)
                {
                    MessageBox.Show("Please remove the chequebooks of account " + lstAccounts.Text + " first.", "Remove Account", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                SqlCeCommand cmd = new SqlCeCommand("DELETE FROM Accounts WHERE AccountID = @AccountID", conn);
                cmd.Parameters.AddWithValue("@AccountID", lstAccounts.SelectedValue);
                cmd.ExecuteNonQuery();
            }
            // Rebinds the list so the deleted account disappears from it.
            cmbBank_SelectedIndexChanged(sender, e);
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
            this.btnAddBank = new System.Windows.Forms.Button();
            this.btnRemoveBank = new System.Windows.Forms.Button();
            this.lstAccounts = new System.Windows.Forms.ListBox();
            this.lblAccountNo = new System.Windows.Forms.Label();
            this.txtAccountNo = new System.Windows.Forms.TextBox();
            this.lblBalance = new System.Windows.Forms.Label();
            this.txtBalance = new System.Windows.Forms.TextBox();
            this.btnAddAccount = new System.Windows.Forms.Button();
            this.btnRemoveAccount = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblBank
            //
            this.lblBank.Location = new System.Drawing.Point(12, 15);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(100, 20);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "Bank:";
            //
            // cmbBank
            //
            this.cmbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBank.Location = new System.Drawing.Point(118, 12);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(300, 21);
            this.cmbBank.TabIndex = 1;
            this.cmbBank.SelectedIndexChanged += new System.EventHandler(this.cmbBank_SelectedIndexChanged);
            //
            // btnAddBank
            //
            this.btnAddBank.Enabled = false;
            this.btnAddBank.Location = new System.Drawing.Point(118, 42);
            this.btnAddBank.Name = "btnAddBank";
            this.btnAddBank.Size = new System.Drawing.Size(145, 28);
            this.btnAddBank.TabIndex = 2;
            this.btnAddBank.Text = "Add Bank";
            this.btnAddBank.UseVisualStyleBackColor = true;
            this.btnAddBank.Click += new System.EventHandler(this.btnAddBank_Click);
            //
            // btnRemoveBank
            //
            this.btnRemoveBank.Enabled = false;
            this.btnRemoveBank.Location = new System.Drawing.Point(273, 42);
            this.btnRemoveBank.Name = "btnRemoveBank";
            this.btnRemoveBank.Size = new System.Drawing.Size(145, 28);
            this.btnRemoveBank.TabIndex = 3;
            this.btnRemoveBank.Text = "Remove Bank";
            this.btnRemoveBank.UseVisualStyleBackColor = true;
            this.btnRemoveBank.Click += new System.EventHandler(this.btnRemoveBank_Click);
            //
            // lstAccounts
            //
            this.lstAccounts.DisplayMember = "AccountNumber";
            this.lstAccounts.ValueMember = "AccountID";
            this.lstAccounts.Location = new System.Drawing.Point(118, 80);
            this.lstAccounts.Name = "lstAccounts";
            this.lstAccounts.Size = new System.Drawing.Size(300, 108);
            this.lstAccounts.TabIndex = 4;
            //
            // lblAccountNo
            //
            this.lblAccountNo.Location = new System.Drawing.Point(12, 203);
            this.lblAccountNo.Name = "lblAccountNo";
            this.lblAccountNo.Size = new System.Drawing.Size(100, 20);
            this.lblAccountNo.TabIndex = 5;
            this.lblAccountNo.Text = "Account No:";
            //
            // txtAccountNo
            //
            this.txtAccountNo.Location = new System.Drawing.Point(118, 200);
            this.txtAccountNo.Name = "txtAccountNo";
            this.txtAccountNo.Size = new System.Drawing.Size(300, 20);
            this.txtAccountNo.TabIndex = 6;
            //
            // lblBalance
            //
            this.lblBalance.Location = new System.Drawing.Point(12, 232);
            this.lblBalance.Name = "lblBalance";
            this.lblBalance.Size = new System.Drawing.Size(100, 20);
            this.lblBalance.TabIndex = 7;
            this.lblBalance.Text = "Opening Balance:";
            //
            // txtBalance
            //
            this.txtBalance.Location = new System.Drawing.Point(118, 229);
            this.txtBalance.Name = "txtBalance";
            this.txtBalance.Size = new System.Drawing.Size(300, 20);
            this.txtBalance.TabIndex = 8;
            //
            // btnAddAccount
            //
            this.btnAddAccount.Enabled = false;
            this.btnAddAccount.Location = new System.Drawing.Point(118, 260);
            this.btnAddAccount.Name = "btnAddAccount";
            this.btnAddAccount.Size = new System.Drawing.Size(145, 28);
            this.btnAddAccount.TabIndex = 9;
            this.btnAddAccount.Text = "Add Account";
            this.btnAddAccount.UseVisualStyleBackColor = true;
            this.btnAddAccount.Click += new System.EventHandler(this.btnAddAccount_Click);
            //
            // btnRemoveAccount
            //
            this.btnRemoveAccount.Enabled = false;
            this.btnRemoveAccount.Location = new System.Drawing.Point(273, 260);
            this.btnRemoveAccount.Name = "btnRemoveAccount";
            this.btnRemoveAccount.Size = new System.Drawing.Size(145, 28);
            this.btnRemoveAccount.TabIndex = 10;
            this.btnRemoveAccount.Text = "Remove Account";
            this.btnRemoveAccount.UseVisualStyleBackColor = true;
            this.btnRemoveAccount.Click += new System.EventHandler(this.btnRemoveAccount_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(328, 305);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // AccountsSetup
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(434, 345);
            this.Controls.Add(this.lblBank);
            this.Controls.Add(this.cmbBank);
            this.Controls.Add(this.btnAddBank);
            this.Controls.Add(this.btnRemoveBank);
            this.Controls.Add(this.lstAccounts);
            this.Controls.Add(this.lblAccountNo);
            this.Controls.Add(this.txtAccountNo);
            this.Controls.Add(this.lblBalance);
            this.Controls.Add(this.txtBalance);
            this.Controls.Add(this.btnAddAccount);
            this.Controls.Add(this.btnRemoveAccount);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountsSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Accounts Setup";
            this.Load += new System.EventHandler(this.AccountsSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
