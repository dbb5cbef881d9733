// Stand-in for the online servers (update site, SMS gateway, currency rates, SMTP), listening on
// 127.0.0.1. HTTP requests may come directly or through it as http_proxy ("GET http://host/path"),
// so only the path counts:
//   GET  .../update.xml   -> <FenneLor><version/><url/></FenneLor> with the version and url it was given
//   GET  <path of url>    -> the bytes of the file it was given
//   GET  .../rates        -> {"rates":{"USD":1,"EUR":0.92,...}} from the rates it was given
//   POST .../sms          -> the gateway's answer for the form fields email, key, mask, to, message
// SMTP: a minimal dialogue (HELO/EHLO, MAIL, RCPT, DATA, RSET, NOOP, QUIT); each received message
// is written out whole.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Servers
{
    public class StandInServer
    {
        private readonly string _version;
        private readonly string _url;
        private readonly string _file;
        private readonly IDictionary<string, decimal> _rates;
        private readonly TextWriter _log;
        private readonly TcpListener _http;
        private readonly TcpListener _smtp;
        private int _smsCount;

        public int HttpPort { get; }
        public int SmtpPort { get; }

        public StandInServer(int httpPort, int smtpPort, string version, string url, string file,
            IDictionary<string, decimal> rates, TextWriter log)
        {
            HttpPort = httpPort;
            SmtpPort = smtpPort;
            _version = version;
            _url = url;
            _file = file;
            _rates = rates;
            _log = TextWriter.Synchronized(log);
            _http = new TcpListener(IPAddress.Loopback, httpPort);
            _smtp = new TcpListener(IPAddress.Loopback, smtpPort);
        }

        public void Start()
        {
            _http.Start();
            _smtp.Start();
            new Thread(() => Accept(_http, Answer)) { IsBackground = true }.Start();
            new Thread(() => Accept(_smtp, Converse)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _http.Stop();
            _smtp.Stop();
        }

        private void Accept(TcpListener listener, Action<StreamReader, StreamWriter> serve)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() =>
                {
                    try
                    {
                        using (client)
                        using (NetworkStream stream = client.GetStream())
                            serve(new StreamReader(stream, Encoding.ASCII),
                                new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true });
                    }
                    catch (Exception ex)
                    {
                        _log.WriteLine("Connection failed: " + ex.Message);
                    }
                }) { IsBackground = true }.Start();
            }
        }

        private void Answer(StreamReader reader, StreamWriter writer)
        {
            // "GET /path HTTP/1.1", or "GET http://host/path HTTP/1.1" when used as a proxy.
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            if (request.Length < 2) return;
            string method = request[0];
            string path = new Uri(new Uri("http://127.0.0.1/"), request[1]).AbsolutePath;
            int length = 0;
            string header;
            // Only a Content-Length body is read; a chunked request body, which HTTP/1.1 servers
            // accept, is not decoded here.
            while (!string.IsNullOrEmpty(header = reader.ReadLine()))
            {
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(header.Substring(15).Trim());
                else if (header.StartsWith("Expect: 100-continue", StringComparison.OrdinalIgnoreCase))
                    writer.Write("HTTP/1.1 100 Continue\r\n\r\n");
            }
            char[] form = new char[length];
            for (int read = 0; read < length; )
                read += reader.Read(form, read, length - read);
            _log.WriteLine("HTTP " + method + " " + request[1]);

            string status = "200 OK";
            string type = "text/plain";
            byte[] body;
            if (method == "POST" && path.EndsWith("/sms"))
            {
                body = Encoding.UTF8.GetBytes(Sms(HttpUtility.ParseQueryString(new string(form))));
            }
            else if (path.EndsWith("/update.xml") && _version != null)
            {
                type = "text/xml";
                body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<FenneLor>\r\n  <version>" +
                    System.Security.SecurityElement.Escape(_version) + "</version>\r\n  <url>" +
                    System.Security.SecurityElement.Escape(_url) + "</url>\r\n</FenneLor>\r\n");
            }
            else if (_url != null && path == new Uri(_url).AbsolutePath)
            {
                type = "application/octet-stream";
                body = File.ReadAllBytes(_file);
            }
            else if (path.EndsWith("/rates") && _rates.Count > 0)
            {
                type = "application/json";
                body = Encoding.UTF8.GetBytes("{\"rates\":{" +
                    string.Join(",", _rates.Select(r => "\"" + r.Key + "\":" + r.Value.ToString(CultureInfo.InvariantCulture))) + "}}");
            }
            else
            {
                status = "404 Not Found";
                body = Encoding.UTF8.GetBytes("Not found: " + path);
            }

            writer.Write("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length +
                "\r\nConnection: close\r\n\r\n");
            writer.BaseStream.Write(body, 0, body.Length);
        }

        private string Sms(System.Collections.Specialized.NameValueCollection fields)
        {
            _log.WriteLine("SMS email=" + fields["email"] + " key=" + fields["key"] + " mask=" + fields["mask"] +
                " to=" + fields["to"] + " message=" + fields["message"]);
            string to = fields["to"] ?? "";
            if (string.IsNullOrEmpty(fields["email"]) || string.IsNullOrEmpty(fields["key"]))
                return "Error: no account given (email and key are required)";
            if (to.TrimStart('+').Length < 7 || !to.TrimStart('+').All(char.IsDigit))
                return "Error: invalid number " + to;
            if (string.IsNullOrEmpty(fields["message"]))
                return "Error: empty message";
            return "OK: message " + Interlocked.Increment(ref _smsCount) + " sent to " + to;
        }

        private void Converse(StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("220 127.0.0.1 stand-in SMTP ready");
            var message = new StringBuilder();
            string from = "", line;
            var to = new List<string>();
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "HELO" || verb == "EHLO") writer.WriteLine("250 127.0.0.1");
                else if (verb == "MAIL") { from = line.Substring(line.IndexOf(':') + 1).Trim(); writer.WriteLine("250 OK"); }
                else if (verb == "RCPT") { to.Add(line.Substring(line.IndexOf(':') + 1).Trim()); writer.WriteLine("250 OK"); }
                else if (verb == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    message.Clear();
                    while ((line = reader.ReadLine()) != null && line != ".")
                        message.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                    _log.WriteLine("MAIL from " + from + " to " + string.Join(", ", to) + Environment.NewLine + message);
                    to.Clear();
                    writer.WriteLine("250 OK: message accepted");
                }
                else if (verb == "RSET") { to.Clear(); writer.WriteLine("250 OK"); }
                else if (verb == "NOOP") writer.WriteLine("250 OK");
                else if (verb == "QUIT") { writer.WriteLine("221 Bye"); break; }
                else writer.WriteLine("502 Command not implemented");
            }
        }
    }
}
