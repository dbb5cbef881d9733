/*
 * Builds and runs one WinForms tab that shows prayer times downloaded from a remote timings API.
 * Its layout depends on whether today falls inside one of the fixed Ramadan ranges: in Ramadan
 * mode it shows sehar and iftar boxes with countdowns and a 30-day calendar grid; otherwise it
 * shows six prayer-time cards with a next-prayer countdown. Initialize picks the mode once,
 * guesses the city from the local time zone, builds the page and creates a one-second timer, but
 * fetches nothing. The first OnTabSelected call downloads the data and starts the timer. The
 * loaders store parsed times in shared nullable DateTime fields, and the mode's tick handler reads
 * them every second to refresh the countdown labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace FenneLor.Tabs
{
    public class RamadanTabHelper
    {
        /// <summary>
        /// Root of every request URL; the loaders append the timingsByCity or calendarByCity path
        /// plus date, city, country and method to it.
        /// </summary>
        private const string API_BASE = "https://api.aladhan.com/v1";
        /// <summary>
        /// Sent as the method query parameter in every request, so today's timings, tomorrow's
        /// sehar and the month calendar all come from the same calculation.
        /// </summary>
        private const int DEFAULT_METHOD = 1; // University of Islamic Sciences, Karachi

        /// <summary>
        /// Set once in Initialize and never changed afterwards; it chooses which page is built,
        /// which tick handler runs and which loaders the tab-select and city-change paths call.
        /// </summary>
        private bool _isRamadanMode = false;
        /// <summary>
        /// Guards OnTabSelected so the network fetch runs only until at least one time has been
        /// parsed; a failed load leaves it false, so selecting the tab again retries.
        /// </summary>
        private bool _dataLoaded = false;

        // Current city/country — will auto-detect from system timezone
        private string _city = "Karachi";
        private string _country = "Pakistan";
        private int _rozaNumber = 0; // 0 = not Ramadan, 1-30 = Ramadan day

        /// <summary>
        /// Kept only so Initialize can add the built page to it.
        /// </summary>
        private TabControl _parentTabControl;
        /// <summary>
        /// Holds whichever page was built, by BuildRamadanTab or by BuildPrayerTab, and is exposed
        /// through the TabPage property.
        /// </summary>
        private TabPage _ramadanTab;

        // Ramadan explicit dates for global accuracy
        private static readonly Dictionary<int, (DateTime Start, DateTime End, DateTime ActualStart)> RamadanDates = new Dictionary<int, (DateTime, DateTime, DateTime)>
        {
            { 2025, (new DateTime(2025, 2, 28), new DateTime(2025, 3, 31), new DateTime(2025, 3, 2)) },
            { 2026, (new DateTime(2026, 2, 16), new DateTime(2026, 3, 21), new DateTime(2026, 2, 19)) },
            { 2027, (new DateTime(2027, 2, 5), new DateTime(2027, 3, 10), new DateTime(2027, 2, 8)) },
            { 2028, (new DateTime(2028, 1, 25), new DateTime(2028, 2, 28), new DateTime(2028, 1, 28)) },
            { 2029, (new DateTime(2029, 1, 14), new DateTime(2029, 2, 14), new DateTime(2029, 1, 16)) },
            { 2030, (new DateTime(2030, 1, 3), new DateTime(2030, 2, 3), new DateTime(2030, 1, 5)) },
            { 2031, (new DateTime(2030, 12, 23), new DateTime(2031, 1, 23), new DateTime(2030, 12, 26)) }
        };

        // Major Pakistani cities for the dropdown
        private static readonly string[][] PakistaniCities = new string[][]
        {
            new[] {"Karachi", "Pakistan"},
            new[] {"Lahore", "Pakistan"},
            new[] {"Islamabad", "Pakistan"},
            new[] {"Rawalpindi", "Pakistan"},
            new[] {"Faisalabad", "Pakistan"},
            new[] {"Multan", "Pakistan"},
            new[] {"Peshawar", "Pakistan"},
            new[] {"Quetta", "Pakistan"},
            new[] {"Hyderabad", "Pakistan"},
            new[] {"Sialkot", "Pakistan"},
            new[] {"Sukkur", "Pakistan"},
            new[] {"Bahawalpur", "Pakistan"},
            new[] {"Gujranwala", "Pakistan"},
            new[] {"Abbottabad", "Pakistan"},
            new[] {"Dera Ghazi Khan", "Pakistan"},
            new[] {"Larkana", "Pakistan"},
            new[] {"Mirpur Khas", "Pakistan"},
            new[] {"Nawabshah", "Pakistan"},
            new[] {"Dubai", "United Arab Emirates"},
            new[] {"Riyadh", "Saudi Arabia"},
            new[] {"Jeddah", "Saudi Arabia"},
            new[] {"London", "United Kingdom"},
            new[] {"Toronto", "Canada"},
            new[] {"New York", "United States"},
        };

        // Today's timings
        private DateTime? _todaySehar;
        /// <summary>
        /// Today's Maghrib time as a full DateTime, or null when missing or unparseable; the
        /// Ramadan tick handler counts down to it.
        /// </summary>
        private DateTime? _todayIftar;
        /// <summary>
        /// Tomorrow's Fajr, moved onto tomorrow's date by LoadTomorrowSehar; used only once today's
        /// sehar has passed.
        /// </summary>
        private DateTime? _tomorrowSehar; // for countdown when next day

        // Controls
        private Label _headerLabel;
        private Label _rozaNumberLabel;
        private Label _seharTimeLabel;
        private Label _iftarTimeLabel;
        private Label _seharCountdownLabel;
        private Label _iftarCountdownLabel;
        private Label _statusLabel;
        private Timer _countdownTimer;
        private DataGridView _calendarGrid;
        private Panel _todayPanel;
        private Panel _calendarPanel;

        // City selector
        private ComboBox _cityComboBox;

        // Store today's raw timings
        private JObject _todayTimings;

        /// <summary>
        /// Null until Initialize has run, because the page is created by one of the two builders.
        /// </summary>
        public TabPage TabPage => _ramadanTab;

        // Check if current date falls within Ramadan dates
        public static bool IsRamadanPeriod()
        {
            // Each of the three checks below compares today against the Start..End range of one
            // dictionary entry, inclusive at both ends. The previous-year and next-year keys are
            // checked because an entry's range can cross the turn of the year. For example, an
            // entry keyed to the following year whose Start is in late December is matched only by
            // the year + 1 lookup while today is still in December.
            DateTime today = DateTime.Today;
            int year = today.Year;

            // Check current year first
            if (RamadanDates.ContainsKey(year))
            {
                var r = RamadanDates[year];
                if (today >= r.Start && today <= r.End) return true;
            }
            // Check previous year (Ramadan can span Dec-Mar)
            if (RamadanDates.ContainsKey(year - 1))
            {
                var r = RamadanDates[year - 1];
                if (today >= r.Start && today <= r.End) return true;
            }
            // Check next year (its Ramadan can start in late December)
            if (RamadanDates.ContainsKey(year + 1))
            {
                var r = RamadanDates[year + 1];
                if (today >= r.Start && today <= r.End) return true;
            }

            // Also reached when today's year and its neighbours have no entry, so dates outside
            // the table always select the prayer-times layout.
            return false;
        }

        /// <summary>
        /// Must be called once before OnTabSelected, because it creates the page, the labels and
        /// the timer that the loaders and tick handlers write to.
        /// </summary>
        public void Initialize(TabControl parentTabControl)
        {
            _parentTabControl = parentTabControl;
            // The mode is decided here only, so the tab keeps its layout even if the app stays
            // open across the start or end of a Ramadan range.
            _isRamadanMode = IsRamadanPeriod();

            // Auto-detect city from system timezone
            DetectCityFromTimezone();

            // The city has to be detected before building, because both builders preselect _city
            // in the combo box.
            if (_isRamadanMode)
                BuildRamadanTab();
            else
                BuildPrayerTab();

            _parentTabControl.TabPages.Add(_ramadanTab);

            // The timer is created but not started; OnTabSelected starts it after the first load,
            // so ticks never run before data has been requested.
            _countdownTimer = new Timer();
            _countdownTimer.Interval = 1000;

            // Exactly one tick handler is attached, matching the layout built above, because each
            // handler touches only its own layout's labels.
            if (_isRamadanMode)
                _countdownTimer.Tick += CountdownTimer_Tick_Ramadan;
            else
                _countdownTimer.Tick += CountdownTimer_Tick_Prayer;
        }

        /// <summary>
        /// Called each time the tab is selected. It does work only while _dataLoaded is false, and
        /// each such call sends new requests.
        /// </summary>
        public async Task OnTabSelected()
        {
            if (!_dataLoaded)
            {
                if (_isRamadanMode)
                {
                    // Set Roza number based on Ramadan start date for this year
                    int yr = DateTime.Today.Year;
                    // Roza numbering uses only the current year's entry and counts from
                    // ActualStart, not Start. Example: ActualStart three days before today gives
                    // Days = 3, so Roza 4. A day before ActualStart leaves the number at 0 and the
                    // label unchanged.
                    if (RamadanDates.ContainsKey(yr))
                    {
                        var actualStart = RamadanDates[yr].ActualStart;
                        if (DateTime.Today >= actualStart)
                        {
                            _rozaNumber = (DateTime.Today - actualStart).Days + 1;
                            if (_rozaNumber > 30) _rozaNumber = 30;
                            _rozaNumberLabel.Text = $"Roza {_rozaNumber} of 30  •  {_city}, {_country}";
                        }
                    }
                    // Today's timings come first because LoadTodayTimings also fetches tomorrow's
                    // sehar and rewrites the roza label; the calendar follows once both are done.
                    await LoadTodayTimings();
                    await LoadMonthCalendar();
                }
                else
                {
                    await LoadPrayerTimings();
                }

                // Start is reached on every retry as well, which is harmless because starting a
                // running Timer keeps it running.
                _countdownTimer.Start();
                // In Ramadan mode this needs a parsed sehar or iftar, in prayer mode a parsed
                // prayer time.
                _dataLoaded = _isRamadanMode
                    ? _todaySehar.HasValue || _todayIftar.HasValue
                    : Array.Exists(_prayerDateTimes, t => t.HasValue);
            }
        }

        /// <summary>
        /// Stops the tick handlers from firing and releases the timer. The null checks allow a call
        /// even when Initialize never ran.
        /// </summary>
        public void Dispose()
        {
            _countdownTimer?.Stop();
            _countdownTimer?.Dispose();
        }

        // ─────────────────────────────────────────────────────────────────
        // UI BUILDING
        // ─────────────────────────────────────────────────────────────────

        // Detect city/country from system timezone (works on any PC worldwide)
        private void DetectCityFromTimezone()
        {
            // Matches substrings of the local time-zone id in order, and the first match wins.
            // "Arabian" is tested before "Arab Standard" because the two zones map to different
            // cities. Any id that matches nothing keeps the Karachi/Pakistan field defaults.
            string tzId = TimeZoneInfo.Local.Id;
            if (tzId.Contains("Pakistan") || tzId.Contains("Karachi"))
            { _city = "Karachi"; _country = "Pakistan"; }
            else if (tzId.Contains("Arabian") || tzId.Contains("Dubai"))
            { _city = "Dubai"; _country = "United Arab Emirates"; }
            else if (tzId.Contains("Arab Standard") || tzId.Contains("Riyadh") || tzId.Contains("Saudi"))
            { _city = "Riyadh"; _country = "Saudi Arabia"; }
            else if (tzId.Contains("GMT") || tzId.Contains("London") || tzId.Contains("British"))
            { _city = "London"; _country = "United Kingdom"; }
            else if (tzId.Contains("Eastern") && tzId.Contains("US"))
            { _city = "New York"; _country = "United States"; }
            else if (tzId.Contains("Toronto") || (tzId.Contains("Eastern") && tzId.Contains("Canada")))
            { _city = "Toronto"; _country = "Canada"; }
            // Default stays Karachi/Pakistan
        }

        // ── NON-RAMADAN: 5 PRAYER TIMES TAB ──

        private Panel _prayerTopPanel;
        /// <summary>
        /// Fill-docked panel that hosts the six cards and the status line under them.
        /// </summary>
        private Panel _prayerCardsPanel;
        private Label _prayerHeaderLabel;
        private Label _prayerDateLabel;
        private Label _prayerCityLabel;
        /// <summary>
        /// Shows the nearest upcoming entry of _prayerNames; UpdateNextPrayer rewrites it every
        /// tick.
        /// </summary>
        private Label _nextPrayerLabel;
        private Label _nextPrayerCountdownLabel;
        /// <summary>
        /// The two label arrays, the cards and _prayerDateTimes are parallel to _prayerNames, so
        /// index i always refers to the same entry in each.
        /// </summary>
        private Label[] _prayerNameLabels;
        private Label[] _prayerTimeLabels;
        private Panel[] _prayerCards;
        /// <summary>
        /// Null entries mean the time was missing or could not be parsed; UpdateNextPrayer skips
        /// them.
        /// </summary>
        private DateTime?[] _prayerDateTimes;

        /// <summary>
        /// Order matters: it matches the card colours and subtitles, the times array in
        /// LoadPrayerTimings, and the chronological scan in UpdateNextPrayer. Sunrise is included,
        /// so "Next: Sunrise" can be shown.
        /// </summary>
        private string[] _prayerNames = { "Fajr", "Sunrise", "Dhuhr", "Asr", "Maghrib", "Isha" };

        /// <summary>
        /// Builds the non-Ramadan page. Its labels start as placeholders until LoadPrayerTimings
        /// fills them.
        /// </summary>
        private void BuildPrayerTab()
        {
            _ramadanTab = new TabPage();
            _ramadanTab.Text = "Prayer Times";
            _ramadanTab.BackColor = Color.FromArgb(245, 245, 240);
            _ramadanTab.Padding = new Padding(6);

            // Top panel with city + next prayer
            _prayerTopPanel = new Panel();
            _prayerTopPanel.Dock = DockStyle.Top;
            _prayerTopPanel.Height = 105;
            _prayerTopPanel.BackColor = Color.FromArgb(20, 55, 80);
            _prayerTopPanel.Padding = new Padding(10);
            BuildPrayerTopPanel();

            // Prayer cards panel (6 cards in a 3x2 grid)
            _prayerCardsPanel = new Panel();
            _prayerCardsPanel.Dock = DockStyle.Fill;
            _prayerCardsPanel.Padding = new Padding(8, 12, 8, 8);
            _prayerCardsPanel.BackColor = Color.FromArgb(245, 245, 240);
            BuildPrayerCards();

            // The Fill panel is added before the Top panel so that WinForms docks the top strip
            // first and the cards panel takes only the space left below it.
            _ramadanTab.Controls.Add(_prayerCardsPanel);
            _ramadanTab.Controls.Add(_prayerTopPanel);
        }

        /// <summary>
        /// Lays out the header, date, city selector and next-prayer labels at fixed pixel positions
        /// inside the top strip.
        /// </summary>
        private void BuildPrayerTopPanel()
        {
            _prayerHeaderLabel = new Label();
            _prayerHeaderLabel.Text = "Prayer Times";
            _prayerHeaderLabel.Font = new Font("Segoe UI", 16, FontStyle.Bold);
            _prayerHeaderLabel.ForeColor = Color.White;
            _prayerHeaderLabel.Location = new Point(12, 6);
            _prayerHeaderLabel.AutoSize = true;
            _prayerTopPanel.Controls.Add(_prayerHeaderLabel);

            _prayerDateLabel = new Label();
            // Shows the Gregorian date only; LoadPrayerTimings appends the Hijri date when the
            // response has one.
            _prayerDateLabel.Text = DateTime.Today.ToString("dddd, dd MMMM yyyy");
            _prayerDateLabel.Font = new Font("Segoe UI", 9F);
            _prayerDateLabel.ForeColor = Color.FromArgb(180, 200, 220);
            _prayerDateLabel.Location = new Point(14, 34);
            _prayerDateLabel.AutoSize = true;
            _prayerTopPanel.Controls.Add(_prayerDateLabel);

            Label cityLbl = new Label();
            cityLbl.Text = "City:";
            cityLbl.Font = new Font("Segoe UI", 9F);
            cityLbl.ForeColor = Color.FromArgb(180, 200, 220);
            cityLbl.Location = new Point(370, 8);
            cityLbl.AutoSize = true;
            _prayerTopPanel.Controls.Add(cityLbl);

            _cityComboBox = new ComboBox();
            _cityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _cityComboBox.Font = new Font("Segoe UI", 9F);
            _cityComboBox.Location = new Point(402, 5);
            _cityComboBox.Size = new Size(150, 25);
            // Items are added in the same order as PakistaniCities, so a combo index can be used
            // directly as an index into that array in CityComboBox_SelectedIndexChanged.
            foreach (var city in PakistaniCities) _cityComboBox.Items.Add(city[0]);
            int cIdx = _cityComboBox.Items.IndexOf(_city);
            // Falls back to the first entry when _city is not in the list. The index is set before
            // the handler is attached on the next line, so building the panel does not send a
            // request.
            _cityComboBox.SelectedIndex = cIdx >= 0 ? cIdx : 0;
            _cityComboBox.SelectedIndexChanged += CityComboBox_SelectedIndexChanged;
            _prayerTopPanel.Controls.Add(_cityComboBox);

            _nextPrayerLabel = new Label();
            _nextPrayerLabel.Text = "Loading...";
            _nextPrayerLabel.Font = new Font("Segoe UI", 12, FontStyle.Bold);
            _nextPrayerLabel.ForeColor = Color.FromArgb(100, 200, 150); // Green
            _nextPrayerLabel.Location = new Point(12, 60);
            _nextPrayerLabel.AutoSize = true;
            _prayerTopPanel.Controls.Add(_nextPrayerLabel);

            _nextPrayerCountdownLabel = new Label();
            _nextPrayerCountdownLabel.Text = "";
            _nextPrayerCountdownLabel.Font = new Font("Segoe UI", 10F);
            _nextPrayerCountdownLabel.ForeColor = Color.FromArgb(218, 185, 107);
            _nextPrayerCountdownLabel.Location = new Point(12, 82);
            _nextPrayerCountdownLabel.AutoSize = true;
            _prayerTopPanel.Controls.Add(_nextPrayerCountdownLabel);
        }

        /// <summary>
        /// Creates the six cards in a three-column grid and keeps references to their panels and
        /// time labels so the loader and UpdateNextPrayer can update them.
        /// </summary>
        private void BuildPrayerCards()
        {
            _prayerNameLabels = new Label[6];
            _prayerTimeLabels = new Label[6];
            _prayerCards = new Panel[6];
            // Allocated here, so _prayerDateTimes exists from construction on, with every entry
            // null until a successful load.
            _prayerDateTimes = new DateTime?[6];

            Color[] cardColors = {
                Color.FromArgb(35, 80, 65),   // Fajr - dark green
                Color.FromArgb(70, 110, 50),  // Sunrise - yellow-green (not an actual prayer)
                Color.FromArgb(20, 55, 80),   // Dhuhr - blue
                Color.FromArgb(140, 90, 30),  // Asr - gold/amber
                Color.FromArgb(100, 45, 30),  // Maghrib - red/orange
                Color.FromArgb(30, 30, 60)    // Isha - dark blue/purple
            };

            string[] subtitles = { "(Subah)", "(Tulu-e-Aftab)", "(Zuhr)", "(Asr)", "(Maghrib)", "(Isha)" };

            // Cards are 170x110 px with 10 px between them both across and down.
            int cardW = 170, cardH = 110, gapX = 10;
            int startX = 8, startY = 5;

            for (int i = 0; i < 6; i++)
            {
                // Example: i = 4 gives col 1, row 1, so the card goes at x = 8 + 1 * 180 = 188, y
                // = 5 + 1 * 120 = 125.
                int col = i % 3;
                int row = i / 3;

                Panel card = new Panel();
                card.Location = new Point(startX + col * (cardW + gapX), startY + row * (cardH + gapX));
                card.Size = new Size(cardW, cardH);
                card.BackColor = cardColors[i];
                _prayerCards[i] = card;

                // Prayer name
                Label nameLbl = new Label();
                nameLbl.Text = _prayerNames[i];
                nameLbl.Font = new Font("Segoe UI", 11, FontStyle.Bold);
                nameLbl.ForeColor = Color.FromArgb(220, 220, 210);
                nameLbl.Location = new Point(10, 8);
                nameLbl.AutoSize = true;
                card.Controls.Add(nameLbl);
                _prayerNameLabels[i] = nameLbl;

                // Subtitle
                Label subLbl = new Label();
                subLbl.Text = subtitles[i];
                subLbl.Font = new Font("Segoe UI", 7.5F, FontStyle.Italic);
                subLbl.ForeColor = Color.FromArgb(160, 160, 155);
                subLbl.Location = new Point(12, 28);
                subLbl.AutoSize = true;
                card.Controls.Add(subLbl);

                // Time display
                Label timeLbl = new Label();
                timeLbl.Text = "--:--";
                timeLbl.Font = new Font("Segoe UI", 22, FontStyle.Bold);
                timeLbl.ForeColor = Color.White;
                timeLbl.Location = new Point(8, 52);
                timeLbl.AutoSize = true;
                card.Controls.Add(timeLbl);
                _prayerTimeLabels[i] = timeLbl;

                _prayerCardsPanel.Controls.Add(card);
            }

            _prayerCityLabel = new Label();
            _prayerCityLabel.Text = "Loading prayer times...";
            _prayerCityLabel.Font = new Font("Segoe UI", 8.5F);
            _prayerCityLabel.ForeColor = Color.FromArgb(120, 120, 120);
            // Sits 8 px under the second row: 5 + 2 * 120 + 8 = 253.
            _prayerCityLabel.Location = new Point(10, startY + 2 * (cardH + gapX) + 8);
            _prayerCityLabel.AutoSize = true;
            _prayerCardsPanel.Controls.Add(_prayerCityLabel);
        }

        /// <summary>
        /// Fetches today's timings for _city and _country, fills the six cards, appends the Hijri
        /// date and refreshes the next-prayer display. Every failure ends up as text in
        /// _prayerCityLabel instead of an exception.
        /// </summary>
        private async Task LoadPrayerTimings()
        {
            try
            {
                _prayerCityLabel.Text = "Loading times for " + _city + "...";
                // Sets the process-wide protocol before the request, so it also affects other HTTP
                // calls made by the process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // The API takes the date in day-month-year order within the URL path.
                string date = DateTime.Today.ToString("dd-MM-yyyy");
                // method=1 = University of Islamic Sciences, Karachi (best for Pakistan)
                string url = string.Format("{0}/timingsByCity/{1}?city={2}&country={3}&method={4}",
                    API_BASE, date, Uri.EscapeDataString(_city), Uri.EscapeDataString(_country), DEFAULT_METHOD);

                // A new client and handler are built for each call and disposed at the end of the
                // using blocks; the handler goes through the system proxy settings.
                using (var handler = new HttpClientHandler { Proxy = System.Net.WebRequest.GetSystemWebProxy(), UseProxy = true })
                using (var client = new HttpClient(handler))
                {
                    // Fast load with 15 sec timeout
                    client.Timeout = TimeSpan.FromSeconds(15);
                    string json = await client.GetStringAsync(url);
                    JObject response = JObject.Parse(json);

                    // A missing "code" gives null, which is not equal to 200, so it takes the
                    // error branch rather than throwing here.
                    if (response["code"]?.Value<int>() == 200)
                    {
                        JObject timings = response["data"]["timings"] as JObject;
                        string fajr = CleanTime(timings["Fajr"]?.ToString());
                        string sunrise = CleanTime(timings["Sunrise"]?.ToString());
                        string dhuhr = CleanTime(timings["Dhuhr"]?.ToString());
                        string asr = CleanTime(timings["Asr"]?.ToString());
                        string maghrib = CleanTime(timings["Maghrib"]?.ToString());
                        string isha = CleanTime(timings["Isha"]?.ToString());

                        // This order must match _prayerNames, because index i writes card i.
                        string[] times = { fajr, sunrise, dhuhr, asr, maghrib, isha };
                        for (int i = 0; i < 6; i++)
                        {
                            _prayerTimeLabels[i].Text = times[i];
                            // Parses the 12-hour text produced by CleanTime back into today's
                            // DateTime; text CleanTime could not convert yields null.
                            _prayerDateTimes[i] = ParseTimeToday(times[i]);
                        }

                        // Show Hijri date
                        string hijriDay = response["data"]?["date"]?["hijri"]?["day"]?.ToString() ?? "";
                        string hijriMonth = response["data"]?["date"]?["hijri"]?["month"]?["en"]?.ToString() ?? "";
                        string hijriYear = response["data"]?["date"]?["hijri"]?["year"]?.ToString() ?? "";
                        // The Hijri string is built only when a month name came back, so a partial
                        // response adds nothing to the date label.
                        string hijriDateStr = !string.IsNullOrEmpty(hijriMonth) ? hijriDay + " " + hijriMonth + " " + hijriYear : "";

                        _prayerDateLabel.Text = DateTime.Today.ToString("dddd, dd MMMM yyyy") +
                            (!string.IsNullOrEmpty(hijriDateStr) ? "  |  " + hijriDateStr : "");
                        _prayerCityLabel.Text = "Calculation method: University of Islamic Sciences, Karachi  |  " + _city + ", " + _country;

                        // Refreshes the next-prayer display at once rather than waiting for the
                        // first timer tick.
                        UpdateNextPrayer();
                    }
                    else
                    {
                        _prayerCityLabel.Text = "Could not fetch prayer times. Please check internet connection.";
                    }
                }
            }
            catch (System.Net.Http.HttpRequestException)
            {
                // The specific catches come before the general one; a timeout from client.Timeout
                // surfaces as TaskCanceledException, so it gets its own retry message.
                _prayerCityLabel.Text = "Could not connect to prayer times server. Check internet connection.";
            }
            catch (TaskCanceledException)
            {
                _prayerCityLabel.Text = "Prayer times request timed out. Try clicking another tab and come back.";
            }
            catch (Exception ex)
            {
                _prayerCityLabel.Text = "Error loading prayer times: " + ex.Message;
            }
        }

        /// <summary>
        /// Finds the first prayer, in _prayerNames order, whose parsed time is still ahead of now,
        /// marks its card with a border and shows the time left. Runs every second from the prayer
        /// tick.
        /// </summary>
        private void UpdateNextPrayer()
        {
            // Guards against being called before BuildPrayerCards has allocated the array.
            if (_prayerDateTimes == null) return;

            DateTime now = DateTime.Now;
            int nextIdx = -1;

            // The scan relies on the list being in chronological order; the first future entry is
            // the next one. Example: with Dhuhr at 12:30 PM, Asr at 4:15 PM and now 1:00 PM,
            // nextIdx ends on Asr.
            for (int i = 0; i < _prayerDateTimes.Length; i++)
            {
                if (_prayerDateTimes[i].HasValue && now < _prayerDateTimes[i].Value)
                {
                    nextIdx = i;
                    break;
                }
            }

            // Reset all card borders
            for (int i = 0; i < _prayerCards.Length; i++)
            {
                // Every border is cleared first, so only the current next prayer stays highlighted
                // as time moves on.
                _prayerCards[i].BorderStyle = BorderStyle.None;
            }

            if (nextIdx >= 0)
            {
                _prayerCards[nextIdx].BorderStyle = BorderStyle.FixedSingle;
                _nextPrayerLabel.Text = "Next: " + _prayerNames[nextIdx] + " at " + _prayerTimeLabels[nextIdx].Text;
                // Only the Hours, Minutes and Seconds parts are shown. Since every entry is a time
                // today and lies in the future, the gap is always under a day.
                TimeSpan rem = _prayerDateTimes[nextIdx].Value - now;
                _nextPrayerCountdownLabel.Text = string.Format("⏱ {0}h {1}m {2}s remaining", rem.Hours, rem.Minutes, rem.Seconds);
            }
            else
            {
                // Reached once Isha has passed, or when no time parsed at all.
                _nextPrayerLabel.Text = "All prayers for today have passed";
                _nextPrayerCountdownLabel.Text = "Next Fajr tomorrow, InshaAllah";
            }
        }

        private void CountdownTimer_Tick_Prayer(object sender, EventArgs e)
        {
            // Recomputes from the clock on every tick, so nothing is carried over between ticks.
            UpdateNextPrayer();
        }

        // ── RAMADAN TAB ──

        private void BuildRamadanTab()
        {
            // Builds the Ramadan page: a fixed-height today strip over a calendar grid that fills
            // the rest.
            _ramadanTab = new TabPage();
            _ramadanTab.Text = "☪ Ramadan";
            _ramadanTab.BackColor = Color.FromArgb(245, 245, 240);
            _ramadanTab.Padding = new System.Windows.Forms.Padding(6);

            // Top panel - today's timings
            _todayPanel = new Panel();
            _todayPanel.Dock = DockStyle.Top;
            _todayPanel.Height = 195;
            _todayPanel.BackColor = Color.FromArgb(25, 60, 50);
            _todayPanel.Padding = new Padding(10);
            BuildRamadanTodayPanel();

            // Bottom panel - full month calendar
            _calendarPanel = new Panel();
            _calendarPanel.Dock = DockStyle.Fill;
            _calendarPanel.Padding = new Padding(5, 8, 5, 5);
            BuildCalendarPanel();

            // Same docking order as the prayer page: the Fill panel is added first so the Top
            // strip keeps its 195 px.
            _ramadanTab.Controls.Add(_calendarPanel);
            _ramadanTab.Controls.Add(_todayPanel);
        }

        /// <summary>
        /// Lays out the header, the roza line, the city selector, the two time boxes and the status
        /// line at fixed pixel positions.
        /// </summary>
        private void BuildRamadanTodayPanel()
        {
            _headerLabel = new Label();
            _headerLabel.Text = "☪ Ramadan Mubarak";
            _headerLabel.Font = new Font("Segoe UI", 16, FontStyle.Bold);
            _headerLabel.ForeColor = Color.FromArgb(218, 185, 107);
            _headerLabel.Location = new Point(12, 6);
            _headerLabel.AutoSize = true;
            _todayPanel.Controls.Add(_headerLabel);

            _rozaNumberLabel = new Label();
            _rozaNumberLabel.Text = "Ramadan";
            _rozaNumberLabel.Font = new Font("Segoe UI", 10F, FontStyle.Italic);
            _rozaNumberLabel.ForeColor = Color.FromArgb(180, 180, 170);
            _rozaNumberLabel.Location = new Point(14, 34);
            _rozaNumberLabel.AutoSize = true;
            _todayPanel.Controls.Add(_rozaNumberLabel);

            Label cityLbl = new Label();
            cityLbl.Text = "City:";
            cityLbl.Font = new Font("Segoe UI", 9F);
            cityLbl.ForeColor = Color.FromArgb(180, 180, 170);
            cityLbl.Location = new Point(370, 8);
            cityLbl.AutoSize = true;
            _todayPanel.Controls.Add(cityLbl);

            // Same setup as in BuildPrayerTopPanel; only one of the two builders runs, so the
            // field ends up holding a single combo box.
            _cityComboBox = new ComboBox();
            _cityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _cityComboBox.Font = new Font("Segoe UI", 9F);
            _cityComboBox.Location = new Point(402, 5);
            _cityComboBox.Size = new Size(150, 25);
            foreach (var city in PakistaniCities) _cityComboBox.Items.Add(city[0]);
            int cIdx = _cityComboBox.Items.IndexOf(_city);
            // Selected before the handler is attached, so building the panel does not trigger a
            // load.
            _cityComboBox.SelectedIndex = cIdx >= 0 ? cIdx : 0;
            _cityComboBox.SelectedIndexChanged += CityComboBox_SelectedIndexChanged;
            _todayPanel.Controls.Add(_cityComboBox);

            // Sehar and Iftar boxes
            Panel seharBox = CreateTimeBox("SEHAR (Suhoor)", 12, 60, Color.FromArgb(35, 80, 65), out _seharTimeLabel, out _seharCountdownLabel);
            // The out parameters give the loaders and the tick handler direct access to the time
            // and countdown labels inside the box.
            _todayPanel.Controls.Add(seharBox);

            // Placed at x = 280, which is 13 px right of the sehar box's edge (12 + 255).
            Panel iftarBox = CreateTimeBox("IFTAR (Maghrib)", 280, 60, Color.FromArgb(100, 45, 30), out _iftarTimeLabel, out _iftarCountdownLabel);
            _todayPanel.Controls.Add(iftarBox);

            _statusLabel = new Label();
            _statusLabel.Text = "Loading prayer times...";
            _statusLabel.Font = new Font("Segoe UI", 8.5F);
            _statusLabel.ForeColor = Color.FromArgb(180, 180, 170);
            _statusLabel.Location = new Point(12, 168);
            _statusLabel.Size = new Size(540, 22);
            _todayPanel.Controls.Add(_statusLabel);
        }

        /// <summary>
        /// Builds one 255x100 coloured box with a title, a large time label and a countdown label,
        /// and returns the two labels through out parameters so the caller can update them later.
        /// </summary>
        private Panel CreateTimeBox(string title, int x, int y, Color bgColor, out Label timeLabel, out Label countdownLabel)
        {
            Panel box = new Panel();
            box.Location = new Point(x, y);
            box.Size = new Size(255, 100);
            box.BackColor = bgColor;

            Label titleLbl = new Label();
            titleLbl.Text = title;
            titleLbl.Font = new Font("Segoe UI", 9, FontStyle.Bold);
            titleLbl.ForeColor = Color.FromArgb(180, 180, 170);
            titleLbl.Location = new Point(10, 8);
            titleLbl.AutoSize = true;
            box.Controls.Add(titleLbl);

            timeLabel = new Label();
            timeLabel.Text = "--:--";
            timeLabel.Font = new Font("Segoe UI", 28, FontStyle.Bold);
            timeLabel.ForeColor = Color.White;
            timeLabel.Location = new Point(8, 30);
            timeLabel.AutoSize = true;
            box.Controls.Add(timeLabel);

            countdownLabel = new Label();
            countdownLabel.Text = "";
            countdownLabel.Font = new Font("Segoe UI", 9.5F);
            countdownLabel.ForeColor = Color.FromArgb(218, 185, 107);
            countdownLabel.Location = new Point(10, 76);
            countdownLabel.AutoSize = true;
            box.Controls.Add(countdownLabel);

            return box;
        }

        /// <summary>
        /// Builds the read-only grid that LoadMonthCalendar fills with one row per roza day.
        /// </summary>
        private void BuildCalendarPanel()
        {
            Label sectionLabel = new Label();
            sectionLabel.Text = "Full Month Ramadan Calendar";
            sectionLabel.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            sectionLabel.ForeColor = Color.FromArgb(60, 60, 60);
            sectionLabel.Dock = DockStyle.Top;
            sectionLabel.Height = 22;

            _calendarGrid = new DataGridView();
            _calendarGrid.Dock = DockStyle.Fill;
            _calendarGrid.ReadOnly = true;
            _calendarGrid.AllowUserToAddRows = false;
            _calendarGrid.AllowUserToDeleteRows = false;
            _calendarGrid.AllowUserToResizeRows = false;
            _calendarGrid.RowHeadersVisible = false;
            _calendarGrid.ScrollBars = ScrollBars.Vertical;
            _calendarGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _calendarGrid.BackgroundColor = Color.White;
            _calendarGrid.BorderStyle = BorderStyle.FixedSingle;
            _calendarGrid.DefaultCellStyle.Font = new Font("Segoe UI", 8.5F);
            _calendarGrid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
            _calendarGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(25, 60, 50);
            _calendarGrid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            _calendarGrid.EnableHeadersVisualStyles = false;
            _calendarGrid.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(248, 248, 244);
            _calendarGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // Column order must match the value order in LoadMonthCalendar's Rows.Add call, and
            // the column names are used as keys for the fill weights below.
            _calendarGrid.Columns.Add("Roza", "Roza");
            _calendarGrid.Columns.Add("Date", "Date");
            _calendarGrid.Columns.Add("Day", "Day");
            _calendarGrid.Columns.Add("Sehar", "Sehar");
            _calendarGrid.Columns.Add("Iftar", "Iftar");
            _calendarGrid.Columns.Add("Fajr", "Fajr");
            _calendarGrid.Columns.Add("Dhuhr", "Dhuhr");
            _calendarGrid.Columns.Add("Asr", "Asr");
            _calendarGrid.Columns.Add("Isha", "Isha");

            // With Fill sizing, each weight is a share of the total width relative to the other
            // columns, so Roza gets 35 of 445 parts.
            _calendarGrid.Columns["Roza"].FillWeight = 35;
            _calendarGrid.Columns["Date"].FillWeight = 70;
            _calendarGrid.Columns["Day"].FillWeight = 45;
            _calendarGrid.Columns["Sehar"].FillWeight = 50;
            _calendarGrid.Columns["Iftar"].FillWeight = 50;
            _calendarGrid.Columns["Fajr"].FillWeight = 50;
            _calendarGrid.Columns["Dhuhr"].FillWeight = 50;
            _calendarGrid.Columns["Asr"].FillWeight = 45;
            _calendarGrid.Columns["Isha"].FillWeight = 50;

            _calendarPanel.Controls.Add(_calendarGrid);
            _calendarPanel.Controls.Add(sectionLabel);
        }

        /// <summary>
        /// Fetches today's timings, sets the sehar and iftar labels and their parsed times, then
        /// fetches tomorrow's sehar and finally updates the status and roza lines. Failures are
        /// reported in _statusLabel.
        /// </summary>
        private async Task LoadTodayTimings()
        {
            try
            {
                _statusLabel.Text = "Loading times for " + _city + "...";
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                string date = DateTime.Today.ToString("dd-MM-yyyy");
                string url = string.Format("{0}/timingsByCity/{1}?city={2}&country={3}&method={4}",
                    API_BASE, date, Uri.EscapeDataString(_city), Uri.EscapeDataString(_country), DEFAULT_METHOD);

                using (var handler = new HttpClientHandler { Proxy = System.Net.WebRequest.GetSystemWebProxy(), UseProxy = true })
                using (var client = new HttpClient(handler))
                {
                    client.Timeout = TimeSpan.FromSeconds(15);
                    string json = await client.GetStringAsync(url);
                    JObject response = JObject.Parse(json);

                    if (response["code"]?.Value<int>() == 200)
                    {
                        // Kept in a field, although only this method reads it.
                        _todayTimings = response["data"]["timings"] as JObject;

                        // Calculate if today falls within Ramadan
                        int yr = DateTime.Today.Year;
                        // Repeats the roza calculation from OnTabSelected so that a reload after a
                        // city change also refreshes the number. Example: today equal to
                        // ActualStart gives Days = 0, so Roza 1.
                        if (RamadanDates.ContainsKey(yr))
                        {
                            var actualStart = RamadanDates[yr].ActualStart;
                            if (DateTime.Today >= actualStart)
                            {
                                _rozaNumber = (DateTime.Today - actualStart).Days + 1;
                                if (_rozaNumber > 30) _rozaNumber = 30;
                            }
                        }

                        string fajr = CleanTime(_todayTimings["Fajr"]?.ToString());
                        string sunrise = CleanTime(_todayTimings["Sunrise"]?.ToString());
                        string dhuhr = CleanTime(_todayTimings["Dhuhr"]?.ToString());
                        string asr = CleanTime(_todayTimings["Asr"]?.ToString());
                        string maghrib = CleanTime(_todayTimings["Maghrib"]?.ToString());
                        string isha = CleanTime(_todayTimings["Isha"]?.ToString());
                        string imsak = CleanTime(_todayTimings["Imsak"]?.ToString());

                        // Sehar ends at Fajr, Iftar is at Maghrib
                        string seharTime = fajr;
                        // Iftar is shown as the Maghrib time.
                        string iftarTime = maghrib;

                        _seharTimeLabel.Text = seharTime;
                        _iftarTimeLabel.Text = iftarTime;

                        // The countdowns work from these parsed values, not from the label text; a
                        // null here turns the matching countdown into its "passed" message.
                        _todaySehar = ParseTimeToday(seharTime);
                        _todayIftar = ParseTimeToday(iftarTime);

                        // Load tomorrow's sehar for countdown after today's sehar passes
                        await LoadTomorrowSehar();

                        // Written only after the tomorrow request returns, so the status line
                        // keeps saying "Loading" until both requests finish.
                        _statusLabel.Text = "Fajr " + fajr + "  |  Sunrise " + sunrise + "  |  Dhuhr " + dhuhr + "  |  Asr " + asr + "  |  Maghrib " + maghrib + "  |  Isha " + isha;
                        // The city and country are shown here, so the label also reflects a city
                        // change even when the roza number stays at 0.
                        _rozaNumberLabel.Text = _rozaNumber > 0
                            ? $"Roza {_rozaNumber} of 30  •  {_city}, {_country}"
                            : $"Ramadan  •  {_city}, {_country}";
                    }
                    else
                    {
                        _statusLabel.Text = "Could not fetch prayer times. Please check internet connection.";
                    }
                }
            }
            catch (System.Net.Http.HttpRequestException)
            {
                _statusLabel.Text = "Could not connect to prayer times server. Check internet connection.";
            }
            catch (TaskCanceledException)
            {
                _statusLabel.Text = "Prayer times request timed out. Please click another tab and come back to retry.";
            }
            catch (Exception ex)
            {
                _statusLabel.Text = "Error loading prayer times: " + ex.Message;
            }
        }

        /// <summary>
        /// Fetches only tomorrow's Fajr so the sehar countdown can carry on after today's sehar.
        /// Any failure is swallowed and leaves _tomorrowSehar at whatever it held before.
        /// </summary>
        private async Task LoadTomorrowSehar()
        {
            try
            {
                // The date in the URL is tomorrow's, but ParseTimeToday below anchors to today,
                // which is why AddDays(1) follows.
                DateTime tomorrow = DateTime.Today.AddDays(1);
                string date = tomorrow.ToString("dd-MM-yyyy");
                string url = string.Format("{0}/timingsByCity/{1}?city={2}&country={3}&method={4}",
                    API_BASE, date, Uri.EscapeDataString(_city), Uri.EscapeDataString(_country), DEFAULT_METHOD);

                using (var handler = new HttpClientHandler { Proxy = System.Net.WebRequest.GetSystemWebProxy(), UseProxy = true })
                using (var client = new HttpClient(handler))
                {
                    // Shorter timeout than the today request; this call runs inside
                    // LoadTodayTimings and delays its final status update.
                    client.Timeout = TimeSpan.FromSeconds(10);
                    string json = await client.GetStringAsync(url);
                    JObject response = JObject.Parse(json);
                    if (response["code"]?.Value<int>() == 200)
                    {
                        var timings = response["data"]["timings"];
                        string fajr = CleanTime(timings["Fajr"]?.ToString());
                        // ParseTimeToday returns today's date at Fajr, so AddDays(1) moves it onto
                        // tomorrow; a null parse keeps the result null.
                        _tomorrowSehar = ParseTimeToday(fajr)?.AddDays(1);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fills the grid with up to 30 days counted from ActualStart, using the monthly calendars
        /// for the month of Start and, when it differs, the month of End. Every error is swallowed,
        /// so the grid can stay empty or keep earlier rows without any message.
        /// </summary>
        private async Task LoadMonthCalendar()
        {
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                // Only the current year's entry is used, so a year with no key returns before any
                // request and leaves the grid as it was.
                int year = DateTime.Today.Year;

                if (!RamadanDates.ContainsKey(year))
                {
                    return;
                }

                var range = RamadanDates[year];
                // Start and End only decide which months to download; the days kept are chosen
                // from ActualStart below.
                int month1Num = range.Start.Month;
                int month2Num = range.End.Month;

                using (var handler = new HttpClientHandler { Proxy = System.Net.WebRequest.GetSystemWebProxy(), UseProxy = true })
                using (var client = new HttpClient(handler))
                {
                    // Both month requests share this one client and its 20-second timeout.
                    client.Timeout = TimeSpan.FromSeconds(20);
                    List<JToken> allDays = new List<JToken>();

                    string url1 = string.Format("{0}/calendarByCity/{1}/{2}?city={3}&country={4}&method={5}",
                        API_BASE, year, month1Num, Uri.EscapeDataString(_city), Uri.EscapeDataString(_country), DEFAULT_METHOD);
                    // A non-200 code skips that month's days without raising an error, so the grid
                    // can come out partial.
                    string json1 = await client.GetStringAsync(url1);
                    JObject response1 = JObject.Parse(json1);
                    if (response1["code"]?.Value<int>() == 200)
                        allDays.AddRange(response1["data"] as JArray);

                    // One request is enough when the range lies inside one month; otherwise the
                    // second month's days are appended after the first month's.
                    if (month2Num != month1Num)
                    {
                        string url2 = string.Format("{0}/calendarByCity/{1}/{2}?city={3}&country={4}&method={5}",
                            API_BASE, year, month2Num, Uri.EscapeDataString(_city), Uri.EscapeDataString(_country), DEFAULT_METHOD);
                        string json2 = await client.GetStringAsync(url2);
                        JObject response2 = JObject.Parse(json2);
                        if (response2["code"]?.Value<int>() == 200)
                            allDays.AddRange(response2["data"] as JArray);
                    }

                    // Cleared only after both downloads succeed, so a failed request leaves the
                    // previous city's rows visible.
                    _calendarGrid.Rows.Clear();
                    int rozaCount = 0;
                    int todayRowIdx = -1;

                    DateTime pakistanStart = range.ActualStart;
                    // ActualStart plus 29 days gives an inclusive window of 30 days. Example: day
                    // 1 is ActualStart and day 30 is ActualStart + 29.
                    DateTime pakistanEnd = pakistanStart.AddDays(29);

                    // Roza numbers are assigned in the order the days arrive, so numbering follows
                    // the order of the appended month arrays.
                    foreach (JToken day in allDays)
                    {
                        string gregDateStr = day["date"]?["gregorian"]?["date"]?.ToString();
                        DateTime gregDate;
                        // A day whose Gregorian date is missing or malformed is skipped and gets
                        // no roza number.
                        try { gregDate = DateTime.ParseExact(gregDateStr, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture); }
                        catch { continue; }

                        // Days outside the 30-day window are dropped, which trims the parts of
                        // both months that fall outside Ramadan.
                        if (gregDate < pakistanStart || gregDate > pakistanEnd) continue;

                        rozaCount++;
                        // Stops once 30 rows exist, even if more days fall inside the window.
                        if (rozaCount > 30) break;

                        // Same value as gregDateStr; it is read again and parsed again below for
                        // formatting and for the today check.
                        string gregorianDate = day["date"]?["gregorian"]?["date"]?.ToString();
                        string dayOfWeek = day["date"]?["gregorian"]?["weekday"]?["en"]?.ToString();
                        JToken timings = day["timings"];

                        string fajr = CleanTime(timings?["Fajr"]?.ToString());
                        string sehar = fajr; // Sehar = Fajr time (you must finish eating before Fajr prayer begins)
                        string iftar = CleanTime(timings?["Maghrib"]?.ToString());
                        string dhuhr = CleanTime(timings?["Dhuhr"]?.ToString());
                        string asr = CleanTime(timings?["Asr"]?.ToString());
                        string isha = CleanTime(timings?["Isha"]?.ToString());

                        // If the parse below fails, the raw day-month-year text stays as the date
                        // cell.
                        string formattedDate = gregorianDate;
                        try
                        {
                            DateTime dt = DateTime.ParseExact(gregorianDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            formattedDate = dt.ToString("dd MMM");
                            // Uses the English weekday from the response, cut to at most three
                            // letters, for example "Monday" becomes "Mon"; when that is empty, the
                            // weekday of the parsed date is used.
                            if (string.IsNullOrEmpty(dayOfWeek)) dayOfWeek = dt.ToString("ddd");
                            else dayOfWeek = dayOfWeek.Substring(0, Math.Min(3, dayOfWeek.Length));
                        }
                        catch { }

                        // The nine values must follow the column order set in BuildCalendarPanel;
                        // Sehar and Fajr show the same time.
                        int rowIdx = _calendarGrid.Rows.Add(rozaCount, formattedDate, dayOfWeek, sehar, iftar, fajr, dhuhr, asr, isha);

                        try
                        {
                            DateTime rowDate = DateTime.ParseExact(gregorianDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            // Only the row whose date equals today gets the highlight; todayRowIdx
                            // keeps its index for the scroll below.
                            if (rowDate.Date == DateTime.Today)
                            {
                                _calendarGrid.Rows[rowIdx].DefaultCellStyle.BackColor = Color.FromArgb(218, 185, 107);
                                _calendarGrid.Rows[rowIdx].DefaultCellStyle.Font = new Font("Segoe UI", 8.5F, FontStyle.Bold);
                                todayRowIdx = rowIdx;
                            }
                        }
                        catch { }
                    }

                    // Scrolls so that today's row has up to two rows above it; Math.Max keeps the
                    // index at 0 when today is one of the first two days.
                    if (todayRowIdx >= 0)
                        _calendarGrid.FirstDisplayedScrollingRowIndex = Math.Max(0, todayRowIdx - 2);
                    else if (_calendarGrid.Rows.Count > 0)
                        _calendarGrid.FirstDisplayedScrollingRowIndex = 0;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs every second in Ramadan mode and rewrites both countdown labels from the current
        /// clock and the three stored times.
        /// </summary>
        private void CountdownTimer_Tick_Ramadan(object sender, EventArgs e)
        {
            // A single clock reading is used for both countdowns, so they stay consistent within
            // one tick.
            DateTime now = DateTime.Now;

            // SEHAR countdown
            if (_todaySehar.HasValue && now < _todaySehar.Value)
            {
                // Shows hours, minutes and seconds; the target is later today, so the gap is under
                // a day.
                TimeSpan rem = _todaySehar.Value - now;
                _seharCountdownLabel.Text = $"⏱ {rem.Hours}h {rem.Minutes}m {rem.Seconds}s remaining";
            }
            else if (_tomorrowSehar.HasValue)
            {
                // Used once today's sehar has passed or failed to parse. Example: tomorrow's sehar
                // at 5:09 AM and now 8:00 PM leaves 9h 9m, shown without seconds.
                TimeSpan rem = _tomorrowSehar.Value - now;
                // If tomorrow's sehar is also in the past, for instance while the app stays open
                // past midnight without reloading, it falls back to the passed message.
                if (rem.TotalSeconds > 0)
                    _seharCountdownLabel.Text = $"⏱ Tomorrow in {rem.Hours}h {rem.Minutes}m";
                else
                    _seharCountdownLabel.Text = "Sehar has passed";
            }
            else
            {
                _seharCountdownLabel.Text = "Sehar has passed";
            }

            // IFTAR countdown
            if (_todayIftar.HasValue && now < _todayIftar.Value)
            {
                // Same formatting as the sehar countdown; there is no next-day iftar value, so
                // iftar has only the before and after states.
                TimeSpan rem = _todayIftar.Value - now;
                _iftarCountdownLabel.Text = $"⏱ {rem.Hours}h {rem.Minutes}m {rem.Seconds}s remaining";
            }
            else
            {
                // Also shown when iftar failed to parse, because a null value takes this branch.
                _iftarCountdownLabel.Text = "Iftar time has passed. Alhamdulillah!";
            }
        }

        /// <summary>
        /// The combo index maps straight into PakistaniCities because the items were added in that
        /// order. The handler reloads the current mode's data for the new city.
        /// </summary>
        private async void CityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIdx = _cityComboBox.SelectedIndex;
            // Rejects -1 and any index beyond the table before indexing into it.
            if (selectedIdx < 0 || selectedIdx >= PakistaniCities.Length) return;

            _city = PakistaniCities[selectedIdx][0];
            _country = PakistaniCities[selectedIdx][1];

            // Cleared before the reload and set back to true afterwards.
            _dataLoaded = false;

            if (_isRamadanMode)
            {
                await LoadTodayTimings();
                await LoadMonthCalendar();
            }
            else
            {
                await LoadPrayerTimings();
            }

            // Set to true whether or not the reload parsed any time, unlike OnTabSelected.
            _dataLoaded = true;
        }

        /// <summary>
        /// Turns an API time such as "05:12 (PKT)" into 12-hour text such as "5:12 AM". Null or
        /// empty input gives an empty string, and text that cannot be split and parsed is returned
        /// trimmed but otherwise unchanged.
        /// </summary>
        private string CleanTime(string time)
        {
            if (string.IsNullOrEmpty(time)) return "";
            // Drops everything from the first parenthesis; a parenthesis at index 0 is not cut,
            // because the test is > 0.
            int parenIdx = time.IndexOf('(');
            if (parenIdx > 0) time = time.Substring(0, parenIdx).Trim();
            time = time.Trim();

            // Convert 24h to 12h format for display
            try
            {
                // Expects "H:mm" or "HH:mm"; a missing minutes part or a non-number throws, which
                // the catch turns into the fallback.
                string[] parts = time.Split(':');
                int hour = int.Parse(parts[0]);
                int min = int.Parse(parts[1]);
                string ampm = hour >= 12 ? "PM" : "AM";
                // Hour 0 becomes 12 AM, 12 stays 12 PM, and 13 to 23 lose 12. Example: "13:05"
                // gives 1:05 PM and "00:30" gives 12:30 AM.
                if (hour == 0) hour = 12;
                else if (hour > 12) hour -= 12;
                // Minutes are zero-padded to two digits, so the result always matches the "h:mm
                // tt" pattern that ParseTimeToday expects.
                return string.Format("{0}:{1:D2} {2}", hour, min, ampm);
            }
            catch { return time; }
        }

        /// <summary>
        /// Turns CleanTime's 12-hour text back into a DateTime on today's date. It returns null for
        /// empty input or any text that does not match exactly, such as a raw time CleanTime could
        /// not convert.
        /// </summary>
        private DateTime? ParseTimeToday(string time)
        {
            if (string.IsNullOrEmpty(time)) return null;
            try
            {
                // Parsed with the invariant culture so "AM" and "PM" are read the same whatever
                // the machine's regional settings.
                DateTime parsed = DateTime.ParseExact(time.Trim(), "h:mm tt",
                    System.Globalization.CultureInfo.InvariantCulture);
                // Only the time of day is kept and added to today's date; callers that need
                // another day, such as LoadTomorrowSehar, shift the result themselves.
                return DateTime.Today.Add(parsed.TimeOfDay);
            }
            catch { return null; }
        }
    }
}
