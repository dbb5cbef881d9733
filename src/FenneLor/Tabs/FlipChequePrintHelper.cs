/*
 * Prints four text lines onto a cheque page at a position chosen per bank, measured in
 * millimetres. PrintFlipCheque looks up the FlipBankConfig at the given bank index and adds the
 * saved per-bank Flip X/Y offsets to that bank's base offsets. It then draws the lines one
 * LineSpacing apart into the Graphics of the PrintPageEventArgs it is given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor.Tabs
{
    /// <summary>
    /// Has no instance state; the only member callable from outside is the static PrintFlipCheque.
    /// </summary>
    public class FlipChequePrintHelper
    {
        // Per-bank flip settings: the settings prefix under which the Flip X/Y offsets are
        // saved, the base offsets added to them, and the spacing between printed lines.
        private sealed class FlipBankConfig
        {
            public string SettingsPrefix { get; }
            public int BaseOffsetX { get; }
            public int BaseOffsetY { get; }
            public int LineSpacing { get; }

            public FlipBankConfig(string settingsPrefix, int baseOffsetX, int baseOffsetY, int lineSpacing)
            {
                SettingsPrefix = settingsPrefix;
                BaseOffsetX = baseOffsetX;
                BaseOffsetY = baseOffsetY;
                LineSpacing = lineSpacing;
            }
        }

        // Index-aligned to the selected bank index passed to PrintFlipCheque.
        private static readonly List<FlipBankConfig> BankConfigs = new List<FlipBankConfig>
        {
            new FlipBankConfig("MZ",     135, 105, 5),
            new FlipBankConfig("BAHL",   148,  98, 5),
            new FlipBankConfig("HMB",    148,  99, 5),
            new FlipBankConfig("AKBL",   149, 100, 5),
            new FlipBankConfig("UBL",    148, 103, 5),
            new FlipBankConfig("FBL",    148, 103, 5),
            new FlipBankConfig("HBL",    148, 103, 5),
            new FlipBankConfig("SCB",    148, 103, 5),
            new FlipBankConfig("MCB",    148, 103, 5),
            new FlipBankConfig("SBL",    148, 103, 5),
            new FlipBankConfig("SONERI", 148, 103, 5),
            new FlipBankConfig("BI",     148, 103, 5),
            new FlipBankConfig("FBLSOL", 148, 103, 5),
            new FlipBankConfig("BAFL",   148, 103, 5),
            new FlipBankConfig("DIB",    148, 103, 5),
            new FlipBankConfig("HBLF",   148, 103, 5),
            new FlipBankConfig("ABL",    148, 103, 5),
            new FlipBankConfig("JS",     148, 103, 5),
            new FlipBankConfig("SILK",   148, 103, 5),
            new FlipBankConfig("BOP",    148, 103, 5),
            new FlipBankConfig("SINDH",  148, 103, 5),
            new FlipBankConfig("NBP",    148, 103, 5),
            new FlipBankConfig("ABPL",   148, 103, 5),
            new FlipBankConfig("TMB",    135, 105, 5),
            new FlipBankConfig("TTG",    135, 105, 5),
        };

        public static void PrintFlipCheque(System.Drawing.Printing.PrintPageEventArgs e, int selectedBankIndex, string line1, string line2, string line3, string line4)
        {
            // An index outside the list draws nothing and shows no message, leaving that page
            // blank.
            if (selectedBankIndex < 0 || selectedBankIndex >= BankConfigs.Count)
                return;

            FlipBankConfig config = BankConfigs[selectedBankIndex];

            int xoffset = 0;
            int yoffset = 0;
            try
            {
                // Settings are looked up by name, so prefix "HBL" reads HBL_Flip_X and HBL_Flip_Y.
                // A missing setting or a non-int value throws, and the catch keeps whatever was
                // read before the throw, so a good X with a bad Y gives that X and a Y of 0.
                xoffset = (int)Settings.Default[config.SettingsPrefix + "_Flip_X"];
                yoffset = (int)Settings.Default[config.SettingsPrefix + "_Flip_Y"];
            }
            catch
            {
                // Fall back to base-only positioning if the per-bank flip offsets aren't available.
            }

            // The using block disposes the font after the four lines are drawn, even when drawing
            // fails.
            using (Font printFont = new Font("CourierPs", 10))
            {
                try
                {
                    // ResetTransform clears any transform left on the page Graphics, and
                    // Millimeter makes every coordinate below, offsets and spacing included, a
                    // millimetre value.
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;

                    // For HBL the base is (148, 103); with saved offsets X 2 and Y -3 the text
                    // starts at (150, 100), and with spacing 5 the four lines sit at y = 100, 105,
                    // 110 and 115.
                    var finalX = xoffset + config.BaseOffsetX;
                    var finalY = yoffset + config.BaseOffsetY;
                    var spacing = config.LineSpacing;

                    // Each line gets a layout rectangle of the same size, moved down by one
                    // spacing per line, so text wider than the rectangle wraps inside it.
                    e.Graphics.DrawString(line1, printFont, Brushes.Black, new Rectangle(finalX, finalY, 395, 695));
                    e.Graphics.DrawString(line2, printFont, Brushes.Black, new Rectangle(finalX, finalY + spacing, 395, 695));
                    e.Graphics.DrawString(line3, printFont, Brushes.Black, new Rectangle(finalX, finalY + (spacing * 2), 395, 695));
                    e.Graphics.DrawString(line4, printFont, Brushes.Black, new Rectangle(finalX, finalY + (spacing * 3), 395, 695));
                }
                catch (Exception ex)
                {
                    // A drawing error is shown in a message box and not rethrown, so the print job
                    // itself carries on.
                    MessageBox.Show(ex.Message.ToString());
                }
            }
        }
    }
}
