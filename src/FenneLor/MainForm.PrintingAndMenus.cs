/*
 * Handles the main form's cheque output paths, amount spelling and menu commands. A print or save
 * first passes IsChequeDataValid. ProcessCheque then records the cheque in OutgoingChequeRecords
 * unless that cheque and account are already there, logs the action, optionally prints, removes a
 * used number from GeneratedCheques and refreshes the form; printing without saving skips the
 * database entirely. Batch printing copies each spreadsheet row into the same form fields and
 * reuses the print button handler. The update check goes ahead only once backupCompleted is true,
 * which the backup command sets when its dialog returns OK, and several settings dialogs are
 * followed by PerformRefresh so the form reloads after they close.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.IO;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using FenneLor.Properties;
using System.Xml;
using FenneLor.Adjustments;

namespace FenneLor
{
    public partial class MainForm : Form
    {
        #region Convert number in to words
        /// <summary>
        /// Spells a whole number in English words. It peels off millions, thousands and hundreds,
        /// recursing on each group count, then spells the last two digits from lookup tables.
        /// Example: 1234567 becomes "One Million " + "Two Hundred Thirty-Four" + " Thousand " +
        /// "Five Hundred " + "Sixty-Seven". For positive input the result is also stored in
        /// FinalWord; each recursive call assigns FinalWord too, but the outermost call assigns
        /// last, so the field ends with the full phrase.
        /// </summary>
        public string NumberToWords(long number)
        {
            // The boolean "locale" setting chooses which of the two branches below spells the
            // final two digits; the cast assumes the setting holds a bool.
            bool setting = (bool)Settings.Default["locale"];
            // Zero is handled here because the group steps below skip any group that is zero, so
            // without this check 0 would give an empty string.
            if (number == 0)
                return "zero";
            // A negative value is spelled as its magnitude with a "minus " prefix; long.MinValue
            // has no positive counterpart, so Math.Abs throws OverflowException for it.
            if (number < 0)
                return "minus " + NumberToWords(Math.Abs(number));
            string words = "";

            // Each group test uses integer division, so it fires only when at least one full group
            // is present, and the remainder carries on to the smaller groups. Values of a billion
            // or more give a million count above 999, which the recursion spells with its own
            // Thousand group; 2000000000 gives "Two Thousand" followed by " Million ".
            if ((number / 1000000) > 0)
            {
                words += NumberToWords(number / 1000000) + " Million ";
                number %= 1000000;
            }
            if ((number / 1000) > 0)
            {
                words += NumberToWords(number / 1000) + " Thousand ";
                number %= 1000;
            }
            // After this step number is below 100, which is what the two-digit tables below
            // require.
            if ((number / 100) > 0)
            {
                words += NumberToWords(number / 100) + " Hundred ";
                number %= 100;
            }
            if (setting == false)
            {
                // A number ending in 00 skips this spelling, so words keep the trailing space from
                // the group step; 300 gives "Three Hundred ".
                if (number > 0)
                {
                    // unitsMap is indexed directly by values 0 to 19 and tensMap by the tens
                    // digit; entry zero of each is never reached, because number is positive here
                    // and a zero units digit is skipped. Example: 45 gives tensMap[4] "Forty",
                    // then "-" and unitsMap[5] "Five", so "Forty-Five"; 40 gives just "Forty".
                    string[] unitsMap = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
                    string[] tensMap = { "Zero", "Ten", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

                    if (number < 20)
                        words += unitsMap[number];
                    else
                    {
                        words += tensMap[number / 10];
                        if ((number % 10) > 0)
                            words += "-" + unitsMap[number % 10];
                    }
                }
            }
            else if (setting == true)
            {
                // Same two-digit rule with its own tables: below 20 the word comes from GroupMap,
                // otherwise the tens word plus a hyphen and the units word.
                if (number > 0)
                {
                    string[] GroupMap = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
                    string[] TensMap = { "Zero", "Ten", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

                    if (number < 20)
                        words += GroupMap[number];
                    else
                    {
                        words += TensMap[number / 10];
                        if ((number % 10) > 0)
                            words += "-" + GroupMap[number % 10];
                    }
                }
            }
            // Assigns the shared FinalWord field and returns the same string.
            return FinalWord = words;
        }
        #endregion
        /// <summary>
        /// Checks the form fields in order and stops at the first problem, showing one message for
        /// it and returning false so the caller does nothing. The amount checks apply only while
        /// openAmountCheckBox is unchecked, so an open-amount cheque passes with an empty amount
        /// box.
        /// </summary>
        private bool IsChequeDataValid()
        {
            // Check if a bank is selected
            if (BankListGroupedComboBox.SelectedItem == null)
            {
                MessageBox.Show("Please Select a Bank First.", "Select Bank", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Check if a payee is entered
            if (string.IsNullOrEmpty(PayeeComboBox.Text))
            {
                MessageBox.Show("Please Enter a Payee.", "Enter Payee", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // Check if an amount is entered and if it's a valid number (only if "Open Amount" is not checked)
            if (!openAmountCheckBox.Checked && string.IsNullOrEmpty(textBox2.Text))
            {
                MessageBox.Show("Please Enter an Amount.", "Enter Amount", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            else if (!openAmountCheckBox.Checked && !decimal.TryParse(textBox2.Text, out _))
            {
                MessageBox.Show("Please enter a valid number for the amount.", "Invalid Amount", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            // If all checks pass, the data is valid
            return true;
        }

        /// <summary>
        /// Saves, and optionally prints, one cheque from the current form values. It reads the
        /// generated-list state and the amount first. Then, on one connection, it checks for a row
        /// with the same cheque and account number, inserts one if none exists, writes the audit
        /// entry, prints when asked, and deletes the number from GeneratedCheques if it came from
        /// that list. Any exception in these steps is shown as a database error and ends the
        /// method, so the later steps, such as the balance deduction, do not run.
        /// </summary>
        private async Task ProcessCheque(bool shouldPrint)
        {
            // Validation is repeated here because SaveRecordButton_Click calls this method
            // directly without checking first.
            if (!IsChequeDataValid()) return;

            // Captured before any database work, since Display_GeneratedCheques near the end
            // reloads this combo box; it is true only when an item is actually selected, not
            // merely when text is present.
            bool isFromGeneratedList = GeneratedChequesCombo.SelectedItem != null && GeneratedChequesCombo.Items.Count > 0;
            // The trimmed text is the cheque number used for the duplicate check, the insert, the
            // log and the delete.
            string chequeNumberToProcess = GeneratedChequesCombo.Text.Trim();

            // Parses with any number style and the invariant culture, so "1,250.50" becomes
            // 1250.50. If parsing fails, as with an empty box under an open amount,
            // currentChequeAmount becomes 0, and that 0 is stored and logged.
            decimal.TryParse(textBox2.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out currentChequeAmount);

            try
            {
                // Each call opens its own connection to the local TranscationRecords.sdf file, and
                // the using block closes it when processing ends, even on an exception.
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    await conn.OpenAsync();
                    bool wasRecordInserted = false; // Flag to track if a new record was added

                    // Check if a record with the same Cheque No AND Account No exists
                    string checkQuery = "SELECT COUNT(*) FROM OutgoingChequeRecords WHERE ChequeNo = @ChequeNo AND AccountNo = @AccountNo";
                    using (SqlCeCommand checkCmd = new SqlCeCommand(checkQuery, conn))
                    {
                        checkCmd.Parameters.AddWithValue("@ChequeNo", chequeNumberToProcess);
                        checkCmd.Parameters.AddWithValue("@AccountNo", AccountsComboBox2.Text);
                        // COUNT(*) comes back as a boxed int, hence the direct cast. A value of 0
                        // means this cheque number has not yet been recorded for the selected
                        // account, and only then is a row inserted, so repeating the action for
                        // the same cheque and account never creates a second row.
                        int recordCount = (int)await checkCmd.ExecuteScalarAsync();

                        // If no record exists, insert the new one
                        if (recordCount == 0)
                        {
                            // Every column takes the form text as shown on screen, except the
                            // amount, which is the parsed currentChequeAmount, and the date, which
                            // is the picker's DateTime value.
                            string insertQuery = @"INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount, Remarks) 
                                           VALUES (@BankName, @Date, @AccountNo, @Chequebook, @ChequeNo, @Payee, @Amount, @Remarks)";
                            using (SqlCeCommand insertCmd = new SqlCeCommand(insertQuery, conn))
                            {
                                insertCmd.Parameters.AddWithValue("@BankName", BankListGroupedComboBox.Text);
                                insertCmd.Parameters.AddWithValue("@Date", dateTimePicker1.Value);
                                insertCmd.Parameters.AddWithValue("@AccountNo", AccountsComboBox2.Text);
                                insertCmd.Parameters.AddWithValue("@Chequebook", ChequeBookscomboBox3.Text);
                                insertCmd.Parameters.AddWithValue("@ChequeNo", chequeNumberToProcess);
                                insertCmd.Parameters.AddWithValue("@Payee", PayeeComboBox.Text);
                                insertCmd.Parameters.AddWithValue("@Amount", currentChequeAmount);
                                insertCmd.Parameters.AddWithValue("@Remarks", textBox3.Text);
                                await insertCmd.ExecuteNonQueryAsync();
                                wasRecordInserted = true; // Mark that a record was added
                            }
                        }
                    }

                    // Log the action regardless of whether a record was added or not
                    string action = shouldPrint ? "Printed" : "Saved";
                    // N2 formatting gives two decimals with group separators in the current
                    // culture, so 1250.5 is logged as 1,250.50.
                    string details = $"{action} cheque #{chequeNumberToProcess} for Rs. {currentChequeAmount:N2}.";
                    AuditLogger.LogAction($"Cheque {action}", details);

                    // Printing comes after the record is stored. If Print throws, the new row
                    // stays in the table, while the catch below skips the generated-number delete,
                    // the balance deduction and the refresh.
                    if (shouldPrint)
                    {
                        printDocument1.Print();
                    }

                    if (isFromGeneratedList)
                    {
                        string deleteQuery = "DELETE FROM GeneratedCheques WHERE ChequeNumber = @ChequeNumber";
                        using (SqlCeCommand deleteCmd = new SqlCeCommand(deleteQuery, conn))
                        {
                            // GeneratedCheques is matched on a numeric ChequeNumber, so the delete
                            // runs only when the text parses as a long; text such as "A-100"
                            // leaves the generated entry in place without any message.
                            if (long.TryParse(chequeNumberToProcess, out long chequeNumberToDelete))
                            {
                                deleteCmd.Parameters.AddWithValue("@ChequeNumber", chequeNumberToDelete);
                                await deleteCmd.ExecuteNonQueryAsync();
                            }
                        }
                    }

                    // Always show success message because the cheque processing (printing/deleting) was successful,
                    // even if no *new* database record was created.
                    MessageBox.Show("Cheque #" + chequeNumberToProcess + " has been Saved Successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // A balance shown as "N/A" means no balance applies, so nothing is deducted;
                    // otherwise Deduct_Balance runs once the cheque is recorded.
                    if (BalLabel.Text != "N/A") Deduct_Balance();
                    // Reloads the generated-number list so a number deleted above no longer
                    // appears.
                    Display_GeneratedCheques();

                    // When ClearUIAfterPrint is set, only payee, amount and remarks are cleared;
                    // bank, account, chequebook and date stay for the next cheque.
                    if (Properties.Settings.Default.ClearUIAfterPrint)
                    {
                        PayeeComboBox.Text = "";
                        textBox2.Text = "";
                        textBox3.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Async void because it is a button event handler; batch printing also invokes it directly
        /// for each spreadsheet row.
        /// </summary>
        private async void print_button1_Click(object sender, EventArgs e)
        {
            // Validated here first so a failing field stops both paths before anything is printed.
            if (!IsChequeDataValid()) return;

            // With SaveAlwayscheckBox checked, printing goes through the save path; otherwise the
            // cheque is printed with no database row, no GeneratedCheques delete and no balance
            // change.
            if (SaveAlwayscheckBox.Checked)
            {
                await ProcessCheque(true);
            }
            else
            {
                // The amount is converted by DecimalToWords before Print starts; with an open
                // amount this is skipped and currentChequeAmount keeps its previous value.
                if (!openAmountCheckBox.Checked)
                {
                    decimal.TryParse(textBox2.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out currentChequeAmount);
                    DecimalToWords(currentChequeAmount);
                }
                printDocument1.Print();

                // 2. Create details string
                string details = "Printed (without saving) cheque #" + GeneratedChequesCombo.Text + " for Rs. " + textBox2.Text + ".";
                // The log entry uses the raw amount text rather than the parsed value, so it
                // records the amount exactly as typed.
                AuditLogger.LogAction("Cheque Printed (No Save)", details);
            }
        }

        /// <summary>
        /// Shows the cheque in the preview dialog after the same validation and amount-to-words
        /// step as printing. Nothing is saved, and the audit entry is written before the dialog
        /// opens, so it is logged even if the preview then fails.
        /// </summary>
        private void print_preview_button2_Click(object sender, EventArgs e)
        {
            if (!IsChequeDataValid()) return;

            if (!openAmountCheckBox.Checked)
            {
                decimal.TryParse(textBox2.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out currentChequeAmount);
                DecimalToWords(currentChequeAmount);
            }
            // 2. Create details string
            string details = "Previewed cheque #" + GeneratedChequesCombo.Text + " for '" + PayeeComboBox.Text + "'.";
            AuditLogger.LogAction("Cheque Previewed", details);
            try
            {
                printPreviewDialog1.WindowState = FormWindowState.Maximized;
                // Directly show the Print Preview dialog
                printPreviewDialog1.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Preview Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Switches the print document to landscape and previews it; DefaultPageSettings.Landscape
        /// stays true afterwards, so later prints from printDocument1 also use landscape.
        /// </summary>
        private void toolStripLabel1_Click(object sender, EventArgs e)
        {

            this.printDocument1.DefaultPageSettings.Landscape = true;
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.ShowDialog();
        }

        private void releaseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleaseNotes rl = new ReleaseNotes();
            rl.ShowDialog();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            // Show is modeless, so the main form stays usable and each click opens another About
            // window.
            about.Show();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void feedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Feedback fb = new Feedback();
            fb.ShowDialog();
        }

        private void isMyPrinterSupportedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Support s = new Support();
            s.ShowDialog();
        }

        private void printerAdjustmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChequeAdjustmentMM pa = new ChequeAdjustmentMM();
            pa.ShowDialog();
        }

        private void setDefaultPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DefaultPrinter dp = new DefaultPrinter();
            dp.ShowDialog();
            // Reloads the form after the modal dialog closes so a changed default printer takes
            // effect; the same pattern follows the locale, chequebook setup, margins and default
            // bank dialogs.
            PerformRefresh();
        }

        private void localeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Locale l = new Locale();
            l.ShowDialog();
            PerformRefresh();
        }

        private void chequeBookSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChequeBookSetupForm cbs = new ChequeBookSetupForm();
            cbs.ShowDialog();
            PerformRefresh();
        }

        private void marginsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form7 marginsForm = new Form7();
            marginsForm.ShowDialog();
            PerformRefresh();
        }
        /// <summary>
        /// Rebinds the payee list from every PayeeName row in PayeeBook. When the table is empty or
        /// the query fails, the combo box stays unbound and empty, and a failure is also reported
        /// in a message box.
        /// </summary>
        public void UpdateComboBoxWithPayeeData()
        {
            // Items.Clear throws while a DataSource is set, so the binding is removed first.
            PayeeComboBox.DataSource = null; // Ensure the ComboBox is not bound to any previous data source
            PayeeComboBox.Items.Clear();

            using (SqlCeConnection dbcon = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                try
                {
                    dbcon.Open();
                    string sql = "SELECT PayeeName FROM PayeeBook";
                    SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, dbcon);
                    DataTable dt = new DataTable();
                    adapter.Fill(dt);

                    if (dt.Rows.Count > 0)
                    {
                        PayeeComboBox.DataSource = dt;
                        PayeeComboBox.DisplayMember = "PayeeName"; // What the user will see
                        PayeeComboBox.ValueMember = "PayeeName";   // What the value of the selected item will be
                        // Binding selects the first row on its own; resetting the index leaves the
                        // payee blank until the user picks one.
                        PayeeComboBox.SelectedIndex = -1; // Start with no payee selected
                    }
                }
                catch (Exception ef)
                {
                    MessageBox.Show("Error loading Payee data: " + ef.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
        }

        /// <summary>
        /// When the bank changes, the account, chequebook and cheque number texts are cleared
        /// before the account list is reloaded for the new bank, so no value from the previous bank
        /// stays on screen. The account box is enabled only after that reload.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            AccountsComboBox2.Text = "";
            ChequeBookscomboBox3.Text = "";
            GeneratedChequesCombo.Text = "";
            Display_Accounts(BankListGroupedComboBox.Text);

            AccountsComboBox2.Enabled = true;
        }


        /// <summary>
        /// function is reset to false before the dialog opens and read after it closes, so only a
        /// true value set while this dialog was open triggers the follow-up. staticVar holds this
        /// form during that time. Only when function is true does the bank selection get cleared
        /// and the payee list reload.
        /// </summary>
        private void payeeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            function = false;
            staticVar = this;
            PayeeList payeeList = new PayeeList();
            payeeList.ShowDialog();
            if (function == true)
            {
                BankListGroupedComboBox.SelectedIndex = -1;
                payeeList.LoadPayeeListManually();
            }
        }

        private void licenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ConnectionTestForm license = new Help.ConnectionTestForm();
            license.ShowDialog();
        }

        private void enableUrduToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu text itself is the toggle state. Disabling hides both the Urdu checkbox and
            // the text box, while enabling shows only the checkbox; any other menu text leaves
            // everything as it is.
            if (enableUrduToolStripMenuItem.Text == "Disable Urdu")
            {
                UrduCheckBox2.Visible = false;
                urduTextBox1.Visible = false;
                enableUrduToolStripMenuItem.Text = "Enable Urdu";
            }
            else if (enableUrduToolStripMenuItem.Text == "Enable Urdu")
            {
                UrduCheckBox2.Visible = true;
                enableUrduToolStripMenuItem.Text = "Disable Urdu";
            }
        }

        private void setMyDefaultBankToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DefaultBankForm def = new DefaultBankForm();
            def.ShowDialog();
            PerformRefresh();
        }

        /// <summary>
        /// Delegates to the update check so both menu entries share the backup requirement.
        /// </summary>
        private void newUpdateAvailableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkForUpdateToolStripMenuItem_Click(sender, e);
        }

        private void incomingChequesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FenneLor.Records.BankReconciliationForm bankReconForm = new FenneLor.Records.BankReconciliationForm();
            bankReconForm.ShowDialog();
        }

        private void outgoingChequesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TransactionRecords record = new TransactionRecords();
            record.Show();
        }

        /// <summary>
        /// Opens the same adjustment dialog as printerAdjustmentToolStripMenuItem_Click.
        /// </summary>
        private void counterAdjustmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChequeAdjustmentMM counter = new ChequeAdjustmentMM();
            counter.ShowDialog();
        }

        private void accountsSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountsSetup acs = new AccountsSetup();
            acs.ShowDialog();
        }

        private void addChequesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GenerateCheques generate = new GenerateCheques();
            generate.ShowDialog();
        }

        /// <summary>
        /// Changing the account reloads the chequebooks first, then the balance display.
        /// </summary>
        private void AccountsComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            Display_Chequebooks();
            Display_Balances();
        }

        private void backupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupForm backupForm = new BackupForm();
            // Only a copy that was made counts; closing the window without one does not.
            if (backupForm.ShowDialog() == DialogResult.OK)
            {
                // Nothing here sets it back to false, so later update checks skip the backup
                // prompt.
                backupCompleted = true;
            }
        }

        private void setStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StyleForm style = new StyleForm();
            style.ShowDialog();
        }

        /// <summary>
        /// Copies bank, cheque number, date text and payee into the form's members before the SMS
        /// window opens, so the values are a snapshot taken at the click. Show is modeless, so
        /// later edits on the main form are not copied over.
        /// </summary>
        private void sendSMSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SMSFORM sms = new SMSFORM();
            BankName = BankListGroupedComboBox.Text;
            ChequeNo = GeneratedChequesCombo.Text;
            ChequeDate = dateTimePicker1.Text;
            Payee = PayeeComboBox.Text;
            sms.Show();
        }

        private void printEnvelopeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnvelopeForm env = new EnvelopeForm();
            env.ShowDialog();
        }

        private void liveCurrencyConverterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurrencyConverterForm currencyForm = new CurrencyConverterForm();
            currencyForm.ShowDialog();
        }

        private void addressBookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddressBookForm sForm = new AddressBookForm();
            sForm.ShowDialog();
        }

        /// <summary>
        /// Same menu-text toggle as the Urdu item, here showing or hiding printCounterBox.
        /// </summary>
        private void enableCounterPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (enableCounterPrintToolStripMenuItem.Text == "Disable Counter")
            {
                printCounterBox.Visible = false;
                enableCounterPrintToolStripMenuItem.Text = "Enable Counter";
            }
            else if (enableCounterPrintToolStripMenuItem.Text == "Enable Counter")
            {
                printCounterBox.Visible = true;
                enableCounterPrintToolStripMenuItem.Text = "Disable Counter";
            }
        }

        private void companyStampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CompanyStamp.StampSetup setup = new CompanyStamp.StampSetup();
            setup.ShowDialog();
        }

        private void setStampResolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tools.SetStampForm setStamp = new Tools.SetStampForm();
            setStamp.ShowDialog();
        }

        private void flipChequeAdjustmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FlipAdjustment flip = new FlipAdjustment();
            flip.ShowDialog();
        }

        /// <summary>
        /// Requires backupCompleted before checking. If no backup has been made, the user can run
        /// the backup dialog now; only an OK result from it lets the check continue, and declining
        /// stops with a message. The check then reads the version and download link from the update
        /// XML and compares that version with this assembly's.
        /// </summary>
        private void checkForUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!backupCompleted)
            {
                DialogResult result = MessageBox.Show("A backup is required before updating. Would you like to create a backup now?",
                                                  "Backup Required", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    // Show the backup form
                    backupToolStripMenuItem_Click(sender, e);

                    // After showing the backup form, re-check if the backup was completed
                    if (!backupCompleted)
                    {
                        // If backup was not completed, don't proceed with the update
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Update canceled. Please create a backup to proceed with the update.", "Update Canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return; // Exit the method if the user does not want to proceed
                }
            }
            string downloadLink = "";
            Version latestVersion = null;
            string xmlUrl = "http://updates.product-site.example/update.xml";

            try
            {
                // A new GUID is appended as a query string on every call, so each request uses a
                // distinct URL and caches cannot answer with an earlier copy.
                reader = new XmlTextReader(xmlUrl + "?" + Guid.NewGuid().ToString());
                reader.MoveToContent();
                string elementName = "";

                // Only a document whose root element is FenneLor is read; any other root leaves
                // latestVersion null, which the comparison below treats as up to date.
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "FenneLor"))
                {
                    // The last element name seen is remembered so each text node can be matched to
                    // its element; a later version or url text overwrites an earlier one.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            elementName = reader.Name;
                        }
                        else
                        {
                            if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                            {
                                switch (elementName)
                                {
                                    case "version":
                                        // A malformed version string makes the Version constructor
                                        // throw, which lands in the catch and shows the same
                                        // no-internet message as a failed download.
                                        latestVersion = new Version(reader.Value);
                                        break;
                                    case "url":
                                        downloadLink = reader.Value;
                                        break;

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Application is not able to connect to internet to check for new update, please try again later.",
                    "Connect to Internet", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                return;
            }

            finally
            {
                // reader is a field; it is closed here after both success and failure.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            Version myVersion = System
                .Reflection
                .Assembly
                .GetExecutingAssembly()
                .GetName()
                .Version;

            if (myVersion.CompareTo(latestVersion) < 0)
            {
                DialogResult dr = MessageBox.Show("Your Software Version: " + myVersion +
                    Environment.NewLine + "Latest Version: " +
                    latestVersion,
                    "New Version Available", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                if (dr == DialogResult.Yes)
                {
                    // The download dialog gets the url text read from the XML; if the XML had no
                    // url element, it receives the empty string set at the start.
                    Download downloadDlg = new Download(downloadLink);
                    downloadDlg.ShowDialog();
                }
            }
            else
            {
                MessageBox.Show("Your application is up-to-date!", "Up-to-Date!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The update menu item is enabled once the embedded browser finishes loading a document.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            checkForUpdateToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Saves without printing; ProcessCheque does its own validation.
        /// </summary>
        private async void SaveRecordButton_Click(object sender, EventArgs e)
        {
            await ProcessCheque(false);
        }

        /// <summary>
        /// Lets the user pick a font for the selected bank and stores it in the settings entry
        /// named prefix + "_Font"; prefix "UBL" gives "UBL_Font". The prefix comes from
        /// GetBankPrefix, and a bank without one stops with an error message before any dialog
        /// opens.
        /// </summary>
        private void setFontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 1. Check if a bank is selected
            if (BankListGroupedComboBox.SelectedItem == null)
            {
                MessageBox.Show("Please select a bank first.", "No Bank Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // 2. Get the currently selected bank name (e.g., "Meezan Bank Limited.")
            string selectedBankName = BankListGroupedComboBox.Text;

            // 4. Get the corresponding prefix (e.g., "MZ" or "BAHL")
            string prefix = GetBankPrefix(selectedBankName);
            if (string.IsNullOrEmpty(prefix))
            {
                MessageBox.Show("Could not find settings for the selected bank.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // 5. Define the full font setting name (e.g., "MZ_Font")
            string fontSettingName = prefix + "_Font";

            // 6. Open the standard Windows Font Dialog
            using (FontDialog fontDialog = new FontDialog())
            {
                // Optional: Set the dialog to show the currently saved font

                if (Properties.Settings.Default[fontSettingName] is Font currentFont)
                {
                    // The pattern match also covers a setting that is null or not a Font, in which
                    // case the dialog opens with its own default font.
                    fontDialog.Font = currentFont;
                }

                // 7. Show the dialog and see if the user clicked OK
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    // 8. Get the font selected by the user
                    Font selectedFont = fontDialog.Font;

                    // 9. Save the selected font to the .settings file
                    Properties.Settings.Default[fontSettingName] = selectedFont;
                    // Save writes the changed settings so the font survives a restart, and the
                    // change is logged only after saving.
                    Properties.Settings.Default.Save();

                    // 10. Log the action in the audit log
                    string details = $"Font for '{selectedBankName}' changed to: {selectedFont.Name}, {selectedFont.Size}pt, {selectedFont.Style}";
                    AuditLogger.LogAction("Font Setting Changed", details);

                    // 11. Notify the user
                    MessageBox.Show("Font settings saved successfully.", "Font Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Maps a bank display name to its settings prefix by exact string match, including the
        /// final period and letter case; any other name returns null. These prefixes form a
        /// separate table from the short codes read by batch printing, so the same bank can have
        /// different codes in the two places.
        /// </summary>
        private string GetBankPrefix(string bankName)
        {
            switch (bankName)
            {
                case "Meezan Bank Limited.":
                    return "MZ";

                case "Bank Al-Habib Limited.":
                    return "BAHL";

                case "Habib Metropolitan Bank Limited.":
                    return "HMB";

                case "Askari Bank Limited.":
                    return "AKBL";

                case "United Bank Limited.":
                    return "UBL";

                case "Faysal Bank Limited (Islamic).":
                    return "FBL";

                case "Habib Bank Limited (Islamic).":
                    return "HBL";

                case "Standard Chartered Bank (Saadiq).":
                    return "SCB";

                case "Muslim Commercial Bank.":
                    return "MCB";

                case "Summit Bank Limited.":
                    return "SBL";

                case "Soneri Bank Limited.":
                    return "SONERI";

                case "Bank Islami Pakistan Limited.":
                    return "BI";

                case "Faysal Bank Limited (Solitaire).":
                    return "FBLSOL";

                case "Bank Alfalah Limited.":
                    return "BAFL";

                case "Dubai Islamic Bank Limited.":
                    return "DIB";

                case "HBL Freedom.":
                    return "HBLF";

                case "Allied Bank Limited.":
                    return "ABL";

                case "JS Bank Limited.":
                    return "JS";

                case "Silk Bank Limited.":
                    return "SILK";

                case "Bank of Punjab Limited.":
                    return "BOP";

                case "Sindh Bank Limited.":
                    return "SINDH";

                case "National Bank of Pakistan.":
                    return "NBP";

                case "Al-Baraka Bank Pakistan Limited.":
                    return "ABPL";

                case "Telenor Microfinance Bank.":
                    return "TMB";

                default:
                    return null;


            }
        }

        /// <summary>
        /// Prints one cheque per row of a spreadsheet chosen by the user. Each row's Bank code is
        /// mapped to a bank display name, and its Date, Payee and Amount are copied into the form.
        /// print_button1_Click then runs as if the button were pressed, so SaveAlwayscheckBox
        /// decides whether rows are also saved. Rows with an empty Bank are skipped silently, and
        /// after each printed row the user may be asked whether to go on.
        /// </summary>
        private void batchPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            if (file.ShowDialog() == DialogResult.OK)
            {
                this.load_excel_path = file.FileName;
            }
            else
            {
                return;
            }
            try
            {
                #region Check if Excel File is in use or not
                // A spreadsheet still open elsewhere is reported, and the batch ends before any
                // row is read.
                FileInfo info = new FileInfo(load_excel_path);
                bool isLocked = IsFileLocked(info);
                if (isLocked == true)
                {
                    MessageBox.Show("Please close Batch Print Excel File.", "File is in Use", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                #endregion

                // The table must have Bank, Date, Payee and Amount columns; a missing column makes
                // the row indexer throw, which the catch below reports.
                DataTable dt = ConvertExcelToDataTable(load_excel_path);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string bank = dt.Rows[i]["Bank"].ToString();
                    if (!string.IsNullOrEmpty(bank))
                    {
                        // Codes must match exactly, case included. An unknown code shows a
                        // message, and the continue moves the loop on to the next row, so that row
                        // is not printed.
                        switch (bank)
                        {
                            case "MBL":
                                BankListGroupedComboBox.Text = "Meezan Bank Limited.";
                                break;
                            case "BAHL":
                                BankListGroupedComboBox.Text = "Bank Al-Habib Limited.";
                                break;
                            case "HMB":
                                BankListGroupedComboBox.Text = "Habib Metropolitan Bank Limited.";
                                break;
                            case "AKBL":
                                BankListGroupedComboBox.Text = "Askari Bank Limited.";
                                break;
                            case "UBL":
                                BankListGroupedComboBox.Text = "United Bank Limited.";
                                break;
                            case "FBLI":
                                BankListGroupedComboBox.Text = "Faysal Bank Limited (Islamic).";
                                break;
                            case "HBLI":
                                BankListGroupedComboBox.Text = "Habib Bank Limited (Islamic).";
                                break;
                            case "SCB":
                                BankListGroupedComboBox.Text = "Standard Chartered Bank (Saadiq).";
                                break;
                            case "MCB":
                                BankListGroupedComboBox.Text = "Muslim Commercial Bank.";
                                break;
                            case "SMBL":
                                BankListGroupedComboBox.Text = "Summit Bank Limited.";
                                break;
                            case "SBL":
                                BankListGroupedComboBox.Text = "Soneri Bank Limited.";
                                break;
                            case "BIPL":
                                BankListGroupedComboBox.Text = "Bank Islami Pakistan Limited.";
                                break;
                            case "FBLSOL":
                                BankListGroupedComboBox.Text = "Faysal Bank Limited (Solitaire).";
                                break;
                            case "BAFL":
                                BankListGroupedComboBox.Text = "Bank Alfalah Limited.";
                                break;
                            case "DIB":
                                BankListGroupedComboBox.Text = "Dubai Islamic Bank Limited.";
                                break;
                            case "HBLF":
                                BankListGroupedComboBox.Text = "HBL Freedom.";
                                break;
                            case "ABL":
                                BankListGroupedComboBox.Text = "Allied Bank Limited.";
                                break;
                            case "JSBL":
                                BankListGroupedComboBox.Text = "JS Bank Limited.";
                                break;
                            case "SILK":
                                BankListGroupedComboBox.Text = "Silk Bank Limited.";
                                break;
                            case "BOP":
                                BankListGroupedComboBox.Text = "Bank of Punjab Limited.";
                                break;
                            case "SINDH":
                                BankListGroupedComboBox.Text = "Sindh Bank Limited.";
                                break;
                            case "NBP":
                                BankListGroupedComboBox.Text = "National Bank of Pakistan.";
                                break;
                            case "ABPL":
                                BankListGroupedComboBox.Text = "Al-Baraka Bank Pakistan Limited.";
                                break;
                            case "TMB":
                                BankListGroupedComboBox.Text = "Telenor Microfinance Bank.";
                                break;
                            case "TTG":
                                BankListGroupedComboBox.Text = "Tip Top Garments.";
                                break;

                            default:
                                MessageBox.Show("No Bank Detected, Please use exact name of the bank as in the software.", "Bank not detected", MessageBoxButtons.OK, MessageBoxIcon.Question);
                                continue;

                        }
                        // Convert.ToDateTime parses with the current culture, so day and month
                        // order follows the machine's regional settings; a text that cannot be
                        // parsed throws and ends the whole batch through the catch.
                        dateTimePicker1.Value = Convert.ToDateTime(dt.Rows[i]["Date"].ToString());
                        PayeeComboBox.Text = dt.Rows[i]["Payee"].ToString();
                        textBox2.Text = dt.Rows[i]["Amount"].ToString();
                        // The amount reaches the text box as the cell's string, so the handler's
                        // validation and parsing apply to it exactly as to typed input.
                        print_button1_Click(sender, e);

                        #region Custom Dialog for Batch Printing
                        //CONTINUE printing or STOP by displaying Custom Dialog

                        CustomDialog cd = new CustomDialog();
                        // With DoNotAsk false, the continue-or-stop dialog is shown after each
                        // row; Btn_No is read from settings after the dialog closes, and true ends
                        // the loop.
                        if ((bool)Settings.Default["DoNotAsk"] == false)
                        {
                            cd.ShowDialog();
                            cd.Dispose();
                            if ((bool)Settings.Default["Btn_No"] == true)
                            {
                                // Btn_No is cleared and saved before leaving so the next batch
                                // does not stop at its first row.
                                Settings.Default["Btn_No"] = false;
                                Settings.Default.Save();
                                break;
                            }

                        }
                        #endregion
                    }
                }
                // The completion message also appears when the user stopped early. DoNotAsk is
                // reset afterwards so the next batch asks again; an exception skips this reset.
                MessageBox.Show("Batch Printing Simple - Completed", "Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Settings.Default["DoNotAsk"] = false;
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                // The message gives the exception text and a line number from GetLineNumber; the
                // batch stops at the failing row, and rows already printed stay printed.
                int line = GetLineNumber(ex);
                MessageBox.Show(ex.Message + " occured at " + line);
            }
        }
    }
}
