/*
 * Lets an administrator place the print positions of cheque fields, in millimetres, over a scanned
 * cheque image. Every position lives in one list of FieldDef entries. Mouse handlers, arrow keys
 * and the X/Y/W/H spinners write into that list, and the Paint handler reads it back through the
 * mm-to-pixel mapping of the zoomed image. Choosing a bank fills the list from a per-bank JSON
 * file or, failing that, from ChequeTemplateRegistry; Save writes the JSON, Export copies registry
 * C# source to the clipboard, and Print shows a labelled test layout. Code that sets a spinner
 * raises _updatingNud first, so the spinner handler does not write half-updated values back into
 * the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FenneLor.Adjustments
{
    /// <summary>
    /// Positions are floats in millimetres from the cheque's top-left corner, with Y growing
    /// downward. They are turned into screen pixels only for drawing and hit testing.
    /// </summary>
    public class ChequeTemplateDesigner : Form
    {
        /// <summary>
        /// Fixed, ordered list of the 18 fields. The index of each entry is the Tag of its radio
        /// button and the value of _selectedFieldIndex, so entries must not be reordered or removed
        /// while the form is open.
        /// </summary>
        private List<FieldDef> _fields;
        /// <summary>
        /// Loaded scan, also assigned to the PictureBox. While it is null, mouse placement and
        /// painting are skipped and PixelToMM returns PointF.Empty.
        /// </summary>
        private Image _chequeImage;
        private bool _updatingNud; // prevent feedback loop
        /// <summary>
        /// Set by a MouseDown that starts a move or a new area, and cleared by MouseUp; MouseMove
        /// edits the selected field only while it is set.
        /// </summary>
        private bool _isDragging;
        private PointF _dragStartMM; // mouse down position in mm
        private PointF _moveOffsetMM; // offset from click to field origin
        private enum DragMode { None, NewArea, MoveField }
        /// <summary>
        /// NewArea resizes the selected area from _dragStartMM, and MoveField shifts it by
        /// _moveOffsetMM; MouseClick acts only while the mode is None.
        /// </summary>
        private DragMode _dragMode = DragMode.None;
        private const float HitTestToleranceMM = 3f; // click radius for field selection
        /// <summary>
        /// -1 means no field is chosen, and handlers test for a negative value before indexing
        /// _fields. Only FieldRadioButton_CheckedChanged sets it, so canvas selection goes through
        /// SelectFieldByIndex to keep the radio buttons in step.
        /// </summary>
        private int _selectedFieldIndex = -1;

        // ── Live Preview ──────────────────────────────────
        private ChequeSystem.ChequeData _previewData;
        /// <summary>
        /// Toggled by btnPreview_Click; when set, the Paint handler calls DrawLivePreview after the
        /// overlays.
        /// </summary>
        private bool _showLivePreview;
        private MainForm _mainForm; // reference to get live cheque data

        // ── Controls ──────────────────────────────────────
        private IContainer components = null;
        private Panel panelTop;
        private Panel panelRight;
        private Panel panelImage;
        private PictureBox pictureBoxCheque;
        private Label lblMouseCoords;
        private ComboBox cmbBank;
        private Label lblBank;
        private Label lblWidth;
        private NumericUpDown nudWidth;
        private Label lblHeight;
        private NumericUpDown nudHeight;
        private Label lblMM1;
        private Label lblMM2;
        private Button btnLoadImage;
        private Button btnExport;
        private Button btnTestPrint;
        private Button btnPreview;
        private Button btnSave;
        private Label lblFieldsTitle;
        private Panel panelFieldList;
        private Label lblSelectedField;
        private Label lblFieldX;
        private Label lblFieldY;
        private Label lblFieldW;
        private Label lblFieldH;
        private NumericUpDown nudFieldX;
        private NumericUpDown nudFieldY;
        private NumericUpDown nudFieldW;
        private NumericUpDown nudFieldH;
        private Button btnClearField;
        private Button btnClearAll;
        private CheckBox chkShowOverlays;
        private ToolTip toolTip1;

        /// <summary>
        /// One cheque field. IsArea fields are text boxes with a width and height; the others are
        /// single anchor points whose Width and Height are not used. IsPlaced tells a real position
        /// apart from one never set, because 0,0 is also the default.
        /// </summary>
        private class FieldDef
        {
            /// <summary>
            /// Name is the key used in the JSON file, by SetField and GetDesignerField, and in the
            /// exported code. Label is shown only in the UI and on the test print.
            /// </summary>
            public string Name;
            public string Label;
            public bool IsArea;
            /// <summary>
            /// Semi-transparent colour (alpha 100) used as the overlay fill. Outlines, labels and
            /// the list swatch rebuild it with alpha 255.
            /// </summary>
            public Color OverlayColor;
            public float X, Y, Width, Height;
            public bool IsPlaced;

            public FieldDef(string name, string label, bool isArea, Color color)
            {
                Name = name;
                Label = label;
                IsArea = isArea;
                OverlayColor = color;
            }
        }

        /// <summary>
        /// InitializeFields must run before the Load event, because the Load handler builds the
        /// radio buttons from _fields.
        /// </summary>
        public ChequeTemplateDesigner()
        {
            InitializeComponent();
            InitializeFields();
        }

        /// <summary>
        /// The order here sets the order of the radio-button list and of the entries written by
        /// Save. Alpha 100 in every colour keeps the scan visible under area fills.
        /// </summary>
        private void InitializeFields()
        {
            _fields = new List<FieldDef>
            {
                new FieldDef("Date", "Date", false, Color.FromArgb(100, 0, 120, 215)),
                new FieldDef("Payee", "Payee", true, Color.FromArgb(100, 0, 180, 0)),
                new FieldDef("Words", "Words (Amount)", true, Color.FromArgb(100, 180, 120, 0)),
                new FieldDef("Figures", "Figures (Rs.)", false, Color.FromArgb(100, 180, 0, 0)),
                new FieldDef("Cross", "Bearer's Cross", false, Color.FromArgb(100, 128, 0, 128)),
                new FieldDef("ACPayeeRotated", "A/C Payee (Rotated)", false, Color.FromArgb(100, 0, 128, 128)),
                new FieldDef("ACPayeeStraight", "A/C Payee (Straight)", false, Color.FromArgb(100, 0, 100, 100)),
                new FieldDef("CashClearing", "Cash/Clearing", false, Color.FromArgb(100, 128, 128, 0)),
                new FieldDef("NotOver", "Not Over Rs.", false, Color.FromArgb(100, 100, 60, 0)),
                new FieldDef("StampBase", "Stamp (px base)", false, Color.FromArgb(100, 200, 100, 50)),
                new FieldDef("SignatureBase", "Signature (px base)", false, Color.FromArgb(100, 50, 100, 200)),
                new FieldDef("CounterDate", "Counter: Date", false, Color.FromArgb(100, 80, 80, 180)),
                new FieldDef("CounterPayee", "Counter: Payee", true, Color.FromArgb(100, 80, 180, 80)),
                new FieldDef("CounterAmount", "Counter: Amount", false, Color.FromArgb(100, 180, 80, 80)),
                new FieldDef("CounterRemarks", "Counter: Remarks", true, Color.FromArgb(100, 150, 150, 50)),
                new FieldDef("AdvDateDay", "AdvDate: Day", false, Color.FromArgb(100, 50, 50, 200)),
                new FieldDef("AdvDateMonth", "AdvDate: Month", false, Color.FromArgb(100, 50, 150, 200)),
                new FieldDef("AdvDateYear", "AdvDate: Year", false, Color.FromArgb(100, 50, 200, 200)),
            };
        }

        /// <summary>
        /// Fills the bank combo with "(New Bank)" at index 0, a placeholder the selection handler
        /// ignores, and then builds the field list. Setting SelectedIndex to 0 raises
        /// cmbBank_SelectedIndexChanged, which returns at once, so no template is loaded when the
        /// form opens.
        /// </summary>
        private void ChequeTemplateDesigner_Load(object sender, EventArgs e)
        {
            // Load bank list
            DataTable bankList = FenneLor.GroupedDropDownList.clsBanksList.mGenBanksList();

            cmbBank.Items.Clear();
            cmbBank.Items.Add("(New Bank)");

            // Names are read from the myValue column of the bank table, and empty names are
            // skipped.
            foreach (DataRow row in bankList.Rows)
            {
                string bankName = row["myValue"].ToString();
                if (!string.IsNullOrEmpty(bankName))
                    cmbBank.Items.Add(bankName);
            }

            // Create radio buttons for each field
            CreateFieldRadioButtons();

            // Select "(New Bank)" by default
            cmbBank.SelectedIndex = 0;

            // Tooltips
            toolTip1.SetToolTip(btnExport, "Copy C# template code to clipboard");
            toolTip1.SetToolTip(btnTestPrint, "Print a test cheque with field labels");
            toolTip1.SetToolTip(btnLoadImage, "Load a scanned cheque image (300 DPI recommended)");
        }

        /// <summary>
        /// Builds one row per field: a 12×12 colour swatch at x = 5 and a radio button at x = 22,
        /// with rows 21 px apart, so 18 fields take 378 px in the scrolling panel. All buttons
        /// share one parent, so WinForms keeps only one of them checked.
        /// </summary>
        private void CreateFieldRadioButtons()
        {
            panelFieldList.Controls.Clear();

            int y = 0;
            for (int i = 0; i < _fields.Count; i++)
            {
                var field = _fields[i];
                var rb = new RadioButton
                {
                    Text = field.Label,
                    Font = new Font("Segoe UI", 8.5f),
                    Location = new Point(5, y),
                    Size = new Size(200, 20),
                    Tag = i,
                    AutoSize = false
                };

                // Color indicator panel
                var colorPanel = new Panel
                {
                    BackColor = Color.FromArgb(255, field.OverlayColor.R, field.OverlayColor.G, field.OverlayColor.B),
                    Location = new Point(5, y + 3),
                    Size = new Size(12, 12),
                    BorderStyle = BorderStyle.FixedSingle
                };

                // Replaces the location and size given in the initializer, leaving room for the
                // swatch on the left.
                rb.Location = new Point(22, y);
                rb.Size = new Size(185, 20);

                // The Tag holds the list index, which FieldRadioButton_CheckedChanged reads back
                // and SelectFieldByIndex matches.
                rb.CheckedChanged += FieldRadioButton_CheckedChanged;

                panelFieldList.Controls.Add(colorPanel);
                panelFieldList.Controls.Add(rb);

                y += 21;
            }
        }

        /// <summary>
        /// Index 0 ("(New Bank)") and -1 keep the current fields. For a named bank, a saved JSON
        /// file wins over the registry entry; if neither exists, the fields and dimensions stay as
        /// they were.
        /// </summary>
        private void cmbBank_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbBank.SelectedIndex <= 0) return;

            string bankName = cmbBank.SelectedItem.ToString();

            // Try loading from JSON first, then from registry
            if (TryLoadFromJson(bankName)) return;

            var template = ChequeSystem.ChequeTemplateRegistry.GetByDisplayName(bankName);
            if (template != null)
            {
                LoadTemplateIntoFields(template);
                // Template dimensions go through the spinners, whose ranges are 50–300 mm for
                // width and 30–200 mm for height; setting a value outside a range throws.
                nudWidth.Value = (decimal)template.ChequeWidthMM;
                nudHeight.Value = (decimal)template.ChequeHeightMM;
            }
        }

        // Load coordinates from saved JSON file
        private bool TryLoadFromJson(string bankName)
        {
            try
            {
                // The file name is the bank name with spaces and slashes turned into underscores
                // and dots removed, so "My Bank A.B" becomes "My_Bank_AB.json" in a
                // ChequeTemplates folder beside the executable. btnSave_Click builds the same
                // name, so the two must change together.
                string safeName = bankName.Replace(" ", "_").Replace(".", "").Replace("/", "_");
                string path = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(Application.ExecutablePath),
                    "ChequeTemplates", safeName + ".json");

                // A missing file returns false, and the caller then falls back to the registry.
                if (!System.IO.File.Exists(path)) return false;

                string json = System.IO.File.ReadAllText(path);
                var jo = Newtonsoft.Json.Linq.JObject.Parse(json);

                // Cheque dimensions
                if (jo["chequeWidthMM"] != null) nudWidth.Value = (decimal)(float)jo["chequeWidthMM"];
                // Values outside the spinner ranges throw, and the catch below turns that into
                // false; by then the width may already have been applied.
                if (jo["chequeHeightMM"] != null) nudHeight.Value = (decimal)(float)jo["chequeHeightMM"];

                // Clear all fields first
                foreach (var field in _fields)
                {
                    // All fields are reset before reading. A field absent from the file therefore
                    // ends up unplaced instead of keeping the previous bank's position.
                    field.X = 0; field.Y = 0;
                    field.Width = 0; field.Height = 0;
                    field.IsPlaced = false;
                }

                // Load fields
                var fields = jo["fields"] as Newtonsoft.Json.Linq.JObject;
                if (fields != null)
                {
                    // SetField matches each property name to FieldDef.Name and ignores unknown
                    // names. Point fields are saved without W and H, which then default to 0.
                    foreach (var prop in fields.Properties())
                    {
                        var fld = prop.Value as Newtonsoft.Json.Linq.JObject;
                        if (fld == null) continue;

                        float x = (fld["X"] != null) ? (float)fld["X"] : 0;
                        float y = (fld["Y"] != null) ? (float)fld["Y"] : 0;
                        float w = (fld["W"] != null) ? (float)fld["W"] : 0;
                        float h = (fld["H"] != null) ? (float)fld["H"] : 0;

                        // SetField leaves a field unplaced when all four numbers are 0.
                        SetField(prop.Name, x, y, w, h);
                    }
                }

                pictureBoxCheque.Invalidate();
                return true;
            }
            catch
            {
                // Any read or parse error counts as "not loaded", so a corrupt file falls through
                // to the registry template without a message.
                return false;
            }
        }

        // _____________________LOAD IMAGE______________________
        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Select Scanned Cheque Image";
                ofd.Filter = "Image Files|*.png;*.jpg;*.jpeg;*.bmp;*.tif;*.tiff|All Files|*.*";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Image.FromFile keeps the file open for as long as the Image object
                        // exists, so the previous image is disposed once replaced.
                        Image previous = _chequeImage;
                        _chequeImage = Image.FromFile(ofd.FileName);
                        // In Zoom mode the PictureBox draws the image itself; the Paint handler
                        // only adds overlays on top of it.
                        pictureBoxCheque.Image = _chequeImage;
                        previous?.Dispose();
                        pictureBoxCheque.Invalidate();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Failed to load image: " + ex.Message,
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Width or height changes alter the mm-to-pixel scale, so every overlay must be redrawn.
        /// </summary>
        private void nudDimension_ValueChanged(object sender, EventArgs e)
        {
            pictureBoxCheque.Invalidate();
        }

        // _____________________SAVE TEMPLATE___________________
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // With no bank chosen, the file is saved as NewBank.json.
                string bankName = cmbBank.SelectedIndex > 0
                    ? cmbBank.SelectedItem.ToString()
                    : "NewBank";

                // Save to .json file in ChequeTemplates folder
                string safeName = bankName.Replace(" ", "_").Replace(".", "").Replace("/", "_");
                string savePath = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(Application.ExecutablePath),
                    "ChequeTemplates");

                if (!System.IO.Directory.Exists(savePath))
                    System.IO.Directory.CreateDirectory(savePath);

                string filePath = System.IO.Path.Combine(savePath, safeName + ".json");

                // JSON format
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("{");
                sb.AppendLine("  \"bankName\": \"" + bankName + "\",");
                // Numbers are written with the invariant culture: a decimal comma is no JSON.
                sb.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "  \"chequeWidthMM\": {0},", nudWidth.Value));
                sb.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "  \"chequeHeightMM\": {0},", nudHeight.Value));
                sb.AppendLine("  \"fields\": {");

                // Only placed fields are written. Areas get X, Y, W and H and points get only X
                // and Y, each with one decimal, so an X of 12.34 is saved as 12.3.
                for (int i = 0; i < _fields.Count; i++)
                {
                    var field = _fields[i];
                    if (!field.IsPlaced) continue;

                    string comma = (i < _fields.Count - 1) ? "," : "";

                    if (field.IsArea)
                        sb.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "    \"{0}\": {{ \"X\": {1:F1}, \"Y\": {2:F1}, \"W\": {3:F1}, \"H\": {4:F1} }}{5}",
                            field.Name, field.X, field.Y, field.Width, field.Height, comma));
                    else
                        sb.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "    \"{0}\": {{ \"X\": {1:F1}, \"Y\": {2:F1} }}{3}",
                            field.Name, field.X, field.Y, comma));
                }

                sb.AppendLine("  }");
                sb.AppendLine("}");

                // WriteAllText replaces any earlier file for the same bank.
                System.IO.File.WriteAllText(filePath, sb.ToString());

                MessageBox.Show("Saved to:\n" + filePath,
                    "Template Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Save failed: " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // _____________________EXPORT BUTTON___________________
        private void btnExport_Click(object sender, EventArgs e)
        {
            // GenerateTemplateCode returns null when no field is placed, which is the empty case
            // checked here.
            string code = GenerateTemplateCode();
            if (string.IsNullOrEmpty(code))
            {
                MessageBox.Show("No fields have been placed yet.",
                    "Nothing to Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Clipboard.SetText(code);
            MessageBox.Show("Template C# code copied to clipboard!\n\nPaste it into ChequeTemplateRegistry.cs",
                "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // _____________________TEST PRINT______________________
        // Uses .NET PrintDocument with a print preview dialog
        private void btnTestPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // The PrintDocument is only handed to the preview dialog. TestPrint_PrintPage
                // renders the page, once for the preview and again if the user prints from the
                // dialog.
                using (var doc = new System.Drawing.Printing.PrintDocument())
                {
                    doc.PrintPage += TestPrint_PrintPage;
                    doc.DocumentName = "ChequeTemplate Test Print";

                    // Show preview
                    using (var preview = new PrintPreviewDialog
                    {
                        Document = doc,
                        Width = 900,
                        Height = 600
                    })
                    {
                        preview.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Test print failed: " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Draws the layout at true size. With PageUnit set to millimetres, field coordinates are
        /// used directly, shifted by a 10 mm origin so the cheque outline clears the edge. Only
        /// placed fields are drawn, and exactly one page is produced.
        /// </summary>
        private void TestPrint_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            var g = e.Graphics;
            g.PageUnit = GraphicsUnit.Millimeter;

            // Fonts are created for each page and disposed at the end of this handler.
            Font labelFont = new Font("Arial", 7, FontStyle.Bold);
            Font sampleFont = new Font("Arial", 10);

            float chequeW = (float)nudWidth.Value;
            float chequeH = (float)nudHeight.Value;

            // Draw cheque boundary
            float originX = 10;
            float originY = 10;
            g.DrawRectangle(Pens.Gray, originX, originY, chequeW, chequeH);
            // The caption sits 5 mm above the outline, inside the 10 mm margin.
            g.DrawString(string.Format("Cheque area: {0} × {1} mm", chequeW, chequeH),
                labelFont, Brushes.Gray, originX, originY - 5);

            // Draw each placed field with colored outline + label + sample text
            foreach (var field in _fields)
            {
                if (!field.IsPlaced) continue;

                float x = originX + field.X;
                float y = originY + field.Y;

                using (var brush = new SolidBrush(Color.FromArgb(255,
                    field.OverlayColor.R, field.OverlayColor.G, field.OverlayColor.B)))
                using (var pen = new Pen(brush, 0.3f))
                {
                    // An area with zero width falls to the point branch and is drawn as a dot.
                    // Outlines are at least 5 mm tall, and the sample text gets at least 10 mm of
                    // height so one line of 10 pt text fits.
                    if (field.IsArea && field.Width > 0)
                    {
                        float w = field.Width;
                        float h = Math.Max(field.Height, 5);

                        // Draw outline
                        g.DrawRectangle(pen, x, y, w, h);

                        // Draw label
                        g.DrawString(string.Format("{0} ({1:F1}, {2:F1})", field.Label, field.X, field.Y),
                            labelFont, brush, x, y - 3);

                        // Draw sample text at the area position
                        g.DrawString("Sample Text Here", sampleFont, Brushes.Black,
                            new RectangleF(x, y, field.Width, Math.Max(field.Height, 10)));
                    }
                    else
                    {
                        // Point field — draw a dot
                        g.FillEllipse(brush, x - 1f, y - 1f, 2f, 2f);

                        // The dot is 2 mm across and centred on the point; the label starts 2 mm
                        // right of it and 2 mm up.
                        g.DrawString(string.Format("{0} ({1:F1}, {2:F1})", field.Label, field.X, field.Y),
                            labelFont, brush, x + 2, y - 2);
                    }
                }
            }

            labelFont.Dispose();
            sampleFont.Dispose();
            e.HasMorePages = false;
        }

        // _____________________FIELD SELECTION_________________
        private void FieldRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Both the newly checked button and the one being unchecked raise this event; only the
            // checked one continues.
            var rb = (RadioButton)sender;
            if (!rb.Checked) return;

            _selectedFieldIndex = (int)rb.Tag;
            var field = _fields[_selectedFieldIndex];

            lblSelectedField.Text = "Selected: " + field.Label;

            // Without the flag, setting the four spinners would run nudFieldPosition_ValueChanged
            // four times with a mix of old and new values. It would also mark the field placed
            // just because it was selected.
            _updatingNud = true;
            nudFieldX.Value = (decimal)field.X;
            nudFieldY.Value = (decimal)field.Y;
            nudFieldW.Value = (decimal)field.Width;
            nudFieldH.Value = (decimal)field.Height;

            // Only enable W/H for area fields
            nudFieldW.Enabled = field.IsArea;
            nudFieldH.Enabled = field.IsArea;

            _updatingNud = false;
        }

        /// <summary>
        /// Shared handler of all four field spinners. Any change copies all four values into the
        /// selected field and marks it placed, so typing an X for an unplaced point field places it
        /// at that X and the current Y.
        /// </summary>
        private void nudFieldPosition_ValueChanged(object sender, EventArgs e)
        {
            if (_updatingNud || _selectedFieldIndex < 0) return;

            var field = _fields[_selectedFieldIndex];
            field.X = (float)nudFieldX.Value;
            field.Y = (float)nudFieldY.Value;
            field.Width = (float)nudFieldW.Value;
            field.Height = (float)nudFieldH.Value;
            field.IsPlaced = true;

            pictureBoxCheque.Invalidate();
        }

        private void btnClearField_Click(object sender, EventArgs e)
        {
            if (_selectedFieldIndex < 0) return;

            var field = _fields[_selectedFieldIndex];
            // Resets the field to the unplaced state a new form starts with. The spinner updates
            // are guarded so the cleared field is not marked placed again.
            field.X = 0; field.Y = 0;
            field.Width = 0; field.Height = 0;
            field.IsPlaced = false;

            _updatingNud = true;
            nudFieldX.Value = 0; nudFieldY.Value = 0;
            nudFieldW.Value = 0; nudFieldH.Value = 0;
            _updatingNud = false;

            pictureBoxCheque.Invalidate();
        }

        /// <summary>
        /// Clears positions only; the selection, cheque size and image stay. Saving afterwards
        /// writes an empty fields object.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Clear all field positions?", "Confirm",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            foreach (var field in _fields)
            {
                field.X = 0; field.Y = 0;
                field.Width = 0; field.Height = 0;
                field.IsPlaced = false;
            }

            _updatingNud = true;
            nudFieldX.Value = 0; nudFieldY.Value = 0;
            nudFieldW.Value = 0; nudFieldH.Value = 0;
            _updatingNud = false;

            pictureBoxCheque.Invalidate();
        }

        private void chkShowOverlays_CheckedChanged(object sender, EventArgs e)
        {
            pictureBoxCheque.Invalidate();
        }

        // _____________________ARROW KEY NUDGE (CorelDraw style)_
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Arrow keys move the selected placed field. With no selection or an unplaced field,
            // the keys go to normal processing, such as moving within the focused spinner.
            if (_selectedFieldIndex < 0 || _selectedFieldIndex >= _fields.Count)
                return base.ProcessCmdKey(ref msg, keyData);

            var field = _fields[_selectedFieldIndex];
            if (!field.IsPlaced)
                return base.ProcessCmdKey(ref msg, keyData);

            // Shift = 0.1mm fine nudge, plain arrow = 0.5mm
            float step = (keyData & Keys.Shift) == Keys.Shift ? 0.1f : 0.5f;
            // Masking with KeyCode strips Shift, so Shift+Left still matches Keys.Left. Up
            // decreases Y because Y grows downward from the cheque's top edge.
            Keys key = keyData & Keys.KeyCode;
            bool handled = false;

            switch (key)
            {
                case Keys.Left:  field.X -= step; handled = true; break;
                case Keys.Right: field.X += step; handled = true; break;
                case Keys.Up:    field.Y -= step; handled = true; break;
                case Keys.Down:  field.Y += step; handled = true; break;
            }

            if (handled)
            {
                // Rounding to 0.1 mm removes float drift from repeated steps; for example, 12.3f −
                // 0.1f is not exactly 12.2. It also keeps positions on the one-decimal grid that
                // Save and Export write.
                field.X = (float)Math.Round(field.X, 1);
                field.Y = (float)Math.Round(field.Y, 1);

                _updatingNud = true;
                // Spinner values are clamped to the −500 to 500 mm range because setting a value
                // outside it throws; the field itself keeps the unclamped position.
                nudFieldX.Value = Math.Max(nudFieldX.Minimum, Math.Min(nudFieldX.Maximum, (decimal)field.X));
                nudFieldY.Value = Math.Max(nudFieldY.Minimum, Math.Min(nudFieldY.Maximum, (decimal)field.Y));
                _updatingNud = false;

                pictureBoxCheque.Invalidate();
                // Returning true consumes the key, so the focused control does not act on it as
                // well.
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        // _____________________MOUSE COORDINATES_______________
        // Convert pixel position on PictureBox to mm coordinates
        private PointF PixelToMM(Point mousePos)
        {
            // With no image, PointF.Empty, which is (0,0), is returned; MouseMove compares against
            // it to show the "load image first" text.
            if (_chequeImage == null || pictureBoxCheque.Image == null)
                return PointF.Empty;

            var imgRect = GetImageRect();
            float chequeW = (float)nudWidth.Value;
            float chequeH = (float)nudHeight.Value;

            // Maps the displayed image rectangle linearly onto the cheque size. In an 860 px wide
            // image with no horizontal offset and a 176 mm cheque, a mouse X of 430 px gives 430 /
            // 860 × 176 = 88 mm. Points outside the image give negative or oversized values.
            float mmX = (mousePos.X - imgRect.X) / imgRect.Width * chequeW;
            float mmY = (mousePos.Y - imgRect.Y) / imgRect.Height * chequeH;

            return new PointF(mmX, mmY);
        }

        // Get the actual image rectangle within PictureBox (accounting for Zoom)
        private RectangleF GetImageRect()
        {
            // Without an image an empty rectangle is returned, so MMToPixel maps every position to
            // (0,0).
            if (_chequeImage == null) return RectangleF.Empty;

            float boxW = pictureBoxCheque.ClientSize.Width;
            float boxH = pictureBoxCheque.ClientSize.Height;
            float imgW = _chequeImage.Width;
            float imgH = _chequeImage.Height;

            // Repeats Zoom mode's placement: the largest uniform scale that fits the client area,
            // centred. A 2000×940 px image in an 860×606 box gives a scale of min(0.43, 0.645) =
            // 0.43, a displayed size of 860×404.2, and a vertical offset of (606 − 404.2) / 2 ≈
            // 100.9 px.
            float scale = Math.Min(boxW / imgW, boxH / imgH);
            float actualW = imgW * scale;
            float actualH = imgH * scale;
            float offsetX = (boxW - actualW) / 2;
            float offsetY = (boxH - actualH) / 2;

            return new RectangleF(offsetX, offsetY, actualW, actualH);
        }

        // Convert mm to pixel position on PictureBox
        private PointF MMToPixel(float mmX, float mmY)
        {
            // Inverse of PixelToMM over the same rectangle. In the 82.66 mm cheque above, 41.33 mm
            // down lands at 100.9 + 0.5 × 404.2 ≈ 303 px. The spinner minimums of 50 and 30 mm
            // keep both divisors nonzero.
            var imgRect = GetImageRect();
            float chequeW = (float)nudWidth.Value;
            float chequeH = (float)nudHeight.Value;

            float px = imgRect.X + (mmX / chequeW) * imgRect.Width;
            float py = imgRect.Y + (mmY / chequeH) * imgRect.Height;

            return new PointF(px, py);
        }

        // Find which placed field is closest to the mouse (for click-to-select)
        private int HitTestField(PointF mm)
        {
            // Returns the index of the placed field under the mouse, or -1. Areas match anywhere
            // inside their rectangle grown by 3 mm on each side, and points match within a 3 mm
            // radius.
            int bestIndex = -1;
            float bestDist = float.MaxValue;

            for (int i = 0; i < _fields.Count; i++)
            {
                var f = _fields[i];
                if (!f.IsPlaced) continue;

                if (f.IsArea && f.Width > 0 && f.Height > 0)
                {
                    // For areas: check if click is inside the rectangle
                    float margin = HitTestToleranceMM;
                    if (mm.X >= f.X - margin && mm.X <= f.X + f.Width + margin &&
                        mm.Y >= f.Y - margin && mm.Y <= f.Y + f.Height + margin)
                    {
                        // Use distance to center as tie-breaker
                        float cx = f.X + f.Width / 2f;
                        float cy = f.Y + f.Height / 2f;
                        // Candidates are ranked by squared distance to the centre times the area.
                        // A click 5 mm from the centre of a 20×10 box scores 25 × 200 = 5000, so
                        // of two boxes at the same distance the smaller one scores lower and wins.
                        float dist = (mm.X - cx) * (mm.X - cx) + (mm.Y - cy) * (mm.Y - cy);
                        // Prefer smaller areas when overlapping
                        dist *= (f.Width * f.Height);
                        if (dist < bestDist) { bestDist = dist; bestIndex = i; }
                    }
                }
                else
                {
                    // For points: check distance to crosshair
                    float dx = mm.X - f.X;
                    float dy = mm.Y - f.Y;
                    // Point candidates use plain distance in mm and compare against the same
                    // bestDist used for areas.
                    float dist = (float)Math.Sqrt(dx * dx + dy * dy);
                    if (dist <= HitTestToleranceMM && dist < bestDist)
                    {
                        bestDist = dist;
                        bestIndex = i;
                    }
                }
            }

            return bestIndex;
        }

        // Select a field by index and update UI
        private void SelectFieldByIndex(int fieldIndex)
        {
            // Selection goes through the radio button, so FieldRadioButton_CheckedChanged updates
            // _selectedFieldIndex, the label and the spinners in one place. Out-of-range indexes
            // are ignored, and an already checked button raises no event.
            if (fieldIndex < 0 || fieldIndex >= _fields.Count) return;

            foreach (Control c in panelFieldList.Controls)
            {
                if (c is RadioButton rb && rb.Tag is int idx && idx == fieldIndex)
                {
                    rb.Checked = true;
                    break;
                }
            }
        }

        // Mouse moved over image — update live coordinates + handle dragging
        private void pictureBoxCheque_MouseMove(object sender, MouseEventArgs e)
        {
            // Refreshes the coordinate readout on every move. While dragging it edits the selected
            // field; otherwise it shows the SizeAll cursor over a hit field.
            var mm = PixelToMM(e.Location);
            if (mm == PointF.Empty)
            {
                lblMouseCoords.Text = "Mouse: -- mm, -- mm  (load image first)";
                pictureBoxCheque.Cursor = Cursors.Cross;
                return;
            }

            lblMouseCoords.Text = string.Format("Mouse: X = {0:F1} mm,  Y = {1:F1} mm", mm.X, mm.Y);

            if (_isDragging && _selectedFieldIndex >= 0)
            {
                var field = _fields[_selectedFieldIndex];

                if (_dragMode == DragMode.MoveField)
                {
                    // Move field to new position (preserve width/height)
                    field.X = (float)Math.Round(mm.X - _moveOffsetMM.X, 1);
                    field.Y = (float)Math.Round(mm.Y - _moveOffsetMM.Y, 1);

                    _updatingNud = true;
                    nudFieldX.Value = Math.Max(nudFieldX.Minimum, Math.Min(nudFieldX.Maximum, (decimal)field.X));
                    nudFieldY.Value = Math.Max(nudFieldY.Minimum, Math.Min(nudFieldY.Maximum, (decimal)field.Y));
                    _updatingNud = false;

                    pictureBoxCheque.Invalidate();
                }
                else if (_dragMode == DragMode.NewArea && field.IsArea)
                {
                    // Drag to create width/height
                    field.Width = Math.Max(0, mm.X - _dragStartMM.X);
                    field.Height = Math.Max(0, mm.Y - _dragStartMM.Y);

                    _updatingNud = true;
                    nudFieldW.Value = Math.Max(0, (decimal)field.Width);
                    nudFieldH.Value = Math.Max(0, (decimal)field.Height);
                    _updatingNud = false;

                    pictureBoxCheque.Invalidate();
                }
            }
            else
            {
                // Hover feedback: cursor change
                int hit = HitTestField(mm);
                pictureBoxCheque.Cursor = hit >= 0 ? Cursors.SizeAll : Cursors.Cross;
            }
        }

        // CLICK — select an existing field (most common action)
        private void pictureBoxCheque_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on a press that started a drag is skipped. The click comes before MouseUp,
            // which finishes the drag and clears the mode.
            if (_dragMode != DragMode.None)
            {
                return;
            }

            // A click with no drag places a point field; with nothing selected, the click only
            // selects a field under the mouse.
            if (_chequeImage == null) return;

            var mm = PixelToMM(e.Location);

            if (_selectedFieldIndex < 0)
            {
                // Nothing selected — find nearest placed field and select it
                int hit = HitTestField(mm);
                if (hit >= 0)
                    SelectFieldByIndex(hit);
                return;
            }

            // Area fields are placed by dragging; a click places a point field.
            var field = _fields[_selectedFieldIndex];
            // This is reached only when MouseDown found no field under the mouse, because a hit
            // sets MoveField and the click then returns above.
            if (field.IsArea) return;
            field.X = (float)Math.Round(mm.X, 1);
            field.Y = (float)Math.Round(mm.Y, 1);
            field.IsPlaced = true;

            _updatingNud = true;
            nudFieldX.Value = (decimal)field.X;
            nudFieldY.Value = (decimal)field.Y;
            _updatingNud = false;

            pictureBoxCheque.Invalidate();
        }

        // MOUSE DOWN — start dragging a field (click-and-hold moves it)
        private void pictureBoxCheque_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on a placed field selects it and starts a move, even if another field was
            // selected. A press elsewhere with an area field selected starts a new rectangle
            // there, discarding that area's old position. With a point field selected nothing
            // starts, and MouseClick does the placing.
            if (_chequeImage == null) return;

            var mm = PixelToMM(e.Location);
            int hit = HitTestField(mm);

            if (hit >= 0)
            {
                // Click on an existing field — select it and start moving
                SelectFieldByIndex(hit);
                // SelectFieldByIndex has already run, so _selectedFieldIndex equals hit when
                // MouseMove starts editing.
                var field = _fields[hit];

                // Record offset so field doesn't jump to click point
                _moveOffsetMM = new PointF(mm.X - field.X, mm.Y - field.Y);
                _isDragging = true;
                _dragMode = DragMode.MoveField;

                pictureBoxCheque.Cursor = Cursors.SizeAll;
            }
            else
            {
                // No field clicked — if a field is selected, drag to create its area
                if (_selectedFieldIndex < 0) return;
                var field = _fields[_selectedFieldIndex];
                if (!field.IsArea) return; // point fields can't be dragged

                // _dragStartMM keeps the unrounded press point, while X and Y are rounded to 0.1
                // mm.
                _dragStartMM = mm;
                field.X = (float)Math.Round(mm.X, 1);
                field.Y = (float)Math.Round(mm.Y, 1);
                field.Width = 0;
                field.Height = 0;
                field.IsPlaced = true;
                _isDragging = true;
                _dragMode = DragMode.NewArea;

                _updatingNud = true;
                nudFieldX.Value = (decimal)field.X;
                nudFieldY.Value = (decimal)field.Y;
                nudFieldW.Value = 0;
                nudFieldH.Value = 0;
                _updatingNud = false;
            }
        }

        // MOUSE UP — stop dragging
        private void pictureBoxCheque_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends either kind of drag. The mode is cleared last, after the MouseClick of the same
            // press has already been skipped.
            if (!_isDragging) return;
            _isDragging = false;

            if (_selectedFieldIndex < 0)
            {
                _dragMode = DragMode.None;
                return;
            }

            var field = _fields[_selectedFieldIndex];

            if (_dragMode == DragMode.NewArea)
            {
                // Any side under 2 mm gets a default of 20 mm wide or 10 mm tall, so a press with
                // almost no drag still leaves a visible box. A 15×1 mm drag ends as 15×10 mm.
                if (field.Width < 2f) field.Width = 20f;
                if (field.Height < 2f) field.Height = 10f;

                _updatingNud = true;
                nudFieldW.Value = (decimal)field.Width;
                nudFieldH.Value = (decimal)field.Height;
                _updatingNud = false;
            }
            else if (_dragMode == DragMode.MoveField)
            {
                // Round final position to 1 decimal for clean spinner values
                field.X = (float)Math.Round(field.X, 1);
                field.Y = (float)Math.Round(field.Y, 1);

                _updatingNud = true;
                nudFieldX.Value = Math.Max(nudFieldX.Minimum, Math.Min(nudFieldX.Maximum, (decimal)field.X));
                nudFieldY.Value = Math.Max(nudFieldY.Minimum, Math.Min(nudFieldY.Maximum, (decimal)field.Y));
                _updatingNud = false;
            }
            _dragMode = DragMode.None;

            pictureBoxCheque.Invalidate();
        }

        // _____________________LIVE PREVIEW ON SUBFORM_____________________

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // MainForm is looked up from the owner first, then from MainForm.staticVar. It is
            // cached in _mainForm for later clicks and for the Urdu check in DrawLivePreview.
            if (_mainForm == null) _mainForm = Owner as MainForm;
            if (_mainForm == null) _mainForm = MainForm.staticVar;
            if (_mainForm == null)
            {
                MessageBox.Show("MainForm not available.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            MainForm f = _mainForm;

            // Build live cheque data from MainForm (same as Print flow)
            _previewData = f.BuildChequeDataForPreview();
            // Data is rebuilt on each click before the toggle, so showing the preview uses
            // MainForm's current values. A null result leaves the toggle unchanged.
            if (_previewData == null)
            {
                MessageBox.Show("Could not read data from MainForm.\nMake sure a bank is selected.",
                    "No Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Select the same bank in designer's dropdown
            string selectedBank = f.GetSelectedBankName();
            // Matches the designer's bank to MainForm's. Changing the index raises
            // cmbBank_SelectedIndexChanged, which reloads positions from the JSON file or registry
            // and replaces unsaved edits. If the bank is already selected or not in the list,
            // nothing is reloaded.
            for (int i = 0; i < cmbBank.Items.Count; i++)
            {
                if (cmbBank.Items[i].ToString() == selectedBank)
                {
                    cmbBank.SelectedIndex = i;
                    break;
                }
            }

            _showLivePreview = !_showLivePreview;
            btnPreview.Text = _showLivePreview ? "■ Hide" : "▶ Preview";
            btnPreview.BackColor = _showLivePreview
                ? Color.FromArgb(255, 230, 220)
                : Color.FromArgb(220, 230, 255);

            pictureBoxCheque.Invalidate();
        }

        // Determine if field has a designer position (user actually placed it)
        private FieldDef GetDesignerField(string name)
        {
            // Returns null for unknown names and for unplaced fields, so DrawLivePreview draws
            // only what the designer shows.
            var fd = _fields.FirstOrDefault(x => x.Name == name);
            return (fd != null && fd.IsPlaced) ? fd : null;
        }

        /// <summary>
        /// Draws MainForm's cheque data onto the scan at the designer's positions. Font, angle,
        /// cross text and settings prefix come from the registry entry for the chosen bank. With no
        /// registry entry, such as "(New Bank)" or a bank known only from a JSON file, nothing is
        /// drawn.
        /// </summary>
        private void DrawLivePreview(Graphics g)
        {
            if (_previewData == null || _chequeImage == null) return;

            string bankName = cmbBank.SelectedIndex > 0
                ? cmbBank.SelectedItem.ToString()
                : "";
            var tpl = ChequeSystem.ChequeTemplateRegistry.GetByDisplayName(bankName);
            if (tpl == null) return;

            float chequeW = (float)nudWidth.Value;
            float chequeH = (float)nudHeight.Value;
            var imgRect = GetImageRect();
            float scaleX = imgRect.Width / chequeW;

            // Template font size scaled to pixel space: sizeMM * 0.353 * pixelScale
            float previewFontSize = tpl.DefaultFontSize * 0.353f * scaleX;
            // 0.353 turns points into millimetres (1 pt = 1/72 in ≈ 0.353 mm), and scaleX turns
            // millimetres into screen pixels. 13 pt on a 176 mm cheque shown 860 px wide gives 13
            // × 0.353 × 4.886 ≈ 22.4 px, and the result is clamped to 4–60 px.
            if (previewFontSize < 4f) previewFontSize = 4f;
            if (previewFontSize > 60f) previewFontSize = 60f;

            // Date and words use Verdana at 80% of that size, and counter and A/C payee text use
            // 50%. All fonts are in pixels because the Paint graphics draw in screen pixels.
            var fontNormal = new Font(tpl.DefaultFontName ?? "Arial", previewFontSize, GraphicsUnit.Pixel);
            var fontWords = new Font("Verdana", previewFontSize * 0.8f, GraphicsUnit.Pixel);
            var fontSmall = new Font("Verdana", previewFontSize * 0.5f, GraphicsUnit.Pixel);

            // Preview uses live MainForm data
            var d = _previewData;

            // Right-to-left text when Urdu is ticked on MainForm
            bool isUrdu = d.SelectedBankName != null && _mainForm != null
                && _mainForm.Controls.Find("urduCheckBox", true).Length != 0
                && ((CheckBox)_mainForm.Controls.Find("urduCheckBox", true)[0]).Checked;
            // Both formats are shared by the words block and disposed at the end of the method.
            var rtlFormat = new StringFormat(StringFormatFlags.DirectionRightToLeft);
            var ltrFormat = new StringFormat();

            // ─── DATE (digit-by-digit) ───
            if (d.DateEnabled)
            {
                // "ddMMyyyy" gives eight digits: day at 0–1, month at 2–3 and year at 4–7, which
                // the Substring calls below rely on.
                string dateStr = d.DateValue.ToString("ddMMyyyy");

                bool useAdv = false;
                // Settings are looked up by the template's prefix plus a suffix. A missing setting
                // or wrong type throws, and the empty catch keeps the default: false here, 0
                // spacing, and rotate true below.
                try { useAdv = (bool)Properties.Settings.Default[tpl.SettingsPrefix + "_AdvDateEnabled"]; }
                catch { }

                var advDayDesigner = GetDesignerField("AdvDateDay");
                var advMonthDesigner = GetDesignerField("AdvDateMonth");
                var advYearDesigner = GetDesignerField("AdvDateYear");
                var dateDesigner = GetDesignerField("Date");

                // The split day/month/year layout is used only when the setting is on, the
                // template supports it and all three parts are placed. Otherwise the single Date
                // point is used if placed, with three spaces between the eight digits.
                if (useAdv && tpl.HasAdvDate && advDayDesigner != null && advMonthDesigner != null && advYearDesigner != null)
                {
                    string pfx = tpl.SettingsPrefix;
                    int daySpacing = 0, monthSpacing = 0, yearSpacing = 0;
                    try { daySpacing = (int)Properties.Settings.Default[pfx + "_Day_Spacing"]; } catch { }
                    try { monthSpacing = (int)Properties.Settings.Default[pfx + "_Month_Spacing"]; } catch { }
                    try { yearSpacing = (int)Properties.Settings.Default[pfx + "_Year_Spacing"]; } catch { }

                    // Spacing is a count of spaces between digits; with daySpacing 2, the two day
                    // digits are drawn as digit, two spaces, digit.
                    string dayStr = string.Join(new string(' ', daySpacing), dateStr.Substring(0, 2).ToCharArray());
                    string monthStr = string.Join(new string(' ', monthSpacing), dateStr.Substring(2, 2).ToCharArray());
                    string yearStr = string.Join(new string(' ', yearSpacing), dateStr.Substring(4, 4).ToCharArray());

                    var dayPx = MMToPixel(advDayDesigner.X, advDayDesigner.Y);
                    var monthPx = MMToPixel(advMonthDesigner.X, advMonthDesigner.Y);
                    var yearPx = MMToPixel(advYearDesigner.X, advYearDesigner.Y);
                    g.DrawString(dayStr, fontWords, Brushes.DarkBlue, dayPx);
                    g.DrawString(monthStr, fontWords, Brushes.DarkBlue, monthPx);
                    g.DrawString(yearStr, fontWords, Brushes.DarkBlue, yearPx);
                }
                else if (dateDesigner != null)
                {
                    string spaced = string.Join("   ", dateStr.ToCharArray());
                    var datePt = MMToPixel(dateDesigner.X, dateDesigner.Y);
                    g.DrawString(spaced, fontWords, Brushes.DarkBlue, datePt);
                }
            }

            // ─── PAYEE (with shrink-to-fit) ───
            var payeeDesigner = GetDesignerField("Payee");
            if (!string.IsNullOrEmpty(d.PayeeText) && payeeDesigner != null)
            {
                // An unsized payee area falls back to 89 × 10 mm; the words area below falls back
                // to 91 × 12 mm.
                float pw = payeeDesigner.Width > 0 ? payeeDesigner.Width : 89f;
                float ph = payeeDesigner.Height > 0 ? payeeDesigner.Height : 10f;
                var payeeTopLeft = MMToPixel(payeeDesigner.X, payeeDesigner.Y);
                var payeeBtmRight = MMToPixel(payeeDesigner.X + pw, payeeDesigner.Y + ph);
                float payeeW = payeeBtmRight.X - payeeTopLeft.X;
                float payeeH = payeeBtmRight.Y - payeeTopLeft.Y;

                // Shrink-to-fit: if text doesn't fit in one line, reduce font
                Font payeeFont = fontNormal; // use template font, don't touch it
                bool needDispose = false;
                const float minFontSize = 4f;

                float textW = g.MeasureString(d.PayeeText, payeeFont).Width;
                // Shrinking is tried only when one line at the template size is too wide, and
                // never goes below 4 px.
                if (textW > payeeW && payeeFont.Size > minFontSize)
                {
                    // Binary search for the largest font that fits in one line
                    float lo = minFontSize;
                    float hi = payeeFont.Size;
                    Font bestFit = payeeFont;
                    // Ten halvings narrow the size to about (start − 4) / 1024, under 0.02 px from
                    // 22.4 px. lo always holds a fitting size or the 4 px floor, bestFit holds the
                    // last fitting font, and losing fonts are disposed at once. If no tried size
                    // fits, bestFit stays the template font.
                    for (int iter = 0; iter < 10; iter++)
                    {
                        float mid = (lo + hi) / 2f;
                        var testFont = new Font(payeeFont.FontFamily, mid, payeeFont.Style, payeeFont.Unit);
                        if (g.MeasureString(d.PayeeText, testFont).Width <= payeeW)
                        {
                            // An earlier best fit is disposed only when it is a font made here,
                            // never the shared template font.
                            if (bestFit != payeeFont) bestFit.Dispose();
                            bestFit = testFont;
                            lo = mid;
                        }
                        else
                        {
                            testFont.Dispose();
                            hi = mid;
                        }
                    }
                    if (bestFit != payeeFont)
                    {
                        payeeFont = bestFit;
                        needDispose = true;
                    }
                }

                // Single line inside the box
                var payeeFormat = new StringFormat(StringFormatFlags.NoWrap);
                // NoWrap keeps the name on one line, and text still wider than the box is clipped
                // by the layout rectangle.
                if (isUrdu) payeeFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                g.DrawString(d.PayeeText, payeeFont, Brushes.DarkBlue,
                    new RectangleF(payeeTopLeft.X, payeeTopLeft.Y, payeeW, payeeH), payeeFormat);
                payeeFormat.Dispose();

                // Only a font created by the search is disposed; fontNormal is released at the end
                // of the method.
                if (needDispose) payeeFont.Dispose();
            }

            // ─── WORDS ───
            var wordsDesigner = GetDesignerField("Words");
            // When d.OpenAmount is set, neither words nor figures are drawn.
            if (!d.OpenAmount && !string.IsNullOrEmpty(d.AmountWordsText) && wordsDesigner != null)
            {
                float ww = wordsDesigner.Width > 0 ? wordsDesigner.Width : 91f;
                float wh = wordsDesigner.Height > 0 ? wordsDesigner.Height : 12f;
                var wordsTopLeft = MMToPixel(wordsDesigner.X, wordsDesigner.Y);
                var wordsBtmRight = MMToPixel(wordsDesigner.X + ww, wordsDesigner.Y + wh);
                var wordsRect = new RectangleF(wordsTopLeft.X, wordsTopLeft.Y,
                    wordsBtmRight.X - wordsTopLeft.X, wordsBtmRight.Y - wordsTopLeft.Y);
                // Words wrap inside their rectangle, unlike the single-line payee.
                g.DrawString(d.AmountWordsText, fontNormal, Brushes.DarkBlue, wordsRect, isUrdu ? rtlFormat : ltrFormat);
            }

            // ─── FIGURES ───
            var figuresDesigner = GetDesignerField("Figures");
            if (!d.OpenAmount && !string.IsNullOrEmpty(d.AmountFiguresText) && figuresDesigner != null)
            {
                var figPx = MMToPixel(figuresDesigner.X, figuresDesigner.Y);
                g.DrawString(d.AmountFiguresText, fontNormal, Brushes.DarkBlue, figPx);
            }

            // ─── COUNTER PRINTING (handwritten) ───
            if (d.PrintCounter)
            {
                // Counter fields use the raw payee and a separate counter amount text; each is
                // drawn only if its designer position is placed.
                var counterDateFd = GetDesignerField("CounterDate");
                var counterPayeeFd = GetDesignerField("CounterPayee");
                var counterAmtFd = GetDesignerField("CounterAmount");
                var counterRemFd = GetDesignerField("CounterRemarks");

                if (counterDateFd != null)
                {
                    var dp = MMToPixel(counterDateFd.X, counterDateFd.Y);
                    g.DrawString(d.DateValue.ToString("dd/MM/yyyy"), fontSmall, Brushes.DarkGreen, dp);
                }
                if (counterPayeeFd != null)
                {
                    var pp = MMToPixel(counterPayeeFd.X, counterPayeeFd.Y);
                    g.DrawString(d.PayeeRaw, fontSmall, Brushes.DarkGreen, pp);
                }
                if (counterAmtFd != null)
                {
                    var ap = MMToPixel(counterAmtFd.X, counterAmtFd.Y);
                    g.DrawString(d.CounterAmountText, fontSmall, Brushes.DarkGreen, ap);
                }
                if (!string.IsNullOrEmpty(d.RemarksText) && counterRemFd != null)
                {
                    var rp = MMToPixel(counterRemFd.X, counterRemFd.Y);
                    g.DrawString(d.RemarksText, fontSmall, Brushes.DarkGreen, rp);
                }
            }

            // ─── A/C PAYEE (checks Rotate setting: diagonal or straight) ───
            if (d.DrawACPayee)
            {
                var acr = GetDesignerField("ACPayeeRotated");
                var acs = GetDesignerField("ACPayeeStraight");

                // Per-bank rotation setting
                bool rotate = true;
                try { rotate = (bool)Properties.Settings.Default[tpl.SettingsPrefix + "_ACPayee_Rotate"]; }
                catch { }

                // The rotated layout is drawn only if rotation is on and ACPayeeRotated is placed.
                // The straight layout is drawn only if rotation is off and ACPayeeStraight is
                // placed. Any other combination draws nothing.
                if (rotate && acr != null)
                {
                    // Rotated diagonal: use template angle
                    var gState = g.Save();
                    var imgR = GetImageRect();
                    // The graphics origin moves to the image's top-left corner and is rotated by
                    // the template angle. The field's mm position is then scaled straight to
                    // pixels along the rotated axes instead of going through MMToPixel.
                    g.TranslateTransform(imgR.X, imgR.Y);
                    g.RotateTransform(tpl.ACPayeeAngle);

                    float pixelScaleX = imgR.Width / chequeW;
                    float pixelScaleY = imgR.Height / chequeH;

                    // Designer mm coords → pixel in rotated space
                    float rx = acr.X * pixelScaleX;
                    float ry = acr.Y * pixelScaleY;

                    // Line height so the stack fits in text
                    var acFont = new Font("Verdana", fontSmall.Size, FontStyle.Bold, GraphicsUnit.Pixel);
                    // Three lines are stacked: a rule, the caption 0.6 line heights lower, and a
                    // second rule at 1.15, so the caption sits between the two rows of
                    // underscores.
                    float lineH = acFont.GetHeight(g);

                    g.DrawString("_________________", acFont, Brushes.DarkCyan, rx, ry);
                    g.DrawString(" A/C PAYEE ONLY", acFont, Brushes.DarkCyan, rx, ry + lineH * 0.6f);
                    g.DrawString("_________________", acFont, Brushes.DarkCyan, rx, ry + lineH * 1.15f);
                    acFont.Dispose();

                    // Restore undoes the translate and rotate, so later drawing is back in plain
                    // screen pixels.
                    g.Restore(gState);
                }
                else if (!rotate && acs != null)
                {
                    // Straight (horizontal) position
                    var acsPx = MMToPixel(acs.X, acs.Y);
                    var acFont = new Font("Verdana", fontSmall.Size, FontStyle.Bold, GraphicsUnit.Pixel);
                    float lineH = acFont.GetHeight(g);
                    g.DrawString("_________________", acFont, Brushes.DarkCyan, acsPx.X, acsPx.Y);
                    g.DrawString(" A/C PAYEE ONLY", acFont, Brushes.DarkCyan, acsPx.X, acsPx.Y + lineH * 0.6f);
                    g.DrawString("_________________", acFont, Brushes.DarkCyan, acsPx.X, acsPx.Y + lineH * 1.15f);
                    acFont.Dispose();
                }
            }

            // ─── BEARER'S CROSS ───
            if (d.DrawBearersCross)
            {
                var crossDesigner = GetDesignerField("Cross");
                if (crossDesigner != null)
                {
                    var crossPx = MMToPixel(crossDesigner.X, crossDesigner.Y);
                    // The drawn text is MainForm's cross string followed by the template's
                    // CrossText.
                    g.DrawString(d.CrossString + tpl.CrossText, fontNormal, Brushes.DarkRed, crossPx);
                }
            }

            fontNormal.Dispose();
            fontWords.Dispose();
            fontSmall.Dispose();
            rtlFormat.Dispose();
            ltrFormat.Dispose();
        }

        // ─── PictureBox Paint: draw overlays + optional live preview ───
        private void pictureBoxCheque_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn without an image or with overlays switched off, which also hides
            // the live preview and the grid. Drawing order is overlays, then preview, then the
            // grid on top.
            if (_chequeImage == null || !chkShowOverlays.Checked) return;

            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            var labelFont = new Font("Segoe UI", 7, FontStyle.Bold);
            float chequeW = (float)nudWidth.Value;
            float chequeH = (float)nudHeight.Value;

            // ─── Draw each field overlay (static outlines) ───
            for (int i = 0; i < _fields.Count; i++)
            {
                var field = _fields[i];
                if (!field.IsPlaced) continue;

                // The selected field gets a thicker pen, a stronger fill (alpha 140 instead of
                // 100), a larger crosshair and a label with its coordinates.
                bool isSelected = (i == _selectedFieldIndex);
                var topLeft = MMToPixel(field.X, field.Y);
                var color = Color.FromArgb(255, field.OverlayColor.R, field.OverlayColor.G, field.OverlayColor.B);
                float penWidth = isSelected ? 2.5f : 1.5f;
                var alpha = isSelected ? 140 : field.OverlayColor.A;
                var fillColor = Color.FromArgb(alpha, field.OverlayColor.R, field.OverlayColor.G, field.OverlayColor.B);

                // Areas with no width are drawn as crosshairs, like points.
                if (field.IsArea && field.Width > 0)
                {
                    var btmRight = MMToPixel(field.X + field.Width, field.Y + field.Height);
                    float w = btmRight.X - topLeft.X;
                    float h = btmRight.Y - topLeft.Y;

                    using (var fillBrush = new SolidBrush(fillColor))
                    using (var pen = new Pen(color, penWidth))
                    {
                        g.FillRectangle(fillBrush, topLeft.X, topLeft.Y, w, h);
                        g.DrawRectangle(pen, topLeft.X, topLeft.Y, w, h);
                    }

                    string label = isSelected
                        ? string.Format("{0} ({1:F1}, {2:F1})", field.Label, field.X, field.Y)
                        : field.Label;
                    using (var labelBrush = new SolidBrush(color))
                    {
                        g.DrawString(label, labelFont, labelBrush,
                            topLeft.X + 2, topLeft.Y + 1);
                    }
                }
                else
                {
                    // Point field — crosshair
                    float sz = isSelected ? 10 : 6;
                    // Crosshair arms reach 6 px each way, or 10 px when selected, and stay the
                    // same size in screen pixels at any zoom.
                    using (var pen = new Pen(color, penWidth))
                    {
                        g.DrawLine(pen, topLeft.X - sz, topLeft.Y, topLeft.X + sz, topLeft.Y);
                        g.DrawLine(pen, topLeft.X, topLeft.Y - sz, topLeft.X, topLeft.Y + sz);
                    }

                    string label = isSelected
                        ? string.Format("{0} ({1:F1}, {2:F1})", field.Label, field.X, field.Y)
                        : field.Label;
                    using (var labelBrush = new SolidBrush(color))
                    {
                        g.DrawString(label, labelFont, labelBrush,
                            topLeft.X + 5, topLeft.Y - 10);
                    }
                }
            }

            labelFont.Dispose();

            // ─── Draw live preview ───
            if (_showLivePreview)
            {
                DrawLivePreview(g);
            }

            // Grid every 10mm so user knows scale
            if (_chequeImage != null)
            {
                // Dotted lines run every 10 mm from the cheque's top-left corner. A 176 mm width
                // gives vertical lines from 0 to 170 mm, so the right edge gets a line only when
                // the width is a multiple of 10.
                using (var gridPen = new Pen(Color.FromArgb(40, 0, 0, 0), 0.5f))
                {
                    gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

                    // Vertical lines every 10mm
                    for (float mm = 0; mm <= chequeW; mm += 10)
                    {
                        var p1 = MMToPixel(mm, 0);
                        var p2 = MMToPixel(mm, chequeH);
                        g.DrawLine(gridPen, p1, p2);
                    }

                    // Horizontal lines every 10mm
                    for (float mm = 0; mm <= chequeH; mm += 10)
                    {
                        var p1 = MMToPixel(0, mm);
                        var p2 = MMToPixel(chequeW, mm);
                        g.DrawLine(gridPen, p1, p2);
                    }
                }
            }
        }

        // ─── Load a standard template for comparison ──────────────────
        private void LoadTemplateIntoFields(ChequeSystem.ChequeTemplate template)
        {
            // Replaces all positions with the registry template's. Fields are cleared first, then
            // each position is copied by SetField, which skips all-zero entries so unused registry
            // positions stay unplaced. Point fields take X and Y only.
            foreach (var field in _fields)
            {
                field.X = 0; field.Y = 0;
                field.Width = 0; field.Height = 0;
                field.IsPlaced = false;
            }

            SetField("Date", template.Date.X, template.Date.Y, 0, 0);
            SetField("Payee", template.Payee.X, template.Payee.Y, template.Payee.Width, template.Payee.Height);
            SetField("Words", template.Words.X, template.Words.Y, template.Words.Width, template.Words.Height);
            SetField("Figures", template.Figures.X, template.Figures.Y, 0, 0);
            SetField("Cross", template.Cross.X, template.Cross.Y, 0, 0);
            SetField("ACPayeeRotated", template.ACPayeeRotated.X, template.ACPayeeRotated.Y, 0, 0);
            SetField("ACPayeeStraight", template.ACPayeeStraight.X, template.ACPayeeStraight.Y, 0, 0);
            SetField("CashClearing", template.CashClearing.X, template.CashClearing.Y, 0, 0);
            SetField("NotOver", template.NotOver.X, template.NotOver.Y, 0, 0);
            SetField("StampBase", template.StampBase.X, template.StampBase.Y, 0, 0);
            SetField("SignatureBase", template.SignatureBase.X, template.SignatureBase.Y, 0, 0);
            SetField("CounterDate", template.CounterDate.X, template.CounterDate.Y, 0, 0);
            SetField("CounterPayee", template.CounterPayee.X, template.CounterPayee.Y, template.CounterPayee.Width, template.CounterPayee.Height);
            SetField("CounterAmount", template.CounterAmount.X, template.CounterAmount.Y, 0, 0);
            SetField("CounterRemarks", template.CounterRemarks.X, template.CounterRemarks.Y, template.CounterRemarks.Width, template.CounterRemarks.Height);
            SetField("AdvDateDay", template.AdvDateDay.X, template.AdvDateDay.Y, 0, 0);
            SetField("AdvDateMonth", template.AdvDateMonth.X, template.AdvDateMonth.Y, 0, 0);
            SetField("AdvDateYear", template.AdvDateYear.X, template.AdvDateYear.Y, 0, 0);

            pictureBoxCheque.Invalidate();
        }

        /// <summary>
        /// Looks up the field by Name, and unknown names do nothing. A position of exactly 0,0 with
        /// no size counts as not set, so the field keeps its cleared state in both callers.
        /// </summary>
        private void SetField(string name, float x, float y, float w = 0f, float h = 0f)
        {
            var field = _fields.FirstOrDefault(f => f.Name == name);
            if (field == null) return;
            if (x == 0 && y == 0 && w == 0 && h == 0) return;
            field.X = x; field.Y = y;
            field.Width = w; field.Height = h;
            field.IsPlaced = true;
        }

        // Generates C# code for the ChequeTemplateRegistry
        private string GenerateTemplateCode()
        {
            // Returns null when nothing is placed. Bank id, code and settings prefix are written
            // as commented placeholders, and font, text size, angle and flags as fixed values
            // rather than form values. Width has one decimal and height two, matching the
            // spinners, so the output reads like 176.0f and 82.66f.
            var placed = _fields.Where(f => f.IsPlaced).ToList();
            if (placed.Count == 0) return null;

            string bankName = cmbBank.SelectedIndex > 0
                ? cmbBank.SelectedItem.ToString()
                : "NewBank";

            var sb = new System.Text.StringBuilder();
            sb.AppendLine("// ─── Generated by ChequeTemplateDesigner ───");
            sb.AppendLine("// Bank: " + bankName);
            sb.AppendLine(string.Format("// Date: {0:yyyy-MM-dd HH:mm}", DateTime.Now));
            sb.AppendLine("Register(new ChequeTemplate");
            sb.AppendLine("{");
            sb.AppendLine("    // BankId = ??,");
            sb.AppendLine("    // BankCode = \"??\",");
            sb.AppendLine("    // SettingsPrefix = \"??\",");
            sb.AppendLine("    DisplayName = \"" + bankName + "\",");
            sb.AppendLine(string.Format("    ChequeWidthMM = {0:F1}f,", nudWidth.Value));
            sb.AppendLine(string.Format("    ChequeHeightMM = {0:F2}f,", nudHeight.Value));

            // Fields
            AppendPoint(sb, "Date", "Date");
            // A line is written only for a placed field: areas as FieldArea with X, Y, W and H,
            // and points as FieldPosition with X and Y, all to one decimal.
            AppendArea(sb, "Payee", "Payee");
            AppendArea(sb, "Words", "Words");
            AppendPoint(sb, "Figures", "Figures");
            AppendPoint(sb, "Cross", "Cross");
            AppendPoint(sb, "ACPayeeRotated", "ACPayeeRotated");
            AppendPoint(sb, "ACPayeeStraight", "ACPayeeStraight");
            AppendPoint(sb, "CashClearing", "CashClearing");
            AppendPoint(sb, "NotOver", "NotOver");
            AppendPoint(sb, "StampBase", "StampBase");
            AppendPoint(sb, "SignatureBase", "SignatureBase");
            AppendPoint(sb, "CounterDate", "CounterDate");
            AppendArea(sb, "CounterPayee", "CounterPayee");
            AppendPoint(sb, "CounterAmount", "CounterAmount");
            AppendArea(sb, "CounterRemarks", "CounterRemarks");
            AppendPoint(sb, "AdvDateDay", "AdvDateDay");
            AppendPoint(sb, "AdvDateMonth", "AdvDateMonth");
            AppendPoint(sb, "AdvDateYear", "AdvDateYear");

            sb.AppendLine("    DefaultFontName = \"Arial\",");
            sb.AppendLine("    DefaultFontSize = 13f,");
            sb.AppendLine("    DefaultFontStyle = FontStyle.Regular,");
            sb.AppendLine("    DefaultTextWidth = 85,");
            sb.AppendLine("    DefaultTextHeight = 40,");
            sb.AppendLine("    ACPayeeAngle = -23f,");
            sb.AppendLine("    ACPayeeRotateDefault = true,");
            sb.AppendLine("    HasAdvDate = true,");
            sb.AppendLine("});");

            return sb.ToString();
        }

        /// <summary>
        /// fieldName selects the FieldDef and propName is the property name written into the code;
        /// every call here passes the same string for both.
        /// </summary>
        private void AppendPoint(System.Text.StringBuilder sb, string fieldName, string propName)
        {
            var f = _fields.FirstOrDefault(x => x.Name == fieldName);
            if (f == null || !f.IsPlaced) return;
            sb.AppendLine(string.Format("    {0} = new FieldPosition({1:F1}f, {2:F1}f),", propName, f.X, f.Y));
        }

        private void AppendArea(System.Text.StringBuilder sb, string fieldName, string propName)
        {
            var f = _fields.FirstOrDefault(x => x.Name == fieldName);
            if (f == null || !f.IsPlaced) return;
            sb.AppendLine(string.Format("    {0} = new FieldArea({1:F1}f, {2:F1}f, {3:F1}f, {4:F1}f),",
                propName, f.X, f.Y, f.Width, f.Height));
        }

        /// <summary>
        /// Releases the components container, which holds the tooltip, and the loaded scan, which
        /// keeps its file open while it exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing) _chequeImage?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three docked panels: a top bar with the bank, size spinners and action buttons; a
        /// right panel with the field list and field spinners; and a fill panel with the Zoom
        /// PictureBox and the mouse readout. The ranges set here (cheque 50–300 × 30–200 mm, field
        /// X/Y −500 to 500, W up to 300, H up to 200) are the limits the clamping code relies on.
        /// The fill panel is added first, so it takes the space left by the top and right panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChequeTemplateDesigner));
            this.panelTop = new Panel();
            this.lblBank = new Label();
            this.cmbBank = new ComboBox();
            this.lblWidth = new Label();
            this.nudWidth = new NumericUpDown();
            this.lblMM1 = new Label();
            this.lblHeight = new Label();
            this.nudHeight = new NumericUpDown();
            this.lblMM2 = new Label();
            this.btnLoadImage = new Button();
            this.btnExport = new Button();
            this.btnTestPrint = new Button();
            this.btnPreview = new Button();
            this.btnSave = new Button();
            this.panelRight = new Panel();
            this.lblFieldsTitle = new Label();
            this.panelFieldList = new Panel();
            this.lblSelectedField = new Label();
            this.lblFieldX = new Label();
            this.nudFieldX = new NumericUpDown();
            this.lblFieldY = new Label();
            this.nudFieldY = new NumericUpDown();
            this.lblFieldW = new Label();
            this.nudFieldW = new NumericUpDown();
            this.lblFieldH = new Label();
            this.nudFieldH = new NumericUpDown();
            this.btnClearField = new Button();
            this.btnClearAll = new Button();
            this.chkShowOverlays = new CheckBox();
            this.panelImage = new Panel();
            this.pictureBoxCheque = new PictureBox();
            this.lblMouseCoords = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.panelTop.SuspendLayout();
            ((ISupportInitialize)this.nudWidth).BeginInit();
            ((ISupportInitialize)this.nudHeight).BeginInit();
            this.panelRight.SuspendLayout();
            ((ISupportInitialize)this.nudFieldX).BeginInit();
            ((ISupportInitialize)this.nudFieldY).BeginInit();
            ((ISupportInitialize)this.nudFieldW).BeginInit();
            ((ISupportInitialize)this.nudFieldH).BeginInit();
            this.panelImage.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxCheque).BeginInit();
            this.SuspendLayout();
            //
            // panelTop
            //
            this.panelTop.BackColor = Color.FromArgb(139, 0, 0);
            this.panelTop.Controls.Add(this.lblBank);
            this.panelTop.Controls.Add(this.cmbBank);
            this.panelTop.Controls.Add(this.lblWidth);
            this.panelTop.Controls.Add(this.nudWidth);
            this.panelTop.Controls.Add(this.lblMM1);
            this.panelTop.Controls.Add(this.lblHeight);
            this.panelTop.Controls.Add(this.nudHeight);
            this.panelTop.Controls.Add(this.lblMM2);
            this.panelTop.Controls.Add(this.btnLoadImage);
            this.panelTop.Controls.Add(this.btnExport);
            this.panelTop.Controls.Add(this.btnTestPrint);
            this.panelTop.Controls.Add(this.btnPreview);
            this.panelTop.Controls.Add(this.btnSave);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(1100, 50);
            this.panelTop.TabIndex = 2;
            //
            // lblBank
            //
            this.lblBank.AutoSize = true;
            this.lblBank.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            this.lblBank.ForeColor = Color.White;
            this.lblBank.Location = new Point(10, 14);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new Size(43, 17);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "Bank:";
            //
            // cmbBank
            //
            this.cmbBank.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBank.Font = new Font("Segoe UI", 9f);
            this.cmbBank.Location = new Point(55, 11);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new Size(200, 23);
            this.cmbBank.TabIndex = 1;
            this.cmbBank.SelectedIndexChanged += new EventHandler(this.cmbBank_SelectedIndexChanged);
            //
            // lblWidth
            //
            this.lblWidth.AutoSize = true;
            this.lblWidth.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblWidth.ForeColor = Color.White;
            this.lblWidth.Location = new Point(270, 14);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new Size(22, 15);
            this.lblWidth.TabIndex = 2;
            this.lblWidth.Text = "W:";
            //
            // nudWidth
            //
            this.nudWidth.DecimalPlaces = 1;
            this.nudWidth.Font = new Font("Segoe UI", 9f);
            this.nudWidth.Location = new Point(290, 11);
            this.nudWidth.Maximum = 300m;
            this.nudWidth.Minimum = 50m;
            this.nudWidth.Name = "nudWidth";
            this.nudWidth.Size = new Size(65, 23);
            this.nudWidth.TabIndex = 3;
            this.nudWidth.Value = 176m;
            this.nudWidth.ValueChanged += new EventHandler(this.nudDimension_ValueChanged);
            //
            // lblMM1
            //
            this.lblMM1.AutoSize = true;
            this.lblMM1.Font = new Font("Segoe UI", 8f);
            this.lblMM1.ForeColor = Color.FromArgb(255, 200, 200);
            this.lblMM1.Location = new Point(356, 16);
            this.lblMM1.Name = "lblMM1";
            this.lblMM1.Size = new Size(25, 13);
            this.lblMM1.TabIndex = 4;
            this.lblMM1.Text = "mm";
            //
            // lblHeight
            //
            this.lblHeight.AutoSize = true;
            this.lblHeight.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
            this.lblHeight.ForeColor = Color.White;
            this.lblHeight.Location = new Point(385, 14);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new Size(19, 15);
            this.lblHeight.TabIndex = 5;
            this.lblHeight.Text = "H:";
            //
            // nudHeight
            //
            this.nudHeight.DecimalPlaces = 2;
            this.nudHeight.Font = new Font("Segoe UI", 9f);
            this.nudHeight.Location = new Point(403, 11);
            this.nudHeight.Maximum = 200m;
            this.nudHeight.Minimum = 30m;
            this.nudHeight.Name = "nudHeight";
            this.nudHeight.Size = new Size(65, 23);
            this.nudHeight.TabIndex = 6;
            this.nudHeight.Value = 82.66m;
            this.nudHeight.ValueChanged += new EventHandler(this.nudDimension_ValueChanged);
            //
            // lblMM2
            //
            this.lblMM2.AutoSize = true;
            this.lblMM2.Font = new Font("Segoe UI", 8f);
            this.lblMM2.ForeColor = Color.FromArgb(255, 200, 200);
            this.lblMM2.Location = new Point(469, 16);
            this.lblMM2.Name = "lblMM2";
            this.lblMM2.Size = new Size(25, 13);
            this.lblMM2.TabIndex = 7;
            this.lblMM2.Text = "mm";
            //
            // btnLoadImage
            //
            this.btnLoadImage.BackColor = Color.FromArgb(230, 240, 230);
            this.btnLoadImage.FlatAppearance.BorderColor = Color.FromArgb(0, 100, 0);
            this.btnLoadImage.FlatStyle = FlatStyle.Flat;
            this.btnLoadImage.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            this.btnLoadImage.ForeColor = Color.FromArgb(0, 100, 0);
            this.btnLoadImage.Location = new Point(500, 8);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new Size(75, 32);
            this.btnLoadImage.TabIndex = 8;
            this.btnLoadImage.Text = "Image...";
            this.btnLoadImage.UseVisualStyleBackColor = false;
            this.btnLoadImage.Click += new EventHandler(this.btnLoadImage_Click);
            //
            // btnExport
            //
            this.btnExport.BackColor = Color.FromArgb(230, 235, 245);
            this.btnExport.FlatAppearance.BorderColor = Color.FromArgb(40, 60, 110);
            this.btnExport.FlatStyle = FlatStyle.Flat;
            this.btnExport.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            this.btnExport.ForeColor = Color.FromArgb(40, 60, 110);
            this.btnExport.Location = new Point(675, 8);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(70, 32);
            this.btnExport.TabIndex = 9;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            //
            // btnTestPrint
            //
            this.btnTestPrint.BackColor = Color.FromArgb(255, 245, 220);
            this.btnTestPrint.FlatAppearance.BorderColor = Color.FromArgb(180, 120, 20);
            this.btnTestPrint.FlatStyle = FlatStyle.Flat;
            this.btnTestPrint.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            this.btnTestPrint.ForeColor = Color.FromArgb(140, 90, 0);
            this.btnTestPrint.Location = new Point(750, 8);
            this.btnTestPrint.Name = "btnTestPrint";
            this.btnTestPrint.Size = new Size(65, 32);
            this.btnTestPrint.TabIndex = 10;
            this.btnTestPrint.Text = "Print";
            this.btnTestPrint.UseVisualStyleBackColor = false;
            this.btnTestPrint.Click += new EventHandler(this.btnTestPrint_Click);
            //
            // btnPreview
            //
            this.btnPreview.BackColor = Color.FromArgb(220, 230, 255);
            this.btnPreview.FlatAppearance.BorderColor = Color.FromArgb(0, 60, 180);
            this.btnPreview.FlatStyle = FlatStyle.Flat;
            this.btnPreview.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            this.btnPreview.ForeColor = Color.FromArgb(0, 60, 180);
            this.btnPreview.Location = new Point(580, 8);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new Size(90, 32);
            this.btnPreview.TabIndex = 11;
            this.btnPreview.Text = "▶ Preview";
            this.btnPreview.UseVisualStyleBackColor = false;
            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            //
            // btnSave
            //
            this.btnSave.BackColor = Color.FromArgb(220, 240, 220);
            this.btnSave.FlatAppearance.BorderColor = Color.FromArgb(0, 100, 0);
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.Font = new Font("Segoe UI", 8f, FontStyle.Bold);
            this.btnSave.ForeColor = Color.FromArgb(0, 100, 0);
            this.btnSave.Location = new Point(820, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(55, 32);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            //
            // panelRight
            //
            this.panelRight.AutoScroll = true;
            this.panelRight.BackColor = Color.FromArgb(245, 245, 248);
            this.panelRight.Controls.Add(this.lblFieldsTitle);
            this.panelRight.Controls.Add(this.panelFieldList);
            this.panelRight.Controls.Add(this.lblSelectedField);
            this.panelRight.Controls.Add(this.lblFieldX);
            this.panelRight.Controls.Add(this.nudFieldX);
            this.panelRight.Controls.Add(this.lblFieldY);
            this.panelRight.Controls.Add(this.nudFieldY);
            this.panelRight.Controls.Add(this.lblFieldW);
            this.panelRight.Controls.Add(this.nudFieldW);
            this.panelRight.Controls.Add(this.lblFieldH);
            this.panelRight.Controls.Add(this.nudFieldH);
            this.panelRight.Controls.Add(this.btnClearField);
            this.panelRight.Controls.Add(this.btnClearAll);
            this.panelRight.Controls.Add(this.chkShowOverlays);
            this.panelRight.Dock = DockStyle.Right;
            this.panelRight.Location = new Point(880, 50);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new Size(220, 650);
            this.panelRight.TabIndex = 1;
            //
            // lblFieldsTitle
            //
            this.lblFieldsTitle.Font = new Font("Segoe UI", 10f, FontStyle.Bold);
            this.lblFieldsTitle.ForeColor = Color.FromArgb(139, 0, 0);
            this.lblFieldsTitle.Location = new Point(10, 8);
            this.lblFieldsTitle.Name = "lblFieldsTitle";
            this.lblFieldsTitle.Size = new Size(200, 22);
            this.lblFieldsTitle.TabIndex = 0;
            this.lblFieldsTitle.Text = "Cheque Fields";
            //
            // panelFieldList
            //
            this.panelFieldList.AutoScroll = true;
            this.panelFieldList.Location = new Point(5, 32);
            this.panelFieldList.Name = "panelFieldList";
            this.panelFieldList.Size = new Size(210, 350);
            this.panelFieldList.TabIndex = 1;
            //
            // lblSelectedField
            //
            this.lblSelectedField.Font = new Font("Segoe UI", 9.5f, FontStyle.Bold);
            this.lblSelectedField.ForeColor = Color.FromArgb(40, 60, 110);
            this.lblSelectedField.Location = new Point(10, 388);
            this.lblSelectedField.Name = "lblSelectedField";
            this.lblSelectedField.Size = new Size(200, 22);
            this.lblSelectedField.TabIndex = 2;
            this.lblSelectedField.Text = "Selected: (none)";
            //
            // lblFieldX
            //
            this.lblFieldX.AutoSize = true;
            this.lblFieldX.Font = new Font("Segoe UI", 9f);
            this.lblFieldX.Location = new Point(10, 414);
            this.lblFieldX.Name = "lblFieldX";
            this.lblFieldX.Size = new Size(17, 15);
            this.lblFieldX.TabIndex = 3;
            this.lblFieldX.Text = "X:";
            //
            // nudFieldX
            //
            this.nudFieldX.DecimalPlaces = 1;
            this.nudFieldX.Font = new Font("Segoe UI", 9f);
            this.nudFieldX.Location = new Point(28, 411);
            this.nudFieldX.Maximum = 500m;
            this.nudFieldX.Minimum = -500m;
            this.nudFieldX.Name = "nudFieldX";
            this.nudFieldX.Size = new Size(70, 23);
            this.nudFieldX.TabIndex = 4;
            this.nudFieldX.ValueChanged += new EventHandler(this.nudFieldPosition_ValueChanged);
            //
            // lblFieldY
            //
            this.lblFieldY.AutoSize = true;
            this.lblFieldY.Font = new Font("Segoe UI", 9f);
            this.lblFieldY.Location = new Point(108, 414);
            this.lblFieldY.Name = "lblFieldY";
            this.lblFieldY.Size = new Size(17, 15);
            this.lblFieldY.TabIndex = 5;
            this.lblFieldY.Text = "Y:";
            //
            // nudFieldY
            //
            this.nudFieldY.DecimalPlaces = 1;
            this.nudFieldY.Font = new Font("Segoe UI", 9f);
            this.nudFieldY.Location = new Point(126, 411);
            this.nudFieldY.Maximum = 500m;
            this.nudFieldY.Minimum = -500m;
            this.nudFieldY.Name = "nudFieldY";
            this.nudFieldY.Size = new Size(70, 23);
            this.nudFieldY.TabIndex = 6;
            this.nudFieldY.ValueChanged += new EventHandler(this.nudFieldPosition_ValueChanged);
            //
            // lblFieldW
            //
            this.lblFieldW.AutoSize = true;
            this.lblFieldW.Font = new Font("Segoe UI", 9f);
            this.lblFieldW.Location = new Point(10, 444);
            this.lblFieldW.Name = "lblFieldW";
            this.lblFieldW.Size = new Size(21, 15);
            this.lblFieldW.TabIndex = 7;
            this.lblFieldW.Text = "W:";
            //
            // nudFieldW
            //
            this.nudFieldW.DecimalPlaces = 1;
            this.nudFieldW.Font = new Font("Segoe UI", 9f);
            this.nudFieldW.Location = new Point(28, 441);
            this.nudFieldW.Maximum = 300m;
            this.nudFieldW.Name = "nudFieldW";
            this.nudFieldW.Size = new Size(70, 23);
            this.nudFieldW.TabIndex = 8;
            this.nudFieldW.ValueChanged += new EventHandler(this.nudFieldPosition_ValueChanged);
            //
            // lblFieldH
            //
            this.lblFieldH.AutoSize = true;
            this.lblFieldH.Font = new Font("Segoe UI", 9f);
            this.lblFieldH.Location = new Point(108, 444);
            this.lblFieldH.Name = "lblFieldH";
            this.lblFieldH.Size = new Size(19, 15);
            this.lblFieldH.TabIndex = 9;
            this.lblFieldH.Text = "H:";
            //
            // nudFieldH
            //
            this.nudFieldH.DecimalPlaces = 1;
            this.nudFieldH.Font = new Font("Segoe UI", 9f);
            this.nudFieldH.Location = new Point(126, 441);
            this.nudFieldH.Maximum = 200m;
            this.nudFieldH.Name = "nudFieldH";
            this.nudFieldH.Size = new Size(70, 23);
            this.nudFieldH.TabIndex = 10;
            this.nudFieldH.ValueChanged += new EventHandler(this.nudFieldPosition_ValueChanged);
            //
            // btnClearField
            //
            this.btnClearField.BackColor = Color.FromArgb(245, 225, 225);
            this.btnClearField.FlatAppearance.BorderColor = Color.FromArgb(160, 0, 0);
            this.btnClearField.FlatStyle = FlatStyle.Flat;
            this.btnClearField.Font = new Font("Segoe UI", 8f);
            this.btnClearField.ForeColor = Color.FromArgb(160, 0, 0);
            this.btnClearField.Location = new Point(10, 479);
            this.btnClearField.Name = "btnClearField";
            this.btnClearField.Size = new Size(90, 28);
            this.btnClearField.TabIndex = 11;
            this.btnClearField.Text = "Clear Field";
            this.btnClearField.UseVisualStyleBackColor = false;
            this.btnClearField.Click += new EventHandler(this.btnClearField_Click);
            //
            // btnClearAll
            //
            this.btnClearAll.BackColor = Color.FromArgb(245, 225, 225);
            this.btnClearAll.FlatAppearance.BorderColor = Color.FromArgb(160, 0, 0);
            this.btnClearAll.FlatStyle = FlatStyle.Flat;
            this.btnClearAll.Font = new Font("Segoe UI", 8f);
            this.btnClearAll.ForeColor = Color.FromArgb(160, 0, 0);
            this.btnClearAll.Location = new Point(110, 479);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new Size(90, 28);
            this.btnClearAll.TabIndex = 12;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = false;
            this.btnClearAll.Click += new EventHandler(this.btnClearAll_Click);
            //
            // chkShowOverlays
            //
            this.chkShowOverlays.AutoSize = true;
            this.chkShowOverlays.Checked = true;
            this.chkShowOverlays.CheckState = CheckState.Checked;
            this.chkShowOverlays.Font = new Font("Segoe UI", 9f);
            this.chkShowOverlays.Location = new Point(10, 517);
            this.chkShowOverlays.Name = "chkShowOverlays";
            this.chkShowOverlays.Size = new Size(127, 19);
            this.chkShowOverlays.TabIndex = 13;
            this.chkShowOverlays.Text = "Show field overlays";
            this.chkShowOverlays.CheckedChanged += new EventHandler(this.chkShowOverlays_CheckedChanged);
            //
            // panelImage
            //
            this.panelImage.BackColor = Color.FromArgb(230, 230, 235);
            this.panelImage.Controls.Add(this.pictureBoxCheque);
            this.panelImage.Controls.Add(this.lblMouseCoords);
            this.panelImage.Dock = DockStyle.Fill;
            this.panelImage.Location = new Point(0, 50);
            this.panelImage.Name = "panelImage";
            this.panelImage.Padding = new Padding(10);
            this.panelImage.Size = new Size(880, 650);
            this.panelImage.TabIndex = 0;
            //
            // pictureBoxCheque
            //
            this.pictureBoxCheque.BackColor = Color.White;
            this.pictureBoxCheque.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBoxCheque.Cursor = Cursors.Cross;
            this.pictureBoxCheque.Dock = DockStyle.Fill;
            this.pictureBoxCheque.Location = new Point(10, 10);
            this.pictureBoxCheque.Name = "pictureBoxCheque";
            this.pictureBoxCheque.Size = new Size(860, 606);
            this.pictureBoxCheque.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxCheque.TabIndex = 0;
            this.pictureBoxCheque.TabStop = false;
            this.pictureBoxCheque.Paint += new PaintEventHandler(this.pictureBoxCheque_Paint);
            this.pictureBoxCheque.MouseClick += new MouseEventHandler(this.pictureBoxCheque_MouseClick);
            this.pictureBoxCheque.MouseDown += new MouseEventHandler(this.pictureBoxCheque_MouseDown);
            this.pictureBoxCheque.MouseMove += new MouseEventHandler(this.pictureBoxCheque_MouseMove);
            this.pictureBoxCheque.MouseUp += new MouseEventHandler(this.pictureBoxCheque_MouseUp);
            //
            // lblMouseCoords
            //
            this.lblMouseCoords.Dock = DockStyle.Bottom;
            this.lblMouseCoords.Font = new Font("Consolas", 10f);
            this.lblMouseCoords.ForeColor = Color.FromArgb(60, 60, 60);
            this.lblMouseCoords.Location = new Point(10, 616);
            this.lblMouseCoords.Name = "lblMouseCoords";
            this.lblMouseCoords.Size = new Size(860, 24);
            this.lblMouseCoords.TabIndex = 1;
            this.lblMouseCoords.Text = "Mouse: -- mm, -- mm";
            this.lblMouseCoords.TextAlign = ContentAlignment.MiddleLeft;
            //
            // ChequeTemplateDesigner
            //
            this.AutoScaleDimensions = new SizeF(7f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1100, 700);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelTop);
            this.Font = new Font("Segoe UI", 9f);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(900, 550);
            this.Name = "ChequeTemplateDesigner";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cheque Template Designer (Admin)";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.ChequeTemplateDesigner_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((ISupportInitialize)this.nudWidth).EndInit();
            ((ISupportInitialize)this.nudHeight).EndInit();
            this.panelRight.ResumeLayout(false);
            this.panelRight.PerformLayout();
            ((ISupportInitialize)this.nudFieldX).EndInit();
            ((ISupportInitialize)this.nudFieldY).EndInit();
            ((ISupportInitialize)this.nudFieldW).EndInit();
            ((ISupportInitialize)this.nudFieldH).EndInit();
            this.panelImage.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBoxCheque).EndInit();
            this.ResumeLayout(false);
        }
    }
}
