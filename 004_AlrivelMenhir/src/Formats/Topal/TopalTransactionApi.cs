/*
 * Transaction CRUD within a client's fiscal year, keyed by Guid rather than int. Ids therefore
 * enter the URI in Guid's default hyphenated string form under
 * {Clients}/{ClientId}/{FiscalYears}/{FiscalYearId}/{Transactions}.
 */
using Alrivel.Menhir.Formats.Topal.Objects;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalTransactionApi : TopalCrudApiBase<TopalTransaction, System.Guid>
    {
        public TopalTransactionApi(TopalWebApiClient client, TopalConfiguration config) : base(client, config) { }

        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}/{query.FiscalYearId}/{TopalRoute.Transactions}";
        }
    }
}
