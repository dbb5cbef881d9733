/*
 * Tests start-up in a new, empty data folder. The first start builds the database schema and
 * migration log and asks for activation. A second start leaves the schema, the log and the version
 * rows unchanged. A bad licence file beside the program is refused and deleted. Each test starts
 * through TestSupport, then reads the database with Rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenneLor.Classes;
using FenneLor.Database;
using Xunit;

namespace FenneLor.Tests
{
    public class StartupTests
    {
        private static List<string> Rows(string sql)
        {
            var table = new DataTable();
            using (var conn = new SqlCeConnection(DatabaseHelper.ConnectionString))
            using (var adapter = new SqlCeDataAdapter(sql, conn))
                adapter.Fill(table);
            // Each row becomes its values joined by dots, so TABLE_NAME Banks and COLUMN_NAME
            // BankName give "Banks.BankName". Sorting makes two reads equal whatever order the
            // database returns rows in.
            return table.Rows.Cast<DataRow>().Select(row => string.Join(".", row.ItemArray)).OrderBy(row => row).ToList();
        }

        private static List<string> Schema() =>
            Rows("SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS");

        [Fact]
        public async Task EmptyDataFolderGetsWholeSchemaAndNeedsActivation()
        {
            Assert.Equal(LicenseValidationResult.ActivationRequired, await TestSupport.StartInNewDataFolderAsync());

            List<string> schema = Schema();
            foreach (string column in new[]
            {
                "Banks.BankName", "Accounts.Balance", "Chequebooks.ChequebookName", "GeneratedCheques.ChequeNumber",
                "OutgoingChequeRecords.Payee", "OutgoingChequeRecords.CreatedOn", "PayeeBook.PayeeName",
                "AuditTrail.ActionDetails", "PayOrderProfiles.BeneficiaryName", "PayOrderProfiles.ModifiedDate",
                "UserRightsTable.transactionrecordschkbox", "UserRightsTable.enablesmschkbox",
            })
                Assert.Contains(column, schema);
            // Log entries whose description contains PARTIAL are left out, so exactly versions 1
            // to 4 must be complete.
            Assert.Equal(new[] { "1", "2", "3", "4" },
                Rows("SELECT Version FROM DbMigrationLog WHERE Description NOT LIKE '%PARTIAL%'"));
        }

        [Fact]
        public async Task SecondStartChangesNothing()
        {
            await TestSupport.StartInNewDataFolderAsync();
            List<string> schema = Schema();
            // These snapshots are taken after the first start and compared after the second.
            List<string> log = Rows("SELECT Version, Description FROM DbMigrationLog");
            List<string> versions = Rows("SELECT TableName, Version FROM SchemaVersion");

            // Validate runs start-up again in the same folder, without making a new folder or
            // resetting settings.
            Assert.Equal(LicenseValidationResult.ActivationRequired, TestSupport.Validate());

            Assert.Equal(schema, Schema());
            Assert.Equal(log, Rows("SELECT Version, Description FROM DbMigrationLog"));
            Assert.Equal(versions, Rows("SELECT TableName, Version FROM SchemaVersion"));
        }

        [Theory]
        [InlineData("activated.lic")]
        [InlineData("License.lic")]
        public async Task LicenceFileIsRefusedAndRemoved(string fileName)
        {
            // The file is put beside the program, not in the data folder. The finally block
            // deletes it even if start-up leaves it, so later tests don't see it.
            string licence = Path.Combine(Application.StartupPath, fileName);
            File.WriteAllText(licence, "not a licence");
            try
            {
                Assert.Equal(LicenseValidationResult.Invalid, await TestSupport.StartInNewDataFolderAsync());
                Assert.False(File.Exists(licence));
            }
            finally
            {
                File.Delete(licence);
            }
        }
    }
}
