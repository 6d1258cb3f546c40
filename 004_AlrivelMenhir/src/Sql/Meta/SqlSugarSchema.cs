/*
 * Names a database schema with an optional prefix; PrefixedName joins them directly, e.g. prefix
 * x_ and name sales give x_sales.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Meta
{
    [System.Diagnostics.DebuggerDisplay("Name = {Name}")]
    public class SqlSugarSchema
    {
        public string Name { get; protected internal set; }
        public string Prefix { get; set; }

        public string PrefixedName { get { return Prefix + Name; } }

        public SqlSugarSchema(string name)
        {
            Name = name;
        }
    }
}
