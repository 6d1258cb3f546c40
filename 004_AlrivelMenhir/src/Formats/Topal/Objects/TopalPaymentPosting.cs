/*
 * Holds one posting of a payment, keyed by a Guid. transactionFID and invoiceFID are strings,
 * while the account, VAT, cost center and posting type references are ints. Amounts are decimal,
 * while exchangeRate, vatPercent and vatQuote are float. The party and invoice text fields sit
 * beside the references.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPaymentPosting: {id} -> {text}")]
    public class TopalPaymentPosting : ITopalObject<Guid>
    {
        public Guid id { get; set; }
        public string transactionFID { get; set; }
        public string invoiceFID { get; set; }
        public int accountFID { get; set; }
        public int contraAccountFID { get; set; }
        public int vatFID { get; set; }
        public int vatAccountFID { get; set; }
        public int costCenterFID { get; set; }
        public int postingTypeFID { get; set; }
        public decimal amount { get; set; }
        public decimal fcAmount { get; set; }
        public float exchangeRate { get; set; }
        public decimal vatAmount { get; set; }
        public decimal vatFcAmount { get; set; }
        public float vatPercent { get; set; }
        public float vatQuote { get; set; }
        public string text { get; set; }
        public string freeCode { get; set; }
        public bool isDebit { get; set; }
        public bool isInclusive { get; set; }
        public bool isInvisible { get; set; }
        public int postingIndex { get; set; }
        public int partyNum { get; set; }
        public string freepartyNum { get; set; }
        public string partyName { get; set; }
        public int invoiceNum { get; set; }
        public string freeInvoiceNum { get; set; }
        /// <summary>
        /// invoiceDate is a plain DateTime here, unlike the nullable invoiceDate of
        /// TopalPayableInvoice, so an unset value becomes DateTime's default.
        /// </summary>
        public DateTime invoiceDate { get; set; }
    }
}
