/*
 * Wraps every call the client makes to the licensing web server. All calls share one static
 * HttpClient, built when the type initializes, with a 15-second timeout and the system proxy.
 * Activation and validation post form-encoded fields and parse the JSON reply into
 * ActivationResult; empty replies and exceptions become failed results instead of being thrown.
 * The session heartbeat, install log and expiry notice ignore both the reply and any error, while
 * the active-user query returns -1 on failure. Product IDs are Base64-encoded except in the
 * install log, and activation failures are sorted by exception text into user guidance.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using LicenseKey.Core;

namespace FenneLor.Licensing
{
    public class OnlineLicenseService
    {
        // Shared static HttpClient keeps the TCP/TLS connection alive and avoids
        // socket exhaustion. Creating a new HttpClient per request leaves sockets
        // in TIME_WAIT and forces a fresh TLS handshake every time.
        private static readonly HttpClient _sharedClient = CreateSharedClient();

        /// <summary>
        /// Called once, from the static field initializer. Assigning
        /// ServicePointManager.SecurityProtocol is process-wide and replaces the previous setting
        /// with TLS 1.2 alone, so other connections in the process are affected too.
        /// </summary>
        private static HttpClient CreateSharedClient()
        {
            // Force TLS 1.2 — Windows servers may require it
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // Takes the proxy from the Windows system settings, so requests follow the same proxy
            // configuration as other system-proxied traffic.
            var handler = new HttpClientHandler
            {
                Proxy = System.Net.WebRequest.GetSystemWebProxy(),
                UseProxy = true
            };

            // The timeout applies to each request on the shared client. When it elapses,
            // HttpClient throws TaskCanceledException, which the methods below catch separately.
            var client = new HttpClient(handler)
            {
                Timeout = TimeSpan.FromSeconds(15)
            };

            return client;
        }

        // Production URLs
        private static readonly string ActivateUrl = "https://www.license-server.example/Activate.php";
        private static readonly string ValidateUrl = "https://www.license-server.example/Validate.php";
        private static readonly string SessionUrl = "https://www.license-server.example/update_session.php";
        private static readonly string InstallLogUrl = "https://www.license-server.example/log_install.php";
        private static readonly string ActiveUsersUrl = "https://www.license-server.example/get_active_users.php";

        /// <summary>
        /// Posts the key, the Base64 product ID, the name and the version, then parses the body
        /// without checking the HTTP status. A non-JSON error page throws during parsing and lands
        /// in the last catch, while an empty body or JSON null parses to null and becomes a failed
        /// result. Network and parse failures are never thrown to the caller; it reads Success and
        /// Message.
        /// </summary>
        public async Task<ActivationResult> ActivateLicenseAsync(string licenseKey, string productId,
                                                                  string fullName, string version)
        {
            try
            {
                var values = new Dictionary<string, string>
                {
                    { "license_key", licenseKey },
                    { "product_id", Base64Encode(productId) },
                    { "full_name", fullName },
                    { "version", version }
                };

                var content = new FormUrlEncodedContent(values);

                var serverResponse = await _sharedClient.PostAsync(ActivateUrl, content).ConfigureAwait(false);
                string jsonResponse = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);

                var response = JsonConvert.DeserializeObject<ActivationResult>(jsonResponse);
                return response ?? new ActivationResult { Success = false, Message = "Empty response from server." };
            }
            catch (HttpRequestException httpEx)
            {
                // LikelyIpBlock is decided from the whole exception chain. The message text is
                // chosen from the outer and first inner messages only.
                return new ActivationResult
                {
                    Success = false,
                    Message = GetFirewallFriendlyMessage(httpEx),
                    LikelyIpBlock = IsConnectionResetSignature(httpEx)
                };
            }
            catch (TaskCanceledException)
            {
                // Reached when the 15-second timeout elapses. LikelyIpBlock is left unset here,
                // and fixed text is used instead of GetFirewallFriendlyMessage.
                return new ActivationResult
                {
                    Success = false,
                    Message = "Connection timed out. This may be caused by a firewall or proxy blocking the connection.\n\n" +
                              "Please ask your IT department to allow access to:\n" +
                              "• https://www.license-server.example (Port 443/HTTPS)\n\n" +
                            "If you cannot unblock this, please contact support on WhatsApp:\n" +
                            "0300-0000000 — Copy your Product ID and send it for manual activation."
                };
            }
            catch (Exception ex)
            {
                // Takes JSON parse errors and any other failure, including a null productId that
                // makes Base64Encode throw. All of them go through the same message classifier as
                // network errors.
                return new ActivationResult
                {
                    Success = false,
                    Message = GetFirewallFriendlyMessage(ex),
                    LikelyIpBlock = IsConnectionResetSignature(ex)
                };
            }
        }

        // One-shot server validate: single HTTPS round-trip, the server's
        // response is returned to the caller as-is.
        public async Task<ActivationResult> ValidateLicenseAsync(string licenseKey, string productId, string softwareVersion = "")
        {
            try
            {
                // A null or empty version is replaced with the executing assembly's four-part
                // Version string. If reading that throws, Unknown is sent instead.
                if (string.IsNullOrEmpty(softwareVersion))
                {
                    try { softwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
                    catch { softwareVersion = "Unknown"; }
                }

                var values = new Dictionary<string, string>
                {
                    { "license_key", licenseKey },
                    { "product_id", Base64Encode(productId) },
                    { "software_version", softwareVersion }
                };
                var content = new FormUrlEncodedContent(values);

                var serverResponse = await _sharedClient.PostAsync(ValidateUrl, content).ConfigureAwait(false);
                string jsonResponse = await serverResponse.Content.ReadAsStringAsync().ConfigureAwait(false);

                var response = JsonConvert.DeserializeObject<ActivationResult>(jsonResponse);

                // Status error marks an empty or null reply, which keeps it distinct from the
                // network_error status set in the catches below.
                if (response == null)
                {
                    return new ActivationResult
                    {
                        Success = false,
                        Status = "error",
                        Message = "Empty server response."
                    };
                }
                return response;
            }
            catch (TaskCanceledException)
            {
                return new ActivationResult
                {
                    Success = false,
                    Status = "network_error",
                    Message = "Validation request timed out."
                };
            }
            catch (Exception ex)
            {
                // HttpRequestException has no catch of its own here, unlike activation. Connection
                // failures arrive here with Status network_error and the raw exception message.
                return new ActivationResult
                {
                    Success = false,
                    Status = "network_error",
                    Message = ex.Message
                };
            }
        }

        // Session heartbeat - posts to update_session.php
        public async Task UpdateSessionAsync(string productId, string fullName, string softwareVersion)
        {
            try
            {
                var values = new Dictionary<string, string>
                {
                    { "product_id", Base64Encode(productId) },
                    { "full_name", fullName },
                    { "software_version", softwareVersion },
                };

                var content = new FormUrlEncodedContent(values);

                // The response is neither read nor checked. Only exceptions are caught, so an HTTP
                // error status still completes normally.
                await _sharedClient.PostAsync(SessionUrl, content).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Silently fail - don't disrupt user experience for heartbeat
            }
        }

        public async Task LogInstallationAsync(string licenseKey, string fullName)
        {
            try
            {
                // product_id here is the raw value from ComputerInfo.GetComputerId, not
                // Base64-encoded as in the other calls. install_date is local time in
                // year-month-day order with 24-hour time and no zone.
                var values = new Dictionary<string, string>
                {
                    { "license_key", licenseKey },
                    { "full_name", fullName },
                    { "product_id", ComputerInfo.GetComputerId() },
                    { "windows_version", ComputerInfo.GetWindowsVersion() },
                    { "windows_id", ComputerInfo.GetWindowsDigitalProductId() },
                    { "install_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }
                };

                var content = new FormUrlEncodedContent(values);

                await _sharedClient.PostAsync(InstallLogUrl, content).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Silently fail - don't disrupt user experience for logging
            }
        }

        /// <summary>
        /// Get the count of users currently active, as reported by the server.
        /// </summary>
        public async Task<int> GetActiveUserCountAsync()
        {
            try
            {
                // GetStringAsync throws on a non-success HTTP status, and that also ends in the -1
                // result.
                string jsonResponse = await _sharedClient.GetStringAsync(ActiveUsersUrl).ConfigureAwait(false);
                var result = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonResponse);

                if (result != null && result.ContainsKey("user_count"))
                {
                    // Json.NET boxes JSON integers as long, which Convert.ToInt32 accepts, as it
                    // does a numeric string. A value of 12 gives 12 and a JSON null gives 0, while
                    // a non-numeric string or an out-of-range number throws and yields -1.
                    return Convert.ToInt32(result["user_count"]);
                }

                // A reply without user_count, or a JSON null reply, returns 0, the same as zero
                // active users.
                return 0;
            }
            catch (Exception)
            {
                return -1; // -1 indicates error/offline
            }
        }

        /// <summary>
        /// Notify server that this client's license has just expired.
        /// </summary>
        public async Task NotifyExpiryAsync(string licenseKey, string productId)
        {
            try
            {
                string softwareVersion;
                try { softwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
                catch { softwareVersion = "Unknown"; }

                var values = new Dictionary<string, string>
                {
                    { "license_key", licenseKey },
                    { "product_id", Base64Encode(productId) },
                    { "software_version", softwareVersion },
                    { "client_expired_at", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }
                };

                var content = new FormUrlEncodedContent(values);
                // Reuses the validation endpoint, adding client_expired_at in the install log's
                // local-time format to the usual validate fields. The reply is discarded.
                await _sharedClient.PostAsync(ValidateUrl, content).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Silently fail - client is already expired
            }
        }

        /// <summary>
        /// Encodes the UTF-8 bytes of the text; for example, abc (hex bytes 61 62 63) becomes YWJj.
        /// A null argument makes GetBytes throw ArgumentNullException, which every caller's catch
        /// absorbs.
        /// </summary>
        private string Base64Encode(string text)
        {
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Detects the TCP-reset / "An existing connection was forcibly closed" signature
        /// anywhere in the exception chain.
        /// </summary>
        private static bool IsConnectionResetSignature(Exception ex)
        {
            // Walk the exception chain
            Exception e = ex;
            // Checks every level of the chain, not only the outermost, since the socket error may
            // sit in an inner exception. For example, an HttpRequestException whose inner
            // exception reads "The underlying connection was closed" returns true at the second
            // level. Matching is case-insensitive substring search.
            while (e != null)
            {
                string msg = (e.Message ?? "").ToLowerInvariant();
                if (msg.Contains("connection was reset") ||
                    msg.Contains("forcibly closed") ||
                    msg.Contains("an unexpected error occurred on a send") ||
                    msg.Contains("underlying connection was closed") ||
                    msg.Contains("connection was closed") ||
                    msg.Contains("existing connection was forcibly closed"))
                {
                    return true;
                }
                // SocketException errorcode 10054 = WSAECONNRESET
                if (e is System.Net.Sockets.SocketException se &&
                    se.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionReset)
                {
                    return true;
                }
                e = e.InnerException;
            }
            return false;
        }

        /// <summary>
        /// Flags are built from the outer message plus only the first inner message, lowercased and
        /// joined with a space. isConnReset, by contrast, walks the full chain. The first matching
        /// branch wins, in the order reset, blocked, DNS, SSL, timeout, then generic text, so a
        /// message containing both proxy and timed out returns the blocked text.
        /// </summary>
        private string GetFirewallFriendlyMessage(Exception ex)
        {
            string msg = ex.Message ?? "";
            string inner = ex.InnerException != null ? ex.InnerException.Message : "";
            string combined = (msg + " " + inner).ToLower();

            // These are plain substring tests, so any occurrence of 403, or of dns, tls or ssl
            // inside a longer word, also sets a flag.
            bool isBlocked = combined.Contains("403") || combined.Contains("forbidden") || combined.Contains("proxy") ||
                           combined.Contains("blocked");
            bool isTimeout = combined.Contains("timeout") || combined.Contains("timed out");
            bool isDns = combined.Contains("no such host") || combined.Contains("name resolution") || combined.Contains("dns");
            bool isSsl = combined.Contains("ssl") || combined.Contains("tls") || combined.Contains("certificate") || combined.Contains("secure channel");
            bool isConnReset = IsConnectionResetSignature(ex);

            // Connection reset is checked first, before the firewall/DNS/SSL/timeout cases.
            if (isConnReset)
            {
                return "Your internet is working, but the connection to our activation server is being reset by your " +
                       "network provider's route. This is a known issue with some ISPs and is not a problem with your PC.\n\n" +
                       "EASY FIX (free, about 2 minutes):\n" +
                       "1. Install Cloudflare WARP from https://1.1.1.1\n" +
                       "2. Turn WARP ON\n" +
                       "3. Click Register again\n\n" +
                       "If you cannot install software, contact support on WhatsApp:\n" +
                       "0300-0000000 — Copy your Product ID and send it for manual activation.";
            }
            // isBlocked is tested before DNS, so a message mentioning both a proxy and no such
            // host gets the firewall text.
            if (isBlocked)
            {
                return "Your network firewall or proxy is blocking the activation server.\n\n" +
                       "Please ask your IT department to allow access to:\n" +
                       "• https://www.license-server.example (Port 443/HTTPS)\n\n" +
                       "If you cannot unblock this, contact support on WhatsApp:\n" +
                       "0300-0000000 — Copy your Product ID and send it for manual activation.";
            }
            else if (isDns)
            {
                return "Cannot resolve the activation server address.\n\n" +
                       "This usually means:\n" +
                       "• No internet connection, OR\n" +
                       "• DNS is being blocked by your network\n\n" +
                       "Please check your internet connection or ask IT to allow DNS resolution for:\n" +
                       "• license-server.example\n\n" +
                       "For manual activation, contact support on WhatsApp: 0300-0000000";
            }
            else if (isSsl)
            {
                return "A secure connection could not be established with the activation server.\n\n" +
                       "This may be caused by:\n" +
                       "• Corporate SSL inspection/proxy\n" +
                       "• Outdated Windows security certificates\n\n" +
                       "Please ask IT to whitelist: https://www.license-server.example\n\n" +
                       "For manual activation, contact support on WhatsApp: 0300-0000000";
            }
            else if (isTimeout)
            {
                return "Connection timed out while reaching the activation server.\n\n" +
                       "This may be caused by a firewall or slow internet connection.\n\n" +
                       "Please ask your IT department to allow access to:\n" +
                       "• https://www.license-server.example (Port 443/HTTPS)\n\n" +
                       "For manual activation, contact support on WhatsApp: 0300-0000000";
            }
            else
            {
                return "Could not connect to the activation server.\n\n" +
                       "Please check your internet connection and try again.\n\n" +
                       "If you are behind a corporate firewall, ask IT to allow:\n" +
                       "• https://www.license-server.example (Port 443/HTTPS)\n\n" +
                       "For manual activation, contact support on WhatsApp: 0300-0000000";
            }
        }
    }

}
