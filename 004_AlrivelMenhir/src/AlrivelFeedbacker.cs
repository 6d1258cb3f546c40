/*
 * Sends a feedback entry to a web endpoint as a form-encoded HTTP POST. The caller sets the text
 * properties and then calls one of the Send overloads. The shorter overloads forward to the full
 * one with a fixed default address, no credentials and UTF-8. The full overload packs the assembly
 * name and the five properties into one body and blocks until the response arrives.
 */
using System;
using Alrivel.Menhir.Base;
using System.IO;
using System.Net;
using System.Text;

namespace Alrivel.Menhir
{
    public class AlrivelFeedbacker
    {
        private const string DefaultWebAddress = @"https://feedback.example/op.php?request=submit&type=feedback";

        public string Subject { get; set; }

        public string Message { get; set; }

        public string Channel { get; set; }

        public string Mail { get; set; }

        public string Data { get; set; }

        public void Send()
        {
            Send(DefaultWebAddress);
        }

        public void Send(string sendWebAddress)
        {
            Send(sendWebAddress, null, Encoding.UTF8);
        }

        public void Send(string sendWebAddress, ICredentials sendCredentials, Encoding sendEncoding)
        {
            var product = AssemblyHelper.PeakAssembly.GetName().Name;
            // Null properties become empty strings, so every form field is present in the body
            // even when it is empty.
            var subject = Subject ?? string.Empty;
            var message = Message ?? string.Empty;
            var channel = Channel ?? string.Empty;
            var mail = Mail ?? string.Empty;
            var data = Data ?? string.Empty;

            // At least one of subject or message must be non-empty; channel, mail and data may all
            // be empty.
            if (subject == string.Empty && message == string.Empty)
            {
                throw new Exception("Subject and message is null or empty");
            }

            // Each value is turned into bytes with sendEncoding, Base64-encoded, then URL-encoded,
            // because Base64 uses '+', '/' and '=', which clash with form syntax. Example: subject
            // "Hi" in UTF-8 gives bytes 48 69, Base64 "SGk=", sent as "SGk%3D".
            var postData = string.Format("product={0}&subject={1}&message={2}&channel={3}&mail={4}&data={5}",
                WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(product))),
                WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(subject))),
                WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(message))),
                WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(channel))),
                WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(mail))),
                WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(data))));
            // After URL-encoding, the body holds only ASCII characters, so with UTF-8 the byte
            // count equals the character count.
            var dataBytes = sendEncoding.GetBytes(postData);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sendWebAddress);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must equal the number of bytes written to the request stream below.
            request.ContentLength = dataBytes.Length;
            if (sendCredentials != null)
            {
                request.Credentials = sendCredentials;
            }
            using (var requestStream = request.GetRequestStream())
            {
                requestStream.Write(dataBytes, 0, dataBytes.Length);

                // GetResponse completes the exchange; an HTTP error status surfaces here as a
                // WebException thrown to the caller.
                using (var response = request.GetResponse())
                using (var responseStream = response.GetResponseStream())
                using (var reader = new StreamReader(responseStream))
                {
                    var responseString = reader.ReadToEnd();
                }
            }

        }
    }
}
