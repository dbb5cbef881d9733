using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenneLor;
using LicenseKey.Core;
using Newtonsoft.Json;
using Timer = System.Windows.Forms.Timer;
using System.IO;
using System.Net.NetworkInformation;

namespace FenneLor.Classes
    {
public static class LicenseManager
{
    public static FenneLor.Licensing.OnlineLicenseService OnlineService { get; } = new FenneLor.Licensing.OnlineLicenseService();

    public static bool QuickLicenseFileExists()
    {
        // A new-format file takes precedence over an old-format one; the full validation checks
        // them in the same order.
        string newLicenseFile = Path.Combine(Application.StartupPath, "activated.lic");
        string oldLicenseFile = Path.Combine(Application.StartupPath, "License.lic");

        // This checks existence only. Neither file is read or validated here.
        return File.Exists(newLicenseFile) || File.Exists(oldLicenseFile);



    }


    /// <summary>
    /// The database upgrade and migrations must finish before any license check. They also run even
    /// when the result is ActivationRequired. If both license files exist, only activated.lic is
    /// validated.
    /// </summary>
    public static async Task<LicenseValidationResult> PerformFullBackgroundValidationAsync()
    {
        // The database upgrade work runs on a ThreadPool thread instead of the UI thread.
        await Task.Run(() =>
        {
            var upgrader = new FenneLor.Database.SqlCeVersionUpgrader();
            upgrader.UpgradeDatabase();
            var schemaSetup = new FenneLor.Database.DatabaseSchemaSetup();
            schemaSetup.UpdateDatabaseTables();
            FenneLor.Database.DatabaseMigrator.RunAll();
        });

        string newLicenseFile = Path.Combine(Application.StartupPath, "activated.lic");
        string oldLicenseFile = Path.Combine(Application.StartupPath, "License.lic");

        if (File.Exists(newLicenseFile))
        {
            return await ValidateNewLicenseSystemAsync();
        }
        else if (File.Exists(oldLicenseFile))
        {
            var oldLicenseResult = await ValidateOldLicenseSystemAsync();
            // The cancelled-ID check runs only for a valid old-format license, never for the new
            // format.
            if (oldLicenseResult != LicenseValidationResult.Valid)
            {
                // Old license logic already handled file deletion if invalid.
                return oldLicenseResult;
            }

            // Check if the ID is cancelled
            return await CheckCancelledIDsAsync();
        }
        else
        {
            return LicenseValidationResult.ActivationRequired;
        }
    }
    /// <summary>
    /// Returns the first server that answers, trying servers in array order. If all of them fail, a
    /// plain Exception is thrown.
    /// </summary>
    public static async Task<DateTime> GetNetworkTimeWithRetriesAsync(System.Threading.CancellationToken cancellationToken)
    {
        string[] timeServers = { "time.windows.com", "time.nist.gov", "pool.ntp.org", "nist.netservicesgroup.com", 
            "utcnist.colorado.edu", "nist1-macon.macon.ga.us", "wolfnisttime.com", "time-c.nist.gov", "nisttime.carsoncity.k12.mi.us", 
            "wwv.nist.gov", "nist1-lnk.binary.net"};
        // Try each server in turn, within a 7 second global timeout
        using (var localCts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
        {
            // This limit covers the whole loop, not each server. A slow early server reduces the
            // time left for the later ones.
            localCts.CancelAfter(TimeSpan.FromSeconds(7)); // Global timeout for all servers
            foreach (string server in timeServers)
            {


                // The filter only rethrows when the linked token itself was cancelled. A
                // cancellation raised inside one server's call falls through to the general catch
                // and moves on to the next server.
                try
                {
                    // Try to get time from current server
                    return await Nist.GetNetworkTimeAsync(server, localCts.Token);
                }
                catch (OperationCanceledException) when (localCts.IsCancellationRequested)
                {
                    // The global timeout expired, or the caller's token was cancelled
                    throw;
                }
                catch (Exception ex)
                {
                    // This server failed, move to the next server
                }
            }
        }
        // Reached only when every server failed before the deadline.
        throw new Exception("Could not get network time after multiple attempts.");
    }

    // New logic consolidated into methods
   private static async Task<LicenseValidationResult> ValidateNewLicenseSystemAsync()
    {
        // When this stays false, secureTime is the stored LKGT. In that case both the tamper check
        // and the remote check are skipped.
        bool networkTimeSuccessfullyObtained = false;
        DateTime secureTime;

        // --- 1. Get current network time (with a deadline of 7 seconds) ---
        using (var cts = new System.Threading.CancellationTokenSource())
        {
            // This token is never cancelled directly. Any OperationCanceledException here comes
            // from the 7-second limit inside the retry method.
            try
            {
                // Try the time servers until the deadline expires.
                secureTime = await GetNetworkTimeWithRetriesAsync(cts.Token).ConfigureAwait(false);

                // SAVE SUCCESSFUL NETWORK TIME (LKGT)
                Properties.Settings.Default.LKGT = secureTime;
                // LKGT only advances on a successful network read. A failed read never overwrites
                // it.
                Properties.Settings.Default.Save();

                networkTimeSuccessfullyObtained = true;
            }
            catch (OperationCanceledException)
            {
                // Timeout: use the Last Known Good Time (LKGT)
                secureTime = Properties.Settings.Default.LKGT;
                // networkTimeSuccessfullyObtained remains false
            }
            catch (Exception ex)
            {
                // Other errors: Use the Last Known Good Time (LKGT)
                secureTime = Properties.Settings.Default.LKGT;
                // networkTimeSuccessfullyObtained remains false
            }

        }

        // --- 2. Time tampering check ---
        if (networkTimeSuccessfullyObtained && DateTime.Now.Date < secureTime.Date.AddDays(-1))
        {
            // One day of slack is allowed. If network time is day 10, a local clock on day 9
            // passes and a local clock on day 8 is rejected.
            return LicenseValidationResult.Tampered;
        }
        // --- 3. Offline License Validation ---
        bool isOfflineLicenseValid = await CheckActivatedLicenseOfflineAsync(secureTime).ConfigureAwait(false);

        // The offline check may already have deleted activated.lic, so the next start reports
        // ActivationRequired.
        if (!isOfflineLicenseValid)
        {
            // If the local license key is invalid or expired, provide a definite result.
            return LicenseValidationResult.Invalid;
        }

        // --- 4. DEEP TAMPERING CHECK (7-day Cooldown) ---

        // Check if network time was obtained AND if 7 days have passed since the last verification

        if (networkTimeSuccessfullyObtained && DateTime.Now > Properties.Settings.Default.LVD.AddDays(7))
        {
            // Perform remote deep check (if possible)
            try
            {
                var licenseService = OnlineService;
                var savedKey = Properties.Settings.Default.LK; // Get saved key from settings

                if (!string.IsNullOrEmpty(savedKey))
                {
                    string productId = ComputerInfo.GetComputerId(); // Get Product ID

                    // Call the online validation function
                    var validationResult = await licenseService.ValidateLicenseAsync(savedKey, productId).ConfigureAwait(false);

                    // When Success is false, LVD is not updated, so the remote check is retried on
                    // the next start.
                    if (validationResult.Success)
                    {
                        // Use the returned status to update the deep check date
                        if (validationResult.Status == "active")
                        {
                            // Key is valid remotely: Update last verification date
                            Properties.Settings.Default.LVD = DateTime.Now;
                            // Only an "active" status moves LVD forward. Any other status string
                            // deletes the license.
                            Properties.Settings.Default.Save();
                        }
                        else // Key status is 'inactive' or 'blocked'
                        {
                            // Key is definitively INVALID remotely (blocked/cancelled)
                            File.Delete(Path.Combine(Application.StartupPath, "activated.lic"));
                            // The key is revoked remotely. The file is already gone, so the next
                            // start asks for activation again.
                            return LicenseValidationResult.Expired; // Result: Expired/Cancelled
                        }
                    }
                    else
                    {
                        // Network error occurred during deep check.
                        // Allow continued use (offline check has already been performed successfully).
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in the deep check itself are ignored
            }
        }
        // --- 5. Success: If everything is fine ---
        return LicenseValidationResult.Valid;
    }

    // --- Offline License Validation Logic ---

    private static async Task<bool> CheckActivatedLicenseOfflineAsync(DateTime secureTime)
    {
        // Returns false without throwing. Every rejection path deletes activated.lic except the
        // exception path.
        return await Task.Run(() =>
        {
            string licenseFile = Path.Combine(Application.StartupPath, "activated.lic");

            try
            {
                LicenseInfo LInfo = null;
                string computerId = ComputerInfo.GetComputerId();
                var keyManager = new KeyManager(computerId);

                // Load and validate the .lic file
                int loadResult = keyManager.LoadSuretyFile(licenseFile, ref LInfo);

                // A result below 1 means the file could not be accepted
                if (loadResult < 1 || LInfo == null)
                {
                    // If the file is corrupted, invalid, or non-existent, delete it
                    File.Delete(licenseFile);
                    // File.Delete does not throw when the file is already missing, so this branch
                    // also covers a missing license file.
                    return false;
                }

                string licenseKey = LInfo.ProductKey;

                // --- Decompose and Expiry Check ---
                if (keyManager.ValidKey(ref licenseKey))
                {
                    KeyValuesClass KInfo = new KeyValuesClass();

                    // Decompose the key to get embedded data, including the expiration date
                    if (keyManager.DisassembleKey(licenseKey, ref KInfo))
                    {
                        // --- Expiry Check (after key decomposition) ---
                        if (secureTime.Date > KInfo.Expiration.Date)
                        {
                            // The comparison is by date only, so the license still passes on its
                            // expiration day itself.
                            File.Delete(licenseFile);
                            return false;
                        }

                        // Success: Key is valid and not expired.
                        return true;
                    }
                }

                // Fail-safe for cases not covered above
                File.Delete(licenseFile);
                // Reached when the key fails ValidKey or DisassembleKey.
                return false;
            }
            catch (Exception)
            {
                // If any I/O or other exception occurs, fail safely.
                return false;
            }
        }).ConfigureAwait(false); // Stay on the background thread
    }

    // --- Old Algorithm Validation Logic ---
    public static async Task<LicenseValidationResult> ValidateOldLicenseSystemAsync()
    {
        // This expiry check uses the local clock, not network time, so it has no LKGT fallback.
        return await Task.Run(() =>
        {
            try
            {
                // --- STEP 1: Offline Status Check & Expiry (License.lic) ---
                LicenseInfo LInfo = null;
                string computerId = ComputerInfo.GetComputerId();
                var keyManager = new KeyManager(computerId);
                string oldLicenseFile = Path.Combine(Application.StartupPath, "License.lic");

                // Load and validate the .lic file
                int loadResult = keyManager.LoadSuretyFile(oldLicenseFile, ref LInfo);

                // A load result below 1 is treated as rejection, the same as in the new-format
                // check.
                if (loadResult < 1 || LInfo == null)
                {
                    // Failed to load/validate the old key (invalid/corrupted)
                    if (File.Exists(oldLicenseFile)) File.Delete(oldLicenseFile);
                    return LicenseValidationResult.Invalid;
                }

                string licenseKey = LInfo.ProductKey;

                if (keyManager.ValidKey(ref licenseKey))
                {
                    KeyValuesClass oldLicenseInfo = new KeyValuesClass();

                    // Decompose the key to get the embedded Expiration Date
                    if (keyManager.DisassembleKey(licenseKey, ref oldLicenseInfo))
                    {
                        // 1A. Expiry Check
                        if (DateTime.Now.Date > oldLicenseInfo.Expiration.Date)
                        {
                            File.Delete(oldLicenseFile);
                            // The file is deleted, so the next start asks for activation.
                            return LicenseValidationResult.Expired;
                        }

                        // --- STEP 2: Invalid Key Check ---
                        if (!InvalidLicense_CheckOldLogic())
                        {
                            return LicenseValidationResult.Invalid;
                        }

                        // --- STEP 3: Local Validation & New Algorithm Compatibility Check ---
                        if (!License_Check_NewOldLogic())
                        {
                            return LicenseValidationResult.Invalid;
                        }

                        // STEP 4: All checks complete.
                        return LicenseValidationResult.Valid;
                    }
                }

                // Fail-safe for cases not covered
                File.Delete(oldLicenseFile);
                return LicenseValidationResult.Invalid;
            }
            catch (Exception ex)
            {
                // An exception keeps License.lic on disk and returns OtherError rather than
                // Invalid.
                return LicenseValidationResult.OtherError;
            }
        });
    }
    private static bool InvalidLicense_CheckOldLogic()
    {
        return true;
    }
    private static bool License_Check_NewOldLogic()
    {

        return true;
    }
    // --- Cancelled ID Check Logic ---

    public static async Task<LicenseValidationResult> CheckCancelledIDsAsync()
    {
        try
        {
            var licenseService = new OnlineLicenseService();
            
            string computerId = ComputerInfo.GetComputerId();
            
            bool isCancelled = await licenseService.IsIDCancelledOnlineAsync(computerId);

            // When the lookup throws, the method returns Valid, so an unreachable service never
            // blocks startup.
            if (isCancelled)
            {
                return LicenseValidationResult.CancelledID;
            }

            // If the ID is NOT cancelled:
            return LicenseValidationResult.Valid;
        }
        catch (Exception ex)
        {
            // Errors in this check do not block the application.

                return LicenseValidationResult.Valid;

        }
    }
    // --- Placeholder Classes and Data Structures ---

    public class ActivationResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string Status { get; set; } // Status determines whether a license is active or not.
    }

    public class OnlineLicenseService
    {
        public async Task<ActivationResult> ActivateLicenseAsync(string licenseKey, string productId, string fullName, string softwareVersion)
        {
            await Task.Delay(100);
            return new ActivationResult { Success = true, Message = "Activated", Status = "active" };
        }

        public async Task<ActivationResult> ValidateLicenseAsync(string licenseKey, string productId)
        {
            await Task.Delay(100);
            return new ActivationResult { Success = true, Message = "License Active", Status = "active" };
        }

        public async Task LogInstallationAsync(string licenseKey, string fullName)
        {
            await Task.Delay(50);
        }

        // Placeholder for the cancelled ID check logic
        public async Task<bool> IsIDCancelledOnlineAsync(string computerId)
        {
            await Task.Delay(100);
            return false; // Default: Not cancelled
        }
    }
}
}
