/*
 * Downloads RSS feeds over HTTP, writes each feed's entries into one of four RichTextBoxes, and
 * scrolls the entry titles across a label. Initialize must run before any other method: it stores
 * the controls and hooks link clicks. OnTabControl1_SelectedIndexChanged loads the first feed the
 * first time the news page is shown, and it wires the inner tab handler, which reloads whichever
 * feed matches the selected inner page. LoadNews runs LoadRssFeed first, which fills _rssFormatter
 * and _articles. PopulateRichTextBoxWithArticles and ScrollLabel then read that shared state. The
 * download and parse run synchronously on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.ServiceModel.Syndication;
using System.Windows.Forms;
using System.Xml;
using WinFormAnimation;

namespace FenneLor.Tabs
{
    public class NewsfeedTabHelper
    {
        /// <summary>
        /// Set after the first load attempt whether or not it succeeded, because LoadNews catches
        /// its own errors; a failed first load is only retried by switching inner tabs.
        /// </summary>
        private bool _isNewsFeedLoaded = false;
        /// <summary>
        /// LoadRssFeed resets every slot to null and fills titles from index 0, so the first null
        /// slot marks the end of the current feed for ScrollLabel.
        /// </summary>
        private string[] _articles = new string[1000];
        /// <summary>
        /// Each entry is { feed URL, source name shown under each article }; the index pairs with
        /// inner tab pages and boxes in order, e.g. index 2 goes with _tabPageCustoms and
        /// _richTextBox3.
        /// </summary>
        private readonly static string[][] NewsFeeds = new string[][]
            {
                new string[] { @"https://profit.pakistantoday.com.pk/feed/",
                    @"Profit by Pakistan Today" },
                new string[] { @"https://www.pakistangulfeconomist.com/feed/",
                    @"Pakistan Gulf Economist" },
                new string[] { @"http://customstoday.media/feed/",
                    @"Customs Today" },
                new string[] { @"https://www.dawn.com/feeds/home",
                    @"Dawn News" },
            };

        /// <summary>
        /// Holds the most recently parsed feed; PopulateRichTextBoxWithArticles reads its Feed, so
        /// it is only valid after LoadRssFeed has run.
        /// </summary>
        private Rss20FeedFormatter _rssFormatter;
        private Form _parentForm;
        private TabControl _tabControl1;
        private TabPage _newsFeedTabPage;
        private Label _scrollLabel;
        private TabControl _tabControl2;
        private TabPage _tabPageProfit;
        private TabPage _tabPageMettis;
        private TabPage _tabPageCustoms;
        private TabPage _tabPageDawn;
        private RichTextBox _richTextBox1;
        private RichTextBox _richTextBox2;
        private RichTextBox _richTextBox3;
        private RichTextBox _richTextBox4;
        /// <summary>
        /// Null until the first successful ScrollLabel call, which replaces it with a new animator
        /// each time; callers therefore stop it with ?. .
        /// </summary>
        private Animator _animator = null;
        private WinFormAnimation.Path _winformPath = null;
        private ulong _animationDuration = 60000; // default

        /// <summary>
        /// Must be called once before the tab handlers, since every other method dereferences these
        /// fields.
        /// </summary>
        public void Initialize(Form parentForm,
                               TabControl tabControl1,
                               TabPage newsFeedTabPage,
                               Label scrollLabel,
                               TabControl tabControl2,
                               TabPage tabPageProfit,
                               TabPage tabPageMettis,
                               TabPage tabPageCustoms,
                               TabPage tabPageDawn,
                               RichTextBox richTextBox1,
                               RichTextBox richTextBox2,
                               RichTextBox richTextBox3,
                               RichTextBox richTextBox4)
        {
            this._parentForm = parentForm;
            this._tabControl1 = tabControl1;
            this._newsFeedTabPage = newsFeedTabPage;
            this._scrollLabel = scrollLabel;
            this._tabControl2 = tabControl2;
            this._tabPageProfit = tabPageProfit;
            this._tabPageMettis = tabPageMettis;
            this._tabPageCustoms = tabPageCustoms;
            this._tabPageDawn = tabPageDawn;
            this._richTextBox1 = richTextBox1;
            this._richTextBox2 = richTextBox2;
            this._richTextBox3 = richTextBox3;
            this._richTextBox4 = richTextBox4;

            // Ensure LinkClicked handlers are attached to all RichTextBoxes
            _richTextBox1.LinkClicked += new LinkClickedEventHandler(this.RichTextBox_LinkClicked);
            _richTextBox2.LinkClicked += new LinkClickedEventHandler(this.RichTextBox_LinkClicked);
            _richTextBox3.LinkClicked += new LinkClickedEventHandler(this.RichTextBox_LinkClicked);
            _richTextBox4.LinkClicked += new LinkClickedEventHandler(this.RichTextBox_LinkClicked);
        }

        /// <summary>
        /// Meant to be called from the outer tab control's SelectedIndexChanged; it does nothing
        /// unless the news page is the one now selected.
        /// </summary>
        public void OnTabControl1_SelectedIndexChanged()
        {
            if (_tabControl1.SelectedTab == _newsFeedTabPage)
            {
                if (!_isNewsFeedLoaded)
                {
                    // Ensure modern TLS
                    ServicePointManager.Expect100Continue = true;
                    // These are process-wide settings, so they also apply to every later
                    // HttpWebRequest in the application, and this assignment allows TLS 1.2 only.
                    ServicePointManager.SecurityProtocol =
                        SecurityProtocolType.Tls12;

                    // A non-empty label means a scroll or status text is showing; the running
                    // animation is stopped first so it cannot write to the label after it is
                    // reset.
                    if (!String.IsNullOrEmpty(_scrollLabel.Text))
                    {
                        _animator?.Stop();
                        _scrollLabel.ResetText();
                    }

                    // The first load always uses feed 0 and _richTextBox1, whatever inner page
                    // happens to be selected.
                    LoadNews(NewsFeeds[0][0], this._richTextBox1, this._animationDuration, NewsFeeds[0][1]);
                    _isNewsFeedLoaded = true;
                }

                // Removing before adding keeps exactly one subscription even though this runs
                // every time the news page is selected.
                _tabControl2.SelectedIndexChanged -= new EventHandler(this.TabControl2_SelectedIndexChanged);
                _tabControl2.SelectedIndexChanged += new EventHandler(this.TabControl2_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Exposes the news page so the owning form can tell which outer tab it belongs to.
        /// </summary>
        public TabPage TabPage => _newsFeedTabPage;

        /// <summary>
        /// Each inner tab change downloads its feed again, with no caching; a page that matches
        /// none of the four does nothing beyond clearing the label.
        /// </summary>
        private void TabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_scrollLabel.Text))
            {
                _animator?.Stop();
                _scrollLabel.ResetText();
            }

            if (_tabControl2.SelectedTab == _tabPageProfit)
            {
                LoadNews(NewsFeeds[0][0], this._richTextBox1, this._animationDuration, NewsFeeds[0][1]);
            }
            else if (_tabControl2.SelectedTab == _tabPageMettis)
            {
                LoadNews(NewsFeeds[1][0], this._richTextBox2, this._animationDuration, NewsFeeds[1][1]);
            }
            else if (_tabControl2.SelectedTab == _tabPageCustoms)
            {
                LoadNews(NewsFeeds[2][0], this._richTextBox3, this._animationDuration, NewsFeeds[2][1]);
            }
            else if (_tabControl2.SelectedTab == _tabPageDawn)
            {
                LoadNews(NewsFeeds[3][0], this._richTextBox4, this._animationDuration, NewsFeeds[3][1]);
            }
        }

        /// <summary>
        /// Any exception from downloading, parsing or formatting is shown in a message box and
        /// replaces the label text; ScrollLabel is then skipped, so no new animation starts.
        /// </summary>
        private void LoadNews(string feedUrl,
                              RichTextBox targetRichTextBox,
                              ulong animationDuration,
                              string newsSource)
        {
            // Ensure modern TLS
            ServicePointManager.SecurityProtocol =
                SecurityProtocolType.Tls12;

            // Clearing all four boxes leaves only the newly loaded feed visible, even in pages
            // that are not selected.
            ClearAllRichTextBoxes();
            targetRichTextBox.Clear();
            _scrollLabel.Text = "Loading...";

            try
            {
                LoadRssFeed(feedUrl);
                PopulateRichTextBoxWithArticles(targetRichTextBox, newsSource);
                ScrollLabel(_articles, animationDuration);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    $"An error occurred while loading the news: {ex.Message}",
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                _scrollLabel.Text = "Connect to the Internet for news.";
            }
        }

        /// <summary>
        /// Parses the whole document as RSS 2.0; a response that is not RSS makes ReadFrom throw,
        /// and LoadNews reports that exception.
        /// </summary>
        private void LoadRssFeed(string feedUrl)
        {
            // Ignore skips a DOCTYPE instead of throwing, as the default Prohibit setting would.
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore
            };

            // Download to memory first, then parse the buffered stream locally.
            using (var xmlStream = DownloadFeed(feedUrl))
            using (var xmlReader = XmlReader.Create(xmlStream, settings))
            {
                _rssFormatter = new Rss20FeedFormatter();
                _rssFormatter.ReadFrom(xmlReader);
            }

            // Clear previous content and fill up to 1000 entries
            Array.Clear(_articles, 0, _articles.Length);
            // A feed with three items fills slots 0 to 2 and leaves slot 3 null; items past 1000
            // are dropped.
            int index = 0;

            foreach (var item in _rssFormatter.Feed.Items)
            {
                if (index >= _articles.Length)
                    break;

                // A missing title becomes an empty string rather than null, so it does not cut the
                // scrolling list short.
                _articles[index++] = item.Title?.Text ?? "";
            }
        }

        // Downloads an RSS/XML feed with a browser-like User-Agent and
        // response compression. Redirect responses that end up as errors
        // are retried at their Location, up to 5 times. Returns a
        // MemoryStream positioned at 0.
        private static MemoryStream DownloadFeed(string url)
        {
            // current changes to each redirect target, while url keeps the original for the final
            // error message.
            string current = url;
            // hop runs from 0 to 5, so there are up to six requests: the first one plus five
            // redirect retries.
            for (int hop = 0; hop <= 5; hop++)
            {
                var req = (HttpWebRequest)WebRequest.Create(current);
                // The framework follows ordinary redirects on its own; the catch below only
                // handles redirects that still surface as a WebException.
                req.AllowAutoRedirect = true;
                req.UserAgent =
                    "Mozilla/5.0 (Windows NT 10.0; Win64; x64) " +
                    "FenneLor";
                req.Accept =
                    "application/rss+xml, application/xml, text/xml, */*";
                req.AutomaticDecompression =
                    DecompressionMethods.GZip | DecompressionMethods.Deflate;
                // Twenty seconds for obtaining the response.
                req.Timeout = 20000;

                try
                {
                    using (var response = (HttpWebResponse)req.GetResponse())
                    using (var stream = response.GetResponseStream())
                    {
                        // The whole body is buffered so the response and connection can be closed
                        // before parsing; Position is reset so XmlReader starts at the first byte.
                        var ms = new MemoryStream();
                        stream.CopyTo(ms);
                        ms.Position = 0;
                        return ms;
                    }
                }
                catch (WebException wex)
                {
                    // Failures without an HTTP response, such as DNS errors or timeouts, are
                    // rethrown unchanged.
                    if (!(wex.Response is HttpWebResponse webResp))
                        throw;

                    int statusCode = (int)webResp.StatusCode;
                    string location = webResp.Headers["Location"];
                    // Closing the error response releases its connection before the next request
                    // is made.
                    webResp.Close();

                    bool isRedirect =
                        statusCode == 301 || statusCode == 302 ||
                        statusCode == 303 || statusCode == 307 ||
                        statusCode == 308;
                    if (!isRedirect || string.IsNullOrEmpty(location))
                        throw;

                    current = new Uri(new Uri(current), location).AbsoluteUri;
                }
            }
            // Reached only after the sixth request also ends in a redirect error.
            throw new WebException(
                "Too many redirects while loading the news feed: " + url);
        }

        /// <summary>
        /// For each item, appends four segments (title, link, source, separator) and styles each
        /// one by selecting exactly the text just appended. An item with no link makes Links[0]
        /// throw, which LoadNews catches, leaving the box partly filled.
        /// </summary>
        private void PopulateRichTextBoxWithArticles(RichTextBox richTextBox, string newsSource)
        {
            var regularFont = new Font("Segoe UI", 11.5f, FontStyle.Bold);
            var smallFont   = new Font("Segoe UI", 9.0f);
            var sourceFont  = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            var separatorFont = new Font("Segoe UI", 6f);

            var charcoalColor = Color.FromArgb(30, 30, 30);      // Very dark gray
            var darkRedColor  = Color.FromArgb(139, 0, 0);       // Dark red
            var silverColor   = Color.FromArgb(200, 200, 200);   // Light gray

            foreach (var item in _rssFormatter.Feed.Items)
            {
                // start is taken before appending, so the selection length covers the new text
                // including its newline.
                int start = richTextBox.TextLength;
                richTextBox.AppendText(item.Title?.Text + "\n");
                richTextBox.Select(start, richTextBox.TextLength - start);
                richTextBox.SelectionFont = regularFont;
                richTextBox.SelectionColor = charcoalColor;

                start = richTextBox.TextLength;
                // The URL is written as plain text, and the box's URL detection turns it into a
                // link that raises LinkClicked.
                richTextBox.AppendText(item.Links[0].Uri.ToString() + "\n");
                richTextBox.Select(start, richTextBox.TextLength - start);
                richTextBox.SelectionFont = smallFont;

                start = richTextBox.TextLength;
                richTextBox.AppendText(newsSource + "\n");
                richTextBox.Select(start, richTextBox.TextLength - start);
                richTextBox.SelectionFont = sourceFont;
                richTextBox.SelectionColor = darkRedColor;

                start = richTextBox.TextLength;
                richTextBox.AppendText("------------------------------------------------\n\n");
                richTextBox.Select(start, richTextBox.TextLength - start);
                richTextBox.SelectionFont = separatorFont;
                richTextBox.SelectionColor = silverColor;
            }

            // Moves the caret back to the top so the view opens at the first article.
            richTextBox.SelectionStart = 0;
            richTextBox.ScrollToCaret();
        }

        private void ClearAllRichTextBoxes()
        {
            _richTextBox1.Clear();
            _richTextBox2.Clear();
            _richTextBox3.Clear();
            _richTextBox4.Clear();
        }

        /// <summary>
        /// Builds one long string from the titles and animates a fixed-width window across it.
        /// Example: a 400 px label with a 9 pt font gives 5.85 px per character and 68 visible
        /// characters. A 500-character text then has 432 scroll steps, and 432 × 80 = 34560 ms.
        /// </summary>
        private void ScrollLabel(string[] articles, ulong durationOfAnimation)
        {
            // safety checks
            if (articles == null || articles.Length == 0)
                return;

            // Collect the articles up to the first unused (null) slot
            var validArticles = new List<string>();
            foreach (var article in articles)
            {
                if (article == null) break;
                validArticles.Add(article);
            }
            if (validArticles.Count == 0)
                return;

            // Estimate the amount of characters that can be displayed in the label width
            int labelWidthPx = _scrollLabel.Width > 0
                ? _scrollLabel.Width
                : _parentForm.Width - 20;
            // Rough estimate that treats 0.65 of the font's point size as the pixel width of an
            // average character.
            float avgCharWidthPx = _scrollLabel.Font.SizeInPoints * 0.65f;
            int maxLabelChars = (int)(labelWidthPx / avgCharWidthPx);
            // A floor of 10 keeps the window readable on very narrow labels.
            if (maxLabelChars < 10) maxLabelChars = 10;

            // Build the text to scroll and ensure it's fully displayed
            var scrollingText = string.Join(".  ", validArticles) + ".  ";
            // Scrolling stops once the end of the text reaches the right edge of the label; for
            // example, 100 characters with a 68-character window give 32 steps.
            int totalScrollable = scrollingText.Length - maxLabelChars;
            // Kept at least 1 so the path never has zero length when the text fits inside the
            // label.
            if (totalScrollable < 1) totalScrollable = 1;

            // Scale animation duration with the scrolling distance,
            // with a minimum of 15 seconds.
            ulong scaledDurationMs = (ulong)(totalScrollable * 80);
            // 80 ms per character; short texts are slowed to 15 s, e.g. the 32 steps above give
            // 2560 ms, which is raised to 15000.
            if (scaledDurationMs < 15000)
                scaledDurationMs = 15000;

            _winformPath = new WinFormAnimation.Path(0, totalScrollable, scaledDurationMs);
            _animator = new Animator(_winformPath);
            _animator.Play(new SafeInvoker<float>(f =>
            {
                try
                {
                    // The animated float is truncated to a character offset, and any negative
                    // value is clamped to 0.
                    int offset = (int)Math.Max(f, 0f);
                    // The bound keeps Substring inside the text. When the window would run past
                    // the end, the last shown text stays on the label; a text shorter than the
                    // label is shown whole.
                    if (offset + maxLabelChars <= scrollingText.Length)
                        _scrollLabel.Text = scrollingText.Substring(offset, maxLabelChars);
                    else if (scrollingText.Length <= maxLabelChars)
                        _scrollLabel.Text = scrollingText;
                }
                catch { }
            }, _scrollLabel));
        }

        /// <summary>
        /// Opens only absolute http or https links, handing them to the system's default handler;
        /// any other scheme or unparsable text is ignored.
        /// </summary>
        private void RichTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out Uri linkUri) &&
                (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
            }
        }
    }
}
