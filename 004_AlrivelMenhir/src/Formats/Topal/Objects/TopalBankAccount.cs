/*
 * Holds one bank account keyed by an int id, with name, iban and account number, int references
 * ending in FID and code strings for account, bank and currency. Its creditLine is a float, not a
 * decimal.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalBankAccount: {id} -> {name}")]
    public class TopalBankAccount : ITopalObject<int>
    {
        public int id { get; set; }
        public string name { get; set; }
        public string iban { get; set; }
        public string accountNum { get; set; }
        public float creditLine { get; set; }
        public int accountFID { get; set; }
        public int bankFID { get; set; }
        public int bankAccountTypeFID { get; set; }
        public string accountCode { get; set; }
        public string bankCode { get; set; }
        public string currencyCode { get; set; }
    }
}
