/*
 * Adds a PATCH send to HttpClient by building the request message with a custom method.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Alrivel.Menhir
{
    public static class HttpClientExtensions
    {
        public static async Task<HttpResponseMessage> PatchAsync(this HttpClient client, string requestUri, HttpContent content)
        {
            var method = new HttpMethod("PATCH");
            var request = new HttpRequestMessage(method, requestUri)
            {
                Content = content
            };

            // SendAsync does not throw on error status codes, so the caller must check the
            // returned response and dispose it.
            HttpResponseMessage response = await client.SendAsync(request);
            return response;
        }
    }
}
