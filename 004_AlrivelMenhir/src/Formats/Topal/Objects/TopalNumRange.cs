/*
 * Holds one number range with code, name, a fiscalYearFID, startNum and currNum ints and an
 * isDefault flag. The debugger shows id and name.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalNumRange: {id} -> {name}")]
    public class TopalNumRange : ITopalObject<int>
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public int fiscalYearFID { get; set; }
        public int startNum { get; set; }
        public int currNum { get; set; }
        public bool isDefault { get; set; }
    }
}
