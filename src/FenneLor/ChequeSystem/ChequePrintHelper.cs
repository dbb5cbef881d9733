using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using FenneLor.Properties;

namespace FenneLor.ChequeSystem
{
    /// <summary>
    /// Draws the selected stamp and signature images on the cheque page.
    /// </summary>
    internal static class ChequePrintHelper
    {
        public static void DrawStamp(PrintPageEventArgs e, float resX, float resY, int baseX, int baseY,
            string settingsKeyX, string settingsKeyY, bool useBankXY, string bankKeyX, string bankKeyY)
        {
            DrawImage(e, Settings.Default.SelectedStamp, resX, resY, baseX, baseY,
                settingsKeyX, settingsKeyY, useBankXY, bankKeyX, bankKeyY);
        }

        public static void DrawSignature(PrintPageEventArgs e, float resX, float resY, int baseX, int baseY,
            string settingsKeyX, string settingsKeyY, bool useBankXY, string bankKeyX, string bankKeyY)
        {
            DrawImage(e, Settings.Default.SelectedSign, resX, resY, baseX, baseY,
                settingsKeyX, settingsKeyY, useBankXY, bankKeyX, bankKeyY);
        }

        /// <summary>
        /// Draws the image file at base + the saved offset (plus the bank's own X/Y when asked),
        /// in the page unit the renderer has set (mm), at resX x resY dots per inch, upright: a rotation
        /// left by an earlier step (A/C payee, cash cross) is cleared first.
        /// Nothing is drawn when no image is chosen or the file is gone.
        /// </summary>
        private static void DrawImage(PrintPageEventArgs e, string path, float resX, float resY, int baseX, int baseY,
            string settingsKeyX, string settingsKeyY, bool useBankXY, string bankKeyX, string bankKeyY)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;

            int x = baseX + (int)Settings.Default[settingsKeyX];
            int y = baseY + (int)Settings.Default[settingsKeyY];
            if (useBankXY)
            {
                x += (int)Settings.Default[bankKeyX];
                y += (int)Settings.Default[bankKeyY];
            }

            using (Bitmap image = new Bitmap(path))
            {
                image.SetResolution(resX, resY);
                e.Graphics.ResetTransform();
                e.Graphics.DrawImage(image, x, y);
            }
        }
    }
}
