/*
 * Plain data holder that pairs a day count with a float discount and links them to a payment term
 * through payTermFID.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPayTermDetail: {id}")]
    public class TopalPayTermDetail : ITopalObject<int>
    {
        public int id { get; set; }
        public int payTermFID { get; set; }
        public int withinDays { get; set; }
        public float discount { get; set; }
    }
}
