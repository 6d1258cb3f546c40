/*
 * Wraps a constant value as a selectable and, optionally, gives it an alias.
 */
namespace Alrivel.Menhir.Sql.Meta
{
    public sealed class SqlSugarConstField : SqlSugarValue
    {
        public SqlSugarConstField(object value, string alias = null) : base(value)
        {
            Alias = alias;
        }
    }
}
