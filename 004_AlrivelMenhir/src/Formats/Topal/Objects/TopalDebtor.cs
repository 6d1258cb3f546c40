/*
 * Holds debtor data as int references, a freeCode, reminder flags, a float creditLine and an int
 * maxReminderLevel, with a nested TopalPerson and a list of TopalPayMethod. It has no id of its
 * own. The list stays null until assigned.
 */
using System.Collections.Generic;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    public class TopalDebtor
    {
        public int partyFID { get; set; }
        public int accountFID { get; set; }
        public int payMethodFID { get; set; }
        public int payTermFID { get; set; }
        public string freeCode { get; set; }
        public bool isInactiv { get; set; }
        public bool noReminders { get; set; }
        public bool noRemindersFee { get; set; }
        public float creditLine { get; set; }
        public int maxReminderLevel { get; set; }
        public TopalPerson person { get; set; }
        public List<TopalPayMethod> payMethods { get; set; }
    }
}
