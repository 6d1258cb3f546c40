/*
 * Extension methods that set or read Authorization headers with the Basic or Bearer scheme, on
 * both HttpClient request headers and WebHeaderCollection.
 */
using System;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace Alrivel.Menhir
{
    public static class HttpHeadersExtensions
    {
        private const string BearerPrefix = "Bearer";
        private const string BasicPrefix = "Basic";

        public static void AddBasicAuth(this HttpRequestHeaders headers, string username, string password)
        {
            // Basic credentials are "username:password" in ASCII, then Base64-encoded; "user" and
            // "pw" give "dXNlcjpwdw==". Non-ASCII characters become '?'.
            var encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(username + ":" + password));
            headers.Authorization = new AuthenticationHeaderValue(BasicPrefix, encoded);
        }

        public static void AddBearer(this HttpRequestHeaders headers, string token)
        {
            headers.Authorization = new AuthenticationHeaderValue(BearerPrefix, token);
        }

        public static string GetBearer(this HttpRequestHeaders headers)
        {
            // The scheme must match "Bearer" exactly, including case; any other scheme, or no
            // header at all, gives null.
            if (headers.Authorization?.Scheme == BearerPrefix)
            {
                return headers.Authorization.Parameter;
            }
            return null;
        }

        public static void AddBasicAuth(this WebHeaderCollection headers, string username, string password)
        {
            var encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(username + ":" + password));
            // Add appends to an existing Authorization value instead of replacing it, unlike the
            // HttpRequestHeaders overloads, which assign.
            headers.Add("Authorization", new AuthenticationHeaderValue(BasicPrefix, encoded).ToString());
        }

        public static void AddBearer(this WebHeaderCollection headers, string token)
        {
            headers.Add("Authorization", new AuthenticationHeaderValue(BearerPrefix, token).ToString());
        }
    }
}
