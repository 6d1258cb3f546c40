/*
 * Points the shared CRUD base at the fiscal years of one client.
 */
using Alrivel.Menhir.Formats.Topal.Objects;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalFiscalYearApi
        : TopalCrudApiBase<TopalFiscalYear, int>
    {
        public TopalFiscalYearApi(TopalWebApiClient client, TopalConfiguration config)
            : base(client, config)
        {

        }

        /// <summary>
        /// Only ClientId is used, so for ClientId 3 the route is clients/3/fiscalyears and
        /// FiscalYearId is ignored.
        /// </summary>
        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}";
        }
    }
}
