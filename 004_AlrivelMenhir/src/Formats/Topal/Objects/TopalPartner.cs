/*
 * Holds one partner as an int id, name, description and an int participation. The debugger shows
 * id and name.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPartner: {id} -> {name}")]
    public class TopalPartner : ITopalObject<int>
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int participation { get; set; }
    }
}
