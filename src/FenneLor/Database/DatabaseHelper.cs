/*
 * Holds the single connection string for the local SQL CE database file and hands out connections
 * that are already open, which callers must dispose.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace FenneLor.Database
{
    public static class DatabaseHelper
    {
        public static string ConnectionString => "Data Source=TranscationRecords.sdf;Persist Security Info=False";

        public static SqlCeConnection GetConnection()
        {
            var conn = new SqlCeConnection(ConnectionString);
            conn.Open();
            return conn;
        }
    }
}
