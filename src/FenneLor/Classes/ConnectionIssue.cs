/*
 * Enumerates kinds of connection failure, with None for no problem and Unknown for anything
 * uncategorised.
 */
namespace FenneLor.Classes
{
    /// <summary>
    /// Categories of connection problem.
    /// </summary>
    public enum ConnectionIssue
    {
        None,
        SystemClock,
        CertificateInterception,
        CertificateOther,
        Proxy,
        Dns,
        Port443Blocked,
        ConnectionReset,
        Unknown
    }
}
