/*
 * Runs a fixed sequence of network checks against the licence server and turns the results into a
 * diagnosis and a readable report. RunAsync runs the steps in order and writes each finding both
 * into a shared ConnectionDiagnosticsResult and into a text report tagged per line. Later steps
 * read earlier results: TCP is skipped when DNS fails, and the HTTPS retry without the proxy runs
 * only when HTTPS failed through a configured proxy. TryHttpsAsync fills the certificate fields
 * through a temporary process-wide validation callback. Classify then picks one ConnectionIssue
 * from the filled result, and AppendRecommendation writes the matching advice and summary.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace FenneLor.Classes
{
    /// <summary>
    /// Network diagnostics for the licence server connection.
    ///
    /// WHY: many users see "connection was reset" / "could not establish trust relationship"
    /// when the program runs. The cause is almost always NOT the program - it is the user's
    /// network: a firewall, antivirus HTTPS-scanning, a corporate/transparent proxy, HTTPS
    /// inspection (SSL interception The product the certificate is traced to - Sophos etc. - is
    /// NAMED in the report), a wrong PC clock, or an internet provider route that drops the
    /// connection.
    ///
    /// This class runs a completely separate step-by-step check (DNS, TCP 443, proxy, HTTPS,
    /// certificate, time servers, clock), tells the user WHAT is wrong and HOW to fix it, and
    /// produces a report that can be sent to support.
    /// </summary>
    public static class ConnectionDiagnostics
    {
        /// <summary>Licence server host.</summary>
        public const string ServerHost = "www.fennelor.com";
        /// <summary>
        /// Only reachability matters here. TryHttpsAsync treats any HTTP response from this address
        /// as success, because it never checks the status code.
        /// </summary>
        private const string TestUrl   = "https://" + ServerHost + "/Validate.php";

        // Products whose HTTPS-inspection certificates we can recognise and NAME in the report.
        // Knowing the product lets us give EXACT fix instructions (and "ask IT" emails) instead of
        // the vague "security certificate problem". Values are human readable product names.
        private static readonly string[][] KnownInterceptors = new string[][]
        {
            new[] { "sophos",        "Sophos"            },
            new[] { "cyberoam",      "Cyberoam (Sophos)" },
            new[] { "fortinet",      "Fortinet FortiGate"},
            new[] { "fortigate",     "Fortinet FortiGate"},
            new[] { "kaspersky",     "Kaspersky"         },
            new[] { "eset",          "ESET"              },
            new[] { "avast",         "Avast"             },
            new[] { "avg",           "AVG"               },
            new[] { "bitdefender",   "Bitdefender"       },
            new[] { "quick heal",    "Quick Heal"        },
            new[] { "seqrite",       "Seqrite"           },
            new[] { "norton",        "Norton"            },
            new[] { "mcafee",        "McAfee"            },
            new[] { "trend micro",   "Trend Micro"       },
            new[] { "webroot",       "Webroot"           },
            new[] { "zscaler",       "Zscaler"           },
            new[] { "palo alto",     "Palo Alto Networks"},
            new[] { "check point",   "Check Point"       },
            new[] { "checkpoint",    "Check Point"       },
            new[] { "cisco",         "Cisco"             },
            new[] { "umbrella",      "Cisco Umbrella"    },
            new[] { "netskope",      "Netskope"          },
            new[] { "watchguard",    "WatchGuard"        },
            new[] { "sonicwall",     "SonicWall"         },
            new[] { "barracuda",     "Barracuda"         },
            new[] { "untangle",      "Untangle"          },
            new[] { "pfsense",       "pfSense"           },
            new[] { "forcepoint",    "Forcepoint"        },
            new[] { "blue coat",     "Symantec Blue Coat"},
            new[] { "bluecoat",      "Symantec Blue Coat"},
            new[] { "huawei",        "Huawei"            },
            new[] { "mikrotik",      "MikroTik"          }
        };

        /// <summary>
        /// Guards the certificate fields of the result. The validation callback that writes them
        /// runs on whatever thread performs the TLS handshake, not on the caller's thread.
        /// </summary>
        private static readonly object _certLock = new object();

        /// <summary>
        /// A network failure in any step does not end the run: each step has its own catch that
        /// turns the failure into a report line, and the result's flags stay false for any step
        /// that did not succeed. The finished text is stored in Report, next to PrimaryIssue and
        /// ShortSummary.
        /// </summary>
        public static async Task<ConnectionDiagnosticsResult> RunAsync(IProgress<string> progress)
        {
            ConnectionDiagnosticsResult r = new ConnectionDiagnosticsResult();
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("=== Connection Diagnostics ===");
            sb.AppendLine("Time:     " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.AppendLine("Machine:  " + Environment.MachineName);
            sb.AppendLine("Windows:  " + Environment.OSVersion.VersionString);
            // Reading the version has its own try, so a failure there only drops this one header
            // line.
            try { sb.AppendLine("Version:  " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString()); } catch { }
            sb.AppendLine("Server:   " + ServerHost);
            sb.AppendLine();

            // ---------------------------------------------------------------
            // STEP 1 - DNS (name resolution)
            // ---------------------------------------------------------------
            Report(progress, "Step 1/7: Checking DNS...");
            try
            {
                // Off the UI thread - DNS can block
                IPAddress[] addresses = await Task.Run(() => Dns.GetHostAddresses(ServerHost));
                // Only the first resolved address is recorded. TCP and HTTPS later connect by host
                // name, so they may use a different address.
                if (addresses != null && addresses.Length > 0)
                {
                    r.DnsOk = true;
                    r.ResolvedAddress = addresses[0].ToString();
                    sb.AppendLine("[OK]   DNS: resolved to " + r.ResolvedAddress);
                }
                else
                {
                    sb.AppendLine("[FAIL] DNS: no address returned");
                }
            }
            catch (Exception dns)
            {
                sb.AppendLine("[FAIL] DNS: " + dns.Message);
            }

            // ---------------------------------------------------------------
            // STEP 2 - TCP port 443 (is the firewall letting us connect at all?)
            // ---------------------------------------------------------------

            Report(progress, "Step 2/7: Checking TCP port 443...");

            // TCP is tried only after DNS succeeded. Otherwise a skip line is written and TcpOk
            // stays false; Classify checks DnsOk before TcpOk, so this case is reported as a DNS
            // problem.
            if (r.DnsOk)
            {
                try
                {
                    using (TcpClient tcp = new TcpClient())
                    {
                        Task connectTask = tcp.ConnectAsync(ServerHost, 443);

                        // Consume the TCP exception even if the 5s race loses - otherwise the
                        // task faults unobserved (UnobservedTaskException).
                        connectTask.ContinueWith(t => { var e = t.Exception; }, TaskContinuationOptions.OnlyOnFaulted);

                        // There are three outcomes. If the connect finishes within 5 s without a
                        // fault, the result is OK. If the task has faulted by the time it is
                        // checked, whether inside the window or just after it, its innermost
                        // message is shown. If it is still pending after 5 s, a timeout is
                        // reported.
                        if (await Task.WhenAny(connectTask, Task.Delay(5000)) == connectTask && !connectTask.IsFaulted)
                        {
                            r.TcpOk = true;
                            sb.AppendLine("[OK]   TCP 443: connected");
                        }
                        else if (connectTask.IsFaulted)
                        {
                            sb.AppendLine("[FAIL] TCP 443: " + InnermostMessage(connectTask.Exception));
                        }
                        else
                        {
                            sb.AppendLine("[FAIL] TCP 443: timed out after 5 seconds");
                        }
                    }
                }
                catch (Exception tcp)
                {
                    sb.AppendLine("[FAIL] TCP 443: " + InnermostMessage(tcp));
                }
            }
            else
            {
                sb.AppendLine("[SKIP] TCP 443: DNS failed");
            }

            // ---------------------------------------------------------------
            // STEP 3 - Proxy (is the traffic going through an intercepting proxy?)
            // ---------------------------------------------------------------
            try
            {
                Uri target   = new Uri("https://" + ServerHost + "/");
                IWebProxy sysProxy = WebRequest.GetSystemWebProxy();
                Uri proxyUri = sysProxy != null ? sysProxy.GetProxy(target) : null;
                // GetProxy returns the target itself when the system settings send that address
                // direct. So a proxy counts as in use only when a different URI comes back.
                r.ProxyInUse = proxyUri != null && !proxyUri.Equals(target);
                r.ProxyAddress = r.ProxyInUse ? proxyUri.ToString() : null;
                sb.AppendLine(r.ProxyInUse ? "[INFO] Windows proxy: " + r.ProxyAddress : "[INFO] Windows proxy: none");
            }
            catch { sb.AppendLine("[INFO] Windows proxy: could not be read"); }

            // ---------------------------------------------------------------
            // STEP 4 - HTTPS handshake + certificate (the big one)
            // ---------------------------------------------------------------
            Report(progress, "Step 3/7: Checking secure connection (HTTPS)...");

            // The first attempt uses the system proxy. The whole exception is kept, not only a
            // flag, so the reset signature can be searched for through its full inner chain.
            Exception httpsEx = await TryHttpsAsync(useProxy: true, r: r);
            if (httpsEx == null)
            {
                r.HttpsOk = true;
                sb.AppendLine("[OK]   HTTPS: licence server reachable");
            }
            else
            {
                r.HttpsError = InnermostMessage(httpsEx);
                r.ConnectionResetSignature = IsConnectionReset(httpsEx);
                sb.AppendLine("[FAIL] HTTPS: " + r.HttpsError);
            }

            // If a proxy is configured, retest WITHOUT it - some proxies break the HTTPS
            // connection that a direct one works through.
            if (!r.HttpsOk && r.ProxyInUse)
            {
                Report(progress, "Step 4/7: Checking HTTPS without the proxy...");
                // This second call reuses r, so a certificate captured here overwrites the one
                // recorded on the first attempt.
                Exception noProxyEx = await TryHttpsAsync(useProxy: false, r: r);
                if (noProxyEx == null)
                {
                    r.ProxyBypassOk = true;
                    sb.AppendLine("[OK]   HTTPS without proxy: works - the PROXY is blocking the connection");
                }
                else
                {
                    sb.AppendLine("[FAIL] HTTPS without proxy: " + InnermostMessage(noProxyEx));
                }
            }
            else
            {
                sb.AppendLine(r.HttpsOk ? "[SKIP] HTTPS without proxy: not needed" : "[SKIP] HTTPS without proxy: no proxy configured");
            }

            // Certificate report
            Report(progress, "Step 5/7: Checking security certificate...");
            // CertificateSeen is set only by the callback in TryHttpsAsync. Without a handshake,
            // none of the certificate fields are filled.
            if (r.CertificateSeen)
            {
                sb.AppendLine("[INFO] Certificate issued to: " + r.CertSubject);
                sb.AppendLine("[INFO] Certificate issued by: " + r.CertIssuer);
                if (!string.IsNullOrEmpty(r.CertRoot) && r.CertRoot != r.CertIssuer)
                    sb.AppendLine("[INFO] Certificate root:      " + r.CertRoot);

                // Issuer and root are searched together, so a product name found in either one
                // counts. When CertRoot is null, the joined text still works and only the issuer
                // is searched.
                r.InterceptorName = DetectInterceptor(r.CertIssuer + " " + r.CertRoot);

                // With no policy errors, a recognised product means this PC already trusts the
                // inspecting certificate. That case is reported as information, not as a failure.
                if (r.CertErrors == SslPolicyErrors.None)
                {
                    if (r.InterceptorName != null)
                        sb.AppendLine("[INFO] HTTPS is inspected by " + r.InterceptorName +
                                      ", but this PC trusts it - no problem.");
                    else
                        sb.AppendLine("[OK]   Certificate: valid");
                }
                else if ((r.CertErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
                {
                    // Chain errors with no recognised product still get a name, taken through
                    // ShortName from the root, or from the issuer when no root was read. Example:
                    // a root of "CN=Office Gateway CA, O=Example" gives "a firewall or antivirus
                    // (certificate issued by: Office Gateway CA)".
                    if (r.InterceptorName == null)
                        r.InterceptorName = "a firewall or antivirus (certificate issued by: " +
                                            ShortName(r.CertRoot ?? r.CertIssuer) + ")";
                    sb.AppendLine("[FAIL] Certificate: NOT trusted - HTTPS is being intercepted by " +
                                  r.InterceptorName);
                }
                else
                {
                    sb.AppendLine("[FAIL] Certificate: " + r.CertErrors);
                }
            }
            else
            {
                // No certificate even though TCP connected means the socket opened but the TLS
                // handshake never delivered one.
                sb.AppendLine(r.TcpOk ? "[INFO] Certificate: none received (connection closed before the secure handshake)" : "[SKIP] Certificate: no connection");
            }

            // ---------------------------------------------------------------
            // STEP 5 - Time servers (UDP 123 - not needed for normal use)
            // ---------------------------------------------------------------
            Report(progress, "Step 6/7: Checking time servers (UDP 123)...");
            try
            {
                // The 7-second token limits the whole retrying lookup. Timeout, cancellation and
                // any other failure all land in the catch as a warning. Classify never reads
                // NtpOk, so this step cannot decide the diagnosis.
                using (System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(7)))
                {
                    DateTime ntp = await LicenseManager.GetNetworkTimeWithRetriesAsync(cts.Token);
                    r.NtpOk = true;
                    sb.AppendLine("[OK]   Time servers (UDP 123): " + ntp.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            catch
            {
                sb.AppendLine("[WARN] Time servers (UDP 123): unreachable - recommended to allow, not required");
            }

            // ---------------------------------------------------------------
            // STEP 6 - PC clock (a wrong clock makes ALL secure connections fail)
            // ---------------------------------------------------------------
            Report(progress, "Step 7/7: Checking the PC clock...");
            try
            {
                // Plain HTTP is used here so that no certificate check stands between the request
                // and the Date header; a wrong clock would itself break such a check. Any failure,
                // including the 6-second timeout, leaves ClockChecked false, and Classify then
                // does not blame the clock.
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(6) })
                {
                    // Any reachable site carrying a Date header
                    HttpResponseMessage resp = await client.GetAsync("http://www.google.com");
                    if (resp.Headers.Date.HasValue)
                    {
                        r.ClockChecked = true;
                        DateTime serverUtc = resp.Headers.Date.Value.UtcDateTime;
                        // Duration makes the drift absolute, so fast and slow clocks are treated
                        // alike, and the 5-minute limit is inclusive. Example: a PC 8 minutes
                        // ahead gives 480 s, so TotalMinutes is 8, which is over 5, ClockOk is
                        // false and the line reads "wrong by 8 minutes". A difference of exactly
                        // 300 s still passes.
                        r.ClockDrift = (DateTime.UtcNow - serverUtc).Duration();
                        r.ClockOk    = r.ClockDrift.TotalMinutes <= 5;
                        sb.AppendLine(r.ClockOk
                            ? "[OK]   PC clock: accurate (difference " + r.ClockDrift.TotalSeconds.ToString("F0") + "s)"
                            : "[FAIL] PC clock: wrong by " + r.ClockDrift.TotalMinutes.ToString("F0") + " minutes");
                    }
                    else
                    {
                        sb.AppendLine("[WARN] PC clock: could not be checked");
                    }
                }
            }
            catch { sb.AppendLine("[WARN] PC clock: could not be checked"); }

            // ---------------------------------------------------------------
            // Diagnosis
            // ---------------------------------------------------------------
            r.PrimaryIssue = Classify(r);

            sb.AppendLine();
            sb.AppendLine("=== Result ===");
            // Classify must have run before this call, because AppendRecommendation switches on
            // PrimaryIssue and also writes ShortSummary into r.
            AppendRecommendation(sb, r);

            r.Report = sb.ToString();
            return r;
        }

        /// <summary>
        /// One real HTTPS request to the licence server. A custom validation callback
        /// records the certificate so we can report exactly WHO is intercepting.
        /// </summary>
        private static async Task<Exception> TryHttpsAsync(bool useProxy, ConnectionDiagnosticsResult r)
        {
            // The callback already installed is captured first, so the observer can defer to it
            // and the finally block can put it back. The method returns null once any HTTP
            // response arrives, and otherwise returns the caught exception, including the
            // cancellation raised by the 12-second timeout.
            RemoteCertificateValidationCallback previous = ServicePointManager.ServerCertificateValidationCallback;

            // The observer never changes the trust decision; recording the certificate is only a
            // side effect. The ServicePointManager callback is process-wide, so other connections
            // in the program may pass through it while it is installed.
            RemoteCertificateValidationCallback observer = (sender, cert, chain, errors) =>
            {
                // Keep the previous callback's decision for every connection.
                bool result = previous != null
                    ? previous(sender, cert, chain, errors)
                    : errors == SslPolicyErrors.None;

                // Any failure while recording is swallowed, so it cannot alter the trust decision
                // that is returned.
                try
                {
                    // Only record the licence server's certificate, not those of other connections.
                    HttpWebRequest request = sender as HttpWebRequest;
                    bool isServerRequest = request != null &&
                        string.Equals(request.RequestUri.Host, ServerHost, StringComparison.OrdinalIgnoreCase);
                    // A certificate counts as the server's if its subject contains "fennelor",
                    // even when the sender is not an HttpWebRequest for ServerHost. If the subject
                    // lacks that text, only the request check can match.
                    bool isServerCert = cert != null &&
                        (cert.Subject ?? "").IndexOf("fennelor", StringComparison.OrdinalIgnoreCase) >= 0;

                    // cert is tested again here because isServerRequest can be true while the
                    // certificate is null.
                    if ((isServerRequest || isServerCert) && cert != null)
                    {
                        lock (_certLock)
                        {
                            r.CertificateSeen = true;
                            r.CertSubject     = cert.Subject;
                            r.CertIssuer      = cert.Issuer;
                            r.CertErrors      = errors;
                            // The last chain element is the root end of the chain. With a missing
                            // or empty chain, CertRoot keeps whatever it held before.
                            if (chain != null && chain.ChainElements.Count > 0)
                                r.CertRoot = chain.ChainElements[chain.ChainElements.Count - 1].Certificate.Subject;
                        }
                    }
                }
                catch { }

                return result;
            };

            try
            {
                // This assignment sets the protocol for the whole process, and it stays in effect
                // after the method returns.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                // The observer is installed before the client is built, so this request's
                // handshake runs through it.
                ServicePointManager.ServerCertificateValidationCallback = observer;

                HttpClientHandler handler = new HttpClientHandler();
                // With useProxy, the system proxy is set explicitly; without it, every proxy is
                // bypassed. RunAsync relies on this difference to blame the proxy when only the
                // direct attempt works.
                if (useProxy)
                {
                    handler.Proxy    = WebRequest.GetSystemWebProxy();
                    handler.UseProxy = true;
                }
                else
                {
                    handler.UseProxy = false; // direct, bypass any proxy
                }

                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(12) })
                {
                    await client.GetAsync(TestUrl);
                    return null;
                }
            }
            catch (Exception ex)
            {
                return ex;
            }
            finally
            {
                // The previous callback is restored only if the observer is still installed. If
                // other code replaced it in the meantime, that newer callback is left alone.
                if (ServicePointManager.ServerCertificateValidationCallback == observer)
                    ServicePointManager.ServerCertificateValidationCallback = previous;
            }
        }

        /// <summary>
        /// The order of the checks is the priority, and the first match wins. A clock that was
        /// checked and found more than 5 minutes off gives SystemClock even when HTTPS worked.
        /// Chain errors outrank other certificate errors, and both outrank the proxy, DNS and port
        /// findings. With DNS and TCP working, a failed HTTPS attempt that saw no certificate gives
        /// ConnectionReset even without a reset message. Unknown is left only when a certificate
        /// was seen without errors and HTTPS still failed without a reset signature.
        /// </summary>
        private static ConnectionIssue Classify(ConnectionDiagnosticsResult r)
        {
            if (r.ClockChecked && !r.ClockOk)               return ConnectionIssue.SystemClock;
            if (r.HttpsOk)                                  return ConnectionIssue.None;
            if (r.CertificateSeen && (r.CertErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
                                                            return ConnectionIssue.CertificateInterception;
            if (r.CertificateSeen && r.CertErrors != SslPolicyErrors.None)
                                                            return ConnectionIssue.CertificateOther;
            if (r.ProxyBypassOk)                            return ConnectionIssue.Proxy;
            if (!r.DnsOk)                                   return ConnectionIssue.Dns;
            if (!r.TcpOk)                                   return ConnectionIssue.Port443Blocked;
            if (r.ConnectionResetSignature || !r.CertificateSeen)
                                                            return ConnectionIssue.ConnectionReset;
            return ConnectionIssue.Unknown;
        }

        /// <summary>
        /// Each case sets ShortSummary and writes its advice lines. The footer listing the network
        /// access needed is appended after the switch for every issue, None included.
        /// </summary>
        private static void AppendRecommendation(StringBuilder sb, ConnectionDiagnosticsResult r)
        {
            switch (r.PrimaryIssue)
            {
                case ConnectionIssue.None:
                    r.ShortSummary = "Connection to the licence server works.";
                    sb.AppendLine("[OK] The licence server is reachable from this PC.");
                    break;

                case ConnectionIssue.SystemClock:
                    // ClockDrift is absolute, so the summary does not say whether the clock is
                    // fast or slow.
                    r.ShortSummary = "The PC clock is wrong by " + r.ClockDrift.TotalMinutes.ToString("F0") + " minutes.";
                    sb.AppendLine("The PC clock is wrong. This breaks all secure (HTTPS) connections.");
                    sb.AppendLine("Fix: Windows Settings > Time & Language > turn ON 'Set time automatically', then 'Sync now'.");
                    break;

                // InterceptorName is never null on this path. RunAsync fills it, at worst with the
                // fallback description, whenever a certificate with chain errors was seen, and
                // Classify uses the same condition to reach this case.
                case ConnectionIssue.CertificateInterception:
                    r.ShortSummary = "HTTPS is being intercepted by " + r.InterceptorName + ".";
                    sb.AppendLine("HTTPS inspection by " + r.InterceptorName + " is replacing the server's security certificate,");
                    sb.AppendLine("so the connection is refused for safety.");
                    sb.AppendLine();
                    sb.AppendLine("Please ask your IT department to:");
                    sb.AppendLine("  1. Add " + ServerHost + " to the HTTPS / SSL inspection EXCLUSION list");
                    sb.AppendLine("     of " + r.InterceptorName + ".");
                    sb.AppendLine("  2. If it is antivirus on this PC, add the site to the antivirus");
                    sb.AppendLine("     web protection / HTTPS scanning exclusions.");
                    sb.AppendLine("  3. Keep outbound TCP port 443 open to " + ServerHost + ".");
                    break;

                case ConnectionIssue.CertificateOther:
                    r.ShortSummary = "Security certificate problem (" + r.CertErrors + ").";
                    sb.AppendLine("The security certificate could not be verified (" + r.CertErrors + ").");
                    sb.AppendLine("This is usually a network login page (hotel/office Wi-Fi) or a DNS redirect.");
                    sb.AppendLine("Try another internet connection, or ask IT to check DNS for " + ServerHost + ".");
                    break;

                // ProxyAddress is filled here, because ProxyBypassOk can only be set when
                // ProxyInUse was true.
                case ConnectionIssue.Proxy:
                    r.ShortSummary = "The proxy server is blocking the licence server.";
                    sb.AppendLine("The Windows proxy (" + r.ProxyAddress + ") is blocking the connection.");
                    sb.AppendLine("Ask IT to allow https://" + ServerHost + " through the proxy.");
                    break;

                case ConnectionIssue.Dns:
                    r.ShortSummary = "No internet, or DNS is blocked.";
                    sb.AppendLine("The server name could not be resolved.");
                    sb.AppendLine("Check the internet connection. If other websites work, ask IT to allow DNS for " + ServerHost + ".");
                    break;

                case ConnectionIssue.Port443Blocked:
                    r.ShortSummary = "Port 443 (HTTPS) is blocked.";
                    sb.AppendLine("Outbound TCP port 443 to " + ServerHost + " is blocked by a firewall.");
                    sb.AppendLine("Ask IT to allow outbound TCP 443 (HTTPS) to " + ServerHost + ".");
                    break;

                case ConnectionIssue.ConnectionReset:
                    r.ShortSummary = "The connection is being reset on the network route.";
                    sb.AppendLine("DNS and port 443 work, but the connection is closed before the secure handshake.");
                    sb.AppendLine("Usually the internet provider's route or a firewall rule. Not a problem with this PC.");
                    sb.AppendLine("Fix: install Cloudflare WARP from https://1.1.1.1, turn it ON and try again,");
                    sb.AppendLine("or ask IT to check the firewall logs for " + ServerHost + ".");
                    break;

                default:
                    r.ShortSummary = "The licence server could not be reached.";
                    sb.AppendLine("The cause could not be identified. Please send this report to support.");
                    break;
            }

            sb.AppendLine();
            sb.AppendLine("Network access needed by FenneLor:");
            sb.AppendLine("  - Outbound TCP 443 (HTTPS) to " + ServerHost + "  (required)");
            sb.AppendLine("  - No HTTPS/SSL inspection for " + ServerHost + "  (required)");
            sb.AppendLine("  - Outbound UDP 123 (time servers)                        (recommended)");
        }

        /// <summary>
        /// A null reporter is allowed, so callers may run the checks without any progress output.
        /// </summary>
        private static void Report(IProgress<string> progress, string message)
        {
            if (progress != null) progress.Report(message);
        }

        /// <summary>
        /// Match the certificate issuer text against names of well-known network appliances and
        /// antivirus/firewall products. Returns the product name (e.g. "Sophos") or null.
        /// </summary>
        private static string DetectInterceptor(string certText)
        {
            if (string.IsNullOrEmpty(certText)) return null;

            // The display name comes from the first entry whose needle matches, so table order
            // decides between names. Spelling variants are separate entries that share one display
            // name.
            foreach (string[] pair in KnownInterceptors)
            {
                string needle = pair[0];
                // \b boundary so e.g. "eset" does not match inside an unrelated longer word
                if (Regex.IsMatch(certText, @"\b" + Regex.Escape(needle) + @"\b", RegexOptions.IgnoreCase))
                    return pair[1];
            }
            return null;
        }

        /// <summary>Shorten a distinguished name "CN=Sophos SSL CA, O=Sophos, C=US" to its CN/O value.</summary>
        private static string ShortName(string distinguishedName)
        {
            // Example: "CN=Gateway CA, O=Example Ltd" gives "Gateway CA", and "O=Example Ltd,
            // C=US" gives "Example Ltd". Text with neither part is returned unchanged, and null or
            // empty text gives "unknown".
            if (string.IsNullOrEmpty(distinguishedName)) return "unknown";
            Match m = Regex.Match(distinguishedName, "CN=([^,]+)");
            if (m.Success) return m.Groups[1].Value.Trim();
            m = Regex.Match(distinguishedName, "O=([^,]+)");
            return m.Success ? m.Groups[1].Value.Trim() : distinguishedName;
        }

        private static string InnermostMessage(Exception ex)
        {
            if (ex == null) return "";
            // An AggregateException is flattened and its first inner exception taken, then the
            // chain is followed to the deepest InnerException. Example: an aggregate around an
            // HTTP exception around a socket exception yields the socket exception's message. A
            // null exception gives an empty string.
            if (ex is AggregateException ae) ex = ae.Flatten().InnerException ?? ex;
            while (ex.InnerException != null) ex = ex.InnerException;
            return ex.Message;
        }

        /// <summary>True if the exception chain carries the classic TCP-reset signature.</summary>
        private static bool IsConnectionReset(Exception ex)
        {
            // Each level of the InnerException chain is tested in turn; for an AggregateException
            // only its first inner exception is followed. Messages are lower-cased before the
            // phrase checks, and any one matching phrase, or a socket error of ConnectionReset, is
            // enough to return true.
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                string m = (e.Message ?? "").ToLowerInvariant();
                if (m.Contains("connection was reset") ||
                    m.Contains("forcibly closed") ||
                    m.Contains("an unexpected error occurred on a send") ||
                    m.Contains("underlying connection was closed") ||
                    m.Contains("connection was closed"))
                    return true;

                if (e is SocketException se && se.SocketErrorCode == SocketError.ConnectionReset)
                    return true;
            }
            return false;
        }
    }
}
