using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Meta
{
    /// <summary>
    /// A table with its columns, indexes and constraints. Fields refer to their table by
    /// reference, so a second table object with an alias serves a self join.
    /// </summary>
    [DebuggerDisplay("Table: Name = {Name} | Alias = {Alias}")]
    public class SqlSugarTable : ISqlSugarFromable, ISqlSugarSpaceable
    {
        public SqlSugarTable(string name) : this(null, name, null)
        {
        }

        public SqlSugarTable(string name, string alias) : this(null, name, alias)
        {
        }

        public SqlSugarTable(SqlSugarSchema schema, string name, string alias = null)
        {
            Schema = schema;
            Name = name;
            Alias = alias;
        }

        public SqlSugarSchema Schema { get; protected internal set; }

        public string Name { get; protected internal set; }

        public string Alias { get; set; }

        public string Prefix { get; set; }

        public string PrefixedName { get { return Prefix + Name; } }

        /// <summary>
        /// The storage space the table is created in; null for the default one.
        /// </summary>
        public string SpaceName { get; set; }

        public List<SqlSugarField> Fields { get; } = new List<SqlSugarField>();

        public List<SqlSugarIndex> Indexes { get; } = new List<SqlSugarIndex>();

        public List<SqlSugarConstraint> Constraints { get; } = new List<SqlSugarConstraint>();

        public override string ToString()
        {
            return Name;
        }
    }
}
