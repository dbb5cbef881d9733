/*
 * Shows a crypto price table and a P2P rate table on one tab page, using controls that Initialize
 * receives and controls that it builds. The price button fetches one JSON document from CoinGecko
 * and caches it. PopulateGrid rebuilds the price rows from that cache on each fetch and on each
 * currency change, so switching currency never triggers a request. The P2P button queries each
 * exchange in turn and writes one row per exchange, with dashes where no rate was found.
 * Initialize must run before any handler fires, because every control field is unset until then.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace FenneLor.Tabs
{
    /// <summary>
    /// Crypto tab: CoinGecko prices for 8 coins in a DataGridView, plus PKR / USDT P2P rates.
    /// </summary>
    public class CryptoTabHelper
    {
        /// <summary>
        /// Asks for USD and CAD prices with 24h change and last-update time. The response therefore
        /// carries keys such as usd, cad, usd_24h_change, cad_24h_change and last_updated_at under
        /// each coin id, and PopulateGrid reads exactly these keys.
        /// </summary>
        private const string CoinGeckoApiUrl =
            "https://api.coingecko.com/api/v3/simple/price?" +
            "ids=bitcoin,ethereum,litecoin,tether,solana,ripple,binancecoin,dogecoin" +
            "&vs_currencies=usd,cad&include_24hr_change=true&include_last_updated_at=true";

        /// <summary>
        /// Each entry is API id, display name and symbol, in that order. The API id must appear in
        /// the URL's ids list or PopulateGrid skips the coin. The array order, not the URL order,
        /// sets the row order and rank numbers.
        /// </summary>
        private static readonly string[][] CoinConfig = new[]
        {
            new[] { "bitcoin",     "Bitcoin",   "BTC" },
            new[] { "ethereum",    "Ethereum",  "ETH" },
            new[] { "tether",      "Tether",    "USDT" },
            new[] { "binancecoin", "BNB",       "BNB" },
            new[] { "solana",      "Solana",    "SOL" },
            new[] { "ripple",      "XRP",       "XRP" },
            new[] { "litecoin",    "Litecoin",  "LTC" },
            new[] { "dogecoin",    "Dogecoin",  "DOGE" },
        };

        /// <summary>
        /// Assigned only in Initialize. The null! initialisers silence nullable warnings but leave
        /// the fields null until that call.
        /// </summary>
        private HttpClient _httpClient = null!;
        private TabPage _cryptoTab = null!;
        private Button _btnFetchCrypto = null!;
        private ComboBox _cmbCryptoCurrency = null!;
        private DataGridView _dgvCrypto = null!;
        private Label _lblCryptoLastUpdated = null!;
        private Label _lblCryptoStatus = null!;

        // Cache for live recalc after currency change
        private Newtonsoft.Json.Linq.JObject? _lastApiResponse;

        /// <summary>
        /// Stores the controls, wires both handlers, then styles the price grid and builds the P2P
        /// section. Calling it twice would subscribe the handlers twice and add a second set of P2P
        /// controls.
        /// </summary>
        public void Initialize(HttpClient httpClient, TabPage cryptoTab,
            Button btnFetchCrypto, ComboBox cmbCryptoCurrency,
            DataGridView dgvCrypto, Label lblCryptoLastUpdated, Label lblCryptoStatus)
        {
            _httpClient = httpClient;
            _cryptoTab = cryptoTab;
            _btnFetchCrypto = btnFetchCrypto;
            _cmbCryptoCurrency = cmbCryptoCurrency;
            _dgvCrypto = dgvCrypto;
            _lblCryptoLastUpdated = lblCryptoLastUpdated;
            _lblCryptoStatus = lblCryptoStatus;

            _btnFetchCrypto.Click += BtnFetchCrypto_Click;
            _cmbCryptoCurrency.SelectedIndexChanged += CmbCryptoCurrency_SelectedIndexChanged;

            // Default to the first currency (USD)
            if (_cmbCryptoCurrency.Items.Count > 0) _cmbCryptoCurrency.SelectedIndex = 0;

            // ConfigureGrid must run before SetupP2PSection, because the grid's width and bottom
            // edge place the P2P controls.
            ConfigureGrid();
            SetupP2PSection();
        }

        /// <summary>
        /// Exposes the tab page passed to Initialize, so the caller can place it.
        /// </summary>
        public TabPage TabPage => _cryptoTab;

        private void ConfigureGrid()
        {
            _dgvCrypto.AllowUserToAddRows = false;
            _dgvCrypto.AllowUserToDeleteRows = false;
            _dgvCrypto.AllowUserToResizeRows = false;
            _dgvCrypto.ReadOnly = true;
            _dgvCrypto.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dgvCrypto.MultiSelect = false;
            _dgvCrypto.RowHeadersVisible = false;
            _dgvCrypto.BackgroundColor = Color.White;
            _dgvCrypto.BorderStyle = BorderStyle.FixedSingle;
            _dgvCrypto.DefaultCellStyle.Font = new Font("Segoe UI", 9.5f);
            _dgvCrypto.DefaultCellStyle.SelectionBackColor = Color.FromArgb(220, 235, 252);
            _dgvCrypto.DefaultCellStyle.SelectionForeColor = Color.Black;
            _dgvCrypto.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            _dgvCrypto.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(139, 0, 0);
            _dgvCrypto.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            _dgvCrypto.EnableHeadersVisualStyles = false;
            _dgvCrypto.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _dgvCrypto.ColumnHeadersHeight = 32;
            _dgvCrypto.RowTemplate.Height = 30;

            // Removes any columns already on the grid so the five below are the only ones.
            // PopulateGrid looks up the Price and Change24h columns by name, so renaming them here
            // breaks those lookups.
            _dgvCrypto.Columns.Clear();

            var colRank = new DataGridViewTextBoxColumn
            {
                Name = "Rank",
                HeaderText = "#",
                Width = 35,
                DefaultCellStyle = { Alignment = DataGridViewContentAlignment.MiddleCenter }
            };

            var colCoin = new DataGridViewTextBoxColumn
            {
                Name = "CoinName",
                HeaderText = "Coin",
                Width = 110
            };

            var colSymbol = new DataGridViewTextBoxColumn
            {
                Name = "Symbol",
                HeaderText = "Symbol",
                Width = 70,
                DefaultCellStyle = {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    Font = new Font("Segoe UI", 9f, FontStyle.Bold)
                }
            };

            var colPrice = new DataGridViewTextBoxColumn
            {
                Name = "Price",
                HeaderText = "Price",
                Width = 130,
                DefaultCellStyle = {
                    Alignment = DataGridViewContentAlignment.MiddleRight,
                    Format = "N2"
                }
            };

            var colChange = new DataGridViewTextBoxColumn
            {
                Name = "Change24h",
                HeaderText = "24h Change",
                Width = 100,
                DefaultCellStyle = {
                    Alignment = DataGridViewContentAlignment.MiddleRight,
                    Format = "N2"
                }
            };

            // The order of AddRange must match the order of the values in PopulateGrid's Rows.Add
            // call.
            _dgvCrypto.Columns.AddRange(colRank, colCoin, colSymbol, colPrice, colChange);

            // Alternate row colors
            _dgvCrypto.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(248, 248, 248);
        }

        /// <summary>
        /// Disables the button while awaiting, so a second click cannot start an overlapping fetch.
        /// </summary>
        private async void BtnFetchCrypto_Click(object? sender, EventArgs e)
        {
            _btnFetchCrypto.Text = "Fetching...";
            _btnFetchCrypto.Enabled = false;
            _lblCryptoStatus.Text = "⏳ Connecting to CoinGecko...";
            _lblCryptoStatus.ForeColor = Color.FromArgb(100, 100, 100);

            try
            {
                // Sets the process-wide security protocol before each request.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                HttpResponseMessage response = await _httpClient.GetAsync(CoinGeckoApiUrl);
                // Throws HttpRequestException on a non-success status, so HTTP errors and network
                // failures both reach the connection-failed branch.
                response.EnsureSuccessStatusCode();

                string json = await response.Content.ReadAsStringAsync();
                // The cache is replaced only after Parse succeeds. If the body is not valid JSON,
                // the exception goes to the general catch and the previous response stays cached
                // for currency changes.
                _lastApiResponse = Newtonsoft.Json.Linq.JObject.Parse(json);

                PopulateGrid();
                _lblCryptoStatus.Text = "✓ Prices updated successfully";
                _lblCryptoStatus.ForeColor = Color.FromArgb(0, 130, 0);
            }
            catch (HttpRequestException ex)
            {
                _lblCryptoStatus.Text = "✗ Connection failed — check internet";
                _lblCryptoStatus.ForeColor = Color.FromArgb(180, 0, 0);
                MessageBox.Show(
                    $"Could not reach CoinGecko API.\n\n" +
                    $"This may be due to:\n" +
                    $"• No internet connection\n" +
                    $"• Corporate firewall blocking the request\n" +
                    $"• CoinGecko API temporarily unavailable\n\n" +
                    $"Error: {ex.Message}",
                    "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                _lblCryptoStatus.Text = "✗ Error fetching prices";
                _lblCryptoStatus.ForeColor = Color.FromArgb(180, 0, 0);
                MessageBox.Show($"Error fetching crypto prices: {ex.Message}", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block restores the button on success and on every failure path.
                _btnFetchCrypto.Text = "Fetch Prices";
                _btnFetchCrypto.Enabled = true;
            }
        }

        /// <summary>
        /// Does nothing before the first successful fetch. After that, it re-renders the cached
        /// data in the newly selected currency.
        /// </summary>
        private void CmbCryptoCurrency_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (_lastApiResponse != null)
            {
                // Recalculate from cached API data — no refetch needed
                PopulateGrid();
            }
        }

        /// <summary>
        /// Rebuilds every row from the cached response and does not read the network. A coin
        /// missing from the response is skipped and does not consume a rank, so ranks stay
        /// contiguous. A missing price or change reads as 0.
        /// </summary>
        private void PopulateGrid()
        {
            if (_lastApiResponse == null) return;

            // Only index 0 selects USD. Any other index, including -1 when nothing is selected,
            // selects CAD.
            string currencyKey = _cmbCryptoCurrency.SelectedIndex == 0 ? "usd" : "cad";
            string sign = currencyKey == "usd" ? "$" : "C$";
            string changeKey = $"{currencyKey}_24h_change";

            _dgvCrypto.Columns["Price"].HeaderText = $"Price ({currencyKey.ToUpper()})";
            // Clearing first means repeated calls replace the rows instead of appending to them.
            _dgvCrypto.Rows.Clear();

            int rank = 1;
            foreach (var coin in CoinConfig)
            {
                string apiId = coin[0];
                string coinName = coin[1];
                string symbol = coin[2];

                var coinData = _lastApiResponse[apiId];
                // The coin's id is absent from the response, so no row is added and rank is not
                // incremented.
                if (coinData == null) continue;

                double price = coinData[currencyKey]?.Value<double>() ?? 0;
                double change = coinData[changeKey]?.Value<double>() ?? 0;

                int rowIdx = _dgvCrypto.Rows.Add(
                    rank,
                    coinName,
                    symbol,
                    $"{sign}{price:N2}",
                    $"{change:N2}%"
                );

                // Color the change column
                var changeCell = _dgvCrypto.Rows[rowIdx].Cells["Change24h"];
                // A change of exactly zero counts as upward. For a change of -1.234, the cell
                // shows "▼ 1.23%": Math.Abs drops the sign and N2 rounds to two places. The arrow
                // text replaces the plain percentage added just above.
                if (change >= 0)
                {
                    changeCell.Style.ForeColor = Color.FromArgb(0, 130, 0);
                    changeCell.Value = $"▲ {change:N2}%";
                }
                else
                {
                    changeCell.Style.ForeColor = Color.FromArgb(200, 0, 0);
                    changeCell.Value = $"▼ {Math.Abs(change):N2}%";
                }

                rank++;
            }

            // Last updated timestamp
            try
            {
                // The time shown is Bitcoin's last_updated_at alone, read as Unix seconds. If
                // bitcoin is missing from the response, indexing the null token throws and the
                // catch shows the current local time instead. A value of 0 leaves the label
                // unchanged.
                long ts = _lastApiResponse["bitcoin"]["last_updated_at"]?.Value<long>() ?? 0;
                if (ts > 0)
                {
                    // Adds the seconds to the Unix epoch in UTC, then converts the result to local
                    // time for display.
                    DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(ts);
                    DateTime localTime = dt.ToLocalTime();
                    _lblCryptoLastUpdated.Text = $"Last Updated: {localTime:dd-MMM-yyyy hh:mm:ss tt}";
                }
            }
            catch
            {
                _lblCryptoLastUpdated.Text = $"Last Updated: {DateTime.Now:dd-MMM-yyyy hh:mm:ss tt}";
            }
        }

        // ==================== P2P RATES (Binance & Bybit) ====================

        private DataGridView _dgvP2P = null!;
        /// <summary>
        /// Created by SetupP2PSection, not passed in through Initialize.
        /// </summary>
        private Label _lblP2PStatus = null!;
        private Button _btnFetchP2P = null!;

        /// <summary>
        /// Each entry is an id and a display name. The id must match a case in BtnFetchP2P_Click's
        /// switch. An unmatched id leaves both rates at 0, and the exchange gets a row of dashes.
        /// </summary>
        private static readonly string[][] P2PExchanges = new[]
        {
            new[] { "binance", "Binance" },
            new[] { "bybit",   "Bybit" },
        };

        private const string BinanceP2PUrl = "https://p2p.binance.com/bapi/c2c/v2/friendly/c2c/adv/search";

        /// <summary>
        /// Builds the P2P controls in code and stacks them below the price grid. For example, a
        /// grid whose top is 50 becomes 180 high, so Bottom is 230 and yOffset is 234. The labels
        /// then sit at 234 and 248, the title at 268, and the P2P grid at 290.
        /// </summary>
        private void SetupP2PSection()
        {
            // Shrink crypto grid to accommodate P2P section
            _dgvCrypto.Size = new Size(_dgvCrypto.Width, 180);
            int yOffset = _dgvCrypto.Bottom + 4;

            // Move status labels below grid
            _lblCryptoLastUpdated.Location = new Point(_lblCryptoLastUpdated.Left, yOffset);
            // The second label goes 14 pixels lower so the two labels do not overlap.
            _lblCryptoStatus.Location = new Point(_lblCryptoStatus.Left, yOffset + 14);
            // The extra 34 pixels leave room for both labels before the section title.
            yOffset += 34;

            // P2P section header
            var lblP2PTitle = new Label
            {
                AutoSize = true,
                Font = new Font("Segoe UI", 9.5f, FontStyle.Bold),
                ForeColor = Color.FromArgb(139, 0, 0),
                Location = new Point(14, yOffset),
                Text = "PKR / USDT P2P Rates"
            };
            _cryptoTab.Controls.Add(lblP2PTitle);

            // The button sits 4 pixels above the title's y so the two look vertically centred in
            // the same row.
            _btnFetchP2P = new Button
            {
                BackColor = Color.FromArgb(220, 240, 220),
                FlatStyle = FlatStyle.Flat,
                FlatAppearance = { BorderColor = Color.FromArgb(100, 170, 100) },
                Font = new Font("Segoe UI", 8f, FontStyle.Bold),
                Cursor = Cursors.Hand,
                Location = new Point(180, yOffset - 4),
                Size = new Size(100, 24),
                Text = "Fetch Rates"
            };
            _btnFetchP2P.Click += BtnFetchP2P_Click;
            _cryptoTab.Controls.Add(_btnFetchP2P);

            _lblP2PStatus = new Label
            {
                AutoSize = true,
                Font = new Font("Segoe UI", 7.5f),
                ForeColor = Color.FromArgb(120, 120, 120),
                Location = new Point(290, yOffset + 2),
                Text = ""
            };
            _cryptoTab.Controls.Add(_lblP2PStatus);

            // The P2P grid takes the price grid's width so both tables line up, and its Fill
            // column mode shares that width by FillWeight.
            _dgvP2P = new DataGridView
            {
                Location = new Point(14, yOffset + 22),
                Size = new Size(_dgvCrypto.Width, 90),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                DefaultCellStyle = { Font = new Font("Segoe UI", 9f) },
                ColumnHeadersDefaultCellStyle = {
                    Font = new Font("Segoe UI Semibold", 8.5f, FontStyle.Bold),
                    BackColor = Color.FromArgb(139, 0, 0),
                    ForeColor = Color.White
                },
                EnableHeadersVisualStyles = false,
                ColumnHeadersHeight = 28,
                RowTemplate = { Height = 24 },
                BackgroundColor = Color.White,
                GridColor = Color.FromArgb(230, 230, 230),
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BorderStyle = BorderStyle.FixedSingle
            };

            var colEx = new DataGridViewTextBoxColumn { Name = "Exchange", HeaderText = "Exchange", FillWeight = 100 };
            var colBuy = new DataGridViewTextBoxColumn { Name = "BuyRate", HeaderText = "Buy (PKR)", FillWeight = 70 };
            var colSell = new DataGridViewTextBoxColumn { Name = "SellRate", HeaderText = "Sell (PKR)", FillWeight = 70 };
            var colSpread = new DataGridViewTextBoxColumn { Name = "Spread", HeaderText = "Spread", FillWeight = 50 };

            colBuy.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            colSell.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            colSpread.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            _dgvP2P.Columns.AddRange(colEx, colBuy, colSell, colSpread);
            _cryptoTab.Controls.Add(_dgvP2P);
        }

        /// <summary>
        /// Queries the exchanges one after another and clears old rows first. Each exchange always
        /// gets exactly one row. If a fetch throws, or both rates come back 0, that row shows
        /// dashes and the loop moves on to the next exchange.
        /// </summary>
        private async void BtnFetchP2P_Click(object? sender, EventArgs e)
        {
            _btnFetchP2P.Enabled = false;
            _btnFetchP2P.Text = "Fetching...";
            _lblP2PStatus.Text = "";
            _dgvP2P.Rows.Clear();

            int successCount = 0;
            foreach (var exchange in P2PExchanges)
            {
                string exId = exchange[0];
                string exName = exchange[1];
                try
                {
                    decimal buyRate = 0, sellRate = 0;
                    switch (exId)
                    {
                        case "binance":
                            // Binance's two requests run in sequence. If the BUY request throws,
                            // the SELL request is never made and the whole row falls to the catch.
                            buyRate = await FetchBinanceP2P("BUY");
                            sellRate = await FetchBinanceP2P("SELL");
                            break;

                        case "bybit":
                            var rates = await FetchBybitP2P();
                            buyRate = rates.Item1;
                            sellRate = rates.Item2;
                            break;
                    }

                    if (buyRate > 0 || sellRate > 0)
                    {
                        // The spread is buy minus sell and is shown only when both rates exist.
                        // For example, 281.50 minus 279.00 shows 2.50.
                        string spread = (buyRate > 0 && sellRate > 0) ? (buyRate - sellRate).ToString("N2") : "-";
                        int rowIdx = _dgvP2P.Rows.Add(exName,
                            buyRate > 0 ? buyRate.ToString("N2") : "-",
                            sellRate > 0 ? sellRate.ToString("N2") : "-",
                            spread);
                        if (buyRate > 0) _dgvP2P.Rows[rowIdx].Cells["BuyRate"].Style.ForeColor = Color.FromArgb(0, 100, 0);
                        if (sellRate > 0) _dgvP2P.Rows[rowIdx].Cells["SellRate"].Style.ForeColor = Color.FromArgb(180, 0, 0);
                        // Counts an exchange as loaded when at least one of its two rates is
                        // positive, so a row with one dash still counts.
                        successCount++;
                    }
                    else
                    {
                        _dgvP2P.Rows.Add(exName, "-", "-", "-");
                    }
                }
                catch
                {
                    _dgvP2P.Rows.Add(exName, "-", "-", "-");
                }
            }

            // Reads like "1/2 loaded" followed by the local time, and the colour depends on
            // whether at least one exchange loaded.
            _lblP2PStatus.Text = successCount + "/" + P2PExchanges.Length + " loaded  |  " + DateTime.Now.ToString("hh:mm tt");
            _lblP2PStatus.ForeColor = successCount > 0 ? Color.FromArgb(0, 130, 0) : Color.Red;

            _btnFetchP2P.Enabled = true;
            _btnFetchP2P.Text = "Fetch Rates";
        }

        /// <summary>
        /// Posts a search for USDT against PKR with the given trade type and averages the prices of
        /// the first ads. It returns 0 when the data field is not a non-empty array. The HTTP
        /// status is not checked, and parse failures or missing price fields throw to the caller.
        /// </summary>
        private async Task<decimal> FetchBinanceP2P(string tradeType)
        {
            string body = "{\"page\":1,\"rows\":5,\"payTypes\":[],\"asset\":\"USDT\",\"tradeType\":\"" + tradeType + "\",\"fiat\":\"PKR\",\"publisherType\":null,\"merchantCheck\":true}";
            var request = new HttpRequestMessage(HttpMethod.Post, BinanceP2PUrl);
            request.Content = new StringContent(body, System.Text.Encoding.UTF8, "application/json");
            request.Headers.Add("User-Agent", "FenneLor/9.2");
            var response = await _httpClient.SendAsync(request);
            string json = await response.Content.ReadAsStringAsync();
            var data = Newtonsoft.Json.Linq.JObject.Parse(json);
            var ads = data["data"] as Newtonsoft.Json.Linq.JArray;
            if (ads != null && ads.Count > 0)
            {
                decimal total = 0;
                // Averages at most three ads. For example, prices 280.10, 280.30 and 280.50 total
                // 840.90, and dividing by 3 gives 280.30. With one ad, that ad's price is returned
                // as is.
                int count = Math.Min(3, ads.Count);
                for (int i = 0; i < count; i++)
                    total += decimal.Parse(ads[i]["adv"]["price"].ToString(), CultureInfo.InvariantCulture);
                return total / count;
            }
            return 0;
        }

        /// <summary>
        /// Makes two independent requests that differ only in the side value. The first result
        /// fills buyRate and the second fills sellRate. Each request has its own empty catch, so
        /// one side can fail and leave 0 while the other still returns a rate, and this method
        /// never throws.
        /// </summary>
        private async Task<Tuple<decimal, decimal>> FetchBybitP2P()
        {
            decimal buyRate = 0, sellRate = 0;
            try
            {
                var buyReq = new HttpRequestMessage(HttpMethod.Post, "https://api2.bybit.com/fiat/otc/item/online");
                buyReq.Content = new StringContent("{\"tokenId\":\"USDT\",\"currencyId\":\"PKR\",\"side\":\"1\",\"size\":\"5\",\"page\":\"1\"}", System.Text.Encoding.UTF8, "application/json");
                buyReq.Headers.Add("User-Agent", "FenneLor/9.2");
                var buyRes = await _httpClient.SendAsync(buyReq);
                var buyData = Newtonsoft.Json.Linq.JObject.Parse(await buyRes.Content.ReadAsStringAsync());
                var buyItems = buyData["result"]?["items"] as Newtonsoft.Json.Linq.JArray;
                if (buyItems != null && buyItems.Count > 0)
                {
                    decimal total = 0;
                    // Uses the same average-of-up-to-three rule as the Binance path, applied to
                    // each item's price field.
                    int c = Math.Min(3, buyItems.Count);
                    for (int i = 0; i < c; i++) total += decimal.Parse(buyItems[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    buyRate = total / c;
                }
            }
            catch { }

            try
            {
                var sellReq = new HttpRequestMessage(HttpMethod.Post, "https://api2.bybit.com/fiat/otc/item/online");
                sellReq.Content = new StringContent("{\"tokenId\":\"USDT\",\"currencyId\":\"PKR\",\"side\":\"0\",\"size\":\"5\",\"page\":\"1\"}", System.Text.Encoding.UTF8, "application/json");
                sellReq.Headers.Add("User-Agent", "FenneLor/9.2");
                var sellRes = await _httpClient.SendAsync(sellReq);
                var sellData = Newtonsoft.Json.Linq.JObject.Parse(await sellRes.Content.ReadAsStringAsync());
                var sellItems = sellData["result"]?["items"] as Newtonsoft.Json.Linq.JArray;
                if (sellItems != null && sellItems.Count > 0)
                {
                    decimal total = 0;
                    int c = Math.Min(3, sellItems.Count);
                    for (int i = 0; i < c; i++) total += decimal.Parse(sellItems[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    sellRate = total / c;
                }
            }
            catch { }

            // Item1 is the buy rate and Item2 is the sell rate, matching how BtnFetchP2P_Click
            // unpacks them.
            return Tuple.Create(buyRate, sellRate);
        }
    }
}
