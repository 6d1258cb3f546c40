using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;

namespace Alrivel.Menhir.Sql.Formatter
{
    /// <summary>
    /// Writes standard SQL. The dialect formatters derive from it and override what their
    /// server writes otherwise; the factory uses it for providers it does not know.
    /// </summary>
    public class DefaultSqlSugarFormatter : ISqlSugarFormatter
    {
        #region statics & constants

        /// <summary>
        /// Brackets around a name (SQL Server quoting, also a LIKE character range).
        /// </summary>
        protected const string DefaultPlaceholderCharRange = "[{0}]";

        /// <summary>
        /// Escapes LIKE wildcards in DynamicLike values; named by FormatEscapeClause.
        /// </summary>
        private const char LikeEscapeChar = '\\';

        #endregion statics & constants

        #region fields

        private List<TypeMappingDefinition> _typeMappings;
        private List<TypeMappingDefinition> _reverseTypeMappings;
        private List<TypeConversionMappingDefinition> _typeConversionMappings;

        #endregion fields

        #region properties

        public virtual string Manufacturer => "Standard";

        public virtual bool UseExecuteStatementByDefault => false;

        public virtual QueryExecutionMethods SupportedExecutions => QueryExecutionMethods.OneByOne;

        public virtual List<TypeMappingDefinition> TypeMappingsDbToManaged
        {
            get
            {
                if (_reverseTypeMappings == null)
                {
                    _reverseTypeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string), "varchar"),
                        new TypeMappingDefinition(typeof(string), "char"),
                        new TypeMappingDefinition(typeof(string), "clob"),
                        new TypeMappingDefinition(typeof(string), "xml"),
                        new TypeMappingDefinition(typeof(short), "smallint"),
                        new TypeMappingDefinition(typeof(int), "integer"),
                        new TypeMappingDefinition(typeof(long), "bigint"),
                        new TypeMappingDefinition(typeof(bool), "boolean"),
                        new TypeMappingDefinition(typeof(double), "double precision"),
                        new TypeMappingDefinition(typeof(float), "real"),
                        new TypeMappingDefinition(typeof(decimal), "decimal"),
                        new TypeMappingDefinition(typeof(byte[]), "blob"),
                        new TypeMappingDefinition(typeof(DateTime), "timestamp"),
                        new TypeMappingDefinition(typeof(Guid), "char(36)"),
                    };
                }
                return _reverseTypeMappings;
            }
        }

        /// <summary>
        /// FormatCreateColumn takes the entry whose options equal the type's, else the one
        /// without options, else the first of the managed type.
        /// </summary>
        public virtual List<TypeMappingDefinition> TypeMappingsManagedToDb
        {
            get
            {
                if (_typeMappings == null)
                {
                    _typeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string), "varchar"),
                        new TypeMappingDefinition(typeof(string), "char", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(string), "clob", SqlSugarTypeOptions.Largest),
                        new TypeMappingDefinition(typeof(string), "xml", SqlSugarTypeOptions.Xml),
                        new TypeMappingDefinition(typeof(char), "char", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(char?), "char", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(byte), "smallint"),
                        new TypeMappingDefinition(typeof(byte?), "smallint"),
                        new TypeMappingDefinition(typeof(short), "smallint"),
                        new TypeMappingDefinition(typeof(short?), "smallint"),
                        new TypeMappingDefinition(typeof(int), "integer"),
                        new TypeMappingDefinition(typeof(int?), "integer"),
                        new TypeMappingDefinition(typeof(long), "bigint"),
                        new TypeMappingDefinition(typeof(long?), "bigint"),
                        new TypeMappingDefinition(typeof(bool), "boolean"),
                        new TypeMappingDefinition(typeof(bool?), "boolean"),
                        new TypeMappingDefinition(typeof(double), "double precision"),
                        new TypeMappingDefinition(typeof(double?), "double precision"),
                        new TypeMappingDefinition(typeof(float), "real"),
                        new TypeMappingDefinition(typeof(float?), "real"),
                        new TypeMappingDefinition(typeof(decimal), "decimal"),
                        new TypeMappingDefinition(typeof(decimal?), "decimal"),
                        new TypeMappingDefinition(typeof(byte[]), "blob"),
                        new TypeMappingDefinition(typeof(DateTime), "timestamp"),
                        new TypeMappingDefinition(typeof(DateTime?), "timestamp"),
                        new TypeMappingDefinition(typeof(Guid), "char(36)", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(Guid?), "char(36)", SqlSugarTypeOptions.Fixed),
                    };
                }
                return _typeMappings;
            }
        }

        public virtual List<TypeConversionMappingDefinition> TypeConversionMappings
        {
            get { return _typeConversionMappings ?? (_typeConversionMappings = new List<TypeConversionMappingDefinition>()); }
        }

        public virtual DatabaseElements SupportedElements => DatabaseElements.Schemas | DatabaseElements.Tables | DatabaseElements.Views;

        /// <summary>
        /// Ends a statement where several run in one command or script.
        /// </summary>
        public virtual string ExecuteStatement => ";";

        /// <summary>
        /// Compare strings without regard to case; the dialects decide how.
        /// </summary>
        public bool CompareCaseInsensitive { get; set; }

        /// <summary>
        /// Put before every schema name (as Prefix is before a table name).
        /// </summary>
        public string SchemaPrefix { get; set; }

        /// <summary>
        /// Quotes an identifier; {0} is the name.
        /// </summary>
        protected virtual string ExpressionFormat => "\"{0}\"";

        /// <summary>
        /// Put before a string literal to mark it as Unicode.
        /// </summary>
        protected virtual string UnicodeStringPrefix => string.Empty;

        #endregion properties

        #region administration

        public virtual string FormatBackup(string database, string file, BackupMethod method)
        {
            throw NotSupported("backup");
        }

        public virtual string FormatRestore(string database, string file)
        {
            throw NotSupported("restore");
        }

        public virtual string FormatShrink(string database)
        {
            throw NotSupported("shrink");
        }

        public virtual string FormatReorganizeIndex(SqlSugarIndex index)
        {
            throw NotSupported("index reorganization");
        }

        public virtual string FormatReorganizeConstraint(SqlSugarConstraint constraint)
        {
            throw NotSupported("constraint reorganization");
        }

        public virtual string FormatCheckExistance(DatabaseElements elements, string name)
        {
            throw NotSupported("existence check");
        }

        private NotSupportedException NotSupported(string what)
        {
            return new NotSupportedException(string.Format("The {0} formatter does not write a {1} statement.", Manufacturer, what));
        }

        #endregion administration

        #region names

        private string Quote(string name)
        {
            return string.Format(ExpressionFormat, name);
        }

        /// <summary>
        /// A column alias in a select list.
        /// </summary>
        protected virtual string FormatAlias(string alias)
        {
            return Quote(alias);
        }

        public virtual string FormatTable(SqlSugarTable table)
        {
            string name = Quote(table.PrefixedName);
            if (table.Schema == null)
                return name;
            return Quote(SchemaPrefix + table.Schema.PrefixedName) + "." + name;
        }

        /// <summary>
        /// The table with its alias, as a from or join source.
        /// </summary>
        public virtual string FormatFrom(SqlSugarTable table)
        {
            if (string.IsNullOrEmpty(table.Alias))
                return FormatTable(table);
            return FormatTable(table) + " " + Quote(table.Alias);
        }

        /// <summary>
        /// The field qualified by its table (or the table's alias), without its own alias.
        /// </summary>
        public virtual string FormatField(SqlSugarField field)
        {
            string name = FormatColumnName(field);
            if (field.Table == null)
                return name;
            string table = string.IsNullOrEmpty(field.Table.Alias) ? FormatTable(field.Table) : Quote(field.Table.Alias);
            return table + "." + name;
        }

        /// <summary>
        /// A select list qualifies the field and adds its alias; insert, update and create
        /// name the bare column; anything else qualifies it.
        /// </summary>
        public virtual string FormatField(SqlSugarField field, StatementType statementType)
        {
            switch (statementType)
            {
                case StatementType.Select:
                    string text = FormatField(field);
                    return string.IsNullOrEmpty(field.Alias) ? text : text + " As " + FormatAlias(field.Alias);
                case StatementType.Insert:
                case StatementType.Update:
                case StatementType.Create:
                    return FormatColumnName(field);
                default:
                    return FormatField(field);
            }
        }

        private string FormatColumnName(SqlSugarField field)
        {
            return field is ISqlSugarFieldRawFormatable ? field.PrefixedName : Quote(field.PrefixedName);
        }

        public virtual string FormatParameterName(SqlSugarParameter parameter)
        {
            return "@" + parameter.Name;
        }

        #endregion names

        #region values

        /// <summary>
        /// Writes a value as SQL: parameters by name, fields and other selectables as
        /// expressions, queries in parentheses, everything else as a literal.
        /// </summary>
        public virtual FormatedSqlSugarValue FormatValue(object value, SqlOperator oper)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return "Null";
                case SqlSugarParameter parameter:
                    return FormatParameterName(parameter);
                case SqlSugarField field:
                    return FormatField(field);
                case SqlSugarValue sugarValue:
                    return FormatValue(sugarValue.Value, oper);
                case ISqlSugarSelectable selectable:
                    return this.FormatSelectable(selectable);
                case ISqlQuery query:
                    return FormatSubQuery(query);
                case string text:
                    return PostFormatStringValue(text, oper);
                case char character:
                    return PostFormatStringValue(character.ToString(), oper);
                case bool flag:
                    // Quoted, so that servers with a boolean type read it as one and the others
                    // as the number.
                    return flag ? "'1'" : "'0'";
                case DateTime dateTime:
                    return "'" + dateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
                case Guid guid:
                    return "'" + guid.ToString() + "'";
                case byte[] bytes:
                    return "X'" + BitConverter.ToString(bytes).Replace("-", string.Empty) + "'";
                case Enum enumValue:
                    return FormatValue(Convert.ChangeType(enumValue, Enum.GetUnderlyingType(enumValue.GetType()), CultureInfo.InvariantCulture), oper);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return PostFormatStringValue(value.ToString(), oper);
            }
        }

        /// <summary>
        /// Quotes a string literal, doubling its quotes. For DynamicLike the LIKE wildcards and
        /// the escape character in it are escaped and it is enclosed in %.
        /// </summary>
        protected virtual string PostFormatStringValue(string value, SqlOperator oper)
        {
            if (oper == SqlOperator.DynamicLike)
            {
                var sb = new StringBuilder("%");
                foreach (char c in value)
                {
                    if (c == LikeEscapeChar || c == '%' || c == '_' || c == '[')
                        sb.Append(LikeEscapeChar);
                    sb.Append(c);
                }
                value = sb.Append('%').ToString();
            }
            return UnicodeStringPrefix + "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Names the escape character of DynamicLike patterns.
        /// </summary>
        protected virtual string FormatEscapeClause()
        {
            return "escape '" + LikeEscapeChar + "'";
        }

        public virtual string FormatValueField(SqlSugarValue value, StatementType statementType, SqlOperator oper)
        {
            string text = FormatValue(value.Value, oper);
            if (statementType == StatementType.Select && !string.IsNullOrEmpty(value.Alias))
                text += " As " + FormatAlias(value.Alias);
            return text;
        }

        private string FormatSubQuery(ISqlQuery query)
        {
            return "(" + string.Join(Environment.NewLine, query.ToSqlStatements(this)) + ")";
        }

        #endregion values

        #region conditions

        public virtual string FormatConditionBlock(SqlSugarConditionBlock block)
        {
            var parts = new List<string>();
            foreach (var item in block.Conditions)
            {
                if (item is SqlSugarConditionBlock inner)
                {
                    // An empty nested block adds nothing, not "()".
                    if (inner.HasAnyCondition())
                        parts.Add(FormatConditionBlock(inner));
                }
                else if (item is SqlSugarCondition condition)
                {
                    parts.Add(FormatCondition(condition));
                }
            }
            return "(" + string.Join(" " + block.Chain + " ", parts) + ")";
        }

        /// <summary>
        /// Writes "left operator right". The not flag turns the operator into its opposite
        /// where there is one (= and &lt;&gt;, Like and Not Like, In and Not In ...), else the
        /// comparison is written in Not (...).
        /// </summary>
        protected virtual string FormatCondition(SqlSugarCondition condition)
        {
            SqlOperator oper = condition.Operator;
            object right = condition.RightValue;
            bool negate = condition.HasNotFlag;

            if (oper == SqlOperator.Exists)
                return (negate ? "Not " : string.Empty) + "Exists " + FormatValue(right, oper);

            SqlOperator currentOperator = GetCurrentOperator(oper, ref negate);

            FormatedSqlSugarValue leftValue = FormatValue(condition.LeftValue, oper);
            FormatedSqlSugarValue rightValue;
            if (oper == SqlOperator.In)
                rightValue = FormatInValues(right);
            else if (oper == SqlOperator.Between && right is SqlSugarValuePair pair)
                rightValue = FormatValue(pair.Value1, oper).ToString() + " And " + FormatValue(pair.Value2, oper).ToString();
            else
                rightValue = FormatValue(right, oper);

            PostFormatConditionValues(condition, currentOperator, ref leftValue, ref rightValue);

            string operatorText;
            if ((right == null || right is DBNull) && (currentOperator == SqlOperator.Equal || currentOperator == SqlOperator.NotEqual))
                operatorText = currentOperator == SqlOperator.Equal ? "Is" : "Is Not";
            else
                operatorText = FormatOperator(currentOperator);
            if (negate && (currentOperator == SqlOperator.In || currentOperator == SqlOperator.Between))
            {
                operatorText = "Not " + operatorText;
                negate = false;
            }

            string text = leftValue.ToString() + " " + operatorText + " " + rightValue.ToString();
            if (oper == SqlOperator.DynamicLike && right is string)
                text += " " + FormatEscapeClause();
            return negate ? "Not (" + text + ")" : text;
        }

        /// <summary>
        /// The operator to write: the likes become Like or Not Like (the case-insensitive ones
        /// Like_i or NotLike_i), and the not flag is folded into those and into = / &lt;&gt;.
        /// </summary>
        private static SqlOperator GetCurrentOperator(SqlOperator oper, ref bool negate)
        {
            bool not = negate;
            switch (oper)
            {
                case SqlOperator.PureLike:
                case SqlOperator.DynamicLike:
                case SqlOperator.Like:
                    negate = false;
                    return not ? SqlOperator.NotLike : SqlOperator.Like;
                case SqlOperator.NotLike:
                    negate = false;
                    return not ? SqlOperator.Like : SqlOperator.NotLike;
                case SqlOperator.Like_i:
                    negate = false;
                    return not ? SqlOperator.NotLike_i : SqlOperator.Like_i;
                case SqlOperator.NotLike_i:
                    negate = false;
                    return not ? SqlOperator.Like_i : SqlOperator.NotLike_i;
                case SqlOperator.Equal:
                    negate = false;
                    return not ? SqlOperator.NotEqual : SqlOperator.Equal;
                case SqlOperator.NotEqual:
                    negate = false;
                    return not ? SqlOperator.Equal : SqlOperator.NotEqual;
                default:
                    return oper;
            }
        }

        /// <summary>
        /// A query, a sequence of values or a single value, in parentheses.
        /// </summary>
        private string FormatInValues(object right)
        {
            if (right is ISqlQuery query)
                return FormatSubQuery(query);
            if (right is IEnumerable values && !(right is string) && !(right is byte[]))
                return "(" + string.Join(",", values.Cast<object>().Select(v => FormatValue(v, SqlOperator.In).ToString())) + ")";
            return "(" + FormatValue(right, SqlOperator.In).ToString() + ")";
        }

        public virtual string FormatOperator(SqlOperator oper)
        {
            switch (oper)
            {
                case SqlOperator.Equal:
                    return "=";
                case SqlOperator.NotEqual:
                    return "<>";
                case SqlOperator.LowerThan:
                    return "<";
                case SqlOperator.LowerThanEqual:
                    return "<=";
                case SqlOperator.GreaterThan:
                    return ">";
                case SqlOperator.GreaterThanEqual:
                    return ">=";
                case SqlOperator.PureLike:
                case SqlOperator.DynamicLike:
                case SqlOperator.Like:
                case SqlOperator.Like_i:
                    return "Like";
                case SqlOperator.NotLike:
                case SqlOperator.NotLike_i:
                    return "Not Like";
                case SqlOperator.In:
                    return "In";
                case SqlOperator.Between:
                    return "Between";
                case SqlOperator.Exists:
                    return "Exists";
                default:
                    return string.Empty;
            }
        }

        protected bool IsLikeOperator(SqlOperator oper)
        {
            return oper == SqlOperator.PureLike || oper == SqlOperator.DynamicLike
                || (oper >= SqlOperator.Like && oper <= SqlOperator.NotLike_i);
        }

        /// <summary>
        /// Called with both sides written, before they are joined by the operator. The
        /// case-insensitive likes compare both sides in lower case.
        /// </summary>
        public virtual void PostFormatConditionValues(SqlSugarCondition condition, SqlOperator currentOperator, ref FormatedSqlSugarValue currentLeftValue, ref FormatedSqlSugarValue currentRightValue)
        {
            if (currentOperator == SqlOperator.Like_i || currentOperator == SqlOperator.NotLike_i)
            {
                currentLeftValue = currentLeftValue.Jacket("lower({0})");
                currentRightValue = currentRightValue.Jacket("lower({0})");
            }
        }

        #endregion conditions

        #region select parts

        public virtual string FormatJoin(SqlSugarJoin join)
        {
            return join.JoinToSql() + " " + FormatFrom(join.Table) + " On " + FormatConditionBlock(join.Condition);
        }

        public virtual string FormatGroupBy(SqlSugarGroup group)
        {
            return FormatField(group.Field);
        }

        public virtual string FormatOrderBy(SqlSugarOrder order)
        {
            return FormatField(order.Field) + " " + order.DirectionToSql();
        }

        /// <summary>
        /// The subquery in parentheses, followed by its alias (as a column or a from source).
        /// </summary>
        public virtual string FormatQueryField(SqlSugarQueryField queryField)
        {
            string text = FormatSubQuery(queryField.Query);
            if (!string.IsNullOrEmpty(queryField.Alias))
                text += " " + Quote(queryField.Alias);
            return text;
        }

        public virtual string FormatCase(SqlSugarCase sugarCase)
        {
            var sb = new StringBuilder("Case");
            foreach (var whenThen in sugarCase.WhenThens)
            {
                sb.Append(" When ").Append(FormatCondition(whenThen.WhenCondition));
                sb.Append(" Then ").Append(FormatValue(whenThen.ThenSelectable, SqlOperator.None).ToString());
            }
            if (sugarCase.ElseCase != null)
                sb.Append(" Else ").Append(FormatValue(sugarCase.ElseCase, SqlOperator.None).ToString());
            sb.Append(" End");
            if (!string.IsNullOrEmpty(sugarCase.Alias))
                sb.Append(" As ").Append(FormatAlias(sugarCase.Alias));
            return sb.ToString();
        }

        public virtual string FormatFunction(SqlSugarFunction function)
        {
            string content = function.Content == null ? string.Empty : FormatValue(function.Content, SqlOperator.None).ToString();
            return string.Format(GetFunctionFormat(function), content);
        }

        /// <summary>
        /// The function's text; {0} stands for its argument.
        /// </summary>
        public virtual string GetFunctionFormat(SqlSugarFunction function)
        {
            switch (function.Function)
            {
                case SqlSugarFunction.SqlFunctionType.Count:
                    return "Count({0})";
                case SqlSugarFunction.SqlFunctionType.Distinct:
                    return "Distinct {0}";
                case SqlSugarFunction.SqlFunctionType.Min:
                    return "Min({0})";
                case SqlSugarFunction.SqlFunctionType.Max:
                    return "Max({0})";
                case SqlSugarFunction.SqlFunctionType.Avg:
                    return "Avg({0})";
                case SqlSugarFunction.SqlFunctionType.Sum:
                    return "Sum({0})";
                case SqlSugarFunction.SqlFunctionType.IsNumeric:
                    return "IsNumeric({0})";
                case SqlSugarFunction.SqlFunctionType.Lower:
                    return "Lower({0})";
                case SqlSugarFunction.SqlFunctionType.Upper:
                    return "Upper({0})";
                case SqlSugarFunction.SqlFunctionType.CastAsChar:
                    return "Cast({0} as char)";
                case SqlSugarFunction.SqlFunctionType.CastAsInt:
                    return "Cast({0} as int)";
                case SqlSugarFunction.SqlFunctionType.ExtractYear:
                    return "Extract(year from {0})";
                case SqlSugarFunction.SqlFunctionType.ExtractMonth:
                    return "Extract(month from {0})";
                case SqlSugarFunction.SqlFunctionType.ExtractDay:
                    return "Extract(day from {0})";
                case SqlSugarFunction.SqlFunctionType.Uuid:
                    return "UUID()";
                case SqlSugarFunction.SqlFunctionType.LastIdentity:
                    return "@@IDENTITY";
                default:
                    throw new NotSupportedException("Unknown function " + function.Function);
            }
        }

        public virtual string FormatSelectHeader(SqlSelectSugar select)
        {
            return select.Options.Distinct ? "Select Distinct" : "Select";
        }

        /// <summary>
        /// Standard paging: "Offset m Rows Fetch Next n Rows Only", or "Fetch First n Rows Only"
        /// without an offset.
        /// </summary>
        public virtual string FormatSelectFooter(SqlSelectSugar select)
        {
            string res = string.Empty;
            if (select.Options.Offset.HasValue)
                res = Environment.NewLine + "Offset " + select.Options.Offset.Value + " Rows";
            if (select.Options.Limit.HasValue)
                res += (select.Options.Offset.HasValue ? " Fetch Next " : Environment.NewLine + "Fetch First ") + select.Options.Limit.Value + " Rows Only";
            return res;
        }

        /// <summary>
        /// Lets a dialect rewrite a finished statement; the standard leaves it as it is.
        /// </summary>
        public virtual void PostFormatQuery(StringBuilder query, StatementType statementType, SqlSelectSugarOptions options)
        {
        }

        #endregion select parts

        #region structure

        /// <summary>
        /// Name, column type with its length (text) or length and precision (decimal), and
        /// nullability.
        /// </summary>
        public virtual string FormatCreateColumn(SqlSugarField field)
        {
            return FormatColumnName(field) + " " + FormatColumnType(field.Type) + (field.AllowNull ? " Null" : " Not Null");
        }

        private string FormatColumnType(SqlSugarType type)
        {
            var mappings = TypeMappingsManagedToDb.Where(m => m.Managed == type.Managed).ToList();
            var mapping = mappings.FirstOrDefault(m => m.Options == type.Options)
                ?? mappings.FirstOrDefault(m => m.Options == SqlSugarTypeOptions.None)
                ?? mappings.FirstOrDefault();
            if (mapping == null)
                throw new NotSupportedException(string.Format("The {0} formatter has no column type for {1}.", Manufacturer, type.Managed));

            string name = mapping.Target;
            // A target that states its size, such as char(36) or nvarchar(max), takes no other.
            if (type.Length.HasValue && name.IndexOf('(') < 0)
            {
                if (type.IsCharacterType() && !type.HasOption(SqlSugarTypeOptions.Largest) && !type.HasOption(SqlSugarTypeOptions.Xml))
                    name += "(" + type.Length.Value + ")";
                else if (type.ConvertToDbType() == DbType.Decimal)
                    name += type.Precision.HasValue ? "(" + type.Length.Value + "," + type.Precision.Value + ")" : "(" + type.Length.Value + ")";
            }
            return name;
        }

        public virtual string FormatTableCreateOptions(SqlSugarTable table)
        {
            return string.Empty;
        }

        public virtual string FormatSpace(ISqlSugarSpaceable space)
        {
            return "Tablespace " + Quote(space.SpaceName);
        }

        public virtual string FormatIndex(SqlSugarIndex index)
        {
            return Quote(index.Name);
        }

        public virtual string FormatConstraint(SqlSugarConstraint constraint)
        {
            return Quote(constraint.Name);
        }

        public virtual string FormatDropIndex(SqlSugarIndex index)
        {
            return "Drop Index " + FormatIndex(index);
        }

        public virtual IEnumerable<string> FormatAlterTableDropConstraint(SqlSugarConstraint constraint)
        {
            yield return string.Format("Alter Table {0} Drop Constraint {1}", FormatTable(constraint.Table), FormatConstraint(constraint));
        }

        public virtual IEnumerable<string> FormatAlterTableAlterColumn(SqlSugarField field)
        {
            yield return string.Format("Alter Table {0} Alter Column {1}", FormatTable(field.Table), FormatCreateColumn(field));
        }

        public virtual IEnumerable<string> FormatAlterTableRenameColumn(SqlSugarField oldField, SqlSugarField newField)
        {
            yield return string.Format("Alter Table {0} Rename Column {1} To {2}", FormatTable(oldField.Table), FormatColumnName(oldField), FormatColumnName(newField));
        }

        #endregion structure
    }
}
