/*
 * Runs the program's SQL CE schema code and checks the result through SQL queries, mostly against
 * INFORMATION_SCHEMA. UseEmptyDataFolder moves the current directory to a new temp folder, so the
 * relative Data Source names a file there. SetUpDatabase then runs the version upgrader, the
 * schema setup and the migrator in that order, with their dialogs answered. The tests cover
 * identity numbering, turning old PayeeBook and OutgoingChequeRecords tables into the new layout,
 * keeping an old table under its own name when its copy fails, and a migration log that leaves out
 * a version until its table exists.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenneLor.Classes;
using FenneLor.Database;
using Xunit;

namespace FenneLor.Tests
{
    /// <summary>
    /// The SQL CE dialect of the program's schema code, run end to end through the SQL CE stand-in.
    /// </summary>
    public class SqlCeDialectTests
    {
        /// <summary>
        /// A relative file name, so it refers to the database in whatever the current directory is.
        /// </summary>
        private const string ConnectionString = "Data Source=TranscationRecords.sdf;Persist Security Info=False";

        private static void UseEmptyDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "FenneLor.SqlCe." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The current directory is process-wide, so every later relative path, the Data Source
            // among them, now points into this folder.
            Environment.CurrentDirectory = folder;
        }

        private static void SetUpDatabase()
        {
            // AnswerDialogs answers any dialog the three steps raise, so the test does not wait
            // for a user.
            TestSupport.AnswerDialogs(() =>
            {
                new SqlCeVersionUpgrader().UpgradeIfNeeded();
                new DatabaseSchemaSetup().EnsureSchemaReady();
                DatabaseMigrator.RunAll();
            });
        }

        /// <summary>
        /// Takes at most one parameter; with name null the statement runs without one. The value
        /// comes back boxed as SQL CE returns it, so Assert.Equal(1, ...) passes only when COUNT(*)
        /// is an int and not a long.
        /// </summary>
        private static object Scalar(string sql, string name = null, object value = null)
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCeCommand(sql, conn))
                {
                    if (name != null) cmd.Parameters.AddWithValue(name, value);
                    return cmd.ExecuteScalar();
                }
            }
        }

        [Fact]
        public void SchemaSetup_TablesAndColumnsAreFoundThroughInformationSchema()
        {
            UseEmptyDataFolder();
            SetUpDatabase();

            // The schema code unboxes COUNT(*) with (int), as SQL CE returns it.
            Assert.IsType<int>(Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @T", "@T", "PayOrderProfiles"));
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @T", "@T", "PayOrderProfiles"));
            // enablesmschkbox is the column the migration that alters UserRightsTable adds.
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'UserRightsTable' AND COLUMN_NAME = @C", "@C", "enablesmschkbox"));
            // After setup, Date is datetime, unlike the nvarchar Date of the old table used
            // further below.
            Assert.Equal("datetime", Scalar("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OutgoingChequeRecords' AND COLUMN_NAME = 'Date'"));
            Assert.Equal("nvarchar", Scalar("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'PayeeBook' AND COLUMN_NAME = 'PayeeName'"));
        }

        [Fact]
        public void IdentityColumn_NumbersInsertedRows()
        {
            UseEmptyDataFolder();
            SetUpDatabase();

            // Each insert uses its own connection, so the numbering 1 then 2 comes from the
            // table's identity and not from one session.
            foreach (string payee in new[] { "First Payee", "Second Payee" })
                using (var conn = new SqlCeConnection(ConnectionString))
                {
                    conn.Open();
                    var cmd = new SqlCeCommand("INSERT INTO PayeeBook (PayeeName) VALUES (@PayeeName)", conn);
                    cmd.Parameters.AddWithValue("@PayeeName", payee);
                    cmd.ExecuteNonQuery();
                }

            Assert.Equal(1, Scalar("SELECT PayeeID FROM PayeeBook WHERE PayeeName = @N", "@N", "First Payee"));
            Assert.Equal(2, Scalar("SELECT PayeeID FROM PayeeBook WHERE PayeeName = @N", "@N", "Second Payee"));
        }

        [Fact]
        public void OldPayeeBook_IsConvertedThroughSpRename()
        {
            UseEmptyDataFolder();
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                // The old layout: the key column is ID, not PayeeID.
                new SqlCeCommand("CREATE TABLE PayeeBook (ID INT IDENTITY(1,1) PRIMARY KEY, PayeeName NVARCHAR(255))", conn).ExecuteNonQuery();
                var cmd = new SqlCeCommand("INSERT INTO PayeeBook (PayeeName) VALUES (@PayeeName)", conn);
                cmd.Parameters.AddWithValue("@PayeeName", "Kept Payee");
                cmd.ExecuteNonQuery();
            }

            // The conversion tells the user first.
            TestSupport.AnswerDialogs(() => new DatabaseSchemaSetup().EnsureSchemaReady());

            // The payee kept from the old table is found through the new PayeeID column as 1, and
            // no PayeeBook_Old table remains afterwards.
            Assert.Equal(1, Scalar("SELECT PayeeID FROM PayeeBook WHERE PayeeName = @N", "@N", "Kept Payee"));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @T", "@T", "PayeeBook_Old"));
        }

        [Fact]
        public void SecondCreateTable_FailsWithAlreadyExists_AndTheMigratorGoesOn()
        {
            UseEmptyDataFolder();
            SetUpDatabase();

            // A second CREATE of an existing table throws a SqlCeException whose message contains
            // "already exists".
            var ex = Assert.Throws<SqlCeException>(() =>
                Scalar("CREATE TABLE DbMigrationLog (Version INT NOT NULL PRIMARY KEY)"));
            Assert.Contains("already exists", ex.Message);

            // The migrator meets its existing log table the same way, and still applies a
            // version the log lacks.
            Scalar("DELETE FROM DbMigrationLog WHERE Version = @V", "@V", 4);
            // After version 4's log row is deleted, MAX(Version) is 3 until RunAll applies version
            // 4 and logs it again.
            DatabaseMigrator.RunAll();
            Assert.Equal(4, Scalar("SELECT MAX(Version) FROM DbMigrationLog"));
        }

        [Fact]
        public void OlderSchema_WithRows_GetsCreatedOnStampedByGetDateFromTheMigrator()
        {
            UseEmptyDataFolder();
            // Cheque 1001 is saved before the migrator runs and 1002 after. Only 1002 must get a
            // CreatedOn time; the migration does not fill in rows that already exist, so 1001
            // stays DBNull.
            TestSupport.AnswerDialogs(() => new UpdateDatabaseSchema().UpdateDatabaseTables());
            SaveCheque("1001");

            TestSupport.AnswerDialogs(DatabaseMigrator.RunAll);
            SaveCheque("1002");

            Assert.Equal(DBNull.Value, Scalar("SELECT CreatedOn FROM OutgoingChequeRecords WHERE ChequeNo = @N", "@N", "1001"));
            var created = Assert.IsType<DateTime>(Scalar("SELECT CreatedOn FROM OutgoingChequeRecords WHERE ChequeNo = @N", "@N", "1002"));
            // Five minutes leave room for clock differences and the test's own run time.
            Assert.True(Math.Abs((created - DateTime.Now).TotalMinutes) < 5);
        }

        [Fact]
        public void OldPayeeBook_WhoseCopyFails_KeepsItsPayeesUnderItsName()
        {
            // Each case runs through both entry points, DatabaseSchemaSetup and
            // UpdateDatabaseTables, in a fresh folder each time.
            foreach (Action setUp in new Action[] { () => new DatabaseSchemaSetup().EnsureSchemaReady(), () => new UpdateDatabaseSchema().UpdateDatabaseTables() })
            {
                UseEmptyDataFolder();
                // An old PayeeBook whose names are not in a PayeeName column: the copy fails
                // after the new table was made.
                Scalar("CREATE TABLE PayeeBook (ID INT IDENTITY(1,1) PRIMARY KEY, Name NVARCHAR(255))");
                Scalar("INSERT INTO PayeeBook (Name) VALUES ('Kept Payee')");

                TestSupport.AnswerDialogs(setUp);

                // The payee must still be in PayeeBook under its Name column, and no PayeeBook_Old
                // may remain: the old table keeps its own name.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM PayeeBook WHERE Name = 'Kept Payee'"));
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'PayeeBook_Old'"));
            }
        }

        [Fact]
        public void OldChequeRecords_WithARowLackingAPayee_StayUnderTheirName()
        {
            foreach (Action setUp in new Action[] { () => new DatabaseSchemaSetup().EnsureSchemaReady(), () => new UpdateDatabaseSchema().UpdateDatabaseTables() })
            {
                UseEmptyDataFolder();
                // The old layout, with Date stored as nvarchar text.
                Scalar(@"CREATE TABLE OutgoingChequeRecords (ID INT IDENTITY(1,1) PRIMARY KEY, BankName NVARCHAR(255), Date NVARCHAR(50),
                    AccountNo NVARCHAR(255), Chequebook NVARCHAR(255), ChequeNo NVARCHAR(255), Payee NVARCHAR(255), Amount DECIMAL(18,2), Remarks NVARCHAR(1000))");
                Scalar("INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount) VALUES ('HBL', '05/03/2021', '0101', 'Book A', '1001', 'Ali Traders', 500)");
                // The second row has no Payee, so its value is null.
                Scalar("INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Amount) VALUES ('HBL', '06/03/2021', '0101', 'Book A', '1002', 700)");

                // The copy stops at the row without a payee.
                TestSupport.AnswerDialogs(setUp);

                // Both rows are still there and Date is still nvarchar, which shows the original
                // table stayed in place.
                Assert.Equal(2, Scalar("SELECT COUNT(*) FROM OutgoingChequeRecords"));
                Assert.Equal("nvarchar", Scalar("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'OutgoingChequeRecords' AND COLUMN_NAME = 'Date'"));
                // No OutgoingChequeRecords_Old table may be left behind.
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'OutgoingChequeRecords_Old'"));
            }
        }

        [Fact]
        public void MigrationWhoseTableIsMissing_IsNotRecorded_AndRunsOnceTheTableIsThere()
        {
            UseEmptyDataFolder();
            // Before the schema setup there is no UserRightsTable for version 3 to alter.
            DatabaseMigrator.RunAll();
            // Versions 1 and 2 apply; version 3 finds no UserRightsTable and is not logged, so
            // MAX(Version) is 2.
            Assert.Equal(2, Scalar("SELECT MAX(Version) FROM DbMigrationLog"));

            SetUpDatabase();

            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'UserRightsTable' AND COLUMN_NAME = 'enablesmschkbox'"));
            // Once the schema exists, the next run applies versions 3 and 4, and version 3's
            // column is there.
            Assert.Equal(4, Scalar("SELECT MAX(Version) FROM DbMigrationLog"));
        }

        /// <summary>
        /// Inserts one cheque with each text field set to "x", today's date and an amount of 100.
        /// CreatedOn is not in the column list, so whether it gets a value depends on the column's
        /// own default.
        /// </summary>
        private static void SaveCheque(string chequeNo)
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                var cmd = new SqlCeCommand(@"INSERT INTO OutgoingChequeRecords (BankName, Date, AccountNo, Chequebook, ChequeNo, Payee, Amount, Remarks) 
                    VALUES (@BankName, @Date, @AccountNo, @Chequebook, @ChequeNo, @Payee, @Amount, @Remarks)", conn);
                foreach (string name in new[] { "@BankName", "@AccountNo", "@Chequebook", "@Payee", "@Remarks" })
                    cmd.Parameters.AddWithValue(name, "x");
                cmd.Parameters.AddWithValue("@ChequeNo", chequeNo);
                // The date is passed as a DateTime, so it is stored as a date value and not as
                // text.
                cmd.Parameters.AddWithValue("@Date", DateTime.Today);
                cmd.Parameters.AddWithValue("@Amount", 100m);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
