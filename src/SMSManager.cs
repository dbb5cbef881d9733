/*
 * Sends a text message by POSTing a URL-encoded form with the stored credentials, mask, recipient
 * and message to the configured endpoint. It returns the response body, or a string starting with
 * "Error sending SMS: " instead of throwing, so callers must read the text to tell success from
 * failure.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

public class SMSManager
{
    private string _apiUrl;
    private string _email;
    private string _key;
    private string _mask;

    public SMSManager(string apiUrl, string email, string key, string mask)
    {
        _apiUrl = apiUrl;
        _email = email;
        _key = key;
        _mask = mask;
    }

    public string SendSMS(string to, string message)
    {
        string result = "";

        // This sets the process-wide protocol list, so it affects every later connection in the
        // application, not only this request.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

        string mask = HttpUtility.UrlEncode(_mask);
        string text = HttpUtility.UrlEncode(message);

        // Each value is URL-encoded so an ampersand or equals sign in the message cannot split it
        // into extra fields.
        string parameters = "email=" + HttpUtility.UrlEncode(_email) + "&key=" + HttpUtility.UrlEncode(_key) + "&mask=" + mask + "&to=" + HttpUtility.UrlEncode(to) + "&message=" + text;

        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(_apiUrl);
        webRequest.Method = "POST";
        // The length is counted in UTF-8 bytes to match what the StreamWriter writes. After URL
        // encoding the form is plain ASCII, so this equals its character count.
        webRequest.ContentLength = Encoding.UTF8.GetByteCount(parameters);
        webRequest.ContentType = "application/x-www-form-urlencoded";

        try
        {
            using (StreamWriter requestWriter = new StreamWriter(webRequest.GetRequestStream()))
            {
                requestWriter.Write(parameters);
            }

            HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();

            using (StreamReader responseReader = new StreamReader(webResponse.GetResponseStream()))
            {
                result = responseReader.ReadToEnd();
            }
        }
        catch (Exception ex)
        {
            result = "Error sending SMS: " + ex.Message;
            (ex as WebException)?.Response?.Dispose();
        }

        return result;
    }
}
