
/*
 * A field that stands for every column, rendered with the * token and optionally tied to a table.
 */
namespace Alrivel.Menhir.Sql.Meta
{
    public sealed class SqlSugarAllField : SqlSugarField, ISqlSugarFieldRawFormatable
    {
        public const string AllFieldsToken = "*";

        public SqlSugarAllField(SqlSugarTable table)
            : base(table, AllFieldsToken, null, false)
        { }

        public SqlSugarAllField()
            : this(null)
        { }
    }
}
