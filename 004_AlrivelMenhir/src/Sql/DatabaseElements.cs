using System;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Kinds of database elements a dialect knows.
    /// </summary>
    [Flags]
    public enum DatabaseElements
    {
        None = 0,
        Database = 1,
        Schemas = 2,
        Tables = 4,
        Views = 8,
        Indexes = 16,
        Complete = Database | Schemas | Tables | Views | Indexes
    }
}
