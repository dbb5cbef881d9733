/*
 * Runs one bank account's cheque book and cash book on a single local database, with every action
 * opening its own short-lived connection. Loading the form fills the bank list. Choosing a bank
 * fills the account list and then forces the account handler to run, which sets accountID and
 * calls ShowAccount to reload the balance label and both grids. The three buttons depend on bankID
 * and accountID being set by that chain. Adding a cheque, changing a cheque's status or adding a
 * cash entry writes to the database and then calls ShowAccount, so the screen is always reread
 * rather than patched.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace FenneLor.Records
{
    /// <summary>
    /// Records, for one bank account, the incoming cheques (BankBook) and the cash deposits and
    /// withdrawals (GeneralEntries). Accounts.Balance is kept as BankReconciliationReportForm reads
    /// it back: every deposit and every cleared cheque added, every withdrawal subtracted. A new
    /// cheque is Pending; only a change into or out of Cleared moves the balance, so a bounced or
    /// cancelled cheque changes nothing and a cleared one is added once.
    /// </summary>
    public class BankReconciliationForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Panel panelTop;
        private Label lblBank;
        private ComboBox cmbBank;
        private Label lblAccount;
        private ComboBox cmbAccount;
        private Label lblBalance;
        private TabControl tabControl1;
        private TabPage tabCheques;
        private Panel panelCheque;
        private Label lblChequeNo;
        private TextBox txtChequeNo;
        private Label lblChequeAmount;
        private TextBox txtChequeAmount;
        private Label lblReceived;
        private DateTimePicker dtpReceived;
        private Label lblRemarks;
        private TextBox txtRemarks;
        private Button btnAddCheque;
        private Label lblStatus;
        private ComboBox cmbStatus;
        private Button btnSetStatus;
        private DataGridView dgvCheques;
        private TabPage tabEntries;
        private Panel panelEntry;
        private Label lblEntryType;
        private ComboBox cmbEntryType;
        private Label lblEntryAmount;
        private TextBox txtEntryAmount;
        private Label lblEntryDate;
        private DateTimePicker dtpEntry;
        private Label lblDescription;
        private TextBox txtDescription;
        private Button btnAddEntry;
        private DataGridView dgvEntries;
        /// <summary>
        /// Both ids stay at -1 until a bank or account is chosen, and accountID goes back to -1
        /// when a bank has no accounts. A -1 matches no rows, so the grids come back empty and the
        /// entry buttons are refused.
        /// </summary>
        private int bankID = -1;
        private int accountID = -1;

        public BankReconciliationForm()
        {
            InitializeComponent();
        }

        private void BankReconciliationForm_Load(object sender, EventArgs e)
        {
            // These index-0 defaults come from the item lists built in InitializeComponent, so Set
            // Status starts on "Cleared" and Add starts on "Cash Deposit".
            cmbStatus.SelectedIndex = 0;
            cmbEntryType.SelectedIndex = 0;
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    DataTable banks = new DataTable();
                    // The connection is never opened here; the adapter's Fill opens a closed
                    // connection and closes it again afterwards.
                    new SqlCeDataAdapter("SELECT BankID, BankName FROM Banks ORDER BY BankName", conn).Fill(banks);
                    cmbBank.DisplayMember = "BankName";
                    // DisplayMember is set before DataSource so the names show at once. Binding a
                    // non-empty table selects its first row and raises
                    // cmbBank_SelectedIndexChanged, which loads that bank's accounts. An empty
                    // table selects nothing and leaves bankID at -1.
                    cmbBank.DataSource = banks;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading banks: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbBank.SelectedIndex < 0) return;
            // BankID is not displayed, so it is read from the bound DataRowView behind the
            // selected item.
            bankID = Convert.ToInt32(((DataRowView)cmbBank.SelectedItem)["BankID"]);
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    cmbAccount.DisplayMember = "AccountNumber";
                    // Query relies on the adapter opening this closed connection. Binding a
                    // non-empty result can already raise the account handler, so the account view
                    // may load twice for one bank change.
                    cmbAccount.DataSource = Query(conn, "SELECT AccountID, AccountNumber FROM Accounts WHERE BankID = @ID", bankID);
                }
                // A bank with no account raises no SelectedIndexChanged, and the last bank's
                // account must not stay chosen.
                cmbAccount_SelectedIndexChanged(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading accounts: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection of -1 (an empty list) turns into accountID -1, which ShowAccount shows
            // as "N/A".
            accountID = cmbAccount.SelectedIndex < 0 ? -1 : Convert.ToInt32(((DataRowView)cmbAccount.SelectedItem)["AccountID"]);
            ShowAccount();
        }

        /// <summary>Shows the chosen account's balance, cheques and cash entries, newest first.</summary>
        private void ShowAccount()
        {
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    conn.Open();
                    // The connection must already be open, because ReadBalance runs ExecuteScalar
                    // directly. The format "#,0.00" turns 1234.5 into "1,234.50".
                    lblBalance.Text = accountID > 0 ? "Balance: " + ReadBalance(conn).ToString("#,0.00") : "Balance: N/A";
                    // EntryID is selected only so btnSetStatus_Click can find the row. It is
                    // hidden in dgvCheques_DataBindingComplete.
                    dgvCheques.DataSource = Query(conn, "SELECT EntryID, ChequeNumber, Amount, DateReceived, Status, Remarks FROM BankBook WHERE AccountID = @ID ORDER BY EntryID DESC", accountID);
                    dgvEntries.DataSource = Query(conn, "SELECT EntryDate, EntryType, Description, Amount, PreviousBalance, Balance FROM GeneralEntries WHERE AccountID = @ID ORDER BY EntryID DESC", accountID);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading the account: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // The grid on the hidden tab makes its columns again when first shown, so they are set up
        // after every binding.
        private void dgvCheques_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // The column names must match the aliases in ShowAccount's SELECT. A renamed column
            // there makes this lookup return null and throw.
            dgvCheques.Columns["EntryID"].Visible = false;
            dgvCheques.Columns["ChequeNumber"].HeaderText = "Cheque #";
            dgvCheques.Columns["DateReceived"].HeaderText = "Date Received";
            dgvCheques.Columns["DateReceived"].DefaultCellStyle.Format = "dd-MMM-yyyy";
            dgvCheques.Columns["Amount"].DefaultCellStyle.Format = "#,0.00";
        }

        private void dgvEntries_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // The "#,0.00" format is the same one used for the balance label.
            dgvEntries.Columns["EntryDate"].DefaultCellStyle.Format = "dd-MMM-yyyy";
            foreach (string column in new[] { "Amount", "PreviousBalance", "Balance" })
                dgvEntries.Columns[column].DefaultCellStyle.Format = "#,0.00";
        }

        private static DataTable Query(SqlCeConnection conn, string sql, int id)
        {
            using (SqlCeCommand cmd = new SqlCeCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@ID", id);
                DataTable dt = new DataTable();
                new SqlCeDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// Needs an open connection. A missing account row or a NULL Balance reads as 0.
        /// </summary>
        private decimal ReadBalance(SqlCeConnection conn)
        {
            using (SqlCeCommand cmd = new SqlCeCommand("SELECT Balance FROM Accounts WHERE AccountID = @AccountID", conn))
            {
                cmd.Parameters.AddWithValue("@AccountID", accountID);
                object res = cmd.ExecuteScalar();
                return res == null || res == DBNull.Value ? 0 : Convert.ToDecimal(res);
            }
        }

        /// <summary>
        /// Overwrites the stored Balance with the value passed in. Each caller works that value out
        /// from ReadBalance on the same open connection just before.
        /// </summary>
        private void WriteBalance(SqlCeConnection conn, decimal balance)
        {
            using (SqlCeCommand cmd = new SqlCeCommand("UPDATE Accounts SET Balance = @Balance WHERE AccountID = @AccountID", conn))
            {
                cmd.Parameters.AddWithValue("@Balance", balance);
                cmd.Parameters.AddWithValue("@AccountID", accountID);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The account is chosen and the amount is a number; otherwise the user is told which.</summary>
        private bool IsEntryValid(string amountText, out decimal amount)
        {
            // amount is 0 whenever false is returned. TryParse uses the current culture, so group
            // and decimal separators follow the user's settings.
            amount = 0;
            if (accountID <= 0)
            {
                MessageBox.Show("Please select a bank account first.", "Select Account", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (!decimal.TryParse(amountText, out amount))
            {
                MessageBox.Show("Please enter a valid number for the amount.", "Invalid Amount", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        private void btnAddCheque_Click(object sender, EventArgs e)
        {
            // The account and amount are checked first, so an empty cheque number is reported only
            // when those two pass.
            if (!IsEntryValid(txtChequeAmount.Text, out decimal amount)) return;
            if (string.IsNullOrWhiteSpace(txtChequeNo.Text))
            {
                MessageBox.Show("Please enter the cheque number.", "Enter Cheque No", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    conn.Open();
                    // A new cheque is always stored as Pending, and the balance is not touched
                    // here.
                    using (SqlCeCommand cmd = new SqlCeCommand(@"INSERT INTO BankBook (AccountID, BankID, ChequeNumber, Amount, DateReceived, Remarks, Status)
                        VALUES (@AccountID, @BankID, @ChequeNumber, @Amount, @DateReceived, @Remarks, @Status)", conn))
                    {
                        cmd.Parameters.AddWithValue("@AccountID", accountID);
                        cmd.Parameters.AddWithValue("@BankID", bankID);
                        // The cheque number is trimmed, but the remarks are stored as typed.
                        cmd.Parameters.AddWithValue("@ChequeNumber", txtChequeNo.Text.Trim());
                        cmd.Parameters.AddWithValue("@Amount", amount);
                        // .Date keeps the day and drops the picker's time of day.
                        cmd.Parameters.AddWithValue("@DateReceived", dtpReceived.Value.Date);
                        cmd.Parameters.AddWithValue("@Remarks", txtRemarks.Text);
                        cmd.Parameters.AddWithValue("@Status", "Pending");
                        cmd.ExecuteNonQuery();
                    }
                }
                // The boxes are cleared only after a successful insert; after an error they keep
                // their text so it can be sent again.
                txtChequeNo.Clear();
                txtChequeAmount.Clear();
                txtRemarks.Clear();
                ShowAccount();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSetStatus_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no rows.
            if (dgvCheques.CurrentRow == null)
            {
                MessageBox.Show("Please select a cheque first.", "Select Cheque", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The hidden EntryID column still holds its value in the bound row.
            int entryID = Convert.ToInt32(((DataRowView)dgvCheques.CurrentRow.DataBoundItem)["EntryID"]);
            // The choices come from cmbStatus's item list, so "Pending" cannot be set back from
            // here.
            string status = cmbStatus.Text;
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    conn.Open();
                    string oldStatus;
                    decimal amount;
                    using (SqlCeCommand cmd = new SqlCeCommand("SELECT Status, Amount FROM BankBook WHERE EntryID = @EntryID", conn))
                    {
                        cmd.Parameters.AddWithValue("@EntryID", entryID);
                        using (SqlCeDataReader dr = cmd.ExecuteReader())
                        {
                            dr.Read();
                            // The report also counts "Cleared." as cleared.
                            oldStatus = dr["Status"].ToString().Trim().TrimEnd('.');
                            amount = Convert.ToDecimal(dr["Amount"]);
                        }
                    }
                    // The status is written first, and the balance then changes only when the
                    // cheque crosses the Cleared line. Example: a 500.00 cheque going from Pending
                    // to Cleared adds 500.00, going from Cleared to Bounced takes off 500.00, and
                    // going from Cleared to Cleared changes nothing.
                    using (SqlCeCommand cmd = new SqlCeCommand("UPDATE BankBook SET Status = @Status WHERE EntryID = @EntryID", conn))
                    {
                        cmd.Parameters.AddWithValue("@Status", status);
                        cmd.Parameters.AddWithValue("@EntryID", entryID);
                        cmd.ExecuteNonQuery();
                    }
                    // Clearing adds the amount; taking a cleared cheque back to another status
                    // takes it off again. Any other change leaves the balance as it is.
                    if ((oldStatus == "Cleared") != (status == "Cleared"))
                        WriteBalance(conn, ReadBalance(conn) + (status == "Cleared" ? amount : -amount));
                }
                // Rereads the balance and grids so the label shows the adjusted balance.
                ShowAccount();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAddEntry_Click(object sender, EventArgs e)
        {
            if (!IsEntryValid(txtEntryAmount.Text, out decimal amount)) return;
            // Only the exact text "Cash Deposit" adds; any other type subtracts.
            string entryType = cmbEntryType.Text;
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    conn.Open();
                    // The balance before the entry is stored in the row alongside the balance
                    // after it, so the grid shows both.
                    decimal previous = ReadBalance(conn);
                    // Example: previous 1,000.00 with a 250.00 Cash Withdrawal gives 750.00, and
                    // the row stores PreviousBalance 1,000.00 and Balance 750.00.
                    decimal balance = entryType == "Cash Deposit" ? previous + amount : previous - amount;
                    using (SqlCeCommand cmd = new SqlCeCommand(@"INSERT INTO GeneralEntries (AccountID, BankID, EntryType, Description, Amount, PreviousBalance, Balance, EntryDate)
                        VALUES (@AccountID, @BankID, @EntryType, @Description, @Amount, @PreviousBalance, @Balance, @EntryDate)", conn))
                    {
                        cmd.Parameters.AddWithValue("@AccountID", accountID);
                        cmd.Parameters.AddWithValue("@BankID", bankID);
                        cmd.Parameters.AddWithValue("@EntryType", entryType);
                        cmd.Parameters.AddWithValue("@Description", txtDescription.Text);
                        cmd.Parameters.AddWithValue("@Amount", amount);
                        cmd.Parameters.AddWithValue("@PreviousBalance", previous);
                        cmd.Parameters.AddWithValue("@Balance", balance);
                        cmd.Parameters.AddWithValue("@EntryDate", dtpEntry.Value.Date);
                        cmd.ExecuteNonQuery();
                    }
                    // This runs only after the insert has succeeded; if the insert throws, the
                    // account balance is left as it was.
                    WriteBalance(conn, balance);
                }
                // The type and date are left as they are, so several similar entries can be added
                // in a row.
                txtEntryAmount.Clear();
                txtDescription.Clear();
                ShowAccount();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Frees the designer's component container, if one was created, before the base Form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control and wires the event handlers, with Load hooked up last.
        /// The literal items "Cleared", "Cash Deposit" and "Cash Withdrawal" must match the strings
        /// compared in btnSetStatus_Click and btnAddEntry_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblBank = new System.Windows.Forms.Label();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.lblAccount = new System.Windows.Forms.Label();
            this.cmbAccount = new System.Windows.Forms.ComboBox();
            this.lblBalance = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabCheques = new System.Windows.Forms.TabPage();
            this.panelCheque = new System.Windows.Forms.Panel();
            this.lblChequeNo = new System.Windows.Forms.Label();
            this.txtChequeNo = new System.Windows.Forms.TextBox();
            this.lblChequeAmount = new System.Windows.Forms.Label();
            this.txtChequeAmount = new System.Windows.Forms.TextBox();
            this.lblReceived = new System.Windows.Forms.Label();
            this.dtpReceived = new System.Windows.Forms.DateTimePicker();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.btnAddCheque = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmbStatus = new System.Windows.Forms.ComboBox();
            this.btnSetStatus = new System.Windows.Forms.Button();
            this.dgvCheques = new System.Windows.Forms.DataGridView();
            this.tabEntries = new System.Windows.Forms.TabPage();
            this.panelEntry = new System.Windows.Forms.Panel();
            this.lblEntryType = new System.Windows.Forms.Label();
            this.cmbEntryType = new System.Windows.Forms.ComboBox();
            this.lblEntryAmount = new System.Windows.Forms.Label();
            this.txtEntryAmount = new System.Windows.Forms.TextBox();
            this.lblEntryDate = new System.Windows.Forms.Label();
            this.dtpEntry = new System.Windows.Forms.DateTimePicker();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.btnAddEntry = new System.Windows.Forms.Button();
            this.dgvEntries = new System.Windows.Forms.DataGridView();
            this.panelTop.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabCheques.SuspendLayout();
            this.panelCheque.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheques)).BeginInit();
            this.tabEntries.SuspendLayout();
            this.panelEntry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntries)).BeginInit();
            this.SuspendLayout();
            //
            // panelTop
            //
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(245, 245, 248);
            this.panelTop.Controls.Add(this.lblBank);
            this.panelTop.Controls.Add(this.cmbBank);
            this.panelTop.Controls.Add(this.lblAccount);
            this.panelTop.Controls.Add(this.cmbAccount);
            this.panelTop.Controls.Add(this.lblBalance);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(860, 46);
            this.panelTop.TabIndex = 0;
            //
            // lblBank
            //
            this.lblBank.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblBank.Location = new System.Drawing.Point(12, 12);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(40, 23);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "Bank:";
            this.lblBank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cmbBank
            //
            this.cmbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBank.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbBank.Location = new System.Drawing.Point(56, 12);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(250, 23);
            this.cmbBank.TabIndex = 1;
            this.cmbBank.SelectedIndexChanged += new System.EventHandler(this.cmbBank_SelectedIndexChanged);
            //
            // lblAccount
            //
            this.lblAccount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblAccount.Location = new System.Drawing.Point(320, 12);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(60, 23);
            this.lblAccount.TabIndex = 2;
            this.lblAccount.Text = "Account:";
            this.lblAccount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cmbAccount
            //
            this.cmbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbAccount.Location = new System.Drawing.Point(384, 12);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new System.Drawing.Size(200, 23);
            this.cmbAccount.TabIndex = 3;
            this.cmbAccount.SelectedIndexChanged += new System.EventHandler(this.cmbAccount_SelectedIndexChanged);
            //
            // lblBalance
            //
            this.lblBalance.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.lblBalance.ForeColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.lblBalance.Location = new System.Drawing.Point(600, 12);
            this.lblBalance.Name = "lblBalance";
            this.lblBalance.Size = new System.Drawing.Size(248, 23);
            this.lblBalance.TabIndex = 4;
            this.lblBalance.Text = "Balance: N/A";
            this.lblBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tabControl1
            //
            this.tabControl1.Controls.Add(this.tabCheques);
            this.tabControl1.Controls.Add(this.tabEntries);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tabControl1.Location = new System.Drawing.Point(0, 46);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(860, 474);
            this.tabControl1.TabIndex = 1;
            //
            // tabCheques
            //
            this.tabCheques.Controls.Add(this.dgvCheques);
            this.tabCheques.Controls.Add(this.panelCheque);
            this.tabCheques.Location = new System.Drawing.Point(4, 24);
            this.tabCheques.Name = "tabCheques";
            this.tabCheques.Size = new System.Drawing.Size(852, 446);
            this.tabCheques.TabIndex = 0;
            this.tabCheques.Text = "Incoming Cheques";
            //
            // panelCheque
            //
            this.panelCheque.Controls.Add(this.lblChequeNo);
            this.panelCheque.Controls.Add(this.txtChequeNo);
            this.panelCheque.Controls.Add(this.lblChequeAmount);
            this.panelCheque.Controls.Add(this.txtChequeAmount);
            this.panelCheque.Controls.Add(this.lblReceived);
            this.panelCheque.Controls.Add(this.dtpReceived);
            this.panelCheque.Controls.Add(this.lblRemarks);
            this.panelCheque.Controls.Add(this.txtRemarks);
            this.panelCheque.Controls.Add(this.btnAddCheque);
            this.panelCheque.Controls.Add(this.lblStatus);
            this.panelCheque.Controls.Add(this.cmbStatus);
            this.panelCheque.Controls.Add(this.btnSetStatus);
            this.panelCheque.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCheque.Location = new System.Drawing.Point(0, 0);
            this.panelCheque.Name = "panelCheque";
            this.panelCheque.Size = new System.Drawing.Size(852, 80);
            this.panelCheque.TabIndex = 0;
            //
            // lblChequeNo
            //
            this.lblChequeNo.Location = new System.Drawing.Point(8, 10);
            this.lblChequeNo.Name = "lblChequeNo";
            this.lblChequeNo.Size = new System.Drawing.Size(70, 23);
            this.lblChequeNo.TabIndex = 0;
            this.lblChequeNo.Text = "Cheque No:";
            this.lblChequeNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtChequeNo
            //
            this.txtChequeNo.Location = new System.Drawing.Point(80, 10);
            this.txtChequeNo.Name = "txtChequeNo";
            this.txtChequeNo.Size = new System.Drawing.Size(110, 23);
            this.txtChequeNo.TabIndex = 1;
            //
            // lblChequeAmount
            //
            this.lblChequeAmount.Location = new System.Drawing.Point(200, 10);
            this.lblChequeAmount.Name = "lblChequeAmount";
            this.lblChequeAmount.Size = new System.Drawing.Size(55, 23);
            this.lblChequeAmount.TabIndex = 2;
            this.lblChequeAmount.Text = "Amount:";
            this.lblChequeAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtChequeAmount
            //
            this.txtChequeAmount.Location = new System.Drawing.Point(258, 10);
            this.txtChequeAmount.Name = "txtChequeAmount";
            this.txtChequeAmount.Size = new System.Drawing.Size(100, 23);
            this.txtChequeAmount.TabIndex = 3;
            //
            // lblReceived
            //
            this.lblReceived.Location = new System.Drawing.Point(368, 10);
            this.lblReceived.Name = "lblReceived";
            this.lblReceived.Size = new System.Drawing.Size(60, 23);
            this.lblReceived.TabIndex = 4;
            this.lblReceived.Text = "Received:";
            this.lblReceived.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dtpReceived
            //
            this.dtpReceived.CustomFormat = "dd-MMM-yyyy";
            this.dtpReceived.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpReceived.Location = new System.Drawing.Point(430, 10);
            this.dtpReceived.Name = "dtpReceived";
            this.dtpReceived.Size = new System.Drawing.Size(110, 23);
            this.dtpReceived.TabIndex = 5;
            //
            // lblRemarks
            //
            this.lblRemarks.Location = new System.Drawing.Point(550, 10);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Size = new System.Drawing.Size(58, 23);
            this.lblRemarks.TabIndex = 6;
            this.lblRemarks.Text = "Remarks:";
            this.lblRemarks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtRemarks
            //
            this.txtRemarks.Location = new System.Drawing.Point(610, 10);
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(140, 23);
            this.txtRemarks.TabIndex = 7;
            //
            // btnAddCheque
            //
            this.btnAddCheque.Location = new System.Drawing.Point(758, 8);
            this.btnAddCheque.Name = "btnAddCheque";
            this.btnAddCheque.Size = new System.Drawing.Size(85, 27);
            this.btnAddCheque.TabIndex = 8;
            this.btnAddCheque.Text = "Add";
            this.btnAddCheque.UseVisualStyleBackColor = true;
            this.btnAddCheque.Click += new System.EventHandler(this.btnAddCheque_Click);
            //
            // lblStatus
            //
            this.lblStatus.Location = new System.Drawing.Point(8, 46);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(200, 23);
            this.lblStatus.TabIndex = 9;
            this.lblStatus.Text = "Set the selected cheque's status:";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cmbStatus
            //
            this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatus.Items.AddRange(new object[] { "Cleared", "Bounced", "Cancelled" });
            this.cmbStatus.Location = new System.Drawing.Point(210, 46);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(110, 23);
            this.cmbStatus.TabIndex = 10;
            //
            // btnSetStatus
            //
            this.btnSetStatus.Location = new System.Drawing.Point(328, 44);
            this.btnSetStatus.Name = "btnSetStatus";
            this.btnSetStatus.Size = new System.Drawing.Size(85, 27);
            this.btnSetStatus.TabIndex = 11;
            this.btnSetStatus.Text = "Set Status";
            this.btnSetStatus.UseVisualStyleBackColor = true;
            this.btnSetStatus.Click += new System.EventHandler(this.btnSetStatus_Click);
            //
            // dgvCheques
            //
            this.dgvCheques.AllowUserToAddRows = false;
            this.dgvCheques.AllowUserToDeleteRows = false;
            this.dgvCheques.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCheques.BackgroundColor = System.Drawing.Color.White;
            this.dgvCheques.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCheques.Location = new System.Drawing.Point(0, 80);
            this.dgvCheques.MultiSelect = false;
            this.dgvCheques.Name = "dgvCheques";
            this.dgvCheques.ReadOnly = true;
            this.dgvCheques.RowHeadersVisible = false;
            this.dgvCheques.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCheques.Size = new System.Drawing.Size(852, 366);
            this.dgvCheques.TabIndex = 1;
            this.dgvCheques.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvCheques_DataBindingComplete);
            //
            // tabEntries
            //
            this.tabEntries.Controls.Add(this.dgvEntries);
            this.tabEntries.Controls.Add(this.panelEntry);
            this.tabEntries.Location = new System.Drawing.Point(4, 24);
            this.tabEntries.Name = "tabEntries";
            this.tabEntries.Size = new System.Drawing.Size(852, 446);
            this.tabEntries.TabIndex = 1;
            this.tabEntries.Text = "Cash Deposits / Withdrawals";
            //
            // panelEntry
            //
            this.panelEntry.Controls.Add(this.lblEntryType);
            this.panelEntry.Controls.Add(this.cmbEntryType);
            this.panelEntry.Controls.Add(this.lblEntryAmount);
            this.panelEntry.Controls.Add(this.txtEntryAmount);
            this.panelEntry.Controls.Add(this.lblEntryDate);
            this.panelEntry.Controls.Add(this.dtpEntry);
            this.panelEntry.Controls.Add(this.lblDescription);
            this.panelEntry.Controls.Add(this.txtDescription);
            this.panelEntry.Controls.Add(this.btnAddEntry);
            this.panelEntry.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEntry.Location = new System.Drawing.Point(0, 0);
            this.panelEntry.Name = "panelEntry";
            this.panelEntry.Size = new System.Drawing.Size(852, 80);
            this.panelEntry.TabIndex = 0;
            //
            // lblEntryType
            //
            this.lblEntryType.Location = new System.Drawing.Point(8, 10);
            this.lblEntryType.Name = "lblEntryType";
            this.lblEntryType.Size = new System.Drawing.Size(40, 23);
            this.lblEntryType.TabIndex = 0;
            this.lblEntryType.Text = "Type:";
            this.lblEntryType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cmbEntryType
            //
            this.cmbEntryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntryType.Items.AddRange(new object[] { "Cash Deposit", "Cash Withdrawal" });
            this.cmbEntryType.Location = new System.Drawing.Point(50, 10);
            this.cmbEntryType.Name = "cmbEntryType";
            this.cmbEntryType.Size = new System.Drawing.Size(130, 23);
            this.cmbEntryType.TabIndex = 1;
            //
            // lblEntryAmount
            //
            this.lblEntryAmount.Location = new System.Drawing.Point(190, 10);
            this.lblEntryAmount.Name = "lblEntryAmount";
            this.lblEntryAmount.Size = new System.Drawing.Size(55, 23);
            this.lblEntryAmount.TabIndex = 2;
            this.lblEntryAmount.Text = "Amount:";
            this.lblEntryAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtEntryAmount
            //
            this.txtEntryAmount.Location = new System.Drawing.Point(248, 10);
            this.txtEntryAmount.Name = "txtEntryAmount";
            this.txtEntryAmount.Size = new System.Drawing.Size(100, 23);
            this.txtEntryAmount.TabIndex = 3;
            //
            // lblEntryDate
            //
            this.lblEntryDate.Location = new System.Drawing.Point(358, 10);
            this.lblEntryDate.Name = "lblEntryDate";
            this.lblEntryDate.Size = new System.Drawing.Size(38, 23);
            this.lblEntryDate.TabIndex = 4;
            this.lblEntryDate.Text = "Date:";
            this.lblEntryDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dtpEntry
            //
            this.dtpEntry.CustomFormat = "dd-MMM-yyyy";
            this.dtpEntry.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEntry.Location = new System.Drawing.Point(398, 10);
            this.dtpEntry.Name = "dtpEntry";
            this.dtpEntry.Size = new System.Drawing.Size(110, 23);
            this.dtpEntry.TabIndex = 5;
            //
            // lblDescription
            //
            this.lblDescription.Location = new System.Drawing.Point(518, 10);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(72, 23);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "Description:";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtDescription
            //
            this.txtDescription.Location = new System.Drawing.Point(592, 10);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(158, 23);
            this.txtDescription.TabIndex = 7;
            //
            // btnAddEntry
            //
            this.btnAddEntry.Location = new System.Drawing.Point(758, 8);
            this.btnAddEntry.Name = "btnAddEntry";
            this.btnAddEntry.Size = new System.Drawing.Size(85, 27);
            this.btnAddEntry.TabIndex = 8;
            this.btnAddEntry.Text = "Add";
            this.btnAddEntry.UseVisualStyleBackColor = true;
            this.btnAddEntry.Click += new System.EventHandler(this.btnAddEntry_Click);
            //
            // dgvEntries
            //
            this.dgvEntries.AllowUserToAddRows = false;
            this.dgvEntries.AllowUserToDeleteRows = false;
            this.dgvEntries.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvEntries.BackgroundColor = System.Drawing.Color.White;
            this.dgvEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEntries.Location = new System.Drawing.Point(0, 80);
            this.dgvEntries.Name = "dgvEntries";
            this.dgvEntries.ReadOnly = true;
            this.dgvEntries.RowHeadersVisible = false;
            this.dgvEntries.Size = new System.Drawing.Size(852, 366);
            this.dgvEntries.TabIndex = 1;
            this.dgvEntries.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvEntries_DataBindingComplete);
            //
            // BankReconciliationForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 520);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panelTop);
            this.MinimumSize = new System.Drawing.Size(876, 400);
            this.Name = "BankReconciliationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Incoming Cheques and Cash Entries";
            this.Load += new System.EventHandler(this.BankReconciliationForm_Load);
            this.panelTop.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabCheques.ResumeLayout(false);
            this.panelCheque.ResumeLayout(false);
            this.panelCheque.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheques)).EndInit();
            this.tabEntries.ResumeLayout(false);
            this.panelEntry.ResumeLayout(false);
            this.panelEntry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntries)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
