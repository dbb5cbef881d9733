using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace FenneLor.Classes
{
    public static class StartupTimer
    {
        private static Stopwatch _stopwatch;
        // Flag to ensure IsFirstRun is only checked/set once
        private static bool _isFirstRunChecked = false;

        /// <summary>
        /// Starts the high-precision timer (Stopwatch). 
        /// Should be called at the very beginning of Form1_Load.
        /// </summary>
        public static void Start()
        {
            // The stopwatch is created lazily and reused across calls.
            if (_stopwatch == null)
            {
                _stopwatch = new Stopwatch();
            }
            // Restart clears any earlier measurement, so a repeated Start times from the latest
            // call.
            _stopwatch.Restart();
        }

        /// <summary>
        /// Stops the timer and writes the elapsed time to a log file.
        /// Should be called right before the form's Show() method is executed, or in the Shown event.
        /// </summary>
        public static void StopAndLog()
        {
            // Logging only happens when the timer is running. A second call without a new Start
            // writes nothing.
            if (_stopwatch != null && _stopwatch.IsRunning)
            {
                _stopwatch.Stop();

                TimeSpan ts = _stopwatch.Elapsed;

                // Format: Calculation in seconds (e.g., 0.750 seconds)
                string elapsedTime = string.Format("{0:F3} seconds", ts.TotalSeconds);

                // Log Content
                string logContent = string.Format("{0:dd-MM-yyyy HH:mm:ss} - Application loaded in: {1}\n",
                    DateTime.Now, elapsedTime);

                // Path to the log file
                string logFilePath = Path.Combine(Application.StartupPath, "startup_log.txt");

                try
                {
                    // Each startup appends one line terminated by "\n". The file is created if it
                    // is missing and is never trimmed.
                    File.AppendAllText(logFilePath, logContent);
                }
                catch (Exception)
                {
                    // Error handling: Prevent the application from crashing if logging fails.
                }
            }
        }

        /// <summary>
        /// Retrieves the IsFirstRun setting value and immediately resets it to false in the configuration file.
        /// </summary>
        /// <returns>The original value of IsFirstRun (true just once).</returns>
        public static bool CheckAndSetFirstRun()
        {
            // After the first call, the result comes from this flag alone, and the setting is not
            // read again in this process.
            if (!_isFirstRunChecked)
            {
                // Retrieve the setting value
                bool IsFirst = Properties.Settings.Default.IsFirstRun;

                if (IsFirst)
                {
                    // If the value is true (first run):
                    Properties.Settings.Default.IsFirstRun = false; // Reset to false immediately
                    // The persisted value is cleared before returning true, so the next launch
                    // sees false.
                    Properties.Settings.Default.Save();             // Save changes

                    _isFirstRunChecked = true; // Mark as checked

                    return true; // Returns true only once per application run
                }
                _isFirstRunChecked = true; // Mark as checked
            }

            // Returns false for the rest of the application runtime.
            return false;
        }
    }
}
