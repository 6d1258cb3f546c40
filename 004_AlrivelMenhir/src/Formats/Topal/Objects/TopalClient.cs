/*
 * Plain data holder for one client: identifiers, name, address and contact text, VAT and rounding
 * flags, and the fiscal years and VAT periods that belong to it. It has no logic; DebuggerDisplay
 * shows id and name in the debugger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalClient: {id} -> {name}")]
    public class TopalClient : ITopalObject<int>
    {
        public int id { get; set; }
        public Guid guid { get; set; }
        public int fiscalYearFID { get; set; }
        public int currencyFID { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public string person { get; set; }
        public string city { get; set; }
        public string street { get; set; }
        public string remarks { get; set; }
        public string telephone { get; set; }
        public string zip { get; set; }
        public string vatNumber { get; set; }
        /// <summary>
        /// The nullable timestamps and flags can stay unset, which keeps "no value" apart from
        /// false or a default date.
        /// </summary>
        public DateTime? backupTS { get; set; }
        public DateTime? lastTimestamp { get; set; }
        public bool? isDiscountSwissRounded { get; set; }
        public bool? isKCSwissRounded { get; set; }
        public bool? isTemplate { get; set; }
        public bool? isVATSwissRounded { get; set; }
        public bool? vatAgreed { get; set; }
        public bool? vatPaymentBased { get; set; }
        public bool? vatRequired { get; set; }
        public bool? vatSimplefied { get; set; }
        public bool? isCurrent { get; set; }
        public bool? isPasswordProtected { get; set; }
        public string currencyCode { get; set; }

        /// <summary>
        /// Both lists are null until assigned, so readers must check for null before iterating.
        /// </summary>
        public List<TopalFiscalYear> fiscalYears { get; set; }
        public List<TopalVatPeriod> vatPeriods { get; set; }
    }
}
