using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// The query options of an OData request; ToString gives the query string to put after "?".
    /// </summary>
    public class ODataQuery
    {
        /// <summary>The $filter expression, e.g. "lastName eq 'Muster'".</summary>
        public string Filter { get; set; }

        /// <summary>The $orderby expression, e.g. "lastName desc".</summary>
        public string OrderBy { get; set; }

        /// <summary>The $select list, e.g. "id,lastName".</summary>
        public string Select { get; set; }

        public int? Top { get; set; }

        public int? Skip { get; set; }

        public override string ToString()
        {
            var options = new List<string>();
            Add(options, "$filter", Filter);
            Add(options, "$orderby", OrderBy);
            Add(options, "$select", Select);
            Add(options, "$top", Top?.ToString());
            Add(options, "$skip", Skip?.ToString());
            return string.Join("&", options);
        }

        private static void Add(List<string> options, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                options.Add(name + "=" + Uri.EscapeDataString(value));
        }
    }
}
