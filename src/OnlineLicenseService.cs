using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using LicenseKey.Core;
using System.Net;

/// <summary>
/// One result shape for both activation and validation. Json.NET fills it by matching JSON keys to
/// property names, ignoring case.
/// </summary>
public class ActivationResult
{
    public bool Success { get; set; }
    public string Status { get; set; }  // e.g., "valid", "rented_not_started"
    public string Message { get; set; } // e.g., "Rental hasn't started yet"
    public DateTime? ExpiryDate { get; set; }
    public string FullName { get; set; }
}
/// <summary>
/// Activation and validation each build and dispose their own HttpClient over the Windows system
/// proxy.
/// </summary>
public class OnlineLicenseService
{
    private static readonly string ActivateUrl = "https://www.vendor.example/Activate.php";
    private static readonly string ValidateUrl = "https://www.vendor.example/Validate.php";

    /// <summary>
    /// Returns the server's JSON as-is, so Success comes from the body; the HTTP status is never
    /// checked.
    /// </summary>
    public async Task<ActivationResult> ActivateLicenseAsync(string licenseKey, string productId, string fullName, string version)
    {
        // FORCE: Tell .NET to use TLS 1.2 for this request
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

        try
        {
            var handler = new HttpClientHandler()
            {
                // SYSTEM PROXY AUTO-DETECT
                // This tells .NET to use whatever Proxy the user has in Windows Settings
                Proxy = WebRequest.GetSystemWebProxy(),
                UseProxy = true
            };

            using (HttpClient client = new HttpClient(handler))
            {
                var values = new Dictionary<string, string>
            {
                { "license_key", licenseKey },
                { "product_id", Base64Encode(productId) },
                { "full_name", fullName},
                { "version", version }
            };

                var content = new FormUrlEncodedContent(values);
                var serverResponse = await client.PostAsync(ActivateUrl, content);

                // A non-JSON body throws here and is reported as the connection message below.
                string jsonResponse = await serverResponse.Content.ReadAsStringAsync();
                // Return the whole object
                return JsonConvert.DeserializeObject<ActivationResult>(jsonResponse);
            }
        }
        catch (Exception)
        {
            // This block catches connection and SSL negotiation issues
            return new ActivationResult { Success = false, Message = "Could not connect to activation server. Please check your internet connection." };
        }
    }
    // Returns ActivationResult so both checks work
    public async Task<ActivationResult> ValidateLicenseAsync(string licenseKey, string productId)
    {
        string validationUrl = "https://www.vendor.example/validate.php";
        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

        try
        {
            var handler = new HttpClientHandler() { Proxy = WebRequest.GetSystemWebProxy(), UseProxy = true };
            using (var client = new HttpClient(handler))
            {
                var values = new Dictionary<string, string>
            {
                { "license_key", licenseKey },
                { "product_id", Base64Encode(productId) }
            };

                var serverResponse = await client.PostAsync(validationUrl, new FormUrlEncodedContent(values));
                string jsonResponse = await serverResponse.Content.ReadAsStringAsync();

                // Success is set only when Message is exactly "valid". A rejection, a null body or
                // an exception all return a bare result with Success false and no Message, so
                // callers cannot tell offline from invalid.
                var result = JsonConvert.DeserializeObject<ActivationResult>(jsonResponse);

                // CRITICAL: The server returns {"message":"valid"}, not {"success":true}
                // We must check if message is "valid" and manually set Success = true
                if (result != null && result.Message == "valid")
                {
                    result.Success = true;
                    return result;
                }
            }
        }
        catch { }

        return new ActivationResult { Success = false };
    }

    /// <summary>
    /// Must stay identical to UserCountManager.Base64Encode. A null text throws here, and the
    /// calling method catches it.
    /// </summary>
    private string Base64Encode(string text)
    {
        // 1. Convert the string to a byte array using UTF8
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(text);

        // 2. Convert the byte array to a Base64 encoded string
        return Convert.ToBase64String(byteArray);
    }

    /// <summary>
    /// Logs an admin's first installation/activation silently in the background.
    /// Fails silently if the internet is unavailable so it never disrupts the UI.
    /// </summary>

    public async Task LogInstallationAsync(string licenseKey, string fullName)
    {
        try
        {
            // Uses the default handler and whatever SecurityProtocol was last set process-wide.
            using (HttpClient client = new HttpClient())
            {
                // product_id is sent unencoded here, unlike the Base64 form used in activation and
                // validation.
                var values = new Dictionary<string, string>
                {
                    { "license_key", licenseKey },
                    { "full_name", fullName },
                    { "product_id", ComputerInfo.GetComputerId() },
                    { "windows_version", ComputerInfo.GetWindowsVersion() },
                    { "windows_id", ComputerInfo.GetWindowsDigitalProductId() },
                    { "install_date", ComputerInfo.GetWindowsInstallDate() }
                };

                var content = new FormUrlEncodedContent(values);

                // The response is not inspected; only thrown exceptions are suppressed.
                await client.PostAsync("https://www.vendor.example/log_install.php", content);
            }
        }
        catch (Exception)
        {
            // Silently fail if offline - this is just for admin tracking
        }
    }
}
