/*
 * Builds a tabular PDF report from a DataTable with QuestPDF, then either opens it from a temp
 * file or writes it to a path the user picks in a save dialog. GenerateAndPreview and
 * ExportWithSaveDialog both hand their arguments to GeneratePdf. GeneratePdf lays out a title
 * band, a numbered table with one column per ReportColumn, an optional totals row and a footer.
 * FormatValue turns each cell value into text, and the same format codes decide which columns are
 * summed and may be coloured red. Errors in the two entry points are shown in message boxes rather
 * than thrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace FenneLor.Reports.Helpers
{
    public static class PdfReportGenerator
    {
        /// <summary>
        /// DarkRed and HeaderBg hold the same colour. DarkRed draws the title band, the rule and
        /// the totals accents, and HeaderBg the table header cells, so either can change without
        /// the other.
        /// </summary>
        private static readonly string DarkRed = "#8B0000";
        private static readonly string HeaderBg = "#8B0000";
        private static readonly string HeaderFg = "#FFFFFF";
        /// <summary>
        /// Used for even-numbered data rows. Odd rows are white, which gives alternating stripes.
        /// </summary>
        private static readonly string AltRowBg = "#F5F5FA";
        private static readonly string BorderColor = "#CCCCCC";

        public static void InitializeLicense()
        {
            // Sets QuestPDF's static Settings, so it applies to every document generated
            // afterwards in the process.
            QuestPDF.Settings.License = LicenseType.Community;
        }

        public static void GenerateAndPreview(string title, string subtitle,
            DataTable data, List<ReportColumn> columns, bool landscape = false, bool showTotals = false)
        {
            try
            {
                // Takes the first 8 hex characters of a new GUID ("N" format has no hyphens),
                // which keeps repeated previews from overwriting one another in the temp folder.
                string fileName = $"FenneLor_{Guid.NewGuid().ToString("N").Substring(0, 8)}.pdf";
                string filePath = Path.Combine(Path.GetTempPath(), fileName);

                GeneratePdf(title, subtitle, data, columns, filePath, landscape, showTotals);
                // UseShellExecute lets the operating system open the .pdf in its associated viewer
                // instead of trying to run the file as an executable.
                Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Failures in generating the file or launching the viewer end here, so callers of
                // GenerateAndPreview never see an exception.
                System.Windows.Forms.MessageBox.Show($"Error generating PDF report: {ex.Message}",
                    "Report Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public static void GeneratePdf(string title, string subtitle, DataTable data,
            List<ReportColumn> columns, string outputPath, bool landscape = false, bool showTotals = false)
        {
            // The whole layout is declared inside these lambdas, and nothing is written until
            // document.GeneratePdf at the end.
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    if (landscape)
                        page.Size(PageSizes.A4.Landscape());
                    else
                        page.Size(PageSizes.A4);

                    page.Margin(1.5f, Unit.Centimetre);
                    page.DefaultTextStyle(x => x.FontSize(9));

                    // Header
                    page.Header().Column(headerCol =>
                    {
                        headerCol.Item().Background(DarkRed).Padding(8).Row(row =>
                        {
                            row.RelativeItem(1).Text(title).FontSize(16).Bold().FontColor(HeaderFg);
                            row.AutoItem().AlignRight().AlignMiddle().Text("FenneLor").FontSize(8).FontColor("#FFCCCC");
                        });

                        if (!string.IsNullOrEmpty(subtitle))
                        {
                            headerCol.Item().PaddingTop(4).PaddingBottom(4)
                                .Text(subtitle).FontSize(9).Italic().FontColor("#555555");
                        }

                        headerCol.Item().PaddingBottom(4).LineHorizontal(1).LineColor(DarkRed);
                    });

                    // Content — Table
                    page.Content().Table(table =>
                    {
                        table.ColumnsDefinition(def =>
                        {
                            // The fixed 25-point row-number column comes first. Every row below
                            // must therefore emit columns.Count + 1 cells in this same order, or
                            // cells shift into the wrong columns.
                            def.ConstantColumn(25); // Row number
                            foreach (var col in columns)
                            {
                                // A weight of zero or less falls back to the default relative
                                // weight of 1. For example, weights 2, 0 and 1 share the remaining
                                // width 2:1:1.
                                if (col.WidthWeight > 0)
                                    def.RelativeColumn(col.WidthWeight);
                                else
                                    def.RelativeColumn();
                            }
                        });

                        // Header row
                        table.Header(header =>
                        {
                            header.Cell().Background(HeaderBg).Padding(4).AlignCenter()
                                .Text("#").FontSize(8).Bold().FontColor(HeaderFg);

                            foreach (var col in columns)
                            {
                                var cell = header.Cell().Background(HeaderBg).Padding(4);
                                // Left is the default, so only Right and Center need a call. The
                                // reassignment keeps the wrapped container that the alignment call
                                // returns.
                                if (col.Alignment == ColumnAlignment.Right) cell = cell.AlignRight();
                                else if (col.Alignment == ColumnAlignment.Center) cell = cell.AlignCenter();

                                cell.Text(col.HeaderText).FontSize(8).Bold().FontColor(HeaderFg);
                            }
                        });

                        // Data rows
                        decimal[] runningTotals = new decimal[columns.Count];
                        // Counts data rows. After the loop it equals the row count, and it drives
                        // the striping, the row numbers and the totals label.
                        int rowNum = 0;

                        foreach (DataRow row in data.Rows)
                        {
                            rowNum++;
                            // Row 1 is white, row 2 striped, row 3 white, and so on.
                            string bgColor = (rowNum % 2 == 0) ? AltRowBg : "#FFFFFF";

                            // Row number
                            table.Cell().Background(bgColor).BorderBottom(0.5f).BorderColor(BorderColor)
                                .Padding(3).AlignCenter()
                                .Text(rowNum.ToString()).FontSize(8).FontColor("#999999");

                            for (int i = 0; i < columns.Count; i++)
                            {
                                var col = columns[i];
                                // Looks the value up by column name, so a name missing from the
                                // DataTable raises an exception that leaves GeneratePdf.
                                var value = row[col.DataColumn];
                                string displayText = FormatValue(value, col.Format);
                                string textColor = "#333333";

                                // Track totals for numeric columns
                                if (col.Format == "N2" || col.Format == "C2")
                                {
                                    // Only N2 and C2 columns are summed, by parsing the value's
                                    // text with the current culture. Null, DBNull and unparsable
                                    // values still display but add nothing to the total.
                                    if (value != null && value != DBNull.Value)
                                    {
                                        if (decimal.TryParse(value.ToString(), out decimal numVal))
                                        {
                                            runningTotals[i] += numVal;
                                            // Red text is only reachable inside this numeric
                                            // block, so ColorNegativeRed has no effect on other
                                            // formats.
                                            if (col.ColorNegativeRed && numVal < 0)
                                                textColor = "#CC0000";
                                        }
                                    }
                                }

                                var cell = table.Cell().Background(bgColor)
                                    .BorderBottom(0.5f).BorderColor(BorderColor)
                                    .Padding(3);

                                if (col.Alignment == ColumnAlignment.Right) cell = cell.AlignRight();
                                else if (col.Alignment == ColumnAlignment.Center) cell = cell.AlignCenter();

                                cell.Text(displayText).FontSize(8).FontColor(textColor);
                            }
                        }

                        // Totals row
                        if (showTotals && rowNum > 0)
                        {
                            // A blank cell under the row-number column keeps the total cells
                            // aligned with their data columns.
                            table.Cell().Background("#E8E8E8")
                                .BorderTop(1.5f).BorderColor(DarkRed).Padding(3)
                                .Text("").FontSize(8);

                            for (int i = 0; i < columns.Count; i++)
                            {
                                var col = columns[i];
                                var cell = table.Cell().Background("#E8E8E8")
                                    .BorderTop(1.5f).BorderColor(DarkRed).Padding(3);

                                // Only Right alignment is carried over, so centred columns render
                                // left-aligned in this row.
                                if (col.Alignment == ColumnAlignment.Right) cell = cell.AlignRight();

                                // A summed column whose total is exactly zero falls through to the
                                // other branches. If the first column is N2 with a total of 150.5,
                                // it shows "150.50" and the TOTAL label is not shown at all.
                                if ((col.Format == "N2" || col.Format == "C2") && runningTotals[i] != 0)
                                {
                                    cell.Text(runningTotals[i].ToString("#,0.00")).FontSize(8)
                                        .Bold().FontColor(DarkRed);
                                }
                                else if (i == 0)
                                {
                                    // With 12 data rows this reads "TOTAL (12 records)".
                                    cell.Text($"TOTAL ({rowNum} records)").FontSize(8)
                                        .Bold().FontColor(DarkRed);
                                }
                                else
                                {
                                    cell.Text("").FontSize(8);
                                }
                            }
                        }

                        // Empty state handling
                        if (data.Rows.Count == 0)
                        {
                            // Spans the row-number column plus every report column. With no rows,
                            // rowNum stays 0, so no totals row appears above this message.
                            table.Cell().ColumnSpan((uint)(columns.Count + 1))
                                .Padding(20).AlignCenter()
                                .Text("No records found for the selected criteria.")
                                .FontSize(10).Italic().FontColor("#999999");
                        }
                    });

                    // Footer
                    page.Footer().Row(row =>
                    {
                        row.RelativeItem().Text(text =>
                        {
                            text.Span("Generated: ").FontSize(7).FontColor("#999999");
                            // Uses local time in a 12-hour clock with AM/PM, read when the layout
                            // is composed.
                            text.Span(DateTime.Now.ToString("dd/MM/yyyy hh:mm tt")).FontSize(7)
                                .FontColor("#999999");
                        });

                        row.RelativeItem().AlignCenter().Text(text =>
                        {
                            text.Span("Page ").FontSize(7).FontColor("#999999");
                            // QuestPDF fills in the current page and total page numbers when it
                            // renders each page.
                            text.CurrentPageNumber().FontSize(7).FontColor("#999999");
                            text.Span(" of ").FontSize(7).FontColor("#999999");
                            text.TotalPages().FontSize(7).FontColor("#999999");
                        });

                        row.RelativeItem().AlignRight()
                            .Text("FenneLor").FontSize(7).FontColor("#CCCCCC");
                    });
                });
            });

            // Renders the layout and writes the file. I/O and layout errors propagate to the
            // caller.
            document.GeneratePdf(outputPath);
        }

        public static void ExportWithSaveDialog(string title, string subtitle,
            DataTable data, List<ReportColumn> columns, bool landscape = false, bool showTotals = false)
        {
            using (var dlg = new System.Windows.Forms.SaveFileDialog())
            {
                dlg.Filter = "PDF Files (*.pdf)|*.pdf";
                // Suggests a name with spaces turned into underscores plus today's date as
                // yyyyMMdd.
                dlg.FileName = $"{title.Replace(" ", "_")}_{DateTime.Now:yyyyMMdd}.pdf";
                dlg.Title = "Export Report as PDF";

                // Cancelling the dialog produces no file and no message.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        GeneratePdf(title, subtitle, data, columns, dlg.FileName, landscape, showTotals);
                        System.Windows.Forms.MessageBox.Show($"Report exported successfully to:\n{dlg.FileName}",
                            "Export Complete", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        // MessageBox.Show blocks, so the viewer opens only after the user
                        // dismisses the success message.
                        Process.Start(new ProcessStartInfo(dlg.FileName) { UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show($"Error exporting PDF: {ex.Message}",
                            "Export Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Shared text conversion for table cells. Any format code other than those handled below
        /// returns the value's plain ToString.
        /// </summary>
        private static string FormatValue(object value, string format)
        {
            // Null and DBNull become empty cells instead of the text of DBNull.
            if (value == null || value == DBNull.Value) return "";
            if (string.IsNullOrEmpty(format)) return value.ToString();

            switch (format)
            {
                case "N2":
                case "C2":
                    // N2 and C2 format the same way, with group separators, two decimals and no
                    // currency symbol. For example, 1234.5 becomes "1,234.50" under a culture
                    // using comma grouping and a dot decimal.
                    if (decimal.TryParse(value.ToString(), out decimal dVal))
                        return dVal.ToString("#,0.00");
                    break;
                case "d":
                case "date":
                    // Parses through the value's text with the current culture. If parsing fails,
                    // the break leads to the raw ToString below.
                    if (DateTime.TryParse(value.ToString(), out DateTime dtVal))
                        return dtVal.ToString("dd/MM/yyyy");
                    break;
                case "datetime":
                    if (DateTime.TryParse(value.ToString(), out DateTime dtFull))
                        return dtFull.ToString("dd/MM/yyyy hh:mm tt");
                    break;
            }

            return value.ToString() ?? "";
        }
    }

    /// <summary>
    /// Describes one report column: its header text, the name of the DataTable column it reads, its
    /// width share, alignment, format code and negative colouring.
    /// </summary>
    public class ReportColumn
    {
        public string HeaderText { get; set; }
        public string DataColumn { get; set; }
        /// <summary>
        /// A relative share of the width left after the row-number column. Zero or less is treated
        /// as 1.
        /// </summary>
        public float WidthWeight { get; set; }
        public ColumnAlignment Alignment { get; set; }
        /// <summary>
        /// Recognised codes are N2, C2, d, date and datetime. Empty or other codes print the raw
        /// value.
        /// </summary>
        public string Format { get; set; }
        /// <summary>
        /// Honoured only when Format is N2 or C2 and the parsed value is below zero.
        /// </summary>
        public bool ColorNegativeRed { get; set; }

        public ReportColumn(string headerText, string dataColumn,
            float widthWeight = 1f, ColumnAlignment alignment = ColumnAlignment.Left,
            string format = "", bool colorNegativeRed = false)
        {
            HeaderText = headerText;
            DataColumn = dataColumn;
            WidthWeight = widthWeight;
            Alignment = alignment;
            Format = format;
            ColorNegativeRed = colorNegativeRed;
        }
    }
}
