namespace FenneLor.Reports
{
    partial class BankReconciliationReportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BankReconciliationReportForm));
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelFilters = new System.Windows.Forms.Panel();
            this.btnExportExcel = new System.Windows.Forms.Button();
            this.btnExportPdf = new System.Windows.Forms.Button();
            this.btnPreviewPdf = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.cmbAccount = new System.Windows.Forms.ComboBox();
            this.lblAccount = new System.Windows.Forms.Label();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.lblBank = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblFrom = new System.Windows.Forms.Label();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panelSummary = new System.Windows.Forms.Panel();
            this.lblClosingBalValue = new System.Windows.Forms.Label();
            this.lblClosingBalTitle = new System.Windows.Forms.Label();
            this.lblSepLine2 = new System.Windows.Forms.Label();
            this.lblUnclearedValue = new System.Windows.Forms.Label();
            this.lblUnclearedTitle = new System.Windows.Forms.Label();
            this.lblClearedValue = new System.Windows.Forms.Label();
            this.lblClearedTitle = new System.Windows.Forms.Label();
            this.lblSepLine1 = new System.Windows.Forms.Label();
            this.lblWithdrawalsValue = new System.Windows.Forms.Label();
            this.lblWithdrawalsTitle = new System.Windows.Forms.Label();
            this.lblDepositsValue = new System.Windows.Forms.Label();
            this.lblDepositsTitle = new System.Windows.Forms.Label();
            this.lblOpeningBalValue = new System.Windows.Forms.Label();
            this.lblOpeningBalTitle = new System.Windows.Forms.Label();
            this.lblSummaryHeader = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabEntries = new System.Windows.Forms.TabPage();
            this.dgvEntries = new System.Windows.Forms.DataGridView();
            this.tabCheques = new System.Windows.Forms.TabPage();
            this.dgvCheques = new System.Windows.Forms.DataGridView();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.lblRecordCount = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelFilters.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelSummary.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabEntries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntries)).BeginInit();
            this.tabCheques.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheques)).BeginInit();
            this.panelStatus.SuspendLayout();
            this.SuspendLayout();
            //
            // panelTop
            //
            this.panelTop.Controls.Add(this.panelFilters);
            this.panelTop.Controls.Add(this.panelHeader);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1200, 110);
            this.panelTop.TabIndex = 0;
            //
            // panelFilters
            //
            this.panelFilters.BackColor = System.Drawing.Color.FromArgb(245, 245, 248);
            this.panelFilters.Controls.Add(this.btnExportExcel);
            this.panelFilters.Controls.Add(this.btnExportPdf);
            this.panelFilters.Controls.Add(this.btnPreviewPdf);
            this.panelFilters.Controls.Add(this.btnReset);
            this.panelFilters.Controls.Add(this.btnSearch);
            this.panelFilters.Controls.Add(this.cmbAccount);
            this.panelFilters.Controls.Add(this.lblAccount);
            this.panelFilters.Controls.Add(this.cmbBank);
            this.panelFilters.Controls.Add(this.lblBank);
            this.panelFilters.Controls.Add(this.dtpTo);
            this.panelFilters.Controls.Add(this.lblTo);
            this.panelFilters.Controls.Add(this.dtpFrom);
            this.panelFilters.Controls.Add(this.lblFrom);
            this.panelFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFilters.Location = new System.Drawing.Point(0, 40);
            this.panelFilters.Name = "panelFilters";
            this.panelFilters.Size = new System.Drawing.Size(1200, 70);
            this.panelFilters.TabIndex = 1;
            //
            // btnExportExcel
            //
            this.btnExportExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportExcel.BackColor = System.Drawing.Color.FromArgb(220, 240, 220);
            this.btnExportExcel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnExportExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportExcel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnExportExcel.ForeColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnExportExcel.Location = new System.Drawing.Point(1075, 10);
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Size = new System.Drawing.Size(105, 28);
            this.btnExportExcel.TabIndex = 12;
            this.btnExportExcel.Text = "Export Excel";
            this.btnExportExcel.UseVisualStyleBackColor = false;
            this.btnExportExcel.Click += new System.EventHandler(this.btnExportExcel_Click);
            //
            // btnExportPdf
            //
            this.btnExportPdf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportPdf.BackColor = System.Drawing.Color.FromArgb(230, 235, 245);
            this.btnExportPdf.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(40, 60, 110);
            this.btnExportPdf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportPdf.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnExportPdf.ForeColor = System.Drawing.Color.FromArgb(40, 60, 110);
            this.btnExportPdf.Location = new System.Drawing.Point(960, 40);
            this.btnExportPdf.Name = "btnExportPdf";
            this.btnExportPdf.Size = new System.Drawing.Size(105, 28);
            this.btnExportPdf.TabIndex = 11;
            this.btnExportPdf.Text = "Export PDF";
            this.btnExportPdf.UseVisualStyleBackColor = false;
            this.btnExportPdf.Click += new System.EventHandler(this.btnExportPdf_Click);
            //
            // btnPreviewPdf
            //
            this.btnPreviewPdf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreviewPdf.BackColor = System.Drawing.Color.FromArgb(230, 235, 245);
            this.btnPreviewPdf.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(40, 60, 110);
            this.btnPreviewPdf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreviewPdf.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnPreviewPdf.ForeColor = System.Drawing.Color.FromArgb(40, 60, 110);
            this.btnPreviewPdf.Location = new System.Drawing.Point(960, 10);
            this.btnPreviewPdf.Name = "btnPreviewPdf";
            this.btnPreviewPdf.Size = new System.Drawing.Size(105, 28);
            this.btnPreviewPdf.TabIndex = 10;
            this.btnPreviewPdf.Text = "Preview PDF";
            this.btnPreviewPdf.UseVisualStyleBackColor = false;
            this.btnPreviewPdf.Click += new System.EventHandler(this.btnPreviewPdf_Click);
            //
            // btnReset
            //
            this.btnReset.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.btnReset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnReset.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.btnReset.Location = new System.Drawing.Point(505, 40);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(80, 28);
            this.btnReset.TabIndex = 9;
            this.btnReset.Text = "&Reset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            //
            // btnSearch
            //
            this.btnSearch.BackColor = System.Drawing.Color.FromArgb(220, 240, 220);
            this.btnSearch.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnSearch.ForeColor = System.Drawing.Color.FromArgb(0, 100, 0);
            this.btnSearch.Location = new System.Drawing.Point(505, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(80, 28);
            this.btnSearch.TabIndex = 8;
            this.btnSearch.Text = "&Search";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            //
            // cmbAccount
            //
            this.cmbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccount.Enabled = false;
            this.cmbAccount.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.cmbAccount.FormattingEnabled = true;
            this.cmbAccount.Location = new System.Drawing.Point(253, 39);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new System.Drawing.Size(233, 25);
            this.cmbAccount.TabIndex = 7;
            this.cmbAccount.SelectedIndexChanged += new System.EventHandler(this.cmbAccount_SelectedIndexChanged);
            //
            // lblAccount
            //
            this.lblAccount.AutoSize = true;
            this.lblAccount.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblAccount.Location = new System.Drawing.Point(195, 42);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(55, 15);
            this.lblAccount.TabIndex = 6;
            this.lblAccount.Text = "Account:";
            //
            // cmbBank
            //
            this.cmbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBank.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.cmbBank.FormattingEnabled = true;
            this.cmbBank.Location = new System.Drawing.Point(236, 11);
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.Size = new System.Drawing.Size(250, 25);
            this.cmbBank.TabIndex = 5;
            this.cmbBank.SelectedIndexChanged += new System.EventHandler(this.cmbBank_SelectedIndexChanged);
            //
            // lblBank
            //
            this.lblBank.AutoSize = true;
            this.lblBank.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblBank.Location = new System.Drawing.Point(195, 14);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(36, 15);
            this.lblBank.TabIndex = 4;
            this.lblBank.Text = "Bank:";
            //
            // dtpTo
            //
            this.dtpTo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Location = new System.Drawing.Point(56, 39);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(120, 23);
            this.dtpTo.TabIndex = 3;
            //
            // lblTo
            //
            this.lblTo.AutoSize = true;
            this.lblTo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblTo.Location = new System.Drawing.Point(12, 42);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(22, 15);
            this.lblTo.TabIndex = 2;
            this.lblTo.Text = "To:";
            //
            // dtpFrom
            //
            this.dtpFrom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(56, 11);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(120, 23);
            this.dtpFrom.TabIndex = 1;
            //
            // lblFrom
            //
            this.lblFrom.AutoSize = true;
            this.lblFrom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblFrom.Location = new System.Drawing.Point(12, 14);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(38, 15);
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = "From:";
            //
            // panelHeader
            //
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.panelHeader.Controls.Add(this.lblTitle);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(1200, 40);
            this.panelHeader.TabIndex = 0;
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(254, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Bank Reconciliation Report";
            //
            // panelSummary
            //
            this.panelSummary.BackColor = System.Drawing.Color.White;
            this.panelSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSummary.Controls.Add(this.lblClosingBalValue);
            this.panelSummary.Controls.Add(this.lblClosingBalTitle);
            this.panelSummary.Controls.Add(this.lblSepLine2);
            this.panelSummary.Controls.Add(this.lblUnclearedValue);
            this.panelSummary.Controls.Add(this.lblUnclearedTitle);
            this.panelSummary.Controls.Add(this.lblClearedValue);
            this.panelSummary.Controls.Add(this.lblClearedTitle);
            this.panelSummary.Controls.Add(this.lblSepLine1);
            this.panelSummary.Controls.Add(this.lblWithdrawalsValue);
            this.panelSummary.Controls.Add(this.lblWithdrawalsTitle);
            this.panelSummary.Controls.Add(this.lblDepositsValue);
            this.panelSummary.Controls.Add(this.lblDepositsTitle);
            this.panelSummary.Controls.Add(this.lblOpeningBalValue);
            this.panelSummary.Controls.Add(this.lblOpeningBalTitle);
            this.panelSummary.Controls.Add(this.lblSummaryHeader);
            this.panelSummary.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSummary.Location = new System.Drawing.Point(880, 110);
            this.panelSummary.Name = "panelSummary";
            this.panelSummary.Padding = new System.Windows.Forms.Padding(10, 6, 10, 6);
            this.panelSummary.Size = new System.Drawing.Size(320, 520);
            this.panelSummary.TabIndex = 3;
            //
            // lblClosingBalValue
            //
            this.lblClosingBalValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblClosingBalValue.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold);
            this.lblClosingBalValue.ForeColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.lblClosingBalValue.Location = new System.Drawing.Point(155, 244);
            this.lblClosingBalValue.Name = "lblClosingBalValue";
            this.lblClosingBalValue.Size = new System.Drawing.Size(148, 28);
            this.lblClosingBalValue.TabIndex = 14;
            this.lblClosingBalValue.Text = "0.00";
            this.lblClosingBalValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // lblClosingBalTitle
            //
            this.lblClosingBalTitle.AutoSize = true;
            this.lblClosingBalTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.lblClosingBalTitle.ForeColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.lblClosingBalTitle.Location = new System.Drawing.Point(14, 220);
            this.lblClosingBalTitle.Name = "lblClosingBalTitle";
            this.lblClosingBalTitle.Size = new System.Drawing.Size(122, 20);
            this.lblClosingBalTitle.TabIndex = 13;
            this.lblClosingBalTitle.Text = "Closing Balance:";
            //
            // lblSepLine2
            //
            this.lblSepLine2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSepLine2.Location = new System.Drawing.Point(14, 208);
            this.lblSepLine2.Name = "lblSepLine2";
            this.lblSepLine2.Size = new System.Drawing.Size(290, 2);
            this.lblSepLine2.TabIndex = 12;
            //
            // lblUnclearedValue
            //
            this.lblUnclearedValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUnclearedValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.lblUnclearedValue.ForeColor = System.Drawing.Color.FromArgb(200, 150, 0);
            this.lblUnclearedValue.Location = new System.Drawing.Point(155, 176);
            this.lblUnclearedValue.Name = "lblUnclearedValue";
            this.lblUnclearedValue.Size = new System.Drawing.Size(148, 19);
            this.lblUnclearedValue.TabIndex = 11;
            this.lblUnclearedValue.Text = "0.00";
            this.lblUnclearedValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // lblUnclearedTitle
            //
            this.lblUnclearedTitle.AutoSize = true;
            this.lblUnclearedTitle.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblUnclearedTitle.ForeColor = System.Drawing.Color.FromArgb(200, 150, 0);
            this.lblUnclearedTitle.Location = new System.Drawing.Point(14, 176);
            this.lblUnclearedTitle.Name = "lblUnclearedTitle";
            this.lblUnclearedTitle.Size = new System.Drawing.Size(130, 19);
            this.lblUnclearedTitle.TabIndex = 10;
            this.lblUnclearedTitle.Text = "Uncleared Cheques:";
            //
            // lblClearedValue
            //
            this.lblClearedValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblClearedValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.lblClearedValue.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.lblClearedValue.Location = new System.Drawing.Point(155, 150);
            this.lblClearedValue.Name = "lblClearedValue";
            this.lblClearedValue.Size = new System.Drawing.Size(148, 19);
            this.lblClearedValue.TabIndex = 9;
            this.lblClearedValue.Text = "0.00";
            this.lblClearedValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // lblClearedTitle
            //
            this.lblClearedTitle.AutoSize = true;
            this.lblClearedTitle.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblClearedTitle.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.lblClearedTitle.Location = new System.Drawing.Point(14, 150);
            this.lblClearedTitle.Name = "lblClearedTitle";
            this.lblClearedTitle.Size = new System.Drawing.Size(137, 19);
            this.lblClearedTitle.TabIndex = 8;
            this.lblClearedTitle.Text = "(+) Cleared Cheques:";
            //
            // lblSepLine1
            //
            this.lblSepLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSepLine1.Location = new System.Drawing.Point(14, 138);
            this.lblSepLine1.Name = "lblSepLine1";
            this.lblSepLine1.Size = new System.Drawing.Size(290, 2);
            this.lblSepLine1.TabIndex = 7;
            //
            // lblWithdrawalsValue
            //
            this.lblWithdrawalsValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWithdrawalsValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.lblWithdrawalsValue.ForeColor = System.Drawing.Color.Red;
            this.lblWithdrawalsValue.Location = new System.Drawing.Point(155, 108);
            this.lblWithdrawalsValue.Name = "lblWithdrawalsValue";
            this.lblWithdrawalsValue.Size = new System.Drawing.Size(148, 19);
            this.lblWithdrawalsValue.TabIndex = 6;
            this.lblWithdrawalsValue.Text = "0.00";
            this.lblWithdrawalsValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // lblWithdrawalsTitle
            //
            this.lblWithdrawalsTitle.AutoSize = true;
            this.lblWithdrawalsTitle.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblWithdrawalsTitle.ForeColor = System.Drawing.Color.Red;
            this.lblWithdrawalsTitle.Location = new System.Drawing.Point(14, 108);
            this.lblWithdrawalsTitle.Name = "lblWithdrawalsTitle";
            this.lblWithdrawalsTitle.Size = new System.Drawing.Size(138, 19);
            this.lblWithdrawalsTitle.TabIndex = 5;
            this.lblWithdrawalsTitle.Text = "(-) Total Withdrawals:";
            //
            // lblDepositsValue
            //
            this.lblDepositsValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDepositsValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.lblDepositsValue.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.lblDepositsValue.Location = new System.Drawing.Point(155, 82);
            this.lblDepositsValue.Name = "lblDepositsValue";
            this.lblDepositsValue.Size = new System.Drawing.Size(148, 19);
            this.lblDepositsValue.TabIndex = 4;
            this.lblDepositsValue.Text = "0.00";
            this.lblDepositsValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // lblDepositsTitle
            //
            this.lblDepositsTitle.AutoSize = true;
            this.lblDepositsTitle.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblDepositsTitle.ForeColor = System.Drawing.Color.FromArgb(0, 128, 0);
            this.lblDepositsTitle.Location = new System.Drawing.Point(14, 82);
            this.lblDepositsTitle.Name = "lblDepositsTitle";
            this.lblDepositsTitle.Size = new System.Drawing.Size(120, 19);
            this.lblDepositsTitle.TabIndex = 3;
            this.lblDepositsTitle.Text = "(+) Total Deposits:";
            //
            // lblOpeningBalValue
            //
            this.lblOpeningBalValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOpeningBalValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.lblOpeningBalValue.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblOpeningBalValue.Location = new System.Drawing.Point(155, 52);
            this.lblOpeningBalValue.Name = "lblOpeningBalValue";
            this.lblOpeningBalValue.Size = new System.Drawing.Size(148, 19);
            this.lblOpeningBalValue.TabIndex = 2;
            this.lblOpeningBalValue.Text = "0.00";
            this.lblOpeningBalValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // lblOpeningBalTitle
            //
            this.lblOpeningBalTitle.AutoSize = true;
            this.lblOpeningBalTitle.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblOpeningBalTitle.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.lblOpeningBalTitle.Location = new System.Drawing.Point(14, 52);
            this.lblOpeningBalTitle.Name = "lblOpeningBalTitle";
            this.lblOpeningBalTitle.Size = new System.Drawing.Size(115, 19);
            this.lblOpeningBalTitle.TabIndex = 1;
            this.lblOpeningBalTitle.Text = "Opening Balance:";
            //
            // lblSummaryHeader
            //
            this.lblSummaryHeader.BackColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.lblSummaryHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSummaryHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 11F, System.Drawing.FontStyle.Bold);
            this.lblSummaryHeader.ForeColor = System.Drawing.Color.White;
            this.lblSummaryHeader.Location = new System.Drawing.Point(10, 6);
            this.lblSummaryHeader.Name = "lblSummaryHeader";
            this.lblSummaryHeader.Size = new System.Drawing.Size(298, 32);
            this.lblSummaryHeader.TabIndex = 0;
            this.lblSummaryHeader.Text = "  Reconciliation Summary";
            this.lblSummaryHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tabControl1
            //
            this.tabControl1.Controls.Add(this.tabEntries);
            this.tabControl1.Controls.Add(this.tabCheques);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.tabControl1.Location = new System.Drawing.Point(0, 110);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(930, 520);
            this.tabControl1.TabIndex = 1;
            //
            // tabEntries
            //
            this.tabEntries.Controls.Add(this.dgvEntries);
            this.tabEntries.Location = new System.Drawing.Point(4, 26);
            this.tabEntries.Name = "tabEntries";
            this.tabEntries.Padding = new System.Windows.Forms.Padding(5);
            this.tabEntries.Size = new System.Drawing.Size(922, 490);
            this.tabEntries.TabIndex = 0;
            this.tabEntries.Text = "  Deposits && Withdrawals  ";
            this.tabEntries.UseVisualStyleBackColor = true;
            //
            // dgvEntries
            //
            this.dgvEntries.AllowUserToAddRows = false;
            this.dgvEntries.AllowUserToDeleteRows = false;
            this.dgvEntries.AllowUserToResizeRows = false;
            this.dgvEntries.BackgroundColor = System.Drawing.Color.White;
            this.dgvEntries.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvEntries.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvEntries.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.dgvEntries.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvEntries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEntries.EnableHeadersVisualStyles = false;
            this.dgvEntries.GridColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.dgvEntries.Location = new System.Drawing.Point(5, 5);
            this.dgvEntries.MultiSelect = false;
            this.dgvEntries.Name = "dgvEntries";
            this.dgvEntries.ReadOnly = true;
            this.dgvEntries.RowHeadersVisible = false;
            this.dgvEntries.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvEntries.Size = new System.Drawing.Size(912, 480);
            this.dgvEntries.TabIndex = 0;
            this.dgvEntries.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvEntries_CellFormatting);
            //
            // tabCheques
            //
            this.tabCheques.Controls.Add(this.dgvCheques);
            this.tabCheques.Location = new System.Drawing.Point(4, 26);
            this.tabCheques.Name = "tabCheques";
            this.tabCheques.Padding = new System.Windows.Forms.Padding(5);
            this.tabCheques.Size = new System.Drawing.Size(922, 490);
            this.tabCheques.TabIndex = 1;
            this.tabCheques.Text = "  Incoming Cheques  ";
            this.tabCheques.UseVisualStyleBackColor = true;
            //
            // dgvCheques
            //
            this.dgvCheques.AllowUserToAddRows = false;
            this.dgvCheques.AllowUserToDeleteRows = false;
            this.dgvCheques.AllowUserToResizeRows = false;
            this.dgvCheques.BackgroundColor = System.Drawing.Color.White;
            this.dgvCheques.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvCheques.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvCheques.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.dgvCheques.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCheques.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCheques.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCheques.EnableHeadersVisualStyles = false;
            this.dgvCheques.GridColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.dgvCheques.Location = new System.Drawing.Point(5, 5);
            this.dgvCheques.MultiSelect = false;
            this.dgvCheques.Name = "dgvCheques";
            this.dgvCheques.ReadOnly = true;
            this.dgvCheques.RowHeadersVisible = false;
            this.dgvCheques.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCheques.Size = new System.Drawing.Size(912, 480);
            this.dgvCheques.TabIndex = 0;
            this.dgvCheques.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvCheques_CellFormatting);
            //
            // panelStatus
            //
            this.panelStatus.BackColor = System.Drawing.Color.FromArgb(245, 245, 248);
            this.panelStatus.Controls.Add(this.lblRecordCount);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStatus.Location = new System.Drawing.Point(0, 630);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(1200, 30);
            this.panelStatus.TabIndex = 2;
            //
            // lblRecordCount
            //
            this.lblRecordCount.AutoSize = true;
            this.lblRecordCount.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblRecordCount.ForeColor = System.Drawing.Color.FromArgb(139, 0, 0);
            this.lblRecordCount.Location = new System.Drawing.Point(12, 6);
            this.lblRecordCount.Name = "lblRecordCount";
            this.lblRecordCount.Size = new System.Drawing.Size(167, 17);
            this.lblRecordCount.TabIndex = 0;
            this.lblRecordCount.Text = "Select a bank and account";
            //
            // BankReconciliationReportForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 660);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panelSummary);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1050, 600);
            this.Name = "BankReconciliationReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bank Reconciliation Report";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.BankReconciliationReportForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BankReconciliationReportForm_KeyDown);
            this.panelTop.ResumeLayout(false);
            this.panelFilters.ResumeLayout(false);
            this.panelFilters.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelSummary.ResumeLayout(false);
            this.panelSummary.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabEntries.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntries)).EndInit();
            this.tabCheques.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCheques)).EndInit();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
