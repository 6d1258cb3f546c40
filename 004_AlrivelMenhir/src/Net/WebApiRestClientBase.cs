using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// A client of a REST web API that sends and receives JSON. One HttpClient serves all
    /// requests; the derived class prepares it (sign-in, headers) in Initialize, which runs once
    /// before the first request.
    /// </summary>
    public abstract class WebApiRestClientBase : IDisposable
    {
        private const string JsonMediaType = "application/json";

        protected readonly JsonSerializer _json = new JsonSerializer();
        private readonly HttpClient _httpClient = new HttpClient();
        private readonly SemaphoreSlim _initializeLock = new SemaphoreSlim(1, 1);
        private bool _initialized;

        protected abstract Task Initialize(HttpClient httpClient);

        private async Task<HttpClient> GetClient()
        {
            if (!_initialized)
            {
                await _initializeLock.WaitAsync();
                try
                {
                    if (!_initialized)
                    {
                        await Initialize(_httpClient);
                        _initialized = true;
                    }
                }
                finally
                {
                    _initializeLock.Release();
                }
            }
            return _httpClient;
        }

        /// <summary>
        /// The undisposed response of a GET; the caller disposes it.
        /// </summary>
        public async Task<HttpResponseMessage> GetResponse(string uri)
        {
            var client = await GetClient();
            return await client.GetAsync(uri);
        }

        public async Task<T> GetObject<T>(string uri)
        {
            using (var response = await GetResponse(uri))
            {
                return await ReadObject<T>(response);
            }
        }

        public Task<List<T>> GetObjects<T>(string uri)
        {
            return GetObject<List<T>>(uri);
        }

        /// <summary>
        /// Gets an object without failing on an error status, which the result then tells.
        /// </summary>
        public async Task<WebApiResponse<T>> FindObject<T>(string uri)
        {
            using (var response = await GetResponse(uri))
            {
                string body = response.Content == null ? null : await response.Content.ReadAsStringAsync();
                T value = response.IsSuccessStatusCode && !string.IsNullOrEmpty(body) ? _json.Deserialize<T>(body) : default(T);
                return new WebApiResponse<T>(response.StatusCode, response.ReasonPhrase, body, value);
            }
        }

        public Task<List<T>> FindObjects<T>(string uri, ODataQuery query)
        {
            string queryString = query?.ToString();
            return GetObjects<T>(string.IsNullOrEmpty(queryString) ? uri : uri + "?" + queryString);
        }

        /// <summary>
        /// Posts the value and returns the object the server sends back (default when it sends
        /// nothing).
        /// </summary>
        public async Task<T> PostObject<T>(string uri, T value)
        {
            var client = await GetClient();
            using (var response = await client.PostAsync(uri, CreateContent(value)))
            {
                return await ReadObject<T>(response);
            }
        }

        public async Task PutObject<T>(string uri, T value)
        {
            var client = await GetClient();
            using (var response = await client.PutAsync(uri, CreateContent(value)))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        public async Task DeleteObject(string uri)
        {
            var client = await GetClient();
            using (var response = await client.DeleteAsync(uri))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        private HttpContent CreateContent(object value)
        {
            return new StringContent(_json.Serialize(value), Encoding.UTF8, JsonMediaType);
        }

        private async Task<T> ReadObject<T>(HttpResponseMessage response)
        {
            response.EnsureSuccessStatusCode();
            string body = response.Content == null ? null : await response.Content.ReadAsStringAsync();
            return string.IsNullOrEmpty(body) ? default(T) : _json.Deserialize<T>(body);
        }

        public void Dispose()
        {
            _httpClient.Dispose();
            _initializeLock.Dispose();
        }
    }

    /// <summary>
    /// The outcome of a request that does not throw on an error status.
    /// </summary>
    public class WebApiResponse<T>
    {
        private readonly HttpStatusCode _statusCode;
        private readonly string _reasonPhrase;
        private readonly string _body;

        public WebApiResponse(HttpStatusCode statusCode, string reasonPhrase, string body, T value)
        {
            _statusCode = statusCode;
            _reasonPhrase = reasonPhrase;
            _body = body;
            Object = value;
        }

        public T Object { get; private set; }

        public bool IsSuccess => (int)_statusCode >= 200 && (int)_statusCode <= 299;

        public bool IsNotFound => _statusCode == HttpStatusCode.NotFound;

        /// <summary>
        /// Throws an HttpRequestException with the status and the body when the request failed.
        /// </summary>
        public void ThrowOnFail()
        {
            if (!IsSuccess)
                throw new HttpRequestException($"Request failed with status {_statusCode} ({(int)_statusCode}) {_reasonPhrase}: {_body}");
        }
    }
}
