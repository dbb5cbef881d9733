/*
 * Fetches the gold price per ounce and the USD-to-PKR rate from two web APIs on a button click,
 * converts them to PKR prices per tola and per gram, and writes all four figures to labels.
 * Initialize must run first, since it stores the controls and client and wires the click handler.
 * The handler starts both fetches together and waits for both. Parse problems come back as null
 * after their own message box, while HTTP failures throw into the handler's catch.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;

namespace FenneLor.Tabs
{
    public class GoldPriceTabHelper
    {
        private const string GoldApiUrl = "https://api.gold-api.com/price/XAU";
        private const string ExchangeRateApiUrl = "https://api.exchangerate-api.com/v4/latest/USD";
        /// <summary>
        /// Static, so every instance shares the client passed to whichever Initialize call ran
        /// last.
        /// </summary>
        private static HttpClient _httpClient;
        private TabPage _goldPriceTab;
        private Button _fetchButton;
        private Label _labelPriceInternational;
        private Label _labelUsdToPkr;
        private Label _labelPricePerGram;
        private Label _labelPricePerTola;

        /// <summary>
        /// Each call adds another Click subscription, so initializing twice with the same button
        /// makes one click fetch twice.
        /// </summary>
        public void Initialize(HttpClient httpClient, TabPage goldPriceTab, Button fetchButton, Label labelPriceInternational, Label labelUsdToPkr, Label labelPricePerGram, Label labelPricePerTola)
        {
            _httpClient = httpClient;
            _goldPriceTab = goldPriceTab;
            _fetchButton = fetchButton;
            _labelPriceInternational = labelPriceInternational;
            _labelUsdToPkr = labelUsdToPkr;
            _labelPricePerGram = labelPricePerGram;
            _labelPricePerTola = labelPricePerTola;

            _fetchButton.Click += FetchButton_Click;
        }

        public TabPage TabPage => _goldPriceTab;

        private async Task<double?> FetchUsdToPkrRateAsync()
        {
            var response = await _httpClient.GetAsync(ExchangeRateApiUrl);
            response.EnsureSuccessStatusCode();

            var data = await response.Content.ReadAsStringAsync();
            try
            {
                var json = JObject.Parse(data);
                // A missing "rates" or "PKR" key makes this chain throw, which the catch turns
                // into a null result.
                var usdToPkrRate = json["rates"]["PKR"].Value<double>();
                return usdToPkrRate;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error parsing exchange rate data: {ex.Message}", "Parsing Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private async Task<double?> FetchGoldPricePerOunceAsync()
        {
            // This setting applies to the whole process. This method is started first and runs
            // synchronously up to its first await, so the exchange-rate request also goes out with
            // it.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            var response = await _httpClient.GetAsync(GoldApiUrl);
            response.EnsureSuccessStatusCode();

            var data = await response.Content.ReadAsStringAsync();
            try
            {
                var json = JObject.Parse(data);
                // Only a missing "price" key is checked here; a value that can't convert to double
                // throws into the catch below.
                if (json["price"] != null)
                {
                    var goldPricePerOunce = json["price"].Value<double>();
                    return goldPricePerOunce;
                }
                else
                {
                    MessageBox.Show("Expected gold price data is missing from the response.", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error parsing gold price data: {ex.Message}", "Parsing Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private async void FetchButton_Click(object sender, EventArgs e)
        {
            _fetchButton.Text = "Fetching...";
            // Disabling blocks overlapping clicks until the finally block turns the button back
            // on.
            _fetchButton.Enabled = false;

            try
            {
                var goldPriceTask = FetchGoldPricePerOunceAsync();
                var pkrRateTask = FetchUsdToPkrRateAsync();

                // If either request throws, this await rethrows and the outer catch reports it,
                // leaving the labels with their previous values.
                await Task.WhenAll(goldPriceTask, pkrRateTask);

                var goldPricePerOunce = await goldPriceTask;
                var usdToPkrRate = await pkrRateTask;

                if (goldPricePerOunce.HasValue && usdToPkrRate.HasValue)
                {
                    // Example: 2000 per ounce at a rate of 280 gives 2000 / 2.6695 ≈ 749.20, times
                    // 280 ≈ 209,777 PKR per tola, and 209,777 / 11.664 ≈ 17,985 PKR per gram.
                    var pricePerTola = (goldPricePerOunce.Value / 2.6695) * usdToPkrRate.Value;
                    var pricePerGram = pricePerTola / 11.664;

                    _labelPriceInternational.Text = $"${goldPricePerOunce.Value:N2}";
                    _labelUsdToPkr.Text = $"PKR {usdToPkrRate.Value:N2}";
                    _labelPricePerGram.Text = $"PKR {pricePerGram:N2}";
                    _labelPricePerTola.Text = $"PKR {pricePerTola:N2}";
                }
                else
                {
                    // Reached after a parse failure, so the user sees this in addition to the
                    // message from the fetch method.
                    MessageBox.Show("Gold price or USD to PKR rate could not be retrieved. Please try again later.",
                                    "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error fetching data: {ex.Message}", "Data Retrieval Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _fetchButton.Text = "Fetch Prices";
                _fetchButton.Enabled = true;
            }
        }
    }
}
