/*
 * A function expression node of kind Uuid, passing null as the base constructor's first argument.
 */
namespace Alrivel.Menhir.Sql.Meta
{
    public sealed class SqlSugarUuidFunction : SqlSugarFunction
    {
        public SqlSugarUuidFunction() : base(null, SqlSugarFunction.SqlFunctionType.Uuid)
        { }
    }
}
