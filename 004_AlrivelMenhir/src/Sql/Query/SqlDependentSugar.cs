/*
 * Wraps ready SQL text as a statement builder. It yields that text unchanged as its only statement
 * and ignores the formatter.
 */
using System.Collections.Generic;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql.Query
{
    public class SqlDependentSugar : SqlSugarBase
    {
        public SqlDependentSugar(string statement)
        {
            Statement = statement;
        }

        public string Statement { get; }
        public override IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter)
        {
            yield return Statement;
        }
    }
}
