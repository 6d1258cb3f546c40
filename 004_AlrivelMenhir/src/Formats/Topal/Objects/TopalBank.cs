/*
 * Holds one bank record keyed by an int id for ITopalObject<int>, with code, name, address parts
 * and swift text. The country appears twice, as countryCode text and as a countryFID int, and
 * nothing here keeps the two in step.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalBank: {id} -> {name}")]
    public class TopalBank : ITopalObject<int>
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string bankPC { get; set; }
        public string city { get; set; }
        public string postAddress { get; set; }
        public string swift { get; set; }
        public string zipCode { get; set; }
        public string countryCode { get; set; }
        public int countryFID { get; set; }
    }
}
