using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Meta
{
    [DebuggerDisplay("Index: Table = {Table.Name} | Name = {Name}")]
    public class SqlSugarIndex
    {
        public SqlSugarIndex(SqlSugarTable table, string name, params SqlSugarField[] fields)
        {
            Table = table;
            Name = name;
            Fields = fields ?? new SqlSugarField[0];
        }

        public SqlSugarTable Table { get; protected internal set; }

        public string Name { get; protected internal set; }

        /// <summary>
        /// The indexed columns, in order.
        /// </summary>
        public SqlSugarField[] Fields { get; protected internal set; }
    }
}
