/*
 * Draws one cheque page in millimetres onto the print Graphics. Render picks the cheque origin
 * from settings keyed by the template's SettingsPrefix. It then draws each field at origin +
 * template position + a per-field mm adjustment read from the same settings: date, payee, amounts,
 * counter, crossing marks, notes, stamp and signature, in a fixed order. The helper draw methods
 * share one Graphics, so they share its page unit and transform. The A/C payee and cash-cross
 * steps rotate that Graphics, so later steps reset the transform before drawing. Adjustments and
 * flags read through the helpers fall back to 0 or false, and any exception ends the page's
 * drawing with a message box.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using FenneLor.Classes;
using FenneLor.Properties;

namespace FenneLor.ChequeSystem
{
    /// <summary>
    /// Holds no state beyond a constant, and every call rereads Settings.Default, so a changed
    /// setting applies on the next rendered page.
    /// </summary>
    internal static class ChequeRenderer
    {
        /// <summary>
        /// Vertical offset (in mm) of the second underline drawn below the first one.
        /// </summary>
        private const int ACPayeeSecondLineOffset = 4;

        /// <summary>
        /// Draws all cheque elements for the given template and data onto the page.
        /// </summary>
        public static void Render(PrintPageEventArgs e, ChequeTemplate template, ChequeData data)
        {
            // Any exception from a step below lands in the catch at the end, so steps after the
            // failing one are skipped for this page.
            try
            {
                // Every per-bank settings key is this prefix plus a suffix; for example, a prefix
                // of AB gives AB_X and AB_DateX.
                string p = template.SettingsPrefix;
                Graphics gr = e.Graphics;
                // Starts from an identity transform, so earlier drawing on this Graphics cannot
                // rotate or shift the cheque.
                gr.ResetTransform();

                // Migrated banks use the tray origin; others use the regular X/Y origin.
                bool useMigrated = GetBoolSetting(p + "_UseMigrated");

                // tX/tY is the cheque origin in mm, and every main-face field below is placed
                // relative to it. A missing origin key reads as 0, which puts fields at their bare
                // template positions.
                int tX, tY;
                if (useMigrated)
                {
                    tX = GetIntSetting(p + "_TrayX");
                    tY = GetIntSetting(p + "_TrayY");
                }
                else
                {
                    tX = GetIntSetting(p + "_X");
                    tY = GetIntSetting(p + "_Y");

                    // When legacy fallback data exists, use a copy with the legacy positions.
                    if (template.LegacyDate.HasValue)
                    {
                        // The clone replaces the local template for the rest of this call, which
                        // covers positions, advance date, counter, stamp and signature bases; the
                        // caller's object is not modified. Legacy positions apply only on the
                        // non-migrated path and only when LegacyDate is set.
                        template = CloneWithLegacy(template);
                    }
                }

                // Read adjustment values (these are additive offsets in mm)
                int adjDateX = GetIntSetting(p + "_DateX");
                int adjDateY = GetIntSetting(p + "_DateY");
                int adjPayeeX = GetIntSetting(p + "_PayeeX");
                int adjPayeeY = GetIntSetting(p + "_PayeeY");
                int adjWordsX = GetIntSetting(p + "_WordsX");
                int adjWordsY = GetIntSetting(p + "_WordsY");
                int adjFiguresX = GetIntSetting(p + "_FiguresX");
                int adjFiguresY = GetIntSetting(p + "_FiguresY");
                int adjCrossX = GetIntSetting(p + "_CrossX");
                int adjCrossY = GetIntSetting(p + "_CrossY");
                int adjAPX = GetIntSetting(p + "_APX");
                int adjAPY = GetIntSetting(p + "_APY");
                int adjCashClearingX = GetIntSetting(p + "_CashClearingX");
                int adjCashClearingY = GetIntSetting(p + "_CashClearingY");
                int adjNotOverX = GetIntSetting(p + "_NotOverX");
                int adjNotOverY = GetIntSetting(p + "_NotOverY");

                // These are the width and height of most text boxes. The casts truncate, so 60.9
                // mm becomes a 60 mm box. Template positions below are truncated the same way
                // before the adjustment is added: origin 10, Date.X 120.7 and DateX -2 give 128
                // mm.
                int textW = (int)template.DefaultTextWidth;
                int textH = (int)template.DefaultTextHeight;

                // From here on, every integer coordinate and size is read as millimetres.
                gr.PageUnit = GraphicsUnit.Millimeter;

                // === DATE ===
                if (data.AdvDateEnabled && template.HasAdvDate)
                {
                    // The advance date wins over the plain date when both the data flag and the
                    // template support are on. It draws day, month and year as separate boxes with
                    // gaps taken from settings.
                    DrawAdvanceDate(gr, template, data, tX, tY);
                }
                else if (data.DateEnabled)
                {
                    // The eight digits are spread out by joining each character with the
                    // separator. With three spaces that gives 8 digits plus 7 gaps of 3, 29
                    // characters; the HMB prefix uses one space, giving 15.
                    string dateStr = data.DateValue.ToString("ddMMyyyy");
                    string separator = (p == "HMB") ? " " : "   ";
                    string dateDisplay = string.Join(separator, dateStr.ToCharArray());
                    using (var font = new Font("Verdana", 10f))
                    {
                        gr.DrawString(dateDisplay, font, Brushes.Black,
                            new Rectangle(tX + (int)template.Date.X + adjDateX,
                                          tY + (int)template.Date.Y + adjDateY, textW, textH));
                    }
                }

                // MeasureString reports in the current page unit, so the unit must be mm here for
                // the measured width to be comparable with the mm payee width.
                gr.PageUnit = GraphicsUnit.Millimeter;

                // === PAYEE ===
                Font drawFont = data.BankFont;
                // ownFont records whether drawFont was created by the search below and so must be
                // disposed here; data.BankFont itself is never disposed by this method.
                bool ownFont = false;

                // A template with no payee width (0 or less) falls back to the default text width.
                float payeeAreaWidth = template.Payee.Width > 0 ? template.Payee.Width : textW;

                SizeF measured = gr.MeasureString(data.PayeeText, drawFont);
                // The font is shrunk only when the payee text is too wide and the font is above
                // the 3-point floor.
                if (measured.Width > payeeAreaWidth && drawFont.Size > 3f)
                {
                    // This is a binary search on point size between 3 and the bank font size. A
                    // size that fits raises the lower bound and becomes best; one that does not
                    // lowers the upper bound. Twelve halvings narrow a 12-point start to a window
                    // of 9/4096 of a point. Example: mid 7.5 fits, so lo becomes 7.5; mid 9.75 is
                    // too wide, so hi becomes 9.75; and so on.
                    float lo = 3f;
                    float hi = drawFont.Size;
                    Font best = drawFont;
                    for (int i = 0; i < 12; i++)
                    {
                        float mid = (lo + hi) / 2f;
                        Font candidate = new Font(drawFont.FontFamily, mid, drawFont.Style);
                        if (gr.MeasureString(data.PayeeText, candidate).Width <= payeeAreaWidth)
                        {
                            // Disposes the previous best font when a larger fitting one replaces
                            // it, but never the caller's bank font.
                            if (best != drawFont)
                            {
                                best.Dispose();
                            }
                            best = candidate;
                            lo = mid;
                        }
                        else
                        {
                            // A candidate that does not fit is disposed at once, so only the
                            // current best stays alive.
                            candidate.Dispose();
                            hi = mid;
                        }
                    }
                    // If no candidate fitted, best is still the bank font and the payee is drawn
                    // at its original size.
                    if (best != drawFont)
                    {
                        drawFont = best;
                        ownFont = true;
                    }
                }

                // NoWrap keeps the payee on a single line inside the area width.
                StringFormat sfPayee = new StringFormat(StringFormatFlags.NoWrap);

                gr.DrawString(data.PayeeText, drawFont, Brushes.Black,
                    new RectangleF(
                        (float)(tX + (int)template.Payee.X + adjPayeeX),
                        (float)(tY + (int)template.Payee.Y + adjPayeeY),
                        payeeAreaWidth, textH),
                    sfPayee);

                sfPayee.Dispose();

                if (ownFont)
                {
                    drawFont.Dispose();
                }

                // An open amount leaves both words and figures blank. Words use the template's own
                // width, while figures use the default width.
                if (!data.OpenAmount)
                {
                    gr.DrawString(data.AmountWordsText, data.BankFont, Brushes.Black,
                        new Rectangle(tX + (int)template.Words.X + adjWordsX,
                                      tY + (int)template.Words.Y + adjWordsY,
                                      (int)template.Words.Width, textH));

                    gr.DrawString(data.AmountFiguresText, data.BankFont, Brushes.Black,
                        new Rectangle(tX + (int)template.Figures.X + adjFiguresX,
                                      tY + (int)template.Figures.Y + adjFiguresY,
                                      textW, textH));
                }

                // === COUNTER ===
                if (data.PrintCounter)
                {
                    // Counter fields are not offset by the cheque origin; only their template
                    // position and counter adjustments apply.
                    DrawCounter(gr, template, data);
                }

                // === BEARER'S CROSS ===
                if (data.DrawBearersCross)
                {
                    // Clears any transform before drawing. The text is the data's cross string
                    // followed by the template's cross text, in the payee combo-box font.
                    gr.ResetTransform();
                    gr.DrawString(data.CrossString + template.CrossText, data.PayeeComboBoxFont, Brushes.Black,
                        new Rectangle(tX + (int)template.Cross.X + adjCrossX,
                                      tY + (int)template.Cross.Y + adjCrossY, textW, textH));
                }

                // === AC PAYEE ===
                if (data.DrawACPayee)
                {
                    // When rotation is on, this rotates the shared Graphics and leaves it rotated;
                    // the steps below reset it before drawing.
                    DrawACPayee(gr, template, tX, tY, adjAPX, adjAPY, textW, textH, useMigrated);
                }

                // === BEARER'S CROSS (drawn again) ===
                if (data.DrawBearersCross)
                {
                    // Same text and spot as the first cross, drawn with the transform cleared
                    // after the A/C payee step.
                    gr.ResetTransform();
                    gr.DrawString(data.CrossString + template.CrossText, data.PayeeComboBoxFont, Brushes.Black,
                        new Rectangle(tX + (int)template.Cross.X + adjCrossX,
                                      tY + (int)template.Cross.Y + adjCrossY, textW, textH));
                }

                // Cash Crossed
                if (data.DrawCashCross)
                {
                    // Shares the A/C payee position and adjustments. If both flags are set, the
                    // two marks land on the same spot. A rotation left by the A/C payee step is
                    // cleared first, so the cash cross turns by its own angle only.
                    gr.ResetTransform();
                    // Always drawn at the A/C payee angle and rotated position, whatever the A/C
                    // payee rotate setting says.
                    DrawCashCross(gr, template, tX, tY, adjAPX, adjAPY, textW, textH, useMigrated);
                }

                // Cash Withdrawal
                if (data.DrawCashWithdrawal)
                {
                    // Clears a rotation left by the A/C payee or cash-cross step, so this text is
                    // drawn upright.
                    gr.ResetTransform();
                    using (var font = new Font("Arial", 10f,
                        FontStyle.Bold | FontStyle.Italic | FontStyle.Underline))
                    {
                        // Cash withdrawal and clearing share the CashClearing position and
                        // adjustments, so with both flags set the two notes overlap.
                        gr.DrawString("Cash Withdrawal Only", font, Brushes.Black,
                            new Rectangle(tX + (int)template.CashClearing.X + adjCashClearingX,
                                          tY + (int)template.CashClearing.Y + adjCashClearingY, textW, textH));
                    }
                }

                // Clearing Only
                if (data.DrawClearing)
                {
                    gr.ResetTransform();
                    using (var font = new Font("Arial", 10f,
                        FontStyle.Bold | FontStyle.Italic | FontStyle.Underline))
                    {
                        // Drawn upright after the reset, in the same font and box as the
                        // cash-withdrawal note.
                        gr.DrawString("Clearing Only", font, Brushes.Black,
                            new Rectangle(tX + (int)template.CashClearing.X + adjCashClearingX,
                                          tY + (int)template.CashClearing.Y + adjCashClearingY, textW, textH));
                    }
                }

                // Not Over
                if (data.DrawNotOver)
                {
                    gr.ResetTransform();
                    using (var font = new Font("Arial", 10f,
                        FontStyle.Bold | FontStyle.Italic))
                    {
                        // The text is prefix + "Not Over Rs. " + amount + suffix; for example,
                        // prefix "(", amount "5,000" and suffix ")" give "(Not Over Rs. 5,000)".
                        gr.DrawString(
                            data.AmountPrefix + "Not Over Rs. " + data.NotOverAmountText + data.AmountSuffix,
                            font, Brushes.Black,
                            new Rectangle(tX + (int)template.NotOver.X + adjNotOverX,
                                          tY + (int)template.NotOver.Y + adjNotOverY, textW, textH));
                    }
                }

                // Stamp
                if (data.DrawStamp)
                {
                    // StampUseBankXY decides whether the helper also gets the template's bank keys
                    // with a true flag; otherwise it gets false and null keys. The helper takes
                    // the event args rather than gr, and the base point comes from the template,
                    // which may be the legacy copy.
                    if (template.StampUseBankXY)
                    {
                        ChequePrintHelper.DrawStamp(e,
                            data.StampResX, data.StampResY,
                            (int)template.StampBase.X, (int)template.StampBase.Y,
                            template.StampSettingsKeyX, template.StampSettingsKeyY,
                            true,
                            template.StampBankKeyX, template.StampBankKeyY);
                    }
                    else
                    {
                        ChequePrintHelper.DrawStamp(e,
                            data.StampResX, data.StampResY,
                            (int)template.StampBase.X, (int)template.StampBase.Y,
                            template.StampSettingsKeyX, template.StampSettingsKeyY,
                            false, null, null);
                    }
                }

                // Signature
                if (data.DrawSignature)
                {
                    // The signature always uses the variant without bank keys.
                    ChequePrintHelper.DrawSignature(e,
                        data.SignResX, data.SignResY,
                        (int)template.SignatureBase.X, (int)template.SignatureBase.Y,
                        template.SignSettingsKeyX, template.SignSettingsKeyY,
                        false, null, null);
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace, in a modal box. The
                // exception is not rethrown to the caller.
                MessageBox.Show(ex.ToString(), "Exception Occurred", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // ==================== ADVANCE DATE ====================

        private static void DrawAdvanceDate(Graphics g, ChequeTemplate template,
                                           ChequeData data, int baseX, int baseY)
        {
            // Positions use the template prefix, but the font comes from settings under a prefix
            // derived from the selected bank name, which may differ. These font keys are read
            // directly, so a missing key or a name or style stored as another type throws and ends
            // the page through Render's catch.
            string p = template.SettingsPrefix;

            string bankPrefix = BankPrefix.GetBankPrefix(data.SelectedBankName);
            string fontName = (string)Settings.Default[bankPrefix + "_FontName"];
            float fontSize = Convert.ToSingle(Settings.Default[bankPrefix + "_FontSize"]);
            FontStyle fontStyle = (FontStyle)(int)Settings.Default[bankPrefix + "_FontStyle"];
            Font drawFont = new Font(fontName, fontSize, fontStyle);

            g.PageUnit = GraphicsUnit.Millimeter;

            string dateStr = data.DateValue.ToString("ddMMyyyy");
            // Each gap is the number of spaces put between adjacent digits of that part. A gap of
            // 2 gives digit, two spaces, digit for the day, and the year gets three such gaps. A
            // missing key gives 0, so the digits touch; a negative gap makes new string throw.
            int dayGap = GetIntSetting(p + "_Day_Spacing");
            int monthGap = GetIntSetting(p + "_Month_Spacing");
            int yearGap = GetIntSetting(p + "_Year_Spacing");

            string dayGapStr = new string(' ', dayGap);
            // dateStr is ddMMyyyy, so characters 0-1 are the day, 2-3 the month and 4-7 the year.
            string dayDigits = dateStr.Substring(0, 2);
            string dayCharSep = string.Join(dayGapStr, dayDigits.ToCharArray());

            string monthGapStr = new string(' ', monthGap);
            string monthDigits = dateStr.Substring(2, 2);
            string monthCharSep = string.Join(monthGapStr, monthDigits.ToCharArray());

            string yearGapStr = new string(' ', yearGap);
            string yearDigits = dateStr.Substring(4, 4);
            string yearCharSep = string.Join(yearGapStr, yearDigits.ToCharArray());

            int adjDayX = GetIntSetting(p + "_DayX");
            int adjDayY = GetIntSetting(p + "_DayY");
            int adjMonthX = GetIntSetting(p + "_MonthX");
            int adjMonthY = GetIntSetting(p + "_MonthY");
            int adjYearX = GetIntSetting(p + "_YearX");
            int adjYearY = GetIntSetting(p + "_YearY");

            int textW = (int)template.DefaultTextWidth;
            int textH = (int)template.DefaultTextHeight;

            // The three parts share one box size and origin, each with its own template position
            // and adjustment.
            g.DrawString(dayCharSep, drawFont, Brushes.Black,
                new Rectangle(baseX + (int)template.AdvDateDay.X + adjDayX,
                              baseY + (int)template.AdvDateDay.Y + adjDayY, textW, textH));

            g.DrawString(monthCharSep, drawFont, Brushes.Black,
                new Rectangle(baseX + (int)template.AdvDateMonth.X + adjMonthX,
                              baseY + (int)template.AdvDateMonth.Y + adjMonthY, textW, textH));

            g.DrawString(yearCharSep, drawFont, Brushes.Black,
                new Rectangle(baseX + (int)template.AdvDateYear.X + adjYearX,
                              baseY + (int)template.AdvDateYear.Y + adjYearY, textW, textH));

            drawFont.Dispose();
        }

        // ==================== COUNTER ====================

        private static void DrawCounter(Graphics g, ChequeTemplate template, ChequeData data)
        {
            // Draws the date, raw payee, amount text and remarks, each in its own font from data,
            // at template position plus counter adjustment only.
            string p = template.SettingsPrefix;

            int textW = (int)template.DefaultTextWidth;
            int textH = (int)template.DefaultTextHeight;

            int adjCDateX = GetIntSetting(p + "_counterDateX");
            int adjCDateY = GetIntSetting(p + "_counterDateY");
            int adjCPayeeX = GetIntSetting(p + "_counterPayeeX");
            int adjCPayeeY = GetIntSetting(p + "_counterPayeeY");
            int adjCAmtX = GetIntSetting(p + "_counterAmountX");
            int adjCAmtY = GetIntSetting(p + "_counterAmountY");
            int adjCRemX = GetIntSetting(p + "_counterRemarksX");
            int adjCRemY = GetIntSetting(p + "_counterRemarksY");

            // In a custom format the slash is replaced by the current culture's date separator.
            string dateStr = data.DateValue.ToString("dd/MM/yyyy");
            g.DrawString(dateStr, data.CounterDateFont, Brushes.Black,
                new Rectangle(adjCDateX + (int)template.CounterDate.X,
                              adjCDateY + (int)template.CounterDate.Y, textW, textH));

            // The payee and remarks boxes take their widths from the template, while date and
            // amount use the default width.
            g.DrawString(data.PayeeRaw, data.CounterPayeeFont, Brushes.Black,
                new Rectangle(adjCPayeeX + (int)template.CounterPayee.X,
                              adjCPayeeY + (int)template.CounterPayee.Y,
                              (int)template.CounterPayee.Width, textH));

            g.DrawString(data.CounterAmountText, data.CounterAmountFont, Brushes.Black,
                new Rectangle(adjCAmtX + (int)template.CounterAmount.X,
                              adjCAmtY + (int)template.CounterAmount.Y, textW, textH));

            g.DrawString(data.RemarksText, data.CounterRemarksFont, Brushes.Black,
                new Rectangle(adjCRemX + (int)template.CounterRemarks.X,
                              adjCRemY + (int)template.CounterRemarks.Y,
                              (int)template.CounterRemarks.Width, textH));
        }

        // ==================== AC PAYEE ====================

        private static void DrawACPayee(Graphics g, ChequeTemplate template,
                                       int baseX, int baseY, int adjAPX, int adjAPY,
                                       int textW, int textH, bool useMigrated)
        {
            string p = template.SettingsPrefix;
            // The rotate setting picks between the rotated and straight template positions.
            bool useRotate = GetBoolSetting(p + "_ACPayee_Rotate");
            Font acFont = new Font("Verdana", 9f, FontStyle.Bold);

            // For migrated banks the origin is added to the position; otherwise the position is
            // measured from the page corner (0, 0).
            int rX = useMigrated ? baseX : 0;
            int rY = useMigrated ? baseY : 0;

            if (useRotate)
            {
                // RotateTransform is combined with the current transform and turns about the page
                // origin, not the text, so x and y below are in the rotated frame. The rotation
                // stays on the Graphics after this returns.
                g.RotateTransform(template.ACPayeeAngle);
                int x = rX + (int)template.ACPayeeRotated.X + adjAPX;
                int y = rY + (int)template.ACPayeeRotated.Y + adjAPY;

                // The first string draws an underline with the wording on the next line, and the
                // second adds another underline offset 4 mm lower.
                g.DrawString("_________________\n A/C PAYEE ONLY", acFont, Brushes.Black,
                    new Rectangle(x, y, textW, textH));
                g.DrawString("_________________", acFont, Brushes.Black,
                    new Rectangle(x, y + ACPayeeSecondLineOffset, textW, textH));
            }
            else
            {
                // Same drawing as the rotated branch, using the straight position and no rotation.
                int x = rX + (int)template.ACPayeeStraight.X + adjAPX;
                int y = rY + (int)template.ACPayeeStraight.Y + adjAPY;

                g.DrawString("_________________\n A/C PAYEE ONLY", acFont, Brushes.Black,
                    new Rectangle(x, y, textW, textH));
                g.DrawString("_________________", acFont, Brushes.Black,
                    new Rectangle(x, y + ACPayeeSecondLineOffset, textW, textH));
            }

            acFont.Dispose();
        }

        // ==================== CASH CROSS ====================

        private static void DrawCashCross(Graphics g, ChequeTemplate template,
                                         int baseX, int baseY, int adjAPX, int adjAPY,
                                         int textW, int textH, bool useMigrated)
        {
            // Rotation is applied before any drawing and left on the Graphics; Render resets the
            // transform beforehand, so only this angle applies.
            g.RotateTransform(template.ACPayeeAngle);
            Font cashFont = new Font("Verdana", template.CashCrossFontSize, FontStyle.Bold);

            // As in DrawACPayee, the origin is added only for migrated banks.
            int rX = useMigrated ? baseX : 0;
            int rY = useMigrated ? baseY : 0;

            int x = rX + (int)template.ACPayeeRotated.X + adjAPX;
            int y = rY + (int)template.ACPayeeRotated.Y + adjAPY;

            g.DrawString("_______________", cashFont, Brushes.Black,
                new Rectangle(x, y, textW, textH));
            g.DrawString("_______________", cashFont, Brushes.Black,
                new Rectangle(x, y + ACPayeeSecondLineOffset, textW, textH));

            cashFont.Dispose();
        }

        // ==================== SETTINGS HELPERS ====================

        private static int GetIntSetting(string key)
        {
            // Settings.Default throws for an unknown key, and the unbox throws for a non-int
            // value. Both give 0, so an absent adjustment means no offset.
            try { return (int)Settings.Default[key]; }
            catch { return 0; }
        }

        /// <summary>
        /// Same fallback as GetIntSetting: a missing key or a non-bool value reads as false, so an
        /// unset _UseMigrated selects the regular origin.
        /// </summary>
        private static bool GetBoolSetting(string key)
        {
            try { return (bool)Settings.Default[key]; }
            catch { return false; }
        }

        // ==================== TEMPLATE HELPERS ====================

        private static ChequeTemplate SwapFlatToPrint(ChequeTemplate src)
        {
            // Returns a copy in which each listed position and area is rebuilt with its X and Y
            // values passed to the constructor in reverse order, with widths and heights kept. A/C
            // payee, stamp and signature positions keep the cloned values, and the source is not
            // modified.
            ChequeTemplate swapped = CloneTemplate(src);
            swapped.Date = new FieldPosition(src.Date.Y, src.Date.X);
            swapped.Payee = new FieldArea(src.Payee.Y, src.Payee.X, src.Payee.Width, src.Payee.Height);
            swapped.Words = new FieldArea(src.Words.Y, src.Words.X, src.Words.Width, src.Words.Height);
            swapped.Figures = new FieldPosition(src.Figures.Y, src.Figures.X);
            swapped.Cross = new FieldPosition(src.Cross.Y, src.Cross.X);
            swapped.CashClearing = new FieldPosition(src.CashClearing.Y, src.CashClearing.X);
            swapped.NotOver = new FieldPosition(src.NotOver.Y, src.NotOver.X);
            swapped.AdvDateDay = new FieldPosition(src.AdvDateDay.Y, src.AdvDateDay.X);
            swapped.AdvDateMonth = new FieldPosition(src.AdvDateMonth.Y, src.AdvDateMonth.X);
            swapped.AdvDateYear = new FieldPosition(src.AdvDateYear.Y, src.AdvDateYear.X);
            swapped.CounterDate = new FieldPosition(src.CounterDate.Y, src.CounterDate.X);
            swapped.CounterPayee = new FieldArea(src.CounterPayee.Y, src.CounterPayee.X, src.CounterPayee.Width, src.CounterPayee.Height);
            swapped.CounterAmount = new FieldPosition(src.CounterAmount.Y, src.CounterAmount.X);
            swapped.CounterRemarks = new FieldArea(src.CounterRemarks.Y, src.CounterRemarks.X, src.CounterRemarks.Width, src.CounterRemarks.Height);
            return swapped;
        }

        private static ChequeTemplate CloneTemplate(ChequeTemplate src)
        {
            // GetUninitializedObject makes an instance without running any constructor, then the
            // value of each public field from GetFields is copied over. Reference-type field
            // values end up shared between source and clone, and state held only in non-public
            // fields is not copied.
            var clone = (ChequeTemplate)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(ChequeTemplate));
            foreach (var f in typeof(ChequeTemplate).GetFields())
                f.SetValue(clone, f.GetValue(src));
            return clone;
        }

        private static ChequeTemplate CloneWithLegacy(ChequeTemplate src)
        {
            ChequeTemplate clone = CloneTemplate(src);
            // Each legacy position that is set replaces the matching field on the clone; unset
            // ones keep the current value.
            if (src.LegacyDate.HasValue) clone.Date = src.LegacyDate.Value;
            if (src.LegacyPayee.HasValue) clone.Payee = src.LegacyPayee.Value;
            if (src.LegacyWords.HasValue) clone.Words = src.LegacyWords.Value;
            if (src.LegacyFigures.HasValue) clone.Figures = src.LegacyFigures.Value;
            if (src.LegacyCross.HasValue) clone.Cross = src.LegacyCross.Value;
            if (src.LegacyCashClearing.HasValue) clone.CashClearing = src.LegacyCashClearing.Value;
            if (src.LegacyNotOver.HasValue) clone.NotOver = src.LegacyNotOver.Value;
            if (src.LegacyAdvDateDay.HasValue) clone.AdvDateDay = src.LegacyAdvDateDay.Value;
            if (src.LegacyAdvDateMonth.HasValue) clone.AdvDateMonth = src.LegacyAdvDateMonth.Value;
            if (src.LegacyAdvDateYear.HasValue) clone.AdvDateYear = src.LegacyAdvDateYear.Value;
            if (src.LegacyACPayeeRotated.HasValue) clone.ACPayeeRotated = src.LegacyACPayeeRotated.Value;
            if (src.LegacyACPayeeStraight.HasValue) clone.ACPayeeStraight = src.LegacyACPayeeStraight.Value;
            if (src.LegacyStampBase.HasValue) clone.StampBase = src.LegacyStampBase.Value;
            if (src.LegacySignatureBase.HasValue) clone.SignatureBase = src.LegacySignatureBase.Value;
            return clone;
        }
    }
}
