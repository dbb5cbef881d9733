using System;
using System.Windows.Forms;
using FenneLor.Classes;

namespace FenneLor
{
    static class Program
    {
        /// <summary>
        /// Brings the database up to date and checks the licence; the main window opens only for
        /// a valid licence, any other result is shown and the program ends.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            PdfFontSetup.EnsureFontResolver();

            LicenseValidationResult result = LicenseManager.PerformFullBackgroundValidationAsync().GetAwaiter().GetResult();
            if (result == LicenseValidationResult.Valid)
            {
                Application.Run(new MainForm());
            }
            else
            {
                MessageBox.Show("License check result: " + result + ". The program will now close.", "License",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
