using System;
using System.Data;
using System.Data.SqlServerCe;

/// <summary>
/// Reads and clears the AuditTrail table that AuditLogger fills; both classes must use the same
/// connection string.
/// </summary>
public static class AuditRepository
{
    private static string connectionString = "Data Source=TranscationRecords.sdf;Persist Security Info=False";

    /// <summary>
    /// Retrieves audit logs within a specific date range.
    /// </summary>
    public static DataTable GetAuditLogs(DateTime startDate, DateTime endDate)
    {
        DataTable dt = new DataTable();
        string query = @"
            SELECT LogTimestamp, UserName, ActionType, ActionDetails 
            FROM AuditTrail 
            WHERE LogTimestamp BETWEEN @StartDate AND @EndDate
            ORDER BY LogTimestamp DESC";

        using (SqlCeConnection conn = new SqlCeConnection(connectionString))
        {
            using (SqlCeCommand cmd = new SqlCeCommand(query, conn))
            {
                // Parameterized query to prevent SQL Injection
                cmd.Parameters.AddWithValue("@StartDate", startDate.Date);
                // Add 1 day and subtract 1 second to include the entire end date
                cmd.Parameters.AddWithValue("@EndDate", endDate.Date.AddDays(1).AddSeconds(-1));

                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(cmd))
                {
                    // Fill opens and closes the connection itself. If no rows match, the table is
                    // empty but still has the columns.
                    adapter.Fill(dt);
                }
            }
        }
        return dt;
    }

    /// <summary>
    /// Clears all records from the audit trail.
    /// </summary>
    public static void DeleteAllLogs()
    {
        // No WHERE clause: every row is removed permanently.
        string query = "DELETE FROM AuditTrail";

        using (SqlCeConnection conn = new SqlCeConnection(connectionString))
        {
            conn.Open();
            using (SqlCeCommand cmd = new SqlCeCommand(query, conn))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
