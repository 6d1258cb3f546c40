/*
 * Carries the client and fiscal year ids that the API classes place into their routes. Both
 * default to 0.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal
{
    [DebuggerDisplay("TopalQuery: ClientId={ClientId} - FiscalYearId={FiscalYearId}")]
    public class TopalQuery
    {
        public int ClientId { get; set; }
        public int FiscalYearId { get; set; }
    }
}
