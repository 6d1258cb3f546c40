using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql.Query
{
    /// <summary>
    /// Subquery as a field
    /// </summary>
    public class SqlSugarQueryField : ISqlSugarSelectable, ISqlSugarFromable
    {
        /// <summary>
        /// Gets the query
        /// </summary>
        public ISqlQuery Query { get; protected set; }

        /// <summary>
        /// Gets the alias
        /// </summary>
        public string Alias { get; protected set; }

        /// <summary>
        /// Alias may stay null, which leaves naming to the formatter. Query is kept by reference,
        /// so later changes to it affect this field.
        /// </summary>
        public SqlSugarQueryField(ISqlQuery query, string alias = null)
        {
            Query = query;
            Alias = alias;
        }
    }
}
