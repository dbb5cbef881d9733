using System;
using System.IO;
using System.Windows.Forms;

namespace FenneLor.Classes
{
    class SQLUpgrade
    {
        public void UpgradeDatabase()
        {
            // The relative data source resolves against the current working directory, not
            // Application.StartupPath.
            string connectionString = @"Data Source=TranscationRecords.sdf;Persist Security Info=False;";

            try
            {
                // Detect the existing database format (3.5 vs 4.0) and upgrade if necessary.
                if (IsSqlCompact35Database("TranscationRecords.sdf"))
                {
                    // The upgrade only runs when the 3.5 engine is installed and can open this
                    // file.
                    MessageBox.Show("An older version of SQL Compact (3.5) was detected. Attempting to upgrade to SQL Compact 4.0...",
                        "Database Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Update using SQL Compact 4.0 DLLs
                    var engine = new System.Data.SqlServerCe.SqlCeEngine(connectionString);
                    // Upgrade rewrites the file in place using the 4.0 engine referenced by this
                    // assembly.
                    engine.Upgrade();

                    MessageBox.Show("Database upgrade to SQL Compact 4.0 successful.", "Upgrade Success",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // A failure is only shown to the user. The method returns normally, and the caller
                // cannot tell whether the upgrade failed.
                MessageBox.Show("Database upgrade to SQL Compact 4.0 failed: " + ex.Message, "Upgrade Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // --- 3.5 VERSION DETECTION LOGIC (Reflection) ---
        private bool IsSqlCompact35Database(string filePath)
        {
            try
            {
                // An empty path means neither install location holds the 3.5 assembly.
                string dllPath = GetSqlCompact35AssemblyPath();
                if (string.IsNullOrEmpty(dllPath))
                {
                    // Does not have SQL CE 3.5 installed anyway
                    return false;
                }

                // Reflection - Findings in 3.5
                var assembly = System.Reflection.Assembly.LoadFile(dllPath);
                // Reflection is used so the 3.5 types never clash with the 4.0 SqlServerCe types
                // referenced at compile time.
                var conType = assembly.GetType("System.Data.SqlServerCe.SqlCeConnection");

                if (conType == null) return false;

                // Opening and closing using version 3.5
                object con = Activator.CreateInstance(conType, new object[] { $"Data Source={filePath};Persist Security Info=False;" });
                System.Reflection.MethodInfo openMethod = conType.GetMethod("Open");
                // A successful open with the 3.5 engine is taken as proof that the file is in 3.5
                // format. Any failure to open counts as not 3.5.
                openMethod.Invoke(con, null);
                System.Reflection.MethodInfo closeMethod = conType.GetMethod("Close");
                closeMethod.Invoke(con, null);

                return true;
            }
            catch (Exception)
            {
                // The database could not be opened with the 3.5 engine.
                return false;
            }
        }

        // Provides the file path for the SQL Server Compact 3.5 installation
        private string GetSqlCompact35AssemblyPath()
        {
            // 1. Determine the path in Program Files at runtime
            string path = string.Empty;

            // Only these fixed paths on drive C are checked. Returns an empty string when no file
            // is found.
            if (Environment.Is64BitOperatingSystem)
            {
                // In 64-bit systems, 64-bit applications point to "Microsoft SQL Server Compact Edition" (without x86).
                string path64 = @"C:\Program Files\Microsoft SQL Server Compact Edition\v3.5\Desktop\System.Data.SqlServerCe.dll";
                if (File.Exists(path64))
                {
                    path = path64;
                }
                else
                {
                    // Fallback: In 64-bit systems, 32-bit applications point to "(x86)".
                    string path32 = @"C:\Program Files (x86)\Microsoft SQL Server Compact Edition\v3.5\Desktop\System.Data.SqlServerCe.dll";
                    if (File.Exists(path32))
                    {
                        path = path32;
                    }
                }
            }
            else
            {
                // In 32-bit systems, only the (x86) path is checked.
                string path32 = @"C:\Program Files (x86)\Microsoft SQL Server Compact Edition\v3.5\Desktop\System.Data.SqlServerCe.dll";
                if (File.Exists(path32))
                {
                    path = path32;
                }
            }

            // 2. Return whatever was found.
            return path;
        }
    }
}
