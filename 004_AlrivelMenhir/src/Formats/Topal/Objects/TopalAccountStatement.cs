/*
 * Holds one statement line as plain properties with no logic. It has no id and implements no
 * ITopalObject interface, so TopalObjectComparer, whose type parameter must be an ITopalObject,
 * cannot be used with it. The rest is dates, text, decimal amounts and int references ending in
 * FID.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalAccountStatement: {docNum} -> {text}")]
    public class TopalAccountStatement
    {
        public string transactionFID { get; set; }
        public int docNum { get; set; }
        public DateTime docDate { get; set; }
        public string text { get; set; }
        public string contraAccountCode { get; set; }
        public decimal debitAmount { get; set; }
        public decimal creditAmount { get; set; }
        public decimal vatAmount { get; set; }
        public string vatCode { get; set; }
        public decimal vatPercent { get; set; }
        public decimal balance { get; set; }
        public string currencyCode { get; set; }
        public decimal fcAmount { get; set; }
        public decimal exchangeRate { get; set; }
        /// <summary>
        /// These two are int, unlike the decimal fcAmount and balanceFC, so they hold whole numbers
        /// only.
        /// </summary>
        public int debitFcAmount { get; set; }
        public int creditFcAmount { get; set; }
        public decimal balanceFC { get; set; }
        public int partyNum { get; set; }
        public string partyName { get; set; }
        public int InvoiceNum { get; set; }
        public string freeInvoiceNum { get; set; }
        public string costCenterCode { get; set; }
        public string userName { get; set; }
        /// <summary>
        /// modifyDate is nullable while docDate is not, so an unset docDate stays at DateTime's
        /// default value instead of null.
        /// </summary>
        public DateTime? modifyDate { get; set; }
        public bool isCFPosting { get; set; }
        public int vatFID { get; set; }
        public int currencyFID { get; set; }
        public int postingTypeFID { get; set; }
    }
}
