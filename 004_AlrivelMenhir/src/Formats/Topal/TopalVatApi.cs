/*
 * Points the shared CRUD base at the VAT entries of one client's fiscal year.
 */
using Alrivel.Menhir.Formats.Topal.Objects;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalVatApi
        : TopalCrudApiBase<TopalVat, int>
    {
        public TopalVatApi(TopalWebApiClient client, TopalConfiguration config)
            : base(client, config)
        { }

        /// <summary>
        /// Both ids are used: ClientId 3 and FiscalYearId 7 give clients/3/fiscalyears/7/vats.
        /// </summary>
        protected override string GetRelativeRoute(TopalQuery query)
        {
                return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}/{query.FiscalYearId}/{TopalRoute.Vats}";
            }

    }
}
