/*
 * Plain data holder for a VAT period, with an id and a start date that may be left unset.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalVatPeriod: {id}")]
    public class TopalVatPeriod : ITopalObject<int>
    {
        public int id { get; set; }
        public DateTime? dateFrom { get; set; }
    }
}
