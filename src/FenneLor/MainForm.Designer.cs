namespace FenneLor
{
    partial class MainForm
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchPrintAdvancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printEnvelopeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.accountsSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chequeBookSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChequesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.payeeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addressBookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.companyStampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setMyDefaultBankToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.incomingChequesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outgoingChequesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerAdjustmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.counterAdjustmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flipChequeAdjustmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.marginsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDefaultPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setFontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setStampResolutionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableUrduToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableCounterPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendSMSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.liveCurrencyConverterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.feedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.isMyPrinterSupportedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newUpdateAvailableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.BankListGroupedComboBox = new GroupedDropDownList.clsBanksList();
            this.AccountsComboBox2 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.BalLabel = new System.Windows.Forms.Label();
            this.ChequeBookscomboBox3 = new System.Windows.Forms.ComboBox();
            this.GeneratedChequesCombo = new System.Windows.Forms.ComboBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.PayeeComboBox = new System.Windows.Forms.ComboBox();
            this.urduTextBox1 = new UrduTextBoxDemo.UrduTextBox();
            this.UrduCheckBox2 = new System.Windows.Forms.CheckBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.PaisasCheckBox = new System.Windows.Forms.CheckBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.openPayeeCheckBox = new System.Windows.Forms.CheckBox();
            this.openAmountCheckBox = new System.Windows.Forms.CheckBox();
            this.ACPayeeCheckBox = new System.Windows.Forms.CheckBox();
            this.CashCrossCheckBox2 = new System.Windows.Forms.CheckBox();
            this.CashOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.ClearingCheckBox = new System.Windows.Forms.CheckBox();
            this.BearersCrossCheckBox = new System.Windows.Forms.CheckBox();
            this.StampCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveAlwayscheckBox = new System.Windows.Forms.CheckBox();
            this.printCounterBox = new System.Windows.Forms.CheckBox();
            this.print_button1 = new System.Windows.Forms.Button();
            this.print_preview_button2 = new System.Windows.Forms.Button();
            this.SaveRecordButton = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.flipComboBox = new System.Windows.Forms.ComboBox();
            this.LineOne_TxtBox = new System.Windows.Forms.TextBox();
            this.LineTwo_TxtBox = new System.Windows.Forms.TextBox();
            this.LineThree_TxtBox = new System.Windows.Forms.TextBox();
            this.LineFour_TxtBox = new System.Windows.Forms.TextBox();
            this.FlipPrev_Btn = new System.Windows.Forms.Button();
            this.FlipPrint_Btn = new System.Windows.Forms.Button();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDocument2 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.printPreviewDialog2 = new System.Windows.Forms.PrintPreviewDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.setupToolStripMenuItem,
            this.recordsToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.toolStripLabel1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(760, 24);
            //
            // fileToolStripMenuItem
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchPrintToolStripMenuItem,
            this.batchPrintAdvancedToolStripMenuItem,
            this.printEnvelopeToolStripMenuItem,
            this.backupToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "File";
            //
            // batchPrintToolStripMenuItem
            //
            this.batchPrintToolStripMenuItem.Name = "batchPrintToolStripMenuItem";
            this.batchPrintToolStripMenuItem.Text = "Batch Print";
            this.batchPrintToolStripMenuItem.Click += new System.EventHandler(this.batchPrintToolStripMenuItem_Click);
            //
            // batchPrintAdvancedToolStripMenuItem
            //
            this.batchPrintAdvancedToolStripMenuItem.Name = "batchPrintAdvancedToolStripMenuItem";
            this.batchPrintAdvancedToolStripMenuItem.Text = "Batch Print Advanced";
            this.batchPrintAdvancedToolStripMenuItem.Click += new System.EventHandler(this.batchPrintAdvancedToolStripMenuItem_Click);
            //
            // printEnvelopeToolStripMenuItem
            //
            this.printEnvelopeToolStripMenuItem.Name = "printEnvelopeToolStripMenuItem";
            this.printEnvelopeToolStripMenuItem.Text = "Print Envelope";
            this.printEnvelopeToolStripMenuItem.Click += new System.EventHandler(this.printEnvelopeToolStripMenuItem_Click);
            //
            // backupToolStripMenuItem
            //
            this.backupToolStripMenuItem.Name = "backupToolStripMenuItem";
            this.backupToolStripMenuItem.Text = "Backup";
            this.backupToolStripMenuItem.Click += new System.EventHandler(this.backupToolStripMenuItem_Click);
            //
            // exitToolStripMenuItem
            //
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            //
            // setupToolStripMenuItem
            //
            this.setupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.accountsSetupToolStripMenuItem,
            this.chequeBookSetupToolStripMenuItem,
            this.addChequesToolStripMenuItem,
            this.payeeToolStripMenuItem,
            this.addressBookToolStripMenuItem,
            this.companyStampToolStripMenuItem,
            this.setMyDefaultBankToolStripMenuItem});
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.setupToolStripMenuItem.Text = "Setup";
            //
            // accountsSetupToolStripMenuItem
            //
            this.accountsSetupToolStripMenuItem.Name = "accountsSetupToolStripMenuItem";
            this.accountsSetupToolStripMenuItem.Text = "Accounts Setup";
            this.accountsSetupToolStripMenuItem.Click += new System.EventHandler(this.accountsSetupToolStripMenuItem_Click);
            //
            // chequeBookSetupToolStripMenuItem
            //
            this.chequeBookSetupToolStripMenuItem.Name = "chequeBookSetupToolStripMenuItem";
            this.chequeBookSetupToolStripMenuItem.Text = "Chequebook Setup";
            this.chequeBookSetupToolStripMenuItem.Click += new System.EventHandler(this.chequeBookSetupToolStripMenuItem_Click);
            //
            // addChequesToolStripMenuItem
            //
            this.addChequesToolStripMenuItem.Name = "addChequesToolStripMenuItem";
            this.addChequesToolStripMenuItem.Text = "Add Cheques";
            this.addChequesToolStripMenuItem.Click += new System.EventHandler(this.addChequesToolStripMenuItem_Click);
            //
            // payeeToolStripMenuItem
            //
            this.payeeToolStripMenuItem.Name = "payeeToolStripMenuItem";
            this.payeeToolStripMenuItem.Text = "Payee";
            this.payeeToolStripMenuItem.Click += new System.EventHandler(this.payeeToolStripMenuItem_Click);
            //
            // addressBookToolStripMenuItem
            //
            this.addressBookToolStripMenuItem.Name = "addressBookToolStripMenuItem";
            this.addressBookToolStripMenuItem.Text = "Address Book";
            this.addressBookToolStripMenuItem.Click += new System.EventHandler(this.addressBookToolStripMenuItem_Click);
            //
            // companyStampToolStripMenuItem
            //
            this.companyStampToolStripMenuItem.Name = "companyStampToolStripMenuItem";
            this.companyStampToolStripMenuItem.Text = "Company Stamp";
            this.companyStampToolStripMenuItem.Click += new System.EventHandler(this.companyStampToolStripMenuItem_Click);
            //
            // setMyDefaultBankToolStripMenuItem
            //
            this.setMyDefaultBankToolStripMenuItem.Name = "setMyDefaultBankToolStripMenuItem";
            this.setMyDefaultBankToolStripMenuItem.Text = "Set My Default Bank";
            this.setMyDefaultBankToolStripMenuItem.Click += new System.EventHandler(this.setMyDefaultBankToolStripMenuItem_Click);
            //
            // recordsToolStripMenuItem
            //
            this.recordsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.incomingChequesToolStripMenuItem,
            this.outgoingChequesToolStripMenuItem});
            this.recordsToolStripMenuItem.Name = "recordsToolStripMenuItem";
            this.recordsToolStripMenuItem.Text = "Records";
            //
            // incomingChequesToolStripMenuItem
            //
            this.incomingChequesToolStripMenuItem.Name = "incomingChequesToolStripMenuItem";
            this.incomingChequesToolStripMenuItem.Text = "Incoming Cheques";
            this.incomingChequesToolStripMenuItem.Click += new System.EventHandler(this.incomingChequesToolStripMenuItem_Click);
            //
            // outgoingChequesToolStripMenuItem
            //
            this.outgoingChequesToolStripMenuItem.Name = "outgoingChequesToolStripMenuItem";
            this.outgoingChequesToolStripMenuItem.Text = "Outgoing Cheques";
            this.outgoingChequesToolStripMenuItem.Click += new System.EventHandler(this.outgoingChequesToolStripMenuItem_Click);
            //
            // toolsToolStripMenuItem
            //
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerAdjustmentToolStripMenuItem,
            this.counterAdjustmentToolStripMenuItem,
            this.flipChequeAdjustmentToolStripMenuItem,
            this.marginsToolStripMenuItem,
            this.setDefaultPrinterToolStripMenuItem,
            this.localeToolStripMenuItem,
            this.setStyleToolStripMenuItem,
            this.setFontToolStripMenuItem,
            this.setStampResolutionToolStripMenuItem,
            this.enableUrduToolStripMenuItem,
            this.enableCounterPrintToolStripMenuItem,
            this.sendSMSToolStripMenuItem,
            this.liveCurrencyConverterToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "Tools";
            //
            // printerAdjustmentToolStripMenuItem
            //
            this.printerAdjustmentToolStripMenuItem.Name = "printerAdjustmentToolStripMenuItem";
            this.printerAdjustmentToolStripMenuItem.Text = "Printer Adjustment";
            this.printerAdjustmentToolStripMenuItem.Click += new System.EventHandler(this.printerAdjustmentToolStripMenuItem_Click);
            //
            // counterAdjustmentToolStripMenuItem
            //
            this.counterAdjustmentToolStripMenuItem.Name = "counterAdjustmentToolStripMenuItem";
            this.counterAdjustmentToolStripMenuItem.Text = "Counter Adjustment";
            this.counterAdjustmentToolStripMenuItem.Click += new System.EventHandler(this.counterAdjustmentToolStripMenuItem_Click);
            //
            // flipChequeAdjustmentToolStripMenuItem
            //
            this.flipChequeAdjustmentToolStripMenuItem.Name = "flipChequeAdjustmentToolStripMenuItem";
            this.flipChequeAdjustmentToolStripMenuItem.Text = "Flip Cheque Adjustment";
            this.flipChequeAdjustmentToolStripMenuItem.Click += new System.EventHandler(this.flipChequeAdjustmentToolStripMenuItem_Click);
            //
            // marginsToolStripMenuItem
            //
            this.marginsToolStripMenuItem.Name = "marginsToolStripMenuItem";
            this.marginsToolStripMenuItem.Text = "Margins";
            this.marginsToolStripMenuItem.Click += new System.EventHandler(this.marginsToolStripMenuItem_Click);
            //
            // setDefaultPrinterToolStripMenuItem
            //
            this.setDefaultPrinterToolStripMenuItem.Name = "setDefaultPrinterToolStripMenuItem";
            this.setDefaultPrinterToolStripMenuItem.Text = "Set Default Printer";
            this.setDefaultPrinterToolStripMenuItem.Click += new System.EventHandler(this.setDefaultPrinterToolStripMenuItem_Click);
            //
            // localeToolStripMenuItem
            //
            this.localeToolStripMenuItem.Name = "localeToolStripMenuItem";
            this.localeToolStripMenuItem.Text = "Locale";
            this.localeToolStripMenuItem.Click += new System.EventHandler(this.localeToolStripMenuItem_Click);
            //
            // setStyleToolStripMenuItem
            //
            this.setStyleToolStripMenuItem.Name = "setStyleToolStripMenuItem";
            this.setStyleToolStripMenuItem.Text = "Set Style";
            this.setStyleToolStripMenuItem.Click += new System.EventHandler(this.setStyleToolStripMenuItem_Click);
            //
            // setFontToolStripMenuItem
            //
            this.setFontToolStripMenuItem.Name = "setFontToolStripMenuItem";
            this.setFontToolStripMenuItem.Text = "Set Font";
            this.setFontToolStripMenuItem.Click += new System.EventHandler(this.setFontToolStripMenuItem_Click);
            //
            // setStampResolutionToolStripMenuItem
            //
            this.setStampResolutionToolStripMenuItem.Name = "setStampResolutionToolStripMenuItem";
            this.setStampResolutionToolStripMenuItem.Text = "Set Stamp Resolution";
            this.setStampResolutionToolStripMenuItem.Click += new System.EventHandler(this.setStampResolutionToolStripMenuItem_Click);
            //
            // enableUrduToolStripMenuItem
            //
            this.enableUrduToolStripMenuItem.Name = "enableUrduToolStripMenuItem";
            this.enableUrduToolStripMenuItem.Text = "Enable Urdu";
            this.enableUrduToolStripMenuItem.Click += new System.EventHandler(this.enableUrduToolStripMenuItem_Click);
            //
            // enableCounterPrintToolStripMenuItem
            //
            this.enableCounterPrintToolStripMenuItem.Name = "enableCounterPrintToolStripMenuItem";
            this.enableCounterPrintToolStripMenuItem.Text = "Enable Counter";
            this.enableCounterPrintToolStripMenuItem.Click += new System.EventHandler(this.enableCounterPrintToolStripMenuItem_Click);
            //
            // sendSMSToolStripMenuItem
            //
            this.sendSMSToolStripMenuItem.Name = "sendSMSToolStripMenuItem";
            this.sendSMSToolStripMenuItem.Text = "Send SMS";
            this.sendSMSToolStripMenuItem.Click += new System.EventHandler(this.sendSMSToolStripMenuItem_Click);
            //
            // liveCurrencyConverterToolStripMenuItem
            //
            this.liveCurrencyConverterToolStripMenuItem.Name = "liveCurrencyConverterToolStripMenuItem";
            this.liveCurrencyConverterToolStripMenuItem.Text = "Live Currency Converter";
            this.liveCurrencyConverterToolStripMenuItem.Click += new System.EventHandler(this.liveCurrencyConverterToolStripMenuItem_Click);
            //
            // helpToolStripMenuItem
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.releaseNotesToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.feedbackToolStripMenuItem,
            this.isMyPrinterSupportedToolStripMenuItem,
            this.licenseToolStripMenuItem,
            this.checkForUpdateToolStripMenuItem,
            this.newUpdateAvailableToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            //
            // releaseNotesToolStripMenuItem
            //
            this.releaseNotesToolStripMenuItem.Name = "releaseNotesToolStripMenuItem";
            this.releaseNotesToolStripMenuItem.Text = "Release Notes";
            this.releaseNotesToolStripMenuItem.Click += new System.EventHandler(this.releaseNotesToolStripMenuItem_Click);
            //
            // aboutToolStripMenuItem
            //
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            //
            // feedbackToolStripMenuItem
            //
            this.feedbackToolStripMenuItem.Name = "feedbackToolStripMenuItem";
            this.feedbackToolStripMenuItem.Text = "Feedback";
            this.feedbackToolStripMenuItem.Click += new System.EventHandler(this.feedbackToolStripMenuItem_Click);
            //
            // isMyPrinterSupportedToolStripMenuItem
            //
            this.isMyPrinterSupportedToolStripMenuItem.Name = "isMyPrinterSupportedToolStripMenuItem";
            this.isMyPrinterSupportedToolStripMenuItem.Text = "Is My Printer Supported";
            this.isMyPrinterSupportedToolStripMenuItem.Click += new System.EventHandler(this.isMyPrinterSupportedToolStripMenuItem_Click);
            //
            // licenseToolStripMenuItem
            //
            this.licenseToolStripMenuItem.Name = "licenseToolStripMenuItem";
            this.licenseToolStripMenuItem.Text = "License";
            this.licenseToolStripMenuItem.Click += new System.EventHandler(this.licenseToolStripMenuItem_Click);
            //
            // checkForUpdateToolStripMenuItem
            //
            this.checkForUpdateToolStripMenuItem.Name = "checkForUpdateToolStripMenuItem";
            this.checkForUpdateToolStripMenuItem.Text = "Check For Update";
            this.checkForUpdateToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdateToolStripMenuItem_Click);
            //
            // newUpdateAvailableToolStripMenuItem
            //
            this.newUpdateAvailableToolStripMenuItem.Name = "newUpdateAvailableToolStripMenuItem";
            this.newUpdateAvailableToolStripMenuItem.Text = "New Update Available";
            this.newUpdateAvailableToolStripMenuItem.Click += new System.EventHandler(this.newUpdateAvailableToolStripMenuItem_Click);
            //
            // toolStripLabel1
            //
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "Landscape Preview";
            this.toolStripLabel1.Click += new System.EventHandler(this.toolStripLabel1_Click);
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(12, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.Text = "Bank";
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(12, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.Text = "Account";
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(12, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 20);
            this.label3.Text = "Chequebook";
            //
            // label4
            //
            this.label4.Location = new System.Drawing.Point(12, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 20);
            this.label4.Text = "Cheque No.";
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(12, 159);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 20);
            this.label5.Text = "Date";
            //
            // label6
            //
            this.label6.Location = new System.Drawing.Point(12, 189);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 20);
            this.label6.Text = "Payee";
            //
            // label7
            //
            this.label7.Location = new System.Drawing.Point(12, 219);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 20);
            this.label7.Text = "Amount";
            //
            // label8
            //
            this.label8.Location = new System.Drawing.Point(12, 249);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 20);
            this.label8.Text = "Remarks";
            //
            // BankListGroupedComboBox
            //
            this.BankListGroupedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BankListGroupedComboBox.Location = new System.Drawing.Point(110, 36);
            this.BankListGroupedComboBox.Name = "BankListGroupedComboBox";
            this.BankListGroupedComboBox.Size = new System.Drawing.Size(250, 21);
            this.BankListGroupedComboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            // AccountsComboBox2
            //
            this.AccountsComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AccountsComboBox2.Enabled = false;
            this.AccountsComboBox2.Location = new System.Drawing.Point(110, 66);
            this.AccountsComboBox2.Name = "AccountsComboBox2";
            this.AccountsComboBox2.Size = new System.Drawing.Size(250, 21);
            this.AccountsComboBox2.SelectedIndexChanged += new System.EventHandler(this.AccountsComboBox2_SelectedIndexChanged);
            //
            // label9
            //
            this.label9.Location = new System.Drawing.Point(370, 69);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(60, 20);
            this.label9.Text = "Balance";
            //
            // BalLabel
            //
            this.BalLabel.Location = new System.Drawing.Point(430, 69);
            this.BalLabel.Name = "BalLabel";
            this.BalLabel.Size = new System.Drawing.Size(150, 20);
            this.BalLabel.Text = "N/A";
            //
            // ChequeBookscomboBox3
            //
            this.ChequeBookscomboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChequeBookscomboBox3.Enabled = false;
            this.ChequeBookscomboBox3.Location = new System.Drawing.Point(110, 96);
            this.ChequeBookscomboBox3.Name = "ChequeBookscomboBox3";
            this.ChequeBookscomboBox3.Size = new System.Drawing.Size(250, 21);
            this.ChequeBookscomboBox3.SelectedIndexChanged += new System.EventHandler(this.ChequeBookscomboBox3_SelectedIndexChanged);
            //
            // GeneratedChequesCombo
            //
            this.GeneratedChequesCombo.Enabled = false;
            this.GeneratedChequesCombo.Location = new System.Drawing.Point(110, 126);
            this.GeneratedChequesCombo.Name = "GeneratedChequesCombo";
            this.GeneratedChequesCombo.Size = new System.Drawing.Size(250, 21);
            //
            // dateTimePicker1
            //
            this.dateTimePicker1.Location = new System.Drawing.Point(110, 156);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(250, 20);
            //
            // PayeeComboBox
            //
            this.PayeeComboBox.Location = new System.Drawing.Point(110, 186);
            this.PayeeComboBox.Name = "PayeeComboBox";
            this.PayeeComboBox.Size = new System.Drawing.Size(250, 21);
            //
            // urduTextBox1
            //
            this.urduTextBox1.Visible = false;
            this.urduTextBox1.Location = new System.Drawing.Point(110, 186);
            this.urduTextBox1.Name = "urduTextBox1";
            this.urduTextBox1.Size = new System.Drawing.Size(250, 20);
            //
            // UrduCheckBox2
            //
            this.UrduCheckBox2.Visible = false;
            this.UrduCheckBox2.Location = new System.Drawing.Point(370, 186);
            this.UrduCheckBox2.Name = "UrduCheckBox2";
            this.UrduCheckBox2.Size = new System.Drawing.Size(80, 20);
            this.UrduCheckBox2.Text = "Urdu";
            this.UrduCheckBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            //
            // textBox2
            //
            this.textBox2.Location = new System.Drawing.Point(110, 216);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(250, 20);
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            //
            // PaisasCheckBox
            //
            this.PaisasCheckBox.Location = new System.Drawing.Point(370, 216);
            this.PaisasCheckBox.Name = "PaisasCheckBox";
            this.PaisasCheckBox.Size = new System.Drawing.Size(80, 20);
            this.PaisasCheckBox.Text = "0.00";
            this.PaisasCheckBox.CheckedChanged += new System.EventHandler(this.PaisasCheckBox_CheckedChanged);
            //
            // textBox3
            //
            this.textBox3.Location = new System.Drawing.Point(110, 246);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(250, 20);
            //
            // openPayeeCheckBox
            //
            this.openPayeeCheckBox.Location = new System.Drawing.Point(590, 36);
            this.openPayeeCheckBox.Name = "openPayeeCheckBox";
            this.openPayeeCheckBox.Size = new System.Drawing.Size(160, 20);
            this.openPayeeCheckBox.Text = "Open Payee";
            this.openPayeeCheckBox.CheckedChanged += new System.EventHandler(this.openCheckBox_CheckedChanged);
            //
            // openAmountCheckBox
            //
            this.openAmountCheckBox.Location = new System.Drawing.Point(590, 60);
            this.openAmountCheckBox.Name = "openAmountCheckBox";
            this.openAmountCheckBox.Size = new System.Drawing.Size(160, 20);
            this.openAmountCheckBox.Text = "Open Amount";
            this.openAmountCheckBox.CheckedChanged += new System.EventHandler(this.openAmountCheckBox_CheckedChanged);
            //
            // ACPayeeCheckBox
            //
            this.ACPayeeCheckBox.Location = new System.Drawing.Point(590, 84);
            this.ACPayeeCheckBox.Name = "ACPayeeCheckBox";
            this.ACPayeeCheckBox.Size = new System.Drawing.Size(160, 20);
            this.ACPayeeCheckBox.Text = "A/C Payee Only";
            this.ACPayeeCheckBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            //
            // CashCrossCheckBox2
            //
            this.CashCrossCheckBox2.Location = new System.Drawing.Point(590, 108);
            this.CashCrossCheckBox2.Name = "CashCrossCheckBox2";
            this.CashCrossCheckBox2.Size = new System.Drawing.Size(160, 20);
            this.CashCrossCheckBox2.Text = "Cash Cross";
            this.CashCrossCheckBox2.CheckedChanged += new System.EventHandler(this.CashCrossCheckBox2_CheckedChanged);
            //
            // CashOnlyCheckBox
            //
            this.CashOnlyCheckBox.Location = new System.Drawing.Point(590, 132);
            this.CashOnlyCheckBox.Name = "CashOnlyCheckBox";
            this.CashOnlyCheckBox.Size = new System.Drawing.Size(160, 20);
            this.CashOnlyCheckBox.Text = "Cash Withdrawal Only";
            this.CashOnlyCheckBox.CheckedChanged += new System.EventHandler(this.CashOnlyCheckBox_CheckedChanged);
            //
            // ClearingCheckBox
            //
            this.ClearingCheckBox.Location = new System.Drawing.Point(590, 156);
            this.ClearingCheckBox.Name = "ClearingCheckBox";
            this.ClearingCheckBox.Size = new System.Drawing.Size(160, 20);
            this.ClearingCheckBox.Text = "Clearing Only";
            this.ClearingCheckBox.CheckedChanged += new System.EventHandler(this.ClearingCheckBox_CheckedChanged);
            //
            // BearersCrossCheckBox
            //
            this.BearersCrossCheckBox.Location = new System.Drawing.Point(590, 180);
            this.BearersCrossCheckBox.Name = "BearersCrossCheckBox";
            this.BearersCrossCheckBox.Size = new System.Drawing.Size(160, 20);
            this.BearersCrossCheckBox.Text = "Bearer's Cross";
            //
            // StampCheckBox
            //
            this.StampCheckBox.Location = new System.Drawing.Point(590, 204);
            this.StampCheckBox.Name = "StampCheckBox";
            this.StampCheckBox.Size = new System.Drawing.Size(160, 20);
            this.StampCheckBox.Text = "Company Stamp";
            this.StampCheckBox.CheckedChanged += new System.EventHandler(this.StampCheckBox_CheckedChanged);
            //
            // SaveAlwayscheckBox
            //
            this.SaveAlwayscheckBox.Location = new System.Drawing.Point(590, 228);
            this.SaveAlwayscheckBox.Name = "SaveAlwayscheckBox";
            this.SaveAlwayscheckBox.Size = new System.Drawing.Size(160, 20);
            this.SaveAlwayscheckBox.Text = "Save Always";
            this.SaveAlwayscheckBox.CheckedChanged += new System.EventHandler(this.SaveAlwayscheckBox_CheckedChanged);
            //
            // printCounterBox
            //
            this.printCounterBox.Visible = false;
            this.printCounterBox.Location = new System.Drawing.Point(590, 252);
            this.printCounterBox.Name = "printCounterBox";
            this.printCounterBox.Size = new System.Drawing.Size(160, 20);
            this.printCounterBox.Text = "Print Counter";
            //
            // print_button1
            //
            this.print_button1.Location = new System.Drawing.Point(110, 284);
            this.print_button1.Name = "print_button1";
            this.print_button1.Size = new System.Drawing.Size(80, 28);
            this.print_button1.Text = "Print";
            this.print_button1.Click += new System.EventHandler(this.print_button1_Click);
            //
            // print_preview_button2
            //
            this.print_preview_button2.Location = new System.Drawing.Point(200, 284);
            this.print_preview_button2.Name = "print_preview_button2";
            this.print_preview_button2.Size = new System.Drawing.Size(80, 28);
            this.print_preview_button2.Text = "Preview";
            this.print_preview_button2.Click += new System.EventHandler(this.print_preview_button2_Click);
            //
            // SaveRecordButton
            //
            this.SaveRecordButton.Location = new System.Drawing.Point(290, 284);
            this.SaveRecordButton.Name = "SaveRecordButton";
            this.SaveRecordButton.Size = new System.Drawing.Size(80, 28);
            this.SaveRecordButton.Text = "Save";
            this.SaveRecordButton.Click += new System.EventHandler(this.SaveRecordButton_Click);
            //
            // label10
            //
            this.label10.Location = new System.Drawing.Point(12, 333);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 20);
            this.label10.Text = "Back of cheque";
            //
            // flipComboBox
            //
            this.flipComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flipComboBox.Location = new System.Drawing.Point(110, 330);
            this.flipComboBox.Name = "flipComboBox";
            this.flipComboBox.Size = new System.Drawing.Size(250, 21);
            //
            // LineOne_TxtBox
            //
            this.LineOne_TxtBox.Location = new System.Drawing.Point(110, 360);
            this.LineOne_TxtBox.Name = "LineOne_TxtBox";
            this.LineOne_TxtBox.Size = new System.Drawing.Size(400, 20);
            //
            // LineTwo_TxtBox
            //
            this.LineTwo_TxtBox.Location = new System.Drawing.Point(110, 386);
            this.LineTwo_TxtBox.Name = "LineTwo_TxtBox";
            this.LineTwo_TxtBox.Size = new System.Drawing.Size(400, 20);
            //
            // LineThree_TxtBox
            //
            this.LineThree_TxtBox.Location = new System.Drawing.Point(110, 412);
            this.LineThree_TxtBox.Name = "LineThree_TxtBox";
            this.LineThree_TxtBox.Size = new System.Drawing.Size(400, 20);
            //
            // LineFour_TxtBox
            //
            this.LineFour_TxtBox.Location = new System.Drawing.Point(110, 438);
            this.LineFour_TxtBox.Name = "LineFour_TxtBox";
            this.LineFour_TxtBox.Size = new System.Drawing.Size(400, 20);
            //
            // FlipPrev_Btn
            //
            this.FlipPrev_Btn.Location = new System.Drawing.Point(110, 466);
            this.FlipPrev_Btn.Name = "FlipPrev_Btn";
            this.FlipPrev_Btn.Size = new System.Drawing.Size(100, 28);
            this.FlipPrev_Btn.Text = "Flip Preview";
            this.FlipPrev_Btn.Click += new System.EventHandler(this.FlipPrev_Btn_Click);
            //
            // FlipPrint_Btn
            //
            this.FlipPrint_Btn.Location = new System.Drawing.Point(220, 466);
            this.FlipPrint_Btn.Name = "FlipPrint_Btn";
            this.FlipPrint_Btn.Size = new System.Drawing.Size(100, 28);
            this.FlipPrint_Btn.Text = "Flip Print";
            this.FlipPrint_Btn.Click += new System.EventHandler(this.FlipPrint_Btn_Click);
            //
            // webBrowser1
            //
            this.webBrowser1.Visible = false;
            this.webBrowser1.Location = new System.Drawing.Point(690, 466);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(20, 20);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            //
            // printDocument1
            //
            this.printDocument1.OriginAtMargins = true;
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            //
            // printDocument2
            //
            this.printDocument2.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument2_PrintPage);
            //
            // printPreviewDialog1
            //
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            //
            // printPreviewDialog2
            //
            this.printPreviewDialog2.Document = this.printDocument2;
            this.printPreviewDialog2.Name = "printPreviewDialog2";
            //
            // MainForm
            //
            this.ClientSize = new System.Drawing.Size(760, 510);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.BankListGroupedComboBox);
            this.Controls.Add(this.AccountsComboBox2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.BalLabel);
            this.Controls.Add(this.ChequeBookscomboBox3);
            this.Controls.Add(this.GeneratedChequesCombo);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.PayeeComboBox);
            this.Controls.Add(this.urduTextBox1);
            this.Controls.Add(this.UrduCheckBox2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.PaisasCheckBox);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.openPayeeCheckBox);
            this.Controls.Add(this.openAmountCheckBox);
            this.Controls.Add(this.ACPayeeCheckBox);
            this.Controls.Add(this.CashCrossCheckBox2);
            this.Controls.Add(this.CashOnlyCheckBox);
            this.Controls.Add(this.ClearingCheckBox);
            this.Controls.Add(this.BearersCrossCheckBox);
            this.Controls.Add(this.StampCheckBox);
            this.Controls.Add(this.SaveAlwayscheckBox);
            this.Controls.Add(this.printCounterBox);
            this.Controls.Add(this.print_button1);
            this.Controls.Add(this.print_preview_button2);
            this.Controls.Add(this.SaveRecordButton);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.flipComboBox);
            this.Controls.Add(this.LineOne_TxtBox);
            this.Controls.Add(this.LineTwo_TxtBox);
            this.Controls.Add(this.LineThree_TxtBox);
            this.Controls.Add(this.LineFour_TxtBox);
            this.Controls.Add(this.FlipPrev_Btn);
            this.Controls.Add(this.FlipPrint_Btn);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "FenneLor Cheque Printing";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchPrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchPrintAdvancedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printEnvelopeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem accountsSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chequeBookSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChequesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem payeeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addressBookToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem companyStampToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setMyDefaultBankToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem incomingChequesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outgoingChequesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printerAdjustmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem counterAdjustmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flipChequeAdjustmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem marginsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setDefaultPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem localeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setFontToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setStampResolutionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableUrduToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem enableCounterPrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendSMSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem liveCurrencyConverterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem releaseNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem feedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem isMyPrinterSupportedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newUpdateAvailableToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        internal GroupedDropDownList.clsBanksList BankListGroupedComboBox;
        internal System.Windows.Forms.ComboBox AccountsComboBox2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label BalLabel;
        internal System.Windows.Forms.ComboBox ChequeBookscomboBox3;
        internal System.Windows.Forms.ComboBox GeneratedChequesCombo;
        internal System.Windows.Forms.DateTimePicker dateTimePicker1;
        internal System.Windows.Forms.ComboBox PayeeComboBox;
        private UrduTextBoxDemo.UrduTextBox urduTextBox1;
        private System.Windows.Forms.CheckBox UrduCheckBox2;
        internal System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.CheckBox PaisasCheckBox;
        internal System.Windows.Forms.TextBox textBox3;
        internal System.Windows.Forms.CheckBox openPayeeCheckBox;
        internal System.Windows.Forms.CheckBox openAmountCheckBox;
        internal System.Windows.Forms.CheckBox ACPayeeCheckBox;
        internal System.Windows.Forms.CheckBox CashCrossCheckBox2;
        internal System.Windows.Forms.CheckBox CashOnlyCheckBox;
        internal System.Windows.Forms.CheckBox ClearingCheckBox;
        internal System.Windows.Forms.CheckBox BearersCrossCheckBox;
        internal System.Windows.Forms.CheckBox StampCheckBox;
        private System.Windows.Forms.CheckBox SaveAlwayscheckBox;
        internal System.Windows.Forms.CheckBox printCounterBox;
        private System.Windows.Forms.Button print_button1;
        private System.Windows.Forms.Button print_preview_button2;
        private System.Windows.Forms.Button SaveRecordButton;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox flipComboBox;
        private System.Windows.Forms.TextBox LineOne_TxtBox;
        private System.Windows.Forms.TextBox LineTwo_TxtBox;
        private System.Windows.Forms.TextBox LineThree_TxtBox;
        private System.Windows.Forms.TextBox LineFour_TxtBox;
        private System.Windows.Forms.Button FlipPrev_Btn;
        private System.Windows.Forms.Button FlipPrint_Btn;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Drawing.Printing.PrintDocument printDocument2;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog2;
    }
}
