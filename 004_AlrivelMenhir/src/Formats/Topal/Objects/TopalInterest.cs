/*
 * Holds one interest entry as an int id for ITopalObject<int> and a name.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalInterest: {id} -> {rate}")]
    public class TopalInterest : ITopalObject<int>
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
