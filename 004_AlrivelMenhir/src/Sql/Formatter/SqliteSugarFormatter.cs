using System;
using System.Collections.Generic;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;

namespace Alrivel.Menhir.Sql.Formatter
{
    /// <summary>
    /// Formatter for SQLite: Limit/Offset paging, strftime for the date parts, and one command
    /// may hold several statements.
    /// </summary>
    public class SqliteSugarFormatter : DefaultSqlSugarFormatter
    {
        public const string ManufacturerName = "SQLite";

        private List<TypeMappingDefinition> _typeMappings;
        private List<TypeMappingDefinition> _reverseTypeMappings;

        public override string Manufacturer => ManufacturerName;

        public override bool UseExecuteStatementByDefault => true;

        public override QueryExecutionMethods SupportedExecutions => QueryExecutionMethods.AllInOne;

        public override DatabaseElements SupportedElements => DatabaseElements.Tables | DatabaseElements.Views | DatabaseElements.Indexes;

        public override List<TypeMappingDefinition> TypeMappingsDbToManaged
        {
            get
            {
                if (_reverseTypeMappings == null)
                {
                    _reverseTypeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string), "text"),
                        new TypeMappingDefinition(typeof(long), "integer"),
                        new TypeMappingDefinition(typeof(double), "real"),
                        new TypeMappingDefinition(typeof(decimal), "numeric"),
                        new TypeMappingDefinition(typeof(bool), "boolean"),
                        new TypeMappingDefinition(typeof(byte[]), "blob"),
                        new TypeMappingDefinition(typeof(DateTime), "datetime"),
                        new TypeMappingDefinition(typeof(Guid), "char(36)"),
                    };
                }
                return _reverseTypeMappings;
            }
        }

        public override List<TypeMappingDefinition> TypeMappingsManagedToDb
        {
            get
            {
                if (_typeMappings == null)
                {
                    _typeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string), "varchar"),
                        new TypeMappingDefinition(typeof(string), "char", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(string), "text", SqlSugarTypeOptions.Largest),
                        new TypeMappingDefinition(typeof(string), "text", SqlSugarTypeOptions.Xml),
                        new TypeMappingDefinition(typeof(char), "char", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(char?), "char", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(byte), "integer"),
                        new TypeMappingDefinition(typeof(byte?), "integer"),
                        new TypeMappingDefinition(typeof(short), "integer"),
                        new TypeMappingDefinition(typeof(short?), "integer"),
                        new TypeMappingDefinition(typeof(int), "integer"),
                        new TypeMappingDefinition(typeof(int?), "integer"),
                        new TypeMappingDefinition(typeof(long), "integer"),
                        new TypeMappingDefinition(typeof(long?), "integer"),
                        new TypeMappingDefinition(typeof(bool), "boolean"),
                        new TypeMappingDefinition(typeof(bool?), "boolean"),
                        new TypeMappingDefinition(typeof(double), "real"),
                        new TypeMappingDefinition(typeof(double?), "real"),
                        new TypeMappingDefinition(typeof(float), "real"),
                        new TypeMappingDefinition(typeof(float?), "real"),
                        new TypeMappingDefinition(typeof(decimal), "numeric"),
                        new TypeMappingDefinition(typeof(decimal?), "numeric"),
                        new TypeMappingDefinition(typeof(byte[]), "blob"),
                        new TypeMappingDefinition(typeof(DateTime), "datetime"),
                        new TypeMappingDefinition(typeof(DateTime?), "datetime"),
                        new TypeMappingDefinition(typeof(Guid), "char(36)", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(Guid?), "char(36)", SqlSugarTypeOptions.Fixed),
                    };
                }
                return _typeMappings;
            }
        }

        /// <summary>
        /// "Limit n Offset m"; an offset alone needs "Limit -1" before it.
        /// </summary>
        public override string FormatSelectFooter(SqlSelectSugar select)
        {
            if (!select.Options.Limit.HasValue && !select.Options.Offset.HasValue)
                return string.Empty;
            string res = Environment.NewLine + "Limit " + (select.Options.Limit.HasValue ? select.Options.Limit.Value.ToString() : "-1");
            if (select.Options.Offset.HasValue)
                res += " Offset " + select.Options.Offset.Value;
            return res;
        }

        /// <summary>
        /// SQLite has no storage spaces; a table's space name is left out.
        /// </summary>
        public override string FormatSpace(ISqlSugarSpaceable space)
        {
            return string.Empty;
        }

        public override string GetFunctionFormat(SqlSugarFunction function)
        {
            switch (function.Function)
            {
                case SqlSugarFunction.SqlFunctionType.IsNumeric:
                    return "({0} <> '' And {0} Not Glob '*[^0-9]*')";
                case SqlSugarFunction.SqlFunctionType.CastAsChar:
                    return "Cast({0} as text)";
                case SqlSugarFunction.SqlFunctionType.CastAsInt:
                    return "Cast({0} as integer)";
                case SqlSugarFunction.SqlFunctionType.ExtractYear:
                    return "Cast(strftime('%Y', {0}) as integer)";
                case SqlSugarFunction.SqlFunctionType.ExtractMonth:
                    return "Cast(strftime('%m', {0}) as integer)";
                case SqlSugarFunction.SqlFunctionType.ExtractDay:
                    return "Cast(strftime('%d', {0}) as integer)";
                case SqlSugarFunction.SqlFunctionType.Uuid:
                    return "lower(hex(randomblob(16)))";
                case SqlSugarFunction.SqlFunctionType.LastIdentity:
                    return "last_insert_rowid()";
                default:
                    return base.GetFunctionFormat(function);
            }
        }
    }
}
