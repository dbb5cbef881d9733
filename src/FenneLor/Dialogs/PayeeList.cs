/*
 * Maintains the payee table and keeps the main window's payee box in step with it. Load and every
 * completed change call LoadPayeeListManually, which rebinds the list box to a fresh query and
 * clears the selection. The add, rename and delete buttons each pass their SQL to SavePayee, which
 * decides from the statement text whether a name is needed and from its flag whether a selected
 * payee is needed. After writing, SavePayee sets MainForm.function and calls
 * UpdateComboBoxWithPayeeData on MainForm.staticVar, so that instance must exist while this form
 * is open.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Payee list: adds, renames and deletes payees (PayeeBook). After each change it sets
    /// MainForm.function and refreshes MainForm's payee box.
    /// </summary>
    public class PayeeList : Form
    {
        private System.ComponentModel.IContainer components = null;

        private ListBox lstPayees;
        private Label lblPayee;
        private TextBox txtPayee;
        private Button btnAdd;
        private Button btnRename;
        private Button btnDelete;
        private Button btnClose;

        public PayeeList()
        {
            InitializeComponent();
        }

        private void PayeeList_Load(object sender, EventArgs e)
        {
            LoadPayeeListManually();
        }

        public void LoadPayeeListManually()
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                new SqlCeDataAdapter("SELECT PayeeID, PayeeName FROM PayeeBook ORDER BY PayeeName", conn).Fill(dt);
            }
            lstPayees.DataSource = dt;
            // Resetting to -1 after each rebind leaves no payee chosen, so rename and delete ask
            // for a fresh pick, and SelectedIndexChanged empties the name box.
            lstPayees.SelectedIndex = -1;
        }

        private void lstPayees_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the chosen payee's displayed name into the box so it can be edited and then
            // saved with Rename.
            txtPayee.Text = lstPayees.SelectedIndex < 0 ? "" : lstPayees.Text;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            SavePayee("INSERT INTO PayeeBook (PayeeName) VALUES (@PayeeName)", false);
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            SavePayee("UPDATE PayeeBook SET PayeeName = @PayeeName WHERE PayeeID = @PayeeID", true);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            SavePayee("DELETE FROM PayeeBook WHERE PayeeID = @PayeeID", true);
        }

        /// <summary>
        /// Runs one change on PayeeBook with the typed name and, where it needs one, the chosen
        /// payee; then reloads this list and MainForm's payee box.
        /// </summary>
        private void SavePayee(string sql, bool needsSelection)
        {
            if (needsSelection && lstPayees.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a payee.", "Select Payee", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A name is required only when the statement uses @PayeeName: add and rename need it,
            // delete does not.
            if (sql.Contains("@PayeeName") && txtPayee.Text.Trim() == "")
            {
                MessageBox.Show("Please Enter Payee Name.", "Enter Payee", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                // Parameters are added only for placeholders the statement has: delete passes just
                // @PayeeID, add just @PayeeName, rename both.
                if (sql.Contains("@PayeeName")) cmd.Parameters.AddWithValue("@PayeeName", txtPayee.Text.Trim());
                if (needsSelection) cmd.Parameters.AddWithValue("@PayeeID", lstPayees.SelectedValue);
                cmd.ExecuteNonQuery();
            }
            // The list is reloaded before MainForm is told, so both show the same rows.
            LoadPayeeListManually();
            MainForm.function = true;
            MainForm.staticVar.UpdateComboBoxWithPayeeData();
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

        private void InitializeComponent()
        {
            this.lstPayees = new System.Windows.Forms.ListBox();
            this.lblPayee = new System.Windows.Forms.Label();
            this.txtPayee = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lstPayees
            //
            this.lstPayees.DisplayMember = "PayeeName";
            this.lstPayees.ValueMember = "PayeeID";
            this.lstPayees.Location = new System.Drawing.Point(12, 12);
            this.lstPayees.Name = "lstPayees";
            this.lstPayees.Size = new System.Drawing.Size(406, 199);
            this.lstPayees.TabIndex = 0;
            this.lstPayees.SelectedIndexChanged += new System.EventHandler(this.lstPayees_SelectedIndexChanged);
            //
            // lblPayee
            //
            this.lblPayee.Location = new System.Drawing.Point(12, 226);
            this.lblPayee.Name = "lblPayee";
            this.lblPayee.Size = new System.Drawing.Size(80, 20);
            this.lblPayee.TabIndex = 1;
            this.lblPayee.Text = "Payee Name:";
            //
            // txtPayee
            //
            this.txtPayee.Location = new System.Drawing.Point(98, 223);
            this.txtPayee.Name = "txtPayee";
            this.txtPayee.Size = new System.Drawing.Size(320, 20);
            this.txtPayee.TabIndex = 2;
            //
            // btnAdd
            //
            this.btnAdd.Location = new System.Drawing.Point(12, 255);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(95, 28);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            //
            // btnRename
            //
            this.btnRename.Location = new System.Drawing.Point(116, 255);
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(95, 28);
            this.btnRename.TabIndex = 4;
            this.btnRename.Text = "Rename";
            this.btnRename.UseVisualStyleBackColor = true;
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
            //
            // btnDelete
            //
            this.btnDelete.Location = new System.Drawing.Point(220, 255);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(95, 28);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(324, 255);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(94, 28);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // PayeeList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(430, 295);
            this.Controls.Add(this.lstPayees);
            this.Controls.Add(this.lblPayee);
            this.Controls.Add(this.txtPayee);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PayeeList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Payee List";
            this.Load += new System.EventHandler(this.PayeeList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
