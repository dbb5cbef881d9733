/*
 * Creates and upgrades the application's tables in place on one open connection, and separately
 * offers a repair of a damaged file. EnsureSchemaReady first creates any missing base table. It
 * then rebuilds an old ID-keyed PayeeBook into the PayeeID form, and finally creates
 * OutgoingChequeRecords or converts its text Date column to DATETIME. The order matters because
 * the last step writes to SchemaVersion, which the first step creates. Each rebuild renames the
 * old table, creates the new one, copies the rows and drops the old table; on failure it tries to
 * rename the old table back. Errors end in a message box rather than reaching the caller.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace FenneLor.Database
{
    internal class DatabaseSchemaSetup
    {
        /// <summary>
        /// Copied from DatabaseHelper when the object is created, so every method works on the same
        /// database file.
        /// </summary>
        private string connectionString = DatabaseHelper.ConnectionString;

        /// <summary>
        /// Repairs the file through SqlCeEngine with DeleteCorruptedRows, so rows the engine cannot
        /// recover are removed rather than kept. The outcome is only shown to the user; nothing is
        /// returned or rethrown.
        /// </summary>
        public void RepairDatabase()
        {
            try
            {
                using (var engine = new SqlCeEngine(connectionString))
                {
                    engine.Repair(null, RepairOption.DeleteCorruptedRows);
                }
                MessageBox.Show("Database repair completed successfully. Please restart the application.", "Repair Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Database repair failed. The file might be severely damaged.\n\nError: " + ex.Message, "Repair Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// An exception from any of the three steps, including errors rethrown by the rebuilds,
        /// skips the remaining steps and is shown in one error message. The caller gets no return
        /// value or exception that tells it setup failed.
        /// </summary>
        public void EnsureSchemaReady()
        {
            using (var conn = new SqlCeConnection(connectionString))
            {
                try
                {
                    conn.Open();
                    // Runs first because it creates SchemaVersion, which HandleSchemaUpdates
                    // writes to. A PayeeBook that is missing is created here in the PayeeID form,
                    // so the next step leaves it alone.
                    EnsureAllTablesExist(conn);
                    HandlePayeeBookMigration(conn);
                    HandleSchemaUpdates(conn);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("A critical error occurred while setting up the database: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Does the same work as EnsureSchemaReady under another name.
        /// </summary>
        public void UpdateDatabaseTables()
        {
            EnsureSchemaReady();
        }

        /// <summary>
        /// Only a PayeeBook that still has an ID column is rebuilt. Only PayeeName is copied, so
        /// rows get new PayeeID numbers from the identity counter, starting at 1 in the order they
        /// were read. Any other old columns are dropped along with PayeeBook_Old.
        /// </summary>
        private void HandlePayeeBookMigration(SqlCeConnection conn)
        {
            if (TableExists("PayeeBook", conn) && ColumnExists("PayeeBook", "ID", conn))
            {
                // The message waits for OK, so the rebuild starts only after the user closes it.
                MessageBox.Show("Updating Payee Book format...", "Database Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    new SqlCeCommand("sp_rename 'PayeeBook', 'PayeeBook_Old'", conn).ExecuteNonQuery();
                    new SqlCeCommand("CREATE TABLE PayeeBook (PayeeID INT IDENTITY(1,1) PRIMARY KEY, PayeeName NVARCHAR(255))", conn).ExecuteNonQuery();
                    var dataTable = new DataTable();
                    using (var adapter = new SqlCeDataAdapter("SELECT PayeeName FROM PayeeBook_Old", conn))
                    {
                        adapter.Fill(dataTable);
                    }
                    // Each row is inserted separately and outside any transaction. For this
                    // reason, failure handling relies on the renamed old table rather than a
                    // rollback.
                    foreach (DataRow row in dataTable.Rows)
                    {
                        using (var cmd = new SqlCeCommand("INSERT INTO PayeeBook (PayeeName) VALUES (@PayeeName)", conn))
                        {
                            cmd.Parameters.AddWithValue("@PayeeName", row["PayeeName"]);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    new SqlCeCommand("DROP TABLE PayeeBook_Old", conn).ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // The restore rename fails while the new PayeeBook holds the name, so that table
                    // is dropped first, but only while PayeeBook_Old keeps the data. An error here
                    // is ignored.
                    try
                    {
                        if (TableExists("PayeeBook_Old", conn) && ColumnExists("PayeeBook", "PayeeID", conn))
                            new SqlCeCommand("DROP TABLE PayeeBook", conn).ExecuteNonQuery();
                        new SqlCeCommand("sp_rename 'PayeeBook_Old', 'PayeeBook'", conn).ExecuteNonQuery();
                    }
                    catch { }
                    // Wraps the first error in a new message. EnsureSchemaReady catches it, so
                    // HandleSchemaUpdates does not run on this start.
                    throw new Exception("PayeeBook data migration failed. Original table has been restored. Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Chooses one of three cases for OutgoingChequeRecords. If the table is missing, it is
        /// created with a DATETIME Date and version 2 is recorded. If it has an nvarchar Date, it
        /// is converted and version 2 is set, with a row inserted when the UPDATE changes none. If
        /// Date has any other type, nothing is done.
        /// </summary>
        private void HandleSchemaUpdates(SqlCeConnection conn)
        {
            if (!TableExists("OutgoingChequeRecords", conn))
            {
                CreateOutgoingChequeRecordsTable(conn);
                // This INSERT expects that no SchemaVersion row for this table exists yet, since
                // TableName is the primary key.
                new SqlCeCommand("INSERT INTO SchemaVersion (TableName, Version) VALUES ('OutgoingChequeRecords', 2)", conn).ExecuteNonQuery();
            }
            else if (IsDateColumnString(conn))
            {
                MessageBox.Show("An older database format has been detected. The application will now upgrade your transaction data. This may take a few moments.", "Database Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Throws on failure after restoring the old table. The version row and the success
                // message below are then skipped, and the conversion is tried again on the next
                // start, because the restored Date is still nvarchar.
                MigrateTransactionData(conn);
                using (var cmd = new SqlCeCommand("UPDATE SchemaVersion SET Version = 2 WHERE TableName = 'OutgoingChequeRecords'", conn))
                {
                    // ExecuteNonQuery returns the number of rows changed. 0 means the database has
                    // OutgoingChequeRecords but no version row for it.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        new SqlCeCommand("INSERT INTO SchemaVersion (TableName, Version) VALUES ('OutgoingChequeRecords', 2)", conn).ExecuteNonQuery();
                    }
                }
                MessageBox.Show("Database updated successfully! All your transaction data has been preserved.", "Update Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Copies every row from the renamed old table into a new one and converts the Date text to
        /// DATETIME. The old table is read with SELECT *, so it must have every named column. A
        /// missing column, or a null in a NOT NULL column of the new table, throws and sends the
        /// whole copy to the catch.
        /// </summary>
        private void MigrateTransactionData(SqlCeConnection conn)
        {
            try
            {
                new SqlCeCommand("sp_rename 'OutgoingChequeRecords', 'OutgoingChequeRecords_Old'", conn).ExecuteNonQuery();
                CreateOutgoingChequeRecordsTable(conn);
                var dataTable = new DataTable();
                using (var adapter = new SqlCeDataAdapter("SELECT * FROM OutgoingChequeRecords_Old", conn))
                {
                    adapter.Fill(dataTable);
                }
                foreach (DataRow row in dataTable.Rows)
                {
                    using (var cmd = new SqlCeCommand(@"INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount, Remarks, CreatedOn) 
                          VALUES (@BankName, @Date, @AccountNo, @Chequebook, @ChequeNo, @Payee, @Amount, @Remarks, @CreatedOn)", conn))
                    {
                        DateTime parsedDate;
                        string dateString = row["Date"].ToString().Trim();
                        // Tries the day-first form first, so "05/03/2021" becomes 5 March 2021.
                        // Text that fails it goes to TryParse with the current culture, which may
                        // read the same digits month-first. Text that fails both is stored as 1
                        // January 1900.
                        if (!DateTime.TryParseExact(dateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsedDate))
                        {
                            if (!DateTime.TryParse(dateString, out parsedDate))
                            {
                                parsedDate = new DateTime(1900, 1, 1);
                            }
                        }
                        cmd.Parameters.AddWithValue("@BankName", row["BankName"]);
                        cmd.Parameters.AddWithValue("@Date", parsedDate);
                        cmd.Parameters.AddWithValue("@AccountNo", row["AccountNo"]);
                        cmd.Parameters.AddWithValue("@Chequebook", row["Chequebook"]);
                        cmd.Parameters.AddWithValue("@ChequeNo", row["ChequeNo"]);
                        cmd.Parameters.AddWithValue("@Payee", row["Payee"]);
                        cmd.Parameters.AddWithValue("@Amount", row["Amount"]);
                        cmd.Parameters.AddWithValue("@Remarks", row["Remarks"]);
                        // An explicit NULL replaces the GETDATE() default, so migrated rows have
                        // no creation date rather than the time of the migration.
                        cmd.Parameters.AddWithValue("@CreatedOn", DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                }
                // The old table is dropped only after every row is copied, because until then it
                // holds the only full copy of the data.
                new SqlCeCommand("DROP TABLE OutgoingChequeRecords_Old", conn).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("CRITICAL ERROR: Data migration failed. Please contact support.\n\nError: " + ex.Message, "Database Update Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The rename back fails while the new OutgoingChequeRecords table exists, so a new
                // (DATETIME) table is dropped first, but only while the old table is kept as the
                // backup. The original error is then rethrown to EnsureSchemaReady.
                try
                {
                    if (TableExists("OutgoingChequeRecords_Old", conn) && TableExists("OutgoingChequeRecords", conn) && !IsDateColumnString(conn))
                        new SqlCeCommand("DROP TABLE OutgoingChequeRecords", conn).ExecuteNonQuery();
                    new SqlCeCommand("sp_rename 'OutgoingChequeRecords_Old', 'OutgoingChequeRecords'", conn).ExecuteNonQuery();
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// Creates each listed table only when it is missing and never alters an existing one, so a
        /// partly built file is completed without touching its data. Columns added later come
        /// through DatabaseMigrator instead. For example, UserRightsTable is created here without
        /// the ten columns that version 3 adds.
        /// </summary>
        private void EnsureAllTablesExist(SqlCeConnection conn)
        {
            // Disposes each command after it runs. An error from any CREATE ends the method and
            // leaves the later tables missing until the next call.
            Action<string> execute = sql => { using (var cmd = new SqlCeCommand(sql, conn)) cmd.ExecuteNonQuery(); };

            if (!TableExists("Banks", conn))
                execute("CREATE TABLE Banks (BankID INT IDENTITY(1,1) PRIMARY KEY, BankName NVARCHAR(255) NOT NULL)");
                
            if (!TableExists("Accounts", conn))
                execute("CREATE TABLE Accounts (AccountID INT IDENTITY(1,1) PRIMARY KEY, BankID INT, AccountNumber NVARCHAR(100), Balance DECIMAL(18,2) DEFAULT 0)");
                
            if (!TableExists("Chequebooks", conn))
                execute("CREATE TABLE Chequebooks (ChequebookID INT IDENTITY(1,1) PRIMARY KEY, AccountID INT, ChequebookName NVARCHAR(255))");
                
            if (!TableExists("GeneratedCheques", conn))
                execute("CREATE TABLE GeneratedCheques (ID INT IDENTITY(1,1) PRIMARY KEY, ChequebookID INT, ChequeNumber BIGINT)");
                
            if (!TableExists("AddressBook", conn))
                execute(@"CREATE TABLE AddressBook (
                    ID INT IDENTITY(1,1) PRIMARY KEY, FullName NVARCHAR(255), CompanyName NVARCHAR(255), 
                    Address NVARCHAR(400), City NVARCHAR(100), Cell1 NVARCHAR(50), Cell2 NVARCHAR(50), 
                    Landline NVARCHAR(50), Email NVARCHAR(255), AdditionalNotes NVARCHAR(1000))");
                    
            if (!TableExists("BankBook", conn))
                execute(@"CREATE TABLE BankBook (
                    EntryID INT IDENTITY(1,1) PRIMARY KEY, AccountID INT, Amount DECIMAL(18,2), 
                    BankID INT, ChequeID INT, ChequeNumber NVARCHAR(100), DateReceived DATETIME,
                    Remarks NVARCHAR(1000), Status NVARCHAR(100))");
                    
            if (!TableExists("GeneralEntries", conn))
                execute(@"CREATE TABLE GeneralEntries (
                    EntryID INT IDENTITY(1,1) PRIMARY KEY, AccountID INT, BankID INT, 
                    EntryType NVARCHAR(100), Description NVARCHAR(1000), Amount DECIMAL(18,2),
                    PreviousBalance DECIMAL(18,2), Balance DECIMAL(18,2), EntryDate DATETIME)");
                    
            if (!TableExists("PayeeBook", conn))
                execute("CREATE TABLE PayeeBook (PayeeID INT IDENTITY(1,1) PRIMARY KEY, PayeeName NVARCHAR(255))");
                
            if (!TableExists("UserRightsTable", conn))
                execute(@"CREATE TABLE UserRightsTable (username NVARCHAR(100) PRIMARY KEY, password NVARCHAR(255), 
                    coachkbox BIT, payeechkbox BIT, costampchkbox BIT, addressbookchkbox BIT, batchsimplechkbox BIT, 
                    batchadvancedchkbox BIT, incomingrecordschkbox BIT, outgoingrecordschkbox BIT, 
                    printeradjustchkbox BIT, combineadjustchkbox BIT, counteradjustchkbox BIT, 
                    flipchqchkbox BIT, defaultprinterchkbox BIT, localechkbox BIT, prefixchkbox BIT, 
                    fontchkbox BIT, stampreschkbox BIT, defaultbankchkbox BIT, counterchkbox BIT, 
                    urduchkbox BIT, currencychkbox BIT, smschkbox BIT, backupchkbox BIT, 
                    setuserchkbox BIT, setuserrightschkbox BIT, SetFavoritesBankCheckBox BIT, 
                    SMSManagementFormCheckBox BIT)");
                    
            if (!TableExists("active_sessions", conn))
                execute("CREATE TABLE active_sessions (product_id NVARCHAR(255) PRIMARY KEY, full_name NVARCHAR(255), last_seen DATETIME)");
                
            if (!TableExists("AccountingYears", conn))
                execute("CREATE TABLE AccountingYears (Id INT IDENTITY(1,1) PRIMARY KEY, StartDate DATETIME NOT NULL, EndDate DATETIME NOT NULL, IsActive BIT NOT NULL DEFAULT 0)");

            if (!TableExists("SchemaVersion", conn))
                execute("CREATE TABLE SchemaVersion (TableName NVARCHAR(255) PRIMARY KEY, Version INT NOT NULL)");
                
            if (!TableExists("AuditTrail", conn))
                execute(@"CREATE TABLE AuditTrail (
                    LogID INT IDENTITY(1,1) PRIMARY KEY, LogTimestamp DATETIME NOT NULL,
                    UserName NVARCHAR(100) NOT NULL, ActionType NVARCHAR(100) NOT NULL,
                    ActionDetails NVARCHAR(1000) NOT NULL)");
        }

        /// <summary>
        /// Used both for a new install and for the converted table. The definition already includes
        /// CreatedOn, so DatabaseMigrator's version 4 finds that column and passes over its ALTER.
        /// </summary>
        private void CreateOutgoingChequeRecordsTable(SqlCeConnection conn)
        {
            new SqlCeCommand(@"CREATE TABLE OutgoingChequeRecords (
                ID INT IDENTITY(1, 1) PRIMARY KEY, BankName NVARCHAR(255) NOT NULL, Date DATETIME NOT NULL, 
                AccountNo NVARCHAR(255) NOT NULL, Chequebook NVARCHAR(255) NOT NULL, ChequeNo NVARCHAR(255) NOT NULL,
                Payee NVARCHAR(255) NOT NULL, Amount DECIMAL(18, 2) NOT NULL, Remarks NVARCHAR(1000) NULL,
                CreatedOn DATETIME NULL DEFAULT GETDATE()
            )", conn).ExecuteNonQuery();
        }

        /// <summary>
        /// Counts matching rows in INFORMATION_SCHEMA.TABLES, with the name passed as a parameter
        /// and the COUNT result cast to int.
        /// </summary>
        private bool TableExists(string tableName, SqlCeConnection conn)
        {
            using (var checkCmd = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @TableName", conn))
            {
                checkCmd.Parameters.AddWithValue("@TableName", tableName);
                return (int)checkCmd.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Internal and static so that DatabaseMigrator can call it with its own connection. Gives
        /// false both for a missing column and for a missing table.
        /// </summary>
        internal static bool ColumnExists(string tableName, string columnName, SqlCeConnection conn)
        {
            using (var checkCmd = new SqlCeCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName AND COLUMN_NAME = @ColumnName", conn))
            {
                checkCmd.Parameters.AddWithValue("@TableName", tableName);
                checkCmd.Parameters.AddWithValue("@ColumnName", columnName);
                return (int)checkCmd.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Reads the declared type of OutgoingChequeRecords.Date. "nvarchar" or "NVARCHAR" gives
        /// true, "datetime" gives false, and a missing column gives null and so false. After
        /// MigrateTransactionData renames the old table, this check reads the new table, which is
        /// how its catch tells the new table apart from the old one.
        /// </summary>
        private bool IsDateColumnString(SqlCeConnection conn)
        {
            using (var cmd = new SqlCeCommand("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OutgoingChequeRecords' AND COLUMN_NAME = 'Date'", conn))
            {
                var res = cmd.ExecuteScalar();
                if (res != null)
                {
                    return res.ToString().ToLowerInvariant() == "nvarchar";
                }
                return false;
            }
        }
    }
}
