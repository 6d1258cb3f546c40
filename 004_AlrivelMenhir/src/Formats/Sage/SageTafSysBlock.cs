using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Sage
{
    /// <summary>
    /// Typed view over the Sys block of a document; FmtD is the date format every date property
    /// of the document is written with.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Sys-Block {FmtD}")]
    public class SageTafSysBlock : SageTafBlock
    {
        public override string Tag { get => "Sys"; set { } }

        public string FmtD { get => GetPropertyValue<string>("FmtD");
            set => SetPropertyValue("FmtD", value); }
    }
}
