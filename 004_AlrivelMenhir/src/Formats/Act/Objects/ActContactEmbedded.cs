/*
 * A minimal contact reference, id and displayName, as embedded in ActHistory.contacts.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-ContactEmbedded: {id}")]
    public class ActContactEmbedded : IActObject
    {
        public string id { get; set; }
        public string displayName { get; set; }
    }
}
