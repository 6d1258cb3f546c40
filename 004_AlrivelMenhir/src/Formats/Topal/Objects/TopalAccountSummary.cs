/*
 * Holds the totals of an account as eight decimal values with no id and no logic: balanceCF,
 * balance, debit and credit amounts, and the same four with an FC suffix.
 */
namespace Alrivel.Menhir.Formats.Topal.Objects
{
    public class TopalAccountSummary
    {
        public decimal balanceCF { get; set; }
        public decimal balance { get; set; }
        public decimal debitAmount { get; set; }
        public decimal creditAmount { get; set; }
        public decimal balanceCFFC { get; set; }
        public decimal balanceFC { get; set; }
        public decimal debitFcAmount { get; set; }
        public decimal creditFcAmount { get; set; }
    }
}
