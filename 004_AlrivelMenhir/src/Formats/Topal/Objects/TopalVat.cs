/*
 * Plain data holder for one VAT code: its account reference, description, inclusive and input-tax
 * flags, a float quote and a decimal rate.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalVat: {id} -> {code}")]
    public class TopalVat : ITopalObject<int>
    {
        public int id { get; set; }
        public int accountFID { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public bool isInclusive { get; set; }
        public bool isInputTax { get; set; }
        public float quote { get; set; }
        public decimal rate { get; set; }
    }
}
