/*
 * Holds creditor data as int references, text codes, flags and a float creditLine, with a nested
 * TopalPerson and a list of TopalPayMethod. It has no id of its own and implements no ITopalObject
 * interface. The list stays null until assigned.
 */
using System.Collections.Generic;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    public class TopalCreditor
    {
        public int partyFID { get; set; }
        public int accountFID { get; set; }
        public int payMethodFID { get; set; }
        public int payTermFID { get; set; }
        public string freeCode { get; set; }
        public string ourCustomerNum { get; set; }
        public bool isInactiv { get; set; }
        public float creditLine { get; set; }
        public string billerID { get; set; }
        public string vatNumber { get; set; }
        public bool noDefaultVAT { get; set; }
        public TopalPerson person { get; set; }
        public List<TopalPayMethod> payMethods { get; set; }
    }
}
