using System;
using System.IO;
using System.Threading.Tasks;
using FenneLor.Classes;
using FenneLor.Properties;
using Xunit;

// The tests share the working directory (the database is a relative file) and the settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenneLor.Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// Starts as the program does, in a fresh empty data folder (the new working directory)
        /// with default settings and the PDF font resolver set: runs the start-up validation,
        /// which also builds the database, and returns its answer.
        /// </summary>
        public static Task<LicenseValidationResult> StartInNewDataFolderAsync()
        {
            string folder = Path.Combine(Path.GetTempPath(), "FenneLorTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            Settings.Default.Reset();
            PdfFontSetup.EnsureFontResolver();
            return LicenseManager.PerformFullBackgroundValidationAsync();
        }
    }
}
