/*
 * Supplies PostgreSQL-specific SQL text to the shared formatting pipeline by overriding hooks of
 * DefaultSqlSugarFormatter. It covers type-name lists in both directions, double-quoted
 * identifiers, case-insensitive matching, a Limit/Offset footer and native function names. Each
 * type list is built on first read and then reused by the same instance. The case-insensitive flag
 * is set by the constructor (true by default) and read by both FormatOperator and
 * PostFormatConditionValues. Because both read the same flag, changing it switches iLike and the
 * lower() wrapping on or off together.
 */
using System;
using System.Collections.Generic;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;

namespace Alrivel.Menhir.Sql.Formatter
{
    public class PostgreSugarFormatter : DefaultSqlSugarFormatter
    {
        public const string ManufacturerName = "PostgreSQL";

        /// <summary>
        /// Backing cache for TypeMappingsManagedToDb; it stays null until that property is first
        /// read.
        /// </summary>
        private List<TypeMappingDefinition> _typeMappings;

        /// <summary>
        /// Backing cache for TypeMappingsDbToManaged, filled on first read.
        /// </summary>
        private List<TypeMappingDefinition> _reverseTypeMappings;

        public override string Manufacturer => ManufacturerName;

        /// <summary>
        /// Maps database column type names back to CLR types. Unlike the reverse list, it holds no
        /// nullable types and no option flags. Several names share a CLR type: three names map to
        /// string, and smallint is listed for both byte and short.
        /// </summary>
        public override List<TypeMappingDefinition> TypeMappingsDbToManaged
        {
            get
            {
                if (_reverseTypeMappings == null)
                {
                    _reverseTypeMappings = new List<TypeMappingDefinition> {
                        new TypeMappingDefinition(typeof (string), "character varying"),
                        new TypeMappingDefinition(typeof (string), "text"),
                        new TypeMappingDefinition(typeof (string), "character"),
                        new TypeMappingDefinition(typeof (byte), "smallint"),
                        new TypeMappingDefinition(typeof (short), "smallint"),
                        new TypeMappingDefinition(typeof (int), "integer"),
                        new TypeMappingDefinition(typeof (long), "bigint"),
                        new TypeMappingDefinition(typeof (bool), "boolean"),
                        new TypeMappingDefinition(typeof (double), "double precision"),
                        new TypeMappingDefinition(typeof (float), "real"),
                        new TypeMappingDefinition(typeof (decimal), "numeric"),
                        new TypeMappingDefinition(typeof (byte[]), "bytea"),
                        new TypeMappingDefinition(typeof (DateTime), "timestamp"),
                        new TypeMappingDefinition(typeof (Guid), "character(36)")};
                }
                return _reverseTypeMappings;
            }
        }

        /// <summary>
        /// Maps CLR types to column types. The SqlSugarTypeOptions flag picks between entries for
        /// the same type. For example, a plain string gives character varying, a string with
        /// Largest or Xml gives text, and a string with Fixed gives character. Guid is stored as
        /// character(36), which fits the 36-character hyphenated text form of a Guid.
        /// </summary>
        public override List<TypeMappingDefinition> TypeMappingsManagedToDb
        {
            get
            {
                if (_typeMappings == null)
                {
                    _typeMappings = new List<TypeMappingDefinition> {
                        new TypeMappingDefinition(typeof (string), "character varying"),
                        new TypeMappingDefinition(typeof (string), "text", SqlSugarTypeOptions.Largest),
                        new TypeMappingDefinition(typeof (string), "text", SqlSugarTypeOptions.Xml),
                        new TypeMappingDefinition(typeof (string), "character", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof (char), "character", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof (char?), "character", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof (byte), "smallint"),
                        new TypeMappingDefinition(typeof (byte?), "smallint"),
                        new TypeMappingDefinition(typeof (short), "smallint"),
                        new TypeMappingDefinition(typeof (short?), "smallint"),
                        new TypeMappingDefinition(typeof (int), "integer"),
                        new TypeMappingDefinition(typeof (int?), "integer"),
                        new TypeMappingDefinition(typeof (long), "bigint"),
                        new TypeMappingDefinition(typeof (long?), "bigint"),
                        new TypeMappingDefinition(typeof (bool), "boolean"),
                        new TypeMappingDefinition(typeof (bool?), "boolean"),
                        new TypeMappingDefinition(typeof (double), "double precision"),
                        new TypeMappingDefinition(typeof (double?), "double precision"),
                        new TypeMappingDefinition(typeof (float), "real"),
                        new TypeMappingDefinition(typeof (float?), "real"),
                        new TypeMappingDefinition(typeof (decimal), "numeric"),
                        new TypeMappingDefinition(typeof (decimal?), "numeric"),
                        new TypeMappingDefinition(typeof (byte[]), "bytea"),
                        new TypeMappingDefinition(typeof (DateTime), "timestamp"),
                        new TypeMappingDefinition(typeof (DateTime?), "timestamp"),
                        new TypeMappingDefinition(typeof (Guid), "character(36)", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof (Guid?), "character(36)", SqlSugarTypeOptions.Fixed)};
                }
                return _typeMappings;
            }
        }

        public override bool UseExecuteStatementByDefault => true;

        /// <summary>
        /// Used as a format string whose {0} is the name, so Name renders as "Name". Quoted
        /// identifiers in PostgreSQL keep their exact case.
        /// </summary>
        protected override string ExpressionFormat => "\"{0}\"";

        /// <summary>
        /// Sets the base CompareCaseInsensitive flag that the operator and condition hooks below
        /// read.
        /// </summary>
        public PostgreSugarFormatter(bool comeareCaseInsensitive) => CompareCaseInsensitive = comeareCaseInsensitive;

        /// <summary>
        /// Defaults to case-insensitive comparisons.
        /// </summary>
        public PostgreSugarFormatter()
            : this(true)
        { }


        /// <summary>
        /// When comparisons are case-insensitive, Like becomes "iLike" and NotLike "Not iLike";
        /// any other operator is left to the base class.
        /// </summary>
        public override string FormatOperator(SqlOperator oper)
        {
            if (CompareCaseInsensitive && (oper == SqlOperator.Like || oper == SqlOperator.NotLike))
                return oper == SqlOperator.NotLike ? "Not iLike" : "iLike";

            return base.FormatOperator(oper);
        }

        /// <summary>
        /// Lets the base class post-format first, then adds lower() wrapping on top of its result.
        /// This targets = and &lt;&gt; between a field and a string literal, so a left value of
        /// "Name" becomes lower("Name") and the right value is wrapped the same way. Like and
        /// NotLike are not touched here because FormatOperator already turns them into iLike.
        /// </summary>
        public override void PostFormatConditionValues(SqlSugarCondition condition, SqlOperator currentOperator, ref FormatedSqlSugarValue currentLeftValue, ref FormatedSqlSugarValue currentRightValue)
        {
            base.PostFormatConditionValues(condition, currentOperator, ref currentLeftValue, ref currentRightValue);
            // The test reads the raw condition (the field object and the string value), not the
            // formatted text, to decide whether wrapping applies.
            if (CompareCaseInsensitive &&
                condition.LeftValue is SqlSugarField && condition.RightValue is string &&
                (currentOperator == SqlOperator.Equal || currentOperator == SqlOperator.NotEqual))
            {
                // An empty or null formatted side is left alone, so no lower() with an empty
                // argument is produced.
                if (!string.IsNullOrEmpty(currentLeftValue))
                    currentLeftValue = currentLeftValue.Jacket("lower({0})");
                if (!string.IsNullOrEmpty(currentRightValue))
                    currentRightValue = currentRightValue.Jacket("lower({0})");
            }
        }

        /// <summary>
        /// Replaces the base footer entirely. Limit 10 with Offset 20 gives a newline then "Limit
        /// 10 Offset 20". Offset 20 alone gives " Offset 20" with no newline. If neither is set,
        /// the result is an empty string.
        /// </summary>
        public override string FormatSelectFooter(SqlSelectSugar select)
        {
            string res = string.Empty;
            if (select.Options.Limit.HasValue)
                res = Environment.NewLine + "Limit " + select.Options.Limit.Value;
            if (select.Options.Offset.HasValue)
                res += " Offset " + select.Options.Offset.Value;
            return res;
        }

        public override string GetFunctionFormat(SqlSugarFunction function)
        {
            // uuid_generate_v4() comes from PostgreSQL's uuid-ossp extension.
            if (function.Function == SqlSugarFunction.SqlFunctionType.Uuid)
                return "uuid_generate_v4()";
            // lastval() returns the value most recently produced by any sequence in the current
            // session.
            if (function.Function == SqlSugarFunction.SqlFunctionType.LastIdentity)
                return "lastval()";
            return base.GetFunctionFormat(function);
        }
    }
}
