/*
 * Lets the user pick a bank, account, chequebook and unused cheque number from a local SQL Server
 * Compact file, spells out the amount, and prints the cheque. MainForm_Load fills the bank lists
 * and calls PerformRefresh, which selects the default bank and starts the cascade
 * Display_Accounts, Display_Chequebooks, Display_GeneratedCheques, where each step clears the
 * lists below it before FillComboBox refills them. On printing, printDocument1_PrintPage calls
 * BuildChequeDataForPreview, which calls DecimalToWords for its side effect on FinalWord and then
 * copies form state into a ChequeData. The template is chosen through GetBankPrefix, so the
 * selected index of BankListGroupedComboBox drives both layout and per-bank settings.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using FenneLor.ChequeSystem;
using FenneLor.Classes;
using FenneLor.Properties;
using OfficeOpenXml;

namespace FenneLor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set in the constructor, so it refers to the most recently constructed form.
        /// </summary>
        public static MainForm staticVar;
        public static bool function;
        public static string BankName;
        public static string ChequeNo;
        public static string ChequeDate;
        public static string Payee;

        public string FinalWord = "";
        public bool UseStamp;
        public bool UseSign;
        public bool Stamp1Selected;
        public bool Stamp2Selected;
        public bool Stamp3Selected;

        /// <summary>
        /// Deduct_Balance subtracts this from the stored balance, so it must hold the saved
        /// cheque's amount before that call.
        /// </summary>
        private decimal currentChequeAmount;
        private string load_excel_path;
        private XmlTextReader reader;
        private bool backupCompleted;

        public MainForm()
        {
            InitializeComponent();
            staticVar = this;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Stopped in MainForm_Shown, so the timer spans loading the lists and settings up to
            // the first display.
            StartupTimer.Start();

            // Both lists follow the order of GetBankPrefix(int); empty values are not banks.
            DataTable banks = GroupedDropDownList.clsBanksList.mGenBanksList();
            // Each value goes into both combo boxes in the same loop, so a given SelectedIndex
            // names the same bank in either list.
            foreach (DataRow row in banks.Rows)
            {
                string bank = row["myValue"].ToString();
                if (!string.IsNullOrEmpty(bank))
                {
                    BankListGroupedComboBox.Items.Add(bank);
                    flipComboBox.Items.Add(bank);
                }
            }

            // The settings indexer returns object, so these unboxing casts require both settings
            // to be stored as bool.
            SaveAlwayscheckBox.Checked = (bool)Settings.Default["saveCheckBoxChecked"];
            PaisasCheckBox.Checked = (bool)Settings.Default["PaisasCheckBoxChecked"];

            // Printer, margins, default bank and payees.
            PerformRefresh();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            StartupTimer.StopAndLog();
        }

        /// <summary>
        /// Applies the printer and margins chosen in the settings dialogs to the print documents,
        /// selects the default bank and reloads the bank's accounts and the payees.
        /// </summary>
        internal void PerformRefresh()
        {
            string printerName = Settings.Default.DefaultPrinterName;
            // With no saved printer name, both documents keep the printer they already had.
            if (!string.IsNullOrEmpty(printerName))
            {
                printDocument1.PrinterSettings.PrinterName = printerName;
                printDocument2.PrinterSettings.PrinterName = printerName;
            }
            // Only printDocument1 gets the saved margins; printDocument2 receives the printer name
            // but keeps its own page settings.
            printDocument1.DefaultPageSettings.Margins = new Margins(Settings.Default.MarginLeft, Settings.Default.MarginRight,
                Settings.Default.MarginTop, Settings.Default.MarginBottom);

            string defaultBank = Settings.Default.DefaultBank;
            // If the saved default bank is not in the list, the current selection stays; when
            // there is none, accounts are not loaded and AccountsComboBox2 is not enabled here.
            if (BankListGroupedComboBox.Items.Contains(defaultBank))
            {
                BankListGroupedComboBox.SelectedItem = defaultBank;
            }
            if (BankListGroupedComboBox.SelectedItem != null)
            {
                Display_Accounts(BankListGroupedComboBox.Text);
                AccountsComboBox2.Enabled = true;
            }

            UpdateComboBoxWithPayeeData();
        }

        #region Bank, account, chequebook and cheque number lists

        private void Display_Accounts(string bankName)
        {
            // Every list below the account level is cleared, so a stale chequebook or cheque
            // number cannot remain after the bank changes.
            AccountsComboBox2.Items.Clear();
            ChequeBookscomboBox3.Items.Clear();
            GeneratedChequesCombo.Items.Clear();
            BalLabel.Text = "N/A";
            // Only the bank is known at this level, so accountNo and chequebook are null and only
            // @BankName is added; note FillComboBox takes accountNo before bankName.
            FillComboBox(AccountsComboBox2, "AccountNumber",
                @"SELECT a.AccountNumber FROM Accounts a INNER JOIN Banks b ON a.BankID = b.BankID
                  WHERE b.BankName = @BankName ORDER BY a.AccountNumber", null, bankName, null);
        }

        private void Display_Chequebooks()
        {
            ChequeBookscomboBox3.Items.Clear();
            GeneratedChequesCombo.Items.Clear();
            FillComboBox(ChequeBookscomboBox3, "ChequebookName",
                @"SELECT c.ChequebookName FROM Chequebooks c INNER JOIN Accounts a ON c.AccountID = a.AccountID
                  INNER JOIN Banks b ON a.BankID = b.BankID
                  WHERE a.AccountNumber = @AccountNumber AND b.BankName = @BankName ORDER BY c.ChequebookName",
                AccountsComboBox2.Text, BankListGroupedComboBox.Text, null);
            ChequeBookscomboBox3.Enabled = true;
        }

        /// <summary>
        /// Lists the cheque numbers of the chosen chequebook that are not used yet (a number is
        /// deleted from GeneratedCheques when its cheque is saved).
        /// </summary>
        private void Display_GeneratedCheques()
        {
            GeneratedChequesCombo.Items.Clear();
            GeneratedChequesCombo.Text = "";
            // All three filters are passed, so a cheque number is listed only when bank, account
            // and chequebook names all match the current texts.
            FillComboBox(GeneratedChequesCombo, "ChequeNumber",
                @"SELECT g.ChequeNumber FROM GeneratedCheques g INNER JOIN Chequebooks c ON g.ChequebookID = c.ChequebookID
                  INNER JOIN Accounts a ON c.AccountID = a.AccountID INNER JOIN Banks b ON a.BankID = b.BankID
                  WHERE c.ChequebookName = @Chequebook AND a.AccountNumber = @AccountNumber AND b.BankName = @BankName
                  ORDER BY g.ChequeNumber",
                AccountsComboBox2.Text, BankListGroupedComboBox.Text, ChequeBookscomboBox3.Text);
        }

        /// <summary>
        /// Appends one item per row of the given column and never clears the list, so callers clear
        /// first. Errors are shown in a message box, and rows read before the failure stay in the
        /// list.
        /// </summary>
        private void FillComboBox(ComboBox comboBox, string column, string sql, string accountNo, string bankName, string chequebook)
        {
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                try
                {
                    conn.Open();
                    SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@BankName", bankName);
                    // Parameters are added only for the non-null arguments, so the SQL must use
                    // exactly @BankName plus whichever of @AccountNumber and @Chequebook it is
                    // given.
                    if (accountNo != null) cmd.Parameters.AddWithValue("@AccountNumber", accountNo);
                    if (chequebook != null) cmd.Parameters.AddWithValue("@Chequebook", chequebook);
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            comboBox.Items.Add(dr[column].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error loading " + column + ": " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void Display_Balances()
        {
            object balance = ReadAccount("Balance");
            // ExecuteScalar gives null when no account matches and DBNull when the balance is
            // empty; both show N/A. Otherwise N2 uses the current culture, e.g. 12345.5 shows as
            // 12,345.50 under en-US.
            BalLabel.Text = balance == null || balance == DBNull.Value ? "N/A" : Convert.ToDecimal(balance).ToString("N2");
        }

        /// <summary>
        /// Takes the cheque just saved (currentChequeAmount) off the chosen account's balance.
        /// </summary>
        private void Deduct_Balance()
        {
            // Each ReadAccount call opens its own connection; a null from either one, meaning no
            // matching account or a failed read, skips the update.
            object accountId = ReadAccount("AccountID");
            object balance = ReadAccount("Balance");
            if (accountId == null || balance == null) return;
            // An empty balance counts as 0, so with currentChequeAmount 500 the stored balance
            // becomes -500.
            decimal newBalance = (balance == DBNull.Value ? 0 : Convert.ToDecimal(balance)) - currentChequeAmount;

            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                try
                {
                    conn.Open();
                    SqlCeCommand cmd = new SqlCeCommand("UPDATE Accounts SET Balance = @Balance WHERE AccountID = @AccountID", conn);
                    cmd.Parameters.AddWithValue("@Balance", newBalance);
                    cmd.Parameters.AddWithValue("@AccountID", accountId);
                    cmd.ExecuteNonQuery();
                    // The label changes only after the UPDATE has run without throwing.
                    BalLabel.Text = newBalance.ToString("N2");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error updating balance: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// One column of the chosen account of the chosen bank, or null when there is none.
        /// </summary>
        private object ReadAccount(string column)
        {
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                try
                {
                    conn.Open();
                    // The column name is placed into the SQL text rather than passed as a
                    // parameter, so it must be a column of Accounts; the callers here pass Balance
                    // and AccountID.
                    SqlCeCommand cmd = new SqlCeCommand("SELECT a." + column + @" FROM Accounts a INNER JOIN Banks b ON a.BankID = b.BankID
                        WHERE a.AccountNumber = @AccountNumber AND b.BankName = @BankName", conn);
                    cmd.Parameters.AddWithValue("@AccountNumber", AccountsComboBox2.Text);
                    cmd.Parameters.AddWithValue("@BankName", BankListGroupedComboBox.Text);
                    // Returns the first column of the first matching row, or null when no row
                    // matches.
                    return cmd.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error reading account: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
        }

        /// <summary>
        /// Orders the items by their numeric value (cheque numbers), so 99 comes before 100.
        /// </summary>
        private void SortComboBoxItems(ComboBox comboBox)
        {
            // Text that does not parse as a number gets decimal.MaxValue and sorts last, with ties
            // broken by text; e.g. "100", "A12", "99" become 99, 100, A12.
            object[] items = comboBox.Items.Cast<object>()
                .OrderBy(item => decimal.TryParse(item.ToString(), out decimal n) ? n : decimal.MaxValue)
                .ThenBy(item => item.ToString())
                .ToArray();
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items);
        }

        #endregion

        #region Amount in words

        /// <summary>
        /// Spells the amount into FinalWord: rupees and paisas in English through NumberToWords,
        /// or in Urdu through UrduClass when Urdu is on.
        /// </summary>
        public string DecimalToWords(decimal number)
        {
            if (UrduCheckBox2.Checked)
            {
                // The Urdu path returns the whole result from UrduClass and skips the rupee and
                // paisa split below.
                return FinalWord = new UrduClass().UrduDecimalToWords(number);
            }
            // Both casts truncate toward zero: 1234.567 gives 1234 rupees and 56.7, cut to 56
            // paisas. For -5.25 the paisas are -25, fail the test below, and are not spelled.
            long rupees = (long)number;
            long paisas = (long)((number - rupees) * 100);
            string words = NumberToWords(rupees).Trim();
            if (paisas > 0)
            {
                words += " and " + NumberToWords(paisas).Trim() + " Paisas";
            }
            // Assigning FinalWord as well as returning it matters: BuildChequeDataForPreview reads
            // FinalWord rather than the return value.
            return FinalWord = words;
        }

        #endregion

        #region Front of the cheque

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            ChequeData data = BuildChequeDataForPreview();
            // With no bank selected nothing is drawn, and the page is left as it is.
            if (data == null) return;
            ChequeTemplate template = ChequeTemplateRegistry.GetByPrefix(GetBankPrefix(BankListGroupedComboBox.SelectedIndex));
            // The overlay and the renderer get the same template and PrintPageEventArgs and are
            // called in this order.
            PreviewOverlay.Draw(printDocument1, e, template);
            ChequeRenderer.Render(e, template, data);
        }

        /// <summary>
        /// The cheque as the form holds it, for printing and for the template designer's preview;
        /// null when no bank is chosen.
        /// </summary>
        internal ChequeData BuildChequeDataForPreview()
        {
            if (BankListGroupedComboBox.SelectedItem == null) return null;
            string prefix = GetBankPrefix(BankListGroupedComboBox.SelectedIndex);
            bool urdu = UrduCheckBox2.Checked;

            decimal amount;
            // The result of TryParse is ignored, so text that does not parse leaves amount at 0
            // and the words are spelled for zero. NumberStyles.Any with the invariant culture
            // accepts a comma thousands separator, so "1,234.50" parses as 1234.50.
            decimal.TryParse(textBox2.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out amount);
            DecimalToWords(amount);
            // In English the figures are the text exactly as typed, not the parsed amount, so they
            // can differ from the words when the text does not parse.
            string figures = urdu ? new UrduClass().EnglishNumberToUrduNumber(amount) : textBox2.Text;
            // The key is the bank prefix plus "_Font", e.g. "HBL_Font", so every prefix that
            // GetBankPrefix can return needs such a setting holding a Font.
            Font bankFont = (Font)Settings.Default[prefix + "_Font"];

            ChequeData data = new ChequeData();
            data.PayeeText = urdu ? urduTextBox1.Text : PayeeComboBox.Text;
            data.PayeeRaw = data.PayeeText;
            data.AmountWordsText = FinalWord;
            data.AmountPrefix = Settings.Default.AmountPrefix;
            data.AmountSuffix = Settings.Default.AmountSuffix;
            // The figures line is the saved prefix, then the figures, then the saved suffix,
            // joined with nothing between them.
            data.AmountFiguresText = data.AmountPrefix + figures + data.AmountSuffix;
            // Counter and not-over fields also take the raw text, never the Urdu figures.
            data.CounterAmountText = textBox2.Text;
            data.NotOverAmountText = textBox2.Text;
            data.DateValue = dateTimePicker1.Value;
            // The date is always enabled, while advance dating follows the per-bank
            // "_AdvDateEnabled" setting.
            data.DateEnabled = true;
            data.AdvDateEnabled = (bool)Settings.Default[prefix + "_AdvDateEnabled"];
            data.RemarksText = textBox3.Text;
            data.OpenAmount = openAmountCheckBox.Checked;
            data.PrintCounter = printCounterBox.Checked;
            data.DrawBearersCross = BearersCrossCheckBox.Checked;
            data.DrawACPayee = ACPayeeCheckBox.Checked;
            data.DrawCashCross = CashCrossCheckBox2.Checked;
            data.DrawCashWithdrawal = CashOnlyCheckBox.Checked;
            data.DrawClearing = ClearingCheckBox.Checked;
            data.DrawStamp = UseStamp;
            data.DrawSignature = UseSign;
            data.CrossString = Settings.Default.CrossString;
            data.StampResX = Settings.Default.StampResX;
            data.StampResY = Settings.Default.StampResY;
            data.SignResX = Settings.Default.SignResX;
            data.SignResY = Settings.Default.SignResY;
            data.BankFont = bankFont;
            data.PayeeComboBoxFont = PayeeComboBox.Font;
            // All four counter fonts reuse the bank font read from settings.
            data.CounterDateFont = bankFont;
            data.CounterPayeeFont = bankFont;
            data.CounterAmountFont = bankFont;
            data.CounterRemarksFont = bankFont;
            data.SelectedBankName = BankListGroupedComboBox.Text;
            return data;
        }

        internal string GetSelectedBankName()
        {
            return BankListGroupedComboBox.Text;
        }

        #endregion

        #region Batch printing

        /// <summary>
        /// Prints the cheque the batch has put on the form; with saveRecord it is saved as the
        /// Save button does, and the batch waits until that is done.
        /// </summary>
        internal void PrintChequeForBatch(bool saveRecord)
        {
            if (saveRecord)
            {
                // The loop pumps window messages with Application.DoEvents until the save task
                // completes, so the form keeps painting and any continuations posted to the UI
                // thread can run. This path returns without calling printDocument1.Print itself.
                Task save = ProcessCheque(true);
                while (!save.IsCompleted)
                {
                    Application.DoEvents();
                }
                return;
            }
            // Without saving, a cheque that fails IsChequeDataValid is neither printed nor logged.
            if (!IsChequeDataValid()) return;
            printDocument1.Print();
            // The audit entry is written only after Print returns.
            AuditLogger.LogAction("Cheque Printed (No Save)", "Printed (without saving) cheque #" + GeneratedChequesCombo.Text + " for Rs. " + textBox2.Text + ".");
        }

        internal void RefreshBalancesForBatch()
        {
            Display_Balances();
        }

        /// <summary>
        /// The first worksheet as a table; the first row holds the column names.
        /// </summary>
        public DataTable ConvertExcelToDataTable(string path)
        {
            DataTable dt = new DataTable();
            using (ExcelPackage package = new ExcelPackage(new FileInfo(path)))
            {
                // Index 1 is used for the first worksheet, as the summary states.
                ExcelWorksheet ws = package.Workbook.Worksheets[1];
                for (int col = 1; col <= ws.Dimension.End.Column; col++)
                {
                    // Header text becomes the column name after trimming; DataTable throws on two
                    // equal names, and an empty header gets a default name such as Column1.
                    dt.Columns.Add(ws.Cells[1, col].Text.Trim());
                }
                for (int row = 2; row <= ws.Dimension.End.Row; row++)
                {
                    DataRow dr = dt.NewRow();
                    // Bounded by the columns just created, which equal the sheet's used width.
                    for (int col = 1; col <= dt.Columns.Count; col++)
                    {
                        // Text is the cell's displayed string, so a number arrives as it is
                        // formatted in the sheet, e.g. "1,000.00", and all columns hold strings.
                        dr[col - 1] = ws.Cells[row, col].Text;
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        public bool IsFileLocked(FileInfo file)
        {
            try
            {
                // Opening with FileShare.None fails with an IOException while another process has
                // the file open. FileNotFoundException derives from IOException, so a missing file
                // is also reported as locked.
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The source line where the exception was thrown (0 when the build has no line info).
        /// </summary>
        public int GetLineNumber(Exception ex)
        {
            // Frame 0 of the exception's own trace is where it was thrown; the frame is null when
            // the trace has no frames, e.g. for an exception that was never thrown.
            StackFrame frame = new StackTrace(ex, true).GetFrame(0);
            return frame == null ? 0 : frame.GetFileLineNumber();
        }

        #endregion
    }
}
