/*
 * Holds one language as an int id for ITopalObject<int>, a code and a name.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalLanguage: {id} -> {name}")]
    public class TopalLanguage
        : ITopalObject<int>
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
    }
}
