using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;

namespace FenneLor.PayOrders
{
    /// <summary>
    /// Generates Meezan Bank Remittance Application Form PDF
    /// </summary>
    public static class MeezanRemittanceDocument
    {
        // Form template path
        private static readonly string TemplatePath = Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory, 
            "PayOrderForms", 
            "Remittance_Application_Form_MZ.pdf"
        );

        // Font settings for form filling - smaller size for compact fonts on form
        private static readonly string FontName = "Arial";
        /// <summary>
        /// These sizes control the fonts used for each kind of field. Long text is never wrapped or
        /// clipped, so larger sizes can run into the next box.
        /// </summary>
        private static readonly double FontSize = 9;
        private static readonly double FontSizeSmall = 8;
        private static readonly double FontSizeLarge = 10;

        // Checkbox character
        private static readonly string CheckMark = "X";

        public static void Generate(PayOrderProfile data, string outputPath)
        {
            // The check runs before the file is opened so the user gets a message naming the
            // expected folder. The path is fixed relative to the application directory.
            if (!File.Exists(TemplatePath))
            {
                throw new FileNotFoundException(
                    $"Meezan Bank form template not found at: {TemplatePath}\n\n" +
                    $"Please copy 'Remittance_Application_Form_MZ.pdf' to the PayOrderForms folder.");
            }

            // Open existing PDF form; disposed when Generate ends, also when it throws
            using PdfDocument document = PdfReader.Open(TemplatePath, PdfDocumentOpenMode.Modify);
            // Only the first page is filled, and every position below assumes this template's page
            // layout.
            PdfPage page = document.Pages[0];
            // Drawing adds to the existing page content, so text lands over the printed form
            // rather than into form fields.
            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Font styles
            XFont fontNormal = new XFont(FontName, FontSize);
            XFont fontSmall = new XFont(FontName, FontSizeSmall);
            XFont fontLarge = new XFont(FontName, FontSizeLarge);
            XFont fontBold = new XFont(FontName, FontSize, XFontStyleEx.Bold);
            // The tick uses a fixed 11 pt bold, separate from the size constants above.
            XFont fontCheckmark = new XFont(FontName, 11, XFontStyleEx.Bold);
            XBrush brush = XBrushes.Black;

            // ============================================================
            // FORM FIELDS - Based on Meezan Bank Remittance Application Form
            // ============================================================
            // 
            // COORDINATE SYSTEM:
            // X = 0 (left edge) to ~597 (right edge)
            // Y = 0 (TOP edge) to ~848 (BOTTOM edge)  <-- Y is measured from TOP!
            // 
            // To adjust vertical position: increase Y to move DOWN, decrease to move UP
            // To adjust horizontal position: increase X to move RIGHT, decrease to move LEFT
            // ============================================================

            // 1. DATE
            if (!string.IsNullOrEmpty(data.FormDate))
                gfx.DrawString(data.FormDate, fontNormal, brush, 78, 79);

            // 2. BRANCH NAME/CODE
            if (!string.IsNullOrEmpty(data.BranchNameCode))
                gfx.DrawString(data.BranchNameCode, fontNormal, brush, 305, 79);

            // 3. TRANSACTION DETAILS - Transaction Mode checkboxes
            double tx1ModeY = 171;  // First row Y - increase to move DOWN
            double tx2ModeY = 182;  // Second row Y - increase to move DOWN
            
            // The mode is matched exactly and with case, so "po" or any value not listed gets no
            // tick and no error. FDD and Other share the second row, reusing the X of PO and FTT.
            switch (data.TransactionMode)
            {
                case "PO":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 123, tx1ModeY);
                    break;
                case "RTGS":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 255, tx1ModeY);
                    break;
                case "FTT":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 342, tx1ModeY);
                    break;
                case "FDD":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 123, tx2ModeY);
                    break;
                case "Other":
                
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 342, tx2ModeY);
                    break;
            }
            // The free text is drawn only when the mode is "Other". Text left in
            // TransactionModeOther from an earlier choice is ignored.
            if (data.TransactionMode == "Other" && !string.IsNullOrEmpty(data.TransactionModeOther))
                gfx.DrawString(data.TransactionModeOther, fontSmall, brush, 395, 183);

            // 4. TRANSACTION DETAILS - Remitting Currency checkboxes
            double tx3CurrencyY = 202;  // Remitting currency row Y
            // The currency is compared exactly and with case. An unlisted code, such as "SAR" or
            // "usd", leaves every box blank unless it is stored as "Other" with its text in
            // RemittingCurrencyOther.
            switch (data.RemittingCurrency)
            {
                case "PKR":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 123, tx3CurrencyY);
                    break;
                case "USD":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 167, tx3CurrencyY);
                    break;
                case "GBP":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 213, tx3CurrencyY);
                    break;
                case "EUR":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 255, tx3CurrencyY);
                    break;
                case "AED":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 299, tx3CurrencyY);
                    break;
                case "CAD":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 342, tx3CurrencyY);
                    break;
                case "JPY":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 387, tx3CurrencyY);
                    break;
                case "AUD":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 430, tx3CurrencyY);
                    break;
                case "Other":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 478, tx3CurrencyY);
                    break;
            }
            if (data.RemittingCurrency == "Other" && !string.IsNullOrEmpty(data.RemittingCurrencyOther))
                gfx.DrawString(data.RemittingCurrencyOther, fontSmall, brush, 498, 203);

            // 5. TRANSACTION AMOUNTS
            if (!string.IsNullOrEmpty(data.AmountInFigures))
                gfx.DrawString(data.AmountInFigures, fontLarge, brush, 140, 221);
            if (!string.IsNullOrEmpty(data.AmountInWords))
                gfx.DrawString(data.AmountInWords, fontNormal, brush, 140, 237);

            // 6. PURPOSE OF REMITTANCE checkboxes
            double purpose1Y = 253;  // First row of purpose checkboxes
            double purpose2Y = 268;  // Second row of purpose checkboxes
            // The constructor defaults this to an empty string, so no purpose box is ticked unless
            // one of these four exact values is set.
            switch (data.PurposeOfRemittance)
            {
                case "Education":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 123, purpose1Y);
                    break;
                case "FamilySupport":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 213, purpose1Y);
                    break;
                case "Medical":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 386, purpose1Y);
                    break;
                case "Other":
                    gfx.DrawString(CheckMark, fontCheckmark, brush, 123, purpose2Y);
                    break;
            }
            // The purpose text is drawn at Y = 266, close to purpose2Y, so it sits on the same row
            // as the Other tick.
            if (data.PurposeOfRemittance == "Other" && !string.IsNullOrEmpty(data.PurposeOther))
                gfx.DrawString(data.PurposeOther, fontSmall, brush, 214, 266);

            // 7. BENEFICIARY INFORMATION
            if (!string.IsNullOrEmpty(data.BeneficiaryName))
                gfx.DrawString(data.BeneficiaryName, fontNormal, brush, 55, 304);
            if (!string.IsNullOrEmpty(data.BeneficiaryContact))
                gfx.DrawString(data.BeneficiaryContact, fontSmall, brush, 492, 304);
            if (!string.IsNullOrEmpty(data.BeneficiaryAddress))
                gfx.DrawString(data.BeneficiaryAddress, fontSmall, brush, 58, 319);
            if (!string.IsNullOrEmpty(data.BeneficiaryCity))
                gfx.DrawString(data.BeneficiaryCity, fontSmall, brush, 345, 319);
            if (!string.IsNullOrEmpty(data.BeneficiaryCountry))
                gfx.DrawString(data.BeneficiaryCountry, fontSmall, brush, 477, 319);
            if (!string.IsNullOrEmpty(data.BeneficiaryIdNumber))
                gfx.DrawString(data.BeneficiaryIdNumber, fontNormal, brush, 199, 334);
            if (!string.IsNullOrEmpty(data.BeneficiaryNtnRegistration))
                gfx.DrawString(data.BeneficiaryNtnRegistration, fontNormal, brush, 190, 349);

            // 8. BENEFICIARY ACCOUNT / BENEFICIARY BANK
            if (!string.IsNullOrEmpty(data.BeneficiaryAccountIban))
                gfx.DrawString(data.BeneficiaryAccountIban, fontNormal, brush, 116, 382);
            if (!string.IsNullOrEmpty(data.BeneficiaryBankNameAddress))
                gfx.DrawString(data.BeneficiaryBankNameAddress, fontSmall, brush, 140, 397);
            if (!string.IsNullOrEmpty(data.BeneficiaryBankCity))
                gfx.DrawString(data.BeneficiaryBankCity, fontSmall, brush, 342, 397);
            if (!string.IsNullOrEmpty(data.BeneficiaryBankCountry))
                gfx.DrawString(data.BeneficiaryBankCountry, fontSmall, brush, 487, 397);
            if (!string.IsNullOrEmpty(data.BeneficiarySwiftCode))
                gfx.DrawString(data.BeneficiarySwiftCode, fontNormal, brush, 85, 412);
            if (!string.IsNullOrEmpty(data.BeneficiarySortBsb))
                gfx.DrawString(data.BeneficiarySortBsb, fontSmall, brush, 500, 412);
            if (!string.IsNullOrEmpty(data.BeneficiaryNationality))
                gfx.DrawString(data.BeneficiaryNationality, fontSmall, brush, 70, 427);
            if (!string.IsNullOrEmpty(data.BeneficiaryDob))
                gfx.DrawString(data.BeneficiaryDob, fontSmall, brush, 227, 427);
            if (!string.IsNullOrEmpty(data.BeneficiaryRelationship))
                gfx.DrawString(data.BeneficiaryRelationship, fontSmall, brush, 424, 427);

            // 9. INTERMEDIARY BANK (if applicable)
            if (!string.IsNullOrEmpty(data.IntermediaryBankNameAddress))
                gfx.DrawString(data.IntermediaryBankNameAddress, fontSmall, brush, 140, 462);
            if (!string.IsNullOrEmpty(data.IntermediaryBankCity))
                gfx.DrawString(data.IntermediaryBankCity, fontSmall, brush, 342, 462);
            if (!string.IsNullOrEmpty(data.IntermediaryBankCountry))
                gfx.DrawString(data.IntermediaryBankCountry, fontSmall, brush, 487, 462);
            if (!string.IsNullOrEmpty(data.IntermediarySwiftCode))
                gfx.DrawString(data.IntermediarySwiftCode, fontNormal, brush, 85, 477);
            if (!string.IsNullOrEmpty(data.IntermediarySortBsb))
                gfx.DrawString(data.IntermediarySortBsb, fontSmall, brush, 500, 477);

            // 10. APPLICANT INFORMATION - Meezan Bank Account
            if (!string.IsNullOrEmpty(data.AccountTitle))
                gfx.DrawString(data.AccountTitle, fontNormal, brush, 92, 518);
            if (!string.IsNullOrEmpty(data.AccountCurrency))
                gfx.DrawString(data.AccountCurrency, fontSmall, brush, 500, 518);

            // Draw account number as INDIVIDUAL DIGITS for clean, separated appearance
            // Separators ("-") are removed; up to 14 digits are drawn
            // DIGIT_START_X: X position where the first digit begins
            // DIGIT_SPACING: Space between each digit
            // GROUP_GAP: Extra gap added to every digit after the first 4

            double DIGIT_START_X = 141.0;    // X position of first digit (left margin of account field)
            // Changing the spacing moves every later box. With 14 boxes the last one starts at 141
            // + 13 * 11.5 + 4.5 = 295, which must stay clear of the cheque number at X = 390.
            double DIGIT_SPACING = 11.5;     // Space between digits (reduced for compact fit)
            double GROUP_GAP = 4.5;          // Additional gap after the first group
            // This is the same row as the cheque number and cheque date drawn below.
            double ACCOUNT_Y = 534;           // Y position of the account row

            if (!string.IsNullOrEmpty(data.AccountNumber))
            {
                // Dashes are removed before the boxes are counted, and PadRight(14) fills short
                // numbers with spaces so the loop below can skip them. For example,
                // "0101-0123456789" becomes "01010123456789", 14 characters.
                string accountDigits = data.AccountNumber.Replace("-", "").PadRight(14);
                
                // Only the first 14 characters are drawn, so longer numbers are cut silently. Any
                // character is drawn as is, so letters or spaces inside the number also land in
                // boxes. A space keeps its box empty and the next character still moves right.
                for (int i = 0; i < Math.Min(accountDigits.Length, 14); i++)
                {
                    // Blank positions are left empty
                    if (accountDigits[i] == ' ')
                        continue;

                    // Each box sits one DIGIT_SPACING to the right of the last, starting at
                    // DIGIT_START_X. Digit 0 is at 141.0, digit 3 at 141 + 3 * 11.5 = 175.5, and
                    // digit 4 at 141 + 46 + 4.5 = 191.5.
                    double currentX = DIGIT_START_X + i * DIGIT_SPACING;
                    // The gap is added once to every index from 4 on, not again per group. This
                    // splits the row into a group of 4 and a group of 10, so it has to match the
                    // form's printed boxes.
                    if (i >= 4)
                    {
                        currentX += GROUP_GAP;
                    }
                    
                    // Draw individual digit
                    gfx.DrawString(accountDigits[i].ToString(), fontNormal, brush, currentX, ACCOUNT_Y);
                }
            }

            // ChequeNumber - Y=534, X=390
            if (!string.IsNullOrEmpty(data.ChequeNumber))
                gfx.DrawString(data.ChequeNumber, fontNormal, brush, 390, ACCOUNT_Y);
            // ChequeDated - Y=534, X=495
            if (!string.IsNullOrEmpty(data.ChequeDated))
                gfx.DrawString(data.ChequeDated, fontNormal, brush, 495, ACCOUNT_Y);

            // 16. AUTHORIZED PERSON - Applicant Signature
            if (!string.IsNullOrEmpty(data.AuthorizedPersonName))
                gfx.DrawString(data.AuthorizedPersonName, fontNormal, brush, 105, 651);
            if (!string.IsNullOrEmpty(data.AuthorizedPersonCnic))
                gfx.DrawString(data.AuthorizedPersonCnic, fontNormal, brush, 126, 666);

            // The graphics object is disposed before saving so its drawing is written into the
            // page.
            gfx.Dispose();
            // The filled copy is written to outputPath, and the template on disk is left
            // unchanged.
            document.Save(outputPath);
            document.Close();
        }

        /// <summary>
        /// This exposes the same path that Generate checks, so callers can report or test for the
        /// template before generating.
        /// </summary>
        public static string GetTemplatePath()
        {
            return TemplatePath;
        }
    }
}
