using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Base of every statement builder: it renders one or more statements in a dialect and
    /// names the parameters they need.
    /// </summary>
    public abstract class SqlSugarBase : ISqlQuery
    {
        /// <summary>
        /// The parameters to bind; none unless the builder holds some.
        /// </summary>
        public virtual IEnumerable<SqlSugarParameter> CollectParameter()
        {
            return Enumerable.Empty<SqlSugarParameter>();
        }

        public abstract IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter);

        /// <summary>
        /// The statements as one text, each ended by the formatter's execute statement where the
        /// dialect uses it by default (so that several can run in one command).
        /// </summary>
        public string ToSql(ISqlSugarFormatter formatter)
        {
            return ToSql(formatter, formatter.UseExecuteStatementByDefault);
        }

        /// <summary>
        /// The statements one per line, each followed by the execute statement when asked.
        /// </summary>
        public string ToSql(ISqlSugarFormatter formatter, bool useExecuteStatement)
        {
            var sb = new StringBuilder();
            foreach (var statement in ToSqlStatements(formatter))
            {
                if (sb.Length != 0)
                    sb.AppendLine();
                sb.Append(statement);
                if (useExecuteStatement)
                    sb.Append(formatter.ExecuteStatement);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The text for logs; builders append a listing of their parameters.
        /// </summary>
        public virtual string ToSqlDisplay(ISqlSugarFormatter formatter, bool useExecuteStatement = false)
        {
            return ToSql(formatter, useExecuteStatement);
        }

        protected static bool HasAnyConditions(List<SqlSugarConditionBlock> blocks)
        {
            return blocks != null && blocks.Any(b => b != null && b.HasAnyCondition());
        }
    }
}
