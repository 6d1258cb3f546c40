using Alrivel.Menhir.Sql.Meta;
using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Query
{
    [DebuggerDisplay("Table = {Table.Name} | Type = {Type}")]
    public class SqlSugarJoin
    {
        /// <summary>
        /// Available join types
        /// </summary>
        public enum SqlJoinType
        {
            None = 0,
            /// <summary>
            /// Implicit values follow None = 0; JoinToSql relies on the member names.
            /// </summary>
            Inner,
            Left,
            Right,
        }

        /// <summary>
        ///  Gets a table used for joining
        /// </summary>
        public SqlSugarTable Table { get; protected set; }

        /// <summary>
        /// Gets a join type
        /// </summary>
        public SqlJoinType Type { get; protected set; }

        /// <summary>
        /// Gets a join condition
        /// </summary>
        public SqlSugarConditionBlock Condition { get; protected set; }

        /// <summary>
        /// Creates an instance of SqlJoin
        /// </summary>
        /// <param name="table">Table used for joining</param>
        /// <param name="type">Join type</param>
        /// <param name="condition">Join condition</param>
        public SqlSugarJoin(SqlSugarTable table, SqlJoinType type, SqlSugarConditionBlock condition)
        {
            Table = table;
            Condition = condition;
            Type = type;
        }

        /// <summary>
        /// Wraps the single condition in a one-element And block, so Condition is never a bare
        /// condition.
        /// </summary>
        public SqlSugarJoin(SqlSugarTable table, SqlJoinType type, SqlSugarCondition condition)
            : this(table, type, new SqlSugarConditionBlock(new ISqlSugarConditionable[1] { condition }, SqlSugarConditionBlock.ChainType.And)) { }

        public string JoinToSql()
        {
            // The enum name becomes the keyword; for example Left gives "Left Join", and None
            // gives " Join" with a leading space.
            string jointype = this.Type == SqlJoinType.None ? string.Empty : this.Type.ToString();
            return $"{jointype} Join";
        }
    }
}
