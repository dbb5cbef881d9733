/*
 * Batch-prints cheques from a spreadsheet by filling the main form's controls one row at a time
 * and calling the form's own print and save handlers for each row. The rest of the code is change
 * handlers that keep the crossing options mutually exclusive, blank or restore the payee and
 * amount fields, persist option boxes, and set up A4 landscape flip printing. The batch and these
 * handlers share the form controls, so setting a box during the batch runs the same handler a
 * click would. They also share the application settings, which hold the stamp choice and the
 * DoNotAsk, Btn_No and BatchAdvanceStartForStamp flags. Within a row, the chequebook is chosen
 * before the cheque number, and the option boxes are cleared before the payee and amount are
 * written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FenneLor
{
    public partial class MainForm : Form

    {

        #region BatchPrintAdvancedMethod
        //Batch Print Advanced

        private void batchPrintAdvancedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is saved before the file is chosen, and is cleared again both after the
            // loop completes and in the catch block.
            Properties.Settings.Default["BatchAdvanceStartForStamp"] = true;
            Properties.Settings.Default.Save();

            #region Excel File Selection

            // The dialog has no file filter; the chosen path goes into the load_excel_path field
            // and is also persisted as BatchAdvanceExcelPath.
            OpenFileDialog dlg = new OpenFileDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                load_excel_path = dlg.FileName;
                Properties.Settings.Default["BatchAdvanceExcelPath"] = load_excel_path;
                Properties.Settings.Default.Save();
            }
            else
            {
                return;

            }

            #endregion Excel File Selection

            //Convert Excel Data to DataTable
            try
            {
                FileInfo fileInfo = new FileInfo(load_excel_path);
                // When IsFileLocked reports the workbook as in use, the batch stops before any row
                // is read.
                bool isLocked = IsFileLocked(fileInfo);

                if (isLocked == true)
                {
                    MessageBox.Show("Please close Batch Print Excel File.", "File is in Use", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Every row is read by column name, and a missing column makes the DataRow indexer
                // throw, which ends the batch in the catch block below.
                DataTable dataTable = ConvertExcelToDataTable(load_excel_path);

                // Each pass fills the whole form from one row and prints it; an exception in a
                // later row stops the batch, but cheques from earlier rows are already printed.
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {

                    string bank_name = dataTable.Rows[i]["Bank"].ToString();

                    // An empty Bank cell, which is how DBNull converts to string, skips the row
                    // silently without the unknown-bank message.
                    if (string.IsNullOrEmpty(bank_name))
                    {
                        continue;
                    }

                    // Codes match exactly and case-sensitively, so "mbl" falls to the default
                    // branch; each known code sets the display text of the bank combo box.
                    switch (bank_name)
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
                            // An unknown code warns and the row is not printed, so it never takes
                            // the previous row's bank.
                            MessageBox.Show("No Bank Detected, Please use exact name of the bank as in the software.", "Bank not detected", MessageBoxButtons.OK, MessageBoxIcon.Question);
                            continue;
                    }

                    // The Date cell is parsed with the current culture, and an empty or unreadable
                    // date throws, which ends the batch.
                    dateTimePicker1.Value = Convert.ToDateTime(dataTable.Rows[i]["Date"].ToString());
                    // Account, Chequebook and ChequeNo are zero-based positions in their combo
                    // lists, so "2" picks the third item; an empty cell keeps the previous row's
                    // selection, and a non-integer or out-of-range value throws.
                    if (!string.IsNullOrEmpty(dataTable.Rows[i]["Account"].ToString()))
                    {
                        AccountsComboBox2.SelectedIndex = int.Parse(dataTable.Rows[i]["Account"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dataTable.Rows[i]["Chequebook"].ToString()))
                    {
                        ChequeBookscomboBox3.SelectedIndex = int.Parse(dataTable.Rows[i]["Chequebook"].ToString());
                    }
                    // The cheque number is applied after the chequebook, because
                    // ChequeBookscomboBox3_SelectedIndexChanged calls Display_GeneratedCheques and
                    // re-sorts GeneratedChequesCombo, so the index counts into the list as it
                    // stands after that.
                    if (!string.IsNullOrEmpty(dataTable.Rows[i]["ChequeNo"].ToString()))
                    {
                        GeneratedChequesCombo.SelectedIndex = int.Parse(dataTable.Rows[i]["ChequeNo"].ToString());
                    }

                    // Only "0" to "3" change the stamp. Any other value, including an empty cell,
                    // keeps whatever stamp state the previous row left: a "2" row followed by an
                    // empty one prints both with stamp 2.
                    if (dataTable.Rows[i]["CompanyStamp"].ToString() == "0")
                    {
                        UseStamp = false;
                        StampCheckBox.Checked = false;
                    }
                    else if (dataTable.Rows[i]["CompanyStamp"].ToString() == "1")
                    {
                        UseStamp = true;
                        // The chosen stamp path and the three selection flags are saved to
                        // settings, so exactly one flag is true when the print handler runs for
                        // this row.
                        Properties.Settings.Default["SelectedStamp"] = Properties.Settings.Default["StampPath1"];

                        Stamp1Selected = true;
                        Stamp2Selected = false;
                        Stamp3Selected = false;

                        Properties.Settings.Default["Stamp1Selected"] = Stamp1Selected;
                        Properties.Settings.Default["Stamp2Selected"] = Stamp2Selected;
                        Properties.Settings.Default["Stamp3Selected"] = Stamp3Selected;

                        Properties.Settings.Default.Save();

                    }
                    else if (dataTable.Rows[i]["CompanyStamp"].ToString() == "2")
                    {
                        UseStamp = true;
                        Properties.Settings.Default["SelectedStamp"] = Properties.Settings.Default["StampPath2"];

                        Stamp1Selected = false;
                        Stamp2Selected = true;
                        Stamp3Selected = false;

                        Properties.Settings.Default["Stamp1Selected"] = Stamp1Selected;
                        Properties.Settings.Default["Stamp2Selected"] = Stamp2Selected;
                        Properties.Settings.Default["Stamp3Selected"] = Stamp3Selected;

                        Properties.Settings.Default.Save();
                    }
                    else if (dataTable.Rows[i]["CompanyStamp"].ToString() == "3")
                    {
                        UseStamp = true;
                        Properties.Settings.Default["SelectedStamp"] = Properties.Settings.Default["StampPath3"];

                        Stamp1Selected = false;
                        Stamp2Selected = false;
                        Stamp3Selected = true;


                        Properties.Settings.Default["Stamp1Selected"] = Stamp1Selected;
                        Properties.Settings.Default["Stamp2Selected"] = Stamp2Selected;
                        Properties.Settings.Default["Stamp3Selected"] = Stamp3Selected;

                        Properties.Settings.Default.Save();
                    }

                    // Each row sets its own options: the boxes an earlier row ticked are cleared
                    // first, and before the payee and amount, which clearing an open box empties.
                    CashOnlyCheckBox.Checked = ClearingCheckBox.Checked = ACPayeeCheckBox.Checked = CashCrossCheckBox2.Checked = false;
                    BearersCrossCheckBox.Checked = openPayeeCheckBox.Checked = openAmountCheckBox.Checked = printCounterBox.Checked = false;

                    //////// individual   
                    PayeeComboBox.Text = dataTable.Rows[i]["Payee"].ToString();
                    // With PaisasCheckBox unticked, textBox2_TextChanged rejects an amount such as
                    // "1500.50", shows its message and empties the box, so the cheque prints
                    // without an amount.
                    textBox2.Text = dataTable.Rows[i]["Amount"].ToString();
                    textBox3.Text = dataTable.Rows[i]["Remarks"].ToString();

                    string Cash, Clear, OpenPayee, OpenAmount, ACpayeeChecked, CashCrossChecked, BearersCrossChecked, PrintCounter, isstamp;

                    Cash = dataTable.Rows[i]["CashWithdrawalOnly"].ToString();
                    Clear = dataTable.Rows[i]["ClearingOnly"].ToString();
                    OpenPayee = dataTable.Rows[i]["OpenPayee"].ToString();
                    OpenAmount = dataTable.Rows[i]["OpenAmount"].ToString();
                    ACpayeeChecked = dataTable.Rows[i]["ACPayeeOnly"].ToString();
                    CashCrossChecked = dataTable.Rows[i]["CashCrossOnly"].ToString();
                    BearersCrossChecked = dataTable.Rows[i]["BearersCross"].ToString();
                    PrintCounter = dataTable.Rows[i]["PrintCounter"].ToString();
                    isstamp = dataTable.Rows[i]["CompanyStamp"].ToString();

                    /////checks
                    if (Cash == "Y")
                    {
                        // Only a "Y" switches an option on; the mutual-exclusion handlers below
                        // clear the options it excludes.
                        CashOnlyCheckBox.Checked = true;
                    }
                    // Where two ticked options exclude each other, the one set later in this
                    // sequence stays: Cash and Clear both "Y" leave only ClearingCheckBox ticked,
                    // because ticking it unticks CashOnlyCheckBox.
                    if (Clear == "Y")
                    {
                        ClearingCheckBox.Checked = true;
                    }
                    // Ticking either open box blanks the payee or amount just written from the
                    // sheet; see openCheckBox_CheckedChanged and
                    // openAmountCheckBox_CheckedChanged.
                    if (OpenPayee == "Y")
                    {
                        openPayeeCheckBox.Checked = true;
                    }
                    if (OpenAmount == "Y")
                    {
                        openAmountCheckBox.Checked = true;
                    }
                    if (ACpayeeChecked == "Y")
                    {
                        ACPayeeCheckBox.Checked = true;
                    }
                    if (CashCrossChecked == "Y")
                    {
                        CashCrossCheckBox2.Checked = true;
                    }
                    if (BearersCrossChecked == "Y")
                    {
                        BearersCrossCheckBox.Checked = true;
                    }
                    if (PrintCounter == "Y")
                    {
                        // Only Checked is cleared again for later rows; the box's visibility and
                        // the menu text set here stay for the rest of the batch.
                        printCounterBox.Visible = true;
                        enableCounterPrintToolStripMenuItem.Text = "Disable Counter";
                        printCounterBox.Checked = true;
                    }
                    /////individual

                    //////method calling

                    print_button1_Click(sender, e);

                    // The save prompt appears only for rows that named a cheque number, and Yes
                    // saves the form exactly as this row filled it.
                    if (!string.IsNullOrEmpty(dataTable.Rows[i]["ChequeNo"].ToString()))
                    {
                        DialogResult result = MessageBox.Show("Do you want to save this record?", "Save Record?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {

                            SaveRecordButton_Click(sender, e);
                        }

                    }

                    CustomDialog dialog = new CustomDialog();

                    // After CustomDialog closes, the loop reads Btn_No and DoNotAsk back from
                    // settings. Btn_No true stops the batch and is reset so the next run starts
                    // clear, and DoNotAsk true skips the dialog for every remaining row.
                    if (!(bool)Properties.Settings.Default["DoNotAsk"])
                    {
                        dialog.ShowDialog();
                        dialog.Dispose();
                        if ((bool)Properties.Settings.Default["Btn_No"])
                        {
                            Properties.Settings.Default["Btn_No"] = false;
                            Properties.Settings.Default.Save();
                            break;
                        }
                    }


                }

                // The message also appears when the loop was left through Btn_No, or when every
                // row was skipped or the sheet had no rows.
                MessageBox.Show("Batch Printing Advance - Completed", "Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // DoNotAsk lasts for one batch only, so the next batch asks again after each row.
                Properties.Settings.Default["DoNotAsk"] = false;
                Properties.Settings.Default.Save();
                Properties.Settings.Default["BatchAdvanceStartForStamp"] = false;
                Properties.Settings.Default.Save();

            }
            catch (Exception ex)
            {
                // The catch block makes the same two resets as a normal finish, then reports the
                // message with the line number found by GetLineNumber.
                Properties.Settings.Default["DoNotAsk"] = false;
                Properties.Settings.Default.Save();
                Properties.Settings.Default["BatchAdvanceStartForStamp"] = false;
                Properties.Settings.Default.Save();
                int ln = GetLineNumber(ex);
                MessageBox.Show(ex.Message + " occured at " + ln);
            }

        }

        #endregion BatchPrintAdvancedMethod

        /// <summary>
        /// The form "x = c ? !c : x" sets x to false when c is true and leaves it as it is
        /// otherwise. Ticking ACPayeeCheckBox therefore unticks cash-cross, cash-only and clearing,
        /// and unticking it changes nothing.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            CashCrossCheckBox2.Checked = ACPayeeCheckBox.Checked ? !ACPayeeCheckBox.Checked : CashCrossCheckBox2.Checked;
            CashOnlyCheckBox.Checked = ACPayeeCheckBox.Checked ? !ACPayeeCheckBox.Checked : CashOnlyCheckBox.Checked;
            ClearingCheckBox.Checked = ACPayeeCheckBox.Checked ? !ACPayeeCheckBox.Checked : ClearingCheckBox.Checked;
        }

        /// <summary>
        /// Ticking cash-cross unticks A/C payee and cash-only; clearing is left alone, so clearing
        /// and cash-cross can be ticked together.
        /// </summary>
        private void CashCrossCheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            ACPayeeCheckBox.Checked = CashCrossCheckBox2.Checked ? !CashCrossCheckBox2.Checked : ACPayeeCheckBox.Checked;
            CashOnlyCheckBox.Checked = CashCrossCheckBox2.Checked ? !CashCrossCheckBox2.Checked : CashOnlyCheckBox.Checked;
        }

        /// <summary>
        /// Ticking cash-only unticks clearing, A/C payee and cash-cross. Because clearing is
        /// already unticked when the third assignment runs, that line leaves cash-only as it is.
        /// </summary>
        private void CashOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ClearingCheckBox.Checked = CashOnlyCheckBox.Checked ? !CashOnlyCheckBox.Checked : ClearingCheckBox.Checked;
            ACPayeeCheckBox.Checked = CashOnlyCheckBox.Checked ? !CashOnlyCheckBox.Checked : ACPayeeCheckBox.Checked;
            CashOnlyCheckBox.Checked = ClearingCheckBox.Checked ? !ClearingCheckBox.Checked : CashOnlyCheckBox.Checked;
            CashCrossCheckBox2.Checked = CashOnlyCheckBox.Checked ? !CashOnlyCheckBox.Checked : CashCrossCheckBox2.Checked;
        }

        /// <summary>
        /// Ticking clearing unticks cash-only and A/C payee, which in turn runs their handlers;
        /// with those boxes now unticked, their handlers change nothing.
        /// </summary>
        private void ClearingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CashOnlyCheckBox.Checked = ClearingCheckBox.Checked ? !ClearingCheckBox.Checked : CashOnlyCheckBox.Checked;
            ACPayeeCheckBox.Checked = ClearingCheckBox.Checked ? !ClearingCheckBox.Checked : ACPayeeCheckBox.Checked;
        }

        /// <summary>
        /// A single space is put in the payee when the Urdu box takes over, and an empty string
        /// when the combo box returns.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            if (UrduCheckBox2.Checked)
            {
                PayeeComboBox.Text = " ";
                urduTextBox1.Visible = true;
                PayeeComboBox.Visible = false;
            }
            if (!UrduCheckBox2.Checked)
            {
                PayeeComboBox.Text = "";
                urduTextBox1.Visible = false;
                PayeeComboBox.Visible = true;
            }
        }

        /// <summary>
        /// Unticking also unticks the Urdu box, which brings the combo box back; urduTextBox1 keeps
        /// the space written when the box was ticked.
        /// </summary>
        private void openCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (openPayeeCheckBox.Checked)
            {
                PayeeComboBox.Text = " ";
                urduTextBox1.Text = " ";
                PayeeComboBox.Enabled = false;
                urduTextBox1.Enabled = false;
            }
            if (!openPayeeCheckBox.Checked)
            {
                UrduCheckBox2.Checked = false;
                PayeeComboBox.Enabled = true;
                PayeeComboBox.Text = "";
                urduTextBox1.Enabled = true;
            }
        }

        /// <summary>
        /// Every change is written to settings at once.
        /// </summary>
        private void SaveAlwayscheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default["saveCheckBoxChecked"] = SaveAlwayscheckBox.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The amount is reformatted in place. Ticked turns "1500" into "1,500.00", and unticked
        /// turns "1,500.75" into "1,501" by rounding. The unticked form holds only digits and
        /// commas, so it passes textBox2_TextChanged, and an empty amount is left untouched.
        /// </summary>
        private void PaisasCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBox2.Text))
            {
                if (PaisasCheckBox.Checked)
                {
                    textBox2.Text = string.Format("{0:#,0.00}", double.Parse(textBox2.Text));
                }
                if (!PaisasCheckBox.Checked)
                {
                    textBox2.Text = string.Format("{0:#,0}", double.Parse(textBox2.Text));
                }
            }
            Properties.Settings.Default["PaisasCheckBoxChecked"] = PaisasCheckBox.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Both states empty the amount, so unticking never brings back the value that was there
        /// before.
        /// </summary>
        private void openAmountCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (openAmountCheckBox.Checked)
            {
                textBox2.Text = "";
                textBox2.Enabled = false;
            }
            if (!openAmountCheckBox.Checked)
            {
                textBox2.Enabled = true;
                textBox2.Text = "";
            }
        }

        /// <summary>
        /// The modal stamp selection opens on each change, whether the box is being ticked or
        /// unticked.
        /// </summary>
        private void StampCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CompanyStamp.StampSelection st = new CompanyStamp.StampSelection();
            st.ShowDialog();
        }

        /// <summary>
        /// Choosing a chequebook enables the cheque list and sorts it after
        /// Display_GeneratedCheques runs.
        /// </summary>
        private void ChequeBookscomboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            Display_GeneratedCheques();
            GeneratedChequesCombo.Enabled = true;
            SortComboBoxItems(GeneratedChequesCombo);
        }

        /// <summary>
        /// Checking is skipped when paisas are allowed or the amount is open.
        /// </summary>
        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            if (!PaisasCheckBox.Checked)
            {
                try
                {
                    if (!openAmountCheckBox.Checked)
                    {
                        // The character class allows digits, commas and the caret character, so
                        // "1,500" passes while "1500.5" or a space triggers the message. ResetText
                        // fires this handler again with an empty string, which passes.
                        if (Regex.IsMatch(textBox2.Text, "[^0-9^,]"))
                        {
                            MessageBox.Show("Decimals not allowed. If you wish to use Decimal, Please check 0.00", "Input Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            textBox2.ResetText();

                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    int ln = GetLineNumber(ex);
                    MessageBox.Show(ex.Message + " at " + ln, "Exception Occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void FlipPrev_Btn_Click(object sender, EventArgs e)
        {
            // A new PrinterSettings describes the default printer, and its paper list is searched
            // for A4.
            PrinterSettings MyPrinterSettings = new PrinterSettings();
            printDocument2.PrinterSettings = MyPrinterSettings;
            IEnumerable<PaperSize> sizes = MyPrinterSettings.PaperSizes.Cast<PaperSize>();
            // When the default printer does not list an A4 size, the user is told and no preview
            // opens.
            PaperSize size = sizes.FirstOrDefault(paper => paper.Kind == PaperKind.A4);
            if (size == null)
            {
                MessageBox.Show("The default printer offers no A4 paper, which flip printing needs.", "No A4 Paper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            printDocument2.DefaultPageSettings.PaperSize = size;
            printDocument2.DefaultPageSettings.Landscape = true;
            // Zero margins together with OriginAtMargins place the drawing origin at the page
            // edge, in landscape A4.
            printDocument2.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            printDocument2.OriginAtMargins = true;
            printPreviewDialog2.WindowState = FormWindowState.Maximized;

            // The preview opens maximized and modal.
            printPreviewDialog2.ShowDialog();
        }

       private void FlipPrint_Btn_Click(object sender, EventArgs e)
        {
            try
            {
                PrinterSettings MyPrinterSettings = new PrinterSettings();
                printDocument2.PrinterSettings = MyPrinterSettings;
                IEnumerable<PaperSize> sizes = MyPrinterSettings.PaperSizes.Cast<PaperSize>();
                // First throws when the default printer lists no A4 size, and the catch below
                // reports that instead of printing.
                PaperSize size = sizes.First(paper => paper.Kind == PaperKind.A4);
                printDocument2.DefaultPageSettings.PaperSize = size;
                printDocument2.DefaultPageSettings.Landscape = true;
                printDocument2.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                printDocument2.OriginAtMargins = true;
                // Any printing failure, including a missing A4 size, is shown to the user.
                printDocument2.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Print Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
