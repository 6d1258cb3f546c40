/*
 * Exposes an Op block as typed properties layered over the base block's name-keyed Properties
 * list. Each getter and setter uses a key equal to the property's own name. A getter converts
 * whatever is stored to the declared type, or returns that type's default when the key is absent
 * or null, and a setter overwrites the entry or appends it. Because entries are added on first
 * set, the text lists them in the order the setters were first called, and a value type set to 0
 * is still written.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Sage
{
    [Serializable]
    [DebuggerDisplay("OpenPost-Block {AdrId}")]
    public class SageTafOpBlock : SageTafBlock
    {
        /// <summary>
        /// The getter always returns Op and assignments are ignored, so the tag cannot be changed
        /// per instance.
        /// </summary>
        public override string Tag { get => "Op"; set { } }

        public string AdrId { get => GetPropertyValue<string>("AdrId");
            set => SetPropertyValue("AdrId", value); }
        public int Batch { get => GetPropertyValue<int>("Batch");
            set => SetPropertyValue("Batch", value); }
        public string BnkId { get => GetPropertyValue<string>("BnkId");
            set => SetPropertyValue("BnkId", value); }
        public string BnkAc { get => GetPropertyValue<string>("BnkAc");
            set => SetPropertyValue("BnkAc", value); }
        public string BnkNr { get => GetPropertyValue<string>("BnkNr");
            set => SetPropertyValue("BnkNr", value); }
        public string Code { get => GetPropertyValue<string>("Code");
            set => SetPropertyValue("Code", value); }
        /// <summary>
        /// Dates are formatted with the document's FmtD only when this block's Parent is set and
        /// FmtD is not null. A block built with new and never parented prints them through
        /// ToString. An unset date reads as default(DateTime).
        /// </summary>
        public DateTime DateO { get => GetPropertyValue<DateTime>("DateO");
            set => SetPropertyValue("DateO", value); }
        public DateTime DateW { get => GetPropertyValue<DateTime>("DateW");
            set => SetPropertyValue("DateW", value); }
        public DateTime DateP { get => GetPropertyValue<DateTime>("DateP");
            set => SetPropertyValue("DateP", value); }
        public DateTime DateD { get => GetPropertyValue<DateTime>("DateD");
            set => SetPropertyValue("DateD", value); }
        public DateTime DateF { get => GetPropertyValue<DateTime>("DateF");
            set => SetPropertyValue("DateF", value); }
        /// <summary>
        /// Decimals are stored as given and written with their ToString text.
        /// </summary>
        public decimal FCdt { get => GetPropertyValue<decimal>("FCdt");
            set => SetPropertyValue("FCdt", value); }
        public decimal FDbt { get => GetPropertyValue<decimal>("FDbt");
            set => SetPropertyValue("FDbt", value); }
        public decimal FFwd { get => GetPropertyValue<decimal>("FFwd");
            set => SetPropertyValue("FFwd", value); }
        public int Flags { get => GetPropertyValue<int>("Flags");
            set => SetPropertyValue("Flags", value); }
        public decimal FVal { get => GetPropertyValue<decimal>("FVal");
            set => SetPropertyValue("FVal", value); }
        /// <summary>
        /// Reading goes through Convert.ChangeType, so an int stored under GFNr by other code still
        /// comes back as a long.
        /// </summary>
        public long GFNr { get => GetPropertyValue<long>("GFNr");
            set => SetPropertyValue("GFNr", value); }
        public string IBAN { get => GetPropertyValue<string>("IBAN");
            set => SetPropertyValue("IBAN", value); }
        public decimal LpVal { get => GetPropertyValue<decimal>("LpVal");
            set => SetPropertyValue("LpVal", value); }
        public decimal LpDis { get => GetPropertyValue<decimal>("LpDis");
            set => SetPropertyValue("LpDis", value); }
        public decimal MVal { get => GetPropertyValue<decimal>("MVal");
            set => SetPropertyValue("MVal", value); }
        public decimal MCdt { get => GetPropertyValue<decimal>("MCdt");
            set => SetPropertyValue("MCdt", value); }
        public decimal MDbt { get => GetPropertyValue<decimal>("MDbt");
            set => SetPropertyValue("MDbt", value); }
        public decimal MFwd { get => GetPropertyValue<decimal>("MFwd");
            set => SetPropertyValue("MFwd", value); }
        public int NCdt { get => GetPropertyValue<int>("NCdt");
            set => SetPropertyValue("NCdt", value); }
        public int NDbt { get => GetPropertyValue<int>("NDbt");
            set => SetPropertyValue("NDbt", value); }
        public int NPay { get => GetPropertyValue<int>("NPay");
            set => SetPropertyValue("NPay", value); }
        public string OpId { get => GetPropertyValue<string>("OpId");
            set => SetPropertyValue("OpId", value); }
        public int OpTyp { get => GetPropertyValue<int>("OpTyp");
            set => SetPropertyValue("OpTyp", value); }
        /// <summary>
        /// A char prints as its single character and is quoted if that character forces quoting, so
        /// a space prints as Payit=" ".
        /// </summary>
        public char Payit { get => GetPropertyValue<char>("Payit");
            set => SetPropertyValue("Payit", value); }
        public long PkKey { get => GetPropertyValue<long>("PkKey");
            set => SetPropertyValue("PkKey", value); }
        public string Ref { get => GetPropertyValue<string>("Ref");
            set => SetPropertyValue("Ref", value); }
        public int State { get => GetPropertyValue<int>("State");
            set => SetPropertyValue("State", value); }
        public string TaxId { get => GetPropertyValue<string>("TaxId");
            set => SetPropertyValue("TaxId", value); }
        /// <summary>
        /// Free text is quoted when it holds a space, quote, brace or '=', with inner double quotes
        /// doubled. Null or empty text prints as two double quotes.
        /// </summary>
        public string Text { get => GetPropertyValue<string>("Text");
            set => SetPropertyValue("Text", value); }
        public string ZabId { get => GetPropertyValue<string>("ZabId");
            set => SetPropertyValue("ZabId", value); }
        public string Warn { get => GetPropertyValue<string>("Warn");
            set => SetPropertyValue("Warn", value); }
        public int BType { get => GetPropertyValue<int>("BType");
            set => SetPropertyValue("BType", value); }
        public string MTId { get => GetPropertyValue<string>("MTId");
            set => SetPropertyValue("MTId", value); }
        public int MTD { get => GetPropertyValue<int>("MTD");
            set => SetPropertyValue("MTD", value); }
        /// <summary>
        /// Setting Kont to 0 still adds an entry with value 0 rather than removing it.
        /// </summary>
        public int Kont { get => GetPropertyValue<int>("Kont");
            set => SetPropertyValue("Kont", value); }
    }
}
