/*
 * Plain data holder for a person's name parts, title, salutation and contact details, linked
 * through partyFID and personRoleFID. Unlike most of these records it implements no ITopalObject
 * interface and has no id, and the debugger shows the last name before the first.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalPerson: {lastName} {firstName}")]
    public class TopalPerson
    {
        public int partyFID { get; set; }
        public int personRoleFID { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string lastName { get; set; }
        public string email { get; set; }
        public string jobTitle { get; set; }
        public string mobile { get; set; }
        public string salutation { get; set; }
        public string telephone { get; set; }
        public string title { get; set; }
        public string titleSuffix { get; set; }
        public bool? isMale { get; set; }
    }
}
