/*
 * Holds one currency with isoCode, name, float rate and unit, two account references, and a list
 * of TopalDailyRate entries that stays null until assigned. The debugger shows id and name.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalCurrency: {id} -> {name}")]
    public class TopalCurrency : ITopalObject<int>
    {
        public int id { get; set; }
        public string isoCode { get; set; }
        public string name { get; set; }
        public float rate { get; set; }
        public float unit { get; set; }
        public int profitAccountFID { get; set; }
        public int lossAccountFID { get; set; }
        public List<TopalDailyRate> dailyRates { get; set; }
    }
}
