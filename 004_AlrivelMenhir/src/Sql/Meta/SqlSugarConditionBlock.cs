using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// Conditions and nested blocks chained by one conjunction; written in parentheses.
    /// </summary>
    [DebuggerDisplay("Block: Chain = {Chain} | Conditions = {Conditions.Count}")]
    public class SqlSugarConditionBlock : ISqlSugarConditionable
    {
        /// <summary>
        /// The member names are written into the SQL text.
        /// </summary>
        public enum ChainType
        {
            And,
            Or
        }

        public SqlSugarConditionBlock(ISqlSugarConditionable[] conditions, ChainType chain)
        {
            // A copy: the array may be a covariant SqlSugarCondition[] that takes no blocks.
            Conditions = conditions == null ? new List<ISqlSugarConditionable>() : new List<ISqlSugarConditionable>(conditions);
            Chain = chain;
        }

        public SqlSugarConditionBlock(ChainType chain) : this(null, chain)
        {
        }

        public SqlSugarConditionBlock(SqlSugarCondition[] conditions) : this(conditions, ChainType.And)
        {
        }

        public List<ISqlSugarConditionable> Conditions { get; private set; }

        public ChainType Chain { get; set; }

        public bool HasAnyCondition()
        {
            return Conditions.Count != 0;
        }

        public IEnumerable<SqlSugarParameter> CollectParameter()
        {
            return Conditions.Where(c => c != null).SelectMany(c => c.CollectParameter());
        }
    }
}
