/*
 * Maps bank codes and bank names to each other and drives batch cheque printing from rows of
 * BatchRow data. Excel import reads a worksheet into BatchRow objects, resolving each Bank cell
 * through the static lookup tables; export writes the same column layout back, so a saved file can
 * be re-imported. PrintSingleCheque copies one row into MainForm's controls and shared settings,
 * then asks the form to print it. The form state and Properties.Settings are shared across rows,
 * so each call overwrites what the previous row set. The account, chequebook and cheque queries
 * read the local SQL CE database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using FenneLor.Database;

namespace FenneLor.BatchPrinting
{
    public class BatchPrintEngine
    {
        /// <summary>
        /// Only Success, Failed and Skipped are returned by PrintSingleCheque; Aborted is not
        /// produced anywhere in this class.
        /// </summary>
        public enum PrintResult { Success, Failed, Skipped, Aborted }

        /// <summary>
        /// Bank Code to Bank Name mapping
        /// </summary>
        public static readonly Dictionary<string, string> BankCodeMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"MBL", "Meezan Bank Limited."},
            {"BAHL", "Bank Al-Habib Limited."},
            {"HMB", "Habib Metropolitan Bank Limited."},
            {"AKBL", "Askari Bank Limited."},
            {"UBL", "United Bank Limited."},
            {"FBLI", "Faysal Bank Limited (Islamic)."},
            {"HBLI", "Habib Bank Limited (Islamic)."},
            {"SCB", "Standard Chartered Bank (Saadiq)."},
            {"MCB", "Muslim Commercial Bank."},
            {"SMBL", "Summit Bank Limited."},
            {"SBL", "Soneri Bank Limited."},
            {"BIPL", "Bank Islami Pakistan Limited."},
            {"FBLSOL", "Faysal Bank Limited (Solitaire)."},
            {"BAFL", "Bank Alfalah Limited."},
            {"DIB", "Dubai Islamic Bank Limited."},
            {"HBLF", "HBL Freedom."},
            {"ABL", "Allied Bank Limited."},
            {"JSBL", "JS Bank Limited."},
            {"SILK", "Silk Bank Limited."},
            {"BOP", "Bank of Punjab Limited."},
            {"SINDH", "Sindh Bank Limited."},
            {"NBP", "National Bank of Pakistan."},
            {"ABPL", "Al-Baraka Bank Pakistan Limited."},
            {"TMB", "Telenor Microfinance Bank."},
            {"TTG", "Tip Top Garments."}
        };

        /// <summary>
        /// Reverse lookup: Bank Name -> Bank Code. Built dynamically from the
        /// canonical BankCodeMap to guarantee consistency.
        /// </summary>
        public static readonly Dictionary<string, string> BankNameToCodeMap;

        /// <summary>
        /// Normalized (lowercase, trimmed, period-stripped) bank name -> canonical name.
        /// Built once from BankCodeMap so matching can resolve user input like
        /// "meezan bank limited" to the canonical "Meezan Bank Limited."
        /// </summary>
        private static readonly Dictionary<string, string> NormalizedNameToCanonical;

        /// <summary>
        /// Runs after the BankCodeMap initializer, because C# runs static field initializers before
        /// the static constructor body, so both derived tables always see the full map.
        /// </summary>
        static BatchPrintEngine()
        {
            BankNameToCodeMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var kvp in BankCodeMap)
                BankNameToCodeMap[kvp.Value] = kvp.Key;

            // Ordinal comparison is enough here because keys are already lowercased by
            // NormalizeBankName. If two canonical names normalize to the same key, the first one
            // enumerated is kept.
            NormalizedNameToCanonical = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var kvp in BankCodeMap)
            {
                // For example, "Faysal Bank Limited (Islamic)." is stored under "faysal bank
                // limited (islamic)".
                string normalized = NormalizeBankName(kvp.Value);
                if (!string.IsNullOrEmpty(normalized) && !NormalizedNameToCanonical.ContainsKey(normalized))
                    NormalizedNameToCanonical[normalized] = kvp.Value;
            }
        }

        /// <summary>
        /// Normalize a bank name for fuzzy matching:
        ///   - Lowercase
        ///   - Trim whitespace
        ///   - Strip trailing "."
        ///   - Collapse multiple spaces
        /// Used for Excel/CSV import so minor user variations still resolve.
        /// </summary>
        public static string NormalizeBankName(string name)
        {
            // Null and empty both map to "", which ResolveCanonicalBankName treats as no match.
            if (string.IsNullOrEmpty(name)) return "";
            // Only trailing periods are removed; periods inside the name stay. The loop trims
            // again after each removal, so "abc. ." becomes "abc. " then "abc." then "abc".
            string s = name.Trim().ToLowerInvariant();
            // Strip trailing period(s)
            while (s.EndsWith(".")) s = s.Substring(0, s.Length - 1).TrimEnd();
            // Collapse repeated whitespace
            var sb = new System.Text.StringBuilder(s.Length);
            // Tracks whether the previous character was whitespace, so a run of spaces, tabs or
            // newlines is emitted as a single space. For example, "meezan  bank\tlimited" becomes
            // "meezan bank limited".
            bool prevWs = false;
            foreach (char c in s)
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!prevWs) sb.Append(' ');
                    prevWs = true;
                }
                else
                {
                    sb.Append(c);
                    prevWs = false;
                }
            }
            // A final trim is a safeguard; the input was already trimmed before the periods were
            // stripped.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Resolve a canonical bank name from a user-typed string by normalized match
        /// (strip period, collapse spaces, lowercase).
        /// Returns null if no match.
        /// </summary>
        public static string ResolveCanonicalBankName(string userTypedName)
        {
            // Returns null for null, empty, whitespace-only or period-only input, because each of
            // these normalizes to "".
            if (string.IsNullOrEmpty(userTypedName)) return null;
            string normalized = NormalizeBankName(userTypedName);
            if (string.IsNullOrEmpty(normalized)) return null;
            // For example, "  MEEZAN Bank  Limited " normalizes to "meezan bank limited" and
            // returns "Meezan Bank Limited.".
            if (NormalizedNameToCanonical.TryGetValue(normalized, out string canonical))
                return canonical;
            return null;
        }

        /// <summary>
        /// Get the configured database connection string
        /// </summary>
        private static string ConnectionString => DatabaseHelper.ConnectionString;

        /// <summary>
        /// Resolve a bank code to its full name
        /// </summary>
        public static string ResolveBankName(string bankCode)
        {
            if (string.IsNullOrEmpty(bankCode)) return null;
            // Exact code lookup after trimming, ignoring case, so " mbl " resolves to "Meezan Bank
            // Limited."; unknown codes give null.
            if (BankCodeMap.TryGetValue(bankCode.Trim(), out string name))
                return name;
            return null;
        }

        /// <summary>
        /// Get the bank code for a given bank name
        /// </summary>
        public static string GetBankCode(string bankName)
        {
            if (string.IsNullOrEmpty(bankName)) return null;
            // The exact, case-insensitive name match is tried first. The normalized fallback then
            // accepts typed variants, e.g. "habib metropolitan bank limited" resolves to "Habib
            // Metropolitan Bank Limited." and returns "HMB".
            if (BankNameToCodeMap.TryGetValue(bankName.Trim(), out string code))
                return code;
            string canonical = ResolveCanonicalBankName(bankName);
            if (canonical != null && BankNameToCodeMap.TryGetValue(canonical, out code))
                return code;
            return null;
        }

        /// <summary>
        /// Get all available bank names
        /// </summary>
        public static List<string> GetAllBankNames()
        {
            // Names come from the grouped dropdown source, reading its myValue column and skipping
            // empty values. Any exception is swallowed, so the caller gets whatever was collected,
            // possibly an empty list.
            var names = new List<string>();
            try
            {
                // Use the canonical clsBanksList rather than querying the DB's
                // Banks table directly.
                var banksDt = GroupedDropDownList.clsBanksList.mGenBanksList();
                foreach (System.Data.DataRow row in banksDt.Rows)
                {
                    string val = row["myValue"].ToString();
                    if (!string.IsNullOrEmpty(val)) names.Add(val);
                }
            }
            catch { }
            return names;
        }

        /// <summary>
        /// Get accounts for a selected bank
        /// </summary>
        public static List<string> GetAccountsForBank(string bankName)
        {
            var accounts = new List<string>();
            // An empty bank name returns an empty list without opening a connection.
            if (string.IsNullOrEmpty(bankName)) return accounts;
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(ConnectionString))
                {
                    conn.Open();
                    // Matches BankName exactly as the database stores it, so the caller should
                    // pass the canonical name, such as one from ResolveBankName or
                    // GetAllBankNames.
                    using (SqlCeCommand cmd = new SqlCeCommand(
                        "SELECT a.AccountNumber FROM Accounts a INNER JOIN Banks b ON a.BankID = b.BankID WHERE b.BankName = @BankName", conn))
                    {
                        cmd.Parameters.AddWithValue("@BankName", bankName.Trim());
                        using (SqlCeDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                                accounts.Add(reader["AccountNumber"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On a database error the user sees a message box, and the method still returns
                // the accounts read so far, often none.
                MessageBox.Show("Error loading accounts:\n\n" + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return accounts;
        }

        /// <summary>
        /// Get chequebooks for an account
        /// </summary>
        public static List<string> GetChequebooksForAccount(string accountNumber)
        {
            var chequebooks = new List<string>();
            // An empty account number returns an empty list without querying.
            if (string.IsNullOrEmpty(accountNumber)) return chequebooks;
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(ConnectionString))
                {
                    conn.Open();
                    using (SqlCeCommand cmd = new SqlCeCommand(
                        @"SELECT c.ChequebookName FROM Chequebooks c 
                          INNER JOIN Accounts a ON c.AccountID = a.AccountID 
                          WHERE a.AccountNumber = @AccountNumber", conn))
                    {
                        // Unlike the bank name in GetAccountsForBank, the account number is passed
                        // without trimming.
                        cmd.Parameters.AddWithValue("@AccountNumber", accountNumber);
                        using (SqlCeDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                                chequebooks.Add(reader["ChequebookName"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported in a message box and the possibly partial list is still
                // returned.
                MessageBox.Show("Error loading chequebooks:\n\n" + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return chequebooks;
        }

        /// <summary>
        /// Get generated cheques for a chequebook
        /// </summary>
        public static List<string> GetChequesForChequebook(string chequebookName)
        {
            var cheques = new List<string>();
            // An empty chequebook name returns an empty list without querying.
            if (string.IsNullOrEmpty(chequebookName)) return cheques;
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(ConnectionString))
                {
                    conn.Open();
                    using (SqlCeCommand cmd = new SqlCeCommand(
                        @"SELECT g.ChequeNumber FROM GeneratedCheques g 
                          INNER JOIN Chequebooks c ON g.ChequebookID = c.ChequebookID 
                          WHERE c.ChequebookName = @ChequeBookName", conn))
                    {
                        // The chequebook name is used untrimmed, so it must match the stored name
                        // exactly.
                        cmd.Parameters.AddWithValue("@ChequeBookName", chequebookName);
                        using (SqlCeDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                                cheques.Add(reader["ChequeNumber"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported in a message box, and the method returns whatever cheque
                // numbers were read.
                MessageBox.Show("Error loading cheque numbers:\n\n" + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return cheques;
        }

        /// <summary>
        /// Print a single cheque from a batch row by setting form values and calling PrintChequeForBatch
        /// </summary>
        public static PrintResult PrintSingleCheque(MainForm form, BatchRow row, bool saveRecord, bool isAdvanced)
        {
            // Each row is copied into MainForm's controls and then printed by the form itself, so
            // rows must be printed one at a time on the form's thread. Any exception becomes
            // Failed after a message box names the payee.
            try
            {
                // Resolve bank name
                string bankName = row.BankName;
                // BankName wins over BankCode; a row with neither a name nor a known code returns
                // Skipped before any form field changes.
                if (string.IsNullOrEmpty(bankName))
                    bankName = ResolveBankName(row.BankCode);
                if (string.IsNullOrEmpty(bankName))
                    return PrintResult.Skipped;

                // Set form values
                form.BankListGroupedComboBox.Text = bankName;
                form.dateTimePicker1.Value = row.Date;
                form.PayeeComboBox.Text = row.Payee;
                // The amount is passed as the raw text from the row; no number parsing happens
                // here.
                form.textBox2.Text = row.Amount;
                form.textBox3.Text = row.Remarks ?? "";

                // Set advanced mode fields
                if (isAdvanced)
                {
                    // Empty advanced values leave the form's current account, chequebook and
                    // cheque selection unchanged, so they carry over from the previous row.
                    if (!string.IsNullOrEmpty(row.AccountNumber))
                        form.AccountsComboBox2.Text = row.AccountNumber;
                    if (!string.IsNullOrEmpty(row.ChequebookName))
                        form.ChequeBookscomboBox3.Text = row.ChequebookName;
                    if (!string.IsNullOrEmpty(row.ChequeNumber))
                        form.GeneratedChequesCombo.Text = row.ChequeNumber;

                    // Reset all toggles first so per-row values do not leak from previous batch rows or form state
                    form.CashOnlyCheckBox.Checked = false;
                    // Clearing every toggle before applying the row ensures a flag set by an
                    // earlier row cannot stay on when this row has it off.
                    form.ClearingCheckBox.Checked = false;
                    form.openPayeeCheckBox.Checked = false;
                    form.openAmountCheckBox.Checked = false;
                    form.ACPayeeCheckBox.Checked = false;
                    form.CashCrossCheckBox2.Checked = false;
                    form.BearersCrossCheckBox.Checked = false;
                    form.printCounterBox.Checked = false;

                    // Set checkboxes
                    form.CashOnlyCheckBox.Checked = row.CashWithdrawalOnly;
                    form.ClearingCheckBox.Checked = row.ClearingOnly;
                    form.openPayeeCheckBox.Checked = row.OpenPayee;
                    form.openAmountCheckBox.Checked = row.OpenAmount;
                    form.ACPayeeCheckBox.Checked = row.ACPayeeOnly;
                    form.CashCrossCheckBox2.Checked = row.CashCrossOnly;
                    form.BearersCrossCheckBox.Checked = row.BearersCross;

                    // Counter toggle
                    if (row.PrintCounter)
                    {
                        // Only the true case changes visibility and the menu text; when the flag
                        // is false the box has already been unchecked above, and its visibility
                        // and menu label are left as they were.
                        form.printCounterBox.Visible = true;
                        form.enableCounterPrintToolStripMenuItem.Text = "Disable Counter";
                        form.printCounterBox.Checked = true;
                    }

                    // Stamp and Sign
                    ApplyStampSetting(row.StampSelection, form);
                    // Both helpers write to and save the application settings, so the stamp and
                    // sign chosen here persist after the batch ends.
                    ApplySignSetting(row.SignSelection, form);
                }

                // Print
                if (saveRecord)
                {
                    // The true argument is passed when the record should be saved, and balances
                    // are refreshed only on that path, after printing.
                    form.PrintChequeForBatch(true);
                    form.RefreshBalancesForBatch();
                }
                else
                {
                    form.PrintChequeForBatch(false);
                }

                // Success means the form's print call returned without throwing.
                return PrintResult.Success;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error printing cheque for '" + row.Payee + "':\n\n" + ex.Message, "Print Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return PrintResult.Failed;
            }
        }

        /// <summary>
        /// Null, empty or "None" turns the stamp off. Any other value turns it on, but only the
        /// exact, case-sensitive strings "Stamp 1" to "Stamp 3" change which stamp image is
        /// selected.
        /// </summary>
        private static void ApplyStampSetting(string stampSelection, MainForm form)
        {
            if (string.IsNullOrEmpty(stampSelection) || stampSelection == "None")
            {
                form.UseStamp = false;
                form.StampCheckBox.Checked = false;
            }
            else
            {
                // For a value such as "stamp 1" or "Stamp 4", the stamp is enabled but the
                // previously saved SelectedStamp is kept.
                form.UseStamp = true;
                form.StampCheckBox.Checked = true;
                switch (stampSelection)
                {
                    case "Stamp 1":
                        // SelectedStamp takes the path stored for the chosen slot, and exactly one
                        // of the three selection flags is set true.
                        Properties.Settings.Default["SelectedStamp"] = Properties.Settings.Default["StampPath1"];
                        Properties.Settings.Default["Stamp1Selected"] = true;
                        Properties.Settings.Default["Stamp2Selected"] = false;
                        Properties.Settings.Default["Stamp3Selected"] = false;
                        break;
                    case "Stamp 2":
                        Properties.Settings.Default["SelectedStamp"] = Properties.Settings.Default["StampPath2"];
                        Properties.Settings.Default["Stamp1Selected"] = false;
                        Properties.Settings.Default["Stamp2Selected"] = true;
                        Properties.Settings.Default["Stamp3Selected"] = false;
                        break;
                    case "Stamp 3":
                        Properties.Settings.Default["SelectedStamp"] = Properties.Settings.Default["StampPath3"];
                        Properties.Settings.Default["Stamp1Selected"] = false;
                        Properties.Settings.Default["Stamp2Selected"] = false;
                        Properties.Settings.Default["Stamp3Selected"] = true;
                        break;
                }
                // Saves settings on every non-None row, so each row with a stamp writes to the
                // settings store.
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Works like ApplyStampSetting, but it only sets form.UseSign and touches no checkbox.
        /// Unknown values enable signing with the previous SelectedSign.
        /// </summary>
        private static void ApplySignSetting(string signSelection, MainForm form)
        {
            if (string.IsNullOrEmpty(signSelection) || signSelection == "None")
            {
                form.UseSign = false;
            }
            else
            {
                form.UseSign = true;
                switch (signSelection)
                {
                    case "Sign 1":
                        // SelectedSign copies the path stored for the chosen slot, and the
                        // matching flag is the only one left true.
                        Properties.Settings.Default["SelectedSign"] = Properties.Settings.Default["SignPath1"];
                        Properties.Settings.Default["Sign1Selected"] = true;
                        Properties.Settings.Default["Sign2Selected"] = false;
                        Properties.Settings.Default["Sign3Selected"] = false;
                        break;
                    case "Sign 2":
                        Properties.Settings.Default["SelectedSign"] = Properties.Settings.Default["SignPath2"];
                        Properties.Settings.Default["Sign1Selected"] = false;
                        Properties.Settings.Default["Sign2Selected"] = true;
                        Properties.Settings.Default["Sign3Selected"] = false;
                        break;
                    case "Sign 3":
                        Properties.Settings.Default["SelectedSign"] = Properties.Settings.Default["SignPath3"];
                        Properties.Settings.Default["Sign1Selected"] = false;
                        Properties.Settings.Default["Sign2Selected"] = false;
                        Properties.Settings.Default["Sign3Selected"] = true;
                        break;
                }
                // Persists the sign choice for every row that has one.
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Import batch data from an Excel file
        /// </summary>
        public static List<BatchRow> ImportFromExcel(string filePath, bool isAdvanced)
        {
            // Any exception, such as a locked or invalid file, is shown to the user and the rows
            // parsed so far are returned.
            var rows = new List<BatchRow>();
            try
            {
                using (ExcelPackage package = new ExcelPackage(new System.IO.FileInfo(filePath)))
                {
                    // The first worksheet is read as the data sheet; a "Bank Codes" sheet added by
                    // ExportToExcel comes after it and is ignored.
                    ExcelWorksheet ws = package.Workbook.Worksheets[1];
                    if (ws == null) return rows;

                    // Read header row to build column map
                    var headers = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                    // Columns are found by header text, ignoring case, so their order is free. If
                    // a header appears twice, the later column wins because it overwrites the
                    // earlier entry.
                    for (int col = 1; col <= ws.Dimension.End.Column; col++)
                    {
                        string header = ws.Cells[1, col].Text?.Trim();
                        if (!string.IsNullOrEmpty(header))
                            headers[header] = col;
                    }

                    // Validate required columns
                    if (!headers.ContainsKey("Date") || !headers.ContainsKey("Bank") || 
                        !headers.ContainsKey("Payee") || !headers.ContainsKey("Amount"))
                    {
                        // Without all four required headers the import stops and returns an empty
                        // list.
                        MessageBox.Show("Excel file must have columns: Date, Bank, Payee, Amount", "Missing Columns", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return rows;
                    }

                    for (int row = 2; row <= ws.Dimension.End.Row; row++)
                    {
                        string bankInput = GetCellText(ws, row, headers, "Bank");
                        // A blank Bank cell marks a row as empty, so it is skipped even if other
                        // cells hold data.
                        if (string.IsNullOrWhiteSpace(bankInput)) continue; // Skip empty rows

                        var br = new BatchRow();
                        DateTime dt;
                        // The date is parsed with the current culture; an unparsable or empty date
                        // silently becomes today's date.
                        br.Date = DateTime.TryParse(GetCellText(ws, row, headers, "Date"), out dt) ? dt : DateTime.Today;

                        // Resolve bank name: try code first, then match the normalized canonical name
                        // so "meezan bank limited" works without error.
                        string resolvedName = ResolveBankName(bankInput);
                        // Try the cell as a code first ("UBL"), then as a loosely typed name
                        // ("united bank limited") through normalization.
                        if (resolvedName == null)
                            resolvedName = ResolveCanonicalBankName(bankInput);
                        // Unresolvable text is kept as typed, so the row is not lost. For example,
                        // "Foo Bank" keeps BankName "Foo Bank" and gets BankCode "", because
                        // GetBankCode also finds nothing.
                        br.BankName = resolvedName ?? bankInput;
                        // For input "meezan bank limited", resolvedName is "Meezan Bank Limited."
                        // and BankCode becomes "MBL".
                        br.BankCode = resolvedName != null
                            ? (GetBankCode(resolvedName) ?? bankInput)
                            : (GetBankCode(bankInput) ?? "");

                        br.Payee = GetCellText(ws, row, headers, "Payee");
                        br.Amount = GetCellText(ws, row, headers, "Amount");
                        // Optional columns missing from the header give "", so Remarks defaults to
                        // empty instead of null.
                        br.Remarks = GetCellText(ws, row, headers, "Remarks");

                        if (isAdvanced)
                        {
                            // Only advanced imports read these columns; in simple mode the
                            // BatchRow defaults remain, including "None" for stamp and signature.
                            br.AccountNumber = GetCellText(ws, row, headers, "Account");
                            br.ChequebookName = GetCellText(ws, row, headers, "Chequebook");
                            br.ChequeNumber = GetCellText(ws, row, headers, "ChequeNo");
                            // Flags count as true only for "Y", in any case and with spaces
                            // trimmed; "Yes", "1" or "TRUE" read as false.
                            br.CashWithdrawalOnly = IsYes(GetCellText(ws, row, headers, "CashWithdrawalOnly"));
                            br.ClearingOnly = IsYes(GetCellText(ws, row, headers, "ClearingOnly"));
                            br.OpenPayee = IsYes(GetCellText(ws, row, headers, "OpenPayee"));
                            br.OpenAmount = IsYes(GetCellText(ws, row, headers, "OpenAmount"));
                            br.ACPayeeOnly = IsYes(GetCellText(ws, row, headers, "ACPayeeOnly"));
                            br.CashCrossOnly = IsYes(GetCellText(ws, row, headers, "CashCrossOnly"));
                            br.BearersCross = IsYes(GetCellText(ws, row, headers, "BearersCross"));
                            br.PrintCounter = IsYes(GetCellText(ws, row, headers, "PrintCounter"));
                            // A missing Stamp or Signature column yields "", which
                            // ApplyStampSetting and ApplySignSetting treat the same as "None".
                            br.StampSelection = GetCellText(ws, row, headers, "Stamp");
                            br.SignSelection = GetCellText(ws, row, headers, "Signature");
                        }
                        rows.Add(br);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading Excel file:\n\n" + ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return rows;
        }

        /// <summary>
        /// Export batch data to Excel file
        /// </summary>
        public static void ExportToExcel(List<BatchRow> rows, string filePath, bool isAdvanced)
        {
            // Export failures are shown in a message box and are not rethrown, so callers cannot
            // tell that the file was not written.
            try
            {
                using (ExcelPackage package = new ExcelPackage())
                {
                    ExcelWorksheet ws = package.Workbook.Worksheets.Add("Batch Print");

                    // Headers
                    string[] headers = isAdvanced 
                        ? new[] { "Date", "Bank", "Account", "Chequebook", "ChequeNo", "Payee", "Amount", "Remarks", "CashWithdrawalOnly", "ClearingOnly", "OpenPayee", "OpenAmount", "ACPayeeOnly", "CashCrossOnly", "BearersCross", "PrintCounter", "Stamp", "Signature" }
                        : new[] { "Date", "Bank", "Payee", "Amount", "Remarks" };

                    for (int i = 0; i < headers.Length; i++)
                    {
                        ws.Cells[1, i + 1].Value = headers[i];
                        ws.Cells[1, i + 1].Style.Font.Bold = true;
                        ws.Cells[1, i + 1].Style.Font.Color.SetColor(System.Drawing.Color.White);
                        ws.Cells[1, i + 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        // Header cells are bold white text on a solid dark red fill.
                        ws.Cells[1, i + 1].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(139, 0, 0));
                    }

                    // Data rows
                    for (int i = 0; i < rows.Count; i++)
                    {
                        var row = rows[i];
                        // Data starts on row 2 because row 1 holds the headers, and EPPlus cell
                        // indexes start at 1.
                        int r = i + 2;
                        // The date is written as text in yyyy-MM-dd form, which DateTime.TryParse
                        // reads back on import.
                        ws.Cells[r, 1].Value = row.Date.ToString("yyyy-MM-dd");
                        
                        if (isAdvanced)
                        {
                            // The bank code is preferred and the name is the fallback; either
                            // value resolves again on import through ResolveBankName or
                            // ResolveCanonicalBankName.
                            ws.Cells[r, 2].Value = string.IsNullOrEmpty(row.BankCode) ? row.BankName : row.BankCode;
                            ws.Cells[r, 3].Value = row.AccountNumber;
                            ws.Cells[r, 4].Value = row.ChequebookName;
                            ws.Cells[r, 5].Value = row.ChequeNumber;
                            ws.Cells[r, 6].Value = row.Payee;
                            ws.Cells[r, 7].Value = row.Amount;
                            ws.Cells[r, 8].Value = row.Remarks;
                            // Y/N matches what IsYes accepts on import, so flags round-trip.
                            ws.Cells[r, 9].Value = row.CashWithdrawalOnly ? "Y" : "N";
                            ws.Cells[r, 10].Value = row.ClearingOnly ? "Y" : "N";
                            ws.Cells[r, 11].Value = row.OpenPayee ? "Y" : "N";
                            ws.Cells[r, 12].Value = row.OpenAmount ? "Y" : "N";
                            ws.Cells[r, 13].Value = row.ACPayeeOnly ? "Y" : "N";
                            ws.Cells[r, 14].Value = row.CashCrossOnly ? "Y" : "N";
                            ws.Cells[r, 15].Value = row.BearersCross ? "Y" : "N";
                            ws.Cells[r, 16].Value = row.PrintCounter ? "Y" : "N";
                            // A null selection is written as "None", so the cell is never empty.
                            ws.Cells[r, 17].Value = row.StampSelection ?? "None";
                            ws.Cells[r, 18].Value = row.SignSelection ?? "None";
                        }
                        else
                        {
                            // Simple layout: Date, Bank, Payee, Amount, Remarks in columns 1 to 5,
                            // matching the simple header array.
                            ws.Cells[r, 2].Value = string.IsNullOrEmpty(row.BankCode) ? row.BankName : row.BankCode;
                            ws.Cells[r, 3].Value = row.Payee;
                            ws.Cells[r, 4].Value = row.Amount;
                            ws.Cells[r, 5].Value = row.Remarks;
                        }
                    }

                    // Bank Codes reference sheet
                    ExcelWorksheet refSheet = package.Workbook.Worksheets.Add("Bank Codes");
                    // A second sheet lists every name and code in BankCodeMap, so users can fill
                    // the Bank column of the first sheet.
                    refSheet.Cells[1, 1].Value = "Bank Name";
                    refSheet.Cells[1, 2].Value = "Bank Code";
                    refSheet.Cells[1, 1].Style.Font.Bold = true;
                    refSheet.Cells[1, 2].Style.Font.Bold = true;
                    int refRow = 2;
                    foreach (var kvp in BankCodeMap)
                    {
                        refSheet.Cells[refRow, 1].Value = kvp.Value;
                        refSheet.Cells[refRow, 2].Value = kvp.Key;
                        refRow++;
                    }

                    // Columns are auto-fitted after all values are written so widths reflect the
                    // content.
                    ws.Cells.AutoFitColumns();
                    refSheet.Cells.AutoFitColumns();

                    package.SaveAs(new System.IO.FileInfo(filePath));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error exporting to Excel:\n\n" + ex.Message, "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Generate template Excel files in the Templates folder
        /// </summary>
        public static void GenerateTemplates()
        {
            // Templates are kept in a Templates folder beside the executable, which is created if
            // it does not exist.
            string templatesDir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Templates");
            if (!System.IO.Directory.Exists(templatesDir))
                System.IO.Directory.CreateDirectory(templatesDir);

            string simplePath = System.IO.Path.Combine(templatesDir, "BatchPrint_Simple_Template.xlsx");
            string advancedPath = System.IO.Path.Combine(templatesDir, "BatchPrint_Advanced_Template.xlsx");

            // Each template is written only if it is not there yet, so an edited template is never
            // overwritten. An empty row list gives a header row plus the bank code sheet.
            if (!System.IO.File.Exists(simplePath))
                ExportToExcel(new List<BatchRow>(), simplePath, false);
            if (!System.IO.File.Exists(advancedPath))
                ExportToExcel(new List<BatchRow>(), advancedPath, true);
        }

        private static string GetCellText(ExcelWorksheet ws, int row, Dictionary<string, int> headers, string columnName)
        {
            // An absent column reads as "", which lets optional columns be left out of the sheet.
            if (!headers.TryGetValue(columnName, out int col)) return "";
            // Text is the cell's displayed, formatted text, trimmed; a null becomes "".
            return ws.Cells[row, col].Text?.Trim() ?? "";
        }

        private static bool IsYes(string value)
        {
            // Only "Y" is accepted, ignoring case and surrounding spaces; null or empty is false.
            return !string.IsNullOrEmpty(value) && value.Trim().Equals("Y", StringComparison.OrdinalIgnoreCase);
        }
    }
}
