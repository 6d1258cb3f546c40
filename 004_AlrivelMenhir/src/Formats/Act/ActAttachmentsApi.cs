/*
 * Downloads the file attached to an Act history record. GetByHistoryId requests
 * api/attachments/history/{id} and wraps the raw response body in an ActAttachmentStream, taking
 * the name and size from the response headers.
 */
using Alrivel.Menhir.Formats.Act.Objects;
using Alrivel.Menhir.Net;
using System;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Formats.Act
{
    public class ActAttachmentsApi
    {
        protected readonly WebApiRestClientBase _client;
        protected readonly ActConfiguration _config;

        public ActAttachmentsApi(WebApiRestClientBase client, ActConfiguration config)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public async Task<ActAttachmentStream> GetByHistoryId(string id)
        {
            var uri = ActRoute.CreateSingleRoute(_config.BaseAddress, $"{ActRoute.Attachments}/history", id);

            var response = await _client.GetResponse(uri);

            // Both the Content-Disposition and Content-Length headers must be present; if either
            // is missing, the property access throws. The returned stream is read later, for
            // example by ActAttachmentStream.Save.
            return new ActAttachmentStream
            {
                Id = id,
                Name = response.Content.Headers.ContentDisposition.FileName,
                Length = response.Content.Headers.ContentLength.Value,
                Content = response.Content.ReadAsStreamAsync().GetAwaiter().GetResult()
            };
        }
    }
}
