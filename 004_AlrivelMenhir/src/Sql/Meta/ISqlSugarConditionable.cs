using System.Collections.Generic;

namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// A condition or a block of conditions.
    /// </summary>
    public interface ISqlSugarConditionable
    {
        IEnumerable<SqlSugarParameter> CollectParameter();
    }
}
