// Stand-in for the online servers the program talks to: the update site (update.xml and the
// download it names), the SMS gateway SMSManager posts to, the currency rates service of the
// converter and the SMTP server Feedback mails through. All on 127.0.0.1; see StandInServer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        // Servers.exe [--http 8765] [--smtp 2525] [--version 2.0.0.0 --url http://host/path --file local-file]
        //             [--rates USD=1,EUR=0.92,PKR=278.5]
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];

            var rates = new Dictionary<string, decimal>();
            if (options.TryGetValue("rates", out string list))
                foreach (string pair in list.Split(','))
                {
                    string[] parts = pair.Split('=');
                    rates[parts[0].Trim().ToUpperInvariant()] = decimal.Parse(parts[1], CultureInfo.InvariantCulture);
                }

            var server = new StandInServer(
                int.Parse(options.TryGetValue("http", out string http) ? http : "8765"),
                int.Parse(options.TryGetValue("smtp", out string smtp) ? smtp : "2525"),
                options.TryGetValue("version", out string version) ? version : null,
                options.TryGetValue("url", out string url) ? url : null,
                options.TryGetValue("file", out string file) ? file : null,
                rates, Console.Out);
            server.Start();
            Console.WriteLine("HTTP on 127.0.0.1:" + server.HttpPort + " (also as http_proxy), SMTP on 127.0.0.1:" + server.SmtpPort + ". Ctrl+C ends.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
