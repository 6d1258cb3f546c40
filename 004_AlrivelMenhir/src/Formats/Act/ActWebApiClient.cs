/*
 * An Act-specific REST client. Initialize logs in against the authorize route and installs the
 * returned token. The lazily created API objects for system, contacts, companies and attachments
 * all send their requests through this client. Each property builds its object on first access,
 * returns the same instance afterwards, and shares this client and its configuration.
 */
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Net;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Formats.Act
{
    public class ActWebApiClient : WebApiRestClientBase
    {
        private const string DatabaseNameHeaderKey = "Act-Database-Name";
        private readonly ActConfiguration _config;

        public ActWebApiClient(ActConfiguration config)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        /// <summary>
        /// Sends Basic credentials, plus the database name in the Act-Database-Name header.
        /// EnsureSuccessStatusCode throws HttpRequestException on a non-2xx reply, so in that case
        /// no token is set. Otherwise the whole response body is taken as the token and added as a
        /// bearer header on DefaultRequestHeaders.
        /// </summary>
        protected override async Task Initialize(HttpClient httpClient)
        {
            var uri = $"{ ActRoute.CreateRoute(_config.BaseAddress, ActRoute.Authorize) }";

            var request = new HttpRequestMessage(HttpMethod.Get, uri);
            request.Headers.AddBasicAuth(_config.Username, _config.Password);
            request.Headers.Add(DatabaseNameHeaderKey, _config.Database);

            var response = await httpClient.SendAsync(request);

            response.EnsureSuccessStatusCode();

            var accessToken = await response.Content.ReadAsStringAsync();

            httpClient.DefaultRequestHeaders.AddBearer(accessToken);
        }

        ActSystemApi _system;

        public ActSystemApi System
        {
            get { return _system ?? (_system = new ActSystemApi(this, _config)); }
        }

        ActContactApi _contacts;

        public ActContactApi Contacts
        {
            get { return _contacts ?? (_contacts = new ActContactApi(this, _config)); }
        }


        ActCompanyApi _companies;

        public ActCompanyApi Companies
        {
            get { return _companies ?? (_companies = new ActCompanyApi(this, _config)); }
        }


        ActAttachmentsApi _attachments;

        public ActAttachmentsApi Attachments
        {
            get { return _attachments ?? (_attachments = new ActAttachmentsApi(this, _config)); }
        }
    }
}
