/*
 * Checks the PDFs from the report generator and the voucher printer by reading back the text each
 * page draws. PageTexts parses every page's content and joins its string operands with newlines,
 * so assertions look for a value between two newlines. Each test instance writes to its own temp
 * file named by a new Guid, which Dispose deletes afterwards. The constructor installs PDFsharp's
 * failsafe font resolver only when no resolver is set yet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using FenneLor.Reports.Helpers;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using Xunit;

namespace FenneLor.Tests
{
    public class PdfReportTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), $"FenneLorTest_{Guid.NewGuid():N}.pdf");

        public PdfReportTests()
        {
            // PDFsharp's font settings are process-wide and shared by all test classes, so a
            // resolver that is already set is left in place.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so this runs once per test; File.Delete does
        /// not throw when a test, such as the one expecting an exception, wrote no file.
        /// </summary>
        public void Dispose() => File.Delete(_path);

        /// <summary>The text strings drawn on each page, one per line.</summary>
        internal static List<string> PageTexts(string path)
        {
            // Walks the parsed content recursively: a CString yields its value, an operator yields
            // the strings among its operands, a sequence yields those of its items, and anything
            // else yields nothing. Text drawn as several string operands comes back as several
            // lines.
            IEnumerable<string> Strings(CObject item) =>
                item is CString text ? new[] { text.Value }
                : item is COperator op ? op.Operands.SelectMany(Strings)
                : item is CSequence sequence ? sequence.SelectMany(Strings)
                : Enumerable.Empty<string>();

            // ToList runs inside the using, so every page is read before the document is disposed.
            using (var document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                return document.Pages.Cast<PdfPage>()
                    .Select(page => "\n" + string.Join("\n", Strings(ContentReader.ReadContent(page))) + "\n")
                    .ToList();
        }

        /// <summary>
        /// Numbers payees from 001 in row order: Cheques(5m, 7m) gives ("Payee 001", 5) and ("Payee
        /// 002", 7). With no amounts the table has both columns and no rows.
        /// </summary>
        private static DataTable Cheques(params decimal[] amounts)
        {
            var table = new DataTable();
            table.Columns.Add("Payee");
            table.Columns.Add("Amount", typeof(decimal));
            for (int i = 0; i < amounts.Length; i++)
                table.Rows.Add($"Payee {i + 1:000}", amounts[i]);
            return table;
        }

        /// <summary>
        /// The headings differ from the data column names, so a printed heading can't be confused
        /// with a data value.
        /// </summary>
        private static readonly List<ReportColumn> Columns = new List<ReportColumn>
        {
            new ReportColumn("Paid To", "Payee", 2f),
            new ReportColumn("Sum", "Amount", 1f, ColumnAlignment.Right, "N2"),
        };

        [Fact]
        public void Report_ManyRows_EachRowOnceAcrossPagesWithHeaderAndPageNumberOnEach()
        {
            // 120 rows are more than one page holds, so the assertions check both headings and the
            // page label on every page.
            PdfReportGenerator.GeneratePdf("Cheque Register", "March", Cheques(Enumerable.Repeat(10m, 120).ToArray()),
                Columns, _path);

            var pages = PageTexts(_path);
            Assert.True(pages.Count > 1);
            for (int p = 0; p < pages.Count; p++)
            {
                Assert.Contains("\nPaid To\n", pages[p]);
                Assert.Contains("\nSum\n", pages[p]);
                // Newlines are removed because the page label may be drawn as more than one
                // string.
                Assert.Contains($"Page {p + 1} of {pages.Count}", pages[p].Replace("\n", ""));
            }
            for (int i = 1; i <= 120; i++)
                Assert.Single(pages, page => page.Contains($"\nPayee {i:000}\n"));
        }

        [Fact]
        public void Report_Totals_SumTheAmountsCountTheRowsAndLeaveAZeroSumBlank()
        {
            // Amount sums to 100 + 250.5 - 50 = 300.5. Adjusted holds 150 and -150 plus a null
            // third row, so its sum is 0.
            var data = Cheques(100m, 250.5m, -50m);
            data.Columns.Add("Adjusted", typeof(decimal));
            data.Rows[0]["Adjusted"] = 150m;
            data.Rows[1]["Adjusted"] = -150m;
            var columns = Columns.Concat(new[] { new ReportColumn("Adjusted", "Adjusted", 1f, ColumnAlignment.Right, "N2") }).ToList();

            PdfReportGenerator.GeneratePdf("Totals", "", data, columns, _path, showTotals: true);

            string text = PageTexts(_path).Single();
            Assert.Contains("\nTOTAL (3 records)\n", text);
            // "#,0.00" formats 300.5 as 300.50, as the total row prints it.
            Assert.Contains($"\n{300.5m:#,0.00}\n", text);
            // The zero sum of Adjusted must be left blank, not printed as 0.00.
            Assert.DoesNotContain($"\n{0m:#,0.00}\n", text);
        }

        [Fact]
        public void Report_NoRows_SaysSoOnOnePage()
        {
            PdfReportGenerator.GeneratePdf("Empty", "", Cheques(), Columns, _path);

            Assert.Contains("No records found for the selected criteria.", PageTexts(_path).Single());
        }

        [Fact]
        public void Report_ColumnNotInData_Throws()
        {
            // NoSuchColumn is not a column of the data table.
            var columns = new List<ReportColumn> { new ReportColumn("Missing", "NoSuchColumn") };

            Assert.Throws<ArgumentException>(() =>
                PdfReportGenerator.GeneratePdf("Bad", "", Cheques(1m), columns, _path));
        }

        [Fact]
        public void Voucher_HoldsTheChequeWithItsAmountFormatted()
        {
            VoucherPrintHelper.GenerateVoucherPdf("Meezan Bank Ltd.", "05/03/2024", "10000123", "Ali Traders",
                "1500", "March supplies", "V-42", "0101-2345678", "Book A", "06/03/2024", _path);

            string text = PageTexts(_path).Single();
            // The amount passed as "1500" must come back as 1,500.00; every other argument must be
            // drawn unchanged.
            foreach (var value in new[] { "Meezan Bank Ltd.", "05/03/2024", "10000123", "Ali Traders",
                $"{1500m:#,0.00}", "March supplies", "V-42", "0101-2345678", "Book A", "06/03/2024" })
                Assert.Contains($"\n{value}\n", text);
        }

        [Fact]
        public void Voucher_WithoutNumberOrAmount_PrintsNAAndZero()
        {
            // This shorter overload takes fewer values than the call above; N/A and 0.00 must be
            // printed in place of the missing number and amount.
            VoucherPrintHelper.GenerateVoucherPdf("HBL", "", "7", "X", "", "", "", _path);

            string text = PageTexts(_path).Single();
            Assert.Contains("\nN/A\n", text);
            Assert.Contains("\n0.00\n", text);
        }
    }
}
