using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Threading.Tasks;
using LicenseKey.Core; // ComputerInfo

public static class UserCountManager
{
    /// <summary>
    /// Shared for the process lifetime so repeated heartbeats reuse connections.
    /// </summary>
    private static readonly HttpClient client = new HttpClient();

    // The endpoint that handles heartbeats
    private static readonly string sessionUrl = "https://www.vendor.example/update_session.php";

    // The endpoint that returns the current list of active users
    private static readonly string getCountUrl = "https://www.vendor.example/get_active_users.php";

    /// <summary>
    /// Sends a heartbeat to the server to mark this computer as currently active.
    /// </summary>
    public static async Task<bool> PingSessionAsync(string fullName)
    {
        // SecurityProtocol is process-wide, so this allows only TLS 1.2 for every later connection
        // in the app, not just this one. A null computer id makes Base64Encode throw, so the ping
        // returns false.
        try
        {
            // Force TLS 1.2 for this request.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // Gather data
            var values = new Dictionary<string, string>
            {
                { "product_id", Base64Encode(ComputerInfo.GetComputerId()) },
                { "full_name", fullName },
                { "software_version", Application.ProductVersion }
            };

            var content = new FormUrlEncodedContent(values);
            var response = await client.PostAsync(sessionUrl, content);

            // Only the status code matters; the response body is ignored.
            return response.IsSuccessStatusCode;
        }
        catch (Exception)
        {
            // Fail silently so the UI doesn't break
            return false;
        }
    }

    /// <summary>
    /// Fetches the count of active users along with their names and UIDs.
    /// </summary>
    public static async Task<ActiveUsersInfo> GetActiveUsersAsync()
    {
        try
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // GetStringAsync throws on a non-success status, so server errors also fall through to
            // the empty default below.
            string jsonResponse = await client.GetStringAsync(getCountUrl);

            // Deserialize the response into ActiveUsersInfo
            ActiveUsersInfo info = JsonConvert.DeserializeObject<ActiveUsersInfo>(jsonResponse);
            return info ?? new ActiveUsersInfo { user_count = 0, users = new List<ActiveUser>() };
        }
        catch
        {
            // Return a safe default indicating failure so the UI doesn't freeze on a null
            return new ActiveUsersInfo { user_count = 0, users = new List<ActiveUser>() };
        }
    }

    /// <summary>
    /// UTF-8 then Base64, matching OnlineLicenseService so the server sees one form of the id.
    /// </summary>
    private static string Base64Encode(string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text);
        return Convert.ToBase64String(bytes);
    }
}
