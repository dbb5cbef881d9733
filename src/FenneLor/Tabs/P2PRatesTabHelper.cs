/*
 * Builds a WinForms tab that compares PKR prices for USDT across several peer-to-peer exchange
 * endpoints and a pair of manually typed rates, with one grid row per source. Initialize takes
 * controls owned by the host, lays them out, styles the grid and wires the refresh button.
 * FetchAllRates runs from that button or from OnTabSelected and queries each entry of Exchanges in
 * turn through an exchange-specific fetcher. Each fetcher sends a JSON request, reads ad prices
 * and hands back a buy figure and a sell figure, where zero means no figure. FetchAllRates turns
 * those figures into rows, tracks the lowest buy and highest sell across every row, and writes the
 * summary and status labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenneLor.Tabs
{
    /// <summary>
    /// Every field starts null, so Initialize must run before OnTabSelected or any refresh. All
    /// work happens on the UI thread through awaits, so no locking is used.
    /// </summary>
    public class P2PRatesTabHelper
    {
        /// <summary>
        /// Only FetchBinanceP2PRate uses this endpoint; the other fetchers keep their URLs inline.
        /// </summary>
        private const string BinanceP2PUrl = "https://p2p.binance.com/bapi/c2c/v2/friendly/c2c/adv/search";

        /// <summary>
        /// These two boxes are created in SetupControls rather than passed in, so they exist only
        /// after Initialize. Their text is read again on every fetch.
        /// </summary>
        private TextBox _txtRedotBuy, _txtRedotSell;
        private HttpClient _httpClient;
        private TabPage _tabPage;
        private Button _btnRefresh;
        private DataGridView _dgvRates;
        private Label _lblLastUpdated, _lblStatus, _lblBestBuy, _lblBestSell;
        /// <summary>
        /// Each inner array is {id, display name}. FetchAllRates picks a fetcher by id: binance,
        /// bybit, okx and bitget have their own, and any other id is sent as the market to
        /// FetchP2PArmyRate. Array order sets row order and decides ties for best rates, and Length
        /// is the denominator in the status text.
        /// </summary>
        private static readonly string[][] Exchanges = new[]
        {
            new[] { "binance", "Binance" },
            new[] { "bybit", "Bybit" },
            new[] { "okx", "OKX" },
            new[] { "bitget", "Bitget" },
            new[] { "kucoin", "KuCoin" },
            new[] { "huobi", "HTX (Huobi)" },
            new[] { "mexc", "MEXC" }
        };

        /// <summary>
        /// The host keeps ownership of the passed controls; this method restyles them, positions
        /// them and adds them to the tab. The click handler is attached here, so refreshes work
        /// only after this call.
        /// </summary>
        public void Initialize(HttpClient httpClient, TabPage tabPage, Button btnRefresh, DataGridView dgvRates, 
            Label lblLastUpdated, Label lblStatus, Label lblBestBuy, Label lblBestSell)
        {
            _httpClient = httpClient;
            _tabPage = tabPage;
            _btnRefresh = btnRefresh;
            _dgvRates = dgvRates;
            _lblLastUpdated = lblLastUpdated;
            _lblStatus = lblStatus;
            _lblBestBuy = lblBestBuy;
            _lblBestSell = lblBestSell;

            SetupControls();
            _btnRefresh.Click += BtnRefresh_Click;
            SetupGrid();
        }

        public void OnTabSelected()
        {
            // Every exchange gets a row, even on error or no data, so after the first fetch the
            // grid is never empty. Re-selecting the tab then does not refetch; only the button
            // does. The button is disabled while a fetch runs, so a switch back before its first
            // row starts no second one.
            if (_dgvRates.Rows.Count == 0 && _btnRefresh.Enabled)
            {
                _ = FetchAllRates();
            }
        }

        private void SetupControls()
        {
            _tabPage.BackColor = Color.White;
            _tabPage.Text = "PKR/USDT Rates";
            // Clearing first removes anything already on the tab, including designer-placed
            // controls. Only what this method adds afterwards remains.
            _tabPage.Controls.Clear();

            // Header
            var pnlHeader = new Panel
            {
                BackColor = Color.FromArgb(139, 0, 0),
                Dock = DockStyle.Top,
                Height = 50
            };

            var lblTitle = new Label
            {
                Text = "PKR / USDT Rate Comparison",
                Font = new Font("Segoe UI", 12, FontStyle.Bold),
                ForeColor = Color.White,
                AutoSize = true,
                Location = new Point(10, 4)
            };
            pnlHeader.Controls.Add(lblTitle);

            var lblSubtitle = new Label
            {
                Text = "Live P2P buy/sell rates from top crypto exchanges",
                Font = new Font("Segoe UI", 8),
                ForeColor = Color.FromArgb(255, 200, 200),
                AutoSize = true,
                Location = new Point(12, 28)
            };
            pnlHeader.Controls.Add(lblSubtitle);

            // Apart from the docked header, controls use fixed pixel positions: button row at y
            // 62, grid from 100 to 360, best-rate labels at 368, timestamp at 392 and status at
            // 408. Moving or resizing one means checking the others.
            _tabPage.Controls.Add(pnlHeader);

            // Refresh button
            _btnRefresh.BackColor = Color.FromArgb(220, 240, 220);
            _btnRefresh.FlatStyle = FlatStyle.Flat;
            _btnRefresh.FlatAppearance.BorderColor = Color.FromArgb(100, 170, 100);
            _btnRefresh.Font = new Font("Segoe UI", 9, FontStyle.Bold);
            _btnRefresh.Cursor = Cursors.Hand;
            _btnRefresh.Location = new Point(14, 62);
            _btnRefresh.Size = new Size(130, 30);
            _btnRefresh.Text = "Refresh Rates";
            _tabPage.Controls.Add(_btnRefresh);

            // Rates grid
            _dgvRates.Location = new Point(14, 100);
            _dgvRates.Size = new Size(538, 260);
            _tabPage.Controls.Add(_dgvRates);

            // Best Buy/Sell labels
            _lblBestBuy.AutoSize = true;
            _lblBestBuy.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            _lblBestBuy.ForeColor = Color.FromArgb(0, 120, 0);
            _lblBestBuy.Location = new Point(14, 368);
            _lblBestBuy.Text = "Best Buy: -";
            _tabPage.Controls.Add(_lblBestBuy);

            _lblBestSell.AutoSize = true;
            _lblBestSell.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            _lblBestSell.ForeColor = Color.FromArgb(180, 0, 0);
            _lblBestSell.Location = new Point(280, 368);
            _lblBestSell.Text = "Best Sell: -";
            _tabPage.Controls.Add(_lblBestSell);

            // Last Updated
            _lblLastUpdated.AutoSize = true;
            _lblLastUpdated.Font = new Font("Segoe UI", 8);
            _lblLastUpdated.ForeColor = Color.FromArgb(120, 120, 120);
            _lblLastUpdated.Location = new Point(14, 392);
            _lblLastUpdated.Text = "Last Updated: Not yet fetched";
            _tabPage.Controls.Add(_lblLastUpdated);

            // Status
            _lblStatus.AutoSize = true;
            _lblStatus.Font = new Font("Segoe UI", 8);
            _lblStatus.ForeColor = Color.FromArgb(120, 120, 120);
            _lblStatus.Location = new Point(14, 408);
            _lblStatus.Text = "Click Refresh Rates to load live P2P data";
            _tabPage.Controls.Add(_lblStatus);

            // RedotPay manual rate entry
            var lblRedot = new Label { Text = "RedotPay:", Font = new Font("Segoe UI", 8.5f, FontStyle.Bold), ForeColor = Color.FromArgb(139, 0, 0), AutoSize = true, Location = new Point(160, 66) };
            _tabPage.Controls.Add(lblRedot);
            var lblBuyP = new Label { Text = "Buy:", Font = new Font("Segoe UI", 8), ForeColor = Color.FromArgb(80, 80, 80), AutoSize = true, Location = new Point(234, 68) };
            _tabPage.Controls.Add(lblBuyP);
            // Right-aligned to match the numeric grid columns. The value is parsed only when a
            // refresh runs, so typing alone does not update the grid.
            _txtRedotBuy = new TextBox { Location = new Point(260, 64), Size = new Size(65, 23), Font = new Font("Segoe UI", 9), TextAlign = HorizontalAlignment.Right };
            _tabPage.Controls.Add(_txtRedotBuy);
            var lblSellP = new Label { Text = "Sell:", Font = new Font("Segoe UI", 8), ForeColor = Color.FromArgb(80, 80, 80), AutoSize = true, Location = new Point(335, 68) };
            _tabPage.Controls.Add(lblSellP);
            _txtRedotSell = new TextBox { Location = new Point(362, 64), Size = new Size(65, 23), Font = new Font("Segoe UI", 9), TextAlign = HorizontalAlignment.Right };
            _tabPage.Controls.Add(_txtRedotSell);
            var lblManual = new Label { Text = "(from app)", Font = new Font("Segoe UI", 7, FontStyle.Italic), ForeColor = Color.FromArgb(150, 150, 150), AutoSize = true, Location = new Point(432, 68) };
            _tabPage.Controls.Add(lblManual);
        }

        private void SetupGrid()
        {
            // FetchAllRates uses the column Names below as keys in Cells["..."]. Rows.Add fills
            // cells by position in the AddRange order: Exchange, BuyRate, SellRate, Spread,
            // Status.
            _dgvRates.Columns.Clear();
            _dgvRates.AutoGenerateColumns = false;
            // Together with ReadOnly, this keeps the user-add placeholder row out of the grid.
            // Rows.Count then counts only rows added by FetchAllRates, so OnTabSelected can detect
            // an empty grid.
            _dgvRates.AllowUserToAddRows = false;
            _dgvRates.AllowUserToDeleteRows = false;
            _dgvRates.ReadOnly = true;
            _dgvRates.RowHeadersVisible = false;
            _dgvRates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dgvRates.DefaultCellStyle.Font = new Font("Segoe UI", 10);
            _dgvRates.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI Semibold", 10, FontStyle.Bold);
            _dgvRates.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(139, 0, 0);
            _dgvRates.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            // With visual styles on, WinForms ignores the header BackColor and ForeColor set
            // above.
            _dgvRates.EnableHeadersVisualStyles = false;
            _dgvRates.ColumnHeadersHeight = 35;
            _dgvRates.RowTemplate.Height = 32;
            _dgvRates.BackgroundColor = Color.White;
            _dgvRates.GridColor = Color.FromArgb(230, 230, 230);
            _dgvRates.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            // In Fill mode, width is shared by FillWeight 120:80:80:60:80, which totals 420. On
            // the 538-pixel grid, Exchange therefore gets about 538 × 120 / 420 ≈ 154 pixels
            // before borders.
            _dgvRates.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            var col1 = new DataGridViewTextBoxColumn { Name = "Exchange", HeaderText = "Exchange", FillWeight = 120 };
            var col2 = new DataGridViewTextBoxColumn { Name = "BuyRate", HeaderText = "Buy (PKR)", FillWeight = 80 };
            var col3 = new DataGridViewTextBoxColumn { Name = "SellRate", HeaderText = "Sell (PKR)", FillWeight = 80 };
            var col4 = new DataGridViewTextBoxColumn { Name = "Spread", HeaderText = "Spread", FillWeight = 60 };
            var col5 = new DataGridViewTextBoxColumn { Name = "Status", HeaderText = "Status", FillWeight = 80 };

            col2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            col3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            col4.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            col5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            _dgvRates.Columns.AddRange(new DataGridViewColumn[] { col1, col2, col3, col4, col5 });
        }

        /// <summary>
        /// Event handlers must return void, so this is async void. Awaiting lets the UI keep
        /// painting while the rates load.
        /// </summary>
        private async void BtnRefresh_Click(object sender, EventArgs e)
        {
            await FetchAllRates();
        }

        /// <summary>
        /// Rebuilds the grid from scratch on every call. It runs each exchange's fetcher in
        /// sequence, adds one row per exchange plus an optional manual row, and then updates the
        /// summary labels.
        /// </summary>
        private async Task FetchAllRates()
        {
            // OnTabSelected checks the disabled button, so a tab switch during a fetch starts no
            // second run. Clearing the rows means rows from the previous run never mix with new
            // ones.
            _btnRefresh.Enabled = false;
            _btnRefresh.Text = "Fetching...";
            _lblStatus.Text = "Fetching rates from exchanges...";
            _lblStatus.ForeColor = Color.FromArgb(100, 100, 100);
            _dgvRates.Rows.Clear();

            // MaxValue marks "no buy found yet", so any positive rate replaces it. Sell starts at
            // 0 because any positive rate beats it.
            decimal bestBuy = decimal.MaxValue;
            decimal bestSell = 0;
            string bestBuyExchange = "";
            string bestSellExchange = "";
            int successCount = 0;

            // Exchanges are awaited one after another, not in parallel. Each await resumes on the
            // UI thread under the WinForms synchronization context, so rows appear one by one and
            // controls can be touched directly.
            foreach (var exchange in Exchanges)
            {
                string id = exchange[0];
                string name = exchange[1];

                try
                {
                    decimal buyRate, sellRate;

                    if (id == "binance")
                    {
                        // The two sides are separate requests. If the BUY call throws, SELL is not
                        // attempted and the whole row becomes Error.
                        buyRate = await FetchBinanceP2PRate("BUY");
                        sellRate = await FetchBinanceP2PRate("SELL");
                    }
                    else if (id == "bybit")
                    {
                        var rates = await FetchBybitP2PRate();
                        buyRate = rates.Item1;
                        sellRate = rates.Item2;
                    }
                    else if (id == "okx")
                    {
                        var rates = await FetchOKXP2PRate();
                        buyRate = rates.Item1;
                        sellRate = rates.Item2;
                    }
                    else if (id == "bitget")
                    {
                        var rates = await FetchBitgetP2PRate();
                        buyRate = rates.Item1;
                        sellRate = rates.Item2;
                    }
                    else
                    {
                        // Reached for kucoin, huobi and mexc, whose id is passed on unchanged as
                        // the market name.
                        var rates = await FetchP2PArmyRate(id);
                        buyRate = rates.Item1;
                        sellRate = rates.Item2;
                    }

                    // Zero stands for a missing side, so a row counts as OK and adds to
                    // successCount when either side is positive.
                    if (buyRate > 0 || sellRate > 0)
                    {
                        // Spread is buy minus sell, shown only when both sides exist. For example,
                        // buy 281.00 and sell 279.50 show "1.50". N2 uses the current culture's
                        // separators.
                        string spread = (buyRate > 0 && sellRate > 0) ? (buyRate - sellRate).ToString("N2") : "-";
                        int rowIdx = _dgvRates.Rows.Add(name, 
                            buyRate > 0 ? buyRate.ToString("N2") : "-", 
                            sellRate > 0 ? sellRate.ToString("N2") : "-", 
                            spread, "OK");

                        _dgvRates.Rows[rowIdx].Cells["Status"].Style.ForeColor = Color.Green;
                        _dgvRates.Rows[rowIdx].Cells["Status"].Style.Font = new Font("Segoe UI", 9, FontStyle.Bold);

                        if (buyRate > 0)
                            _dgvRates.Rows[rowIdx].Cells["BuyRate"].Style.ForeColor = Color.FromArgb(0, 100, 0);
                        if (sellRate > 0)
                            _dgvRates.Rows[rowIdx].Cells["SellRate"].Style.ForeColor = Color.FromArgb(180, 0, 0);

                        // Lowest buy and highest sell win. Strict comparisons mean a tie keeps the
                        // exchange earlier in Exchanges. For example, buy 280.50 from binance
                        // followed by 280.10 from okx makes okx the best buy.
                        if (buyRate > 0 && buyRate < bestBuy)
                        {
                            bestBuy = buyRate;
                            bestBuyExchange = name;
                        }
                        if (sellRate > 0 && sellRate > bestSell)
                        {
                            bestSell = sellRate;
                            bestSellExchange = name;
                        }
                        successCount++;
                    }
                    else
                    {
                        // The Bybit, OKX, Bitget and p2p.army fetchers catch their own errors and
                        // return zeros. Their network or parse failures therefore land here as No
                        // Data rather than Error.
                        int rowIdx = _dgvRates.Rows.Add(name, "-", "-", "-", "No Data");
                        _dgvRates.Rows[rowIdx].Cells["Status"].Style.ForeColor = Color.Gray;
                    }
                }
                catch (Exception)
                {
                    // Reached only when a fetcher throws, which among these fetchers happens in
                    // FetchBinanceP2PRate. Examples are a failed request, a non-JSON body, a
                    // missing price field or an unparsable price.
                    int rowIdx = _dgvRates.Rows.Add(name, "-", "-", "-", "Error");
                    _dgvRates.Rows[rowIdx].Cells["Status"].Style.ForeColor = Color.Red;
                }
            }

            // Add RedotPay manual rate row
            decimal redotBuy = 0, redotSell = 0;
            // No culture is passed, so the current culture decides the decimal separator. On
            // failure TryParse sets the value to 0, so blank or unreadable input drops out like
            // zero; negative input also drops out because the checks below need > 0.
            decimal.TryParse(_txtRedotBuy.Text.Trim(), out redotBuy);
            decimal.TryParse(_txtRedotSell.Text.Trim(), out redotSell);

            // The manual row always comes after the exchange rows and has a tinted background. It
            // competes for best buy and best sell but does not add to successCount.
            if (redotBuy > 0 || redotSell > 0)
            {
                string spread = (redotBuy > 0 && redotSell > 0) ? (redotBuy - redotSell).ToString("N2") : "-";
                int rowIdx = _dgvRates.Rows.Add("RedotPay", 
                    redotBuy > 0 ? redotBuy.ToString("N2") : "-", 
                    redotSell > 0 ? redotSell.ToString("N2") : "-", 
                    spread, "Manual");
                _dgvRates.Rows[rowIdx].Cells["Status"].Style.ForeColor = Color.FromArgb(139, 0, 0);
                _dgvRates.Rows[rowIdx].Cells["Status"].Style.Font = new Font("Segoe UI", 9, FontStyle.Italic);
                _dgvRates.Rows[rowIdx].DefaultCellStyle.BackColor = Color.FromArgb(255, 248, 240);
                if (redotBuy > 0) _dgvRates.Rows[rowIdx].Cells["BuyRate"].Style.ForeColor = Color.FromArgb(0, 100, 0);
                if (redotSell > 0) _dgvRates.Rows[rowIdx].Cells["SellRate"].Style.ForeColor = Color.FromArgb(180, 0, 0);

                if (redotBuy > 0 && redotBuy < bestBuy) { bestBuy = redotBuy; bestBuyExchange = "RedotPay"; }
                if (redotSell > 0 && redotSell > bestSell) { bestSell = redotSell; bestSellExchange = "RedotPay"; }
            }

            // Local time in 12-hour form with an AM/PM designator, such as "03:07:45 PM". The date
            // is not shown.
            _lblLastUpdated.Text = $"Last Updated: {DateTime.Now:hh:mm:ss tt}";

            // If bestBuy is still MaxValue, no row had a positive buy rate. The label then falls
            // back to a dash instead of showing the sentinel.
            if (bestBuy < decimal.MaxValue)
                _lblBestBuy.Text = $"Best Buy: {bestBuyExchange} @ {bestBuy:N2} PKR";
            else
                _lblBestBuy.Text = "Best Buy: -";

            if (bestSell > 0)
                _lblBestSell.Text = $"Best Sell: {bestSellExchange} @ {bestSell:N2} PKR";
            else
                _lblBestSell.Text = "Best Sell: -";

            // The manual row is left out of both numbers, so this reads like "5 of 7 exchanges
            // loaded". The text is green if at least one exchange gave a rate, otherwise red.
            _lblStatus.Text = $"{successCount} of {Exchanges.Length} exchanges loaded";
            _lblStatus.ForeColor = successCount > 0 ? Color.Green : Color.Red;

            // Re-enabling the button is the last step. Until then, OnTabSelected and the button
            // both stay blocked from starting another fetch.
            _btnRefresh.Enabled = true;
            _btnRefresh.Text = "Refresh Rates";
        }

        /// <summary>
        /// Returns the average of the first up-to-three ad prices for the given trade type, or 0
        /// when the response has no ad array or it is empty. Unlike the other fetchers, exceptions
        /// are not caught here and reach FetchAllRates.
        /// </summary>
        private async Task<decimal> FetchBinanceP2PRate(string tradeType)
        {
            // Doubled braces in the interpolated string produce literal JSON braces. tradeType is
            // inserted verbatim. Five rows are requested, but at most three are averaged.
            var json = $"{{\"page\":1,\"rows\":5,\"payTypes\":[],\"asset\":\"USDT\",\"tradeType\":\"{tradeType}\",\"fiat\":\"PKR\",\"publisherType\":null,\"merchantCheck\":true}}";

            var request = new HttpRequestMessage(HttpMethod.Post, BinanceP2PUrl);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            request.Headers.Add("User-Agent", "FenneLor/9.2");

            // The HTTP status code is not checked; whatever body comes back is parsed. A non-JSON
            // body makes JObject.Parse throw.
            var response = await _httpClient.SendAsync(request);
            string responseBody = await response.Content.ReadAsStringAsync();

            var data = JObject.Parse(responseBody);
            var ads = data["data"] as JArray;
            if (ads != null && ads.Count > 0)
            {
                decimal total = 0;
                // For example, ads priced 280.00, 281.00 and 282.50 give 843.50 / 3 = 281.1666…,
                // which the grid shows as 281.17. With only one ad, count is 1 and that price is
                // returned as is.
                int count = Math.Min(3, ads.Count);
                for (int i = 0; i < count; i++)
                {
                    // The invariant culture makes '.' the decimal separator whatever the machine
                    // locale. A missing adv or price entry throws here and ends the whole Binance
                    // lookup.
                    total += decimal.Parse(ads[i]["adv"]["price"].ToString(), CultureInfo.InvariantCulture);
                }
                return total / count;
            }
            return 0;
        }

        /// <summary>
        /// Item1 is the buy rate and Item2 the sell rate. Each side has its own try block, so a
        /// failure zeroes only that side and the method never throws.
        /// </summary>
        private async Task<Tuple<decimal, decimal>> FetchBybitP2PRate()
        {
            decimal buyRate = 0, sellRate = 0;
            
            try
            {
                // Bybit P2P API - Buy ads (side = 1)
                var json = "{\"tokenId\":\"USDT\",\"currencyId\":\"PKR\",\"side\":\"1\",\"size\":\"5\",\"page\":\"1\"}";
                // A new HttpRequestMessage is built for each side because HttpClient refuses to
                // send the same request message twice.
                var request = new HttpRequestMessage(HttpMethod.Post, "https://api2.bybit.com/fiat/otc/item/online");
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                request.Headers.Add("User-Agent", "FenneLor/9.2");
                
                var response = await _httpClient.SendAsync(request);
                string body = await response.Content.ReadAsStringAsync();
                var data = JObject.Parse(body);
                // The null-conditional covers a missing "result". The as-cast yields null when
                // "items" is absent or not an array, and either case leaves the rate at 0.
                var items = data["result"]?["items"] as JArray;
                if (items != null && items.Count > 0)
                {
                    decimal total = 0;
                    int count = Math.Min(3, items.Count);
                    for (int i = 0; i < count; i++)
                        total += decimal.Parse(items[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    buyRate = total / count;
                }
            }
            catch (Exception) { }

            try
            {
                // Bybit P2P API - Sell ads (side = 0)
                var json = "{\"tokenId\":\"USDT\",\"currencyId\":\"PKR\",\"side\":\"0\",\"size\":\"5\",\"page\":\"1\"}";
                var request = new HttpRequestMessage(HttpMethod.Post, "https://api2.bybit.com/fiat/otc/item/online");
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                request.Headers.Add("User-Agent", "FenneLor/9.2");
                
                var response = await _httpClient.SendAsync(request);
                string body = await response.Content.ReadAsStringAsync();
                var data = JObject.Parse(body);
                var items = data["result"]?["items"] as JArray;
                if (items != null && items.Count > 0)
                {
                    decimal total = 0;
                    int count = Math.Min(3, items.Count);
                    for (int i = 0; i < count; i++)
                        total += decimal.Parse(items[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    sellRate = total / count;
                }
            }
            catch (Exception) { }

            return Tuple.Create(buyRate, sellRate);
        }

        /// <summary>
        /// Uses GET, with every filter in the query string. The side parameter chooses which array
        /// under "data" is read, and each side fails independently to 0.
        /// </summary>
        private async Task<Tuple<decimal, decimal>> FetchOKXP2PRate()
        {
            decimal buyRate = 0, sellRate = 0;

            try
            {
                // OKX P2P API - Buy ads
                var url = "https://www.okx.com/v3/c2c/tradingOrders/books?quoteCurrency=PKR&baseCurrency=USDT&side=buy&paymentMethod=all&userType=all&showTrade=false&showFollow=false&showAlreadyTraded=false&isAbleFilter=false";
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Add("User-Agent", "FenneLor/9.2");
                
                var response = await _httpClient.SendAsync(request);
                string body = await response.Content.ReadAsStringAsync();
                var data = JObject.Parse(body);
                // For the buy request, prices come from data.buy. The sell request below reads
                // data.sell instead.
                var items = data["data"]?["buy"] as JArray;
                if (items != null && items.Count > 0)
                {
                    decimal total = 0;
                    int count = Math.Min(3, items.Count);
                    for (int i = 0; i < count; i++)
                        total += decimal.Parse(items[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    buyRate = total / count;
                }
            }
            catch (Exception) { }

            try
            {
                // OKX P2P API - Sell ads
                var url = "https://www.okx.com/v3/c2c/tradingOrders/books?quoteCurrency=PKR&baseCurrency=USDT&side=sell&paymentMethod=all&userType=all&showTrade=false&showFollow=false&showAlreadyTraded=false&isAbleFilter=false";
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Add("User-Agent", "FenneLor/9.2");
                
                var response = await _httpClient.SendAsync(request);
                string body = await response.Content.ReadAsStringAsync();
                var data = JObject.Parse(body);
                var items = data["data"]?["sell"] as JArray;
                if (items != null && items.Count > 0)
                {
                    decimal total = 0;
                    int count = Math.Min(3, items.Count);
                    for (int i = 0; i < count; i++)
                        total += decimal.Parse(items[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    sellRate = total / count;
                }
            }
            catch (Exception) { }

            return Tuple.Create(buyRate, sellRate);
        }

        /// <summary>
        /// Same two-sided pattern as the Bybit fetcher. The side goes in the JSON body and the ads
        /// come from data.dataList.
        /// </summary>
        private async Task<Tuple<decimal, decimal>> FetchBitgetP2PRate()
        {
            decimal buyRate = 0, sellRate = 0;

            try
            {
                // Bitget P2P API - Buy ads
                var json = "{\"fiat\":\"PKR\",\"coin\":\"USDT\",\"side\":\"buy\",\"page\":\"1\",\"size\":\"5\"}";
                var request = new HttpRequestMessage(HttpMethod.Post, "https://www.bitget.com/v1/p2p/pub/adv/queryAdvList");
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                request.Headers.Add("User-Agent", "FenneLor/9.2");
                
                var response = await _httpClient.SendAsync(request);
                string body = await response.Content.ReadAsStringAsync();
                var data = JObject.Parse(body);
                // Any missing level, or a non-array dataList, leaves buyRate at 0 and no
                // exception.
                var items = data["data"]?["dataList"] as JArray;
                if (items != null && items.Count > 0)
                {
                    decimal total = 0;
                    int count = Math.Min(3, items.Count);
                    for (int i = 0; i < count; i++)
                        total += decimal.Parse(items[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    buyRate = total / count;
                }
            }
            catch (Exception) { }

            try
            {
                // Bitget P2P API - Sell ads
                var json = "{\"fiat\":\"PKR\",\"coin\":\"USDT\",\"side\":\"sell\",\"page\":\"1\",\"size\":\"5\"}";
                var request = new HttpRequestMessage(HttpMethod.Post, "https://www.bitget.com/v1/p2p/pub/adv/queryAdvList");
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                request.Headers.Add("User-Agent", "FenneLor/9.2");
                
                var response = await _httpClient.SendAsync(request);
                string body = await response.Content.ReadAsStringAsync();
                var data = JObject.Parse(body);
                var items = data["data"]?["dataList"] as JArray;
                if (items != null && items.Count > 0)
                {
                    decimal total = 0;
                    int count = Math.Min(3, items.Count);
                    for (int i = 0; i < count; i++)
                        total += decimal.Parse(items[i]["price"].ToString(), CultureInfo.InvariantCulture);
                    sellRate = total / count;
                }
            }
            catch (Exception) { }

            return Tuple.Create(buyRate, sellRate);
        }

        /// <summary>
        /// Serves every id without its own fetcher. Unlike the others, it takes the first price
        /// entry as given rather than averaging several ads.
        /// </summary>
        private async Task<Tuple<decimal, decimal>> FetchP2PArmyRate(string market)
        {
            decimal buyRate = 0, sellRate = 0;

            try
            {
                // market is inserted verbatim into the JSON, and limit asks for up to five
                // entries.
                var json = $"{{\"market\":\"{market}\",\"fiat\":\"PKR\",\"asset\":\"USDT\",\"limit\":5}}";
                var request = new HttpRequestMessage(HttpMethod.Post, "https://p2p.army/v1/api/get_p2p_prices");
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                request.Headers.Add("User-Agent", "FenneLor/9.2");
                
                var response = await _httpClient.SendAsync(request);
                string body = await response.Content.ReadAsStringAsync();
                var data = JObject.Parse(body);
                
                var prices = data["prices"] as JArray;
                if (prices != null && prices.Count > 0)
                {
                    var first = prices[0];
                    // NumberStyles.Number accepts a sign, thousands separators and a '.' decimal
                    // point. A failed parse leaves the side at 0, so the top-level fallback below
                    // can still fill it.
                    if (first["buy"] != null) decimal.TryParse(first["buy"].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out buyRate);
                    if (first["sell"] != null) decimal.TryParse(first["sell"].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out sellRate);
                }
                // Alternative format
                if (buyRate == 0 && data["buy"] != null) decimal.TryParse(data["buy"].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out buyRate);
                // Each side falls back on its own. If prices[0] had buy 280.1 but no sell, only
                // sellRate is read from a top-level "sell" field.
                if (sellRate == 0 && data["sell"] != null) decimal.TryParse(data["sell"].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out sellRate);
            }
            catch (Exception) { }

            return Tuple.Create(buyRate, sellRate);
        }
    }
}
