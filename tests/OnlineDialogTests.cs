/*
 * Opens each online dialog against a local HTTP and SMTP server started per test on free loopback
 * ports, with the settings redirected to it. Each test checks what the server received, what the
 * dialog shows and which message boxes it raised. The server writes every exchange into received,
 * and captions from clicks and waits build up in messageBoxes through Click and PumpUntil. The
 * rate tab helpers get an HttpClient over ServedPrices in place of the network, and the update and
 * prayer tests reach their hosts through a proxy on a local port. Dispose stops the server after
 * each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenneLor.Properties;
using FenneLor.Tabs;
using Servers;
using Xunit;

namespace FenneLor.Tests
{
    // The help and online dialogs, each doing its job against the stand-in servers started here on
    // 127.0.0.1 (their settings pointed at it), and refusing what they refuse.
    public class OnlineDialogTests : IDisposable
    {
        /// <summary>
        /// Log shared with the server; the assertions search it for the "SMS " and "MAIL " lines it
        /// writes.
        /// </summary>
        private readonly StringWriter received = new StringWriter();
        private readonly StandInServer server;
        private readonly string downloadUrl;
        /// <summary>
        /// Captions of every message box closed during Click or PumpUntil, in the order they
        /// opened.
        /// </summary>
        private readonly List<string> messageBoxes = new List<string>();

        public OnlineDialogTests()
        {
            // Two free loopback ports, one for HTTP and one for SMTP; the server answers the
            // download address with the file written here.
            int httpPort = FreePort();
            downloadUrl = "http://127.0.0.1:" + httpPort + "/files/FenneLorSetup.exe";
            string served = Path.Combine(Path.GetTempPath(), "served-setup.bin");
            File.WriteAllText(served, "the new version");
            // Rates are per one USD: 1 USD, 0.8 EUR, 280 PKR.
            server = new StandInServer(httpPort, FreePort(), "2.0.0.0", downloadUrl, served,
                new Dictionary<string, decimal> { { "USD", 1m }, { "EUR", 0.8m }, { "PKR", 280m } }, received);
            server.Start();
            // The settings are pointed at the local server before any dialog is created, so each
            // dialog reads these addresses.
            Settings.Default.SmsApiUrl = "http://127.0.0.1:" + httpPort + "/sms";
            Settings.Default.CurrencyRatesUrl = "http://127.0.0.1:" + httpPort + "/rates";
            Settings.Default.FeedbackSmtpHost = "127.0.0.1";
            Settings.Default.FeedbackSmtpPort = server.SmtpPort;
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void SmsForm_PostsTheChequeToTheGateway_AndShowsItsAnswer()
        {
            // The SMS text is built from these static fields of the main window, as the expected
            // message below shows.
            MainForm.BankName = "Meezan Bank Ltd.";
            MainForm.ChequeNo = "100234";
            MainForm.ChequeDate = "12/03/2025";
            MainForm.Payee = "Ali Traders";
            using (SMSFORM form = new SMSFORM())
            {
                form.Show();
                Get<TextBox>(form, "txtNumber").Text = "03001234567";
                Click(form, "btnSend");

                Assert.Equal("OK: message 1 sent to 03001234567", Get<System.Windows.Forms.Label>(form, "lblAnswer").Text);
            }
            Assert.Contains("SMS email=" + Settings.Default.SmsEmail + " key=" + Settings.Default.SmsKey +
                " mask=" + Settings.Default.SmsMask + " to=03001234567 message=Cheque No. 100234 of Meezan Bank Ltd." +
                " dated 12/03/2025 has been issued to Ali Traders.", received.ToString());
        }

        [Fact]
        public void Feedback_MailsNameEmailAndMessage()
        {
            using (Feedback form = new Feedback())
            {
                form.Show();
                Get<TextBox>(form, "txtName").Text = "Sara Khan";
                Get<TextBox>(form, "txtEmail").Text = "sara@example.org";
                Get<TextBox>(form, "txtMessage").Text = "Please add my bank.";
                Click(form, "btnSend");
            }
            string mail = received.ToString();
            // The mail goes from and to the same configured recipient; the sender's address
            // appears only in the body.
            Assert.Contains("MAIL from <" + Settings.Default.FeedbackRecipient + "> to <" + Settings.Default.FeedbackRecipient + ">", mail);
            Assert.Contains("Subject: Feedback from Sara Khan", mail);
            // The body is name, e-mail, a blank line and then the message, joined with the
            // platform's newline.
            Assert.Contains(string.Join(Environment.NewLine, "Name: Sara Khan", "E-mail: sara@example.org", "", "Please add my bank."), mail);
            Assert.Equal(new[] { "Feedback" }, messageBoxes);
        }

        [Fact]
        public void CurrencyConverter_ConvertsAtTheServedRates()
        {
            using (CurrencyConverterForm form = new CurrencyConverterForm())
            {
                form.Show();
                // The convert button stays disabled until the rates arrive, so the test waits for
                // it first.
                PumpUntil(() => Get<Button>(form, "btnConvert").Enabled);
                Get<TextBox>(form, "txtAmount").Text = "100";
                Get<ComboBox>(form, "cmbFrom").SelectedItem = "EUR";
                Get<ComboBox>(form, "cmbTo").SelectedItem = "PKR";
                Click(form, "btnConvert");

                // 100 EUR at 0.8 per USD is 125 USD, and 125 × 280 is 35,000 PKR.
                Assert.Equal("100 EUR = 35,000 PKR", Get<System.Windows.Forms.Label>(form, "lblResult").Text);
            }
        }

        [Fact]
        public void Download_SavesTheServedFile_ThenStartsIt()
        {
            string saved = Path.Combine(Path.GetTempPath(), "FenneLorSetup.exe");
            // Removed first, so an old copy cannot make the content check pass.
            File.Delete(saved);
            Download form = new Download(downloadUrl);
            form.Show();
            // The form closes itself when done, so waiting for its disposal covers the download
            // and the start attempt.
            PumpUntil(() => form.IsDisposed);

            Assert.Equal("the new version", File.ReadAllText(saved));
            // The served bytes are no program, so under Mono the start fails and says so.
            Assert.Equal(new[] { "Download" }, messageBoxes);
        }

        [Fact]
        public void UpdateCheck_OffersOnlyANewerVersion()
        {
            // The check's own address reaches the stand-in through the proxy, as http_proxy does.
            IWebProxy before = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.HttpPort);
            var older = new StandInServer(FreePort(), FreePort(), "1.0.0.0", downloadUrl, null, null, received);
            older.Start();
            try
            {
                MainForm form = new MainForm();
                // Marks the backup as done so the click skips the backup prompt and goes straight
                // to the check.
                typeof(MainForm).GetField("backupCompleted", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
                var check = (ToolStripMenuItem)typeof(MainForm).GetField("checkForUpdateToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // "No" declines the offer, so no download starts.
                Assert.Equal(new[] { "New Version Available" }, TestSupport.AnswerDialogs(() => check.PerformClick(), "No"));

                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + older.HttpPort);
                Assert.Equal(new[] { "Up-to-Date!" }, TestSupport.AnswerDialogs(() => check.PerformClick()));
            }
            finally
            {
                // Runs even when an assertion fails, so the second server stops and later tests
                // get the original proxy back.
                older.Stop();
                WebRequest.DefaultWebProxy = before;
            }
        }

        [Fact]
        public void Refusals_EmptyNumber_EmptyMessage_RatesUnreachable()
        {
            using (SMSFORM sms = new SMSFORM())
            {
                sms.Show();
                // A number of only spaces is refused: no answer text appears, only a "Send SMS"
                // box.
                Get<TextBox>(sms, "txtNumber").Text = "  ";
                Click(sms, "btnSend");
                Assert.Equal("", Get<System.Windows.Forms.Label>(sms, "lblAnswer").Text);
            }
            using (Feedback feedback = new Feedback())
            {
                feedback.Show();
                Get<TextBox>(feedback, "txtName").Text = "Sara Khan";
                // A name without a message is refused with a "Feedback" box and sends no mail.
                Click(feedback, "btnSend");
            }
            // Nothing listens on a fresh free port, so the rate request fails, the converter shows
            // its unavailable text and conversion stays disabled.
            Settings.Default.CurrencyRatesUrl = "http://127.0.0.1:" + FreePort() + "/rates";
            using (CurrencyConverterForm converter = new CurrencyConverterForm())
            {
                converter.Show();
                PumpUntil(() => Get<System.Windows.Forms.Label>(converter, "lblResult").Text == "Rates are not available.");
                Assert.False(Get<Button>(converter, "btnConvert").Enabled);
            }

            Assert.Equal(new[] { "Send SMS", "Feedback", "Currency Converter" }, messageBoxes);
            // Neither refusal reached the server: its log holds no SMS request and no mail.
            Assert.DoesNotContain("SMS ", received.ToString());
            Assert.DoesNotContain("MAIL ", received.ToString());
        }

        [Fact]
        public void ReleaseNotesAndAbout_ShowTheShippedNotesAndTheAssemblyAttributes()
        {
            using (ReleaseNotes notes = new ReleaseNotes())
            {
                notes.Show();
                // The notes box shows the shipped file from the application folder verbatim.
                Assert.Equal(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReleaseNotes.txt")),
                    Get<TextBox>(notes, "txtNotes").Text);
            }
            using (AboutBox1 about = new AboutBox1())
            {
                about.Show();
                Assert.Equal("FenneLor", Get<System.Windows.Forms.Label>(about, "lblProduct").Text);
                Assert.Equal("Version " + typeof(AboutBox1).Assembly.GetName().Version, Get<System.Windows.Forms.Label>(about, "lblVersion").Text);
                Assert.StartsWith("Copyright", Get<System.Windows.Forms.Label>(about, "lblCopyright").Text);
                Assert.StartsWith("Prints bank cheques", Get<TextBox>(about, "txtDescription").Text);
            }
        }

        // The exchanges' prices are dot-separated whatever the machine's regional settings.
        [Fact]
        public void P2PRates_ReadTheServedPricesUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // In de-DE the comma is the decimal separator and the dot groups thousands, so
                // reading "280.50" by the culture's rules would give 28050. The grid's values are
                // formatted in this culture, hence the commas.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var crypto = new CryptoTabHelper();
                var cryptoGrid = new DataGridView();
                // The helper builds its own controls inside the tab page, including the fetch
                // button and a second grid, which are found there after Initialize.
                crypto.Initialize(new HttpClient(new ServedPrices()), new TabPage(), new Button(), new ComboBox(),
                    cryptoGrid, new System.Windows.Forms.Label(), new System.Windows.Forms.Label());
                Button fetch = crypto.TabPage.Controls.OfType<Button>().Single(b => b.Text == "Fetch Rates");
                fetch.PerformClick();
                PumpUntil(() => fetch.Enabled);
                // The grid that was not passed in holds the exchange rows.
                DataGridView p2p = crypto.TabPage.Controls.OfType<DataGridView>().Single(g => g != cryptoGrid);

                // 281,00 is the mean of the first exchange's two served prices, 280.50 and 281.50,
                // and 279,25 is the second exchange's single price.
                Assert.Equal(new[] { "Binance 281,00 281,00 0,00", "Bybit 279,25 279,25 0,00" }, Rows(p2p, 4));

                var rates = new P2PRatesTabHelper();
                var refresh = new Button();
                var grid = new DataGridView();
                rates.Initialize(new HttpClient(new ServedPrices()), new TabPage(), refresh, grid, new System.Windows.Forms.Label(),
                    new System.Windows.Forms.Label(), new System.Windows.Forms.Label(), new System.Windows.Forms.Label());
                refresh.PerformClick();
                PumpUntil(() => refresh.Enabled);

                // Only the first two rows are compared; the grid here has a fifth status column.
                Assert.Equal(new[] { "Binance 281,00 281,00 0,00 OK", "Bybit 279,25 279,25 0,00 OK" }, Rows(grid, 5).Take(2));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void P2PRates_TabReselectedDuringTheFirstFetch_StartsNoSecondFetch()
        {
            // Held blocks every request until released, so the first fetch is still running when
            // the tab is selected again.
            var served = new ServedPrices { Held = new TaskCompletionSource<bool>() };
            var rates = new P2PRatesTabHelper();
            var refresh = new Button();
            rates.Initialize(new HttpClient(served), new TabPage(), refresh, new DataGridView(), new System.Windows.Forms.Label(),
                new System.Windows.Forms.Label(), new System.Windows.Forms.Label(), new System.Windows.Forms.Label());

            rates.OnTabSelected();
            rates.OnTabSelected();
            // Pumps for a full second with no early exit, giving any second fetch time to start.
            // The count is read before the held request is released.
            PumpUntil(() => false, 1);
            int requests = served.Requests;
            served.Held.SetResult(true);
            PumpUntil(() => refresh.Enabled);

            Assert.Equal(1, requests);
        }

        // The prayer tab's times come through the system proxy; one here takes each connection and closes it.
        [Fact]
        public void PrayerTab_ReselectedAfterAFailedFetch_FetchesAgain()
        {
            // Port 0 lets the system choose a free port. The thread closes each connection as soon
            // as it is accepted and counts it, so each fetch through this proxy fails but is
            // counted.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            int connections = 0;
            var accepting = new Thread(() =>
            {
                // Stopping the listener in the finally block makes AcceptTcpClient throw, which
                // ends the loop; as a background thread it cannot keep the process alive.
                try { while (true) { proxy.AcceptTcpClient().Close(); Interlocked.Increment(ref connections); } }
                catch (SocketException) { }
            }) { IsBackground = true };
            accepting.Start();
            // The previous values are kept so the finally block can restore the environment for
            // later tests.
            string httpProxy = Environment.GetEnvironmentVariable("http_proxy");
            string httpsProxy = Environment.GetEnvironmentVariable("https_proxy");
            try
            {
                Environment.SetEnvironmentVariable("http_proxy", "http://" + proxy.LocalEndpoint);
                Environment.SetEnvironmentVariable("https_proxy", "http://" + proxy.LocalEndpoint);
                var prayer = new RamadanTabHelper();
                using (var tabs = new TabControl())
                {
                    prayer.Initialize(tabs);
                    Task first = prayer.OnTabSelected();
                    PumpUntil(() => first.IsCompleted);
                    // The count after the failed first fetch; the second selection must add to it,
                    // showing that the failure does not stop later fetches.
                    int afterFirst = connections;
                    Task second = prayer.OnTabSelected();
                    PumpUntil(() => second.IsCompleted);

                    Assert.True(afterFirst > 0);
                    Assert.True(connections > afterFirst);
                    prayer.Dispose();
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", httpProxy);
                Environment.SetEnvironmentVariable("https_proxy", httpsProxy);
                proxy.Stop();
            }
        }

        /// <summary>
        /// Joins the first columns cell values of each row with spaces; ToList fixes the result at
        /// the time of the call.
        /// </summary>
        private static IEnumerable<string> Rows(DataGridView grid, int columns) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", Enumerable.Range(0, columns).Select(i => r.Cells[i].Value))).ToList();

        /// <summary>
        /// Answers the exchanges as they answer: Binance's three cheapest ads 280.50 and 281.50,
        /// Bybit's one ad 279.25, the others with no ads; a request waits for Held when it is set.
        /// </summary>
        private class ServedPrices : HttpMessageHandler
        {
            /// <summary>
            /// When set, requests wait on it; when null, they answer at once.
            /// </summary>
            public TaskCompletionSource<bool> Held;
            /// <summary>
            /// Incremented before the wait, so a held request is already counted.
            /// </summary>
            public int Requests;

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Requests++;
                if (Held != null) await Held.Task;
                // Chooses the reply by host: one exchange gets two ads, the other one ad, and any
                // other host an empty object.
                string json = request.RequestUri.Host == "p2p.binance.com" ? "{\"data\":[{\"adv\":{\"price\":\"280.50\"}},{\"adv\":{\"price\":\"281.50\"}}]}"
                    : request.RequestUri.Host == "api2.bybit.com" ? "{\"result\":{\"items\":[{\"price\":\"279.25\"}]}}"
                    : "{}";
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json) };
            }
        }

        private static T Get<T>(Form form, string name) where T : Control
        {
            // Searches child controls at any depth; a missing name makes the index throw.
            return (T)form.Controls.Find(name, true)[0];
        }

        // Clicks the button with the message boxes it opens closed (their captions are kept), then
        // lets the form finish what the click started.
        private void Click(Form form, string button)
        {
            messageBoxes.AddRange(TestSupport.AnswerDialogs(() => Get<Button>(form, button).PerformClick()));
        }

        /// <summary>
        /// Runs the message pump every 10 ms until done returns true or the time runs out, and does
        /// not fail on timeout; the assertions after it do. It runs inside AnswerDialogs, so boxes
        /// raised while waiting are closed and their captions kept.
        /// </summary>
        private void PumpUntil(Func<bool> done, int seconds = 15)
        {
            messageBoxes.AddRange(TestSupport.AnswerDialogs(() =>
            {
                DateTime until = DateTime.Now.AddSeconds(seconds);
                while (!done() && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }));
        }

        /// <summary>
        /// Binding to port 0 makes the system assign a free port, which is read and then released
        /// for the caller.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
