/*
 * Holds one budget as an int id for ITopalObject<int>, a name and a comment.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalBudget: {id} -> {name}")]
    public class TopalBudget : ITopalObject<int>
    {
        public int id { get; set; }
        public string name { get; set; }
        public string comment { get; set; }
    }
}
