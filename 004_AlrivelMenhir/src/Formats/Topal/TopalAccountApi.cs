/*
 * Account CRUD scoped to a client's fiscal year. ClientId 3 and FiscalYearId 7 give
 * {Clients}/3/{FiscalYears}/7/{Accounts}, where the braced parts are TopalRoute constants.
 */
using Alrivel.Menhir.Formats.Topal.Objects;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalAccountApi : TopalCrudApiBase<TopalAccount, int>
    {
        public TopalAccountApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}/{query.FiscalYearId}/{TopalRoute.Accounts}";
        }        
    }
}
