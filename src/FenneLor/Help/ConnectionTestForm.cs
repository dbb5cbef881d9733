/*
 * Shows a diagnostic window that reports this PC's licence status, runs a connection test, sends
 * one manual licence check and applies a grace-days override code. RefreshLicenseInfo builds the
 * status text from the saved settings and is rerun after any step that changes OfflineGraceDays or
 * LVD. The three action buttons share the _busy flag through SetBusy, so only one action runs at a
 * time. The async handlers check IsDisposed after each await because the form may be closed while
 * they wait. Results go to lblProgress and are appended to rtbReport as timestamped lines.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FenneLor.Classes;
using FenneLor.Properties;

namespace FenneLor.Help
{
    /// <summary>
    /// Developer diagnostic window.
    /// Shows this PC's licence status, runs a connection test against the licence server,
    /// lets a manual licence check be sent, and applies a grace-days override code that is
    /// tied to this PC's Machine ID and expires within about 48 hours.
    /// </summary>
    public class ConnectionTestForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Panel panelTop;
        private Label lblLicenseInfo;
        private Button btnRunTest;
        private Button btnValidateNow;
        private Label lblProgress;
        private Label lblGraceCode;
        private TextBox txtGraceCode;
        private Button btnApplyGrace;
        private RichTextBox rtbReport;
        private Panel panelBottom;
        private Button btnCopyReport;
        private Button btnClose;
        /// <summary>
        /// Set and cleared only through SetBusy; every action handler returns at once while it is
        /// true, so a click that lands during an await does nothing.
        /// </summary>
        private bool _busy = false;

        public ConnectionTestForm()
        {
            InitializeComponent();
        }

        private void ConnectionTestForm_Load(object sender, EventArgs e)
        {
            // The status panel is filled before the form is shown, and the report area starts with
            // a hint until a test writes over it.
            RefreshLicenseInfo();
            rtbReport.Text = "Click \"Run Connection Test\" to check this PC's connection to the licence server.";
        }

        /// <summary>Fills the top panel with this PC's current licence / grace status.</summary>
        private void RefreshLicenseInfo()
        {
            try
            {
                // Any exception from here down lands in the catch at the end, which replaces the
                // whole status text with the exception message.
                string mid = LicenseKey.Core.ComputerInfo.GetComputerId();
                bool licFile = File.Exists(Path.Combine(Application.StartupPath, "activated.lic"));
                string key = Settings.Default.LK ?? "";
                // A key longer than six characters shows only its first six plus "...", so
                // "ABCDEFGHIJ" becomes "ABCDEF..."; a shorter key shows whole, and an empty or
                // null LK shows "(none)".
                string keyShort = key.Length > 6 ? key.Substring(0, 6) + "..." : (key.Length > 0 ? key : "(none)");
                DateTime lvd = Settings.Default.LVD;
                int configured = Settings.Default.OfflineGraceDays;
                // Grace days below 14 are raised to 14: a setting of 7 gives an effective 14 and a
                // deadline 14 days after LVD, and the label then notes that the minimum applies.
                int effective = Math.Max(14, configured);
                DateTime deadline = lvd.AddDays(effective);
                // Both counts use .Date, so the time of day is ignored; with LVD on the 1st, today
                // the 10th and 14 effective days, age is 9, the deadline is the 15th and left is
                // 5. Once the deadline date has passed, left goes negative and the OVERDUE text is
                // shown.
                int age = (DateTime.Now.Date - lvd.Date).Days;
                int left = (deadline.Date - DateTime.Now.Date).Days;
                string version;
                // A failure reading the assembly version only changes that one field to "Unknown"
                // instead of replacing the whole status text.
                try { version = Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
                catch { version = "Unknown"; }

                // An LVD with a year of 2000 or earlier is shown as "never" with "-" for the
                // deadline, so no age or days-left figures appear for it.
                lblLicenseInfo.Text =
                    "Machine ID:               " + mid + Environment.NewLine +
                    "Licence file:             " + (licFile ? "activated.lic present" : "NOT FOUND") + "      Key: " + keyShort + Environment.NewLine +
                    "Software version:         " + version + Environment.NewLine +
                    "Last successful check:    " +
                    (lvd.Year > 2000 ? lvd.ToString("dd-MMM-yyyy hh:mm tt") + "  (" + age + " days ago)" : "never") + Environment.NewLine +
                    "Offline grace days:       " + effective + (configured < 14 ? "  (setting " + configured + ", minimum 14 applies)" : "") + Environment.NewLine +
                    "Re-activation needed by:  " +
                    (lvd.Year > 2000
                        ? deadline.ToString("dd-MMM-yyyy") + (left >= 0
                            ? "  (" + left + " days left if checks keep failing)"
                            : "  (OVERDUE - licence will be removed on next start if the check fails)")
                        : "-");
            }
            catch (Exception ex)
            {
                lblLicenseInfo.Text = "Could not read licence status: " + ex.Message;
            }
        }

        private async void btnRunTest_Click(object sender, EventArgs e)
        {
            if (_busy) return;
            SetBusy(true, "Running connection test...");
            rtbReport.Clear();
            try
            {
                // Progress<string> created here on the UI thread posts each message back to that
                // thread, so the label can be set directly; the IsDisposed test skips messages
                // that arrive after the form has closed.
                var progress = new Progress<string>(msg =>
                {
                    if (!IsDisposed) lblProgress.Text = msg;
                });
                ConnectionDiagnosticsResult result = await ConnectionDiagnostics.RunAsync(progress);
                // The form may have been closed during the await, and its controls must not be
                // touched then.
                if (IsDisposed) return;
                rtbReport.Text = result.Report;
                lblProgress.Text = result.ShortSummary;
            }
            catch (Exception ex)
            {
                if (IsDisposed) return;
                rtbReport.Text = "The connection test could not complete:\r\n" + ex;
                lblProgress.Text = "Test failed to run.";
            }
            finally
            {
                // Skipped when the form is already disposed, since SetBusy touches its buttons and
                // cursor.
                if (!IsDisposed) SetBusy(false, null);
            }
        }

        /// <summary>
        /// Sends one manual licence check using the key already saved on this PC, and
        /// reports what the server answered. Only an active answer updates the last check
        /// date (and grace days, if the server sent them); any other answer is reported only.
        /// </summary>
        private async void btnValidateNow_Click(object sender, EventArgs e)
        {
            if (_busy) return;
            string key = Settings.Default.LK;
            // Nothing is sent when no value is saved in LK; the user is told instead.
            if (string.IsNullOrEmpty(key))
            {
                MessageBox.Show("No licence key is saved on this PC.", "Validate Licence",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SetBusy(true, "Contacting licence server...");
            try
            {
                // The Machine ID is what gets passed as the productId argument.
                string productId = LicenseKey.Core.ComputerInfo.GetComputerId();
                FenneLor.Licensing.ActivationResult result =
                    await LicenseManager.OnlineService.ValidateLicenseAsync(key, productId, "");
                if (IsDisposed) return;

                // status becomes the text "null" when no result came back and an empty string when
                // Status is null; neither matches the branches below, so both fall into the
                // report-only branch.
                string status = result == null ? "null" : result.Status ?? "";
                // Only Success together with status "active" changes settings: LVD is set to now,
                // and OfflineGraceDays is replaced only by a positive server value, so a 0 from
                // the server keeps the saved setting.
                if (result != null && result.Success && status == "active")
                {
                    Settings.Default.LVD = DateTime.Now;
                    if (result.OfflineGraceDays > 0)
                        Settings.Default.OfflineGraceDays = result.OfflineGraceDays;
                    // Save persists the new values before RefreshLicenseInfo recomputes the age
                    // and deadline from them.
                    Settings.Default.Save();
                    RefreshLicenseInfo();
                    lblProgress.Text = "Licence validated successfully.";
                    AppendToReport("[OK]   Manual validation: licence ACTIVE. Last check date refreshed" +
                        (result.OfflineGraceDays > 0 ? ", grace days from server: " + result.OfflineGraceDays : "") + ".");
                }
                else if (status == "network_error")
                {
                    lblProgress.Text = "Server not reachable - run the connection test.";
                    AppendToReport("[FAIL] Manual validation: server not reachable (" +
                        (result != null ? result.Message : "") + "). Run the connection test.");
                }
                else
                {
                    lblProgress.Text = "Server answered: " + status;
                    AppendToReport("[WARN] Manual validation: server answered '" + status + "' - " +
                        (result != null ? result.Message : "") + " (report only - nothing was changed on this PC).");
                }
            }
            catch (Exception ex)
            {
                if (IsDisposed) return;
                lblProgress.Text = "Validation error.";
                AppendToReport("[FAIL] Manual validation error: " + ex.Message);
            }
            finally
            {
                if (!IsDisposed) SetBusy(false, null);
            }
        }

        /// <summary>
        /// Applies a grace-days override on THIS machine when a code is typed in.
        /// Checks the code against the PC Machine ID, asks for confirmation, writes
        /// OfflineGraceDays, and refreshes the status figures shown above. The next
        /// successful licence check replaces it with the dashboard setting.
        /// </summary>
        private void btnApplyGrace_Click(object sender, EventArgs e)
        {
            if (_busy) return;
            string mid;
            // Without a Machine ID no code can be checked, so the click ends here with an error
            // box.
            try { mid = LicenseKey.Core.ComputerInfo.GetComputerId(); }
            catch (Exception ex)
            {
                MessageBox.Show("Could not read this PC's Machine ID: " + ex.Message,
                    "Grace Override", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Any result of zero or less is treated as a rejected code, whatever the reason.
            int days = OfflineGraceOverride.TryGetDays(mid, txtGraceCode.Text);
            if (days <= 0)
            {
                MessageBox.Show("This code is not valid for this PC, or it has expired.\n\n" +
                    "Codes only work on the PC whose Machine ID they were generated for, and " +
                    "only for about 48 hours.", "Grace Override", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The same 14-day minimum as the status panel is applied, so the dialog and the audit
            // line show the effective value and not the raw setting.
            int currentConfigured = Math.Max(14, Settings.Default.OfflineGraceDays);
            DateTime lvd = Settings.Default.LVD;
            // The new deadline counts from LVD, not from today: with LVD on the 1st and 30 days it
            // is the 31st.
            string newDeadline = lvd.Year > 2000 ? lvd.AddDays(days).ToString("dd-MMM-yyyy") : "-";

            DialogResult confirm = MessageBox.Show(
                "Set Offline Grace Days on this PC to " + days + " (currently " + currentConfigured + ")?\n\n" +
                "Re-activation would then be needed by: " + newDeadline + " if the licence check keeps failing.\n\n" +
                "The licence expiry date is not affected. The first successful licence check will " +
                "replace this value with the dashboard setting.",
                "Grace Override", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (confirm != DialogResult.Yes) return;

            // Settings are written only after the user answers Yes.
            Settings.Default.OfflineGraceDays = days;
            Settings.Default.Save();
            try
            {
                // A logging failure is swallowed so an override that has already been saved still
                // clears the box and is reported.
                AuditLogger.LogAction("Offline Grace Override",
                    "Offline grace days set to " + days + " (was " + currentConfigured + ") with a developer unlock code.");
            }
            catch { }
            txtGraceCode.Clear();
            RefreshLicenseInfo();
            lblProgress.Text = "Grace days set to " + days + ".";
            AppendToReport("[OK]   Offline grace override applied: " + days +
                " days (was " + currentConfigured + "). Deadline if checks keep failing: " + newDeadline + ".");
        }

        /// <summary>
        /// A null message leaves the current lblProgress text alone, which lets handlers keep their
        /// final result showing when they clear the busy state.
        /// </summary>
        private void SetBusy(bool busy, string message)
        {
            _busy = busy;
            btnRunTest.Enabled = !busy;
            btnValidateNow.Enabled = !busy;
            btnApplyGrace.Enabled = !busy;
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            if (message != null) lblProgress.Text = message;
        }

        private void AppendToReport(string line)
        {
            // If the report already has text that does not end in a newline, such as the hint set
            // on load or a test report, a line break is added first so each entry starts on its
            // own line.
            if (rtbReport.TextLength > 0 && !rtbReport.Text.EndsWith("\n"))
                rtbReport.AppendText(Environment.NewLine);
            rtbReport.AppendText(DateTime.Now.ToString("HH:mm:ss") + "  " + line + Environment.NewLine);
        }

        private void btnCopyReport_Click(object sender, EventArgs e)
        {
            try
            {
                // The copied text includes the status panel above the report, so a pasted report
                // carries the Machine ID and deadline figures.
                string text = lblLicenseInfo.Text + Environment.NewLine + Environment.NewLine + rtbReport.Text;
                Clipboard.SetText(text);
                btnCopyReport.Text = "Copied";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not copy: " + ex.Message, "Copy Report",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a top panel 200 px high holding status, buttons and the code box, a
        /// bottom panel with Copy and Close, and a read-only report filling the rest. Close is also
        /// the CancelButton, so Esc closes the form, and the code box forces upper case with a
        /// 16-character limit.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblLicenseInfo = new System.Windows.Forms.Label();
            this.btnRunTest = new System.Windows.Forms.Button();
            this.btnValidateNow = new System.Windows.Forms.Button();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblGraceCode = new System.Windows.Forms.Label();
            this.txtGraceCode = new System.Windows.Forms.TextBox();
            this.btnApplyGrace = new System.Windows.Forms.Button();
            this.rtbReport = new System.Windows.Forms.RichTextBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnCopyReport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // panelTop
            //
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.panelTop.Controls.Add(this.lblLicenseInfo);
            this.panelTop.Controls.Add(this.btnRunTest);
            this.panelTop.Controls.Add(this.btnValidateNow);
            this.panelTop.Controls.Add(this.lblProgress);
            this.panelTop.Controls.Add(this.lblGraceCode);
            this.panelTop.Controls.Add(this.txtGraceCode);
            this.panelTop.Controls.Add(this.btnApplyGrace);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(704, 200);
            this.panelTop.TabIndex = 0;
            //
            // lblLicenseInfo
            //
            this.lblLicenseInfo.Font = new System.Drawing.Font("Consolas", 9F);
            this.lblLicenseInfo.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.lblLicenseInfo.Location = new System.Drawing.Point(12, 8);
            this.lblLicenseInfo.Name = "lblLicenseInfo";
            this.lblLicenseInfo.Size = new System.Drawing.Size(680, 104);
            this.lblLicenseInfo.TabIndex = 0;
            this.lblLicenseInfo.Text = "Licence status";
            //
            // btnRunTest
            //
            this.btnRunTest.BackColor = System.Drawing.Color.FromArgb(220, 240, 220);
            this.btnRunTest.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnRunTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRunTest.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnRunTest.Location = new System.Drawing.Point(12, 118);
            this.btnRunTest.Name = "btnRunTest";
            this.btnRunTest.Size = new System.Drawing.Size(170, 32);
            this.btnRunTest.TabIndex = 1;
            this.btnRunTest.Text = "Run Connection Test";
            this.btnRunTest.UseVisualStyleBackColor = false;
            this.btnRunTest.Click += new System.EventHandler(this.btnRunTest_Click);
            //
            // btnValidateNow
            //
            this.btnValidateNow.BackColor = System.Drawing.Color.FromArgb(220, 230, 245);
            this.btnValidateNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(30, 64, 175);
            this.btnValidateNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidateNow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnValidateNow.Location = new System.Drawing.Point(192, 118);
            this.btnValidateNow.Name = "btnValidateNow";
            this.btnValidateNow.Size = new System.Drawing.Size(170, 32);
            this.btnValidateNow.TabIndex = 2;
            this.btnValidateNow.Text = "Validate Licence Now";
            this.btnValidateNow.UseVisualStyleBackColor = false;
            this.btnValidateNow.Click += new System.EventHandler(this.btnValidateNow_Click);
            //
            // lblProgress
            //
            this.lblProgress.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            this.lblProgress.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblProgress.Location = new System.Drawing.Point(372, 118);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(320, 32);
            this.lblProgress.TabIndex = 3;
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblGraceCode
            //
            this.lblGraceCode.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblGraceCode.Location = new System.Drawing.Point(12, 160);
            this.lblGraceCode.Name = "lblGraceCode";
            this.lblGraceCode.Size = new System.Drawing.Size(170, 30);
            this.lblGraceCode.TabIndex = 4;
            this.lblGraceCode.Text = "Grace override code:";
            this.lblGraceCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtGraceCode
            //
            this.txtGraceCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtGraceCode.Font = new System.Drawing.Font("Consolas", 11F);
            this.txtGraceCode.Location = new System.Drawing.Point(192, 163);
            this.txtGraceCode.MaxLength = 16;
            this.txtGraceCode.Name = "txtGraceCode";
            this.txtGraceCode.Size = new System.Drawing.Size(170, 25);
            this.txtGraceCode.TabIndex = 5;
            //
            // btnApplyGrace
            //
            this.btnApplyGrace.BackColor = System.Drawing.Color.FromArgb(255, 243, 205);
            this.btnApplyGrace.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(146, 64, 14);
            this.btnApplyGrace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApplyGrace.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnApplyGrace.Location = new System.Drawing.Point(372, 160);
            this.btnApplyGrace.Name = "btnApplyGrace";
            this.btnApplyGrace.Size = new System.Drawing.Size(200, 32);
            this.btnApplyGrace.TabIndex = 6;
            this.btnApplyGrace.Text = "Apply Grace Override";
            this.btnApplyGrace.UseVisualStyleBackColor = false;
            this.btnApplyGrace.Click += new System.EventHandler(this.btnApplyGrace_Click);
            //
            // rtbReport
            //
            this.rtbReport.BackColor = System.Drawing.Color.FromArgb(30, 30, 35);
            this.rtbReport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbReport.Font = new System.Drawing.Font("Consolas", 9.5F);
            this.rtbReport.ForeColor = System.Drawing.Color.FromArgb(220, 220, 220);
            this.rtbReport.Location = new System.Drawing.Point(0, 200);
            this.rtbReport.Name = "rtbReport";
            this.rtbReport.ReadOnly = true;
            this.rtbReport.Size = new System.Drawing.Size(704, 311);
            this.rtbReport.TabIndex = 1;
            this.rtbReport.Text = "";
            //
            // panelBottom
            //
            this.panelBottom.Controls.Add(this.btnCopyReport);
            this.panelBottom.Controls.Add(this.btnClose);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 511);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(704, 46);
            this.panelBottom.TabIndex = 2;
            //
            // btnCopyReport
            //
            this.btnCopyReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopyReport.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCopyReport.Location = new System.Drawing.Point(12, 8);
            this.btnCopyReport.Name = "btnCopyReport";
            this.btnCopyReport.Size = new System.Drawing.Size(120, 30);
            this.btnCopyReport.TabIndex = 0;
            this.btnCopyReport.Text = "Copy Report";
            this.btnCopyReport.UseVisualStyleBackColor = true;
            this.btnCopyReport.Click += new System.EventHandler(this.btnCopyReport_Click);
            //
            // btnClose
            //
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClose.Location = new System.Drawing.Point(602, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 30);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // ConnectionTestForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(704, 557);
            this.Controls.Add(this.rtbReport);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "ConnectionTestForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Licence Server Connection Test (Developer)";
            this.Load += new System.EventHandler(this.ConnectionTestForm_Load);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
