/*
 * Plain settable properties with no logic of their own, grouped into network checks, certificate
 * details, clock checks and a closing summary with the full report text.
 */
using System;
using System.Net.Security;

namespace FenneLor.Classes
{
    /// <summary>
    /// What ConnectionDiagnostics.RunAsync found, step by step, with its report.
    /// </summary>
    public class ConnectionDiagnosticsResult
    {
        public bool DnsOk { get; set; }
        public string ResolvedAddress { get; set; }
        public bool TcpOk { get; set; }
        public bool ProxyInUse { get; set; }
        public string ProxyAddress { get; set; }
        public bool HttpsOk { get; set; }
        public string HttpsError { get; set; }
        public bool ConnectionResetSignature { get; set; }
        public bool ProxyBypassOk { get; set; }

        public bool CertificateSeen { get; set; }
        public string CertSubject { get; set; }
        public string CertIssuer { get; set; }
        public string CertRoot { get; set; }
        /// <summary>
        /// A flags value: SslPolicyErrors.None means no policy error was recorded.
        /// </summary>
        public SslPolicyErrors CertErrors { get; set; }
        public string InterceptorName { get; set; }

        public bool NtpOk { get; set; }
        /// <summary>
        /// A TimeSpan defaults to zero, so ClockDrift alone cannot tell an unmeasured clock from
        /// one with no drift; this flag does.
        /// </summary>
        public bool ClockChecked { get; set; }
        public TimeSpan ClockDrift { get; set; }
        public bool ClockOk { get; set; }

        public ConnectionIssue PrimaryIssue { get; set; }
        public string ShortSummary { get; set; }
        public string Report { get; set; }
    }
}
