/*
 * Drives the program's record, report and settings forms the way a user would. Each form is
 * created and shown, its controls are found by name anywhere in its tree, values are typed or
 * selected, and buttons are pressed with PerformClick. Results are read directly from the
 * TranscationRecords.sdf database through Scalar, from Settings.Default, or from private fields of
 * the reconciliation report read by reflection. Every test first awaits
 * TestSupport.StartInNewDataFolderAsync. Actions that may raise a dialog run inside
 * TestSupport.AnswerDialogs.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenneLor.Properties;
using Xunit;

namespace FenneLor.Tests
{
    /// <summary>
    /// The records and print setup dialogs, each filled and pressed through its own controls.
    /// </summary>
    public class RecordsDialogTests
    {
        /// <summary>
        /// A relative file name; the backup test measures the same name with FileInfo, which
        /// resolves it against the current directory.
        /// </summary>
        private const string ConnectionString = "Data Source=TranscationRecords.sdf;Persist Security Info=False";

        private static T Ctl<T>(Form form, string name) where T : Control
        {
            // Find with true also searches nested containers such as tab pages and panels. If no
            // control has the name, [0] throws, and the cast throws if the control is of another
            // type.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void Click(Form form, string button)
        {
            // PerformClick runs the Click handler synchronously, so the database or settings can
            // be checked on the next line.
            Ctl<Button>(form, button).PerformClick();
        }

        private static T Shown<T>() where T : Form, new()
        {
            T form = new T();
            // Show creates the window and raises Load.
            form.Show();
            // DoEvents pumps the messages queued by Show, among them the posted Shown event, so
            // the form has finished loading before the test touches its controls.
            Application.DoEvents();
            return form;
        }

        private static object Scalar(string sql, params object[] nameValues)
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCeCommand(sql, conn))
                {
                    for (int i = 0; i < nameValues.Length; i += 2)
                        cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        // ==================== Incoming cheques and cash entries ====================

        private const string Bank = "Meezan Bank Limited.";

        /// <summary>The database's only bank and account; returns the account's id.</summary>
        private static int NewAccount(decimal balance)
        {
            Scalar("INSERT INTO Banks (BankName) VALUES (@Name)", "@Name", Bank);
            // BankID is written as 1, the bank above only if Banks numbers its first row 1.
            Scalar("INSERT INTO Accounts (BankID, AccountNumber, Balance) VALUES (1, '0101-234', @Balance)", "@Balance", balance);
            // No WHERE clause: the first account's id is returned, which is right only while this
            // is the only account.
            return Convert.ToInt32(Scalar("SELECT AccountID FROM Accounts"));
        }

        private static decimal Figure(Reports.BankReconciliationReportForm report, string field)
        {
            // Reads a private decimal field of the report by name. A misspelled name makes
            // GetField return null and GetValue throw; a field that is not decimal makes the unbox
            // throw.
            return (decimal)report.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(report);
        }

        private static decimal Balance(int accountID)
        {
            // If the account row is gone, ExecuteScalar returns null and Convert.ToDecimal turns
            // it into 0.
            return Convert.ToDecimal(Scalar("SELECT Balance FROM Accounts WHERE AccountID = @ID", "@ID", accountID));
        }

        private static void AddCheque(Form form, string number, string amount)
        {
            // Selects the cheque tab first so its controls are on the visible page when the button
            // is pressed.
            Ctl<TabControl>(form, "tabControl1").SelectedIndex = 0;
            Ctl<TextBox>(form, "txtChequeNo").Text = number;
            Ctl<TextBox>(form, "txtChequeAmount").Text = amount;
            Click(form, "btnAddCheque");
        }

        private static void SetStatus(Form form, string status)
        {
            DataGridView grid = Ctl<DataGridView>(form, "dgvCheques");
            // Making a cell of row 0 current chooses the cheque the status applies to; each test
            // adds just one cheque, so row 0 is that cheque.
            grid.CurrentCell = grid.Rows[0].Cells["ChequeNumber"];
            Ctl<ComboBox>(form, "cmbStatus").SelectedItem = status;
            Click(form, "btnSetStatus");
        }

        private static void AddEntry(Form form, string type, string amount)
        {
            // Selects the entries tab so its controls are on the visible page.
            Ctl<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Ctl<ComboBox>(form, "cmbEntryType").SelectedItem = type;
            Ctl<TextBox>(form, "txtEntryAmount").Text = amount;
            Click(form, "btnAddEntry");
        }

        [Fact]
        public async Task BankReconciliation_RecordsEntriesAndCheques_AndTheReportAgrees()
        {
            await TestSupport.StartInNewDataFolderAsync();
            // Opening balance 1000. A deposit of 500 makes 1500 and a withdrawal of 200 makes
            // 1300; the pending cheque of 300 counts only once it is cleared, which makes 1600.
            int account = NewAccount(1000);
            using (var form = Shown<Records.BankReconciliationForm>())
            {
                AddEntry(form, "Cash Deposit", "500");
                AddEntry(form, "Cash Withdrawal", "200");
                AddCheque(form, "778899", "300");
                // A new cheque starts as Pending and has not yet moved the balance checked next.
                Assert.Equal("Pending", Scalar("SELECT Status FROM BankBook WHERE AccountID = @ID", "@ID", account));
                Assert.Equal(1300m, Balance(account));
                SetStatus(form, "Cleared");
                Assert.Equal(1600m, Balance(account));
                // The deposit row stores the balance as it stood right after it: 1000 + 500 =
                // 1500, not the current 1600.
                Assert.Equal(1500m, Convert.ToDecimal(Scalar(
                    "SELECT Balance FROM GeneralEntries WHERE AccountID = @ID AND EntryType = 'Cash Deposit'", "@ID", account)));
                // The label uses a thousands separator and two decimals.
                Assert.Equal("Balance: 1,600.00", Ctl<Label>(form, "lblBalance").Text);
            }

            using (var report = Shown<Reports.BankReconciliationReportForm>())
            {
                // Choosing the bank loads its only account, and with it the report figures.
                Ctl<ComboBox>(report, "cmbBank").SelectedItem = Bank;
                // The opening figure is the balance before all the entries above, and the closing
                // one includes them all: 1000 + 500 - 200 + 300 = 1600.
                Assert.Equal(1000m, Figure(report, "openingBalance"));
                Assert.Equal(1600m, Figure(report, "closingBalance"));
            }
        }

        [Fact]
        public async Task ChequeStatus_MovesTheBalanceOnlyIntoAndOutOfCleared()
        {
            await TestSupport.StartInNewDataFolderAsync();
            int account = NewAccount(1000);
            using (var form = Shown<Records.BankReconciliationForm>())
            {
                // Bounced and Cancelled from Pending leave 1000. Setting Cleared twice adds the
                // 250 only once, which gives 1250. Leaving Cleared for Bounced takes the 250 back
                // off.
                AddCheque(form, "1001", "250");
                SetStatus(form, "Bounced");
                SetStatus(form, "Cancelled");
                Assert.Equal(1000m, Balance(account));
                SetStatus(form, "Cleared");
                SetStatus(form, "Cleared");
                Assert.Equal(1250m, Balance(account));
                SetStatus(form, "Bounced");
                Assert.Equal(1000m, Balance(account));
            }
        }

        [Fact]
        public async Task BankReconciliation_RefusesAnAmountThatIsNoNumber()
        {
            await TestSupport.StartInNewDataFolderAsync();
            int account = NewAccount(1000);
            using (var form = Shown<Records.BankReconciliationForm>())
            {
                TestSupport.AnswerDialogs(() =>
                {
                    // "12a" doesn't parse as a number and an empty deposit amount is no number
                    // either; neither may add a row or move the balance.
                    AddCheque(form, "2002", "12a");
                    AddEntry(form, "Cash Deposit", "");
                });
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM BankBook WHERE AccountID = @ID", "@ID", account));
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM GeneralEntries WHERE AccountID = @ID", "@ID", account));
                Assert.Equal(1000m, Balance(account));
            }
        }

        [Fact]
        public async Task BankReconciliation_ABankWithoutAccountsLeavesNoAccountChosen()
        {
            await TestSupport.StartInNewDataFolderAsync();
            int account = NewAccount(1000);
            // A second bank with no accounts.
            Scalar("INSERT INTO Banks (BankName) VALUES ('Allied Bank Limited.')");
            using (var form = Shown<Records.BankReconciliationForm>())
            {
                ComboBox banks = Ctl<ComboBox>(form, "cmbBank");
                // Index 0 ends on the bank without accounts, as the N/A below shows. Visiting the
                // other bank first checks that its account does not stay chosen after the switch.
                banks.SelectedIndex = 1;
                banks.SelectedIndex = 0;
                Assert.Equal("Balance: N/A", Ctl<Label>(form, "lblBalance").Text);
                // With no account chosen, the deposit must be refused: no entry row anywhere and
                // the existing account still at 1000.
                TestSupport.AnswerDialogs(() => AddEntry(form, "Cash Deposit", "500"));
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM GeneralEntries"));
                Assert.Equal(1000m, Balance(account));
            }
        }

        [Fact]
        public async Task BankReconciliationReport_ShowsTheChosenBanksAccount_WhenAnotherBankHasItsNumber()
        {
            await TestSupport.StartInNewDataFolderAsync();
            NewAccount(1000);
            Scalar("INSERT INTO Banks (BankName) VALUES ('Allied Bank Limited.')");
            // Bank 2 gets an account with the same number, 0101-234, as bank 1. The report must
            // find it by bank and number, giving 700 rather than bank 1's 1000.
            Scalar("INSERT INTO Accounts (BankID, AccountNumber, Balance) VALUES (2, '0101-234', 700)");
            using (var report = Shown<Reports.BankReconciliationReportForm>())
            {
                Ctl<ComboBox>(report, "cmbBank").SelectedItem = "Allied Bank Limited.";
                Assert.Equal(700m, Figure(report, "openingBalance"));
            }
        }

        [Fact]
        public async Task BankReconciliationReport_AnAccountRemovedMeanwhileShowsNoFigures()
        {
            await TestSupport.StartInNewDataFolderAsync();
            NewAccount(1000);
            // A second account for bank 1, so its account list has two entries.
            Scalar("INSERT INTO Accounts (BankID, AccountNumber, Balance) VALUES (1, '0202-345', 500)");
            using (var report = Shown<Reports.BankReconciliationReportForm>())
            {
                Ctl<ComboBox>(report, "cmbBank").SelectedItem = Bank;
                Assert.Equal(1000m, Figure(report, "openingBalance"));
                // Removed in the accounts setup while the report is open.
                Scalar("DELETE FROM Accounts WHERE AccountNumber = '0202-345'");
                // The entry at index 1 names the account whose row was just deleted; choosing it
                // must reset the figures to 0 instead of keeping 1000.
                Ctl<ComboBox>(report, "cmbAccount").SelectedIndex = 1;
                Assert.Equal(0m, Figure(report, "openingBalance"));
            }
        }

        // ==================== Outgoing cheques, backup ====================

        [Fact]
        public async Task TransactionRecords_ListsTheOutgoingChequesOfTheChosenDays()
        {
            await TestSupport.StartInNewDataFolderAsync();
            // One cheque at 15:30 on 5 March and one on 9 March. The range 1 to 5 March must
            // include the afternoon cheque, so the upper bound covers the whole last day, and must
            // leave out the 9th.
            foreach (DateTime date in new[] { new DateTime(2024, 3, 5, 15, 30, 0), new DateTime(2024, 3, 9) })
                Scalar(@"INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount, Remarks)
                    VALUES ('Meezan Bank Limited.', @Date, '0101', 'Book 1', '500100', 'Ali Traders', 2500, '')", "@Date", date);

            using (var form = Shown<TransactionRecords>())
            {
                Ctl<DateTimePicker>(form, "dtpFrom").Value = new DateTime(2024, 3, 1);
                Ctl<DateTimePicker>(form, "dtpTo").Value = new DateTime(2024, 3, 5);
                Click(form, "btnShow");
                // Assert.Single returns the one row, and its Date must keep the time of day,
                // 15:30.
                DataRow row = Assert.Single(((DataTable)Ctl<DataGridView>(form, "dgvRecords").DataSource).Rows.Cast<DataRow>());
                Assert.Equal(new DateTime(2024, 3, 5, 15, 30, 0), Convert.ToDateTime(row["Date"]));
            }
        }

        [Fact]
        public async Task Backup_CopiesTheDatabaseUnderADatedName()
        {
            await TestSupport.StartInNewDataFolderAsync();
            // A folder no other run uses, so the single file in it afterwards can only be the
            // copy.
            string folder = Path.Combine(Path.GetTempPath(), "FenneLor.Backup." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var form = Shown<BackupForm>())
            {
                Ctl<TextBox>(form, "txtFolder").Text = folder;
                // The click runs inside AnswerDialogs so any dialog the backup raises is answered.
                TestSupport.AnswerDialogs(() => Click(form, "btnBackup"));
            }
            string copy = Directory.GetFiles(folder).Single();
            // The copy's name must start with the database name and today's date, and its size
            // must equal the database file's size.
            Assert.StartsWith("TranscationRecords_" + DateTime.Now.ToString("yyyy-MM-dd"), Path.GetFileName(copy));
            Assert.Equal(new FileInfo("TranscationRecords.sdf").Length, new FileInfo(copy).Length);
        }

        // ==================== Print setup and the batch dialog ====================

        [Fact]
        public async Task FlipAdjustment_SavesTheChosenBanksOffsets()
        {
            await TestSupport.StartInNewDataFolderAsync();
            using (var form = Shown<FlipAdjustment>())
            {
                // Index 1 is the bank whose offsets are stored under BAHL_Flip_X and BAHL_Flip_Y,
                // as the assertions below read.
                Ctl<ComboBox>(form, "cmbBank").SelectedIndex = 1;
                Ctl<NumericUpDown>(form, "nudX").Value = 3;
                Ctl<NumericUpDown>(form, "nudY").Value = -2;
                Click(form, "btnSave");
            }
            Assert.Equal(3, (int)Settings.Default["BAHL_Flip_X"]);
            Assert.Equal(-2, (int)Settings.Default["BAHL_Flip_Y"]);
        }

        /// <summary>Sends the picture box a left-button message at (x, y), as the window system does.</summary>
        private static void Mouse(Control box, int message, int x, int y)
        {
            // wParam is 1 for 0x0201 and 0 otherwise. lParam packs y into the high 16 bits and x
            // into the low ones, so x = 100 and y = 50 give 50 * 65536 + 100 = 3276900. Reading
            // box.Handle creates the window if it has none yet.
            object m = Message.Create(box.Handle, message, (IntPtr)(message == 0x0201 ? 1 : 0), (IntPtr)((y << 16) | x));
            // WndProc is protected on Control, so reflection calls it; the message takes the
            // control's normal handling path, as one from the window system would.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new[] { m });
        }

        [Fact]
        public async Task TemplateDesigner_AClickWithAnAreaFieldGivesItTheDefaultBox()
        {
            await TestSupport.StartInNewDataFolderAsync();
            // Kept out of the folder the file dialog opens in: Mono's dialog makes thumbnails of
            // the images it lists there, and closing it meanwhile can deadlock.
            string scan = Path.Combine(Directory.CreateDirectory("scans").FullName, "scan.png");
            // A blank 880 by 410 image to load as the cheque scan.
            using (var image = new System.Drawing.Bitmap(880, 410)) image.Save(scan);
            using (var form = Shown<Adjustments.ChequeTemplateDesigner>())
            {
                // fileName supplies the open-file dialog's answer, so the button loads the scan
                // above.
                TestSupport.AnswerDialogs(() => Click(form, "btnLoadImage"), fileName: scan);
                // Chooses the Payee field among the radio buttons in the field list; First throws
                // if there is none.
                form.Controls.Find("panelFieldList", true)[0].Controls.OfType<RadioButton>().First(r => r.Text == "Payee").Checked = true;
                Control box = Ctl<PictureBox>(form, "pictureBoxCheque");
                // Press and release at the same point, so no area is dragged out; the Payee field
                // must then get the default box of 20 by 10.
                Mouse(box, 0x0201, box.Width / 2, box.Height / 2);
                Mouse(box, 0x0202, box.Width / 2, box.Height / 2);

                Assert.Equal(20m, Ctl<NumericUpDown>(form, "nudFieldW").Value);
                Assert.Equal(10m, Ctl<NumericUpDown>(form, "nudFieldH").Value);
            }
        }

        [Fact]
        public async Task DefaultPrinter_ListsTheInstalledPrinters_AndSavesTheChosenOne()
        {
            await TestSupport.StartInNewDataFolderAsync();
            // Clears the saved printer so that the form falls back on the system default.
            Settings.Default.DefaultPrinterName = "";
            var form = Shown<DefaultPrinter>();
            // The list must hold the installed printers in the same order as
            // PrinterSettings.InstalledPrinters.
            Assert.Equal(PrinterSettings.InstalledPrinters.Cast<string>(), Ctl<ListBox>(form, "lstPrinters").Items.Cast<string>());
            // Nothing saved yet: the system's default printer is the one shown as chosen.
            TestSupport.AnswerDialogs(() => Click(form, "btnSave"));
            // A new PrinterSettings names the system's default printer.
            Assert.Equal(new PrinterSettings().PrinterName, Settings.Default.DefaultPrinterName);
        }

        [Fact]
        public async Task Margins_AreSaved()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var form = Shown<Form7>();
            Ctl<NumericUpDown>(form, "nudLeft").Value = 25;
            Ctl<NumericUpDown>(form, "nudBottom").Value = 40;
            Click(form, "btnSave");
            // The margin settings must hold exactly the values typed into the boxes.
            Assert.Equal(25, Settings.Default.MarginLeft);
            Assert.Equal(40, Settings.Default.MarginBottom);
        }

        [Fact]
        public async Task Locale_SetsTheSettingNumberToWordsReads()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var form = Shown<Locale>();
            Ctl<CheckBox>(form, "chkLocale").Checked = true;
            Click(form, "btnSave");
            // The settings indexer returns object, so the value is unboxed to bool.
            Assert.True((bool)Settings.Default["locale"]);
        }

        [Fact]
        public async Task Style_IsSaved()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var form = Shown<StyleForm>();
            Ctl<TextBox>(form, "txtPrefix").Text = "**";
            Ctl<TextBox>(form, "txtSuffix").Text = "/-";
            // The trailing space is part of the value, and the setting must keep it.
            Ctl<TextBox>(form, "txtCross").Text = "& Co. ";
            Click(form, "btnSave");
            Assert.Equal("**", Settings.Default.AmountPrefix);
            Assert.Equal("/-", Settings.Default.AmountSuffix);
            Assert.Equal("& Co. ", Settings.Default.CrossString);
        }

        [Fact]
        public async Task StampResolution_IsSaved()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var form = Shown<Tools.SetStampForm>();
            Ctl<NumericUpDown>(form, "nudStampX").Value = 200;
            // The fractional half must survive into the float setting as 150.5f.
            Ctl<NumericUpDown>(form, "nudSignY").Value = 150.5m;
            Click(form, "btnSave");
            Assert.Equal(200f, Settings.Default.StampResX);
            Assert.Equal(150.5f, Settings.Default.SignResY);
        }

        [Fact]
        public async Task StampSetup_SavesThePaths_AndTheSelectedStampFollowsItsImage()
        {
            await TestSupport.StartInNewDataFolderAsync();
            // Stamp 2 is marked as the selected one beforehand, so saving must point SelectedStamp
            // at stamp 2's new path, /data/two.png.
            Settings.Default["Stamp2Selected"] = true;
            var form = Shown<CompanyStamp.StampSetup>();
            Ctl<TextBox>(form, "txtStamp1").Text = "/data/one.png";
            Ctl<TextBox>(form, "txtStamp2").Text = "/data/two.png";
            Click(form, "btnSave");
            Assert.Equal("/data/one.png", Settings.Default["StampPath1"]);
            Assert.Equal("/data/two.png", Settings.Default["SelectedStamp"]);
        }

        [Fact]
        public async Task StampSelection_SetsTheStampMainFormPrints()
        {
            await TestSupport.StartInNewDataFolderAsync();
            // Constructed and never shown; afterwards the dialog's choices are checked through
            // MainForm.staticVar.
            new MainForm();
            Settings.Default["StampPath3"] = "/data/three.png";
            var form = Shown<CompanyStamp.StampSelection>();
            // Choosing stamp 3 must turn stamp use on, mark stamp 3 as the selected one, and store
            // its path as SelectedStamp.
            Ctl<RadioButton>(form, "rdoStamp3").Checked = true;
            Click(form, "btnOk");
            Assert.True(MainForm.staticVar.UseStamp);
            Assert.True(MainForm.staticVar.Stamp3Selected);
            Assert.False(MainForm.staticVar.Stamp1Selected);
            Assert.Equal("/data/three.png", Settings.Default["SelectedStamp"]);
            Assert.True((bool)Settings.Default["Stamp3Selected"]);

            // A new dialog must show stamp 3 as chosen, from the Stamp3Selected setting saved
            // above.
            form = Shown<CompanyStamp.StampSelection>();
            Assert.True(Ctl<RadioButton>(form, "rdoStamp3").Checked);
            // Choosing None must turn stamp use off and clear the stamp 3 flag.
            Ctl<RadioButton>(form, "rdoNone").Checked = true;
            Click(form, "btnOk");
            Assert.False(MainForm.staticVar.UseStamp);
            Assert.False((bool)Settings.Default["Stamp3Selected"]);
        }

        [Fact]
        public async Task CustomDialog_NoStopsTheBatch_AndTheBoxStopsTheAsking()
        {
            await TestSupport.StartInNewDataFolderAsync();
            var form = Shown<CustomDialog>();
            // The box checked and No pressed sets both Btn_No and DoNotAsk; a second dialog with
            // the box left unchecked and Yes pressed must set both back to false.
            Ctl<CheckBox>(form, "chkDoNotAsk").Checked = true;
            Click(form, "btnNo");
            Assert.True((bool)Settings.Default["Btn_No"]);
            Assert.True((bool)Settings.Default["DoNotAsk"]);

            form = Shown<CustomDialog>();
            Click(form, "btnYes");
            Assert.False((bool)Settings.Default["Btn_No"]);
            Assert.False((bool)Settings.Default["DoNotAsk"]);
        }
    }
}
