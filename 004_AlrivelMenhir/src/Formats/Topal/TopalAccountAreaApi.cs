/*
 * Account-area CRUD scoped to a client only. ClientId 3 gives {Clients}/3/{AccountAreas}, built
 * from TopalRoute constants, and FiscalYearId is ignored.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalAccountAreaApi : TopalCrudApiBase<TopalAccountArea, int>
    {
        public TopalAccountAreaApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.AccountAreas}";
        }
    }
}
