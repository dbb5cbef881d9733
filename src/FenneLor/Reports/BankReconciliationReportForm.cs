/*
 * Shows a bank reconciliation for one account over a date range. The user picks a bank, then an
 * account, and the form loads that account's cash entries and incoming cheques from a SQL Server
 * CE database into two grids and a summary panel. Choosing an account, pressing Search or pressing
 * Enter all lead to LoadData. LoadData fills entriesData and chequesData, works out the opening
 * and closing balances from them and from whole-account totals, and then refreshes the labels. The
 * PDF and Excel exports read the summary fields and the two tables as last loaded rather than
 * querying again, and ClearReport resets all of that state whenever no valid account is selected.
 */
using FenneLor.Database;
using FenneLor.Reports.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;

namespace FenneLor.Reports
{
    public partial class BankReconciliationReportForm : Form
    {
        /// <summary>
        /// Entries of the selected account that fall in the date range; this is also the entries
        /// grid's data source. It is null before the first load and after ClearReport.
        /// </summary>
        private DataTable entriesData;
        /// <summary>
        /// Cheques of the selected account that fall in the date range, bound to the cheques grid;
        /// it is null before the first load and after ClearReport.
        /// </summary>
        private DataTable chequesData;
        private Panel panelTop;
        private Panel panelHeader;
        private Label lblTitle;
        private Panel panelFilters;
        private Label lblFrom;
        private DateTimePicker dtpFrom;
        private Label lblTo;
        private DateTimePicker dtpTo;
        private Label lblBank;
        private ComboBox cmbBank;
        private Label lblAccount;
        private ComboBox cmbAccount;
        private Button btnSearch;
        private Button btnReset;
        private Button btnPreviewPdf;
        private Button btnExportPdf;
        private Button btnExportExcel;
        private Panel panelSummary;
        private Label lblSummaryHeader;
        private Label lblOpeningBalTitle;
        private Label lblOpeningBalValue;
        private Label lblDepositsTitle;
        private Label lblDepositsValue;
        private Label lblWithdrawalsTitle;
        private Label lblWithdrawalsValue;
        private Label lblSepLine1;
        private Label lblClearedTitle;
        private Label lblClearedValue;
        private Label lblUnclearedTitle;
        private Label lblUnclearedValue;
        private Label lblSepLine2;
        private Label lblClosingBalTitle;
        private Label lblClosingBalValue;
        private TabControl tabControl1;
        private TabPage tabEntries;
        private DataGridView dgvEntries;
        private TabPage tabCheques;
        private DataGridView dgvCheques;
        private Panel panelStatus;
        private Label lblRecordCount;
        /// <summary>
        /// -1 means no account has been resolved; LoadData refuses to query for any value of zero
        /// or below.
        /// </summary>
        private int selectedAccountID = -1;
        /// <summary>
        /// Trimmed combo texts of the chosen bank and account. They feed the account lookup, the
        /// status bar, the Excel file name and every export header.
        /// </summary>
        private string selectedBankName = "";
        private string selectedAccountNumber = "";
        /// <summary>
        /// Summary figures written by CalculateSummary and read by the summary panel, the combined
        /// PDF table, the subtitle and the Excel Summary sheet.
        /// </summary>
        private decimal openingBalance = 0;
        private decimal totalDeposits     = 0;
        private decimal totalWithdrawals  = 0;
        private decimal clearedCheques    = 0;
        private decimal unclearedCheques  = 0;
        private decimal closingBalance    = 0;
        // Shared by every formatted cell, so formatting creates no fonts.
        private static readonly Font boldCellFont = new Font("Segoe UI", 9F, FontStyle.Bold);
        private static readonly Font semiboldCellFont = new Font("Segoe UI Semibold", 9F);

        public BankReconciliationReportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// LoadBankNames ends by selecting the placeholder, which runs the bank handler and clears
        /// the report, so the form opens empty. The range then defaults to 1 January of the current
        /// year through now.
        /// </summary>
        private void BankReconciliationReportForm_Load(object sender, EventArgs e)
        {
            LoadBankNames();
            dtpFrom.Value = new DateTime(DateTime.Now.Year, 1, 1);
            dtpTo.Value   = DateTime.Now;
        }

        // =====================================================================
        // BANK / ACCOUNT DROPDOWNS
        // =====================================================================
        private void LoadBankNames()
        {
            // The placeholder at index 0 is what cmbBank_SelectedIndexChanged treats as no bank
            // chosen.
            cmbBank.Items.Clear();
            cmbBank.Items.Add("(Select Bank)");
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    conn.Open();
                    // DISTINCT lists each name once even if several Banks rows share it; the bank
                    // handler later maps a name back to a single BankID.
                    string query = "SELECT DISTINCT BankName FROM Banks ORDER BY BankName";
                    using (SqlCeCommand cmd = new SqlCeCommand(query, conn))
                    {
                        using (SqlCeDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Null or empty names are skipped so no blank item appears under
                                // the placeholder.
                                string name = dr["BankName"]?.ToString();
                                if (!string.IsNullOrEmpty(name))
                                    cmbBank.Items.Add(name);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After a failure the list keeps the placeholder and any names read before the
                // error.
                MessageBox.Show("Error loading banks: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // This runs after the try even when loading failed, so the bank handler fires and
            // leaves the report cleared.
            cmbBank.SelectedIndex = 0;
        }

        /// <summary>
        /// Resets the account state first, so any early return below leaves no previous account in
        /// use.
        /// </summary>
        private void cmbBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbAccount.Items.Clear();
            cmbAccount.Enabled = false;
            selectedAccountID     = -1;
            selectedBankName      = "";
            selectedAccountNumber = "";

            // Index 0 is the placeholder and -1 means nothing is selected; both clear the report.
            if (cmbBank.SelectedIndex <= 0)
            {
                ClearReport();
                return;
            }

            // The trimmed combo text becomes the bank name used for the lookups below and for
            // every label and export.
            selectedBankName = cmbBank.Text.Trim();

            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    conn.Open();

                    // ExecuteScalar yields the first matching BankID if several rows share the
                    // name; a null result leaves -1.
                    int bankID = -1;
                    using (SqlCeCommand cmdBid = new SqlCeCommand(
                        "SELECT BankID FROM Banks WHERE BankName = @BankName", conn))
                    {
                        cmdBid.Parameters.AddWithValue("@BankName", selectedBankName);
                        object res = cmdBid.ExecuteScalar();
                        if (res != null) bankID = Convert.ToInt32(res);
                    }

                    // With no BankID the account list stays empty and disabled.
                    if (bankID <= 0) return;

                    string query = @"SELECT AccountID, AccountNumber FROM Accounts WHERE BankID = @BankID";
                    using (SqlCeCommand cmd = new SqlCeCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@BankID", bankID);
                        using (SqlCeDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Only the number text goes into the items, so
                                // cmbAccount_SelectedIndexChanged has to look the AccountID up
                                // again.
                                cmbAccount.Items.Add(dr["AccountNumber"].ToString());
                            }
                        }
                    }

                    if (cmbAccount.Items.Count > 0)
                    {
                        cmbAccount.Enabled = true;
                        // Setting index 0 fires cmbAccount_SelectedIndexChanged, which loads the
                        // report for the first account straight away.
                        cmbAccount.SelectedIndex = 0;
                    }
                    else
                    {
                        // A bank with no accounts empties the grids and the summary.
                        ClearReport();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading accounts: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, meaning no item is selected, is ignored.
            if (cmbAccount.SelectedIndex < 0) return;

            // Resetting the ID before the lookup means a lookup that fails or finds nothing cannot
            // leave the previous account's ID in place.
            selectedAccountNumber = cmbAccount.Text.Trim();
            selectedAccountID = -1;
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    conn.Open();
                    // The combo holds only number text, so the number is paired with the bank
                    // name. The same number under another bank does not match, and if several rows
                    // do match, ExecuteScalar takes the first.
                    using (SqlCeCommand cmd = new SqlCeCommand(
                        "SELECT AccountID FROM Accounts WHERE AccountNumber = @AccountNumber AND BankID IN (SELECT BankID FROM Banks WHERE BankName = @BankName)", conn))
                    {
                        cmd.Parameters.AddWithValue("@AccountNumber", selectedAccountNumber);
                        cmd.Parameters.AddWithValue("@BankName", selectedBankName);
                        object res = cmd.ExecuteScalar();
                        if (res != null) selectedAccountID = Convert.ToInt32(res);
                    }
                }
            }
            catch (Exception) { }
            // Runs even when the AccountID lookup failed or found nothing; selectedAccountID is then
            // -1 and the report is cleared.
            LoadData();
        }

        // =====================================================================
        // MAIN DATA LOADING
        // =====================================================================
        private void LoadData()
        {
            // Needs a resolved account; otherwise the report is cleared instead of queried.
            if (selectedAccountID <= 0) { ClearReport(); return; }

            try
            {
                // One connection serves every step, and the order matters. LoadEntries and
                // LoadCheques must run before CalculateSummary, which sums entriesData and
                // chequesData. The panel and status bar then read the figures CalculateSummary
                // leaves behind.
                using (SqlCeConnection conn = new SqlCeConnection(DatabaseHelper.ConnectionString))
                {
                    conn.Open();
                    LoadEntries(conn);
                    LoadCheques(conn);
                    CalculateSummary(conn);
                    UpdateSummaryPanel();
                    UpdateStatusBar();
                }
            }
            catch (Exception ex)
            {
                // A failure part way through keeps whatever earlier steps already applied; for
                // example, the grids may show new rows while the summary labels keep the previous
                // figures.
                MessageBox.Show("Error loading report data: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // ---- Cash Entries ----
        private void LoadEntries(SqlCeConnection conn)
        {
            // Fetches every entry of the account, highest EntryID first. The date range is applied
            // in memory below, because EntryDate is read through its string form and parsed.
            string query = @"SELECT EntryID, EntryDate, EntryType, Description, Amount, PreviousBalance, Balance 
                             FROM GeneralEntries 
                             WHERE AccountID = @AccountID 
                             ORDER BY EntryID DESC";

            DataTable fullTable = new DataTable("GeneralEntries");
            using (SqlCeCommand cmd = new SqlCeCommand(query, conn))
            {
                // The account ID goes in as a parameter rather than being built into the SQL text.
                cmd.Parameters.AddWithValue("@AccountID", selectedAccountID);
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(cmd))
                {
                    adapter.Fill(fullTable);
                }
            }

            // Clone copies only the schema, giving an empty table with the same columns into which
            // matching rows are imported.
            DataTable filteredTable = fullTable.Clone();
            // Both bounds are cut to whole days, so the range includes both end days. An entry
            // stamped late in the evening of the To day compares equal to it and is kept.
            DateTime fromDate = dtpFrom.Value.Date;
            DateTime toDate   = dtpTo.Value.Date;

            foreach (DataRow row in fullTable.Rows)
            {
                DateTime entryDate;
                if (row["EntryDate"] != DBNull.Value &&
                    DateTime.TryParse(row["EntryDate"].ToString(), out entryDate))
                {
                    if (entryDate.Date >= fromDate && entryDate.Date <= toDate)
                    {
                        filteredTable.ImportRow(row);
                    }
                }
                else
                {
                    // Rows with no date or an unparseable one are kept whatever the range, so they
                    // appear in every period and count in the period totals.
                    filteredTable.ImportRow(row);
                }
            }

            entriesData = filteredTable;
            // The grid binds to the same table that the summary and the exports read, so all three
            // use identical rows.
            dgvEntries.DataSource = filteredTable;
            FormatEntriesGrid();
        }

        // ---- Bank Book Cheques ----
        private void LoadCheques(SqlCeConnection conn)
        {
            // Follows the same fetch-then-filter scheme as LoadEntries, keyed on DateReceived and
            // ordered newest ChequeID first.
            string query = @"SELECT ChequeID, ChequeNumber, Amount, DateReceived, Status, Remarks 
                             FROM BankBook 
                             WHERE AccountID = @AccountID 
                             ORDER BY ChequeID DESC";

            DataTable fullTable = new DataTable("BankBook");
            using (SqlCeCommand cmd = new SqlCeCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@AccountID", selectedAccountID);
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(cmd))
                {
                    adapter.Fill(fullTable);
                }
            }

            DataTable filteredTable = fullTable.Clone();
            DateTime fromDate = dtpFrom.Value.Date;
            DateTime toDate   = dtpTo.Value.Date;

            foreach (DataRow row in fullTable.Rows)
            {
                DateTime chqDate;
                if (row["DateReceived"] != DBNull.Value &&
                    DateTime.TryParse(row["DateReceived"].ToString(), out chqDate))
                {
                    if (chqDate.Date >= fromDate && chqDate.Date <= toDate)
                    {
                        filteredTable.ImportRow(row);
                    }
                }
                else
                {
                    // Undated or unparseable cheques are kept in every period, as entries are.
                    filteredTable.ImportRow(row);
                }
            }

            chequesData = filteredTable;
            dgvCheques.DataSource = filteredTable;
            FormatChequesGrid();
        }

        // ---- Summary Calculation ----
        private void CalculateSummary(SqlCeConnection conn)
        {
            // Period totals restart at zero on each run; openingBalance and closingBalance are
            // overwritten at the end of the method.
            totalDeposits    = 0;
            totalWithdrawals = 0;
            clearedCheques   = 0;
            unclearedCheques = 0;

            // Calculate from filtered grid data
            if (entriesData != null)
            {
                foreach (DataRow row in entriesData.Rows)
                {
                    // The type text is trimmed and a trailing dot is dropped, so "Cash Deposit."
                    // counts as a deposit; any other type adds to neither total.
                    string entryType = (row["EntryType"]?.ToString() ?? "").Trim().TrimEnd('.');
                    decimal amount = 0;
                    // A null or non-numeric Amount counts as 0.
                    if (row["Amount"] != DBNull.Value) decimal.TryParse(row["Amount"].ToString(), out amount);

                    if (entryType == "Cash Deposit") totalDeposits += amount;
                    else if (entryType == "Cash Withdrawal") totalWithdrawals += amount;
                }
            }

            if (chequesData != null)
            {
                foreach (DataRow row in chequesData.Rows)
                {
                    string status = (row["Status"]?.ToString() ?? "").Trim().TrimEnd('.');
                    decimal amount = 0;
                    if (row["Amount"] != DBNull.Value) decimal.TryParse(row["Amount"].ToString(), out amount);

                    // Every status other than Cleared, including an empty one, adds to
                    // unclearedCheques. That total is shown but never enters the closing balance.
                    if (status == "Cleared") clearedCheques += amount;
                    else unclearedCheques += amount;
                }
            }

            // Fetch the account's stored balance
            decimal storedBalance = 0;
            // A missing account row or a null Balance leaves storedBalance at 0.
            using (SqlCeCommand cmdBalance = new SqlCeCommand("SELECT Balance FROM Accounts WHERE AccountID = @AccountID", conn))
            {
                cmdBalance.Parameters.AddWithValue("@AccountID", selectedAccountID);
                object res = cmdBalance.ExecuteScalar();
                if (res != null && res != DBNull.Value) decimal.TryParse(res.ToString(), out storedBalance);
            }

            // Back out all recorded transactions from the stored balance
            decimal balanceBeforeTransactions = 0;
            decimal allDeposits = 0, allWithdrawals = 0, allClearedCheques = 0;

            // COALESCE turns an empty sum into 0, so Convert.ToDecimal always receives a number.
            // These whole-account sums ignore the date range.
            using (SqlCeCommand cmdSumDep = new SqlCeCommand(
                "SELECT COALESCE(SUM(Amount), 0) FROM GeneralEntries WHERE AccountID = @AccountID AND (EntryType = 'Cash Deposit' OR EntryType = 'Cash Deposit.')", conn))
            {
                cmdSumDep.Parameters.AddWithValue("@AccountID", selectedAccountID);
                allDeposits = Convert.ToDecimal(cmdSumDep.ExecuteScalar());
            }

            using (SqlCeCommand cmdSumWith = new SqlCeCommand(
                "SELECT COALESCE(SUM(Amount), 0) FROM GeneralEntries WHERE AccountID = @AccountID AND (EntryType = 'Cash Withdrawal' OR EntryType = 'Cash Withdrawal.')", conn))
            {
                cmdSumWith.Parameters.AddWithValue("@AccountID", selectedAccountID);
                allWithdrawals = Convert.ToDecimal(cmdSumWith.ExecuteScalar());
            }

            using (SqlCeCommand cmdSumChqs = new SqlCeCommand(
                "SELECT COALESCE(SUM(Amount), 0) FROM BankBook WHERE AccountID = @AccountID AND (Status = 'Cleared' OR Status = 'Cleared.')", conn))
            {
                cmdSumChqs.Parameters.AddWithValue("@AccountID", selectedAccountID);
                allClearedCheques = Convert.ToDecimal(cmdSumChqs.ExecuteScalar());
            }

            // Treats Accounts.Balance as already including every recorded deposit, withdrawal and
            // cleared cheque, and undoes them to reach the balance before any of them. Example: a
            // stored balance of 10,000, all deposits 6,000, all withdrawals 2,000 and all cleared
            // cheques 1,000 gives 10,000 - 6,000 + 2,000 - 1,000 = 5,000.
            balanceBeforeTransactions = storedBalance - allDeposits + allWithdrawals - allClearedCheques;

            // Calculate all transactions before the 'From Date'
            decimal transDepsBefore = 0;
            decimal transWithBefore = 0;
            decimal chqsBefore = 0;
            // Continuing the example: 4,000 of deposits, 1,500 of withdrawals and 700 of cleared
            // cheques dated before this day give an opening balance of 5,000 + 4,000 - 1,500 + 700
            // = 8,200. Period figures of 2,000, 500 and 300 then give a closing balance of 8,200 +
            // 2,000 - 500 + 300 = 10,000, which equals the stored balance because every row fell
            // before or inside the period.
            DateTime fromDate = dtpFrom.Value.Date;

            // Reads every entry again and keeps only those dated strictly before the From day.
            // Undated rows count in the whole-account sums above but never here.
            using (SqlCeCommand cmdHistEntries = new SqlCeCommand(
                "SELECT EntryDate, EntryType, Amount FROM GeneralEntries WHERE AccountID = @AccountID", conn))
            {
                cmdHistEntries.Parameters.AddWithValue("@AccountID", selectedAccountID);
                // Each reader is closed by its using block before the next command runs on the
                // same connection.
                using (SqlCeDataReader dr = cmdHistEntries.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        DateTime entryDate;
                        if (dr["EntryDate"] != DBNull.Value && DateTime.TryParse(dr["EntryDate"].ToString(), out entryDate))
                        {
                            // Strict less-than leaves entries on the From day itself to the period
                            // totals, so no entry is counted both before and inside the period.
                            if (entryDate.Date < fromDate)
                            {
                                string entryType = (dr["EntryType"]?.ToString() ?? "").Trim().TrimEnd('.');
                                decimal amount = 0;
                                if (dr["Amount"] != DBNull.Value) decimal.TryParse(dr["Amount"].ToString(), out amount);

                                if (entryType == "Cash Deposit") transDepsBefore += amount;
                                else if (entryType == "Cash Withdrawal") transWithBefore += amount;
                            }
                        }
                    }
                }
            }

            // Only cleared cheques received before the From day feed the opening balance; cheques
            // with any other status are skipped.
            using (SqlCeCommand cmdHistChqs = new SqlCeCommand(
                "SELECT DateReceived, Status, Amount FROM BankBook WHERE AccountID = @AccountID", conn))
            {
                cmdHistChqs.Parameters.AddWithValue("@AccountID", selectedAccountID);
                using (SqlCeDataReader dr = cmdHistChqs.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        DateTime chqDate;
                        if (dr["DateReceived"] != DBNull.Value && DateTime.TryParse(dr["DateReceived"].ToString(), out chqDate))
                        {
                            if (chqDate.Date < fromDate)
                            {
                                string status = (dr["Status"]?.ToString() ?? "").Trim().TrimEnd('.');
                                decimal amount = 0;
                                if (dr["Amount"] != DBNull.Value) decimal.TryParse(dr["Amount"].ToString(), out amount);

                                if (status == "Cleared") chqsBefore += amount;
                            }
                        }
                    }
                }
            }

            // Calculate the true opening balance as of the start of the selected period
            openingBalance = balanceBeforeTransactions + transDepsBefore - transWithBefore + chqsBefore;

            // Calculate closing using the filtered period transactions
            closingBalance = openingBalance + totalDeposits - totalWithdrawals + clearedCheques;
        }

        // =====================================================================
        // GRID FORMATTING
        // =====================================================================
        private void FormatEntriesGrid()
        {
            // Returns early when binding produced no columns, leaving nothing to name or size.
            if (dgvEntries.Columns.Count == 0) return;

            dgvEntries.DefaultCellStyle.Font = new Font("Segoe UI", 10F);
            dgvEntries.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            dgvEntries.RowTemplate.Height = 28;

            // EntryID stays in the table, where BuildCombinedData sorts by it, but is hidden in
            // the grid; PreviousBalance is hidden too.
            if (dgvEntries.Columns.Contains("EntryID")) dgvEntries.Columns["EntryID"].Visible = false;
            if (dgvEntries.Columns.Contains("PreviousBalance")) dgvEntries.Columns["PreviousBalance"].Visible = false;

            // The serial column is unbound. It is added only when absent, so repeated loads don't
            // stack columns.
            if (!dgvEntries.Columns.Contains("SerialNo"))
            {
                var serialCol = new DataGridViewTextBoxColumn
                {
                    Name = "SerialNo",
                    HeaderText = "#",
                    ReadOnly = true,
                    DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleCenter },
                    HeaderCell = { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } }
                };
                // Inserting at position 0 puts the serial number to the left of all bound columns.
                dgvEntries.Columns.Insert(0, serialCol);
            }

            // Unbound cells get nothing from the table, so a number is written into each row,
            // starting at 1 for the top row. Because the query orders rows newest first, row 1 is
            // the highest EntryID in range.
            for (int i = 0; i < dgvEntries.Rows.Count; i++)
                dgvEntries.Rows[i].Cells["SerialNo"].Value = (i + 1).ToString();

            // SetCol skips names the grid lacks. The formats show dates as day, short month name
            // and year, and amounts with group separators and two decimals.
            SetCol(dgvEntries, "EntryDate", "Date", 100, "dd-MMM-yyyy");
            SetCol(dgvEntries, "EntryType", "Type", 130);
            SetCol(dgvEntries, "Description", "Description", 250);
            SetCol(dgvEntries, "Amount", "Amount", 120, "#,0.00", DataGridViewContentAlignment.MiddleRight);
            SetCol(dgvEntries, "Balance", "Balance", 130, "#,0.00", DataGridViewContentAlignment.MiddleRight);

            // In Fill mode the columns share the grid's width in proportion to FillWeight, so
            // these weights, not the widths above, set the final sizes.
            dgvEntries.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            SetFillWeight(dgvEntries, "SerialNo", 30);
            SetFillWeight(dgvEntries, "EntryDate", 80);
            SetFillWeight(dgvEntries, "EntryType", 100);
            SetFillWeight(dgvEntries, "Description", 200);
            SetFillWeight(dgvEntries, "Amount", 90);
            SetFillWeight(dgvEntries, "Balance", 90);
        }

        private void FormatChequesGrid()
        {
            // Mirrors FormatEntriesGrid for the cheques grid, with its own columns and weights.
            if (dgvCheques.Columns.Count == 0) return;

            dgvCheques.DefaultCellStyle.Font = new Font("Segoe UI", 10F);
            dgvCheques.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            dgvCheques.RowTemplate.Height = 28;

            // ChequeID is hidden in the grid but stays in the table.
            if (dgvCheques.Columns.Contains("ChequeID")) dgvCheques.Columns["ChequeID"].Visible = false;

            if (!dgvCheques.Columns.Contains("SerialNo"))
            {
                var serialCol = new DataGridViewTextBoxColumn
                {
                    Name = "SerialNo",
                    HeaderText = "#",
                    ReadOnly = true,
                    DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleCenter },
                    HeaderCell = { Style = { Alignment = DataGridViewContentAlignment.MiddleCenter } }
                };
                dgvCheques.Columns.Insert(0, serialCol);
            }

            for (int i = 0; i < dgvCheques.Rows.Count; i++)
                dgvCheques.Rows[i].Cells["SerialNo"].Value = (i + 1).ToString();

            SetCol(dgvCheques, "ChequeNumber", "Cheque #", 130);
            SetCol(dgvCheques, "Amount", "Amount", 120, "#,0.00", DataGridViewContentAlignment.MiddleRight);
            SetCol(dgvCheques, "DateReceived", "Date Received", 120, "dd-MMM-yyyy");
            SetCol(dgvCheques, "Status", "Status", 110);
            SetCol(dgvCheques, "Remarks", "Remarks", 200);

            dgvCheques.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            SetFillWeight(dgvCheques, "SerialNo", 30);
            SetFillWeight(dgvCheques, "ChequeNumber", 100);
            SetFillWeight(dgvCheques, "Amount", 90);
            SetFillWeight(dgvCheques, "DateReceived", 90);
            SetFillWeight(dgvCheques, "Status", 80);
            SetFillWeight(dgvCheques, "Remarks", 160);
        }

        /// <summary>
        /// Applies the weight only to a column that exists and is visible, so hidden ID columns are
        /// left alone.
        /// </summary>
        private void SetFillWeight(DataGridView dgv, string colName, float weight)
        {
            if (dgv.Columns.Contains(colName) && dgv.Columns[colName].Visible)
                dgv.Columns[colName].FillWeight = weight;
        }

        /// <summary>
        /// A null or empty format or a null alignment leaves that setting unchanged. The alignment
        /// is applied to both cells and header so they line up.
        /// </summary>
        private void SetCol(DataGridView dgv, string colName, string header, int width,
            string format = null, DataGridViewContentAlignment? align = null)
        {
            if (!dgv.Columns.Contains(colName)) return;
            dgv.Columns[colName].HeaderText = header;
            dgv.Columns[colName].Width = width;
            if (!string.IsNullOrEmpty(format)) dgv.Columns[colName].DefaultCellStyle.Format = format;
            if (align != null)
            {
                dgv.Columns[colName].DefaultCellStyle.Alignment = align.Value;
                dgv.Columns[colName].HeaderCell.Style.Alignment = align.Value;
            }
        }

        // ---- Cell Formatting Events ----
        private void dgvEntries_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Colours the type text green for deposits and red for withdrawals, using the same
            // trimmed, dot-stripped comparison as the totals; other types keep the default style.
            if (dgvEntries.Columns[e.ColumnIndex].Name == "EntryType" && e.Value != null)
            {
                string type = e.Value.ToString().Trim().TrimEnd('.');
                if (type == "Cash Deposit")
                {
                    e.CellStyle.ForeColor = Color.FromArgb(0, 128, 0);
                    e.CellStyle.Font = boldCellFont;
                }
                else if (type == "Cash Withdrawal")
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.Font = boldCellFont;
                }
            }

            // Amount has no type of its own, so its colour comes from the EntryType cell of the
            // same row; the bounds check skips indexes outside the grid's rows.
            if (dgvEntries.Columns[e.ColumnIndex].Name == "Amount" && e.Value != null)
            {
                if (e.RowIndex >= 0 && e.RowIndex < dgvEntries.Rows.Count)
                {
                    string entryType = (dgvEntries.Rows[e.RowIndex].Cells["EntryType"].Value?.ToString() ?? "").Trim().TrimEnd('.');
                    if (entryType == "Cash Deposit") e.CellStyle.ForeColor = Color.FromArgb(0, 128, 0);
                    else if (entryType == "Cash Withdrawal") e.CellStyle.ForeColor = Color.Red;
                }
            }

            // Negative balances show red and zero or positive ones dark green; a value that
            // doesn't parse keeps the default style.
            if (dgvEntries.Columns[e.ColumnIndex].Name == "Balance" && e.Value != null)
            {
                decimal val;
                if (decimal.TryParse(e.Value.ToString(), out val))
                {
                    if (val < 0) e.CellStyle.ForeColor = Color.Red;
                    else         e.CellStyle.ForeColor = Color.FromArgb(0, 100, 0);
                    e.CellStyle.Font = semiboldCellFont;
                }
            }
        }

        private void dgvCheques_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Sorts statuses into green, red and amber groups after trimming and dropping a
            // trailing dot; a status outside these cases keeps the default style.
            if (dgvCheques.Columns[e.ColumnIndex].Name == "Status" && e.Value != null)
            {
                string status = e.Value.ToString().Trim().TrimEnd('.');
                switch (status)
                {
                    case "Cleared":
                        e.CellStyle.ForeColor = Color.FromArgb(0, 128, 0);
                        e.CellStyle.Font = boldCellFont;
                        break;
                    case "Bounced":
                    case "Returned":
                    case "Cancelled":
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.Font = boldCellFont;
                        break;
                    case "Clearing":
                    case "On Hold":
                        e.CellStyle.ForeColor = Color.FromArgb(200, 150, 0);
                        e.CellStyle.Font = boldCellFont;
                        break;
                }
            }

            // Amount takes green or red from the row's Status; the amber statuses leave it in the
            // default colour.
            if (dgvCheques.Columns[e.ColumnIndex].Name == "Amount" && e.Value != null)
            {
                // A negative row index has no Status cell to read.
                if (e.RowIndex < 0) return;
                string status = (dgvCheques.Rows[e.RowIndex].Cells["Status"].Value?.ToString() ?? "").Trim().TrimEnd('.');
                if (status == "Cleared") e.CellStyle.ForeColor = Color.FromArgb(0, 128, 0);
                else if (status == "Bounced" || status == "Returned" || status == "Cancelled") e.CellStyle.ForeColor = Color.Red;
            }
        }

        // =====================================================================
        // SUMMARY PANEL
        // =====================================================================
        private void UpdateSummaryPanel()
        {
            // Every figure uses grouping and two decimals; for example, 1234567.5 shows as
            // 1,234,567.50.
            lblOpeningBalValue.Text = openingBalance.ToString("#,0.00");
            lblOpeningBalValue.ForeColor = openingBalance < 0 ? Color.Red : Color.FromArgb(60, 60, 60);

            lblDepositsValue.Text    = totalDeposits.ToString("#,0.00");
            lblWithdrawalsValue.Text = totalWithdrawals.ToString("#,0.00");
            lblClearedValue.Text     = clearedCheques.ToString("#,0.00");
            lblUnclearedValue.Text   = unclearedCheques.ToString("#,0.00");
            lblClosingBalValue.Text  = closingBalance.ToString("#,0.00");

            // The closing balance is coloured red below zero, grey at exactly zero and green
            // above.
            if (closingBalance < 0)
                lblClosingBalValue.ForeColor = Color.Red;
            else if (closingBalance == 0)
                lblClosingBalValue.ForeColor = Color.FromArgb(80, 80, 80);
            else
                lblClosingBalValue.ForeColor = Color.FromArgb(0, 128, 0);
        }

        private void UpdateStatusBar()
        {
            // Counts fall back to 0 when the tables are null.
            int entriesCount = entriesData != null ? entriesData.Rows.Count : 0;
            int chequesCount = chequesData != null ? chequesData.Rows.Count : 0;
            // The period shown comes from the pickers' current values.
            lblRecordCount.Text = string.Format(
                "{0} entries   |   {1} cheques   |   {2}, Account: {3}   |   Period: {4} to {5}",
                entriesCount, chequesCount, selectedBankName, selectedAccountNumber,
                dtpFrom.Value.ToString("dd/MM/yyyy"), dtpTo.Value.ToString("dd/MM/yyyy"));
        }

        private void ClearReport()
        {
            // Unbinding the grids and nulling the tables makes HasData false, so exports are
            // refused until the next successful load.
            dgvEntries.DataSource = null;
            dgvCheques.DataSource = null;
            entriesData = null;
            chequesData = null;
            // The chained assignment sets all six summary figures to zero before the labels are
            // refreshed.
            openingBalance = totalDeposits = totalWithdrawals
                = clearedCheques = unclearedCheques = closingBalance = 0;
            UpdateSummaryPanel();
            lblRecordCount.Text = "Select a bank and account";
        }

        // =====================================================================
        // BUTTON HANDLERS
        // =====================================================================
        private void btnSearch_Click(object sender, EventArgs e) { LoadData(); }

        /// <summary>
        /// Restores the default range, then selects the placeholder bank. When that changes the
        /// index, the bank handler clears the account list and the report.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            dtpFrom.Value = new DateTime(DateTime.Now.Year, 1, 1);
            dtpTo.Value   = DateTime.Now;
            cmbBank.SelectedIndex = 0;
        }

        // =====================================================================
        // PDF / EXCEL EXPORT
        // =====================================================================
        private void btnPreviewPdf_Click(object sender, EventArgs e)
        {
            // HasData shows a message and stops when both tables are empty. The PDF receives the
            // combined ledger built from the loaded tables, not the grids themselves.
            if (!HasData()) return;
            DataTable combinedData = BuildCombinedData();
            string subtitle = BuildSubtitle();
            PdfReportGenerator.GenerateAndPreview(
                "Bank Reconciliation Report", subtitle, combinedData,
                GetCombinedReportColumns(), true, true);
        }

        private void btnExportPdf_Click(object sender, EventArgs e)
        {
            // Takes the same inputs as the preview and hands them to the save-dialog export.
            if (!HasData()) return;
            DataTable combinedData = BuildCombinedData();
            string subtitle = BuildSubtitle();
            PdfReportGenerator.ExportWithSaveDialog(
                "Bank Reconciliation Report", subtitle, combinedData,
                GetCombinedReportColumns(), true, true);
        }

        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            if (!HasData()) return;

            // The dialog is disposed when the using block ends, whether or not the user saves.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // The default name is BankReconciliation_, then the bank name with spaces removed,
                // an underscore and today's date as yyyyMMdd.
                sfd.FileName = "BankReconciliation_" + selectedBankName.Replace(" ", "") + "_" +
                               DateTime.Now.ToString("yyyyMMdd") + ".xlsx";
                sfd.Title = "Export Bank Reconciliation Report";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The success message and the shell-execute open, which starts whatever
                        // the system uses for .xlsx, run only after ExportToExcel returns. An
                        // exception from the export or the open lands in the catch.
                        ExportToExcel(sfd.FileName);
                        MessageBox.Show("Report exported successfully to:\n" + sfd.FileName,
                            "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        System.Diagnostics.Process.Start(
                            new System.Diagnostics.ProcessStartInfo(sfd.FileName) { UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        // Failures are reported in a message and the form stays open.
                        MessageBox.Show("Error exporting Excel: " + ex.Message,
                            "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void BankReconciliationReportForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview on the form lets Escape close it and Enter reload from any focused
            // control; Handled keeps the key from reaching that control.
            if (e.KeyCode == Keys.Escape) { Close(); e.Handled = true; }
            else if (e.KeyCode == Keys.Return) { LoadData(); e.Handled = true; }
        }

        // =====================================================================
        // COMBINED DATA FOR PDF / EXCEL
        // =====================================================================
        private DataTable BuildCombinedData()
        {
            // Builds one ledger for the PDF from entries and cleared cheques. Every row carries a
            // running balance, and amounts are split into Deposit and Withdrawal columns.
            DataTable combined = new DataTable();
            combined.Columns.Add("Date",        typeof(string));
            combined.Columns.Add("Type",        typeof(string));
            combined.Columns.Add("Description", typeof(string));
            combined.Columns.Add("Deposit",     typeof(decimal));
            combined.Columns.Add("Withdrawal",  typeof(decimal));
            combined.Columns.Add("Balance",     typeof(decimal));

            if (entriesData != null)
            {
                // Sorting a view of its own by EntryID ascending puts the running balance in entry
                // order, while the grid, bound to the same table, keeps its descending order.
                DataView dv = new DataView(entriesData);
                dv.Sort = "EntryID ASC";
                // The running balance starts at openingBalance. For example, from 1,000 a deposit
                // of 500 gives 1,500, a withdrawal of 200 gives 1,300, and a cleared cheque of 300
                // then gives 1,600. The same rows make up the period totals, so the last balance
                // matches closingBalance.
                decimal runningBalance = openingBalance;

                foreach (DataRowView rowView in dv)
                {
                    string entryType = (rowView["EntryType"]?.ToString() ?? "").Trim().TrimEnd('.');
                    decimal amount = 0;
                    if (rowView["Amount"] != DBNull.Value) decimal.TryParse(rowView["Amount"].ToString(), out amount);

                    // An undated or unparseable date gives an empty Date cell.
                    string dateStr = "";
                    DateTime date;
                    if (rowView["EntryDate"] != DBNull.Value && DateTime.TryParse(rowView["EntryDate"].ToString(), out date))
                        dateStr = date.ToString("dd/MM/yyyy");

                    string desc = rowView["Description"]?.ToString() ?? "";
                    decimal deposit = 0, withdrawal = 0;

                    // Types other than deposit or withdrawal get zeros in both columns and leave
                    // the balance unchanged.
                    if (entryType == "Cash Deposit") { deposit = amount; runningBalance += amount; }
                    else if (entryType == "Cash Withdrawal") { withdrawal = amount; runningBalance -= amount; }

                    combined.Rows.Add(dateStr, entryType, desc, deposit, withdrawal, runningBalance);
                }

                if (chequesData != null)
                {
                    // Cheques follow all entries, in the table's newest-first order, and are not
                    // merged in by date; uncleared ones are left out.
                    foreach (DataRow chqRow in chequesData.Rows)
                    {
                        string status = (chqRow["Status"]?.ToString() ?? "").Trim().TrimEnd('.');
                        if (status != "Cleared") continue;

                        decimal chqAmount = 0;
                        if (chqRow["Amount"] != DBNull.Value) decimal.TryParse(chqRow["Amount"].ToString(), out chqAmount);

                        string chqDateStr = "";
                        DateTime chqDate;
                        if (chqRow["DateReceived"] != DBNull.Value && DateTime.TryParse(chqRow["DateReceived"].ToString(), out chqDate))
                            chqDateStr = chqDate.ToString("dd/MM/yyyy");

                        string chqNum = chqRow["ChequeNumber"]?.ToString() ?? "";
                        string chqDesc = "Cheque #" + chqNum + " (Cleared)";

                        runningBalance += chqAmount;
                        // A cleared cheque is written as a deposit with a zero withdrawal.
                        combined.Rows.Add(chqDateStr, "Incoming Cheque", chqDesc, chqAmount, 0m, runningBalance);
                    }
                }
            }
            return combined;
        }

        private List<ReportColumn> GetCombinedReportColumns()
        {
            // The keys match the six columns BuildCombinedData creates, in the same order.
            return new List<ReportColumn>
            {
                new ReportColumn("Date",        "Date",        1.0f, ColumnAlignment.Center, "",     false),
                new ReportColumn("Type",        "Type",        1.3f, ColumnAlignment.Left,   "",     false),
                new ReportColumn("Description", "Description", 2.5f, ColumnAlignment.Left,   "",     false),
                new ReportColumn("Deposit",     "Deposit",     1.2f, ColumnAlignment.Right,  "N2",   false),
                new ReportColumn("Withdrawal",  "Withdrawal",  1.2f, ColumnAlignment.Right,  "N2",   true),
                new ReportColumn("Balance",     "Balance",     1.2f, ColumnAlignment.Right,  "N2",   true),
            };
        }

        private string BuildSubtitle()
        {
            // Summarises bank, account, range and the two balances, with the balances prefixed
            // "Rs.".
            return string.Format("{0} — Account: {1}   |   Period: {2} to {3}   |   Opening: Rs. {4}   Closing: Rs. {5}",
                selectedBankName, selectedAccountNumber,
                dtpFrom.Value.ToString("dd/MM/yyyy"), dtpTo.Value.ToString("dd/MM/yyyy"),
                openingBalance.ToString("#,0.00"), closingBalance.ToString("#,0.00"));
        }

        private bool HasData()
        {
            // Either table having at least one row is enough to allow an export.
            bool hasEntries = entriesData != null && entriesData.Rows.Count > 0;
            bool hasCheques = chequesData != null && chequesData.Rows.Count > 0;
            if (!hasEntries && !hasCheques)
            {
                MessageBox.Show("No data to export. Please select a bank, account and date range.",
                    "No Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        // =====================================================================
        // EXCEL EXPORT
        // =====================================================================
        private void ExportToExcel(string filePath)
        {
            // Builds a workbook with a Deposits & Withdrawals sheet and an Incoming Cheques sheet,
            // each only when its table has rows, and always a Summary sheet, then saves it to
            // filePath.
            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage())
            {
                if (entriesData != null && entriesData.Rows.Count > 0)
                {
                    var ws = package.Workbook.Worksheets.Add("Deposits & Withdrawals");
                    // Rows 1 and 2 hold the title and subtitle, row 3 stays blank, row 4 holds the
                    // column headers and data begins at row 5.
                    WriteExcelHeader(ws, "Deposits & Withdrawals");
                    string[] excelHeaders = { "Date", "Type", "Description", "Amount", "Balance" };
                    // dbFields lines up with excelHeaders by position, so sheet column c + 1 shows
                    // dbFields[c].
                    string[] dbFields     = { "EntryDate", "EntryType", "Description", "Amount", "Balance" };
                    WriteExcelColumns(ws, 4, excelHeaders);

                    int startRow = 5;
                    decimal totalAmount = 0;
                    foreach (DataRow row in entriesData.Rows)
                    {
                        for (int c = 0; c < dbFields.Length; c++)
                        {
                            object val = row[dbFields[c]];
                            // A null cell is left blank.
                            if (val == DBNull.Value) continue;
                            if (dbFields[c] == "Amount" || dbFields[c] == "Balance")
                            {
                                decimal dVal;
                                if (decimal.TryParse(val.ToString(), out dVal))
                                {
                                    ws.Cells[startRow, c + 1].Value = dVal;
                                    ws.Cells[startRow, c + 1].Style.Numberformat.Format = "#,##0.00";
                                    // The footer total adds every Amount, deposits and withdrawals
                                    // alike; amounts that don't parse are left blank and not
                                    // counted.
                                    if (dbFields[c] == "Amount") totalAmount += dVal;
                                }
                            }
                            else if (dbFields[c] == "EntryDate")
                            {
                                DateTime dt;
                                if (DateTime.TryParse(val.ToString(), out dt))
                                    ws.Cells[startRow, c + 1].Value = dt.ToString("dd/MM/yyyy");
                                else
                                    ws.Cells[startRow, c + 1].Value = val.ToString();
                            }
                            else
                            {
                                ws.Cells[startRow, c + 1].Value = val.ToString();
                            }
                        }
                        startRow++;
                    }
                    // Footer
                    ws.Cells[startRow, 3].Value = "TOTAL:";
                    ws.Cells[startRow, 3].Style.Font.Bold = true;
                    // The total sits under Amount in column 4, with its label one column to the
                    // left.
                    ws.Cells[startRow, 4].Value = totalAmount;
                    ws.Cells[startRow, 4].Style.Numberformat.Format = "#,##0.00";
                    ws.Cells[startRow, 4].Style.Font.Bold = true;
                    ws.Cells[startRow, 4].Style.Font.Color.SetColor(Color.FromArgb(139, 0, 0));
                    // Dimension spans every written cell, so autofit covers the title, headers,
                    // data and footer.
                    ws.Cells[ws.Dimension.Address].AutoFitColumns();
                }

                if (chequesData != null && chequesData.Rows.Count > 0)
                {
                    var ws = package.Workbook.Worksheets.Add("Incoming Cheques");
                    WriteExcelHeader(ws, "Incoming Cheques");
                    string[] excelHeaders = { "Cheque #", "Amount", "Date Received", "Status", "Remarks" };
                    string[] dbFields     = { "ChequeNumber", "Amount", "DateReceived", "Status", "Remarks" };
                    WriteExcelColumns(ws, 4, excelHeaders);

                    int startRow = 5;
                    decimal totalChq = 0;
                    foreach (DataRow row in chequesData.Rows)
                    {
                        for (int c = 0; c < dbFields.Length; c++)
                        {
                            object val = row[dbFields[c]];
                            if (val == DBNull.Value) continue;
                            if (dbFields[c] == "Amount")
                            {
                                decimal dVal;
                                if (decimal.TryParse(val.ToString(), out dVal))
                                {
                                    ws.Cells[startRow, c + 1].Value = dVal;
                                    ws.Cells[startRow, c + 1].Style.Numberformat.Format = "#,##0.00";
                                    // Here the total covers every cheque, whatever its status.
                                    totalChq += dVal;
                                }
                            }
                            else if (dbFields[c] == "DateReceived")
                            {
                                DateTime dt;
                                if (DateTime.TryParse(val.ToString(), out dt))
                                    ws.Cells[startRow, c + 1].Value = dt.ToString("dd/MM/yyyy");
                                else
                                    ws.Cells[startRow, c + 1].Value = val.ToString();
                            }
                            else
                            {
                                ws.Cells[startRow, c + 1].Value = val.ToString();
                            }
                        }
                        startRow++;
                    }
                    // The label goes in column 1 and the total under Amount in column 2.
                    ws.Cells[startRow, 1].Value = "TOTAL:";
                    ws.Cells[startRow, 1].Style.Font.Bold = true;
                    ws.Cells[startRow, 2].Value = totalChq;
                    ws.Cells[startRow, 2].Style.Numberformat.Format = "#,##0.00";
                    ws.Cells[startRow, 2].Style.Font.Bold = true;
                    ws.Cells[startRow, 2].Style.Font.Color.SetColor(Color.FromArgb(139, 0, 0));
                    ws.Cells[ws.Dimension.Address].AutoFitColumns();
                }

                // Summary sheet
                var summarySheet = package.Workbook.Worksheets.Add("Summary");
                WriteExcelHeader(summarySheet, "Reconciliation Summary");
                int summaryRow = 4;
                // Labels go in column 1 and values in column 2, starting at row 4; each bare
                // summaryRow++ leaves a blank spacer row between groups.
                WriteSummaryRow(summarySheet, summaryRow++, "Bank:", selectedBankName);
                WriteSummaryRow(summarySheet, summaryRow++, "Account:", selectedAccountNumber);
                WriteSummaryRow(summarySheet, summaryRow++, "Period:", dtpFrom.Value.ToString("dd/MM/yyyy") + " to " + dtpTo.Value.ToString("dd/MM/yyyy"));
                summaryRow++;
                WriteSummaryAmount(summarySheet, summaryRow++, "Opening Balance:", openingBalance);
                WriteSummaryAmount(summarySheet, summaryRow++, "(+) Total Deposits:", totalDeposits);
                WriteSummaryAmount(summarySheet, summaryRow++, "(-) Total Withdrawals:", totalWithdrawals);
                summaryRow++;
                WriteSummaryAmount(summarySheet, summaryRow++, "(+) Cleared Cheques:", clearedCheques);
                WriteSummaryAmount(summarySheet, summaryRow++, "Uncleared Cheques:", unclearedCheques);
                summaryRow++;
                // summaryRow is not advanced here because the lines below restyle this same CLOSING
                // BALANCE row.
                WriteSummaryAmount(summarySheet, summaryRow, "CLOSING BALANCE:", closingBalance);
                // Enlarges and bolds both the label and the value of the closing row.
                summarySheet.Cells[summaryRow, 1].Style.Font.Bold = true;
                summarySheet.Cells[summaryRow, 1].Style.Font.Size = 12;
                summarySheet.Cells[summaryRow, 2].Style.Font.Bold = true;
                summarySheet.Cells[summaryRow, 2].Style.Font.Size = 12;
                summarySheet.Cells[summaryRow, 2].Style.Font.Color.SetColor(Color.FromArgb(139, 0, 0));
                // Fixed widths are used on this sheet instead of autofit.
                summarySheet.Column(1).Width = 25;
                summarySheet.Column(2).Width = 20;

                package.SaveAs(new System.IO.FileInfo(filePath));
            }
        }

        private void WriteExcelHeader(OfficeOpenXml.ExcelWorksheet ws, string title)
        {
            // Every sheet gets the same title prefix and a subtitle built from the current bank,
            // account and picker dates.
            ws.Cells[1, 1].Value = "Bank Reconciliation Report - " + title;
            ws.Cells[1, 1].Style.Font.Size = 14;
            ws.Cells[1, 1].Style.Font.Bold = true;
            ws.Cells[1, 1].Style.Font.Color.SetColor(Color.FromArgb(139, 0, 0));

            string subtitle = string.Format("{0} — Account: {1}   |   Period: {2} to {3}",
                selectedBankName, selectedAccountNumber,
                dtpFrom.Value.ToString("dd/MM/yyyy"), dtpTo.Value.ToString("dd/MM/yyyy"));
            ws.Cells[2, 1].Value = subtitle;
            ws.Cells[2, 1].Style.Font.Italic = true;
            ws.Cells[2, 1].Style.Font.Color.SetColor(Color.Gray);
        }

        private void WriteExcelColumns(OfficeOpenXml.ExcelWorksheet ws, int row, string[] headers)
        {
            for (int c = 0; c < headers.Length; c++)
            {
                // Header cells are bold white text on a solid dark red fill.
                ws.Cells[row, c + 1].Value = headers[c];
                ws.Cells[row, c + 1].Style.Font.Bold = true;
                ws.Cells[row, c + 1].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                ws.Cells[row, c + 1].Style.Fill.BackgroundColor.SetColor(Color.FromArgb(139, 0, 0));
                ws.Cells[row, c + 1].Style.Font.Color.SetColor(Color.White);
            }
        }

        private void WriteSummaryRow(OfficeOpenXml.ExcelWorksheet ws, int row, string label, string value)
        {
            ws.Cells[row, 1].Value = label;
            ws.Cells[row, 1].Style.Font.Bold = true;
            ws.Cells[row, 2].Value = value;
        }

        /// <summary>
        /// Stores the amount as a number with a two-decimal format, so it stays numeric in the
        /// sheet rather than becoming text.
        /// </summary>
        private void WriteSummaryAmount(OfficeOpenXml.ExcelWorksheet ws, int row, string label, decimal amount)
        {
            ws.Cells[row, 1].Value = label;
            ws.Cells[row, 1].Style.Font.Bold = true;
            ws.Cells[row, 2].Value = amount;
            ws.Cells[row, 2].Style.Numberformat.Format = "#,##0.00";
        }
    }
}
