/*
 * A non-nullable int field whose name is the token "1"; SqlSugarCondition uses it to build the
 * constant True and False conditions.
 */
namespace Alrivel.Menhir.Sql.Meta
{
    public sealed class SqlSugarOneField : SqlSugarField, ISqlSugarFieldRawFormatable
    {
        public const string OneFieldsToken = "1";

        public SqlSugarOneField(SqlSugarTable table) : base(table, OneFieldsToken, new SqlSugarType<int>(), false)
        {
        }

        public SqlSugarOneField() : this(null)
        {
        }
    }
}
