/*
 * Client CRUD at the top-level Clients route. The TopalQuery is never read, so any query, even
 * null, yields the same route.
 */
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalClientApi : TopalCrudApiBase<TopalClient, int>
    {
        public TopalClientApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return TopalRoute.Clients;
        }
    }
}
