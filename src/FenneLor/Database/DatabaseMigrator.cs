/*
 * Brings the database schema forward through a numbered list of migrations and logs each applied
 * version in DbMigrationLog. RunAll creates the log table if needed and reads the highest logged
 * version. It then applies and logs each later migration in list order, stopping at the first
 * failure. Every helper opens its own connection from the DatabaseHelper string, so a migration's
 * statements and its log row are written separately. Statements that meet a table or column
 * already present are passed over, so a migration can run again after a partial failure.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace FenneLor.Database
{
    public static class DatabaseMigrator
    {
        /// <summary>
        /// Reads the same string as DatabaseHelper, so the log and the migrated tables are in the
        /// one database file the rest of the code uses.
        /// </summary>
        private static string ConnectionString => DatabaseHelper.ConnectionString;

        public static void RunAll()
        {
            try
            {
                // The log table has to exist before any RecordMigration insert can succeed.
                EnsureMigrationTable();
                // Gives 0 on a new, empty log, so all four migrations are tried. With version 2
                // logged, only versions 3 and 4 are applied.
                int currentVersion = GetCurrentVersion();
                var migrations = GetMigrations();

                foreach (var migration in migrations)
                {
                    if (migration.Version <= currentVersion) continue;

                    try
                    {
                        ApplyMigration(migration);
                        // Applying and logging use separate connections. If the apply succeeds and
                        // this insert fails, the migration runs again on the next start, and its
                        // statements are then passed over as already present.
                        RecordMigration(migration.Version, migration.Description);
                    }
                    catch (Exception)
                    {
                        // A failed migration is not logged, and none after it runs, so that the
                        // highest logged version stays below it and it is attempted again on the
                        // next start.
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Migration engine failure is non-fatal
            }
        }

        /// <summary>
        /// Creates DbMigrationLog and detects a second run from the engine's "already exists" error
        /// rather than by checking the schema first. Any other error reaches RunAll's outer catch,
        /// and then no migrations run. Version is the primary key, so the same version can be
        /// logged only once.
        /// </summary>
        private static void EnsureMigrationTable()
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                try
                {
                    using (var cmd = new SqlCeCommand(@"
                        CREATE TABLE DbMigrationLog (
                            Version INT NOT NULL PRIMARY KEY,
                            Description NVARCHAR(500),
                            AppliedOn DATETIME NOT NULL DEFAULT GETDATE()
                        )", conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (SqlCeException ex)
                {
                    if (!ex.Message.Contains("already exists")) throw;
                }
            }
        }

        /// <summary>
        /// Returns the highest logged version. MAX over an empty table yields DBNull, which is read
        /// as 0. Any error also gives 0, which makes RunAll try every migration again.
        /// </summary>
        private static int GetCurrentVersion()
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                try
                {
                    using (var cmd = new SqlCeCommand("SELECT MAX(Version) FROM DbMigrationLog", conn))
                    {
                        var result = cmd.ExecuteScalar();
                        return result == null || result == DBNull.Value ? 0 : Convert.ToInt32(result);
                    }
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Writes one log row per applied migration, stamped with local time. A null description is
        /// stored as an empty string. A version that is already logged breaks the primary key and
        /// throws, and RunAll treats that as a failed migration.
        /// </summary>
        private static void RecordMigration(int version, string description)
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCeCommand(
                    @"INSERT INTO DbMigrationLog (Version, Description, AppliedOn) 
                      VALUES (@Version, @Description, @AppliedOn)", conn))
                {
                    cmd.Parameters.AddWithValue("@Version", version);
                    cmd.Parameters.AddWithValue("@Description", description ?? "");
                    cmd.Parameters.AddWithValue("@AppliedOn", DateTime.Now);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Each migration uses its own connection. There is no transaction, so statements that
        /// succeed before a failure stay applied, and are met as already there when it runs again.
        /// </summary>
        private static void ApplyMigration(Migration migration)
        {
            using (var conn = new SqlCeConnection(ConnectionString))
            {
                conn.Open();
                // Statements run in list order on one open connection. An empty list, as in
                // version 1, runs nothing, and RunAll then logs the version anyway.
                foreach (var sql in migration.SqlStatements)
                {
                    try
                    {
                        using (var cmd = new SqlCeCommand(sql, conn))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (SqlCeException ex)
                    {
                        // A table or column that is already there makes a repeated statement
                        // throw; continue to the next statement. Any other error fails the
                        // migration.
                        var add = System.Text.RegularExpressions.Regex.Match(sql, @"^ALTER TABLE (\w+) ADD (\w+)");
                        // Example: "ALTER TABLE UserRightsTable ADD envelopechkbox BIT DEFAULT 0"
                        // gives the groups UserRightsTable and envelopechkbox. On a rerun whose
                        // error message lacks "already exists", the migration still continues when
                        // ColumnExists finds that column. A CREATE TABLE statement does not match
                        // the pattern and is judged by the message test alone.
                        if (!ex.Message.Contains("already exists") && !(add.Success && DatabaseSchemaSetup.ColumnExists(add.Groups[1].Value, add.Groups[2].Value, conn))) throw;
                    }
                }
            }
        }

        /// <summary>
        /// Migrations are listed in ascending Version order, which RunAll relies on to apply them
        /// in sequence and to leave every later one for the next start after a failure. Changing
        /// the statements of a version already logged has no effect on databases that logged it.
        /// Tables made by DatabaseSchemaSetup already have CreatedOn, so version 4's ALTER fails
        /// there and is passed over through the ColumnExists check.
        /// </summary>
        private static List<Migration> GetMigrations()
        {
            return new List<Migration>
            {
                new Migration
                {
                    Version = 1,
                    Description = "Baseline migration — migration system initialized",
                    SqlStatements = new List<string>()
                },
                new Migration
                {
                    Version = 2,
                    Description = "Create PayOrderProfiles table for saved pay order/remittance form data",
                    SqlStatements = new List<string>
                    {
                        @"CREATE TABLE PayOrderProfiles (
                            Id INT IDENTITY(1,1) PRIMARY KEY,
                            ProfileName NVARCHAR(200) NOT NULL,
                            BankCode NVARCHAR(10) NOT NULL DEFAULT 'MZ',
                            FormDate NVARCHAR(50) DEFAULT '',
                            BranchNameCode NVARCHAR(200) DEFAULT '',
                            TransactionMode NVARCHAR(20) DEFAULT 'PO',
                            TransactionModeOther NVARCHAR(200) DEFAULT '',
                            RemittingCurrency NVARCHAR(10) DEFAULT 'PKR',
                            RemittingCurrencyOther NVARCHAR(50) DEFAULT '',
                            AmountInFigures NVARCHAR(50) DEFAULT '',
                            AmountInWords NVARCHAR(500) DEFAULT '',
                            PurposeOfRemittance NVARCHAR(50) DEFAULT '',
                            PurposeOther NVARCHAR(200) DEFAULT '',
                            BeneficiaryName NVARCHAR(300) DEFAULT '',
                            BeneficiaryContact NVARCHAR(50) DEFAULT '',
                            BeneficiaryAddress NVARCHAR(500) DEFAULT '',
                            BeneficiaryCity NVARCHAR(100) DEFAULT '',
                            BeneficiaryCountry NVARCHAR(100) DEFAULT '',
                            BeneficiaryIdNumber NVARCHAR(100) DEFAULT '',
                            BeneficiaryNtnRegistration NVARCHAR(100) DEFAULT '',
                            BeneficiaryAccountIban NVARCHAR(100) DEFAULT '',
                            BeneficiaryBankNameAddress NVARCHAR(500) DEFAULT '',
                            BeneficiaryBankCity NVARCHAR(100) DEFAULT '',
                            BeneficiaryBankCountry NVARCHAR(100) DEFAULT '',
                            BeneficiarySwiftCode NVARCHAR(50) DEFAULT '',
                            BeneficiarySortBsb NVARCHAR(50) DEFAULT '',
                            BeneficiaryNationality NVARCHAR(100) DEFAULT '',
                            BeneficiaryDob NVARCHAR(50) DEFAULT '',
                            BeneficiaryRelationship NVARCHAR(100) DEFAULT '',
                            IntermediaryBankNameAddress NVARCHAR(500) DEFAULT '',
                            IntermediaryBankCity NVARCHAR(100) DEFAULT '',
                            IntermediaryBankCountry NVARCHAR(100) DEFAULT '',
                            IntermediarySwiftCode NVARCHAR(50) DEFAULT '',
                            IntermediarySortBsb NVARCHAR(50) DEFAULT '',
                            AccountTitle NVARCHAR(300) DEFAULT '',
                            AccountCurrency NVARCHAR(10) DEFAULT '',
                            AccountNumber NVARCHAR(20) DEFAULT '',
                            ChequeNumber NVARCHAR(20) DEFAULT '',
                            ChequeDated NVARCHAR(50) DEFAULT '',
                            AuthorizedPersonName NVARCHAR(300) DEFAULT '',
                            AuthorizedPersonCnic NVARCHAR(50) DEFAULT '',
                            CreatedDate DATETIME NOT NULL DEFAULT GETDATE(),
                            ModifiedDate DATETIME NOT NULL DEFAULT GETDATE()
                        )"
                    }
                },
                new Migration
                {
                    Version = 3,
                    Description = "Add 10 missing user rights columns to UserRightsTable",
                    SqlStatements = new List<string>
                    {
                        "ALTER TABLE UserRightsTable ADD transactionrecordschkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD envelopechkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD restorechkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD signsetupchkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD signreschkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD backupreminderchkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD accountingyearchkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD audittrailchkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD personalpreferencechkbox BIT DEFAULT 0",
                        "ALTER TABLE UserRightsTable ADD enablesmschkbox BIT DEFAULT 0"
                    }
                },
                new Migration
                {
                    Version = 4,
                    Description = "Add CreatedOn timestamp to OutgoingChequeRecords (voucher creation date, auto-stamped by DEFAULT GETDATE())",
                    SqlStatements = new List<string>
                    {
                        "ALTER TABLE OutgoingChequeRecords ADD CreatedOn DATETIME NULL DEFAULT GETDATE()"
                    }
                }
            };
        }
    }

    /// <summary>
    /// One schema step: a Version compared against the logged maximum, a Description stored in the
    /// log, and SQL statements run one after another by ApplyMigration. SqlStatements must not be
    /// null, since ApplyMigration enumerates it and a throw there counts as a failed migration.
    /// </summary>
    public class Migration
    {
        public int Version { get; set; }
        public string Description { get; set; }
        public List<string> SqlStatements { get; set; }
    }
}
