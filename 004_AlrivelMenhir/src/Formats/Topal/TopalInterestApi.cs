/*
 * Interest CRUD scoped to a client. ClientId 3 gives {Clients}/3/{Interests}, built from
 * TopalRoute constants, and the fiscal year is not used.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalInterestApi : TopalCrudApiBase<TopalInterest, int>
    {
        public TopalInterestApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.Interests}";
        }
    }
}
