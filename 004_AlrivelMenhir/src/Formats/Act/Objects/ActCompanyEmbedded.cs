/*
 * A minimal company reference, id and name, as embedded in ActHistory.companies.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-CompanyEmbedded: {id}")]
    public class ActCompanyEmbedded : IActObject
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
