// Stand-in for the LicenseKey.Core library (not served here): the members that LicenseManager,
// the online licence services, ConnectionTestForm and UserCountManager call, written from those
// callers. The machine facts are read from this machine. The licence part accepts no licence file
// and no key, ever: it is the vendor's mechanism, and no stand-in may pass a licence check.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace LicenseKey.Core
{
    public static class ComputerInfo
    {
        private static readonly string[] MachineIdFiles = { "/etc/machine-id", "/var/lib/dbus/machine-id" };

        private static string MachineIdFile() => MachineIdFiles.FirstOrDefault(File.Exists);

        /// <summary>The installation's own id: the machine-id file, or Windows' MachineGuid.</summary>
        private static string MachineId()
        {
            string file = MachineIdFile();
            if (file != null) return File.ReadAllText(file).Trim();
            return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null) as string ?? "";
        }

        /// <summary>A hash of the machine's name, installation id and processor count, as XXXX-XXXX-XXXX-XXXX-XXXX.</summary>
        public static string GetComputerId()
        {
            string facts = string.Join("|", Environment.MachineName, MachineId(), Environment.ProcessorCount,
                Environment.OSVersion.Platform);
            byte[] hash;
            using (var sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(facts));
            string hex = string.Concat(hash.Take(10).Select(b => b.ToString("X2")));
            return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
        }

        public static string GetWindowsVersion() => Environment.OSVersion.VersionString;

        /// <summary>Windows' ProductId where there is one, else the installation's id.</summary>
        public static string GetWindowsDigitalProductId()
        {
            return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductId", null) as string
                ?? MachineId();
        }

        /// <summary>When the system was installed: the time its machine-id or system folder was written.</summary>
        public static string GetWindowsInstallDate()
        {
            string file = MachineIdFile();
            DateTime installed = file != null
                ? File.GetLastWriteTimeUtc(file)
                : Directory.GetCreationTimeUtc(Environment.SystemDirectory);
            return installed.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class LicenseInfo
    {
        public string ProductKey { get; set; }
    }

    public class KeyValuesClass
    {
        public DateTime Expiration { get; set; }
    }

    public class KeyManager
    {
        /// <summary>Keys would be bound to <paramref name="computerId"/>; none is accepted for any.</summary>
        public KeyManager(string computerId)
        {
        }

        /// <summary>Accepts no licence file: always 0 (not loaded) and no licence info.</summary>
        public int LoadSuretyFile(string path, ref LicenseInfo licenseInfo)
        {
            licenseInfo = null;
            return 0;
        }

        /// <summary>Accepts no key.</summary>
        public bool ValidKey(ref string key)
        {
            return false;
        }

        /// <summary>Reads nothing out of any key.</summary>
        public bool DisassembleKey(string key, ref KeyValuesClass keyValues)
        {
            return false;
        }
    }

    public static class Nist
    {
        private static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Asks <paramref name="server"/> for the time over NTP (UDP port 123); local time.</summary>
        public static async Task<DateTime> GetNetworkTimeAsync(string server, CancellationToken cancellationToken)
        {
            Task<IPAddress[]> lookup = Dns.GetHostAddressesAsync(server);
            await Task.WhenAny(lookup, Task.Delay(Timeout.Infinite, cancellationToken)).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
            IPAddress[] addresses = await lookup.ConfigureAwait(false);
            IPAddress address = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)
                ?? addresses.FirstOrDefault()
                ?? throw new SocketException((int)SocketError.HostNotFound);

            var request = new byte[48];
            request[0] = 0x1B; // leap indicator 0, version 3, mode 3 (client)
            byte[] reply;
            using (var udp = new UdpClient(address.AddressFamily))
            using (cancellationToken.Register(() => udp.Close()))
            {
                try
                {
                    udp.Connect(address, 123);
                    await udp.SendAsync(request, request.Length).ConfigureAwait(false);
                    reply = (await udp.ReceiveAsync().ConfigureAwait(false)).Buffer;
                }
                catch (Exception) when (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }
            if (reply.Length < 48)
                throw new InvalidDataException("Short NTP reply from " + server + ".");

            // Transmit timestamp: seconds since 1900 and a 32-bit fraction, both big-endian.
            ulong seconds = (ulong)reply[40] << 24 | (ulong)reply[41] << 16 | (ulong)reply[42] << 8 | reply[43];
            ulong fraction = (ulong)reply[44] << 24 | (ulong)reply[45] << 16 | (ulong)reply[46] << 8 | reply[47];
            if (seconds == 0)
                throw new InvalidDataException("No time in the NTP reply from " + server + ".");
            return NtpEpoch.AddSeconds(seconds).AddMilliseconds(fraction * 1000.0 / 4294967296.0).ToLocalTime();
        }
    }
}
