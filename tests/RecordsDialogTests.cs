using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenneLor.Database;
using FenneLor.Properties;
using Xunit;

namespace FenneLor.Tests
{
    /// <summary>
    /// The records and print setup dialogs, each filled and pressed through its own controls.
    /// </summary>
    public class RecordsDialogTests : IDisposable
    {
        private const string ConnectionString = "Data Source=TranscationRecords.sdf;Persist Security Info=False";

        // Settings the dialogs save: put back after each test so other tests print as before.
        private static readonly string[] TouchedKeys =
        {
            "DoNotAsk", "Btn_No", "locale", "MarginLeft", "MarginRight", "MarginTop", "MarginBottom",
            "AmountPrefix", "AmountSuffix", "CrossString", "StampResX", "StampResY", "SignResX", "SignResY",
            "StampPath1", "StampPath2", "StampPath3", "SelectedStamp", "Stamp1Selected", "Stamp2Selected",
            "Stamp3Selected", "BAHL_Flip_X", "BAHL_Flip_Y", "DefaultPrinterName"
        };
        private readonly object[] saved;

        public RecordsDialogTests()
        {
            saved = TouchedKeys.Select(k => Settings.Default[k]).ToArray();
            CloseDialogsDuring(() =>
            {
                new DatabaseSchemaSetup().EnsureSchemaReady();
                DatabaseMigrator.RunAll();
            });
        }

        public void Dispose()
        {
            for (int i = 0; i < TouchedKeys.Length; i++)
                Settings.Default[TouchedKeys[i]] = saved[i];
            Settings.Default.Save();
        }

        private static void CloseDialogsDuring(Action action)
        {
            using (var closer = new Timer { Interval = 200 })
            {
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close(); };
                closer.Start();
                action();
            }
        }

        private static T Ctl<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(Form form, string button)
        {
            Ctl<Button>(form, button).PerformClick();
        }

        private static T Shown<T>() where T : Form, new()
        {
            T form = new T();
            form.Show();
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

        /// <summary>A new bank with one account; returns the account's id.</summary>
        private static int NewAccount(string bankName, decimal balance)
        {
            Scalar("INSERT INTO Banks (BankName) VALUES (@Name)", "@Name", bankName);
            int bankID = Convert.ToInt32(Scalar("SELECT BankID FROM Banks WHERE BankName = @Name", "@Name", bankName));
            Scalar("INSERT INTO Accounts (BankID, AccountNumber, Balance) VALUES (@BankID, @No, @Balance)",
                "@BankID", bankID, "@No", bankName + "-01", "@Balance", balance);
            return Convert.ToInt32(Scalar("SELECT AccountID FROM Accounts WHERE BankID = @BankID", "@BankID", bankID));
        }

        private static Records.BankReconciliationForm OpenAccount(string bankName)
        {
            var form = Shown<Records.BankReconciliationForm>();
            ComboBox banks = Ctl<ComboBox>(form, "cmbBank");
            banks.SelectedIndex = ((DataTable)banks.DataSource).Rows.IndexOf(
                ((DataTable)banks.DataSource).Select("BankName = '" + bankName + "'")[0]);
            return form;
        }

        private static decimal Balance(int accountID)
        {
            return Convert.ToDecimal(Scalar("SELECT Balance FROM Accounts WHERE AccountID = @ID", "@ID", accountID));
        }

        private static void AddCheque(Form form, string number, string amount)
        {
            Ctl<TabControl>(form, "tabControl1").SelectedIndex = 0;
            Ctl<TextBox>(form, "txtChequeNo").Text = number;
            Ctl<TextBox>(form, "txtChequeAmount").Text = amount;
            Click(form, "btnAddCheque");
        }

        private static void SetStatus(Form form, string status)
        {
            DataGridView grid = Ctl<DataGridView>(form, "dgvCheques");
            grid.CurrentCell = grid.Rows[0].Cells["ChequeNumber"];
            Ctl<ComboBox>(form, "cmbStatus").SelectedItem = status;
            Click(form, "btnSetStatus");
        }

        private static void AddEntry(Form form, string type, string amount)
        {
            Ctl<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Ctl<ComboBox>(form, "cmbEntryType").SelectedItem = type;
            Ctl<TextBox>(form, "txtEntryAmount").Text = amount;
            Click(form, "btnAddEntry");
        }

        [Fact]
        public void BankReconciliation_RecordsEntriesAndCheques_AndTheReportAgrees()
        {
            string bank = "Recon " + Guid.NewGuid().ToString("N");
            int account = NewAccount(bank, 1000);
            using (var form = OpenAccount(bank))
            {
                AddEntry(form, "Cash Deposit", "500");
                AddEntry(form, "Cash Withdrawal", "200");
                AddCheque(form, "778899", "300");
                Assert.Equal("Pending", Scalar("SELECT Status FROM BankBook WHERE AccountID = @ID", "@ID", account));
                Assert.Equal(1300m, Balance(account));
                SetStatus(form, "Cleared");
                Assert.Equal(1600m, Balance(account));
                Assert.Equal(1500m, Convert.ToDecimal(Scalar(
                    "SELECT Balance FROM GeneralEntries WHERE AccountID = @ID AND EntryType = 'Cash Deposit'", "@ID", account)));
                Assert.Equal("Balance: 1,600.00", Ctl<Label>(form, "lblBalance").Text);
            }

            using (var report = Shown<Reports.BankReconciliationReportForm>())
            {
                Ctl<ComboBox>(report, "cmbBank").SelectedItem = bank;
                Assert.Equal(1000m, Ctl<decimal>(report, "openingBalance"));
                Assert.Equal(1600m, Ctl<decimal>(report, "closingBalance"));
            }
        }

        [Fact]
        public void ChequeStatus_MovesTheBalanceOnlyIntoAndOutOfCleared()
        {
            string bank = "Status " + Guid.NewGuid().ToString("N");
            int account = NewAccount(bank, 1000);
            using (var form = OpenAccount(bank))
            {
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
        public void BankReconciliation_RefusesAnAmountThatIsNoNumber()
        {
            string bank = "Refuse " + Guid.NewGuid().ToString("N");
            int account = NewAccount(bank, 1000);
            using (var form = OpenAccount(bank))
            {
                CloseDialogsDuring(() =>
                {
                    AddCheque(form, "2002", "12a");
                    AddEntry(form, "Cash Deposit", "");
                });
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM BankBook WHERE AccountID = @ID", "@ID", account));
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM GeneralEntries WHERE AccountID = @ID", "@ID", account));
                Assert.Equal(1000m, Balance(account));
            }
        }

        // ==================== Outgoing cheques, backup ====================

        [Fact]
        public void TransactionRecords_ListsTheOutgoingChequesOfTheChosenDays()
        {
            string payee = "Payee " + Guid.NewGuid().ToString("N");
            foreach (DateTime date in new[] { new DateTime(2024, 3, 5, 15, 30, 0), new DateTime(2024, 3, 9) })
                Scalar(@"INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount, Remarks)
                    VALUES ('Meezan Bank Limited.', @Date, '0101', 'Book 1', '500100', @Payee, 2500, '')", "@Date", date, "@Payee", payee);

            using (var form = Shown<TransactionRecords>())
            {
                Ctl<DateTimePicker>(form, "dtpFrom").Value = new DateTime(2024, 3, 1);
                Ctl<DateTimePicker>(form, "dtpTo").Value = new DateTime(2024, 3, 5);
                Click(form, "btnShow");
                var rows = ((DataTable)Ctl<DataGridView>(form, "dgvRecords").DataSource).Select("Payee = '" + payee + "'");
                Assert.Single(rows);
                Assert.Equal(new DateTime(2024, 3, 5, 15, 30, 0), Convert.ToDateTime(rows[0]["Date"]));
            }
        }

        [Fact]
        public void Backup_CopiesTheDatabaseUnderADatedName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "FenneLor.Backup." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var form = Shown<BackupForm>())
            {
                Ctl<TextBox>(form, "txtFolder").Text = folder;
                CloseDialogsDuring(() => Click(form, "btnBackup"));
            }
            string copy = Directory.GetFiles(folder).Single();
            Assert.StartsWith("TranscationRecords_" + DateTime.Now.ToString("yyyy-MM-dd"), Path.GetFileName(copy));
            Assert.Equal(new FileInfo("TranscationRecords.sdf").Length, new FileInfo(copy).Length);
        }

        // ==================== Print setup and the batch dialog ====================

        [Fact]
        public void FlipAdjustment_SavesTheChosenBanksOffsets()
        {
            using (var form = Shown<FlipAdjustment>())
            {
                Ctl<ComboBox>(form, "cmbBank").SelectedIndex = 1;
                Ctl<NumericUpDown>(form, "nudX").Value = 3;
                Ctl<NumericUpDown>(form, "nudY").Value = -2;
                Click(form, "btnSave");
            }
            Assert.Equal(3, (int)Settings.Default["BAHL_Flip_X"]);
            Assert.Equal(-2, (int)Settings.Default["BAHL_Flip_Y"]);
        }

        [Fact]
        public void DefaultPrinter_ListsTheInstalledPrinters_AndSavesTheChosenOne()
        {
            Settings.Default.DefaultPrinterName = "";
            var form = Shown<DefaultPrinter>();
            Assert.Equal(PrinterSettings.InstalledPrinters.Cast<string>(), Ctl<ListBox>(form, "lstPrinters").Items.Cast<string>());
            // Nothing saved yet: the system's default printer is the one shown as chosen.
            CloseDialogsDuring(() => Click(form, "btnSave"));
            Assert.Equal(new PrinterSettings().PrinterName, Settings.Default.DefaultPrinterName);
        }

        [Fact]
        public void Margins_AreSaved()
        {
            var form = Shown<Form7>();
            Ctl<NumericUpDown>(form, "nudLeft").Value = 25;
            Ctl<NumericUpDown>(form, "nudBottom").Value = 40;
            Click(form, "btnSave");
            Assert.Equal(25, Settings.Default.MarginLeft);
            Assert.Equal(40, Settings.Default.MarginBottom);
        }

        [Fact]
        public void Locale_SetsTheSettingNumberToWordsReads()
        {
            var form = Shown<Locale>();
            bool before = (bool)Settings.Default["locale"];
            Ctl<CheckBox>(form, "chkLocale").Checked = !before;
            Click(form, "btnSave");
            Assert.Equal(!before, (bool)Settings.Default["locale"]);
        }

        [Fact]
        public void Style_IsSaved()
        {
            var form = Shown<StyleForm>();
            Ctl<TextBox>(form, "txtPrefix").Text = "**";
            Ctl<TextBox>(form, "txtSuffix").Text = "/-";
            Ctl<TextBox>(form, "txtCross").Text = "& Co. ";
            Click(form, "btnSave");
            Assert.Equal("**", Settings.Default.AmountPrefix);
            Assert.Equal("/-", Settings.Default.AmountSuffix);
            Assert.Equal("& Co. ", Settings.Default.CrossString);
        }

        [Fact]
        public void StampResolution_IsSaved()
        {
            var form = Shown<Tools.SetStampForm>();
            Ctl<NumericUpDown>(form, "nudStampX").Value = 200;
            Ctl<NumericUpDown>(form, "nudSignY").Value = 150.5m;
            Click(form, "btnSave");
            Assert.Equal(200f, Settings.Default.StampResX);
            Assert.Equal(150.5f, Settings.Default.SignResY);
        }

        [Fact]
        public void StampSetup_SavesThePaths_AndTheSelectedStampFollowsItsImage()
        {
            Settings.Default["Stamp2Selected"] = true;
            var form = Shown<CompanyStamp.StampSetup>();
            Ctl<TextBox>(form, "txtStamp1").Text = "/data/one.png";
            Ctl<TextBox>(form, "txtStamp2").Text = "/data/two.png";
            Click(form, "btnSave");
            Assert.Equal("/data/one.png", Settings.Default["StampPath1"]);
            Assert.Equal("/data/two.png", Settings.Default["SelectedStamp"]);
        }

        [Fact]
        public void StampSelection_SetsTheStampMainFormPrints()
        {
            Settings.Default["StampPath3"] = "/data/three.png";
            var form = Shown<CompanyStamp.StampSelection>();
            Ctl<RadioButton>(form, "rdoStamp3").Checked = true;
            Click(form, "btnOk");
            Assert.True(MainForm.staticVar.UseStamp);
            Assert.True(MainForm.staticVar.Stamp3Selected);
            Assert.False(MainForm.staticVar.Stamp1Selected);
            Assert.Equal("/data/three.png", Settings.Default["SelectedStamp"]);
            Assert.True((bool)Settings.Default["Stamp3Selected"]);

            form = Shown<CompanyStamp.StampSelection>();
            Assert.True(Ctl<RadioButton>(form, "rdoStamp3").Checked);
            Ctl<RadioButton>(form, "rdoNone").Checked = true;
            Click(form, "btnOk");
            Assert.False(MainForm.staticVar.UseStamp);
            Assert.False((bool)Settings.Default["Stamp3Selected"]);
        }

        [Fact]
        public void CustomDialog_NoStopsTheBatch_AndTheBoxStopsTheAsking()
        {
            var form = Shown<CustomDialog>();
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
