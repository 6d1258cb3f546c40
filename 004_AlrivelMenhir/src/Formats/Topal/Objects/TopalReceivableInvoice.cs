/*
 * Plain data holder for a receivable invoice keyed by a Guid, implementing both ITopalObject<Guid>
 * and ITopalInvoice. It carries party, payment-term, payment-method and VAT references, invoice
 * numbers and text, amounts and open balances in base and foreign currency, reminder state, and
 * links to the payment postings and the transaction behind it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalReceivableInvoice: {id} -> {invoiceNum}")]
    public class TopalReceivableInvoice : ITopalObject<Guid>, ITopalInvoice
    {
        public Guid id { get; set; }
        public int authorizerFID { get; set; }
        public int partyFID { get; set; }
        public int payMethodFID { get; set; }
        public int payTermFID { get; set; }
        public int vatFID { get; set; }
        public int personRoleFID { get; set; }
        /// <summary>
        /// These three dates are nullable, while currentReminderDate below is not and holds
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime? invoiceDate { get; set; }
        public DateTime? dueDate { get; set; }
        public DateTime? modifyDate { get; set; }
        public int invoiceNum { get; set; }
        public int reminderLevel { get; set; }
        public string freeInvoiceNum { get; set; }
        public string text { get; set; }
        public string PayslipCode { get; set; }
        public decimal totalAmount { get; set; }
        public decimal totalAmountFC { get; set; }
        public float exchangeRate { get; set; }
        public bool IsAuthorized { get; set; }
        public bool noReminders { get; set; }
        public string Remarks { get; set; }
        public int partyNum { get; set; }
        public string partyName { get; set; }
        public string partyShortName { get; set; }
        public string payTermCode { get; set; }
        public string accountCode { get; set; }
        public string currencyCode { get; set; }
        public decimal balance { get; set; }
        public decimal balanceFC { get; set; }
        public string barCode { get; set; }
        public int currentReminderLevel { get; set; }
        public int hasDocument { get; set; }
        public DateTime currentReminderDate { get; set; }

        /// <summary>
        /// The payment postings list and the transaction both stay null until assigned, so readers
        /// must check before use.
        /// </summary>
        public List<TopalPaymentPosting> paymentPostings { get; set; }

        public TopalTransaction transaction { get; set; }
    }
}
