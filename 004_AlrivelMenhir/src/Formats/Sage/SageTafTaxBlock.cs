/*
 * Gives a Tax block typed members over its inherited Properties list, each keyed by its own name,
 * with unset members reading as their type's default.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Sage
{
    [Serializable]
    [DebuggerDisplay("TaxSets-Block {TaxId}")]
    public class SageTafTaxBlock : SageTafBlock
    {
        public override string Tag { get => "Tax"; set { } }

        public string EwAcc { get => GetPropertyValue<string>("EwAcc");
            set => SetPropertyValue("EwAcc", value); }
        public string AccId { get => GetPropertyValue<string>("AccId");
            set => SetPropertyValue("AccId", value); }
        /// <summary>
        /// NetIn is stored as a bool and is therefore written as 1 or 0.
        /// </summary>
        public bool NetIn { get => GetPropertyValue<bool>("NetIn");
            set => SetPropertyValue("NetIn", value); }
        /// <summary>
        /// Quote, Rate and RateS are Int16, so reading a stored value outside that range throws
        /// OverflowException.
        /// </summary>
        public Int16 Quote { get => GetPropertyValue<Int16>("Quote");
            set => SetPropertyValue("Quote", value); }
        public Int16 Rate { get => GetPropertyValue<Int16>("Rate");
            set => SetPropertyValue("Rate", value); }
        public Int16 RateS { get => GetPropertyValue<Int16>("RateS");
            set => SetPropertyValue("RateS", value); }
        public string TaxId { get => GetPropertyValue<string>("TaxId");
            set => SetPropertyValue("TaxId", value); }
        public string Text { get => GetPropertyValue<string>("Text");
            set => SetPropertyValue("Text", value); }
    }
}
