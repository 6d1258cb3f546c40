/*
 * Holds one rate entry as an int id, a currencyFID, a float rate and a dateFrom DateTime. The
 * debugger shows id and rate.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalDailyRate: {id} -> {rate}")]
    public class TopalDailyRate : ITopalObject<int>
    {
        public int id { get; set; }
        public int currencyFID { get; set; }
        public float rate { get; set; }
        public DateTime dateFrom { get; set; }
    }
}
