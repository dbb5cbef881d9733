namespace FenneLor.Adjustments
{
    partial class ChequeScanOverlayForm
    {
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblBank;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblImagePath;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Label lblScanInfo;
        private System.Windows.Forms.Label lblDpi;
        private System.Windows.Forms.NumericUpDown numDpi;
        private System.Windows.Forms.Label lblDpiHint;
        private System.Windows.Forms.Label lblAnchor;
        private System.Windows.Forms.Label lblAnchorValue;
        private System.Windows.Forms.Label lblNudge;
        private System.Windows.Forms.Label lblOffsetX;
        private System.Windows.Forms.NumericUpDown numOffsetX;
        private System.Windows.Forms.Label lblOffsetY;
        private System.Windows.Forms.NumericUpDown numOffsetY;
        private System.Windows.Forms.Label lblOrigin;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panelCanvas;
        private System.Windows.Forms.PictureBox picScan;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label lblStatus;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblBank = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblImagePath = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.lblScanInfo = new System.Windows.Forms.Label();
            this.lblDpi = new System.Windows.Forms.Label();
            this.numDpi = new System.Windows.Forms.NumericUpDown();
            this.lblDpiHint = new System.Windows.Forms.Label();
            this.lblAnchor = new System.Windows.Forms.Label();
            this.lblAnchorValue = new System.Windows.Forms.Label();
            this.lblNudge = new System.Windows.Forms.Label();
            this.lblOffsetX = new System.Windows.Forms.Label();
            this.numOffsetX = new System.Windows.Forms.NumericUpDown();
            this.lblOffsetY = new System.Windows.Forms.Label();
            this.numOffsetY = new System.Windows.Forms.NumericUpDown();
            this.lblOrigin = new System.Windows.Forms.Label();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panelCanvas = new System.Windows.Forms.Panel();
            this.picScan = new System.Windows.Forms.PictureBox();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();

            this.panelTop.SuspendLayout();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDpi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetY)).BeginInit();
            this.panelCanvas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picScan)).BeginInit();
            this.panelStatus.SuspendLayout();
            this.SuspendLayout();
            //
            // panelTop
            //
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.panelTop.Controls.Add(this.lblBank);
            this.panelTop.Controls.Add(this.btnBrowse);
            this.panelTop.Controls.Add(this.lblImagePath);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1080, 62);
            this.panelTop.TabIndex = 0;
            //
            // lblBank
            //
            this.lblBank.AutoSize = true;
            this.lblBank.Font = new System.Drawing.Font("Segoe UI Semibold", 13F, System.Drawing.FontStyle.Bold);
            this.lblBank.ForeColor = System.Drawing.Color.White;
            this.lblBank.Location = new System.Drawing.Point(16, 9);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(100, 25);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "Bank";
            //
            // btnBrowse
            //
            this.btnBrowse.BackColor = System.Drawing.Color.White;
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBrowse.ForeColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.btnBrowse.Location = new System.Drawing.Point(890, 15);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(170, 32);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse Cheque Scan...";
            this.btnBrowse.UseVisualStyleBackColor = false;
            //
            // lblImagePath
            //
            this.lblImagePath.AutoEllipsis = true;
            this.lblImagePath.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblImagePath.ForeColor = System.Drawing.Color.FromArgb(230, 200, 200);
            this.lblImagePath.Location = new System.Drawing.Point(19, 36);
            this.lblImagePath.Name = "lblImagePath";
            this.lblImagePath.Size = new System.Drawing.Size(850, 18);
            this.lblImagePath.TabIndex = 2;
            this.lblImagePath.Text = "No scan loaded";
            //
            // panelRight
            //
            this.panelRight.BackColor = System.Drawing.Color.FromArgb(248, 248, 250);
            this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRight.Controls.Add(this.lblScanInfo);
            this.panelRight.Controls.Add(this.lblDpi);
            this.panelRight.Controls.Add(this.numDpi);
            this.panelRight.Controls.Add(this.lblDpiHint);
            this.panelRight.Controls.Add(this.lblAnchor);
            this.panelRight.Controls.Add(this.lblAnchorValue);
            this.panelRight.Controls.Add(this.lblNudge);
            this.panelRight.Controls.Add(this.lblOffsetX);
            this.panelRight.Controls.Add(this.numOffsetX);
            this.panelRight.Controls.Add(this.lblOffsetY);
            this.panelRight.Controls.Add(this.numOffsetY);
            this.panelRight.Controls.Add(this.lblOrigin);
            this.panelRight.Controls.Add(this.chkEnabled);
            this.panelRight.Controls.Add(this.btnSave);
            this.panelRight.Controls.Add(this.btnClose);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(790, 62);
            this.panelRight.Name = "panelRight";
            this.panelRight.Padding = new System.Windows.Forms.Padding(10);
            this.panelRight.Size = new System.Drawing.Size(290, 566);
            this.panelRight.TabIndex = 1;
            //
            // lblScanInfo
            //
            this.lblScanInfo.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblScanInfo.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.lblScanInfo.Location = new System.Drawing.Point(14, 14);
            this.lblScanInfo.Name = "lblScanInfo";
            this.lblScanInfo.Size = new System.Drawing.Size(260, 60);
            this.lblScanInfo.TabIndex = 0;
            this.lblScanInfo.Text = "Scan: —";
            //
            // lblDpi
            //
            this.lblDpi.AutoSize = true;
            this.lblDpi.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblDpi.Location = new System.Drawing.Point(14, 84);
            this.lblDpi.Name = "lblDpi";
            this.lblDpi.Size = new System.Drawing.Size(80, 17);
            this.lblDpi.TabIndex = 1;
            this.lblDpi.Text = "Scan DPI";
            //
            // numDpi
            //
            this.numDpi.DecimalPlaces = 0;
            this.numDpi.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.numDpi.Location = new System.Drawing.Point(14, 105);
            this.numDpi.Maximum = new decimal(new int[] { 2400, 0, 0, 0 });
            this.numDpi.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numDpi.Name = "numDpi";
            this.numDpi.Size = new System.Drawing.Size(100, 25);
            this.numDpi.TabIndex = 2;
            //
            // lblDpiHint
            //
            this.lblDpiHint.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Italic);
            this.lblDpiHint.ForeColor = System.Drawing.Color.FromArgb(120, 120, 120);
            this.lblDpiHint.Location = new System.Drawing.Point(122, 105);
            this.lblDpiHint.Name = "lblDpiHint";
            this.lblDpiHint.Size = new System.Drawing.Size(155, 32);
            this.lblDpiHint.TabIndex = 3;
            this.lblDpiHint.Text = "0 = use the scan's own DPI";
            //
            // lblAnchor
            //
            this.lblAnchor.AutoSize = true;
            this.lblAnchor.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblAnchor.Location = new System.Drawing.Point(14, 148);
            this.lblAnchor.Name = "lblAnchor";
            this.lblAnchor.Size = new System.Drawing.Size(200, 17);
            this.lblAnchor.TabIndex = 4;
            this.lblAnchor.Text = "Cheque top-left corner";
            //
            // lblAnchorValue
            //
            this.lblAnchorValue.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblAnchorValue.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.lblAnchorValue.Location = new System.Drawing.Point(14, 169);
            this.lblAnchorValue.Name = "lblAnchorValue";
            this.lblAnchorValue.Size = new System.Drawing.Size(260, 48);
            this.lblAnchorValue.TabIndex = 5;
            this.lblAnchorValue.Text = "Click the cheque's top-left corner in the scan.";
            //
            // lblNudge
            //
            this.lblNudge.AutoSize = true;
            this.lblNudge.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblNudge.Location = new System.Drawing.Point(14, 228);
            this.lblNudge.Name = "lblNudge";
            this.lblNudge.Size = new System.Drawing.Size(180, 17);
            this.lblNudge.TabIndex = 6;
            this.lblNudge.Text = "Nudge on page (mm)";
            //
            // lblOffsetX
            //
            this.lblOffsetX.AutoSize = true;
            this.lblOffsetX.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblOffsetX.Location = new System.Drawing.Point(14, 254);
            this.lblOffsetX.Name = "lblOffsetX";
            this.lblOffsetX.Size = new System.Drawing.Size(20, 15);
            this.lblOffsetX.TabIndex = 7;
            this.lblOffsetX.Text = "X:";
            //
            // numOffsetX
            //
            this.numOffsetX.DecimalPlaces = 1;
            this.numOffsetX.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.numOffsetX.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numOffsetX.Location = new System.Drawing.Point(40, 251);
            this.numOffsetX.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numOffsetX.Minimum = new decimal(new int[] { 300, 0, 0, -2147483648 });
            this.numOffsetX.Name = "numOffsetX";
            this.numOffsetX.Size = new System.Drawing.Size(80, 25);
            this.numOffsetX.TabIndex = 8;
            //
            // lblOffsetY
            //
            this.lblOffsetY.AutoSize = true;
            this.lblOffsetY.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblOffsetY.Location = new System.Drawing.Point(140, 254);
            this.lblOffsetY.Name = "lblOffsetY";
            this.lblOffsetY.Size = new System.Drawing.Size(20, 15);
            this.lblOffsetY.TabIndex = 9;
            this.lblOffsetY.Text = "Y:";
            //
            // numOffsetY
            //
            this.numOffsetY.DecimalPlaces = 1;
            this.numOffsetY.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.numOffsetY.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numOffsetY.Location = new System.Drawing.Point(166, 251);
            this.numOffsetY.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.numOffsetY.Minimum = new decimal(new int[] { 300, 0, 0, -2147483648 });
            this.numOffsetY.Name = "numOffsetY";
            this.numOffsetY.Size = new System.Drawing.Size(80, 25);
            this.numOffsetY.TabIndex = 10;
            //
            // lblOrigin
            //
            this.lblOrigin.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblOrigin.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.lblOrigin.Location = new System.Drawing.Point(14, 286);
            this.lblOrigin.Name = "lblOrigin";
            this.lblOrigin.Size = new System.Drawing.Size(260, 72);
            this.lblOrigin.TabIndex = 11;
            this.lblOrigin.Text = "Origin: —";
            //
            // chkEnabled
            //
            this.chkEnabled.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.chkEnabled.ForeColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.chkEnabled.Location = new System.Drawing.Point(14, 370);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(260, 44);
            this.chkEnabled.TabIndex = 12;
            this.chkEnabled.Text = "Show this scan behind Print Preview";
            //
            // btnSave
            //
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(14, 480);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(130, 36);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            //
            // btnClose
            //
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnClose.Location = new System.Drawing.Point(152, 480);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 36);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            //
            // panelCanvas
            //
            this.panelCanvas.AutoScroll = true;
            this.panelCanvas.BackColor = System.Drawing.Color.FromArgb(90, 90, 95);
            this.panelCanvas.Controls.Add(this.picScan);
            this.panelCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCanvas.Location = new System.Drawing.Point(0, 62);
            this.panelCanvas.Name = "panelCanvas";
            this.panelCanvas.Size = new System.Drawing.Size(790, 566);
            this.panelCanvas.TabIndex = 2;
            //
            // picScan
            //
            this.picScan.BackColor = System.Drawing.Color.White;
            this.picScan.Location = new System.Drawing.Point(0, 0);
            this.picScan.Name = "picScan";
            this.picScan.Size = new System.Drawing.Size(400, 300);
            this.picScan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picScan.TabIndex = 0;
            this.picScan.TabStop = false;
            //
            // panelStatus
            //
            this.panelStatus.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.panelStatus.Controls.Add(this.lblStatus);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStatus.Location = new System.Drawing.Point(0, 628);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(1080, 32);
            this.panelStatus.TabIndex = 3;
            //
            // lblStatus
            //
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblStatus.Size = new System.Drawing.Size(1080, 32);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // ChequeScanOverlayForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1080, 660);
            this.Controls.Add(this.panelCanvas);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panelTop);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MinimumSize = new System.Drawing.Size(900, 560);
            this.Name = "ChequeScanOverlayForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cheque Scan Overlay (Developer)";

            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panelRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDpi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetY)).EndInit();
            this.panelCanvas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picScan)).EndInit();
            this.panelStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
