/*
 * Budget CRUD within a client's fiscal year. ClientId 3 and FiscalYearId 7 give
 * {Clients}/3/{FiscalYears}/7/{Budgets}, where the braced parts are TopalRoute constants.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalBudgetApi : TopalCrudApiBase<TopalBudget, int>
    {
        public TopalBudgetApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}/{query.FiscalYearId}/{TopalRoute.Budgets}";
        }
    }
}
