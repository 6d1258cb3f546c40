/*
 * Holds one payable invoice keyed by a Guid, satisfying ITopalObject<Guid> and ITopalInvoice. It
 * is the type TopalPayableInvoicesApi is built on. Its dates are nullable, amounts and balances
 * are decimal, and exchangeRate is a float. It nests a list of TopalPaymentPosting and a
 * TopalTransaction, which stay null until set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPayableInvoice: {id} -> {text}")]
    public class TopalPayableInvoice : ITopalObject<Guid>, ITopalInvoice
    {
        public Guid id { get; set; }
        public int authorizerFID { get; set; }
        public int partyFID { get; set; }
        public int payMethodFID { get; set; }
        public int payTermFID { get; set; }
        public int vatFID { get; set; }
        public int personRoleFID { get; set; }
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
        /// <summary>
        /// currentReminderLevel is nullable while reminderLevel is a plain int. Only the former can
        /// tell an unset value apart from 0.
        /// </summary>
        public int? currentReminderLevel { get; set; }
        /// <summary>
        /// hasDocument is an int, not a bool.
        /// </summary>
        public int hasDocument { get; set; }
        public DateTime? currentReminderDate { get; set; }
        public List<TopalPaymentPosting> paymentPostings { get; set; }
        public TopalTransaction transaction { get; set; }
    }
}
