/*
 * Adapts the default SQL formatter to MySQL and MariaDB by overriding only the parts of generated
 * SQL that differ. These are backtick identifier quoting, type names in both directions, the DDL
 * for dropping indexes and constraints and for modifying columns, Limit/Offset paging, existence
 * checks against INFORMATION_SCHEMA, and a few function templates. The three mapping lists are
 * built on first read and cached in their fields, so later reads return the same list instance.
 * String values pass through PostFormatStringValue, which doubles backslashes before handing them
 * to the base class, and the escape clause names the backslash to match.
 */
using System;
using System.Collections.Generic;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;
using System.Data;
using System.Collections;

namespace Alrivel.Menhir.Sql.Formatter
{
    /// <summary>
    /// Formatter for the MySql server (and mariadb too).
    /// </summary>
    public class MySqlSugarFormatter : DefaultSqlSugarFormatter
    {
        #region statics & constants

        public const string ManufacturerName = "MySQL";
        public const string ConvertZeroDateTimeConnectionStringKey = "convert zero datetime";
        /// <summary>
        /// Backslash is MySQL's default escape character inside string literals, so a literal
        /// backslash must be written twice; PostFormatStringValue and FormatEscapeClause both build
        /// on this constant.
        /// </summary>
        public const char EscapeCharToBeDoubled = '\\';
        #endregion statics & constants

        #region fields

        /// <summary>
        /// Caches for the three mapping properties below; each stays null until its getter first
        /// runs and then holds the list for the lifetime of this formatter.
        /// </summary>
        private List<TypeMappingDefinition> _reverseTypeMappings;
        private List<TypeMappingDefinition> _typeMappings;
        private List<TypeConversionMappingDefinition> _typeConversionMappings;
        #endregion fields

        #region properties

        public override string Manufacturer
        {
            get { return ManufacturerName; }
        }

        public override bool UseExecuteStatementByDefault
        {
            get { return true; }
        }

        public override QueryExecutionMethods SupportedExecutions
        {
            get { return QueryExecutionMethods.AllInOne; }
        }

        public override List<TypeMappingDefinition> TypeMappingsDbToManaged
        {
            get
            {
                if (_reverseTypeMappings == null)
                {
                    // Several column type names read back as string, so varchar, char, longtext
                    // and text columns all yield string; Guid is listed under the full name
                    // char(36), separately from plain char.
                    _reverseTypeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string),"varchar"),
                        new TypeMappingDefinition(typeof(string),"char"),
                        new TypeMappingDefinition(typeof(string),"longtext"),
                        new TypeMappingDefinition(typeof(string),"text"),

                        new TypeMappingDefinition(typeof(byte),"tinyint"),
                        new TypeMappingDefinition(typeof(short),"smallint"),
                        new TypeMappingDefinition(typeof(int),"int"),
                        new TypeMappingDefinition(typeof(long),"bigint"),
                        new TypeMappingDefinition(typeof(bool),"boolean"),
                        new TypeMappingDefinition(typeof(double),"double"),
                        new TypeMappingDefinition(typeof(float),"float"),
                        new TypeMappingDefinition(typeof(decimal),"decimal"),
                        new TypeMappingDefinition(typeof(byte[]),"blob"),
                        new TypeMappingDefinition(typeof(DateTime),"datetime"),
                        new TypeMappingDefinition(typeof(Guid),"char(36)"),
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
                    // Each nullable type maps to the same column type as its underlying type.
                    // String entries are told apart by SqlSugarTypeOptions: varchar by default,
                    // char for Fixed, longtext for Largest and text for Xml. Guid is stored as its
                    // 36-character text form in char(36).
                    _typeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string),"varchar"),
                        new TypeMappingDefinition(typeof(string),"char",SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(string),"longtext",SqlSugarTypeOptions.Largest),
                        new TypeMappingDefinition(typeof(string),"text",SqlSugarTypeOptions.Xml),

                        new TypeMappingDefinition(typeof(Char),"char",SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(Char?),"char",SqlSugarTypeOptions.Fixed),

                        new TypeMappingDefinition(typeof(byte),"tinyint"),
                        new TypeMappingDefinition(typeof(byte?),"tinyint"),
                        new TypeMappingDefinition(typeof(short),"smallint"),
                        new TypeMappingDefinition(typeof(short?),"smallint"),
                        new TypeMappingDefinition(typeof(int),"int"),
                        new TypeMappingDefinition(typeof(int?),"int"),
                        new TypeMappingDefinition(typeof(long),"bigint"),
                        new TypeMappingDefinition(typeof(long?),"bigint"),
                        new TypeMappingDefinition(typeof(bool),"boolean"),
                        new TypeMappingDefinition(typeof(bool?),"boolean"),
                        new TypeMappingDefinition(typeof(double),"double"),
                        new TypeMappingDefinition(typeof(double?),"double"),
                        new TypeMappingDefinition(typeof(float),"float"),
                        new TypeMappingDefinition(typeof(float?),"float"),
                        new TypeMappingDefinition(typeof(decimal),"decimal"),
                        new TypeMappingDefinition(typeof(decimal?),"decimal"),
                        new TypeMappingDefinition(typeof(byte[]),"blob"),
                        new TypeMappingDefinition(typeof(DateTime),"datetime"),
                        new TypeMappingDefinition(typeof(DateTime?),"datetime"),
                        new TypeMappingDefinition(typeof(Guid),"char(36)",SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(Guid?),"char(36)",SqlSugarTypeOptions.Fixed),
                    };
                }
                return _typeMappings;
            }
        }

        public override List<TypeConversionMappingDefinition> TypeConversionMappings
        {
            get
            {
                if (_typeConversionMappings == null)
                {

                    // Xml is converted to String, which matches Xml strings being created as text
                    // columns in the managed-to-database mappings.
                    _typeConversionMappings = new List<TypeConversionMappingDefinition>
                    {
                        new TypeConversionMappingDefinition(DbType.Xml,DbType.String)

                    };
                }
                return _typeConversionMappings;
            }
        }

        protected override string ExpressionFormat
        {
            // Template for quoting identifiers with MySQL backticks, so a name such as order
            // becomes `order` and does not clash with the keyword.
            get { return "`{0}`"; }
        }
        #endregion properties

        #region methods

        public override string FormatTableCreateOptions(SqlSugarTable table)
        {
            // Every created table gets the InnoDB engine, whatever table is passed in; InnoDB is
            // the MySQL engine that enforces foreign keys.
            return "ENGINE=InnoDB";
        }

        public override string FormatDropIndex(SqlSugarIndex index)
        {
            // The format arguments are swapped so the output reads Drop Index, then the index,
            // then On and the table.
            return string.Format("Drop Index {1} On {0}", FormatTable(index.Table), FormatIndex(index));
        }

        public override IEnumerable<string> FormatAlterTableDropConstraint(SqlSugarConstraint constraint)
        {
            // The constraint type picks the MySQL clause. Any type other than primary or foreign
            // key, for example a unique constraint, is dropped as an index, because MySQL keeps
            // unique constraints as indexes.
            if (constraint.Type == SqlSugarConstraint.ConstraintType.PrimaryKey)
            {
                yield return string.Format("Alter Table {0} Drop Primary Key {1}", FormatTable(constraint.Table), FormatConstraint(constraint));
            }
            else if (constraint.Type == SqlSugarConstraint.ConstraintType.ForeignKey)
            {
                yield return string.Format("Alter Table {0} Drop Foreign Key {1}", FormatTable(constraint.Table), FormatConstraint(constraint));
            }
            else
            {
                yield return string.Format("Alter Table {0} Drop Index {1}", FormatTable(constraint.Table), FormatConstraint(constraint));
            }
        }

        protected override string PostFormatStringValue(string value, SqlOperator oper)
        {
            // Backslashes are doubled before base formatting, so C:\temp is sent as C:\\temp and
            // the server reads it back with one backslash; the IndexOf check skips the Replace
            // when there is none.
            if (value.IndexOf(EscapeCharToBeDoubled) != -1)
            {
                value = value.Replace(EscapeCharToBeDoubled.ToString(), new string(EscapeCharToBeDoubled, 2));
            }
            return base.PostFormatStringValue(value, oper);
        }

        protected override string FormatEscapeClause()
        {
            // With a quote and a doubled backslash this yields escape '\\', which MySQL reads as a
            // one-character escape string holding a backslash.
            return string.Format("escape {0}{1}{1}{0}", '\'', EscapeCharToBeDoubled); // escape '\\' for string '\'
        }

        public override IEnumerable<string> FormatAlterTableAlterColumn(SqlSugarField field)
        {
            // The method is an iterator, so this null check runs only when the result is first
            // enumerated, not when the method is called.
            Assertor.CheckArgumentNull("field", field);
            // Modify restates the whole column definition, so the full create-column text is
            // reused.
            yield return string.Format("Alter Table {0} Modify {1}", FormatTable(field.Table), FormatCreateColumn(field));
        }

        public override string FormatSelectFooter(SqlSelectSugar select)
        {
            // With Limit 10 and Offset 20 the result is a newline followed by Limit 10 Offset 20;
            // with neither set it stays empty.
            string limitof = string.Empty;

            if (select.Options.Limit.HasValue)
                limitof = Environment.NewLine + "Limit " + select.Options.Limit.Value.ToString();

            if (select.Options.Offset.HasValue)
                limitof = limitof + " Offset " + select.Options.Offset.Value.ToString();

            return limitof;

        }

        public override string FormatCheckExistance(DatabaseElements elements, string name)
        {
            //information_schema
            if (!string.IsNullOrEmpty(name))
            {
                // Only schemas, tables, views and indexes with a non-empty name produce a query;
                // any other element, or a null or empty name, reaches the NotImplementedException
                // below.
                if (elements == DatabaseElements.Schemas)
                    return "SELECT count(*) FROM INFORMATION_SCHEMA.SCHEMATA where SCHEMA_NAME = '" + EscapeLiteral(SchemaPrefix + name) + "'";
                if (elements == DatabaseElements.Tables)
                    return "SELECT count(*) FROM INFORMATION_SCHEMA.TABLES where TABLE_NAME = '" + EscapeLiteral(name) + "'";
                if (elements == DatabaseElements.Views)
                    return "SELECT count(*) FROM INFORMATION_SCHEMA.VIEWS where TABLE_NAME = '" + EscapeLiteral(name) + "'";
                if (elements == DatabaseElements.Indexes)
                    return "SELECT count(*) FROM INFORMATION_SCHEMA.INNODB_SYS_INDEXES where NAME = '" + EscapeLiteral(name) + "'";
            }
            throw new NotImplementedException(string.Format("Formating query of existance for element '{0}' with name '{1}' is not implemented.", elements, name));
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles backslashes and single quotes so the name stays inside the surrounding
            // quoted literal; for example O'Brien becomes O''Brien and a\b becomes a\\b.
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }


        public override string GetFunctionFormat(SqlSugarFunction function)
        {
            // Each result is a format template whose {0} receives the argument. LastIdentity needs
            // no argument, CastAsInt casts to SIGNED because MySQL has no INT cast target, and
            // IsNumeric matches only strings of plain digits, so 12 gives 1 while -5 or 1.5 give
            // 0.
            if(function.Function== SqlSugarFunction.SqlFunctionType.LastIdentity)
                 return "LAST_INSERT_ID()";

            if (function.Function == SqlSugarFunction.SqlFunctionType.CastAsInt)
                return "Cast({0} as SIGNED)";

            if (function.Function == SqlSugarFunction.SqlFunctionType.IsNumeric)
                return "({0} REGEXP '^[0-9]+$')"; // For fb its -> 'SELECT CASE WHEN CAST(field AS BIGINT) IS NULL THEN 0 ELSE 1 END FROM TABLE'

            // fall back default.
            return base.GetFunctionFormat(function);
        }

        #endregion methods
    }
}
