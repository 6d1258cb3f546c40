using System;

namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// Options that pick a column type among those of one managed type.
    /// </summary>
    [Flags]
    public enum SqlSugarTypeOptions
    {
        None = 0,
        Fixed = 1,
        Largest = 2,
        Xml = 4,
        Alternate = 8,
        Smallest = 16
    }
}
