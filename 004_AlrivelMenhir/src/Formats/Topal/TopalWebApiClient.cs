/*
 * Logs in to the service and hands out one API object per resource, all sharing this client and
 * its configuration. Each resource property builds its API object on first read and returns the
 * cached one afterwards. Initialize overrides the WebApiRestClientBase hook and posts the
 * configured credentials as a form to the token route under BaseAddress. A failed answer becomes
 * an HttpRequestException. On success the returned access token is placed on the HttpClient's
 * default headers, so requests sent later through that HttpClient carry it.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalWebApiClient : WebApiRestClientBase
    {
        /// <summary>
        /// The same configuration instance is passed to every API object created below. The invoice
        /// APIs use its BaseAddress as the root of their routes.
        /// </summary>
        private readonly TopalConfiguration _config;
        private TopalClientApi _clients;
        private TopalFiscalYearApi _fiscalYears;
        private TopalAccountAreaApi _accountAreas;
        private TopalAccountApi _accounts;
        private TopalBankApi _banks;
        private TopalBankAccountApi _bankAccounts;
        private TopalBudgetApi _budgets;
        private TopalInterestApi _interests;
        private TopalNumRangeApi _numRanges;
        private TopalPartnerApi _partners;
        private TopalPayTermApi _payTerms;
        private TopalPayTypeApi _payTypes;
        private TopalTransactionApi _transactions;
        private TopalPartyApi _parties;
        private TopalCurrencyApi _currencies;
        private TopalLanguageApi _languages;
        private TopalCountryApi _countries;
        private TopalCostCenterApi _costCenters;
        private TopalPayableInvoicesApi _payableInvoices;
        private TopalReceivableInvoiceApi _receivableInvoices;
        private TopalVatApi _vats;
        private TopalDefaultsApi _defaults;

        /// <summary>
        /// A null configuration is rejected at once with ArgumentNullException, rather than failing
        /// later in Initialize or inside an API object.
        /// </summary>
        public TopalWebApiClient(TopalConfiguration config)
        {
            _config = config ?? throw new System.ArgumentNullException(nameof(config));
        }

        /// <summary>
        /// Each property builds its API object only when its field is still null and then keeps it.
        /// Passing this lets the API object send its requests through this client.
        /// </summary>
        public TopalClientApi Clients => _clients ?? (_clients = new TopalClientApi(this, _config));
        public TopalFiscalYearApi FiscalYears => _fiscalYears ?? (_fiscalYears = new TopalFiscalYearApi(this, _config));
        public TopalAccountAreaApi AccountAreas => _accountAreas ?? (_accountAreas = new TopalAccountAreaApi(this, _config));
        public TopalAccountApi Accounts => _accounts ?? (_accounts = new TopalAccountApi(this, _config));
        public TopalBankApi Banks => _banks ?? (_banks = new TopalBankApi(this, _config));
        public TopalBankAccountApi BankAccounts => _bankAccounts ?? (_bankAccounts = new TopalBankAccountApi(this, _config));
        public TopalBudgetApi Budgets => _budgets ?? (_budgets = new TopalBudgetApi(this, _config));
        public TopalInterestApi Interests => _interests ?? (_interests = new TopalInterestApi(this, _config));
        public TopalNumRangeApi NumRanges => _numRanges ?? (_numRanges = new TopalNumRangeApi(this, _config));
        public TopalPartnerApi Partners => _partners ?? (_partners = new TopalPartnerApi(this, _config));
        public TopalPayTermApi PayTerms => _payTerms ?? (_payTerms = new TopalPayTermApi(this, _config));
        public TopalPayTypeApi PayTypes => _payTypes ?? (_payTypes = new TopalPayTypeApi(this, _config));
        public TopalTransactionApi Transactions => _transactions ?? (_transactions = new TopalTransactionApi(this, _config));
        public TopalPartyApi Parties => _parties ?? (_parties = new TopalPartyApi(this, _config));
        public TopalCurrencyApi Currencies => _currencies ?? (_currencies = new TopalCurrencyApi(this, _config));
        public TopalLanguageApi Languages => _languages ?? (_languages = new TopalLanguageApi(this, _config));
        public TopalCountryApi Countries => _countries ?? (_countries = new TopalCountryApi(this, _config));
        public TopalCostCenterApi CostCenters => _costCenters ?? (_costCenters = new TopalCostCenterApi(this, _config));
        public TopalPayableInvoicesApi PayableInvoices => _payableInvoices ?? (_payableInvoices = new TopalPayableInvoicesApi(this, _config));
        public TopalReceivableInvoiceApi ReceivableInvoices => _receivableInvoices ?? (_receivableInvoices = new TopalReceivableInvoiceApi(this, _config));
        public TopalVatApi Vats => _vats ?? (_vats = new TopalVatApi(this, _config));
        public TopalDefaultsApi Defaults => _defaults ?? (_defaults = new TopalDefaultsApi(this, _config));

        /// <summary>
        /// Gets a token for the given HttpClient and attaches it to that client.
        /// </summary>
        protected override async Task Initialize(HttpClient httpClient)
        {
            TopalCredentials credentials = new TopalCredentials(_config);

            // The token address is BaseAddress joined to token through CreateRoute, so base/ gives
            // base/token.
            string route = TopalRoute.CreateRoute(_config.BaseAddress, TopalRoute.Token);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, route);
            // FormUrlEncodedContent sends the credential pairs in list order as an
            // application/x-www-form-urlencoded body.
            request.Content = new FormUrlEncodedContent(credentials.Parameters);
            
            var response = await httpClient.SendAsync(request);

            // The body is read before the status check, so a failed login can still report the
            // service's message.
            string body = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                // An empty body leaves resp null, and the message part of the exception is then
                // empty. For example, a 401 gives Login failed with status Unauthorized (401):
                // followed by the message.
                var resp = !string.IsNullOrEmpty(body) ? _json.Deserialize<TopalResponse>(body) : null;
                throw new HttpRequestException($"Login failed with status {response.StatusCode} ({(int) response.StatusCode}): {resp?.Message}");
            }

            // On success the body is read as TopalAccessToken. Its access_token is added through
            // AddBearer to the default headers, so it applies to each later request sent through
            // this HttpClient.
            var token = _json.Deserialize<TopalAccessToken>(body);
            httpClient.DefaultRequestHeaders.AddBearer(token.access_token);
        }
    }
}
