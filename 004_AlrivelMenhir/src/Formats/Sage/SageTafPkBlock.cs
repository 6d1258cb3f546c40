/*
 * Gives a Pk block typed access to its properties, each stored in the inherited Properties list
 * under a key equal to the property name. Getters return the type's default when the key is
 * missing or its value is null, and otherwise convert the stored object with Convert.ChangeType.
 * Setters overwrite the first matching entry or append a new one. No member here is a DateTime, so
 * none of these values depend on the document's date format.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Sage
{
    [Serializable]
    [DebuggerDisplay("PersonalKeyAccount-Block {PkKey}")]
    public class SageTafPkBlock : SageTafBlock
    {
        /// <summary>
        /// Always reports Pk; assignments are discarded.
        /// </summary>
        public override string Tag { get => "Pk"; set { } }

        /// <summary>
        /// String identifiers are written bare unless they contain a space, quote, brace or '=', in
        /// which case they are wrapped in double quotes.
        /// </summary>
        public string AccId { get => GetPropertyValue<string>("AccId");
            set => SetPropertyValue("AccId", value); }
        public string AdrId { get => GetPropertyValue<string>("AdrId");
            set => SetPropertyValue("AdrId", value); }
        public string BnkId { get => GetPropertyValue<string>("BnkId");
            set => SetPropertyValue("BnkId", value); }
        public string BnkAc { get => GetPropertyValue<string>("BnkAc");
            set => SetPropertyValue("BnkAc", value); }
        public string BnkNr { get => GetPropertyValue<string>("BnkNr");
            set => SetPropertyValue("BnkNr", value); }
        public string CallN { get => GetPropertyValue<string>("CallN");
            set => SetPropertyValue("CallN", value); }
        public string CallT { get => GetPropertyValue<string>("CallT");
            set => SetPropertyValue("CallT", value); }
        public string CusNr { get => GetPropertyValue<string>("CusNr");
            set => SetPropertyValue("CusNr", value); }
        public string Code { get => GetPropertyValue<string>("Code");
            set => SetPropertyValue("Code", value); }
        public decimal FCdt { get => GetPropertyValue<decimal>("FCdt");
            set => SetPropertyValue("FCdt", value); }
        public decimal FDbt { get => GetPropertyValue<decimal>("FDbt");
            set => SetPropertyValue("FDbt", value); }
        public decimal FFwd { get => GetPropertyValue<decimal>("FFwd");
            set => SetPropertyValue("FFwd", value); }
        /// <summary>
        /// Flags is a plain int, so any bit combination prints as its decimal digits.
        /// </summary>
        public int Flags { get => GetPropertyValue<int>("Flags");
            set => SetPropertyValue("Flags", value); }
        public string GAcc { get => GetPropertyValue<string>("GAcc");
            set => SetPropertyValue("GAcc", value); }
        public string IBAN { get => GetPropertyValue<string>("IBAN");
            set => SetPropertyValue("IBAN", value); }
        /// <summary>
        /// Limit reads as 0 when never set, which this getter cannot tell apart from an explicit 0.
        /// </summary>
        public decimal Limit { get => GetPropertyValue<decimal>("Limit");
            set => SetPropertyValue("Limit", value); }
        public decimal MBdg { get => GetPropertyValue<decimal>("MBdg");
            set => SetPropertyValue("MBdg", value); }
        public decimal MCdt { get => GetPropertyValue<decimal>("MCdt");
            set => SetPropertyValue("MCdt", value); }
        public decimal MDbt { get => GetPropertyValue<decimal>("MDbt");
            set => SetPropertyValue("MDbt", value); }
        public decimal MFwd { get => GetPropertyValue<decimal>("MFwd");
            set => SetPropertyValue("MFwd", value); }
        public decimal MTot { get => GetPropertyValue<decimal>("MTot");
            set => SetPropertyValue("MTot", value); }
        /// <summary>
        /// MTot, MTot1 and MTot2 are separate keys, so setting one leaves the others out of the
        /// output.
        /// </summary>
        public decimal MTot1 { get => GetPropertyValue<decimal>("MTot1");
            set => SetPropertyValue("MTot1", value); }
        public decimal MTot2 { get => GetPropertyValue<decimal>("MTot2");
            set => SetPropertyValue("MTot2", value); }
        public int NCdt { get => GetPropertyValue<int>("NCdt");
            set => SetPropertyValue("NCdt", value); }
        public int NOp { get => GetPropertyValue<int>("NOp");
            set => SetPropertyValue("NOp", value); }
        /// <summary>
        /// Stored as a char; a missing or null entry reads as the null character.
        /// </summary>
        public char Payit { get => GetPropertyValue<char>("Payit");
            set => SetPropertyValue("Payit", value); }
        public int PCode { get => GetPropertyValue<int>("PCode");
            set => SetPropertyValue("PCode", value); }
        /// <summary>
        /// The DebuggerDisplay reads this getter, so an unset key shows as 0.
        /// </summary>
        public long PkKey { get => GetPropertyValue<long>("PkKey");
            set => SetPropertyValue("PkKey", value); }
        public string Ref { get => GetPropertyValue<string>("Ref");
            set => SetPropertyValue("Ref", value); }
        public string Sort { get => GetPropertyValue<string>("Sort");
            set => SetPropertyValue("Sort", value); }
        /// <summary>
        /// Setting Text to null keeps the entry, which then prints an empty quoted value.
        /// </summary>
        public string Text { get => GetPropertyValue<string>("Text");
            set => SetPropertyValue("Text", value); }
        public string VAcc { get => GetPropertyValue<string>("VAcc");
            set => SetPropertyValue("VAcc", value); }
        public string ZabId { get => GetPropertyValue<string>("ZabId");
            set => SetPropertyValue("ZabId", value); }
        public int WrnLk { get => GetPropertyValue<int>("WrnLk");
            set => SetPropertyValue("WrnLk", value); }
        public string EBPP { get => GetPropertyValue<string>("EBPP");
            set => SetPropertyValue("EBPP", value); }
        public int BType { get => GetPropertyValue<int>("BType");
            set => SetPropertyValue("BType", value); }
    }
}
