/*
 * Builds one Insert statement for a table from a field list and a value list that pair up by
 * position only. Fields and values can be added separately with AddFields and AddValues. They can
 * also be added in pairs with Insert, which converts the value to the field's managed type or
 * crops a string to a maximum length. ToSqlStatements writes the column list and one Values row.
 * It writes a parameter name for each parameter value and a formatted literal for anything else.
 * CollectParameter and ToSqlDisplay pick those parameters out of the values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.Sql.Query
{
    [DebuggerDisplay("Insert: Table:{Table.Name} | Fields:{Fields.Count} | Values:{Values.Count}")]
    public class SqlInsertSugar : SqlSugarBase
    {
        protected SqlSugarTable _table;
        protected List<SqlSugarField> _fields = [];
        protected List<object> _values = [];

        public SqlInsertSugar(SqlSugarTable table)
        {
            _table = table;
        }

        public SqlSugarTable Table => _table;

        public List<SqlSugarField> Fields => _fields;

        public List<object> Values => _values;

        /// <summary>
        /// Counts are not compared here, so the caller keeps fields and values in step with
        /// matching AddValues calls.
        /// </summary>
        public SqlInsertSugar AddFields(params SqlSugarField[] fields)
        {
            _fields.AddRange(fields);
            return this;
        }

        public SqlInsertSugar AddValues(params object[] values)
        {
            _values.AddRange(values);
            return this;
        }

        /// <summary>
        /// The string goes through StringHelper.Crop with maxLength before the typed overload
        /// handles it.
        /// </summary>
        public SqlInsertSugar Insert(SqlSugarField field, string value, int maxLength)
        {
            return Insert(field, StringHelper.Crop(value, maxLength, false));
        }

        public SqlInsertSugar Insert(SqlSugarField field, object value)
        {
            // A value whose type differs from the field's managed type is converted first; this
            // throws if the conversion is not possible. Null and parameters (which convert their
            // value when bound) are kept as they are.
            if (value != null && !(value is SqlSugarParameter) && !value.GetType().Equals(field.Type.Managed))
            {
                value = Convert.ChangeType(value, field.Type.Managed);
            }

            // The field and its value are added together, so pairs added through Insert keep their
            // positions aligned.
            _fields.Add(field);
            _values.Add(value);
            return this;
        }

        public override IEnumerable<SqlSugarParameter> CollectParameter()
        {
            return _values.OfType<SqlSugarParameter>();
        }

        public override IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter)
        {
            var sb = new StringBuilder();

            sb.Append("Insert Into ");
            sb.Append(formatter.FormatTable(_table));

            // Each field gets a trailing comma and the last comma is removed, so fields formatted
            // as A and B give (A,B). With no fields, the column list is left out.
            if (_fields.Count > 0)
            {
                sb.Append('(');
                foreach (var field in _fields)
                {
                    sb.Append(formatter.FormatField(field, StatementType.Insert));
                    sb.Append(',');
                }
                sb.Remove(sb.Length - 1, 1);
                sb.Append(')');
            }

            // With no values, no Values clause is written.
            if (_values.Count > 0)
            {
                sb.AppendLine();
                sb.Append("Values ");
                sb.Append('(');
                foreach (var value in _values)
                {
                    // Parameters appear by name so their values are bound separately. Other values
                    // are formatted inline with SqlOperator.None, and the formatter's result is
                    // cast to string.
                    if (value is SqlSugarParameter parameter)
                    {
                        sb.Append(formatter.FormatParameterName(parameter));
                    }
                    else
                    {
                        sb.Append((string)formatter.FormatValue(value, SqlOperator.None));
                    }

                    sb.Append(',');
                }
                sb.Remove(sb.Length - 1, 1);
                sb.Append(')');
            }

            return [sb.ToString().Trim()];
        }

        public override string ToSqlDisplay(ISqlSugarFormatter formatter, bool useExecuteStatement)
        {
            var text = base.ToSqlDisplay(formatter, useExecuteStatement);

            var objs = new List<object>();
            // The raw values are passed to ExtractParameters, and the listing is added only when
            // there is at least one value.
            objs.AddRange(ConvertHelper.ConvertToList<object>(_values));

            if (objs.Count > 0)
            {
                text += SqlSugarParameter.ParametersToString(SqlSugarParameter.ExtractParameters(objs), formatter);
            }
            return text;
        }
    }
}
