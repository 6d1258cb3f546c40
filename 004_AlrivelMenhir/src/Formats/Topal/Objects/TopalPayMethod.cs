/*
 * Holds one payment method keyed by an int id, with int references ending in FID for party,
 * account, bank account, bank, pay type and person role, plus accountNum, name and payslipCode
 * text.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPayMethod: {id} -> {name}")]
    public class TopalPayMethod
        : ITopalObject<int>
    {
        public int id { get; set; }
        public int partyFID { get; set; }
        public int accountFID { get; set; }
        public int bankAccountFID { get; set; }
        public int bankFID { get; set; }
        public int payTypeFID { get; set; }
        public string accountNum { get; set; }
        public string name { get; set; }
        public string payslipCode { get; set; }
        public int personRoleFID { get; set; }
    }
}
