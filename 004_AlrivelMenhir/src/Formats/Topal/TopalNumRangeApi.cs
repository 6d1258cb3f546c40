/*
 * Number-range CRUD within a client's fiscal year. ClientId 3 and FiscalYearId 7 give
 * {Clients}/3/{FiscalYears}/7/{NumRanges}, where the braced parts are TopalRoute constants.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalNumRangeApi : TopalCrudApiBase<TopalNumRange, int>
    {
        public TopalNumRangeApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}/{query.FiscalYearId}/{TopalRoute.NumRanges}";
        }
    }
}
