using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql.Structure
{
    /// <summary>
    /// Creates a table with its columns and constraints, then each of its indexes: one
    /// statement each.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Create: Table:{Table.Name}")]
    public class SqlCreateSugar : SqlSugarBase
    {
        public SqlCreateSugar(SqlSugarTable table)
        {
            Table = table;
        }

        public SqlSugarTable Table { get; }

        public override IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter)
        {
            var definitions = Table.Fields.Select(formatter.FormatCreateColumn)
                .Concat(Table.Constraints.Select(c => FormatConstraintDefinition(formatter, c)));

            var sb = new StringBuilder();
            sb.Append("Create Table ").Append(formatter.FormatTable(Table)).Append(" (").AppendLine();
            sb.Append("  ").Append(string.Join("," + Environment.NewLine + "  ", definitions)).AppendLine();
            sb.Append(')');
            string options = formatter.FormatTableCreateOptions(Table);
            if (!string.IsNullOrEmpty(options))
                sb.Append(' ').Append(options);
            string space = string.IsNullOrEmpty(Table.SpaceName) ? null : formatter.FormatSpace(Table);
            if (!string.IsNullOrEmpty(space))
                sb.Append(' ').Append(space);
            yield return sb.ToString();

            foreach (var index in Table.Indexes)
            {
                yield return string.Format("Create Index {0} On {1} ({2})",
                    formatter.FormatIndex(index), formatter.FormatTable(index.Table ?? Table), FormatColumns(formatter, index.Fields));
            }
        }

        private static string FormatConstraintDefinition(ISqlSugarFormatter formatter, SqlSugarConstraint constraint)
        {
            string columns = FormatColumns(formatter, constraint.Fields);
            string definition;
            switch (constraint.Type)
            {
                case SqlSugarConstraint.ConstraintType.PrimaryKey:
                    definition = "Primary Key (" + columns + ")";
                    break;
                case SqlSugarConstraint.ConstraintType.ForeignKey:
                    definition = "Foreign Key (" + columns + ") References " + formatter.FormatTable(constraint.References[0].Table)
                        + " (" + FormatColumns(formatter, constraint.References) + ")";
                    break;
                default:
                    definition = "Unique (" + columns + ")";
                    break;
            }
            return "Constraint " + formatter.FormatConstraint(constraint) + " " + definition;
        }

        private static string FormatColumns(ISqlSugarFormatter formatter, IEnumerable<SqlSugarField> fields)
        {
            return string.Join(", ", fields.Select(f => formatter.FormatField(f, StatementType.Create)));
        }
    }
}
