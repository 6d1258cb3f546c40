/*
 * Maps a Plan block's properties to typed members, each reading and writing the inherited
 * Properties list under a key equal to its own name. A getter yields the type's default for a
 * missing or null entry and converts anything else with Convert.ChangeType. A setter updates the
 * first matching entry in place or appends one. Only assigned members are written, in the order
 * they were first set, and the DebuggerDisplay reads KeyId through its getter.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Sage
{
    [Serializable]
    [DebuggerDisplay("AccountStructure-Block {KeyId}")]
    public class SageTafPlanBlock : SageTafBlock
    {
        /// <summary>
        /// Fixed tag; any value assigned to it is ignored.
        /// </summary>
        public override string Tag { get => "Plan"; set { } }

        public decimal FCdt { get => GetPropertyValue<decimal>("FCdt");
            set => SetPropertyValue("FCdt", value); }
        public decimal FDbt { get => GetPropertyValue<decimal>("FDbt");
            set => SetPropertyValue("FDbt", value); }
        public decimal FFwd { get => GetPropertyValue<decimal>("FFwd");
            set => SetPropertyValue("FFwd", value); }
        /// <summary>
        /// Flags and Flag2 are distinct keys, so each keeps its own value.
        /// </summary>
        public int Flags { get => GetPropertyValue<int>("Flags");
            set => SetPropertyValue("Flags", value); }
        public int Flag2 { get => GetPropertyValue<int>("Flag2");
            set => SetPropertyValue("Flag2", value); }
        public int HgtA { get => GetPropertyValue<int>("HgtA");
            set => SetPropertyValue("HgtA", value); }
        public int HgtB { get => GetPropertyValue<int>("HgtB");
            set => SetPropertyValue("HgtB", value); }
        public string IdCmp { get => GetPropertyValue<string>("IdCmp");
            set => SetPropertyValue("IdCmp", value); }
        public string IdLng { get => GetPropertyValue<string>("IdLng");
            set => SetPropertyValue("IdLng", value); }
        public string IdT1 { get => GetPropertyValue<string>("IdT1");
            set => SetPropertyValue("IdT1", value); }
        public string IdT2 { get => GetPropertyValue<string>("IdT2");
            set => SetPropertyValue("IdT2", value); }
        public string InsBr { get => GetPropertyValue<string>("InsBr");
            set => SetPropertyValue("InsBr", value); }
        public string InsSn { get => GetPropertyValue<string>("InsSn");
            set => SetPropertyValue("InsSn", value); }
        public string KeyId { get => GetPropertyValue<string>("KeyId");
            set => SetPropertyValue("KeyId", value); }
        /// <summary>
        /// Level is read as long, so a smaller integer stored under this key is widened on read by
        /// Convert.ChangeType.
        /// </summary>
        public long Level { get => GetPropertyValue<long>("Level");
            set => SetPropertyValue("Level", value); }
        public decimal MBdg { get => GetPropertyValue<decimal>("MBdg");
            set => SetPropertyValue("MBdg", value); }
        public decimal MBdg2 { get => GetPropertyValue<decimal>("MBdg2");
            set => SetPropertyValue("MBdg2", value); }
        public decimal MCdt { get => GetPropertyValue<decimal>("MCdt");
            set => SetPropertyValue("MCdt", value); }
        public decimal MDbt { get => GetPropertyValue<decimal>("MDbt");
            set => SetPropertyValue("MDbt", value); }
        public decimal MFwd { get => GetPropertyValue<decimal>("MFwd");
            set => SetPropertyValue("MFwd", value); }
        public decimal MPrv { get => GetPropertyValue<decimal>("MPrv");
            set => SetPropertyValue("MPrv", value); }
        public int NCdt { get => GetPropertyValue<int>("NCdt");
            set => SetPropertyValue("NCdt", value); }
        public int NDbt { get => GetPropertyValue<int>("NDbt");
            set => SetPropertyValue("NDbt", value); }
        /// <summary>
        /// Text and Text2 are quoted on output when they contain a space, quote, brace or '=', with
        /// inner double quotes doubled.
        /// </summary>
        public string Text { get => GetPropertyValue<string>("Text");
            set => SetPropertyValue("Text", value); }
        public string Text2 { get => GetPropertyValue<string>("Text2");
            set => SetPropertyValue("Text2", value); }
        public int Type { get => GetPropertyValue<int>("Type");
            set => SetPropertyValue("Type", value); }
        public int Type2 { get => GetPropertyValue<int>("Type2");
            set => SetPropertyValue("Type2", value); }
        /// <summary>
        /// User1 to User4 are decimals written with ToString. Unset ones read as 0 and are left out
        /// of the text.
        /// </summary>
        public decimal User1 { get => GetPropertyValue<decimal>("User1");
            set => SetPropertyValue("User1", value); }
        public decimal User2 { get => GetPropertyValue<decimal>("User2");
            set => SetPropertyValue("User2", value); }
        public decimal User3 { get => GetPropertyValue<decimal>("User3");
            set => SetPropertyValue("User3", value); }
        public decimal User4 { get => GetPropertyValue<decimal>("User4");
            set => SetPropertyValue("User4", value); }
        /// <summary>
        /// UsrFl is a byte, so reading a stored number outside 0 to 255 through Convert.ChangeType
        /// throws OverflowException.
        /// </summary>
        public byte UsrFl { get => GetPropertyValue<byte>("UsrFl");
            set => SetPropertyValue("UsrFl", value); }

    }
}
