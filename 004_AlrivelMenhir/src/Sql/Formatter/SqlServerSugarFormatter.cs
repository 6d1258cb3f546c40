/*
 * Supplies SQL Server-specific text to the shared formatting pipeline. It covers type lists, the N
 * prefix for Unicode literals, and the GO batch separator. It also builds T-SQL for backup,
 * restore, shrink, index reorganize, existence checks and column rename. Names placed inside
 * [brackets] have ] doubled, and names placed inside quoted literals have ' doubled.
 * IsLimitWithoutOffset is shared by the header and footer hooks, so a row limit is emitted once:
 * as Top in the header, or through the base footer when an offset is also present.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Alrivel.Menhir.Sql.Query;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql.Formatter
{
    public class SqlServerSugarFormatter : DefaultSqlSugarFormatter
    {
        public const string ManufacturerName = "MSSQLServer";

        /// <summary>
        /// Backing cache for TypeMappingsManagedToDb, built on first read.
        /// </summary>
        private List<TypeMappingDefinition> _typeMappings;

        /// <summary>
        /// Backing cache for TypeMappingsDbToManaged, built on first read.
        /// </summary>
        private List<TypeMappingDefinition> _reverseTypeMappings;

        public override string Manufacturer => ManufacturerName;

        public override QueryExecutionMethods SupportedExecutions => QueryExecutionMethods.AllInOne;

        /// <summary>
        /// Maps SQL Server type names back to CLR types. Both double and float come from "float",
        /// DateTime comes from both datetime and smalldatetime, and eight different names map to
        /// string.
        /// </summary>
        public override List<TypeMappingDefinition> TypeMappingsDbToManaged
        {
            get
            {
                if (_reverseTypeMappings == null)
                {
                    _reverseTypeMappings = new List<TypeMappingDefinition> {
                        new TypeMappingDefinition(typeof (string), ("nvarchar")),
                        new TypeMappingDefinition(typeof (string), ("nvarchar(max)")),
                        new TypeMappingDefinition(typeof (string), ("xml")),
                        new TypeMappingDefinition(typeof (string), ("nchar")),
                        new TypeMappingDefinition(typeof (string), ("ntext")),
                        new TypeMappingDefinition(typeof (string), ("text")),
                        new TypeMappingDefinition(typeof (string), ("varchar")),
                        new TypeMappingDefinition(typeof (string), ("varchar(max)")),
                        new TypeMappingDefinition(typeof (byte), ("tinyint")),
                        new TypeMappingDefinition(typeof (short), ("smallint")),
                        new TypeMappingDefinition(typeof (int), ("int")),
                        new TypeMappingDefinition(typeof (long), ("bigint")),
                        new TypeMappingDefinition(typeof (bool), ("bit")),
                        new TypeMappingDefinition(typeof (double), ("float")),
                        new TypeMappingDefinition(typeof (float), ("float")),
                        new TypeMappingDefinition(typeof (decimal), ("decimal")),
                        new TypeMappingDefinition(typeof (byte[]), ("varbinary")),
                        new TypeMappingDefinition(typeof (DateTime), ("datetime")),
                        new TypeMappingDefinition(typeof (DateTime), ("smalldatetime")),
                        new TypeMappingDefinition(typeof (Guid), ("uniqueidentifier"))};
                }
                return _reverseTypeMappings;
            }
        }

        /// <summary>
        /// Maps CLR types to column types, with option flags choosing among entries for the same
        /// type. Largest gives nvarchar(max), Xml gives xml and Fixed gives nchar. Smallest gives
        /// smalldatetime, Alternate gives varchar, and Largest|Alternate gives varchar(max). byte[]
        /// maps to varbinary(max) here, while the reverse list reads plain varbinary.
        /// </summary>
        public override List<TypeMappingDefinition> TypeMappingsManagedToDb
        {
            get
            {
                if (_typeMappings == null)
                {
                    _typeMappings = new List<TypeMappingDefinition> {
                        new TypeMappingDefinition(typeof (string), ("nvarchar")),
                        new TypeMappingDefinition(typeof (string), ("nvarchar(max)"), SqlSugarTypeOptions.Largest),
                        new TypeMappingDefinition(typeof (string), ("xml"), SqlSugarTypeOptions.Xml),
                        new TypeMappingDefinition(typeof (string), ("nchar"), SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof (char), ("nchar"), SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof (char?), ("nchar"), SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof (byte), ("tinyint")),
                        new TypeMappingDefinition(typeof (byte?), ("tinyint")),
                        new TypeMappingDefinition(typeof (short), ("smallint")),
                        new TypeMappingDefinition(typeof (short?), ("smallint")),
                        new TypeMappingDefinition(typeof (int), ("int")),
                        new TypeMappingDefinition(typeof (int?), ("int")),
                        new TypeMappingDefinition(typeof (long), ("bigint")),
                        new TypeMappingDefinition(typeof (long?), ("bigint")),
                        new TypeMappingDefinition(typeof (bool), ("bit")),
                        new TypeMappingDefinition(typeof (bool?), ("bit")),
                        new TypeMappingDefinition(typeof (double), ("float")),
                        new TypeMappingDefinition(typeof (double?), ("float")),
                        new TypeMappingDefinition(typeof (float), ("float")),
                        new TypeMappingDefinition(typeof (float?), ("float")),
                        new TypeMappingDefinition(typeof (decimal), ("decimal")),
                        new TypeMappingDefinition(typeof (decimal?), ("decimal")),
                        new TypeMappingDefinition(typeof (byte[]), ("varbinary(max)")),
                        new TypeMappingDefinition(typeof (DateTime), ("datetime")),
                        new TypeMappingDefinition(typeof (DateTime?), ("datetime")),
                        new TypeMappingDefinition(typeof (DateTime), ("smalldatetime"), SqlSugarTypeOptions.Smallest),
                        new TypeMappingDefinition(typeof (DateTime?), ("smalldatetime"), SqlSugarTypeOptions.Smallest),
                        new TypeMappingDefinition(typeof (Guid), ("uniqueidentifier")),
                        new TypeMappingDefinition(typeof (Guid?), ("uniqueidentifier")),
                        new TypeMappingDefinition(typeof (string), "varchar", SqlSugarTypeOptions.Alternate),
                        new TypeMappingDefinition(typeof (string), "varchar(max)", SqlSugarTypeOptions.Largest | SqlSugarTypeOptions.Alternate)};
                }
                return _typeMappings;
            }
        }

        public override DatabaseElements SupportedElements => DatabaseElements.Complete;

        protected override string ExpressionFormat => DefaultPlaceholderCharRange;

        /// <summary>
        /// GO on its own line is the batch separator recognised by SQL Server client tools; it is
        /// not a T-SQL statement.
        /// </summary>
        public override string ExecuteStatement => "\r\nGO";

        /// <summary>
        /// The N prefix marks a string literal as Unicode, matching the nvarchar/nchar defaults
        /// above.
        /// </summary>
        protected override string UnicodeStringPrefix => "N";

        /// <summary>
        /// Prefixes ExpressionFormat with "on " and substitutes the space name into its {0} slot.
        /// </summary>
        public override string FormatSpace(ISqlSugarSpaceable space)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("on " + ExpressionFormat, space.SpaceName);
            return sb.ToString();
        }

        /// <summary>
        /// Example: database a]b and file C:\x'y.bak give Backup Database [a]]b] To Disk =
        /// N'C:\x''y.bak'. A Differencial backup then adds "With Differential"; other methods leave
        /// a trailing space. A null argument renders as empty text.
        /// </summary>
        public override string FormatBackup(string database, string file, BackupMethod method)
        {
            StringBuilder sb = new StringBuilder();
            string with = method == BackupMethod.Differencial ? "With Differential" : string.Empty;
            sb.AppendFormat("Backup Database [{0}] To Disk = N'{1}' {2}", database?.Replace("]", "]]"), file?.Replace("'", "''"), with);
            return sb.ToString();
        }

        /// <summary>
        /// Always uses With Recovery, Replace, so the restored database comes online and overwrites
        /// an existing database of the same name.
        /// </summary>
        public override string FormatRestore(string database, string file)
        {
            StringBuilder sb = new StringBuilder();
            const string with = "With Recovery, Replace";
            sb.AppendFormat("Restore Database [{0}] From Disk = N'{1}' {2}", database?.Replace("]", "]]"), file?.Replace("'", "''"), with);
            return sb.ToString();
        }

        /// <summary>
        /// Builds one batch with two parts. It first shrinks the whole database, then walks a
        /// cursor over that database's files in sys.master_files and runs DBCC SHRINKFILE on each
        /// file.
        /// </summary>
        public override string FormatShrink(string database)
        {
            StringBuilder sb = new StringBuilder();
            // This quote-escaped name is reused both in the shrinkdatabase call and in the WHERE
            // filter on sys.databases.
            string escapedDatabase = database?.Replace("'", "''");
            sb.AppendFormat("dbcc shrinkdatabase ('{0}')", escapedDatabase);
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("DECLARE @name VARCHAR(255)");
            sb.AppendLine("DECLARE db_cursor CURSOR FOR");
            sb.AppendFormat("SELECT mf.name FROM sys.master_files mf JOIN sys.databases d ON mf.database_id = d.database_id WHERE d.name = '{0}'", escapedDatabase);
            sb.AppendLine();
            sb.AppendLine("OPEN db_cursor");
            sb.AppendLine("FETCH NEXT FROM db_cursor INTO @name");
            sb.AppendLine("WHILE @@FETCH_STATUS = 0");
            sb.AppendLine("BEGIN");
            // USE is needed inside the dynamic SQL because SHRINKFILE acts on files of the current
            // database. The database name is escaped twice: ] is doubled for the brackets and ' is
            // doubled for the enclosing N'...' literal. The file name is passed as the @name
            // parameter rather than spliced into the string.
            sb.AppendFormat("EXEC sp_executesql N'USE [{0}]; DBCC SHRINKFILE (@name)', N'@name VARCHAR(255)', @name", database?.Replace("]", "]]").Replace("'", "''"));
            sb.AppendLine();
            sb.AppendLine("FETCH NEXT FROM db_cursor INTO @name");
            sb.AppendLine("END");
            sb.AppendLine("CLOSE db_cursor");
            sb.AppendLine("DEALLOCATE db_cursor");
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Index and table names come from the base FormatIndex and FormatTable.
        /// </summary>
        public override string FormatReorganizeIndex(SqlSugarIndex index)
        {
            StringBuilder sb = new StringBuilder();
            string indexFormated = FormatIndex(index);
            string table = FormatTable(index.Table);
            sb.AppendFormat("Alter Index {0} On {1} Reorganize", indexFormated, table);
            return sb.ToString();
        }

        /// <summary>
        /// Treats the constraint as its backing index, referencing it by its bracketed name.
        /// </summary>
        public override string FormatReorganizeConstraint(SqlSugarConstraint constraint)
        {
            StringBuilder sb = new StringBuilder();
            string table = FormatTable(constraint.Table);
            sb.AppendFormat("Alter Index [{0}] On {1} Reorganize", constraint.Name, table);
            return sb.ToString();
        }

        /// <summary>
        /// For a non-empty name, returns a count(*) query against the matching sys catalog view,
        /// with ' doubled in the name. A null or empty name, any other element kind, or a combined
        /// value matches no branch and throws NotImplementedException.
        /// </summary>
        public override string FormatCheckExistance(DatabaseElements elements, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                string escapedName = name.Replace("'", "''");
                if (elements == DatabaseElements.Database)
                    return "Select count(*) From sys.databases Where name = '" + escapedName + "'";
                if (elements == DatabaseElements.Schemas)
                    return "Select count(*) From sys.schemas Where name = '" + escapedName + "'";
                if (elements == DatabaseElements.Tables)
                    return "Select count(*) From sys.tables Where name = '" + escapedName + "'";
                if (elements == DatabaseElements.Views)
                    return "Select count(*) From sys.views Where name = '" + escapedName + "'";
                if (elements == DatabaseElements.Indexes)
                    return "Select count(*) From sys.indexes Where Name = '" + escapedName + "'";
            }
            throw new NotImplementedException("Formating query of existance for element '" + elements +
                "' with name '" + name + "' is not implemented.");
        }

        /// <summary>
        /// True only when Limit is set and Offset is not.
        /// </summary>
        private bool IsLimitWithoutOffset(SqlSelectSugar select)
        {
            if (select.Options.Limit.HasValue)
                return !select.Options.Offset.HasValue;
            return false;
        }

        /// <summary>
        /// Example: Limit 10 without Offset appends " Top 10" to the base header.
        /// </summary>
        public override string FormatSelectHeader(SqlSelectSugar select)
        {
            string res = base.FormatSelectHeader(select);
            if (IsLimitWithoutOffset(select))
                res += " Top " + select.Options.Limit.Value;
            return res;
        }

        /// <summary>
        /// Returns an empty footer in the Top case so the limit is not repeated. Otherwise the base
        /// footer handles Limit together with Offset, or Offset alone.
        /// </summary>
        public override string FormatSelectFooter(SqlSelectSugar select)
        {
            if (IsLimitWithoutOffset(select))
                return string.Empty;
            return base.FormatSelectFooter(select);
        }

        public override IEnumerable<string> FormatAlterTableRenameColumn(SqlSugarField oldField, SqlSugarField newField)
        {
            // sp_rename takes the qualified old column name and the bare new name, hence
            // FormatField for the old field and PrefixedName for the new one.
            yield return string.Format("exec sp_rename '{0}', '{1}', 'COLUMN'", FormatField(oldField), newField.PrefixedName);
        }

        /// <summary>
        /// Aliases are written as quoted literals, so Total becomes 'Total'.
        /// </summary>
        protected override string FormatAlias(string alias) => "'" + alias + "'";

        /// <summary>
        /// Does not call the base hook. For Like-type operators it wraps both formatted sides in
        /// lower(), with no empty-value check.
        /// </summary>
        public override void PostFormatConditionValues(SqlSugarCondition condition, SqlOperator currentOperator, ref FormatedSqlSugarValue currentLeftValue, ref FormatedSqlSugarValue currentRightValue)
        {
            if (CompareCaseInsensitive && IsLikeOperator(currentOperator))
            {
                currentLeftValue = currentLeftValue.Jacket("lower({0})");
                currentRightValue = currentRightValue.Jacket("lower({0})");
            }
        }

        public override string GetFunctionFormat(SqlSugarFunction function)
        {
            // Formats that contain {0} take the function's argument in that slot. SCOPE_IDENTITY()
            // returns the last identity value inserted in the current scope.
            if (function.Function == SqlSugarFunction.SqlFunctionType.Uuid)
                return "newid()";
            if (function.Function == SqlSugarFunction.SqlFunctionType.ExtractYear)
                return "DatePart(year, {0})";
            if (function.Function == SqlSugarFunction.SqlFunctionType.ExtractMonth)
                return "DatePart(month, {0})";
            if (function.Function == SqlSugarFunction.SqlFunctionType.ExtractDay)
                return "DatePart(day, {0})";
            if (function.Function == SqlSugarFunction.SqlFunctionType.LastIdentity)
                return "SCOPE_IDENTITY()";
            return base.GetFunctionFormat(function);
        }
    }
}
