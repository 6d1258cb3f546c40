/*
 * Reads payable invoices of one client and fiscal year through the shared CRUD base. It adds a
 * filtered read that appends a TopalFilter to the collection route, joins the result to the
 * configured BaseAddress, and fetches a list through the shared client.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Formats.Topal.Objects;
using Alrivel.Menhir.Net;

namespace Alrivel.Menhir.Formats.Topal
{
    public class TopalPayableInvoicesApi
        : TopalCrudApiBase<TopalPayableInvoice, Guid>
    {
        public TopalPayableInvoicesApi(TopalWebApiClient client, TopalConfiguration config)
            : base(client, config)
        {

        }

        /// <summary>
        /// For ClientId 3 and FiscalYearId 7 this gives clients/3/fiscalyears/7/payables/invoices.
        /// </summary>
        protected override string GetRelativeRoute(TopalQuery query)
        {
            return $"{TopalRoute.Clients}/{query.ClientId}/{TopalRoute.FiscalYears}/{query.FiscalYearId}/{TopalRoute.Payables}/{TopalRoute.Invoices}"; // in one line for simpler debugging
        }

        public async Task<List<TopalPayableInvoice>> GetByFilter(TopalQuery query, TopalFilter filter)
        {
            string route = GetRelativeRouteWithFilter(query, filter);
            string uri = TopalRoute.CreateRoute(_config.BaseAddress, route);
            return await _client.GetObjects<TopalPayableInvoice>(uri);
        }

        /// <summary>
        /// The filter is placed through its ToString. A null filter adds only a slash, which
        /// CreateRoute then trims, leaving the plain collection route.
        /// </summary>
        private string GetRelativeRouteWithFilter(TopalQuery query, TopalFilter filter)
        {
            return GetRelativeRoute(query) + $"/{filter}";
        }
    }
}
