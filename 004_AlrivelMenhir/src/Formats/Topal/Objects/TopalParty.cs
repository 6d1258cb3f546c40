/*
 * Holds one party record with address and contact text, a party number as an int and as free text,
 * and bool flags. Country and language appear both as FID ints and as code strings. It nests a
 * TopalPerson, a TopalDebtor and a TopalCreditor, which stay null unless set. isHaveDebtor and
 * isHaveCreditor are separate bools, and no code here ties them to those objects.
 */
using System.Diagnostics;
using Alrivel.Menhir.Formats.Topal.Objects;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalParty: {id} -> {name}")]
    public class TopalParty
        : ITopalObject<int>
    {
        public int id { get; set; }
        public int countryFID { get; set; }
        public int languageFID { get; set; }
        public string shortName { get; set; }
        public string name { get; set; }
        public string line1 { get; set; }
        public string line2 { get; set; }
        public string city { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string addressBlock { get; set; }
        public string email { get; set; }
        public string remarks { get; set; }
        public string telefax { get; set; }
        public string telephone { get; set; }
        public string web { get; set; }
        public bool isPrivate { get; set; }
        public int partyNum { get; set; }
        public string freePartyNum { get; set; }
        public bool isHaveDebtor { get; set; }
        public bool isHaveCreditor { get; set; }
        public string countryCode { get; set; }
        public string languageCode { get; set; }
        public string zip { get; set; }
        public TopalPerson person { get; set; }
        public TopalDebtor debtor { get; set; }
        public TopalCreditor creditor { get; set; }
    }
}
