using System;
using System.Data.SqlServerCe;
using System.Threading.Tasks;
using FenneLor.Properties; // Required for the Settings class

/// <summary>
/// Fire-and-forget audit writer; callers never wait for it or see its errors.
/// </summary>
public static class AuditLogger
{
    private static string connectionString = "Data Source=TranscationRecords.sdf;Persist Security Info=False";

    /// <summary>
    /// Logs an action to the audit trail without blocking the UI.
    /// </summary>
    public static void LogAction(string actionType, string actionDetails)
    {
        // 1. Capture the user name and time immediately on the UI thread
        //    to prevent threading issues with the Settings class.
        string userName = Settings.Default.LoggedInUser;
        // Captured before Task.Run so the row keeps the action's local time, not the later insert
        // time.
        DateTime timestamp = DateTime.Now;

        // 2. Fire and forget: Run the database operation in a background thread.
        Task.Run(() =>
        {
            // Each call runs on its own task, so inserts can land out of call order. Any failure,
            // such as a missing file or table, loses the row.
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(connectionString))
                {
                    conn.Open();
                    string query = @"INSERT INTO AuditTrail (LogTimestamp, UserName, ActionType, ActionDetails) VALUES (@Timestamp, @UserName, @ActionType, @ActionDetails)";

                    using (SqlCeCommand cmd = new SqlCeCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Timestamp", timestamp);
                        cmd.Parameters.AddWithValue("@UserName", userName);
                        cmd.Parameters.AddWithValue("@ActionType", actionType);
                        cmd.Parameters.AddWithValue("@ActionDetails", actionDetails);

                        // This executes silently in the background
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                // Since this runs in the background, a MessageBox would be annoying.
                // Silently fail.
            }
        });
    }
}
