/*
 * Reads a fiscal year's default settings with a single GET; it has no insert, update or delete.
 * The route needs both ids: ClientId 3 and FiscalYearId 7 give
 * {Clients}/3/{FiscalYears}/7/{Defaults}, built from TopalRoute constants.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalDefaultsApi : TopalApiBase
    {
        public TopalDefaultsApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}/{query.FiscalYearId}/{TopalRoute.Defaults}";
        }

        public Task<TopalFiscalYearDefaults> GetFiscalYearDefaults(TopalQuery query)
        {
            var uri = TopalRoute.CreateRoute(_config.BaseAddress, GetRelativeRoute(query));

            return _client.GetObject<TopalFiscalYearDefaults>(uri);
        }
    }
}
