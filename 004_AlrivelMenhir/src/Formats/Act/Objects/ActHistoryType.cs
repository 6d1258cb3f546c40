/*
 * A history category with id, name and description, referenced from ActHistory.historyType next to
 * the numeric historyTypeID.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-HistoryType: {id}")]
    public class ActHistoryType : IActObject
    {
        public string id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
    }
}
