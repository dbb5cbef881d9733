/*
 * Manages the Chequebooks rows of one account, chosen from a drop-down that lists Accounts joined
 * to Banks. Choosing an account reruns the chequebook query for its AccountID, and both Add and
 * Remove end by calling that same handler so the list matches the database. Remove deletes the
 * chequebook's GeneratedCheques rows before its Chequebooks row, on one connection but without a
 * transaction. Each database step opens its own connection to TranscationRecords.sdf.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Chequebook Setup: adds and removes the chequebooks (Chequebooks) of a chosen account.
    /// </summary>
    public class ChequeBookSetupForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblAccount;
        private ComboBox cmbAccount;
        private ListBox lstChequebooks;
        private Label lblName;
        private TextBox txtName;
        private Button btnAdd;
        private Button btnRemove;
        private Button btnClose;

        public ChequeBookSetupForm()
        {
            InitializeComponent();
        }

        private void ChequeBookSetupForm_Load(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                new SqlCeDataAdapter("SELECT a.AccountID, a.AccountNumber, b.BankName FROM Accounts a INNER JOIN Banks b ON a.BankID = b.BankID ORDER BY b.BankName, a.AccountNumber", conn).Fill(dt);
            }
            // A DataTable expression column: BankName "North" with AccountNumber "1001" gives
            // "North - 1001", which the drop-down shows through DisplayMember "Account".
            dt.Columns.Add("Account", typeof(string), "BankName + ' - ' + AccountNumber");
            // Binding a non-empty table selects the first account, and the SelectedIndexChanged
            // that follows loads its chequebooks.
            cmbAccount.DataSource = dt;
        }

        private void cmbAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                SqlCeCommand cmd = new SqlCeCommand("SELECT ChequebookID, ChequebookName FROM Chequebooks WHERE AccountID = @AccountID ORDER BY ChequebookName", conn);
                // SelectedValue is the AccountID through ValueMember, so the list only ever holds
                // the chosen account's chequebooks.
                cmd.Parameters.AddWithValue("@AccountID", cmbAccount.SelectedValue);
                new SqlCeDataAdapter(cmd).Fill(dt);
            }
            lstChequebooks.DataSource = dt;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            // Checks run in order — account, then name, then duplicate — and the first failure
            // shows its message and stops.
            if (cmbAccount.SelectedIndex < 0)
            {
                MessageBox.Show("Please select an account.", "Select Account", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (name == "")
            {
                MessageBox.Show("Please Enter the Chequebook Name.", "Enter Chequebook", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // FindStringExact ignores case and looks only at the listed names, so "Main" blocks
            // "main" for this account but not for others.
            if (lstChequebooks.FindStringExact(name) >= 0)
            {
                MessageBox.Show("This account already has a chequebook named " + name + ".", "Chequebook Exists", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("INSERT INTO Chequebooks (AccountID, ChequebookName) VALUES (@AccountID, @ChequebookName)", conn);
                cmd.Parameters.AddWithValue("@AccountID", cmbAccount.SelectedValue);
                cmd.Parameters.AddWithValue("@ChequebookName", name);
                cmd.ExecuteNonQuery();
            }
            txtName.Text = "";
            // Reloads through the selection handler; that handler does not use sender or e.
            cmbAccount_SelectedIndexChanged(sender, e);
        }

        /// <summary>Removes the chosen chequebook with its unused cheque numbers.</summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstChequebooks.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a chequebook.", "Remove Chequebook", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                // GeneratedCheques go first, so no rows are left holding the removed ChequebookID;
                // each command gets its own parameter.
                foreach (string sql in new[] { "DELETE FROM GeneratedCheques WHERE ChequebookID = @ChequebookID", "DELETE FROM Chequebooks WHERE ChequebookID = @ChequebookID" })
                {
                    SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@ChequebookID", lstChequebooks.SelectedValue);
                    cmd.ExecuteNonQuery();
                }
            }
            // Rebuilds the list from the database, so the removed chequebook disappears.
            cmbAccount_SelectedIndexChanged(sender, e);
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
        /// lstChequebooks has no event handler; its ChequebookID value is only read when Remove is
        /// pressed.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAccount = new System.Windows.Forms.Label();
            this.cmbAccount = new System.Windows.Forms.ComboBox();
            this.lstChequebooks = new System.Windows.Forms.ListBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblAccount
            //
            this.lblAccount.Location = new System.Drawing.Point(12, 15);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(100, 20);
            this.lblAccount.TabIndex = 0;
            this.lblAccount.Text = "Account:";
            //
            // cmbAccount
            //
            this.cmbAccount.DisplayMember = "Account";
            this.cmbAccount.ValueMember = "AccountID";
            this.cmbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccount.Location = new System.Drawing.Point(118, 12);
            this.cmbAccount.Name = "cmbAccount";
            this.cmbAccount.Size = new System.Drawing.Size(300, 21);
            this.cmbAccount.TabIndex = 1;
            this.cmbAccount.SelectedIndexChanged += new System.EventHandler(this.cmbAccount_SelectedIndexChanged);
            //
            // lstChequebooks
            //
            this.lstChequebooks.DisplayMember = "ChequebookName";
            this.lstChequebooks.ValueMember = "ChequebookID";
            this.lstChequebooks.Location = new System.Drawing.Point(118, 42);
            this.lstChequebooks.Name = "lstChequebooks";
            this.lstChequebooks.Size = new System.Drawing.Size(300, 108);
            this.lstChequebooks.TabIndex = 2;
            //
            // lblName
            //
            this.lblName.Location = new System.Drawing.Point(12, 165);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 20);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "Chequebook:";
            //
            // txtName
            //
            this.txtName.Location = new System.Drawing.Point(118, 162);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.txtName.TabIndex = 4;
            //
            // btnAdd
            //
            this.btnAdd.Location = new System.Drawing.Point(118, 192);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(145, 28);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add Chequebook";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            //
            // btnRemove
            //
            this.btnRemove.Location = new System.Drawing.Point(273, 192);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(145, 28);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "Remove Chequebook";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(328, 237);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // ChequeBookSetupForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(434, 277);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.cmbAccount);
            this.Controls.Add(this.lstChequebooks);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChequeBookSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chequebook Setup";
            this.Load += new System.EventHandler(this.ChequeBookSetupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
