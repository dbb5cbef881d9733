/*
 * Runs a two-step confirmation dialog that empties the application's SQL Server Compact database,
 * then calls the schema setup and the migrator. The reset button stays disabled until the text box
 * holds exactly HARD RESET, ignoring surrounding spaces. The click handler checks that text again
 * and asks a Yes/No question that defaults to No. It then deletes rows table by table on one
 * connection, removes every user except admin and overwrites admin's password.
 * DatabaseSchemaSetup.EnsureSchemaReady and DatabaseMigrator.RunAll then run in that order. Any
 * exception outside the per-table catches is shown in an error box and leaves the dialog open.
 */
using System;
using System.Windows.Forms;
using FenneLor.Database;

namespace FenneLor.Help
{
    /// <summary>
    /// Developer-only Hard Reset tool.
    /// Deletes ALL user data from every database table:
    ///   - GeneratedCheques, OutgoingChequeRecords, Accounts, Banks, Chequebooks
    ///   - AddressBook, PayeeBook, BankBook, GeneralEntries
    ///   - AuditTrail, AccountingYears, UserRightsTable (except admin), active_sessions
    ///   - DbMigrationLog, SchemaVersion
    /// After confirmation, the database schema is rebuilt and migrations re-run.
    /// </summary>
    public class DeveloperResetForm : Form
    {
        private Label lblWarning;
        private TextBox txtConfirm;
        private Button btnReset;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public DeveloperResetForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form first loads. It replaces the designer's placeholder text and only
        /// then attaches the TextChanged handler, so typing is what enables the button.
        /// </summary>
        private void DeveloperResetForm_Load(object sender, EventArgs e)
        {
            lblWarning.Text = "⚠ DEVELOPER TOOL — HARD DATABASE RESET ⚠\n\n"
                + "This will permanently delete ALL data:\n"
                + "• All cheque records (OutgoingChequeRecords)\n"
                + "• All bank accounts and chequebooks\n"
                + "• All address book entries\n"
                + "• All payee list entries\n"
                + "• All bank book entries\n"
                + "• All general entries\n"
                + "• All audit trail logs\n"
                + "• All accounting years\n"
                + "• All user accounts (except admin)\n\n"
                + "Type HARD RESET below to confirm:";
            lblWarning.ForeColor = System.Drawing.Color.DarkRed;
            btnReset.Enabled = false;
            txtConfirm.TextChanged += TxtConfirm_TextChanged;
        }

        private void TxtConfirm_TextChanged(object sender, EventArgs e)
        {
            // The == comparison is case-sensitive and ordinal, and Trim strips only leading and
            // trailing whitespace. So "  HARD RESET " enables the button, but "hard reset" or
            // "HARD  RESET" does not.
            btnReset.Enabled = (txtConfirm.Text.Trim() == "HARD RESET");
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // The text is checked again here, because this handler does not rely on the button's
            // Enabled state.
            if (txtConfirm.Text.Trim() != "HARD RESET")
            {
                MessageBox.Show("Confirmation text does not match.", "Cancelled",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Second confirmation
            var result = MessageBox.Show(
                "THIS IS YOUR LAST CHANCE TO CANCEL.\n\n"
                + "ALL data will be permanently deleted.\n"
                + "This action CANNOT be undone.\n\n"
                + "Are you absolutely sure?",
                "FINAL WARNING", MessageBoxButtons.YesNo,
                MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2);

            // Anything other than Yes ends here with nothing deleted, including closing the box.
            // No is the default button, so pressing Enter also cancels.
            if (result != DialogResult.Yes) return;

            try
            {
                // Sums the ExecuteNonQuery counts from the table deletes and the non-admin user
                // delete; the password update is not added. For example, tables holding 5, 0 and
                // 12 rows plus 2 removed users give 19.
                int deletedRows = 0;

                // One connection serves every statement, and no transaction is opened. Each
                // statement therefore takes effect on its own, and rows deleted before a later
                // failure stay deleted.
                using (var conn = new System.Data.SqlServerCe.SqlCeConnection(
                    DatabaseHelper.ConnectionString))
                {
                    conn.Open();

                    // Delete from all core tables that exist in the current schema
                    string[] tablesToDelete = new string[]
                    {
                        "GeneratedCheques",
                        "BankBook",
                        "GeneralEntries",
                        "Chequebooks",
                        "Accounts",
                        "Banks",
                        "OutgoingChequeRecords",
                        "AddressBook",
                        "PayeeBook",
                        "AuditTrail",
                        "AccountingYears",
                        "active_sessions",
                        "DbMigrationLog",
                        "SchemaVersion"
                    };

                    // Tables are emptied in array order, each delete in its own try. A
                    // SqlCeException from one table, whatever its cause, is swallowed, that table
                    // adds nothing to deletedRows, and the loop moves on.
                    foreach (string table in tablesToDelete)
                    {
                        try
                        {
                            // The table name is concatenated into the SQL inside brackets. Names
                            // come only from the fixed array above.
                            using (var cmd = new System.Data.SqlServerCe.SqlCeCommand(
                                "DELETE FROM [" + table + "]", conn))
                            {
                                deletedRows += cmd.ExecuteNonQuery();
                            }
                        }
                        catch (System.Data.SqlServerCe.SqlCeException)
                        {
                            // Table doesn't exist in this schema version — skip silently
                        }
                    }

                    // Special handling for users: preserve admin, delete everyone else
                    try
                    {
                        // Both user statements share one try, so if this delete throws, the admin
                        // password update is skipped as well.
                        using (var cmd = new System.Data.SqlServerCe.SqlCeCommand(
                            "DELETE FROM UserRightsTable WHERE username <> 'admin'", conn))
                        {
                            deletedRows += cmd.ExecuteNonQuery();
                        }

                        // Reset admin password to default 'admin'
                        using (var cmd = new System.Data.SqlServerCe.SqlCeCommand(
                            "UPDATE UserRightsTable SET password = 'admin' WHERE username = 'admin'", conn))
                        {
                            // The affected-row count is ignored. If no admin row exists, nothing
                            // is updated and no admin row is created here.
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (System.Data.SqlServerCe.SqlCeException)
                    {
                        // UserRightsTable may not exist — skip
                    }
                }

                // Rebuild schema as if first install
                var schemaSetup = new DatabaseSchemaSetup();
                // Runs after the using block has closed the connection above. An exception from
                // either call goes to the outer catch, which skips the completion message and
                // leaves the form open.
                schemaSetup.EnsureSchemaReady();
                DatabaseMigrator.RunAll();

                MessageBox.Show(
                    "Hard Reset Complete.\n\n"
                    + string.Format("• {0} total rows deleted across all tables\n", deletedRows)
                    + "• Admin account preserved (password reset to 'admin')\n"
                    + "• Database schema intact\n\n"
                    + "Please restart the application.",
                    "Reset Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The form is closed only on the success path; failures keep it open so the error
                // can be read.
                this.Close();
            }
            catch (Exception ex)
            {
                // Shows only the top-level exception message. Deletes that already ran are not
                // undone.
                MessageBox.Show(
                    "Hard reset failed: " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a fixed-size dialog with no minimize or maximize box. AcceptButton is btnCancel,
        /// so pressing Enter in the text box triggers Cancel, not the reset.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblWarning = new System.Windows.Forms.Label();
            this.txtConfirm = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWarning
            // 
            this.lblWarning.Location = new System.Drawing.Point(20, 15);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(440, 280);
            this.lblWarning.TabIndex = 0;
            this.lblWarning.Text = "Loading...";
            // 
            // txtConfirm
            // 
            this.txtConfirm.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold);
            this.txtConfirm.Location = new System.Drawing.Point(20, 305);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.Size = new System.Drawing.Size(440, 26);
            this.txtConfirm.TabIndex = 1;
            this.txtConfirm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.DarkRed;
            this.btnReset.Enabled = false;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Location = new System.Drawing.Point(20, 345);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(215, 40);
            this.btnReset.TabIndex = 2;
            this.btnReset.Text = "HARD RESET";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnCancel.Location = new System.Drawing.Point(245, 345);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(215, 40);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // DeveloperResetForm
            // 
            this.AcceptButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 401);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.txtConfirm);
            this.Controls.Add(this.lblWarning);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeveloperResetForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Developer: Hard Reset Database";
            this.Load += new System.EventHandler(this.DeveloperResetForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
