using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Meta
{
    [DebuggerDisplay("Constraint: Table = {Table.Name} | Name = {Name} | Type = {Type}")]
    public class SqlSugarConstraint
    {
        public enum ConstraintType
        {
            PrimaryKey,
            ForeignKey,
            Unique
        }

        public SqlSugarConstraint(SqlSugarTable table, string name, ConstraintType type, params SqlSugarField[] fields)
        {
            Table = table;
            Name = name;
            Type = type;
            Fields = fields ?? new SqlSugarField[0];
        }

        public SqlSugarTable Table { get; protected internal set; }

        public string Name { get; protected internal set; }

        public ConstraintType Type { get; protected internal set; }

        /// <summary>
        /// The constrained columns, in order.
        /// </summary>
        public SqlSugarField[] Fields { get; protected internal set; }

        /// <summary>
        /// For a foreign key: the referenced columns, all of one table.
        /// </summary>
        public SqlSugarField[] References { get; set; }
    }
}
