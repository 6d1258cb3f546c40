/*
 * Builds a SQL UPDATE statement from a target table, a list of fields paired by index with a list
 * of new values, and WHERE condition blocks. The fluent methods only append to these lists.
 * ToSqlStatements then renders "Update <table> Set <field> = <value>,..." followed by the blocks
 * joined with And, choosing how to write each value from its runtime type. CollectParameter and
 * ToSqlDisplay read the same lists to find the parameters used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Utils;
using Alrivel.Menhir.Xml;

namespace Alrivel.Menhir.Sql.Query
{
    [System.Diagnostics.DebuggerDisplay("Update: Table:{Table.Name} | Fields:{Fields.Count} | Values:{Values.Count} | Wheres:{Wheres.Count}")]
    public class SqlUpdateSugar : SqlSugarBase
    {
        /// <summary>
        /// The block that receives plain conditions passed to Where; it is created on the first
        /// such call and registered in _wheres at that moment.
        /// </summary>
        private SqlSugarConditionBlock _defaultWhereBlock;

        protected SqlSugarTable _table;
        /// <summary>
        /// _fields and _values are matched by position: the value at index i is assigned to the
        /// field at index i, so both lists must grow together.
        /// </summary>
        protected List<SqlSugarField> _fields = new List<SqlSugarField>();
        protected List<object> _values = new List<object>();
        protected List<SqlSugarConditionBlock> _wheres = new List<SqlSugarConditionBlock>();

        public SqlUpdateSugar(SqlSugarTable table)
        {
            _table = table;
        }

        public SqlSugarTable Table
        {
            get { return _table; }
        }

        public List<SqlSugarField> Fields
        {
            get { return _fields; }
        }

        public List<object> Values
        {
            get { return _values; }
        }

        public List<SqlSugarConditionBlock> Wheres
        {
            get { return _wheres;  }
        }

        #region FluentInterface
        /// <summary>
        /// Appends fields without values; an AddValues call with the same count is needed so
        /// rendering can pair them.
        /// </summary>
        public SqlUpdateSugar AddFields(params SqlSugarField[] fields)
        {
            _fields.AddRange(fields);
            return this;
        }

        public SqlUpdateSugar AddValues(params object[] values)
        {
            _values.AddRange(values);
            return this;
        }

		public SqlUpdateSugar Set(SqlSugarField field, string value, int maxLength)
		{
			return Set(field, StringHelper.Crop(value, maxLength, false));
		}

		/// <summary>
		/// The cast selects the object overload; without it this call would resolve to itself and
		/// recurse.
		/// </summary>
		public SqlUpdateSugar Set(SqlSugarField field, ISqlSugarSelectable value)
        {
            return Set(field, (object)value);
        }

        public SqlUpdateSugar Set(SqlSugarField field, object value)
        {
            _fields.Add(field);
            _values.Add(value);
            return this;
        }

        public bool HasAnyWheres()
        {
            return HasAnyConditions(_wheres);
        }

        public SqlUpdateSugar Where(params SqlSugarCondition[] conditions)
        {
			// Only the first call creates the default block. Later calls add to it, so all plain
			// conditions share one block rather than each call forming its own.
			if (_defaultWhereBlock == null)
			{
				_defaultWhereBlock = new SqlSugarConditionBlock(conditions);
				Where(_defaultWhereBlock);
			}
			else
				_defaultWhereBlock.Conditions.AddRange(conditions);
            return this;
        }

        public SqlUpdateSugar Where(params SqlSugarConditionBlock[] conditions)
        {
            _wheres.AddRange(conditions);
            return this;
        }
        #endregion
        #region ISqlStatementCollectible
        public override IEnumerable<SqlSugarParameter> CollectParameter()
        {
            // The set values, then the where conditions, in the order they are written.
            return _values.OfType<SqlSugarParameter>().Concat(_wheres.SelectMany(w => w.CollectParameter()));
        }
        #endregion
        #region ISqlSugarStatementFormattable
        public override IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("Update ");
            sb.Append(formatter.FormatTable(_table));

            if (_fields.Count != 0)
            {
                sb.Append(" Set ");
                // Example: fields A and B with values parameter p and the number 5 render as A =
                // <name of p>,B = <formatted 5>, and the trailing comma is then removed below.
                for (int i = 0; i < _fields.Count; i++)
                {
                    sb.Append(formatter.FormatField(_fields[i], StatementType.Update));
                    sb.Append(" = ");
                    // Each value is written by its type: a parameter by its name, a field or other
                    // selectable as SQL, and anything else as a formatted literal.
                    if (_values[i] is SqlSugarParameter)
                        sb.Append(formatter.FormatParameterName((SqlSugarParameter)_values[i]));
                    else if (_values[i] is SqlSugarField)
                        sb.Append(formatter.FormatField((SqlSugarField)_values[i], StatementType.Update));
                    else if (_values[i] is ISqlSugarSelectable)
                        sb.Append(formatter.FormatSelectable((ISqlSugarSelectable)_values[i]));
                    else
                        sb.Append(formatter.FormatValue(_values[i], SqlOperator.Equal));
                    sb.Append(',');
                }

                // Drops the comma written after the last assignment.
                sb.Remove(sb.Length - 1, 1);
            }

            if (HasAnyWheres())
            {
                sb.AppendLine();
                sb.Append("Where ");
                var separator = string.Empty;
                foreach (var wherecondition in _wheres)
                {
                    sb.Append(separator);
                    sb.Append(formatter.FormatConditionBlock(wherecondition));
                    // Separate condition blocks are combined with And.
                    separator = " And ";
                }
            }
            // Trim removes surrounding whitespace; the statement is returned as a one-element
            // array.
            return new[] { sb.ToString().Trim() };
        }

        public override string ToSqlDisplay(ISqlSugarFormatter formatter, bool useExecuteStatement)
        {
            // Adds to the base display text a listing of the parameters found in both the set
            // values and the where blocks.
            string sqlDiplay = base.ToSqlDisplay(formatter, useExecuteStatement);

            List<object> newVals = new List<Object>();
            newVals.AddRange(ConvertHelper.ConvertToList<object>(_values));
            newVals.AddRange(ConvertHelper.ConvertToList<object>(_wheres));
            if (newVals.Count != 0)
                sqlDiplay += SqlSugarParameter.ParametersToString(SqlSugarParameter.ExtractParameters(newVals), formatter);

            return sqlDiplay;
        }

        #endregion
    }
}
