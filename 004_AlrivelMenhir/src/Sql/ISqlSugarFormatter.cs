using System.Collections.Generic;
using System.Text;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Writes the builders' elements in one SQL dialect.
    /// </summary>
    public interface ISqlSugarFormatter
    {
        string Manufacturer { get; }

        /// <summary>
        /// Whether ToSql ends each statement with <see cref="ExecuteStatement"/>.
        /// </summary>
        bool UseExecuteStatementByDefault { get; }

        QueryExecutionMethods SupportedExecutions { get; }

        List<TypeMappingDefinition> TypeMappingsDbToManaged { get; }

        List<TypeMappingDefinition> TypeMappingsManagedToDb { get; }

        List<TypeConversionMappingDefinition> TypeConversionMappings { get; }

        DatabaseElements SupportedElements { get; }

        string ExecuteStatement { get; }

        bool CompareCaseInsensitive { get; set; }

        string FormatBackup(string database, string file, BackupMethod method);

        string FormatRestore(string database, string file);

        string FormatShrink(string database);

        string FormatReorganizeIndex(SqlSugarIndex index);

        string FormatReorganizeConstraint(SqlSugarConstraint constraint);

        string FormatCheckExistance(DatabaseElements elements, string name);

        string FormatTable(SqlSugarTable table);

        string FormatFrom(SqlSugarTable table);

        string FormatField(SqlSugarField field, StatementType statementType);

        string FormatConditionBlock(SqlSugarConditionBlock block);

        string FormatJoin(SqlSugarJoin join);

        string FormatGroupBy(SqlSugarGroup group);

        string FormatOrderBy(SqlSugarOrder order);

        string FormatQueryField(SqlSugarQueryField queryField);

        string FormatCase(SqlSugarCase sugarCase);

        string FormatFunction(SqlSugarFunction function);

        string FormatValueField(SqlSugarValue value, StatementType statementType, SqlOperator oper);

        FormatedSqlSugarValue FormatValue(object value, SqlOperator oper);

        string FormatParameterName(SqlSugarParameter parameter);

        string FormatSelectHeader(SqlSelectSugar select);

        string FormatSelectFooter(SqlSelectSugar select);

        void PostFormatQuery(StringBuilder query, StatementType statementType, SqlSelectSugarOptions options);

        string FormatCreateColumn(SqlSugarField field);

        string FormatTableCreateOptions(SqlSugarTable table);

        string FormatSpace(ISqlSugarSpaceable space);

        string FormatIndex(SqlSugarIndex index);

        string FormatConstraint(SqlSugarConstraint constraint);
    }
}
