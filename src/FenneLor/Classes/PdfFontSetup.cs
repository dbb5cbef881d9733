using PdfSharp.Fonts;
using PdfSharp.Snippets.Font;

namespace FenneLor.Classes
{
    /// <summary>
    /// PDFsharp (Core build) finds no font until a font resolver is set; the program sets one
    /// when it starts.
    /// </summary>
    internal static class PdfFontSetup
    {
        public static void EnsureFontResolver()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FailsafeFontResolver();
        }
    }
}
