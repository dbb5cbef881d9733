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
// One test thread (with xunit.runner.json): Mono's WinForms runs the continuations of forms'
// awaits on the thread that used WinForms first, so every test runs on that one thread.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly, MaxParallelThreads = 1)]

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
            // Mono resets only values already loaded, so one is read first.
            _ = Settings.Default.IsFirstRun;
            Settings.Default.Reset();
            PdfFontSetup.EnsureFontResolver();
            return Task.FromResult(Validate());
        }

        /// <summary>
        /// The start-up validation, waited for off the test's thread so the test goes on on its
        /// own thread, the one that pumps the forms' messages.
        /// </summary>
        public static LicenseValidationResult Validate() =>
            Task.Run(LicenseManager.PerformFullBackgroundValidationAsync).GetAwaiter().GetResult();

        /// <summary>
        /// Runs action while a timer answers each window opened modally (message boxes, dialogs;
        /// they block under Mono): a file dialog gets fileName and Open, any other window the
        /// button labelled press, or is closed. Returns the answered windows' captions.
        /// </summary>
        public static List<string> AnswerDialogs(Action action, string press = null, string fileName = null)
        {
            var captions = new List<string>();
            var answered = new HashSet<Form>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                    {
                        captions.Add(dialog.Text);
                        dialog.BeginInvoke((Action)(() => Answer(dialog, press, fileName)));
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }

        private static void Answer(Form dialog, string press, string fileName)
        {
            // Mono's file dialog has its file name box beside the label "File name:".
            Control label = dialog.Controls.Cast<Control>().FirstOrDefault(c => c is Label && c.Text == "File name:");
            Control nameBox = dialog.Controls.Cast<Control>().FirstOrDefault(c => label != null && c.GetType() == typeof(ComboBox) && Math.Abs(c.Top - label.Top) < 15);
            Button button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == press);
            if (nameBox != null)
            {
                nameBox.Text = fileName;
                dialog.AcceptButton.PerformClick();
            }
            else if (button != null) button.PerformClick();
            else dialog.Close();
        }
    }
}
