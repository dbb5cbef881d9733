/*
 * Lets a developer load a scanned cheque image for a template, click where the cheque's top-left
 * corner sits, and set a DPI override and millimetre nudges, all written into the template's
 * overlay config from PreviewOverlay. The constructor fetches that config and wires the handlers.
 * Load copies the config into the controls while _loading is set, then reopens any stored image.
 * LayoutPicture computes _displayScale and _displayOrigin, which DisplayToSource and the Paint
 * handler use to map between picture-box points and image pixels. Save copies the control values
 * back, persists and closes. The form owns _scan and disposes it when replaced and on close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FenneLor.ChequeSystem;

namespace FenneLor.Adjustments
{
    /// <summary>
    /// Developer tool: shows a scanned cheque image for the template that is
    /// currently selected, and lets you mark (in image pixels) where the
    /// cheque starts.
    /// The result is stored in the overlay settings (<see cref="PreviewOverlay.OverlayConfig"/>).
    /// </summary>
    public partial class ChequeScanOverlayForm : Form
    {
        /// <summary>
        /// May be null; the paint handler then draws nothing and the origin text is skipped.
        /// </summary>
        private readonly ChequeTemplate              _template;
        /// <summary>
        /// Edited in place by the control handlers, clicks and Save; PreviewOverlay.Save persists
        /// it.
        /// </summary>
        private readonly PreviewOverlay.OverlayConfig _cfg;
        private          System.Drawing.Image        _scan;
        /// <summary>
        /// Starts true so ValueChanged/CheckedChanged events raised while Load fills the controls
        /// don't write back into _cfg or refresh labels early.
        /// </summary>
        private          bool                        _loading = true;
        // How the scan is laid out inside the scrolling canvas.
        private          float                       _displayScale  = 1f;
        /// <summary>
        /// Offset of the letterboxed image inside picScan; together with _displayScale it maps
        /// image pixels to picture-box points.
        /// </summary>
        private          System.Drawing.PointF       _displayOrigin = System.Drawing.PointF.Empty;

        public ChequeScanOverlayForm(ChequeTemplate template)
        {
            InitializeComponent();

            _template = template;
            // A null template still gets a config, looked up with an empty prefix.
            _cfg      = PreviewOverlay.GetConfig(template != null ? template.SettingsPrefix : "");

            btnBrowse.Click      += btnBrowse_Click;
            btnSave.Click        += btnSave_Click;
            btnClose.Click       += (s, e) => Close();
            picScan.MouseClick   += picScan_MouseClick;
            picScan.MouseMove    += picScan_MouseMove;
            picScan.Paint        += picScan_Paint;
            // Each edit updates _cfg immediately, so the labels and the next paint use the new
            // value before Save.
            numDpi.ValueChanged  += (s, e) => { if (!_loading) { _cfg.DpiOverride = (float)numDpi.Value;  RefreshInfo(); } };
            numOffsetX.ValueChanged += (s, e) => { if (!_loading) { _cfg.OffsetX = (float)numOffsetX.Value; RefreshInfo(); } };
            numOffsetY.ValueChanged += (s, e) => { if (!_loading) { _cfg.OffsetY = (float)numOffsetY.Value; RefreshInfo(); } };
            chkEnabled.CheckedChanged += (s, e) => { if (!_loading) _cfg.Enabled = chkEnabled.Checked; };
            // Resizing the canvas recomputes the fit, keeping the scale used for click mapping in
            // step with what is drawn.
            panelCanvas.Resize   += (s, e) => LayoutPicture();
            Load                 += ChequeScanOverlayForm_Load;
        }

        private void ChequeScanOverlayForm_Load(object sender, EventArgs e)
        {
            _loading = true;

            lblBank.Text = _template != null
                ? _template.DisplayName + "   (" + _template.SettingsPrefix + ")"
                : "No bank selected";

            // Values are clamped to each control's Minimum/Maximum because NumericUpDown.Value
            // throws ArgumentOutOfRangeException outside that range; a stored OffsetX of 350 shows
            // as 300.
            numDpi.Value     = (decimal)Math.Max(0f,    Math.Min(2400f, _cfg.DpiOverride));
            numOffsetX.Value = (decimal)Math.Max(-300f, Math.Min(300f,  _cfg.OffsetX));
            numOffsetY.Value = (decimal)Math.Max(-300f, Math.Min(300f,  _cfg.OffsetY));
            chkEnabled.Checked = _cfg.Enabled;

            if (_cfg.HasImage)
                LoadScan(_cfg.ImagePath);

            // Cleared only after every control is set, then RefreshInfo runs once with the final
            // values.
            _loading = false;
            RefreshInfo();
        }

        #region Loading

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title  = "Select scanned cheque image";
                dlg.Filter = "Images (*.jpg;*.jpeg;*.png;*.bmp;*.tif;*.tiff)|"
                           + "*.jpg;*.jpeg;*.png;*.bmp;*.tif;*.tiff|All Files (*.*)|*.*";

                // The previous image's folder is only a starting point, so any path error is
                // ignored and the dialog opens at its default location.
                if (_cfg.HasImage)
                {
                    try { dlg.InitialDirectory = System.IO.Path.GetDirectoryName(_cfg.ImagePath); }
                    catch { }
                }

                if (dlg.ShowDialog(this) != DialogResult.OK) return;

                LoadScan(dlg.FileName);

                // The config is changed only if the new file actually loaded; otherwise the old
                // path and anchor are kept.
                if (_scan != null)
                {
                    _cfg.ImagePath = dlg.FileName;
                    // A new image starts fresh: the old anchor belonged to a
                    // different picture.
                    _cfg.AnchorPxX = 0;
                    _cfg.AnchorPxY = 0;
                    WarnIfDpiSuspicious();
                    RefreshInfo();
                }
            }
        }

        /// <summary>
        /// Disposes the current image first, so after a failed load _scan is null and the canvas
        /// shows nothing.
        /// </summary>
        private void LoadScan(string path)
        {
            try
            {
                if (_scan != null)
                {
                    _scan.Dispose();
                    _scan = null;
                }

                _scan = PreviewOverlay.LoadImageUnlocked(path);

                if (_scan == null)
                {
                    lblImagePath.Text = "Could not read: " + path;
                    picScan.Image     = null;
                    return;
                }

                lblImagePath.Text = path;
                picScan.Image     = _scan;
                // Only a successful load refits the picture; the scale from the last image stays
                // otherwise.
                LayoutPicture();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Could not load the scan:\n\n" + ex.Message,
                    "Load Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void WarnIfDpiSuspicious()
        {
            float dpi = PreviewOverlay.ResolveDpi(_scan, _cfg);
            if (!PreviewOverlay.DpiLooksSuspicious(dpi)) return;

            // A DPI of 1 or below is reported as "no" DPI rather than a number.
            MessageBox.Show(this,
                "This image reports " + (dpi <= 1f ? "no" : dpi.ToString("0")) + " DPI.\n\n" +
                "That usually means it is a screenshot, or it has been through a web tool " +
                "that stripped the scanner's resolution — not a genuine 300 DPI scan.\n\n" +
                "Type the real scan DPI into the 'Scan DPI' box (usually 300), otherwise " +
                "every measurement will be wrong by the same factor.",
                "Check the DPI", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Canvas

        /// <summary>
        /// Fits the whole scan inside the scrolling canvas.
        /// </summary>
        private void LayoutPicture()
        {
            if (_scan == null) return;

            // Four pixels are left for borders and never less than 50, so a tiny canvas still
            // yields a positive scale.
            int availW = Math.Max(50, panelCanvas.ClientSize.Width  - 4);
            int availH = Math.Max(50, panelCanvas.ClientSize.Height - 4);

            picScan.Location = new Point(0, 0);
            picScan.Size     = new Size(availW, availH);

            // The smaller ratio fits both sides. A 2550 x 3300 scan in a 786 x 562 area gives
            // min(0.308, 0.1703) = 0.1703, so the image is 434 px wide and centred with origin X =
            // (786 - 434.3) / 2 = 175.9, Y = 0.
            float scale = Math.Min(availW / (float)_scan.Width,
                                   availH / (float)_scan.Height);
            _displayScale  = scale;
            _displayOrigin = new PointF((availW - _scan.Width  * scale) / 2f,
                                        (availH - _scan.Height * scale) / 2f);
            picScan.Invalidate();
        }

        /// <summary>
        /// Converts a point in the picture box back to a pixel coordinate in
        /// the scan itself. Returns false if the cursor is off the scan.
        /// </summary>
        private bool DisplayToSource(Point p, out int srcX, out int srcY)
        {
            srcX = srcY = 0;
            if (_scan == null || _displayScale <= 0f) return false;

            // Inverse of the LayoutPicture mapping. With scale 0.1703 and origin (175.9, 0), a
            // click at (300, 100) becomes (728.9, 587.2), rounded to pixel 729, 587.
            float x = (p.X - _displayOrigin.X) / _displayScale;
            float y = (p.Y - _displayOrigin.Y) / _displayScale;
            // Points in the letterbox margins fall outside the image bounds and are rejected, so
            // they never set an anchor.
            if (x < 0f || y < 0f || x >= _scan.Width || y >= _scan.Height) return false;

            srcX = (int)Math.Round(x);
            srcY = (int)Math.Round(y);
            return true;
        }

        private void picScan_MouseClick(object sender, MouseEventArgs e)
        {
            int x, y;
            if (!DisplayToSource(e.Location, out x, out y)) return;

            // The anchor is stored in source-image pixels, independent of the current window size.
            _cfg.AnchorPxX = x;
            _cfg.AnchorPxY = y;
            RefreshInfo();
            picScan.Invalidate();
        }

        private void picScan_MouseMove(object sender, MouseEventArgs e)
        {
            int x, y;
            if (!DisplayToSource(e.Location, out x, out y)) { lblStatus.Text = ""; return; }

            float dpi = PreviewOverlay.ResolveDpi(_scan, _cfg);
            // Without a usable DPI (1 or below) millimetres can't be computed; at 300 DPI pixel
            // 600 gives 600 * 25.4 / 300 = 50.8 mm.
            if (dpi > 1f)
            {
                float mmX = x * 25.4f / dpi;
                float mmY = y * 25.4f / dpi;
                lblStatus.Text = string.Format(
                    "Pixel {0}, {1}    |    {2:0.0} mm, {3:0.0} mm from the scan's top-left    |    click to set the cheque's top-left corner",
                    x, y, mmX, mmY);
            }
            else
            {
                lblStatus.Text = string.Format(
                    "Pixel {0}, {1}    |    set a DPI to see millimetres", x, y);
            }
        }

        private void picScan_Paint(object sender, PaintEventArgs e)
        {
            if (_scan == null || _template == null) return;

            float dpi = PreviewOverlay.ResolveDpi(_scan, _cfg);
            // The cheque box is sized in millimetres, so nothing is drawn until a DPI above 1 is
            // known.
            if (dpi <= 1f) return;

            // Where the cheque will land on the picture, so the user can see
            // whether the anchor lines up with the printed cheque's frame.
            float pxPerMM = dpi / 25.4f;
            // Falls back to 176 x 82.66 mm when the template gives no positive size; at 300 DPI
            // 176 mm is 176 * 11.81 = 2078.7 image pixels.
            float chkW    = (_template.ChequeWidthMM  > 0f ? _template.ChequeWidthMM  : 176f) * pxPerMM;
            float chkH    = (_template.ChequeHeightMM > 0f ? _template.ChequeHeightMM : 82.66f) * pxPerMM;

            // Image pixels go through the same scale and origin as LayoutPicture, so the box and
            // cross track the displayed image.
            float x = _displayOrigin.X + _cfg.AnchorPxX * _displayScale;
            float y = _displayOrigin.Y + _cfg.AnchorPxY * _displayScale;
            float w = chkW * _displayScale;
            float h = chkH * _displayScale;

            using (Pen pen = new Pen(Color.Red, 2f))
                e.Graphics.DrawRectangle(pen, x, y, w, h);

            using (Pen pen = new Pen(Color.Blue, 1.5f))
            {
                // The cross arms are 12 display pixels long, so the marker keeps its size at any
                // zoom.
                e.Graphics.DrawLine(pen, x - 12, y, x + 12, y);
                e.Graphics.DrawLine(pen, x, y - 12, x, y + 12);
            }
        }

        #endregion

        #region Info

        private void RefreshInfo()
        {
            if (_scan == null)
            {
                lblScanInfo.Text  = "Scan: none loaded";
                lblAnchorValue.Text = "Load a scan first.";
                lblOrigin.Text    = "Origin: —";
                return;
            }

            float dpi = PreviewOverlay.ResolveDpi(_scan, _cfg);
            // The label calls the DPI typed whenever the override exceeds 1; an override of 0 or 1
            // is reported as coming from the file.
            string dpiNote = _cfg.DpiOverride > 1f ? "typed" : "from file";

            lblScanInfo.Text = string.Format(
                "Scan: {0} x {1} px\r\nResolution: {2} dpi ({3})\r\nFull page = {4:0.0} x {5:0.0} mm",
                _scan.Width, _scan.Height,
                dpi > 1f ? dpi.ToString("0") : "unknown", dpiNote,
                dpi > 1f ? _scan.Width  * 25.4f / dpi : 0f,
                dpi > 1f ? _scan.Height * 25.4f / dpi : 0f);

            lblAnchorValue.Text = string.Format(
                "Pixel {0}, {1}\r\nThe red box is the cheque area the software will use.",
                _cfg.AnchorPxX, _cfg.AnchorPxY);

            if (_template != null)
            {
                // The template's own origin plus the nudge gives the final position, e.g. 20 + 1.5
                // = 21.5 mm across.
                System.Drawing.PointF org = PreviewOverlay.GetChequeOriginMM(_template);
                lblOrigin.Text = string.Format(
                    "Cheque origin on page:\r\n  {0:0.#} + {1:0.#} = {2:0.#} mm across\r\n  {3:0.#} + {4:0.#} = {5:0.#} mm down\r\nCheque size: {6:0.##} x {7:0.##} mm",
                    org.X, _cfg.OffsetX, org.X + _cfg.OffsetX,
                    org.Y, _cfg.OffsetY, org.Y + _cfg.OffsetY,
                    _template.ChequeWidthMM, _template.ChequeHeightMM);
            }
        }

        #endregion

        #region Save

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Switching the overlay on with no image path is refused and nothing is saved.
            if (chkEnabled.Checked && !_cfg.HasImage)
            {
                MessageBox.Show(this, "Load a cheque scan before switching the overlay on.",
                    "Nothing to Show", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Control values are copied again so _cfg matches exactly what is on screen, even for
            // edits made while _loading was set.
            _cfg.DpiOverride = (float)numDpi.Value;
            _cfg.OffsetX     = (float)numOffsetX.Value;
            _cfg.OffsetY     = (float)numOffsetY.Value;
            _cfg.Enabled     = chkEnabled.Checked;

            // The image cache is cleared before saving, since the image path or settings may have
            // changed.
            PreviewOverlay.ClearImageCache();
            PreviewOverlay.Save();

            MessageBox.Show(this,
                (_cfg.Enabled
                    ? "Overlay is ON for this bank.\r\n\r\nHit Preview on the main screen to see the text over the scan.\r\n\r\nIt appears in Print Preview only — a real print is never affected."
                    : "Overlay is OFF for this bank.")
                + "\r\n\r\nSettings file:\r\n" + PreviewOverlay.ConfigFilePath,
                "Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);

            Close();
        }

        #endregion

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                if (_scan != null)
                {
                    // picScan is detached before the image is disposed so it never holds a
                    // disposed image.
                    picScan.Image = null;
                    _scan.Dispose();
                    _scan = null;
                }
            }
            catch { /* closing anyway */ }

            base.OnFormClosed(e);
        }
    }
}
