using System.Collections.Generic;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// A query that can be nested in another one (a subquery in a select list, a from clause,
    /// an In or an Exists condition).
    /// </summary>
    public interface ISqlQuery
    {
        /// <summary>
        /// Renders the query's statements in the formatter's dialect.
        /// </summary>
        IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter);

        /// <summary>
        /// The parameters the rendered text names.
        /// </summary>
        IEnumerable<SqlSugarParameter> CollectParameter();
    }
}
