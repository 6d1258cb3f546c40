using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    /// <summary>
    /// What payable and receivable invoices have in common.
    /// </summary>
    public interface ITopalInvoice
    {
        Guid id { get; }
        int invoiceNum { get; }
        int partyFID { get; }
        DateTime? invoiceDate { get; }
        DateTime? dueDate { get; }
        decimal totalAmount { get; }
        decimal balance { get; }
        string currencyCode { get; }
        string text { get; }
        List<TopalPaymentPosting> paymentPostings { get; }
        TopalTransaction transaction { get; }
    }
}
