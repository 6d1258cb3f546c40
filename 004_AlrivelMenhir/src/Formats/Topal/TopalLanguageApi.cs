/*
 * Language CRUD scoped to a client. ClientId 3 gives {Clients}/3/{Languages}, built from
 * TopalRoute constants, and the fiscal year is not used.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalLanguageApi : TopalCrudApiBase<TopalLanguage, int>
    {
        public TopalLanguageApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.Languages}";
        }
    }
}
