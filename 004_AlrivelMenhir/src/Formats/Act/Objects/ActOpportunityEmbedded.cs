/*
 * A minimal opportunity reference, id and name, as embedded in ActHistory.opportunities.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-OpportunityEmbedded: {id}")]
    public class ActOpportunityEmbedded : IActObject
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
