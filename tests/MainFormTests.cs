/*
 * Drives the main cheque window through its own controls and private handlers, then checks the SQL
 * CE tables, printed bitmaps and the captions of any dialogs it opened. Each test that needs the
 * window first calls OpenAsync, which starts a fresh data folder, seeds one bank, account,
 * chequebook and two cheque numbers, and shows the form. Private members are reached by reflection
 * through Field. Dialogs are answered and their captions collected through
 * TestSupport.AnswerDialogs. Printing is rendered into bitmaps, and the ink or differences on them
 * locate what was drawn. The Urdu tests stand alone and never open the window.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenneLor.ChequeSystem;
using FenneLor.Database;
using FenneLor.Properties;
using OfficeOpenXml;
using Xunit;

namespace FenneLor.Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Null in the tests that never call OpenAsync, which is why Dispose uses the
        /// null-conditional call.
        /// </summary>
        private MainForm form;

        /// <summary>
        /// Starts as the program does (the validation builds the database), adds Meezan with
        /// account 0101 (balance 10,000), chequebook Book A holding cheque numbers 1010 and 999,
        /// and opens the main window.
        /// </summary>
        private async Task<MainForm> OpenAsync()
        {
            // The hard-coded 1s below refer to the first bank, account and chequebook rows of the
            // new database.
            await TestSupport.StartInNewDataFolderAsync();
            Sql("INSERT INTO Banks (BankName) VALUES (@p0)", "Meezan Bank Limited.");
            Sql("INSERT INTO Accounts (BankID, AccountNumber, Balance) VALUES (1, @p0, 10000)", "0101");
            Sql("INSERT INTO Chequebooks (AccountID, ChequebookName) VALUES (1, @p0)", "Book A");
            // The larger number goes in first, so the 999-before-1010 order checked in the first
            // test cannot come from insertion order.
            Sql("INSERT INTO GeneratedCheques (ChequebookID, ChequeNumber) VALUES (1, 1010)");
            Sql("INSERT INTO GeneratedCheques (ChequebookID, ChequeNumber) VALUES (1, 999)");
            // Created only after the rows exist, so the lists it loads include the seeded data.
            form = new MainForm();
            form.Show();
            return form;
        }

        public void Dispose() => form?.Dispose();

        private static object Sql(string sql, params object[] values)
        {
            using (var conn = new SqlCeConnection(DatabaseHelper.ConnectionString))
            {
                conn.Open();
                var cmd = new SqlCeCommand(sql, conn);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads a private instance field of the form by name; a misspelt name makes GetField
        /// return null and the call throw.
        /// </summary>
        private T Field<T>(string name) =>
            (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>
        /// Sets the three inputs a save or print needs; a null bank clears the selection.
        /// </summary>
        private void Fill(string bank, string payee, string amount)
        {
            form.BankListGroupedComboBox.SelectedItem = bank;
            form.PayeeComboBox.Text = payee;
            form.textBox2.Text = amount;
        }

        /// <summary>
        /// Clicks the private save button with dialogs answered and returns the captions of the
        /// boxes it raised, such as "Success" or a refusal.
        /// </summary>
        private List<string> Save() => TestSupport.AnswerDialogs(() => Field<Button>("SaveRecordButton").PerformClick());

        private static int Records() => (int)Sql("SELECT COUNT(*) FROM OutgoingChequeRecords");

        [Fact]
        public async Task ChosenChequeIsSavedOnceAndLeavesTheLists()
        {
            await OpenAsync();
            // Selecting bank, account and chequebook in this order fills each next list; the label
            // shows the seeded 10000 with a group separator and two decimals.
            form.BankListGroupedComboBox.SelectedItem = "Meezan Bank Limited.";
            form.AccountsComboBox2.SelectedItem = "0101";
            Assert.Equal("10,000.00", Field<Label>("BalLabel").Text);
            form.ChequeBookscomboBox3.SelectedItem = "Book A";
            // The numbers are ordered numerically: 999 comes before 1010, whereas a text sort
            // would put "1010" first.
            Assert.Equal(new object[] { "999", "1010" }, form.GeneratedChequesCombo.Items.Cast<object>());

            form.GeneratedChequesCombo.SelectedItem = "999";
            Fill("Meezan Bank Limited.", "Ali Traders", "2500");
            // Saving a cheque of 2500 takes it off the account, 10000 − 2500 = 7500, both in the
            // table and in the label, and removes 999 from the unused cheques.
            Assert.Equal(new[] { "Success" }, Save());

            Assert.Equal(1, (int)Sql("SELECT COUNT(*) FROM OutgoingChequeRecords WHERE ChequeNo = '999' AND Payee = 'Ali Traders' AND Amount = 2500"));
            Assert.Equal(7500m, Sql("SELECT Balance FROM Accounts"));
            Assert.Equal("7,500.00", Field<Label>("BalLabel").Text);
            Assert.Equal(new object[] { "1010" }, form.GeneratedChequesCombo.Items.Cast<object>());

            // Typing the used number back as text and saving again must not add a second record,
            // so the count stays 1.
            form.GeneratedChequesCombo.Text = "999";
            Fill("Meezan Bank Limited.", "Ali Traders", "2500");
            Save();
            Assert.Equal(1, Records());
        }

        /// <summary>
        /// Each row leaves out or spoils one input and names the caption of the box that refuses
        /// it; no record may be written in any case.
        /// </summary>
        [Theory]
        [InlineData(null, "Ali Traders", "2500", "Select Bank")]
        [InlineData("Meezan Bank Limited.", "", "2500", "Enter Payee")]
        [InlineData("Meezan Bank Limited.", "Ali Traders", "", "Enter Amount")]
        [InlineData("Meezan Bank Limited.", "Ali Traders", "25OO", "Invalid Amount")]
        public async Task IncompleteChequeIsNotSaved(string bank, string payee, string amount, string refusal)
        {
            await OpenAsync();
            Field<CheckBox>("PaisasCheckBox").Checked = true; // lets the letters of "25OO" stay in the box
            Fill(bank, payee, amount);

            // Exactly one box, the refusal, with no "Success" after it.
            Assert.Equal(new[] { refusal }, Save());
            Assert.Equal(0, Records());
        }

        /// <summary>The front as printDocument1 prints it, on an A4-landscape page where a pixel is a millimetre.</summary>
        private Bitmap PrintedPage(string handler, string document)
        {
            // At 297 × 210 pixels and 25.4 dpi, each pixel is 1/25.4 inch, that is one millimetre,
            // so pixel coordinates compare directly with template positions.
            var page = new Bitmap(297, 210);
            page.SetResolution(25.4f, 25.4f);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                var bounds = new Rectangle(0, 0, page.Width, page.Height);
                // Calls the private print handler directly, with page and margin bounds both set
                // to the whole bitmap and a null PageSettings, so no printer is involved.
                typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { Field<PrintDocument>(document), new PrintPageEventArgs(g, bounds, bounds, null) });
            }
            return page;
        }

        /// <summary>The box holding the ink on the page, or where two pages differ; empty when there is none.</summary>
        private static Rectangle Ink(Bitmap page, Bitmap other = null)
        {
            // These starting values mean no pixel has been found; right stays -1 until one
            // matches.
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (int y = 0; y < page.Height; y++)
                for (int x = 0; x < page.Width; x++)
                    if (other == null ? page.GetPixel(x, y).GetBrightness() < 0.8f : page.GetPixel(x, y) != other.GetPixel(x, y))
                    {
                        left = Math.Min(left, x); top = Math.Min(top, y);
                        right = Math.Max(right, x); bottom = Math.Max(bottom, y);
                    }
            // The edges found are inclusive, so one is added on the right and bottom: a single ink
            // pixel at (5, 7) gives a 1 × 1 box at (5, 7).
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        [Fact]
        public async Task PrintDrawsPayeeAndAmountUnlessTheAmountIsOpen()
        {
            await OpenAsync();
            Fill("Meezan Bank Limited.", "Ali Traders", "2500");
            // The three prints each differ in one thing: the second leaves the amount open and the
            // third changes the payee, so diffing them isolates the amount area and the payee
            // area.
            Bitmap amount = PrintedPage("printDocument1_PrintPage", "printDocument1");
            Assert.Equal("Two Thousand Five Hundred", form.FinalWord); // NumberToWords(2500)
            form.openAmountCheckBox.Checked = true;
            Bitmap open = PrintedPage("printDocument1_PrintPage", "printDocument1");
            form.PayeeComboBox.Text = "Babar Traders";
            Bitmap otherPayee = PrintedPage("printDocument1_PrintPage", "printDocument1");

            // Meezan is not migrated and has earlier positions, which the renderer uses. Above the
            // ink is the font's leading, which varies with the machine's fonts and libgdiplus.
            ChequeTemplate mz = ChequeTemplateRegistry.GetByDisplayName("Meezan Bank Limited.");
            // Ink(amount, open) is what opening the amount removes, and Ink(open, otherPayee) is
            // where only the payee text changed.
            Rectangle words = Ink(amount, open), payee = Ink(open, otherPayee);
            // The ranges let the ink start up to 3 mm right of and 4 mm below the template
            // position.
            Assert.InRange(words.Left - mz.LegacyWords.Value.X, 0, 3);
            Assert.InRange(words.Top - mz.LegacyWords.Value.Y, 0, 4);
            Assert.True(words.Right > mz.LegacyFigures.Value.X); // the figures too
            Assert.InRange(payee.Left - mz.LegacyPayee.Value.X, 0, 3);
            Assert.InRange(payee.Top - mz.LegacyPayee.Value.Y, 0, 4);
        }

        /// <summary>Where a black square chosen as the company stamp lands on the printed front.</summary>
        private Rectangle StampInk()
        {
            // Writes a 60 × 60 all-black image to the working folder and selects it in the
            // settings as the stamp.
            string stamp = Path.GetFullPath("stamp.png");
            using (var image = new Bitmap(60, 60))
            {
                using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.Black);
                image.Save(stamp);
            }
            Settings.Default.SelectedStamp = stamp;
            // Printing once without and once with the stamp, then diffing the two, leaves only the
            // stamp's pixels whatever else the page holds.
            form.UseStamp = false;
            Bitmap without = PrintedPage("printDocument1_PrintPage", "printDocument1");
            form.UseStamp = true;
            return Ink(PrintedPage("printDocument1_PrintPage", "printDocument1"), without);
        }

        [Fact]
        public async Task StampKeepsItsPlaceOnACashCrossedCheque()
        {
            await OpenAsync();
            Fill("Meezan Bank Limited.", "Ali Traders", "2500");
            Rectangle upright = StampInk();
            // The second StampInk call comes after crossing is switched on, so the stamp's box on
            // the plain front is compared with the cash-crossed one. The empty check proves the
            // stamp was drawn at all.
            form.CashCrossCheckBox2.Checked = true;

            Assert.False(upright.IsEmpty);
            Assert.Equal(upright, StampInk());
        }

        /// <summary>The ink of the back of the cheque with one of its four lines filled.</summary>
        private Rectangle FlipInk(string line)
        {
            // All four lines are set each time, so only the named one carries text and the ink box
            // belongs to it alone.
            foreach (string box in new[] { "LineOne_TxtBox", "LineTwo_TxtBox", "LineThree_TxtBox", "LineFour_TxtBox" })
                Field<TextBox>(box).Text = box == line ? "Deposit" : "";
            return Ink(PrintedPage("printDocument2_PrintPage", "printDocument2"));
        }

        [Fact]
        public async Task FlipPageDrawsTheLinesAtTheBanksBasePlusItsOffset()
        {
            await OpenAsync();
            // Offsets of 10 and 20 are added to the bank's base, so the first line is expected at
            // (148 + 10, 98 + 20) = (158, 118) mm, within the glyphs' inner margins.
            Settings.Default["BAHL_Flip_X"] = 10;
            Settings.Default["BAHL_Flip_Y"] = 20;
            Field<ComboBox>("flipComboBox").SelectedItem = "Bank Al-Habib Limited."; // base (148, 98) mm

            Rectangle first = FlipInk("LineOne_TxtBox"), fourth = FlipInk("LineFour_TxtBox");
            Assert.InRange(first.Left - 158, 0, 4);
            Assert.InRange(first.Top - 118, 0, 4);
            // The fourth line shares the first's left edge and lies 15 mm lower.
            Assert.Equal(new Point(first.Left, first.Top + 15), fourth.Location);
        }

        [Fact]
        public async Task CrossingBoxesExcludeEachOther()
        {
            await OpenAsync();
            // Checking boxes in turn clears the ones they exclude: after cash-cross, clearing and
            // A/C payee, none of cash-cross, cash-only or clearing is left on.
            form.CashCrossCheckBox2.Checked = true;
            form.ClearingCheckBox.Checked = true;
            form.ACPayeeCheckBox.Checked = true;
            Assert.False(form.CashCrossCheckBox2.Checked || form.CashOnlyCheckBox.Checked || form.ClearingCheckBox.Checked);

            // Cash-only in turn clears both clearing and A/C payee and stays on itself.
            form.ClearingCheckBox.Checked = true;
            form.CashOnlyCheckBox.Checked = true;
            Assert.False(form.ClearingCheckBox.Checked || form.ACPayeeCheckBox.Checked);
            Assert.True(form.CashOnlyCheckBox.Checked);
        }

        [Fact]
        public async Task UpdateWaitsWhenTheBackupWindowIsClosedWithoutABackup()
        {
            // Without a completed backup, the update item first asks for one. Answering "Yes"
            // opens the backup window, which is closed without a backup, and the check goes no
            // further, so only those two captions appear.
            await OpenAsync();

            Assert.Equal(new[] { "Backup Required", "Backup" },
                TestSupport.AnswerDialogs(() => Field<ToolStripMenuItem>("checkForUpdateToolStripMenuItem").PerformClick(), "Yes"));
        }

        [Fact]
        public async Task DecimalAmountNeedsPaisas()
        {
            await OpenAsync();
            // Typing a decimal while paisas are off raises one "Input Message" box and empties the
            // amount.
            Assert.Equal(new[] { "Input Message" }, TestSupport.AnswerDialogs(() => form.textBox2.Text = "12.5"));
            Assert.Equal("", form.textBox2.Text);

            form.textBox2.Text = "12345";
            // Turning paisas on reformats the amount already typed with group separators and two
            // decimals.
            Field<CheckBox>("PaisasCheckBox").Checked = true;
            Assert.Equal("12,345.00", form.textBox2.Text);
        }

        /// <summary>
        /// Writes a sheet with the given rows (by default two cheques and a blank row between them),
        /// runs the batch menu on it and returns the bank and payee of each cheque it sent to print
        /// (the jobs are cancelled).
        /// </summary>
        private List<string> RunBatch(string menuItem, string press, params object[][] rows)
        {
            // With no rows given, a blank row sits between the two cheques, so the batch must skip
            // an empty sheet row and still reach the next one.
            if (rows.Length == 0)
                rows = new[] { new object[] { "MBL", "2024-03-05", "", "", "", "0", "Ali Traders", "2500" }, new object[0], new object[] { "BAHL", "2024-03-06", "", "", "", "0", "Babar Traders", "3000" } };
            // The header order fixes each value's column: value 0 is Bank, 5 is CompanyStamp, 6
            // Payee and 7 Amount, and the yes/no options start from value 9.
            string[] columns = { "Bank", "Date", "Account", "Chequebook", "ChequeNo", "CompanyStamp", "Payee", "Amount", "Remarks",
                "CashWithdrawalOnly", "ClearingOnly", "OpenPayee", "OpenAmount", "ACPayeeOnly", "CashCrossOnly", "BearersCross", "PrintCounter" };
            string path = Path.GetFullPath("batch.xlsx");
            using (var package = new ExcelPackage())
            {
                ExcelWorksheet ws = package.Workbook.Worksheets.Add("Batch");
                for (int c = 0; c < columns.Length; c++) ws.Cells[1, c + 1].Value = columns[c];
                // Data starts on sheet row 2 under the header; an empty array writes nothing,
                // which leaves a blank sheet row.
                for (int r = 0; r < rows.Length; r++)
                    if (rows[r].Length > 0) ws.Cells[r + 2, 1].LoadFromArrays(new[] { rows[r] });
                package.SaveAs(new FileInfo(path));
            }

            var printed = new List<string>();
            // Each print job that starts records the bank and payee the form shows at that moment
            // and is cancelled in BeginPrint, so nothing reaches a printer.
            Field<PrintDocument>("printDocument1").BeginPrint += (s, e) =>
            {
                printed.Add(form.BankListGroupedComboBox.Text + " " + form.PayeeComboBox.Text);
                e.Cancel = true;
            };
            // press and path are handed to AnswerDialogs with the click, for the dialogs the batch
            // menu raises.
            TestSupport.AnswerDialogs(() => Field<ToolStripMenuItem>(menuItem).PerformClick(), press, path);
            return printed;
        }

        [Theory]
        [InlineData("batchPrintToolStripMenuItem")]
        [InlineData("batchPrintAdvancedToolStripMenuItem")]
        public async Task BatchPrintsEveryRowThatHasABank(string menuItem)
        {
            await OpenAsync();
            // DoNotAsk is turned on before the run, and the run must turn it off again, as the
            // last assertion checks.
            Settings.Default.DoNotAsk = true;

            // Each bank code in the sheet selects a full bank name, and the blank row between them
            // prints nothing.
            Assert.Equal(new[] { "Meezan Bank Limited. Ali Traders", "Bank Al-Habib Limited. Babar Traders" }, RunBatch(menuItem, null));
            Assert.False(Settings.Default.DoNotAsk);
        }

        // Bank code TTG selects the registry's name for that bank, not the previous row's bank.
        [Theory]
        [InlineData("batchPrintToolStripMenuItem")]
        [InlineData("batchPrintAdvancedToolStripMenuItem")]
        public async Task BatchSelectsTheBankOfATtgRow(string menuItem)
        {
            await OpenAsync();
            Settings.Default.DoNotAsk = true;

            Assert.Equal(new[] { "Tip Top Garments. Tariq Traders" },
                RunBatch(menuItem, null, new object[] { "TTG", "2024-03-07", "", "", "", "0", "Tariq Traders", "4000" }));
        }

        [Theory]
        [InlineData("batchPrintToolStripMenuItem")]
        [InlineData("batchPrintAdvancedToolStripMenuItem")]
        public async Task BatchDoesNotPrintARowWithAnUnknownBankCode(string menuItem)
        {
            await OpenAsync();
            Settings.Default.DoNotAsk = true;

            // The row with an unrecognised code is skipped, while the valid row before it still
            // prints.
            Assert.Equal(new[] { "Meezan Bank Limited. Ali Traders" }, RunBatch(menuItem, null,
                new object[] { "MBL", "2024-03-05", "", "", "", "0", "Ali Traders", "2500" },
                new object[] { "XYZ", "2024-03-06", "", "", "", "0", "Babar Traders", "3000" }));
        }

        [Fact]
        public async Task AdvancedBatchRowGetsOnlyTheCrossingItAsksFor()
        {
            await OpenAsync();
            Settings.Default.DoNotAsk = true;
            var acPayee = new List<bool>();
            // Records the A/C payee box at each print. By the header order, the trailing values
            // are Remarks, then the cash-withdrawal, clearing, open-payee, open-amount and
            // A/C-payee flags.
            Field<PrintDocument>("printDocument1").BeginPrint += (s, e) => acPayee.Add(form.ACPayeeCheckBox.Checked);

            RunBatch("batchPrintAdvancedToolStripMenuItem", null,
                new object[] { "MBL", "2024-03-05", "", "", "", "0", "Ali Traders", "2500", "", "N", "N", "N", "N", "Y" },
                new object[] { "MBL", "2024-03-06", "", "", "", "0", "Babar Traders", "3000", "", "N", "N", "N", "N", "N" });
            // The first row asks for A/C payee and the second for nothing, so the second must not
            // keep the first row's crossing.
            Assert.Equal(new[] { true, false }, acPayee);
        }

        [Fact]
        public void UrduWordsAreSpacedBetweenGroups()
        {
            // The expected text has exactly one space between each group of words.
            Assert.Equal("دو ہزار تین سو پینتالیس", new UrduClass().UrduToWords(2345));
        }

        // Control shortcuts (select all, copy, paste, cut) stay the text box's own, while plain keys still type Urdu.
        [Fact]
        public void UrduBoxLeavesControlShortcutsToTheTextBox()
        {
            using (var box = new TypedUrduTextBox { Text = "ab" })
            {
                // Ctrl+A arrives as control character 1; it must not be held back and must leave
                // the text unchanged. A plain A is held back, and the box appends its own letter
                // instead of 'a'.
                Assert.False(box.Type(Keys.Control | Keys.A, '\x01'));
                Assert.Equal("ab", box.Text);
                Assert.True(box.Type(Keys.A, 'a'));
                Assert.Equal("abا", box.Text);
            }
        }

        /// <summary>
        /// Exposes the protected key handlers so a test can feed a key without a keyboard.
        /// </summary>
        private class TypedUrduTextBox : UrduTextBoxDemo.UrduTextBox
        {
            /// <summary>Sends the key as a key press does; returns whether the typed character was held back.</summary>
            public bool Type(Keys keys, char typed)
            {
                // Key down comes before key press, as with a real keystroke, so whatever the box
                // records on key down is in place when the character arrives.
                OnKeyDown(new KeyEventArgs(keys));
                var press = new KeyPressEventArgs(typed);
                OnKeyPress(press);
                return press.Handled;
            }
        }

        [Fact]
        public async Task BatchStopsWhenTheContinueDialogIsAnsweredNo()
        {
            await OpenAsync();

            // Answering "No" after the first cheque stops the run, so the second row never prints,
            // and Btn_No is left false.
            Assert.Equal(new[] { "Meezan Bank Limited. Ali Traders" }, RunBatch("batchPrintToolStripMenuItem", "No"));
            Assert.False(Settings.Default.Btn_No);
        }
    }
}
