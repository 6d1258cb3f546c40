/*
 * Exposes a Zab block's properties as typed members, each stored in the inherited Properties list
 * under its own name. Getters convert with Convert.ChangeType or return the default when absent.
 * Setters overwrite or append, so output order follows the order of first assignment.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Sage
{
    [Serializable]
    [DebuggerDisplay("PaymentCondition-Block {ZabId}")]
    public class SageTafZabBlock : SageTafBlock
    {
        /// <summary>
        /// Always Zab; writes to it are ignored.
        /// </summary>
        public override string Tag { get => "Zab"; set { } }

        public int Days { get => GetPropertyValue<int>("Days");
            set => SetPropertyValue("Days", value); }
        public int Days1 { get => GetPropertyValue<int>("Days1");
            set => SetPropertyValue("Days1", value); }
        public int Days2 { get => GetPropertyValue<int>("Days2");
            set => SetPropertyValue("Days2", value); }
        /// <summary>
        /// Dis1 and Dis2 are stored as float and printed with ToString. A value of another numeric
        /// type stored under these keys is converted to float on read.
        /// </summary>
        public float Dis1 { get => GetPropertyValue<float>("Dis1");
            set => SetPropertyValue("Dis1", value); }
        public float Dis2 { get => GetPropertyValue<float>("Dis2");
            set => SetPropertyValue("Dis2", value); }
        /// <summary>
        /// Duty1 to Duty4, LimW and LimF are decimals. Unset ones read as 0 and are left out of the
        /// text.
        /// </summary>
        public decimal Duty1 { get => GetPropertyValue<decimal>("Duty1");
            set => SetPropertyValue("Duty1", value); }
        public decimal Duty2 { get => GetPropertyValue<decimal>("Duty2");
            set => SetPropertyValue("Duty2", value); }
        public decimal Duty3 { get => GetPropertyValue<decimal>("Duty3");
            set => SetPropertyValue("Duty3", value); }
        public decimal Duty4 { get => GetPropertyValue<decimal>("Duty4");
            set => SetPropertyValue("Duty4", value); }
        public decimal LimW { get => GetPropertyValue<decimal>("LimW");
            set => SetPropertyValue("LimW", value); }
        public decimal LimF { get => GetPropertyValue<decimal>("LimF");
            set => SetPropertyValue("LimF", value); }
        public string Text { get => GetPropertyValue<string>("Text");
            set => SetPropertyValue("Text", value); }
        /// <summary>
        /// Warn1 to Warn4 are plain ints and are written as their decimal digits.
        /// </summary>
        public int Warn1 { get => GetPropertyValue<int>("Warn1");
            set => SetPropertyValue("Warn1", value); }
        public int Warn2 { get => GetPropertyValue<int>("Warn2");
            set => SetPropertyValue("Warn2", value); }
        public int Warn3 { get => GetPropertyValue<int>("Warn3");
            set => SetPropertyValue("Warn3", value); }
        public int Warn4 { get => GetPropertyValue<int>("Warn4");
            set => SetPropertyValue("Warn4", value); }
        /// <summary>
        /// The DebuggerDisplay shows ZabId through this getter, so an unset key displays as null.
        /// </summary>
        public string ZabId { get => GetPropertyValue<string>("ZabId");
            set => SetPropertyValue("ZabId", value); }
    }
}
