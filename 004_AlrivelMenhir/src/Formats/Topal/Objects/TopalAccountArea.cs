/*
 * Holds one account area as an int id for ITopalObject<int>, a name and a single bool flag.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalAccountArea: {id} -> {name}")]
    public class TopalAccountArea : ITopalObject<int>
    {
        public int id { get; set; }
        public string name { get; set; }
        public bool balanceOrNominal { get; set; }
    }
}
