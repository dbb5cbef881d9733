/*
 * Lists the AddressBook rows of TranscationRecords.sdf by FullName, copies the chosen row into
 * nine text boxes, and writes inserts, updates and deletes through one parameterized helper,
 * Execute. Columns and fields are parallel arrays: index i names both the column and the text box
 * it is read into and written from, so their orders must match. Each write opens its own
 * connection, binds only the parameters whose names occur in its SQL text, and then reloads the
 * list.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace FenneLor
{
    /// <summary>
    /// Address Book: adds, edits and deletes the entries of AddressBook. Choosing an entry in the
    /// list fills the fields; Add New stores the fields as a new entry, Save Changes over the
    /// chosen one.
    /// </summary>
    public class AddressBookForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        // AddressBook's columns, in the order of the text boxes in fields.
        private static readonly string[] Columns = { "FullName", "CompanyName", "Address", "City", "Cell1", "Cell2", "Landline", "Email", "AdditionalNotes" };
        /// <summary>
        /// Filled in the constructor in the same order as Columns; lstEntries_SelectedIndexChanged
        /// and Execute both index it with Columns' indexes.
        /// </summary>
        private TextBox[] fields;

        private ListBox lstEntries;
        private Label lblFullName;
        private TextBox txtFullName;
        private Label lblCompanyName;
        private TextBox txtCompanyName;
        private Label lblAddress;
        private TextBox txtAddress;
        private Label lblCity;
        private TextBox txtCity;
        private Label lblCell1;
        private TextBox txtCell1;
        private Label lblCell2;
        private TextBox txtCell2;
        private Label lblLandline;
        private TextBox txtLandline;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblNotes;
        private TextBox txtNotes;
        private Button btnAdd;
        private Button btnSave;
        private Button btnDelete;
        private Button btnClose;

        public AddressBookForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent: before it the text box fields are still null and
            // the array would hold nulls.
            fields = new[] { txtFullName, txtCompanyName, txtAddress, txtCity, txtCell1, txtCell2, txtLandline, txtEmail, txtNotes };
        }

        private void AddressBookForm_Load(object sender, EventArgs e)
        {
            LoadEntries();
        }

        private void LoadEntries()
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                // Fill opens and closes the closed connection itself; SELECT * also brings ID,
                // which the list uses as its ValueMember.
                new SqlCeDataAdapter("SELECT * FROM AddressBook ORDER BY FullName", conn).Fill(dt);
            }
            lstEntries.DataSource = dt;
            // Binding the table selects its first row, so the selection is cleared here to start
            // with blank fields and make Save and Delete ask for a choice.
            lstEntries.SelectedIndex = -1;
        }

        private void lstEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRowView row = lstEntries.SelectedItem as DataRowView;
            // With nothing chosen, row is null and every field is emptied; a DBNull cell also
            // gives "" through ToString.
            for (int i = 0; i < Columns.Length; i++)
                fields[i].Text = row == null ? "" : row[Columns[i]].ToString();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!FullNameEntered()) return;
            // Builds "INSERT INTO AddressBook (FullName, CompanyName, …) VALUES (@FullName,
            // @CompanyName, …)"; ID is not set here.
            Execute("INSERT INTO AddressBook (" + string.Join(", ", Columns) + ") VALUES (@" + string.Join(", @", Columns) + ")");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The selection is checked first, and the || stops there, so only one message is
            // shown.
            if (!EntrySelected() || !FullNameEntered()) return;
            // Gives "UPDATE AddressBook SET FullName = @FullName, CompanyName = @CompanyName, …
            // WHERE ID = @ID".
            Execute("UPDATE AddressBook SET " + string.Join(", ", Array.ConvertAll(Columns, c => c + " = @" + c)) + " WHERE ID = @ID");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!EntrySelected()) return;
            Execute("DELETE FROM AddressBook WHERE ID = @ID");
        }

        private bool EntrySelected()
        {
            if (lstEntries.SelectedIndex >= 0) return true;
            MessageBox.Show("Please select an entry.", "Select Entry", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        private bool FullNameEntered()
        {
            // A name of only spaces counts as empty.
            if (txtFullName.Text.Trim() != "") return true;
            MessageBox.Show("Please Enter the Full Name.", "Enter Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>Runs one change with the fields and the chosen entry's ID as parameters, then reloads the list.</summary>
        private void Execute(string sql)
        {
            using (SqlCeConnection conn = new SqlCeConnection("Data Source=TranscationRecords.sdf;Persist Security Info=False"))
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                for (int i = 0; i < Columns.Length; i++)
                {
                    // The substring test decides which columns get bound, so the DELETE gets none;
                    // a new column's name must not be the start of another's, or it would match
                    // that placeholder too.
                    if (sql.Contains("@" + Columns[i])) cmd.Parameters.AddWithValue("@" + Columns[i], fields[i].Text.Trim());
                }
                // SelectedValue is the chosen row's ID through ValueMember; the INSERT has no @ID,
                // so nothing is bound.
                if (sql.Contains("@ID")) cmd.Parameters.AddWithValue("@ID", lstEntries.SelectedValue);
                cmd.ExecuteNonQuery();
            }
            // Reloading clears the selection, so after any change the fields go blank.
            LoadEntries();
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
        /// DisplayMember FullName and ValueMember ID set here let Execute read the row's ID through
        /// SelectedValue.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstEntries = new System.Windows.Forms.ListBox();
            this.lblFullName = new System.Windows.Forms.Label();
            this.txtFullName = new System.Windows.Forms.TextBox();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.lblCell1 = new System.Windows.Forms.Label();
            this.txtCell1 = new System.Windows.Forms.TextBox();
            this.lblCell2 = new System.Windows.Forms.Label();
            this.txtCell2 = new System.Windows.Forms.TextBox();
            this.lblLandline = new System.Windows.Forms.Label();
            this.txtLandline = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lstEntries
            //
            this.lstEntries.DisplayMember = "FullName";
            this.lstEntries.ValueMember = "ID";
            this.lstEntries.Location = new System.Drawing.Point(12, 12);
            this.lstEntries.Name = "lstEntries";
            this.lstEntries.Size = new System.Drawing.Size(200, 329);
            this.lstEntries.TabIndex = 0;
            this.lstEntries.SelectedIndexChanged += new System.EventHandler(this.lstEntries_SelectedIndexChanged);
            //
            // lblFullName
            //
            this.lblFullName.Location = new System.Drawing.Point(224, 15);
            this.lblFullName.Name = "lblFullName";
            this.lblFullName.Size = new System.Drawing.Size(90, 20);
            this.lblFullName.TabIndex = 1;
            this.lblFullName.Text = "Full Name:";
            //
            // txtFullName
            //
            this.txtFullName.Location = new System.Drawing.Point(320, 12);
            this.txtFullName.Name = "txtFullName";
            this.txtFullName.Size = new System.Drawing.Size(300, 20);
            this.txtFullName.TabIndex = 2;
            //
            // lblCompanyName
            //
            this.lblCompanyName.Location = new System.Drawing.Point(224, 44);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(90, 20);
            this.lblCompanyName.TabIndex = 3;
            this.lblCompanyName.Text = "Company:";
            //
            // txtCompanyName
            //
            this.txtCompanyName.Location = new System.Drawing.Point(320, 41);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(300, 20);
            this.txtCompanyName.TabIndex = 4;
            //
            // lblAddress
            //
            this.lblAddress.Location = new System.Drawing.Point(224, 73);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(90, 20);
            this.lblAddress.TabIndex = 5;
            this.lblAddress.Text = "Address:";
            //
            // txtAddress
            //
            this.txtAddress.Location = new System.Drawing.Point(320, 70);
            this.txtAddress.Multiline = true;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(300, 49);
            this.txtAddress.TabIndex = 6;
            //
            // lblCity
            //
            this.lblCity.Location = new System.Drawing.Point(224, 131);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(90, 20);
            this.lblCity.TabIndex = 7;
            this.lblCity.Text = "City:";
            //
            // txtCity
            //
            this.txtCity.Location = new System.Drawing.Point(320, 128);
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(300, 20);
            this.txtCity.TabIndex = 8;
            //
            // lblCell1
            //
            this.lblCell1.Location = new System.Drawing.Point(224, 160);
            this.lblCell1.Name = "lblCell1";
            this.lblCell1.Size = new System.Drawing.Size(90, 20);
            this.lblCell1.TabIndex = 9;
            this.lblCell1.Text = "Cell 1:";
            //
            // txtCell1
            //
            this.txtCell1.Location = new System.Drawing.Point(320, 157);
            this.txtCell1.Name = "txtCell1";
            this.txtCell1.Size = new System.Drawing.Size(300, 20);
            this.txtCell1.TabIndex = 10;
            //
            // lblCell2
            //
            this.lblCell2.Location = new System.Drawing.Point(224, 189);
            this.lblCell2.Name = "lblCell2";
            this.lblCell2.Size = new System.Drawing.Size(90, 20);
            this.lblCell2.TabIndex = 11;
            this.lblCell2.Text = "Cell 2:";
            //
            // txtCell2
            //
            this.txtCell2.Location = new System.Drawing.Point(320, 186);
            this.txtCell2.Name = "txtCell2";
            this.txtCell2.Size = new System.Drawing.Size(300, 20);
            this.txtCell2.TabIndex = 12;
            //
            // lblLandline
            //
            this.lblLandline.Location = new System.Drawing.Point(224, 218);
            this.lblLandline.Name = "lblLandline";
            this.lblLandline.Size = new System.Drawing.Size(90, 20);
            this.lblLandline.TabIndex = 13;
            this.lblLandline.Text = "Landline:";
            //
            // txtLandline
            //
            this.txtLandline.Location = new System.Drawing.Point(320, 215);
            this.txtLandline.Name = "txtLandline";
            this.txtLandline.Size = new System.Drawing.Size(300, 20);
            this.txtLandline.TabIndex = 14;
            //
            // lblEmail
            //
            this.lblEmail.Location = new System.Drawing.Point(224, 247);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(90, 20);
            this.lblEmail.TabIndex = 15;
            this.lblEmail.Text = "Email:";
            //
            // txtEmail
            //
            this.txtEmail.Location = new System.Drawing.Point(320, 244);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(300, 20);
            this.txtEmail.TabIndex = 16;
            //
            // lblNotes
            //
            this.lblNotes.Location = new System.Drawing.Point(224, 276);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(90, 20);
            this.lblNotes.TabIndex = 17;
            this.lblNotes.Text = "Notes:";
            //
            // txtNotes
            //
            this.txtNotes.Location = new System.Drawing.Point(320, 273);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(300, 68);
            this.txtNotes.TabIndex = 18;
            //
            // btnAdd
            //
            this.btnAdd.Location = new System.Drawing.Point(12, 355);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(110, 28);
            this.btnAdd.TabIndex = 19;
            this.btnAdd.Text = "Add New";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            //
            // btnSave
            //
            this.btnSave.Location = new System.Drawing.Point(132, 355);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 28);
            this.btnSave.TabIndex = 20;
            this.btnSave.Text = "Save Changes";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnDelete
            //
            this.btnDelete.Location = new System.Drawing.Point(252, 355);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(110, 28);
            this.btnDelete.TabIndex = 21;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(530, 355);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 22;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // AddressBookForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(634, 395);
            this.Controls.Add(this.lstEntries);
            this.Controls.Add(this.lblFullName);
            this.Controls.Add(this.txtFullName);
            this.Controls.Add(this.lblCompanyName);
            this.Controls.Add(this.txtCompanyName);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.lblCell1);
            this.Controls.Add(this.txtCell1);
            this.Controls.Add(this.lblCell2);
            this.Controls.Add(this.txtCell2);
            this.Controls.Add(this.lblLandline);
            this.Controls.Add(this.txtLandline);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddressBookForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Address Book";
            this.Load += new System.EventHandler(this.AddressBookForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
