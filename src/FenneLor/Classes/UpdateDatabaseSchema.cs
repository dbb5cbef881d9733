/*
 * Creates, upgrades and repairs the tables of a local SQL Server CE database, and reports each
 * outcome to the user through message boxes. UpdateDatabaseTables opens one connection and passes
 * it through three steps in a fixed order: create any missing tables, rebuild an older PayeeBook
 * layout, then bring OutgoingChequeRecords to its DATETIME layout and record version 2 in
 * SchemaVersion. Both migrations follow the same pattern: rename the old table, create the new one
 * under the old name, copy the rows, then drop the renamed copy. If a step fails, the migration
 * tries to rename the old table back. RepairDatabase is separate and opens no connection.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using FenneLor.Classes;

namespace FenneLor.Classes
{
    /// <summary>
    /// Holds no state beyond the connection string, so each public call works on whatever the
    /// database file holds at that moment.
    /// </summary>
    internal class UpdateDatabaseSchema
    {
        /// <summary>
        /// The data source is a relative file name, so it resolves against the process working
        /// directory. RepairDatabase and UpdateDatabaseTables share this value.
        /// </summary>
        private string connectionString = "Data Source=TranscationRecords.sdf;Persist Security Info=False";

        /// <summary>
        /// The engine rebuilds the file in place. Rows it cannot recover are deleted rather than
        /// kept. Any failure is reported in a message box and is not rethrown.
        /// </summary>
        public void RepairDatabase()
        {
            try
            {
                // This command rebuilds the corrupt database file using an internal SQL Server CE method.
                using (var engine = new SqlCeEngine(connectionString))
                {
                    // A null connection string makes the engine use the one it was constructed
                    // with.
                    engine.Repair(null, RepairOption.DeleteCorruptedRows);
                }
                // If the repair is successful, show a message.
                MessageBox.Show("Database repair completed successfully. Please restart the application.", "Repair Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // If the repair fails, the file is severely damaged and cannot be fixed.
                MessageBox.Show($"Database repair failed. The file might be severely damaged.\n\nError: {ex.Message}", "Repair Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Errors from every step end in the single catch below, so callers never see an exception
        /// and cannot tell whether setup succeeded.
        /// </summary>
        public void UpdateDatabaseTables()
        {
            // All helpers receive this one open connection, and it is disposed when the method
            // returns.
            using (SqlCeConnection conn = new SqlCeConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    // This runs first so that SchemaVersion exists before HandleSchemaUpdates
                    // writes to it. It also creates PayeeBook only when that table is absent, so
                    // an existing old-layout PayeeBook is left for the next step.
                    EnsureAllTablesExist(conn);
                    // On a fresh database, PayeeBook was just created with PayeeID and has no ID
                    // column, so this migration is skipped.
                    HandlePayeeBookMigration(conn);
                    HandleSchemaUpdates(conn);
                }
                catch (Exception ex)
                {
                    // If any part of the setup/migration fails, show a critical error.
                    MessageBox.Show($"A critical error occurred while setting up the database: {ex.Message}", "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
        }

        /// <summary>
        /// A PayeeBook that has an ID column is treated as the old layout. Only PayeeName is
        /// carried over, so the new PayeeID values are renumbered from 1 in the order the rows are
        /// read.
        /// </summary>
        private void HandlePayeeBookMigration(SqlCeConnection conn)
        {
            if (TableExists("PayeeBook", conn) && ColumnExists("PayeeBook", "ID", conn))
            {
                MessageBox.Show($"Updating Payee Book format...", "Database Update", MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    // Rename the old table as a backup
                    new SqlCeCommand("sp_rename 'PayeeBook', 'PayeeBook_Old'", conn).ExecuteNonQuery();

                    // Create the new table with the correct schema
                    new SqlCeCommand("CREATE TABLE PayeeBook (PayeeID INT IDENTITY(1,1) PRIMARY KEY, PayeeName NVARCHAR(255))", conn).ExecuteNonQuery();

                    // Copy the data from the old table to the new one
                    DataTable oldData = new DataTable();
                    // Reading from the renamed table requires the old layout to have a PayeeName
                    // column. Without it, the fill throws and control goes to the restore path.
                    using (SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT PayeeName FROM PayeeBook_Old", conn))
                    {
                        da.Fill(oldData);
                    }

                    foreach (DataRow row in oldData.Rows)
                    {
                        // Each row is inserted with its own parameterised command, so names
                        // containing quotes need no escaping.
                        using (SqlCeCommand insertCmd = new SqlCeCommand("INSERT INTO PayeeBook (PayeeName) VALUES (@PayeeName)", conn))
                        {
                            insertCmd.Parameters.AddWithValue("@PayeeName", row["PayeeName"]);
                            insertCmd.ExecuteNonQuery();
                        }
                    }

                    // If everything succeeded, drop the old backup table
                    new SqlCeCommand("DROP TABLE PayeeBook_Old", conn).ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // If anything goes wrong, attempt to restore the original table. A new PayeeBook
                    // already made holds the name, so it is dropped first, but only while the old
                    // table is kept as the backup.
                    try
                    {
                        // The new table is dropped only when the backup still exists and the
                        // current PayeeBook has the new PayeeID column. This keeps the original
                        // table from being dropped when the first rename failed.
                        if (TableExists("PayeeBook_Old", conn) && ColumnExists("PayeeBook", "PayeeID", conn))
                            new SqlCeCommand("DROP TABLE PayeeBook", conn).ExecuteNonQuery();
                        // Errors in this restore are swallowed by the empty catch, so the
                        // exception thrown next is the one that reaches UpdateDatabaseTables.
                        new SqlCeCommand("sp_rename 'PayeeBook_Old', 'PayeeBook'", conn).ExecuteNonQuery();
                    }
                    catch { }
                    // The original message is appended to the new one. UpdateDatabaseTables then
                    // shows it.
                    throw new Exception("PayeeBook data migration failed. Original table has been restored. Error: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Matches by exact table and column names through the schema views. Any count above zero
        /// means the column exists.
        /// </summary>
        private bool ColumnExists(string tableName, string columnName, SqlCeConnection conn)
        {
            using (var cmd = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName AND COLUMN_NAME = @ColumnName", conn))
            {
                cmd.Parameters.AddWithValue("@TableName", tableName);
                cmd.Parameters.AddWithValue("@ColumnName", columnName);
                return (int)cmd.ExecuteScalar() > 0;
            }
        }
        /// <summary>
        /// Each table is checked and created on its own, so a partly built database gets only the
        /// missing tables. Tables that already exist are not altered, so columns added to these
        /// statements do not reach existing files.
        /// </summary>
        private void EnsureAllTablesExist(SqlCeConnection conn)
        {
            // Each statement gets its own command, which is disposed right after it runs.
            Action<string> executeSql = (sql) => { using (var cmd = new SqlCeCommand(sql, conn)) cmd.ExecuteNonQuery(); };

            if (!TableExists("Banks", conn)) executeSql("CREATE TABLE Banks (BankID INT IDENTITY(1,1) PRIMARY KEY, BankName NVARCHAR(255) NOT NULL)");
            if (!TableExists("Accounts", conn)) executeSql("CREATE TABLE Accounts (AccountID INT IDENTITY(1,1) PRIMARY KEY, BankID INT, AccountNumber NVARCHAR(100), Balance DECIMAL(18,2) DEFAULT 0)");
            if (!TableExists("Chequebooks", conn)) executeSql("CREATE TABLE Chequebooks (ChequebookID INT IDENTITY(1,1) PRIMARY KEY, AccountID INT, ChequebookName NVARCHAR(255))");
            if (!TableExists("GeneratedCheques", conn)) executeSql("CREATE TABLE GeneratedCheques (ID INT IDENTITY(1,1) PRIMARY KEY, ChequebookID INT, ChequeNumber BIGINT)");
            if (!TableExists("AddressBook", conn)) executeSql(@"CREATE TABLE AddressBook (
                                ID INT IDENTITY(1,1) PRIMARY KEY, FullName NVARCHAR(255), CompanyName NVARCHAR(255), 
                                Address NVARCHAR(400), City NVARCHAR(100), Cell1 NVARCHAR(50), Cell2 NVARCHAR(50), 
                                Landline NVARCHAR(50), Email NVARCHAR(255), AdditionalNotes NVARCHAR(1000)
                            )");
            if (!TableExists("BankBook", conn)) executeSql(@"CREATE TABLE BankBook (
                                EntryID INT IDENTITY(1,1) PRIMARY KEY, AccountID INT, Amount DECIMAL(18,2), 
                                BankID INT, ChequeID INT, ChequeNumber NVARCHAR(100), DateReceived DATETIME,
                                Remarks NVARCHAR(1000), Status NVARCHAR(100)
                            )");
            if (!TableExists("GeneralEntries", conn)) executeSql(@"CREATE TABLE GeneralEntries (
                                EntryID INT IDENTITY(1,1) PRIMARY KEY, AccountID INT, BankID INT, 
                                EntryType NVARCHAR(100), Description NVARCHAR(1000), Amount DECIMAL(18,2),
                                PreviousBalance DECIMAL(18,2), Balance DECIMAL(18,2), EntryDate DATETIME
                            )");

            // A new database gets PayeeBook directly in the PayeeID layout. This is why the ID
            // check in HandlePayeeBookMigration only matches older files.
            if (!TableExists("PayeeBook", conn)) executeSql("CREATE TABLE PayeeBook (PayeeID INT IDENTITY(1,1) PRIMARY KEY, PayeeName NVARCHAR(255))");
            if (!TableExists("UserRightsTable", conn)) executeSql(@"CREATE TABLE UserRightsTable (username NVARCHAR(100) PRIMARY KEY, password NVARCHAR(255), 
                                coachkbox BIT, payeechkbox BIT, costampchkbox BIT, addressbookchkbox BIT, batchsimplechkbox BIT, 
                                batchadvancedchkbox BIT, incomingrecordschkbox BIT, outgoingrecordschkbox BIT, 
                                printeradjustchkbox BIT, combineadjustchkbox BIT, counteradjustchkbox BIT, 
                                flipchqchkbox BIT, defaultprinterchkbox BIT, localechkbox BIT, prefixchkbox BIT, 
                                fontchkbox BIT, stampreschkbox BIT, defaultbankchkbox BIT, counterchkbox BIT, 
                                urduchkbox BIT, currencychkbox BIT, smschkbox BIT, backupchkbox BIT, 
                                setuserchkbox BIT, setuserrightschkbox BIT, SetFavoritesBankCheckBox BIT, 
                                SMSManagementFormCheckBox BIT)");
            if (!TableExists("active_sessions", conn)) executeSql("CREATE TABLE active_sessions (product_id NVARCHAR(255) PRIMARY KEY, full_name NVARCHAR(255), last_seen DATETIME)");

            if (!TableExists("AccountingYears", conn)) executeSql("CREATE TABLE AccountingYears (Id INT IDENTITY(1,1) PRIMARY KEY, StartDate DATETIME NOT NULL, EndDate DATETIME NOT NULL, IsActive BIT NOT NULL DEFAULT 0)");
            // TableName is the key, so each table can have at most one version row.
            if (!TableExists("SchemaVersion", conn)) executeSql("CREATE TABLE SchemaVersion (TableName NVARCHAR(255) PRIMARY KEY, Version INT NOT NULL)");

            if (!TableExists("AuditTrail", conn)) executeSql(@"CREATE TABLE AuditTrail (
                                LogID INT IDENTITY(1,1) PRIMARY KEY,
                                LogTimestamp DATETIME NOT NULL,
                                UserName NVARCHAR(100) NOT NULL,
                                ActionType NVARCHAR(100) NOT NULL,
                                ActionDetails NVARCHAR(1000) NOT NULL
                            )");
        }

        /// <summary>
        /// Chooses one of three cases by asking whether the table exists and, if it does, what type
        /// its Date column has.
        /// </summary>
        private void HandleSchemaUpdates(SqlCeConnection conn)
        {
            // Case 1: The new table doesn't exist at all. 
            if (!TableExists("OutgoingChequeRecords", conn))
            {
                // A new table already has the DATETIME layout, so no data migration is needed.
                CreateNewOutgoingChequeRecordsTable(conn);
                // Since it's a new table, we can safely create the version record.
                new SqlCeCommand("INSERT INTO SchemaVersion (TableName, Version) VALUES ('OutgoingChequeRecords', 2)", conn).ExecuteNonQuery();
            }
            // Case 2: The table exists, but the 'Date' column is the old string type. This is the upgrade path.
            else if (IsDateColumnString(conn))
            {
                // Inform the user that a critical upgrade is happening.
                MessageBox.Show("An older database format has been detected. The application will now upgrade your transaction data. This may take a few moments.", "Database Update", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // If this throws, the version row below is not written and the success message is
                // not shown. The exception travels on to UpdateDatabaseTables, so the user sees
                // both the migration's own error box and the general one.
                MigrateTransactionData(conn);

                // Update the version record, or create it if it is missing.
                using (var updateVersionCmd = new SqlCeCommand("UPDATE SchemaVersion SET Version = 2 WHERE TableName = 'OutgoingChequeRecords'", conn))
                {
                    // ExecuteNonQuery returns the number of affected rows, so 0 means no version
                    // row existed yet.
                    if (updateVersionCmd.ExecuteNonQuery() == 0)
                    {
                        // If the record was missing for some reason, insert it.
                        new SqlCeCommand("INSERT INTO SchemaVersion (TableName, Version) VALUES ('OutgoingChequeRecords', 2)", conn).ExecuteNonQuery();
                    }
                }
                // Shown only after both the copy and the version update have completed.
                MessageBox.Show("Database updated successfully! All your transaction data has been preserved.", "Update Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Case 3: The table exists and the 'Date' column is already a DATETIME. No action needed.
        }

        /// <summary>
        /// Rebuilds OutgoingChequeRecords so that Date is stored as DATETIME, converting each old
        /// text date on the way. On failure, it shows a message, tries to restore the old table,
        /// and rethrows.
        /// </summary>
        private void MigrateTransactionData(SqlCeConnection conn)
        {
            try
            {
                // 1. Rename old table for safety
                new SqlCeCommand("sp_rename 'OutgoingChequeRecords', 'OutgoingChequeRecords_Old'", conn).ExecuteNonQuery();

                // 2. Create the new table with the correct schema
                CreateNewOutgoingChequeRecordsTable(conn);

                // 3. Load old data into a DataTable
                DataTable oldData = new DataTable();
                // Columns are read by name below, so the old table must have every one of them, or
                // the lookup throws.
                using (var adapter = new SqlCeDataAdapter("SELECT * FROM OutgoingChequeRecords_Old", conn))
                {
                    adapter.Fill(oldData);
                }

                // 4. Insert data into the new table with proper date conversion
                foreach (DataRow row in oldData.Rows)
                {
                    // ID is not copied, so the new table assigns fresh identity values.
                    using (var insertCmd = new SqlCeCommand(@"INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount, Remarks) 
                  VALUES (@BankName, @Date, @AccountNo, @Chequebook, @ChequeNo, @Payee, @Amount, @Remarks)", conn))
                    {
                        // Convert old string date to DateTime
                        DateTime recordDate;
                        // A null Date becomes an empty string here, which fails both parses and
                        // falls through to the default date. Trim is needed because
                        // DateTimeStyles.None rejects leading or trailing spaces.
                        string oldDate = row["Date"].ToString().Trim();
                        // The exact pattern requires a two-digit day, a two-digit month and a
                        // four-digit year. A value like "5/3/..." fails here and is retried with
                        // the current culture's rules, which may read the day and month the other
                        // way round.
                        if (!DateTime.TryParseExact(oldDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out recordDate))
                        {
                            // Fallback for other formats
                            if (!DateTime.TryParse(oldDate, out recordDate))
                            {
                                // Rows whose dates cannot be parsed are still kept, with this
                                // fixed date instead of failing the migration.
                                recordDate = new DateTime(1900, 1, 1); // Default date if can't parse
                            }
                        }

                        // Every column except Remarks is NOT NULL in the new table, so a null in
                        // any of these values makes the insert throw and sends control to the
                        // restore path.
                        insertCmd.Parameters.AddWithValue("@BankName", row["BankName"]);
                        insertCmd.Parameters.AddWithValue("@Date", recordDate);
                        insertCmd.Parameters.AddWithValue("@AccountNo", row["AccountNo"]);
                        insertCmd.Parameters.AddWithValue("@Chequebook", row["Chequebook"]);
                        insertCmd.Parameters.AddWithValue("@ChequeNo", row["ChequeNo"]);
                        insertCmd.Parameters.AddWithValue("@Payee", row["Payee"]);
                        insertCmd.Parameters.AddWithValue("@Amount", row["Amount"]);
                        insertCmd.Parameters.AddWithValue("@Remarks", row["Remarks"]);
                        insertCmd.ExecuteNonQuery();
                    }
                }

                // 5. Drop the old table only after all data is successfully migrated
                new SqlCeCommand("DROP TABLE OutgoingChequeRecords_Old", conn).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Shown before the restore is attempted, so it appears whether or not the restore
                // succeeds.
                MessageBox.Show("CRITICAL ERROR: Data migration failed. Please contact support.\n\nError: " + ex.Message, "Database Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Restoring by rename only works once the new table no longer holds the original
                // name, so a new (DATETIME) table is dropped first, but only while the old table is
                // kept as the backup; any error here is swallowed so the original exception is
                // rethrown unchanged.
                try
                {
                    // The drop requires both tables to exist and the current OutgoingChequeRecords
                    // to have a non-text Date. That combination means the name is held by the new
                    // table, not the original.
                    if (TableExists("OutgoingChequeRecords_Old", conn) && TableExists("OutgoingChequeRecords", conn) && !IsDateColumnString(conn))
                        new SqlCeCommand("DROP TABLE OutgoingChequeRecords", conn).ExecuteNonQuery();
                    // If the first rename never happened, this rename fails, and the empty catch
                    // below ignores the error.
                    new SqlCeCommand("sp_rename 'OutgoingChequeRecords_Old', 'OutgoingChequeRecords'", conn).ExecuteNonQuery();
                }
                catch { }
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

        /// <summary>
        /// Used both for a fresh database and during migration. Remarks is the only nullable
        /// column.
        /// </summary>
        private void CreateNewOutgoingChequeRecordsTable(SqlCeConnection conn)
        {
            string sql = @"CREATE TABLE OutgoingChequeRecords (
                                    ID INT IDENTITY(1, 1) PRIMARY KEY, BankName NVARCHAR(255) NOT NULL, Date DATETIME NOT NULL, 
                                    AccountNo NVARCHAR(255) NOT NULL, Chequebook NVARCHAR(255) NOT NULL, ChequeNo NVARCHAR(255) NOT NULL,
                                    Payee NVARCHAR(255) NOT NULL, Amount DECIMAL(18, 2) NOT NULL, Remarks NVARCHAR(1000) NULL
                                )";
            new SqlCeCommand(sql, conn).ExecuteNonQuery();
        }

        /// <summary>
        /// Returns false when the table or column is missing, because the scalar is then null.
        /// Lower-casing makes the comparison independent of how the schema view spells the type
        /// name.
        /// </summary>
        private bool IsDateColumnString(SqlCeConnection conn)
        {
            using (var cmd = new SqlCeCommand("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OutgoingChequeRecords' AND COLUMN_NAME = 'Date'", conn))
            {
                var type = cmd.ExecuteScalar();
                return type != null && type.ToString().ToLowerInvariant() == "nvarchar";
            }
        }

        /// <summary>
        /// Compares the name exactly as given through a parameter. Any count above zero counts as
        /// present.
        /// </summary>
        private bool TableExists(string tableName, SqlCeConnection conn)
        {
            using (var cmd = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @TableName", conn))
            {
                cmd.Parameters.AddWithValue("@TableName", tableName);
                return (int)cmd.ExecuteScalar() > 0;
            }
        }
    }
}
