/*
 * Lets the user choose a bank, look up its cheque template and tune where each printed field
 * lands, using whole-millimetre offsets kept in application settings. Choosing a bank sets the
 * shared template, settings prefix and field list, rebuilds the per-field up-down controls, then
 * loads their stored values. That order matters because loading writes into the controls just
 * built. The preview paint handler and the test-print page both read the current up-down values
 * directly, so unsaved edits show at once and only Save stores them. The _updatingNud flag holds
 * back repaint requests while values are set in bulk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using FenneLor.ChequeSystem;
using FenneLor.Properties;

namespace FenneLor.Adjustments
{
    /// <summary>
    /// Millimeter-based cheque adjustment tool.
    /// Settings stored per-bank using bank prefix (e.g., K810_DateX, K810_DateY).
    /// Includes base position (combine) adjustment + per-field millimeter adjustments.
    /// </summary>
    public class ChequeAdjustmentMM : Form
    {
        /// <summary>
        /// One entry per adjustable field, in the order AddAdjField adds them. It is replaced on
        /// each bank change that finds a template and stays null until the first one, which is why
        /// Reset and Paint check it.
        /// </summary>
        private List<AdjField> _adjFields;
        /// <summary>
        /// Template for the selected bank, or null when the selected name has no template. The
        /// preview, the mouse read-out and the test print all stop or warn while it is null.
        /// </summary>
        private ChequeTemplate _currentTemplate;
        /// <summary>
        /// Scanned image shown in the preview and used to size the overlay. The previous image is
        /// disposed only after the PictureBox has been given the new one.
        /// </summary>
        private Image _chequeImage;
        /// <summary>
        /// Set while code assigns many up-down values at once, so each ValueChanged does not
        /// request its own repaint.
        /// </summary>
        private bool _updatingNud;
        /// <summary>
        /// Settings key prefix of the current template; every key read or written is this prefix
        /// plus a suffix such as _X or _DateX.
        /// </summary>
        private string _currentPrefix;

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelPreview;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.Label lblPreviewCoords;
        private System.Windows.Forms.Label lblBank;
        private System.Windows.Forms.ComboBox cmbBank;
        private System.Windows.Forms.Button btnLoadImage;
        private System.Windows.Forms.Button btnTestPrint;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Label lblAdjTitle;
        private System.Windows.Forms.Label lblCombineTitle;
        private System.Windows.Forms.Label lblCombineX;
        private System.Windows.Forms.Label lblCombineY;
        private System.Windows.Forms.NumericUpDown nudCombineX;
        private System.Windows.Forms.NumericUpDown nudCombineY;
        private System.Windows.Forms.Panel panelAdjFields;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;

        public ChequeAdjustmentMM()
        {
            InitializeComponent();
        }

        // ==================== Form Load / Bank Populate ====================

        private void ChequeAdjustmentMM_Load(object sender, EventArgs e)
        {
            // Only non-empty myValue entries become combo items, and an item's text is later used
            // as the display name for the template lookup. Selecting index 0 raises
            // SelectedIndexChanged, which does the first build and load; with no banks nothing is
            // selected and the form stays empty.
            var banks = GroupedDropDownList.clsBanksList.mGenBanksList();
            cmbBank.Items.Clear();
            foreach (System.Data.DataRow r in banks.Rows)
            {
                string myValue = r["myValue"].ToString();
                if (!string.IsNullOrEmpty(myValue))
                    cmbBank.Items.Add(myValue);
            }
            if (cmbBank.Items.Count > 0)
                cmbBank.SelectedIndex = 0;
        }

        private void cmbBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection arrives with index -1 and is ignored.
            if (cmbBank.SelectedIndex < 0) return;

            string selected = cmbBank.SelectedItem.ToString();
            _currentTemplate = ChequeTemplateRegistry.GetByDisplayName(selected);
            // With no template the field panel is emptied and the method stops before building or
            // loading anything.
            if (_currentTemplate == null)
            {
                lblAdjTitle.Text = "No template for this bank";
                panelAdjFields.Controls.Clear();
                return;
            }

            _currentPrefix = _currentTemplate.SettingsPrefix;
            lblAdjTitle.Text = "Adjustment — " + _currentPrefix + " (mm)";
            // Build must come before load, because LoadSettingsIntoControls writes into the NudX
            // and NudY of the fields just built; the Invalidate then redraws the overlay for the
            // new template.
            BuildAdjustmentControls();
            LoadSettingsIntoControls();
            pictureBoxPreview.Invalidate();
        }

        // ==================== Build Adjustment Controls ====================

        private void BuildAdjustmentControls()
        {
            // Controls are rebuilt on every bank change because the template positions shown
            // beside them differ per bank. The old ones are disposed with their own fonts.
            for (int i = panelAdjFields.Controls.Count - 1; i >= 0; i--)
                using (Font oldFont = panelAdjFields.Controls[i].Font)
                    panelAdjFields.Controls[i].Dispose();
            panelAdjFields.Controls.Clear();
            // Fields are collected first by AddAdjField and laid out afterwards in the loop below,
            // so the list order is also the top-to-bottom order on screen.
            _adjFields = new List<AdjField>();

            string p = _currentPrefix;

            // Standard cheque fields (templates in mm)
            AddAdjField("Date", p + "_DateX", p + "_DateY", Color.FromArgb(0, 120, 215),
                _currentTemplate.Date.X, _currentTemplate.Date.Y);
            // Only Payee, Words and the counter Payee and Remarks pass a width and height. The
            // others keep the default 0, which later makes them crosshair markers instead of
            // boxes.
            AddAdjField("Payee", p + "_PayeeX", p + "_PayeeY", Color.FromArgb(0, 160, 0),
                _currentTemplate.Payee.X, _currentTemplate.Payee.Y,
                _currentTemplate.Payee.Width, _currentTemplate.Payee.Height);
            AddAdjField("Words", p + "_WordsX", p + "_WordsY", Color.FromArgb(180, 120, 0),
                _currentTemplate.Words.X, _currentTemplate.Words.Y,
                _currentTemplate.Words.Width, _currentTemplate.Words.Height);
            AddAdjField("Figures", p + "_FiguresX", p + "_FiguresY", Color.FromArgb(180, 0, 0),
                _currentTemplate.Figures.X, _currentTemplate.Figures.Y);
            AddAdjField("Cross", p + "_CrossX", p + "_CrossY", Color.FromArgb(128, 0, 128),
                _currentTemplate.Cross.X, _currentTemplate.Cross.Y);
            AddAdjField("A/C Payee", p + "_APX", p + "_APY", Color.FromArgb(0, 128, 128),
                _currentTemplate.ACPayeeRotated.X, _currentTemplate.ACPayeeRotated.Y);
            AddAdjField("Cash/Clearing", p + "_CashClearingX", p + "_CashClearingY", Color.FromArgb(128, 128, 0),
                _currentTemplate.CashClearing.X, _currentTemplate.CashClearing.Y);
            AddAdjField("Not Over", p + "_NotOverX", p + "_NotOverY", Color.FromArgb(100, 60, 0),
                _currentTemplate.NotOver.X, _currentTemplate.NotOver.Y);
            AddAdjField("Stamp", p + "_StampX", p + "_StampY", Color.FromArgb(200, 100, 50),
                _currentTemplate.StampBase.X, _currentTemplate.StampBase.Y);
            AddAdjField("Signature", p + "_SignX", p + "_SignY", Color.FromArgb(50, 100, 200),
                _currentTemplate.SignatureBase.X, _currentTemplate.SignatureBase.Y);
            // Labels starting with Ctr: are treated as counter-cheque fields by the preview and
            // the test print, so that prefix in these labels matters.
            AddAdjField("Ctr: Date", p + "_counterDateX", p + "_counterDateY", Color.FromArgb(80, 80, 180),
                _currentTemplate.CounterDate.X, _currentTemplate.CounterDate.Y);
            AddAdjField("Ctr: Payee", p + "_counterPayeeX", p + "_counterPayeeY", Color.FromArgb(80, 180, 80),
                _currentTemplate.CounterPayee.X, _currentTemplate.CounterPayee.Y,
                _currentTemplate.CounterPayee.Width, _currentTemplate.CounterPayee.Height);
            AddAdjField("Ctr: Amount", p + "_counterAmountX", p + "_counterAmountY", Color.FromArgb(180, 80, 80),
                _currentTemplate.CounterAmount.X, _currentTemplate.CounterAmount.Y);
            AddAdjField("Ctr: Remarks", p + "_counterRemarksX", p + "_counterRemarksY", Color.FromArgb(150, 150, 50),
                _currentTemplate.CounterRemarks.X, _currentTemplate.CounterRemarks.Y,
                _currentTemplate.CounterRemarks.Width, _currentTemplate.CounterRemarks.Height);

            // Layout: label on left, NumericUpDowns on right
            int y = 5;
            // Each row is 28 pixels tall: a coloured name label at x 10, the X and Y up-downs at
            // 90 and 160, and the template position at 225. With the 14 fields added above, y ends
            // at 5 + 14 × 28 = 397.
            foreach (var f in _adjFields)
            {
                var lbl = new Label
                {
                    Text = f.Label,
                    Font = new Font("Segoe UI", 8.5f, FontStyle.Bold),
                    ForeColor = f.Color,
                    Location = new Point(10, y + 3),
                    Size = new Size(75, 18),
                    AutoSize = false
                };
                // Per-field offsets are limited to -200..200 mm. A stored value outside this range
                // makes the Value assignment in LoadSettingsIntoControls throw.
                var nudX = new NumericUpDown
                {
                    Font = new Font("Segoe UI", 8.5f),
                    Minimum = -200,
                    Maximum = 200,
                    Location = new Point(90, y),
                    Size = new Size(60, 24),
                    Tag = f
                };
                // Tag points back to the field, and both up-downs share one handler, which only
                // requests a repaint.
                nudX.ValueChanged += nudAdjustment_ValueChanged;
                // Keeping the control on the field lets load, save, reset, paint and print reach
                // its value without searching the panel.
                f.NudX = nudX;

                var nudY = new NumericUpDown
                {
                    Font = new Font("Segoe UI", 8.5f),
                    Minimum = -200,
                    Maximum = 200,
                    Location = new Point(160, y),
                    Size = new Size(60, 24),
                    Tag = f
                };
                nudY.ValueChanged += nudAdjustment_ValueChanged;
                f.NudY = nudY;

                // Current template position display (mm)
                var posLbl = new Label
                {
                    Text = string.Format("({0:F0},{1:F0})", f.TemplateX, f.TemplateY),
                    Font = new Font("Segoe UI", 7f),
                    ForeColor = Color.Gray,
                    Location = new Point(225, y + 3),
                    AutoSize = true
                };

                panelAdjFields.Controls.Add(lbl);
                panelAdjFields.Controls.Add(nudX);
                panelAdjFields.Controls.Add(nudY);
                panelAdjFields.Controls.Add(posLbl);

                y += 28;
            }

            // The panel is sized to fit every row plus a 10 pixel margin, so the scrolling left
            // panel can reach the last row; for 14 fields this is 407.
            panelAdjFields.Height = y + 10;
        }

        /// <summary>
        /// Width and height default to 0, which marks a position-only field. The template values
        /// passed here are only used for display and drawing; Save writes only the up-down values.
        /// </summary>
        private void AddAdjField(string label, string keyX, string keyY, Color color,
            float templateX, float templateY, float templateW = 0, float templateH = 0)
        {
            var f = new AdjField(label, keyX, keyY, color)
            {
                TemplateX = templateX,
                TemplateY = templateY,
                TemplateW = templateW,
                TemplateH = templateH
            };
            _adjFields.Add(f);
        }

        // ==================== Settings Load / Save ====================

        private void LoadSettingsIntoControls()
        {
            // The flag stops each Value assignment from requesting its own repaint. The finally
            // block clears it even if an assignment throws, so later edits still refresh the
            // preview.
            _updatingNud = true;
            try
            {
                // Combine (base position) adjustment
                nudCombineX.Value = SafeGetIntSetting(_currentPrefix + "_X");
                // The combine offsets use the bare prefix plus _X and _Y, apart from the per-field
                // keys, and their up-downs accept -500..500.
                nudCombineY.Value = SafeGetIntSetting(_currentPrefix + "_Y");

                // Per-field adjustments
                foreach (var f in _adjFields)
                {
                    f.NudX.Value = SafeGetIntSetting(f.SettingsKeyX);
                    f.NudY.Value = SafeGetIntSetting(f.SettingsKeyY);
                }
            }
            finally
            {
                _updatingNud = false;
            }
        }

        /// <summary>
        /// Returns 0 when the key is not a defined setting or its value cannot be cast to int, so a
        /// bank with no stored offsets starts at zero instead of failing.
        /// </summary>
        private int SafeGetIntSetting(string key)
        {
            try { return (int)Settings.Default[key]; }
            catch { return 0; }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Every value is written into the settings object first and then stored with one Save
            // call. If a key is not a defined setting, the indexer throws and the error box
            // appears; values assigned before that stay changed in memory but are not stored.
            try
            {
                // Save combine (base position) adjustment
                Settings.Default[_currentPrefix + "_X"] = (int)nudCombineX.Value;
                Settings.Default[_currentPrefix + "_Y"] = (int)nudCombineY.Value;

                // Save per-field adjustments
                foreach (var f in _adjFields)
                {
                    Settings.Default[f.SettingsKeyX] = (int)f.NudX.Value;
                    Settings.Default[f.SettingsKeyY] = (int)f.NudY.Value;
                }

                Settings.Default.Save();
                MessageBox.Show("Adjustments saved successfully!", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Save failed: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // There is nothing to reset before the first bank has been built.
            if (_adjFields == null) return;

            // Only the per-field up-downs are zeroed. The combine values and the stored settings
            // stay as they are until Save is pressed.
            if (MessageBox.Show("Reset all adjustments for " + _currentPrefix + " to zero?\n\n" +
                "This resets per-field adjustments only. Combine (base) position is preserved.",
                "Confirm Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Repaints are held back while all fields are set, and the preview is redrawn once
            // below.
            _updatingNud = true;
            foreach (var f in _adjFields)
            {
                f.NudX.Value = 0;
                f.NudY.Value = 0;
            }
            _updatingNud = false;
            pictureBoxPreview.Invalidate();
        }

        private void nudAdjustment_ValueChanged(object sender, EventArgs e)
        {
            // Ignored during bulk updates; the code doing the bulk update invalidates once by
            // itself.
            if (_updatingNud) return;
            pictureBoxPreview.Invalidate();
        }

        // ==================== Image Loading ====================

        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Select Scanned Cheque Image";
                dlg.Filter = "Image Files|*.png;*.jpg;*.jpeg;*.bmp;*.tif;*.tiff|All Files|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The old image is kept until the PictureBox holds the new one, so the
                        // control never paints a disposed image. If FromFile throws, nothing is
                        // reassigned and the earlier image stays in place.
                        Image previous = _chequeImage;
                        _chequeImage = Image.FromFile(dlg.FileName);
                        pictureBoxPreview.Image = _chequeImage;
                        previous?.Dispose();
                        pictureBoxPreview.Invalidate();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Failed to load image: " + ex.Message,
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        // ==================== Coordinate Conversion ====================

        /// <summary>
        /// Get the actual image display rectangle within the PictureBox (Zoom mode).
        /// </summary>
        private RectangleF GetImageRect()
        {
            // Empty when there is no image or template, which callers treat as the signal not to
            // draw.
            if (_chequeImage == null || _currentTemplate == null)
                return RectangleF.Empty;

            float boxW = pictureBoxPreview.ClientSize.Width;
            float boxH = pictureBoxPreview.ClientSize.Height;
            float imgW = _chequeImage.Width;
            float imgH = _chequeImage.Height;
            // Matches Zoom mode: the image is scaled by the smaller ratio so it fits whole, then
            // centred. Example: a 750×556 box and a 1500×700 image give scale min(0.5, 0.794) =
            // 0.5, a 750×350 display and offsets (0, 103).
            float scale = Math.Min(boxW / imgW, boxH / imgH);
            float displayW = imgW * scale;
            float displayH = imgH * scale;
            float offsetX = (boxW - displayW) / 2;
            float offsetY = (boxH - displayH) / 2;
            return new RectangleF(offsetX, offsetY, displayW, displayH);
        }

        /// <summary>
        /// Convert millimeter coordinate to pixel position on the PictureBox preview.
        /// Template cheque width/height map to displayed image dimensions.
        /// </summary>
        private PointF MMToPixel(float mmX, float mmY)
        {
            if (_currentTemplate == null) return PointF.Empty;
            RectangleF imgRect = GetImageRect();
            if (imgRect.IsEmpty) return PointF.Empty;

            float templateW = _currentTemplate.ChequeWidthMM;
            float templateH = _currentTemplate.ChequeHeightMM;

            // Millimetres are mapped in proportion across the displayed image, treating its width
            // and height as the template's cheque size. Example: with the rectangle above and a
            // 200 mm wide template, mmX 50 gives 0 + 50/200 × 750 = 187.5 px.
            float px = imgRect.X + (mmX / templateW) * imgRect.Width;
            float py = imgRect.Y + (mmY / templateH) * imgRect.Height;
            return new PointF(px, py);
        }

        /// <summary>
        /// Convert pixel position on PictureBox to millimeter coordinate.
        /// </summary>
        private PointF PixelToMM(Point mousePos)
        {
            if (_currentTemplate == null || _chequeImage == null)
                return PointF.Empty;

            RectangleF imgRect = GetImageRect();
            float templateW = _currentTemplate.ChequeWidthMM;
            float templateH = _currentTemplate.ChequeHeightMM;

            // This is the inverse of MMToPixel, with no clamping, so a pointer in the bands beside
            // the image reads negative or beyond-cheque values. Example: x 375 over the same 750
            // px image of a 200 mm cheque reads 100 mm.
            float mmX = (mousePos.X - imgRect.X) / imgRect.Width * templateW;
            float mmY = (mousePos.Y - imgRect.Y) / imgRect.Height * templateH;
            return new PointF(mmX, mmY);
        }

        // ==================== Preview Rendering ====================

        private void pictureBoxPreview_MouseMove(object sender, MouseEventArgs e)
        {
            // The read-out needs both an image and a template, because the conversion depends on
            // both their sizes.
            if (_chequeImage == null || _currentTemplate == null)
            {
                lblPreviewCoords.Text = "Load a cheque image to see coordinates";
                return;
            }

            PointF mm = PixelToMM(e.Location);
            lblPreviewCoords.Text = string.Format("Cheque position: X = {0:F1} mm,  Y = {1:F1} mm", mm.X, mm.Y);
        }

        /// <summary>
        /// In this preview every marker, counter or not, sits at its template position plus its own
        /// offset. The combine offset shifts fields only on the test print.
        /// </summary>
        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {
            if (_currentTemplate == null) return;
            if (_adjFields == null) return;

            // Only show field placement overlay when an image is loaded
            if (_chequeImage == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            int combX = (int)nudCombineX.Value;
            int combY = (int)nudCombineY.Value;

            // Created once per paint and disposed at the end instead of once per field.
            Font miniFont = new Font("Segoe UI", 7f, FontStyle.Bold);

            foreach (var f in _adjFields)
            {
                int adjX = (int)f.NudX.Value;
                int adjY = (int)f.NudY.Value;

                // Compute position on the cheque in mm
                bool isCounterField = f.Label.StartsWith("Ctr:");
                float physX, physY;
                if (isCounterField)
                {
                    // Counter cheque: independent layout — no combine shift
                    physX = f.TemplateX + adjX;
                    physY = f.TemplateY + adjY;
                }
                else
                {
                    physX = f.TemplateX + adjX;
                    physY = f.TemplateY + adjY;
                }

                // A point equal to PointF.Empty is taken as the no-image signal, and the field is
                // skipped.
                PointF pixPos = MMToPixel(physX, physY);

                // Skip drawing if pixPos is Empty (no image loaded)
                if (pixPos == PointF.Empty)
                    continue;

                using (Pen pen = new Pen(f.Color, 1.5f))
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, f.Color)))
                using (SolidBrush textBrush = new SolidBrush(f.Color))
                {
                    // Draw anchor marker
                    if (f.TemplateW > 0)
                    {
                        // Box field (Payee, Words, counter fields) — outline box
                        PointF boxEnd = MMToPixel(physX + f.TemplateW,
                            physY + Math.Max(f.TemplateH, 8));
                        // The box size comes from converting its far corner, so it scales with the
                        // image. The height is at least 8 mm, so a box field with a small or zero
                        // height still shows.
                        float bx = boxEnd.X - pixPos.X;
                        float by = boxEnd.Y - pixPos.Y;
                        g.FillRectangle(brush, pixPos.X, pixPos.Y, bx, by);
                        g.DrawRectangle(pen, pixPos.X, pixPos.Y, bx, by);
                    }
                    else
                    {
                        // Position-only field — crosshair marker
                        g.DrawLine(pen, pixPos.X - 8, pixPos.Y, pixPos.X + 8, pixPos.Y);
                        g.DrawLine(pen, pixPos.X, pixPos.Y - 8, pixPos.X, pixPos.Y + 8);
                    }

                    // Label: show field name + adjustment delta
                    string lbl = (adjX == 0 && adjY == 0)
                        ? f.Label
                        : string.Format("{0} ({1:+0;-0;0},{2:+0;-0;0})", f.Label, adjX, adjY);
                    // Nonzero offsets are added with explicit signs: offsets 3 and -2 give Date
                    // (+3,-2), and with both at zero only the name is shown. The text is drawn 5
                    // px right of and 10 px above the anchor.
                    g.DrawString(lbl, miniFont, textBrush, pixPos.X + 5, pixPos.Y - 10);
                }
            }

            miniFont.Dispose();
        }

        // ==================== Test Print ====================

        private void btnTestPrint_Click(object sender, EventArgs e)
        {
            // The print page reads the template's sizes, so a bank must be chosen first.
            if (_currentTemplate == null)
            {
                MessageBox.Show("Please select a bank first.", "No Bank", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Show a test print page with field markers
                using (PrintDocument pd = new PrintDocument())
                {
                    // The handler runs when the preview dialog renders the document.
                    pd.PrintPage += new PrintPageEventHandler(TestPrint_PrintPage);
                    pd.DocumentName = "Adjustment Test — " + _currentPrefix;

                    using (PrintPreviewDialog ppd = new PrintPreviewDialog())
                    {
                        ppd.Document = pd;
                        ppd.Width = 900;
                        ppd.Height = 600;
                        ppd.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Test print failed: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Draws the test page from the current, possibly unsaved, up-down values: a dashed cheque
        /// outline at the combine offset, then a crosshair and a coordinate label for each field.
        /// </summary>
        private void TestPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // With PageUnit set to Millimeter, every coordinate, font placement and pen width
            // below is in mm, so template values and offsets can be used as they are.
            g.PageUnit = GraphicsUnit.Millimeter;

            int combX = (int)nudCombineX.Value;
            int combY = (int)nudCombineY.Value;

            // Draw a faint cheque outline for reference
            Font testFont = new Font("Arial", 10f);
            Font smallFont = new Font("Arial", 7f, FontStyle.Italic);

            // Draw cheque boundary (combined position)
            float chW = _currentTemplate.ChequeWidthMM;
            float chH = _currentTemplate.ChequeHeightMM;

            using (Pen borderPen = new Pen(Color.LightGray, 0.3f))
            {
                borderPen.DashStyle = DashStyle.Dash;
                // The outline's top-left corner is the combine offset, which is where the
                // non-counter fields are measured from.
                g.DrawRectangle(borderPen, combX, combY, chW, chH);
            }

            // The caption sits 5 mm above the outline.
            g.DrawString(string.Format("Base: ({0}, {1})  Cheque: {2}×{3}mm", combX, combY, chW, chH),
                smallFont, Brushes.Gray, combX, combY - 5);

            // Draw each field with its actual print position
            foreach (var f in _adjFields)
            {
                int adjX = (int)f.NudX.Value;
                int adjY = (int)f.NudY.Value;
                bool isCounter = f.Label.StartsWith("Ctr:");
                float px, py;
                // Counter fields leave out the combine offset and the others add it. Example:
                // combine 5, template X 30 and offset -2 give px 33 for a main field, while a
                // counter field at template X 10 with offset 1 gives 11.
                if (isCounter)
                {
                    px = f.TemplateX + adjX;
                    py = f.TemplateY + adjY;
                }
                else
                {
                    px = combX + f.TemplateX + adjX;
                    py = combY + f.TemplateY + adjY;
                }

                // Draw crosshair at field position
                using (Pen p = new Pen(f.Color, 0.3f))
                using (SolidBrush sb = new SolidBrush(f.Color))
                {
                    g.DrawLine(p, px - 3, py, px + 3, py);
                    g.DrawLine(p, px, py - 3, px, py + 3);
                    // The label shows the final printed position rounded to whole millimetres.
                    g.DrawString(string.Format("{0} [{1:F0},{2:F0}]", f.Label, px, py),
                        smallFont, sb, px + 3, py - 3);

                    // Draw sample text inside box fields
                    if (f.TemplateW > 0)
                    {
                        // Sample text wraps inside the field's width and at least 10 mm of height.
                        g.DrawString("Sample Text", testFont, Brushes.Black,
                            new RectangleF(px, py, f.TemplateW, Math.Max(f.TemplateH, 10)));
                    }
                }
            }

            testFont.Dispose();
            smallFont.Dispose();
            // Only one test page is produced.
            e.HasMorePages = false;
        }

        // ==================== Designer ====================

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a dark-red top bar with the bank list and buttons, and a scrolling left panel
        /// with the combine up-downs and the field panel at y 95. The combine range is -500..500,
        /// since the four-int decimal form with the sign flag set gives -500. A preview fills the
        /// rest, with the picture box in Zoom mode, which GetImageRect matches.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChequeAdjustmentMM));
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblBank = new System.Windows.Forms.Label();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.btnLoadImage = new System.Windows.Forms.Button();
            this.btnTestPrint = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.lblAdjTitle = new System.Windows.Forms.Label();
            this.lblCombineTitle = new System.Windows.Forms.Label();
            this.lblCombineX = new System.Windows.Forms.Label();
            this.nudCombineX = new System.Windows.Forms.NumericUpDown();
            this.lblCombineY = new System.Windows.Forms.Label();
            this.nudCombineY = new System.Windows.Forms.NumericUpDown();
            this.panelAdjFields = new System.Windows.Forms.Panel();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.lblPreviewCoords = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelTop.SuspendLayout();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCombineX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCombineY)).BeginInit();
            this.panelPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.panelTop.Controls.Add(this.lblBank);
            this.panelTop.Controls.Add(this.cmbBank);
            this.panelTop.Controls.Add(this.btnLoadImage);
            this.panelTop.Controls.Add(this.btnTestPrint);
            this.panelTop.Controls.Add(this.btnSave);
            this.panelTop.Controls.Add(this.btnReset);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1050, 50);
            this.panelTop.TabIndex = 2;
            // 
            // lblBank
            // 
            this.lblBank.AutoSize = true;
            this.lblBank.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblBank.ForeColor = System.Drawing.Color.White;
            this.lblBank.Location = new System.Drawing.Point(10, 14);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(43, 17);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "Bank:";
            // 
            // cmbBank
            // 
            this.cmbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBank.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cmbBank.Location = new System.Drawing.Point(55, 11);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(220, 23);
            this.cmbBank.TabIndex = 1;
            this.cmbBank.SelectedIndexChanged += new System.EventHandler(this.cmbBank_SelectedIndexChanged);
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.BackColor = System.Drawing.Color.FromArgb(230, 240, 230);
            this.btnLoadImage.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnLoadImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadImage.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnLoadImage.ForeColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnLoadImage.Location = new System.Drawing.Point(290, 8);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new System.Drawing.Size(100, 32);
            this.btnLoadImage.TabIndex = 2;
            this.btnLoadImage.Text = "Load Image...";
            this.btnLoadImage.UseVisualStyleBackColor = false;
            this.btnLoadImage.Click += new System.EventHandler(this.btnLoadImage_Click);
            // 
            // btnTestPrint
            // 
            this.btnTestPrint.BackColor = System.Drawing.Color.FromArgb(255, 245, 220);
            this.btnTestPrint.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(180, 120, 20);
            this.btnTestPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTestPrint.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnTestPrint.ForeColor = System.Drawing.Color.FromArgb(140, 90, 0);
            this.btnTestPrint.Location = new System.Drawing.Point(400, 8);
            this.btnTestPrint.Name = "btnTestPrint";
            this.btnTestPrint.Size = new System.Drawing.Size(90, 32);
            this.btnTestPrint.TabIndex = 3;
            this.btnTestPrint.Text = "Test Print";
            this.btnTestPrint.UseVisualStyleBackColor = false;
            this.btnTestPrint.Click += new System.EventHandler(this.btnTestPrint_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(220, 240, 220);
            this.btnSave.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnSave.ForeColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnSave.Location = new System.Drawing.Point(500, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 32);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.FromArgb(245, 225, 225);
            this.btnReset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(160, 0, 0);
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnReset.ForeColor = System.Drawing.Color.FromArgb(160, 0, 0);
            this.btnReset.Location = new System.Drawing.Point(590, 8);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(90, 32);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "Reset All";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // panelLeft
            // 
            this.panelLeft.AutoScroll = true;
            this.panelLeft.BackColor = System.Drawing.Color.FromArgb(245, 245, 248);
            this.panelLeft.Controls.Add(this.lblAdjTitle);
            this.panelLeft.Controls.Add(this.lblCombineTitle);
            this.panelLeft.Controls.Add(this.lblCombineX);
            this.panelLeft.Controls.Add(this.nudCombineX);
            this.panelLeft.Controls.Add(this.lblCombineY);
            this.panelLeft.Controls.Add(this.nudCombineY);
            this.panelLeft.Controls.Add(this.panelAdjFields);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 50);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(280, 600);
            this.panelLeft.TabIndex = 1;
            // 
            // lblAdjTitle
            // 
            this.lblAdjTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblAdjTitle.ForeColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.lblAdjTitle.Location = new System.Drawing.Point(10, 8);
            this.lblAdjTitle.Name = "lblAdjTitle";
            this.lblAdjTitle.Size = new System.Drawing.Size(260, 24);
            this.lblAdjTitle.TabIndex = 0;
            this.lblAdjTitle.Text = "Cheque Adjustment (mm)";
            // 
            // lblCombineTitle
            // 
            this.lblCombineTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblCombineTitle.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblCombineTitle.Location = new System.Drawing.Point(10, 40);
            this.lblCombineTitle.Name = "lblCombineTitle";
            this.lblCombineTitle.Size = new System.Drawing.Size(260, 18);
            this.lblCombineTitle.TabIndex = 1;
            this.lblCombineTitle.Text = "Base Position (Combine Adjustment)";
            // 
            // lblCombineX
            // 
            this.lblCombineX.AutoSize = true;
            this.lblCombineX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblCombineX.Location = new System.Drawing.Point(10, 65);
            this.lblCombineX.Name = "lblCombineX";
            this.lblCombineX.Size = new System.Drawing.Size(44, 15);
            this.lblCombineX.TabIndex = 2;
            this.lblCombineX.Text = "Base X:";
            // 
            // nudCombineX
            // 
            this.nudCombineX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudCombineX.Location = new System.Drawing.Point(70, 62);
            this.nudCombineX.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudCombineX.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            -2147483648});
            this.nudCombineX.Name = "nudCombineX";
            this.nudCombineX.Size = new System.Drawing.Size(70, 23);
            this.nudCombineX.TabIndex = 3;
            this.nudCombineX.ValueChanged += new System.EventHandler(this.nudAdjustment_ValueChanged);
            // 
            // lblCombineY
            // 
            this.lblCombineY.AutoSize = true;
            this.lblCombineY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblCombineY.Location = new System.Drawing.Point(150, 65);
            this.lblCombineY.Name = "lblCombineY";
            this.lblCombineY.Size = new System.Drawing.Size(44, 15);
            this.lblCombineY.TabIndex = 4;
            this.lblCombineY.Text = "Base Y:";
            // 
            // nudCombineY
            // 
            this.nudCombineY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.nudCombineY.Location = new System.Drawing.Point(205, 62);
            this.nudCombineY.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudCombineY.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            -2147483648});
            this.nudCombineY.Name = "nudCombineY";
            this.nudCombineY.Size = new System.Drawing.Size(70, 23);
            this.nudCombineY.TabIndex = 5;
            this.nudCombineY.ValueChanged += new System.EventHandler(this.nudAdjustment_ValueChanged);
            // 
            // panelAdjFields
            // 
            this.panelAdjFields.Location = new System.Drawing.Point(0, 95);
            this.panelAdjFields.Name = "panelAdjFields";
            this.panelAdjFields.Size = new System.Drawing.Size(275, 600);
            this.panelAdjFields.TabIndex = 6;
            // 
            // panelPreview
            // 
            this.panelPreview.BackColor = System.Drawing.Color.FromArgb(230, 230, 235);
            this.panelPreview.Controls.Add(this.pictureBoxPreview);
            this.panelPreview.Controls.Add(this.lblPreviewCoords);
            this.panelPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreview.Location = new System.Drawing.Point(280, 50);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Padding = new System.Windows.Forms.Padding(10);
            this.panelPreview.Size = new System.Drawing.Size(770, 600);
            this.panelPreview.TabIndex = 0;
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackColor = System.Drawing.Color.White;
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxPreview.Location = new System.Drawing.Point(10, 10);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(750, 556);
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            this.pictureBoxPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxPreview_MouseMove);
            // 
            // lblPreviewCoords
            // 
            this.lblPreviewCoords.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblPreviewCoords.Font = new System.Drawing.Font("Consolas", 10F);
            this.lblPreviewCoords.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblPreviewCoords.Location = new System.Drawing.Point(10, 566);
            this.lblPreviewCoords.Name = "lblPreviewCoords";
            this.lblPreviewCoords.Size = new System.Drawing.Size(750, 24);
            this.lblPreviewCoords.TabIndex = 1;
            this.lblPreviewCoords.Text = "Hover over preview to see coordinates";
            this.lblPreviewCoords.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChequeAdjustmentMM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1050, 650);
            this.Controls.Add(this.panelPreview);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelTop);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(850, 500);
            this.Name = "ChequeAdjustmentMM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cheque Adjustment (mm)";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ChequeAdjustmentMM_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCombineX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCombineY)).EndInit();
            this.panelPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);
        }

        // ==================== Nested Classes ====================

        private class AdjField
        {
            /// <summary>
            /// The label doubles as an identifier: a Ctr: prefix selects counter-field handling in
            /// paint and print.
            /// </summary>
            public string Label;
            /// <summary>
            /// Keys into Settings.Default; each must be a defined setting for Save to succeed.
            /// </summary>
            public string SettingsKeyX, SettingsKeyY;
            public NumericUpDown NudX, NudY;
            public Color Color;
            // Template position (default values from ChequeTemplate)
            public float TemplateX, TemplateY;
            /// <summary>
            /// Width 0 marks a position-only field drawn as a crosshair. Width and height are in mm
            /// and come from the template, not from settings.
            /// </summary>
            public float TemplateW, TemplateH;

            public AdjField(string label, string keyX, string keyY, Color color)
            {
                Label = label;
                SettingsKeyX = keyX;
                SettingsKeyY = keyY;
                Color = color;
            }
        }
    }
}
