/*
 * Lists the outgoing cheque rows of a local SQL Server Compact database whose Date falls in the
 * range set by two pickers, and prints a voucher for the selected row. On load the range is set
 * and the grid is filled once, and Show runs the same query again. The grid is bound to the
 * DataTable the query fills, so the voucher handler reads the selected row back by the column
 * names in the SELECT.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using FenneLor.Reports.Helpers;

namespace FenneLor
{
    /// <summary>
    /// Lists the saved outgoing cheques (OutgoingChequeRecords) dated within a range, and prints a
    /// payment voucher for the chosen one.
    /// </summary>
    public class TransactionRecords : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Panel panelTop;
        private Label lblFrom;
        private DateTimePicker dtpFrom;
        private Label lblTo;
        private DateTimePicker dtpTo;
        private Button btnShow;
        private Button btnVoucher;
        private DataGridView dgvRecords;

        public TransactionRecords()
        {
            InitializeComponent();
        }

        private void TransactionRecords_Load(object sender, EventArgs e)
        {
            // The default range runs from 1 January of the current year at midnight to the current
            // moment.
            dtpFrom.Value = new DateTime(DateTime.Now.Year, 1, 1);
            dtpTo.Value = DateTime.Now;
            LoadRecords();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            LoadRecords();
        }

        private void LoadRecords()
        {
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
                {
                    // Both ends are whole days: the To day is included up to its last moment.
                    using (SqlCeCommand cmd = new SqlCeCommand(@"SELECT ID, BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount, Remarks, CreatedOn
                        FROM OutgoingChequeRecords WHERE Date >= @From AND Date < @To ORDER BY Date", conn))
                    {
                        // Date drops the time of day the picker carries, so a From date picked
                        // today still matches rows stamped earlier that day.
                        cmd.Parameters.AddWithValue("@From", dtpFrom.Value.Date);
                        // A worked case: To set to 5 March gives a bound of 6 March 00:00, so a
                        // row at 5 March 23:59 matches while one at 6 March 00:00 does not.
                        cmd.Parameters.AddWithValue("@To", dtpTo.Value.Date.AddDays(1));
                        DataTable dt = new DataTable();
                        new SqlCeDataAdapter(cmd).Fill(dt);
                        dgvRecords.DataSource = dt;
                    }
                }
                // These lookups need the columns the grid builds from the bound DataTable. If the
                // query or Fill throws, control jumps to the catch and the grid is left as it was.
                dgvRecords.Columns["ID"].HeaderText = "Voucher #";
                dgvRecords.Columns["Date"].DefaultCellStyle.Format = "dd-MMM-yyyy";
                dgvRecords.Columns["Amount"].DefaultCellStyle.Format = "#,0.00";
                // CreatedOn stays in the DataTable even though it is hidden, because the voucher
                // handler reads it from the row.
                dgvRecords.Columns["CreatedOn"].Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading records: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnVoucher_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the range gave no rows. AllowUserToAddRows is off, so there
            // is no placeholder new row whose bound item would be null.
            if (dgvRecords.CurrentRow == null)
            {
                MessageBox.Show("Please select a cheque first.", "Select Cheque", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataRowView row = (DataRowView)dgvRecords.CurrentRow.DataBoundItem;
            // A null CreatedOn goes to the voucher as an empty string rather than being formatted.
            string createdOn = row["CreatedOn"] == DBNull.Value ? "" : Convert.ToDateTime(row["CreatedOn"]).ToString("dd-MMM-yyyy");
            // Amount passes as the stored value's plain ToString, not the grid's #,0.00 display
            // format, while Date is reformatted to dd-MMM-yyyy.
            VoucherPrintHelper.PrintVoucher(row["BankName"].ToString(), Convert.ToDateTime(row["Date"]).ToString("dd-MMM-yyyy"),
                row["ChequeNo"].ToString(), row["Payee"].ToString(), row["Amount"].ToString(), row["Remarks"].ToString(),
                row["ID"].ToString(), row["AccountNo"].ToString(), row["Chequebook"].ToString(), createdOn);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.btnShow = new System.Windows.Forms.Button();
            this.btnVoucher = new System.Windows.Forms.Button();
            this.dgvRecords = new System.Windows.Forms.DataGridView();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecords)).BeginInit();
            this.SuspendLayout();
            //
            // panelTop
            //
            this.panelTop.Controls.Add(this.lblFrom);
            this.panelTop.Controls.Add(this.dtpFrom);
            this.panelTop.Controls.Add(this.lblTo);
            this.panelTop.Controls.Add(this.dtpTo);
            this.panelTop.Controls.Add(this.btnShow);
            this.panelTop.Controls.Add(this.btnVoucher);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(900, 46);
            this.panelTop.TabIndex = 0;
            //
            // lblFrom
            //
            this.lblFrom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblFrom.Location = new System.Drawing.Point(12, 12);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(40, 23);
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = "From:";
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dtpFrom
            //
            this.dtpFrom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.CustomFormat = "dd-MMM-yyyy";
            this.dtpFrom.Location = new System.Drawing.Point(56, 12);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(120, 23);
            this.dtpFrom.TabIndex = 1;
            //
            // lblTo
            //
            this.lblTo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblTo.Location = new System.Drawing.Point(188, 12);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(30, 23);
            this.lblTo.TabIndex = 2;
            this.lblTo.Text = "To:";
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dtpTo
            //
            this.dtpTo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.CustomFormat = "dd-MMM-yyyy";
            this.dtpTo.Location = new System.Drawing.Point(222, 12);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(120, 23);
            this.dtpTo.TabIndex = 3;
            //
            // btnShow
            //
            this.btnShow.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnShow.Location = new System.Drawing.Point(356, 10);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(85, 27);
            this.btnShow.TabIndex = 4;
            this.btnShow.Text = "Show";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            //
            // btnVoucher
            //
            this.btnVoucher.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVoucher.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnVoucher.Location = new System.Drawing.Point(768, 10);
            this.btnVoucher.Name = "btnVoucher";
            this.btnVoucher.Size = new System.Drawing.Size(120, 27);
            this.btnVoucher.TabIndex = 5;
            this.btnVoucher.Text = "Print Voucher";
            this.btnVoucher.UseVisualStyleBackColor = true;
            this.btnVoucher.Click += new System.EventHandler(this.btnVoucher_Click);
            //
            // dgvRecords
            //
            this.dgvRecords.AllowUserToAddRows = false;
            this.dgvRecords.AllowUserToDeleteRows = false;
            this.dgvRecords.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRecords.BackgroundColor = System.Drawing.Color.White;
            this.dgvRecords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecords.Location = new System.Drawing.Point(0, 46);
            this.dgvRecords.MultiSelect = false;
            this.dgvRecords.Name = "dgvRecords";
            this.dgvRecords.ReadOnly = true;
            this.dgvRecords.RowHeadersVisible = false;
            this.dgvRecords.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecords.Size = new System.Drawing.Size(900, 454);
            this.dgvRecords.TabIndex = 1;
            //
            // TransactionRecords
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.dgvRecords);
            this.Controls.Add(this.panelTop);
            this.Name = "TransactionRecords";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Outgoing Cheques";
            this.Load += new System.EventHandler(this.TransactionRecords_Load);
            this.panelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecords)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
