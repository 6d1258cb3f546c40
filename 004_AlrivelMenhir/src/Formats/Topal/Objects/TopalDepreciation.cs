/*
 * Holds one depreciation entry as an int id, a name and a float rate.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalDepreciation: {id} -> {rate}")]
    public class TopalDepreciation : ITopalObject<int>
    {
        public int id { get; set; }
        public string name { get; set; }
        public float rate { get; set; }
    }
}
