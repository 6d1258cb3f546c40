/*
 * Plain data holder for one transaction keyed by a Guid: document type, number and date, user and
 * fiscal-year references, confirmation state and its postings. docDate is not nullable, modifyDate
 * may stay unset, and the postings list is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalTransaction: {id} -> {docDate}")]
    public class TopalTransaction : ITopalObject<Guid>
    {
        public Guid id { get; set; }
        public int fiscalYearFID { get; set; }
        public int userFID { get; set; }
        public int transactionTypeFID { get; set; }
        public string docType { get; set; }
        public int docNum { get; set; }
        public DateTime docDate { get; set; }
        public DateTime? modifyDate { get; set; }
        public bool isConfirmed { get; set; }
        public int numRangeFID { get; set; }
        public bool hasDocument { get; set; }
        public List<TopalPosting> postings { get; set; }
    }
}
