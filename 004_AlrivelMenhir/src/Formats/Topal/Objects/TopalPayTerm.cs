/*
 * Holds one payment term as an int id, code, description and whole dueDays, plus a list of
 * TopalPayTermDetail that stays null until assigned.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPayTerm: {id} -> {code}")]
    public class TopalPayTerm : ITopalObject<int>
    {
        public int id { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public int dueDays { get; set; }
        public List<TopalPayTermDetail> details { get; set; }
    }
}
