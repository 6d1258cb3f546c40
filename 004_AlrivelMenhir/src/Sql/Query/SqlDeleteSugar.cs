/*
 * Builds one Delete statement for a table, with optional Where condition blocks, and supplies the
 * parameters those blocks hold. Conditions passed one by one collect in a single default And
 * block, while whole blocks go straight into the block list. ToSqlStatements writes the text from
 * that list. CollectParameter and ToSqlDisplay walk the same list to find parameters.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.Sql.Query
{
    [DebuggerDisplay("Delete: Table:{Table.Name} | Wheres:{Wheres.Count}")]
    public class SqlDeleteSugar : SqlSugarBase
    {
        private SqlSugarConditionBlock _defaultWhereBlock;
        protected SqlSugarTable _table;
        protected List<SqlSugarConditionBlock> _wheres = [];

        public SqlDeleteSugar(SqlSugarTable table)
        {
            _table = table;
        }

        public SqlSugarTable Table => _table;

        public List<SqlSugarConditionBlock> Wheres => _wheres;

        public SqlDeleteSugar Where(params SqlSugarCondition[] conditions)
        {
            // The first call creates the default block and adds it to the list. Later calls only
            // extend that block, so it keeps its first place among the blocks. For example,
            // Where(a), Where(blockB), Where(c) gives the blocks [a And c, blockB].
            if (_defaultWhereBlock == null)
            {
                _defaultWhereBlock = new SqlSugarConditionBlock(conditions, SqlSugarConditionBlock.ChainType.And);
                Where(_defaultWhereBlock);
            }
            else
            {
                _defaultWhereBlock.Conditions.AddRange(conditions);
            }
            return this;
        }
        public SqlDeleteSugar Where(params SqlSugarConditionBlock[] conditions)
        {
            _wheres.AddRange(conditions);
            return this;
        }

        public bool HasAnyWheres() => HasAnyConditions(_wheres);

        public override IEnumerable<SqlSugarParameter> CollectParameter()
        {
            foreach (var where in _wheres)
            {
                foreach (var item in where.CollectParameter())
                {
                    yield return item;
                }
            }
        }

        public override IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter)
        {
            var sb = new StringBuilder();

            sb.Append("Delete From ");
            sb.Append(formatter.FormatTable(_table));

            // With no conditions the statement has no Where clause, and in SQL that removes every
            // row of the table.
            if (HasAnyWheres())
            {
                sb.AppendLine();
                sb.Append("Where ");
                // Blocks are written one after another, joined by And.
                sb.Append(string.Join(" And ", _wheres.ConvertAll(condition => formatter.FormatConditionBlock(condition))));
            }

            // Trim removes the line break and padding at the ends. The result is always exactly
            // one statement.
            return [sb.ToString().Trim()];
        }

        public override string ToSqlDisplay(ISqlSugarFormatter formatter, bool useExecuteStatement)
        {
            var text = base.ToSqlDisplay(formatter, useExecuteStatement);

            var objs = new List<object>();
            // The condition blocks themselves are handed to ExtractParameters. The parameter
            // listing is appended only when at least one block exists.
            objs.AddRange(ConvertHelper.ConvertToList<object>(_wheres));

            if (objs.Count > 0)
            {
                text += SqlSugarParameter.ParametersToString(SqlSugarParameter.ExtractParameters(objs), formatter);
            }
            return text;
        }
    }
}
