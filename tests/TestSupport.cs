using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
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

        /// <summary>
        /// Runs the action while a WinForms timer closes each modal form it opens (message boxes
        /// and ShowDialog block under Mono); returns the captions of those closed, in order.
        /// </summary>
        public static List<string> CloseDialogsDuring(Action action)
        {
            var captions = new List<string>();
            using (var closer = new Timer { Interval = 50 })
            {
                closer.Tick += (s, e) =>
                {
                    Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (modal != null) { captions.Add(modal.Text); modal.Close(); }
                };
                closer.Start();
                action();
            }
            return captions;
        }
    }
}
