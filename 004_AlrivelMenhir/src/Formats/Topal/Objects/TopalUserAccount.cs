/*
 * Plain data holder for a user account's login, address, e-mail and phone strings and user group.
 * It implements no ITopalObject interface and has no id; the debugger shows its name.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalUserAccount: {name}")]
    public class TopalUserAccount
    {
        public string name { get; set; }
        public string login { get; set; }
        public string street { get; set; }
        public string zipCode { get; set; }
        public string city { get; set; }
        public string country { get; set; }
        public string businessEMail { get; set; }
        public string businessEMail2 { get; set; }
        public string privateEMail { get; set; }
        public string businessPhone { get; set; }
        public string mobilePhone { get; set; }
        public string userGroup { get; set; }
    }
}
