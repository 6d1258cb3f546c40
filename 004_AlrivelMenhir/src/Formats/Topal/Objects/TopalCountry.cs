/*
 * Holds one country as an int id for ITopalObject<int>, a code and a name.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalCountry: {id} -> {name}")]
    public class TopalCountry : ITopalObject<int>
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
    }
}
