/*
 * Holds one account record as plain auto-properties with no logic. It has an int id that satisfies
 * ITopalObject<int>, int references ending in FID, code and name text, a group of bool flags,
 * decimal balances and debit and credit totals, and int posting counts. The debugger shows it by
 * id and name.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalAccount: {id} -> {name}")]
    public class TopalAccount : ITopalObject<int>
    {
        public int    id                { get; set; }
        public int    accTypeFID        { get; set; }
        public int    currencyFID       { get; set; }
        public int    vatFID            { get; set; }
        public int    costCenterFID     { get; set; }
        public string code              { get; set; }
        public string name              { get; set; }
        public bool   isMoneyAcc        { get; set; }
        public bool   isCcRequired      { get; set; }
        public bool   noDirectPosting   { get; set; }
        public bool   noAccDetails      { get; set; }
        public bool   inclInValuation   { get; set; }
        public bool   isInactiv         { get; set; }
        /// <summary>
        /// The balances and amounts are decimal, while the references above are plain int, so an
        /// unset reference reads as 0 rather than null.
        /// </summary>
        public decimal  balance         { get; set; }
        public decimal  balanceFC       { get; set; }
        public decimal  balanceCF       { get; set; }
        public decimal  balanceCFFC     { get; set; }
        public string accountTypeName   { get; set; }
        public decimal  creditAmount    { get; set; }
        public int      creditPostingsCount { get; set; }
        public decimal  debitAmount     { get; set; }
        public int      debitPostingsCount  { get; set; }
        public decimal  startingBalance     { get; set; }
        public decimal  startingBalanceFC   { get; set; }
    }
}
