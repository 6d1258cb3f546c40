/*
 * Plain data holder for one fiscal year: its name, the period and document date bounds, and a
 * closed flag, all of which except id and name may be left unset.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalFiscalYear: {id} -> {name}")]
    public class TopalFiscalYear : ITopalObject<int>
    {
        public int id { get; set; }
        public string name { get; set; }
        public DateTime? dateFrom { get; set; }
        public DateTime? dateUntil { get; set; }
        public DateTime? docDateFrom { get; set; }
        public DateTime? docDateUntil { get; set; }
        public bool? closed { get; set; }
    }
}
