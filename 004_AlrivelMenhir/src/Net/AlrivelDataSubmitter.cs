/*
 * Posts a text payload to a web address as a URL-encoded form whose product and data fields hold
 * Base64 strings. It returns true once a response has been read. The short overload fixes UTF-8
 * and no credentials.
 */
using Alrivel.Menhir.Base;
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using System.IO;

namespace Alrivel.Menhir.Net
{
    public class AlrivelDataSubmitter
    {

        public bool SendByHttpPost(string sendWebAddress, string data)
        {
            return this.SendByHttpPost(sendWebAddress, data, null, Encoding.UTF8);
        }

        public bool SendByHttpPost(string sendWebAddress, string data, ICredentials sendCredentials, Encoding sendEncoding)
        {
            // Null, empty or whitespace-only data sends nothing and returns false.
            if (string.IsNullOrWhiteSpace(data))
            {
                return false;
            }

            string product = AssemblyHelper.PeakAssembly.GetName().Name;

            // Each value becomes bytes, then Base64, then URL-encoded so + / = survive form
            // parsing; with UTF-8, data "hi" becomes aGk= and then aGk%3D.
            var postData = string.Format("product={0}&data={1}", WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(product))), WebUtility.UrlEncode(Convert.ToBase64String(sendEncoding.GetBytes(data))));
            var byteArray = sendEncoding.GetBytes(postData);
            
            var request = (HttpWebRequest)WebRequest.Create(sendWebAddress);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // Counted in sendEncoding bytes, so it equals exactly what is written below.
            request.ContentLength = byteArray.Length;

            if (sendCredentials != null)
            {
                request.Credentials = sendCredentials;
            }

            // There is no try/catch, so failures from GetRequestStream or GetResponse reach the
            // caller as exceptions rather than false.
            using (var dataStream = request.GetRequestStream())
            {
                dataStream.Write(byteArray, 0, byteArray.Length);

                var response = request.GetResponse();

                using (var responseStream = response.GetResponseStream())
                {
                    var reader = new StreamReader(response.GetResponseStream());
                    var reposeText = reader.ReadToEnd();

                    return true;
                }
            }

        }


    }
}
