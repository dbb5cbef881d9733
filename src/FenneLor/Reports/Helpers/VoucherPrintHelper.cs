/*
 * Builds a cheque payment voucher as an A5 landscape PDF with QuestPDF and can open it in the
 * system's PDF viewer. The short overloads of PrintVoucher and GenerateVoucherPdf fill account
 * number, chequebook and voucher date with empty strings and forward to the full versions. The
 * full PrintVoucher picks a temporary file path, calls GenerateVoucherPdf to lay out and write the
 * document, and then hands the file to the shell. FormatAmount normalises the amount text before
 * it is printed. PrintVoucher turns any failure into a message box, while GenerateVoucherPdf lets
 * exceptions reach its caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace FenneLor.Reports.Helpers
{
    /// <summary>
    /// Generates and previews a print-ready PDF voucher for a cheque payment.
    /// Opens the PDF in the default system PDF viewer.
    /// </summary>
    public static class VoucherPrintHelper
    {
        /// <summary>
        /// Accent colour for the header band, the voucher number and date, the header rule and the
        /// amount box.
        /// </summary>
        private static readonly string DarkRed = "#8B0000";

        /// <summary>
        /// The three fields this overload leaves empty print as "—" on the voucher.
        /// </summary>
        public static void PrintVoucher(string bankName, string date, string chequeNo,
            string payee, string amount, string remarks, string voucherNo)
        {
            PrintVoucher(bankName, date, chequeNo, payee, amount, remarks, voucherNo,
                string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Generates a PDF voucher and opens it in the default system viewer.
        /// </summary>
        public static void PrintVoucher(string bankName, string date, string chequeNo,
            string payee, string amount, string remarks, string voucherNo,
            string accountNo, string chequebook, string voucherDate = "")
        {
            // Any failure, whether writing the PDF or starting the viewer, is caught and only
            // reported in a message box, so callers of PrintVoucher never see an exception.
            try
            {
                string tempDir = Path.GetTempPath();
                // The "N" format gives 32 hex digits with no hyphens, and the first 8 are kept, so
                // repeated prints get names such as FCW_Voucher_3f2a9c1b.pdf.
                string pdfPath = Path.Combine(tempDir, $"FCW_Voucher_{Guid.NewGuid().ToString("N").Substring(0, 8)}.pdf");

                GenerateVoucherPdf(bankName, date, chequeNo, payee, amount, remarks, voucherNo,
                    accountNo, chequebook, voucherDate, pdfPath);

                // UseShellExecute lets the operating system open the .pdf with its associated
                // application instead of trying to run the file as a program.
                Process.Start(new ProcessStartInfo(pdfPath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show($"Error generating voucher: {ex.Message}",
                    "Voucher Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Generates a PDF voucher and saves it to the specified path.
        /// </summary>
        public static void GenerateVoucherPdf(string bankName, string date, string chequeNo,
            string payee, string amount, string remarks, string voucherNo,
            string outputPath)
        {
            GenerateVoucherPdf(bankName, date, chequeNo, payee, amount, remarks, voucherNo,
                string.Empty, string.Empty, string.Empty, outputPath);
        }

        /// <summary>
        /// Lays out the entire page in memory and writes it to outputPath only at the end, with no
        /// exception handling here.
        /// </summary>
        public static void GenerateVoucherPdf(string bankName, string date, string chequeNo,
            string payee, string amount, string remarks, string voucherNo,
            string accountNo, string chequebook, string voucherDate,
            string outputPath)
        {
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    // The margin of 1.5 cm applies on all four sides of the landscape A5 page.
                    page.Size(PageSizes.A5.Landscape());
                    page.Margin(1.5f, Unit.Centimetre);
                    page.DefaultTextStyle(x => x.FontSize(11));

                    page.Header().Column(column =>
                    {
                        column.Item().Background(DarkRed).Padding(10).Row(row =>
                        {
                            // The title takes whatever width the brand text leaves over, because
                            // the auto item is only as wide as its own text.
                            row.RelativeItem().Text("CHEQUE PAYMENT VOUCHER").FontSize(18).Bold().FontColor("#FFFFFF");
                            row.AutoItem().AlignRight().AlignMiddle().Text("FenneLor").FontSize(9).FontColor("#FFCCCC");
                        });
                        column.Item().PaddingTop(10).PaddingBottom(5).Row(row =>
                        {
                            row.RelativeItem().Text(text =>
                            {
                                text.Span("Voucher #: ").FontSize(11).Bold().FontColor("#555555");
                                // A missing voucher number prints as "N/A", but only for null or
                                // empty input, so a value of spaces prints as blanks; the voucher
                                // date uses IsNullOrWhiteSpace and falls back to "—".
                                text.Span(string.IsNullOrEmpty(voucherNo) ? "N/A" : voucherNo)
                                    .FontSize(12).Bold().FontColor(DarkRed);
                            });
                            row.AutoItem().AlignRight().Text(text =>
                            {
                                text.Span("Voucher Date: ").FontSize(11).Bold().FontColor("#555555");
                                text.Span(string.IsNullOrWhiteSpace(voucherDate) ? "—" : voucherDate)
                                    .FontSize(12).Bold().FontColor(DarkRed);
                            });
                        });
                        column.Item().PaddingBottom(8).LineHorizontal(1.5f).LineColor(DarkRed);
                    });

                    page.Content().Column(column =>
                    {
                        // Adds 10 points of vertical space between each field row below.
                        column.Spacing(10);

                        // BANK NAME
                        column.Item().Row(row =>
                        {
                            // The fixed 130-point label width lines up the value columns of every
                            // row.
                            row.ConstantItem(130).Text("Bank Name:").FontSize(11).Bold().FontColor("#555555");
                            row.RelativeItem().BorderBottom(0.5f).BorderColor("#CCCCCC")
                                .PaddingBottom(4).Text(bankName ?? "").FontSize(12);
                        });

                        // ACCOUNT NUMBER | CHEQUEBOOK
                        column.Item().Row(row =>
                        {
                            row.ConstantItem(130).Text("Account No:").FontSize(11).Bold().FontColor("#555555");
                            // Account number and chequebook fall back to "—" when blank, whereas
                            // bankName, payee and chequeNo only turn null into an empty underlined
                            // field.
                            row.RelativeItem().BorderBottom(0.5f).BorderColor("#CCCCCC")
                                .PaddingBottom(4).Text(string.IsNullOrWhiteSpace(accountNo) ? "—" : accountNo).FontSize(12);
                            // A 20-point gap, then a 95-point label, so the two paired fields
                            // share the remaining width equally.
                            row.ConstantItem(20);
                            row.ConstantItem(95).Text("Chequebook:").FontSize(11).Bold().FontColor("#555555");
                            row.RelativeItem().BorderBottom(0.5f).BorderColor("#CCCCCC")
                                .PaddingBottom(4).Text(string.IsNullOrWhiteSpace(chequebook) ? "—" : chequebook).FontSize(12);
                        });

                        // PAY TO
                        column.Item().Row(row =>
                        {
                            row.ConstantItem(130).Text("Pay To:").FontSize(11).Bold().FontColor("#555555");
                            row.RelativeItem().BorderBottom(0.5f).BorderColor("#CCCCCC")
                                .PaddingBottom(4).Text(payee ?? "").FontSize(14).Bold();
                        });

                        // AMOUNT
                        column.Item().Row(row =>
                        {
                            row.ConstantItem(130).Text("Amount (Rs.):").FontSize(11).Bold().FontColor("#555555");
                            // The amount is the only field printed inside a full bordered, tinted
                            // box, and it shows FormatAmount's output, not the raw text.
                            row.RelativeItem().Background("#FFF5F5").Border(1).BorderColor(DarkRed)
                                .Padding(6).Text(FormatAmount(amount)).FontSize(16).Bold().FontColor(DarkRed);
                        });

                        // CHEQUE # | DATE
                        column.Item().Row(row =>
                        {
                            row.ConstantItem(130).Text("Cheque #:").FontSize(11).Bold().FontColor("#555555");
                            row.RelativeItem().BorderBottom(0.5f).BorderColor("#CCCCCC")
                                .PaddingBottom(4).Text(chequeNo ?? "").FontSize(12);
                            row.ConstantItem(20);
                            row.ConstantItem(95).Text("Cheque Date:").FontSize(11).Bold().FontColor("#555555");
                            row.RelativeItem().BorderBottom(0.5f).BorderColor("#CCCCCC")
                                .PaddingBottom(4).Text(string.IsNullOrEmpty(date) ? "—" : date).FontSize(12).Bold();
                        });

                        // REMARKS
                        column.Item().Row(row =>
                        {
                            row.ConstantItem(130).Text("Remarks:").FontSize(11).Bold().FontColor("#555555");
                            row.RelativeItem().BorderBottom(0.5f).BorderColor("#CCCCCC")
                                .PaddingBottom(4).Text(string.IsNullOrWhiteSpace(remarks) ? "—" : remarks).FontSize(11);
                        });

                        // SIGNATURES
                        column.Item().PaddingTop(20).Row(row =>
                        {
                            // Three signature columns of equal width separated by 60-point gaps,
                            // each a thin rule with a caption under it.
                            row.RelativeItem().Column(sigCol =>
                            {
                                sigCol.Item().LineHorizontal(0.5f).LineColor("#999999");
                                sigCol.Item().PaddingTop(4).AlignCenter().Text("Prepared By")
                                    .FontSize(9).FontColor("#999999");
                            });
                            row.ConstantItem(60);
                            row.RelativeItem().Column(sigCol =>
                            {
                                sigCol.Item().LineHorizontal(0.5f).LineColor("#999999");
                                sigCol.Item().PaddingTop(4).AlignCenter().Text("Approved By")
                                    .FontSize(9).FontColor("#999999");
                            });
                            row.ConstantItem(60);
                            row.RelativeItem().Column(sigCol =>
                            {
                                sigCol.Item().LineHorizontal(0.5f).LineColor("#999999");
                                sigCol.Item().PaddingTop(4).AlignCenter().Text("Received By")
                                    .FontSize(9).FontColor("#999999");
                            });
                        });
                    });

                    page.Footer().Row(row =>
                    {
                        row.RelativeItem().Text(text =>
                        {
                            text.Span("Printed: ").FontSize(7).FontColor("#CCCCCC");
                            // Stamps the local time of generation in 12-hour form with AM/PM, for
                            // example "05/03/2024 02:07 PM".
                            text.Span(DateTime.Now.ToString("dd/MM/yyyy hh:mm tt")).FontSize(7).FontColor("#CCCCCC");
                        });
                        row.RelativeItem().AlignRight().Text("FenneLor").FontSize(7).FontColor("#CCCCCC");
                    });
                });
            });

            // Nothing is written to disk until this call renders the document and saves it to
            // outputPath.
            document.GeneratePdf(outputPath);
        }

        /// <summary>
        /// Null or empty input gives "0.00". Text that parses as a decimal in the current culture
        /// is reformatted with group separators and two decimals, for example "1234567.5" becomes
        /// "1,234,567.50" under an English culture. Any other text is returned unchanged.
        /// </summary>
        private static string FormatAmount(string amount)
        {
            if (string.IsNullOrEmpty(amount)) return "0.00";
            if (decimal.TryParse(amount, out decimal val))
                return val.ToString("#,0.00");
            return amount;
        }
    }
}
