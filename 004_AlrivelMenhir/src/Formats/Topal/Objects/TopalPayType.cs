/*
 * Plain data holder for a payment type: its name, a manual flag and the personRoleFID it is linked
 * to.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPayType: {id} -> {name}")]
    public class TopalPayType : ITopalObject<int>
    {
        public int id { get; set; }
        public int personRoleFID { get; set; }
        public string name { get; set; }
        public bool isManual { get; set; }
    }
}
