/*
 * Holds a database's name, an optional prefix, and arrays of its schemas, tables and views.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Meta
{
    [DebuggerDisplay("Name = {Name}")]
    public class SqlSugarDatabase
    {
        /// <summary>
        /// The schema, table and view arrays are left null, not empty, so callers must check for
        /// null before walking them.
        /// </summary>
        public SqlSugarDatabase(string name) : this(name, null, null, null)
        {
        }

        public SqlSugarDatabase(string name, SqlSugarSchema[] schemas, SqlSugarTable[] tables, SqlSugarView[] views)
        {
            Name = name;
            Schemas = schemas;
            Tables = tables;
            Views = views;
        }

        public string Name { get; protected internal set; }

        public string Prefix { get; set; }

        /// <summary>
        /// String concatenation treats a null Prefix as empty, so when no prefix is set this
        /// returns the bare Name.
        /// </summary>
        public string PrefixedName { get { return Prefix + Name; } }

        public SqlSugarSchema[] Schemas { get; protected internal set; }

        public SqlSugarTable[] Tables { get; protected internal set; }

        public SqlSugarView[] Views { get; protected internal set; }
    }
}
