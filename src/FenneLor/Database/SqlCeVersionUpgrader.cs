/*
 * Detects a database file in an older SQL CE format and upgrades it in place after backing it up.
 * UpgradeIfNeeded finds the file through the shared connection string, does nothing when the file
 * is absent, and test-opens it. Only an open that fails with the older-format error leads to
 * PerformUpgrade; any other failure is ignored here.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;

namespace FenneLor.Database
{
    internal class SqlCeVersionUpgrader
    {
        public void UpgradeIfNeeded()
        {
            var connectionString = DatabaseHelper.ConnectionString;
            var dbFilePath = GetDatabaseFilePath(connectionString);
            
            // Returns when the path is unknown or the file is absent, so only an existing file is
            // test-opened.
            if (string.IsNullOrEmpty(dbFilePath) || !File.Exists(dbFilePath))
                return;

            try
            {
                using (var conn = new SqlCeConnection(connectionString))
                {
                    conn.Open();
                    conn.Close();
                }
            }
            catch (SqlCeException ex)
            {
                // Upgrades only for this native error code or for a message that mentions an
                // earlier version or an upgrade. Every other SqlCeException is dropped here.
                if (ex.NativeError == 25138 || ex.Message.Contains("earlier version") || ex.Message.Contains("upgrade"))
                {
                    PerformUpgrade(connectionString, dbFilePath);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Copies the file first and overwrites any previous backup. If the copy fails, no upgrade
        /// is made and the failure is shown.
        /// </summary>
        private void PerformUpgrade(string connectionString, string dbFilePath)
        {
            try
            {
                // For example, TranscationRecords.sdf is backed up as
                // TranscationRecords.sdf.pre_upgrade_backup.
                string backupPath = dbFilePath + ".pre_upgrade_backup";
                File.Copy(dbFilePath, backupPath, true);

                using (var engine = new SqlCeEngine(connectionString))
                {
                    engine.Upgrade();
                }

                // A second open confirms that the upgraded file opens. If it throws, the failure
                // message is shown.
                using (var conn = new SqlCeConnection(connectionString))
                {
                    conn.Open();
                    conn.Close();
                }

                MessageBox.Show(
                    $"Your database has been automatically upgraded from SQL CE 3.5 to 4.0.\n\nA backup of the original database has been saved as:\n{backupPath}",
                    "Database Upgraded",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    $"Database upgrade from SQL CE 3.5 to 4.0 failed:\n\n{ex.Message}\n\nPlease contact support for assistance.\nWhatsApp: 0300-0000000",
                    "Database Upgrade Failed",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// Returns the text after "Data Source=" in the first token that has it, which is
        /// TranscationRecords.sdf for the shared string. |DataDirectory| is replaced by the
        /// AppDomain's DataDirectory or, when that is unset, by its base directory. Returns null
        /// when no token matches.
        /// </summary>
        private string GetDatabaseFilePath(string connectionString)
        {
            try
            {
                var tokens = connectionString.Split(';');
                foreach (var token in tokens)
                {
                    var trimmed = token.Trim();
                    if (trimmed.StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase))
                    {
                        var path = trimmed.Substring("Data Source=".Length).Trim();
                        if (path.Contains("|DataDirectory|"))
                        {
                            var dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                            path = path.Replace("|DataDirectory|", dataDirectory);
                        }
                        return path;
                    }
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Does the same work as UpgradeIfNeeded under another name.
        /// </summary>
        public void UpgradeDatabase() => UpgradeIfNeeded();
    }
}
