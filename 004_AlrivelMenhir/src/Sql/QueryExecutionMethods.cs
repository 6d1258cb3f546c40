using System;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// How a dialect can run a batch of statements: each in its own command, or several
    /// joined in one command (all at once or in blocks).
    /// </summary>
    [Flags]
    public enum QueryExecutionMethods
    {
        OneByOne = 1,
        InBlocks = 2,
        AllInOne = 4
    }
}
