/*
 * A minimal group reference, id and name, as embedded in ActHistory.groups.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-GroupEmbedded: {id}")]
    public class ActGroupEmbedded : IActObject
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
