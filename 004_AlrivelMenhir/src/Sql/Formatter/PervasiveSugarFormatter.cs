/*
 * Adapts the default SQL formatter to Pervasive SQL by supplying its type names in both
 * directions, paging through a Top clause in the select header, @@IDENTITY for the last generated
 * identity, and case-insensitive pattern comparisons. The type mapping lists are created on first
 * read and cached in fields. The CompareCaseInsensitive flag set by the constructor decides
 * whether PostFormatConditionValues lowercases both sides of a like condition, and the
 * parameterless constructor turns it on. FormatSelectHeader and FormatSelectFooter work as a pair,
 * so a limit is written once as Top and the base footer is then left out.
 */
using System;
using System.Collections.Generic;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;

namespace Alrivel.Menhir.Sql.Formatter
{
    /// <summary>
    /// Formatter for Pervasive SQL server.
    /// </summary>
    public class PervasiveSugarFormatter : DefaultSqlSugarFormatter
    {
        #region statics & constants

        public const string ManufacturerName = "Pervasive";
        #endregion statics & constants
        #region fields

        /// <summary>
        /// Caches for the two mapping properties; each is null until its getter first runs and then
        /// keeps the same list.
        /// </summary>
        private List<TypeMappingDefinition> _typeMappings;
        private List<TypeMappingDefinition> _reverseTypeMappings;

        #endregion fields

        #region properties

        public override string Manufacturer
        {
            get { return ManufacturerName; }
        }


        public override List<TypeMappingDefinition> TypeMappingsDbToManaged
        {
            get
            {
                if (_reverseTypeMappings == null)
                {
                    // Pervasive has many physical type names, so several read back as one managed
                    // type. The NUMERICS variants read as decimal, IDENTITY and SMALLIDENTITY as
                    // int and short, CURRENCY and MONEY as string, TINYINT as short and UTINYINT
                    // as ushort.
                    _reverseTypeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string),"VARCHAR"),
                        new TypeMappingDefinition(typeof(string),"CHAR"),
                        new TypeMappingDefinition(typeof(string),"CURRENCY"),
                        new TypeMappingDefinition(typeof(string),"LONGVARCHAR"),
                        new TypeMappingDefinition(typeof(string),"MONEY"),
                        new TypeMappingDefinition(typeof(string),"LONGVARCHAR"),

                        new TypeMappingDefinition(typeof(float),"BFLOAT4"),
                        new TypeMappingDefinition(typeof(double),"BFLOAT8"),
                        new TypeMappingDefinition(typeof(float),"FLOAT"),
                        new TypeMappingDefinition(typeof(float),"REAL"),

                        new TypeMappingDefinition(typeof(int),"IDENTITY"),
                        new TypeMappingDefinition(typeof(int),"INTEGER"),
                        new TypeMappingDefinition(typeof(ulong),"UBIGINT"),
                        new TypeMappingDefinition(typeof(uint),"UINTEGER"),
                        new TypeMappingDefinition(typeof(ushort),"USMALLINT"),
                        new TypeMappingDefinition(typeof(ushort),"UTINYINT"),
                        new TypeMappingDefinition(typeof(short),"SMALLIDENTITY"),
                        new TypeMappingDefinition(typeof(short),"SMALLINT"),
                        new TypeMappingDefinition(typeof(short),"TINYINT"),
                        new TypeMappingDefinition(typeof(long),"BIGINT"),

                        new TypeMappingDefinition(typeof(byte[]),"BINARY"),
                        new TypeMappingDefinition(typeof(byte[]),"LONGVARBINARY"),

                        new TypeMappingDefinition(typeof(bool),"BIT"),

                        new TypeMappingDefinition(typeof(DateTime),"DATE"),
                        new TypeMappingDefinition(typeof(DateTime),"DATETIME"),
                        new TypeMappingDefinition(typeof(DateTime),"TIME"),
                        new TypeMappingDefinition(typeof(DateTime),"TIMESTAMP"),

                        new TypeMappingDefinition(typeof(decimal),"DECIMAL"),
                        new TypeMappingDefinition(typeof(decimal),"NUMERIC"),
                        new TypeMappingDefinition(typeof(decimal),"NUMERICSA"),
                        new TypeMappingDefinition(typeof(decimal),"NUMERICSLB"),
                        new TypeMappingDefinition(typeof(decimal),"NUMERICSLS"),
                        new TypeMappingDefinition(typeof(decimal),"NUMERICSTB"),
                        new TypeMappingDefinition(typeof(decimal),"NUMERICSTS"),

                        new TypeMappingDefinition(typeof(double),"DOUBLE"),

                        new TypeMappingDefinition(typeof(Guid),"UNIQUEIDENTIFIER")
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
                    // Each nullable type uses the same name as its underlying type. byte is
                    // created as SMALLINT, which holds its 0 to 255 range. Every string option
                    // except Fixed shares VARCHAR, so Largest and Xml do not change the column
                    // type, while Fixed gives CHAR.
                    _typeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string),"VARCHAR"),
                        new TypeMappingDefinition(typeof(string),"VARCHAR",SqlSugarTypeOptions.Largest),
                        new TypeMappingDefinition(typeof(string),"VARCHAR",SqlSugarTypeOptions.Xml),
                        new TypeMappingDefinition(typeof(string),"CHAR",SqlSugarTypeOptions.Fixed),

                        new TypeMappingDefinition(typeof(Char),"CHAR",SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(Char?),"CHAR",SqlSugarTypeOptions.Fixed),

                        new TypeMappingDefinition(typeof(byte),"SMALLINT"),
                        new TypeMappingDefinition(typeof(byte?),"SMALLINT"),
                        new TypeMappingDefinition(typeof(short),"SMALLINT"),
                        new TypeMappingDefinition(typeof(short?),"SMALLINT"),
                        new TypeMappingDefinition(typeof(ushort),"USMALLINT"),
                        new TypeMappingDefinition(typeof(ushort?),"USMALLINT"),

                        new TypeMappingDefinition(typeof(int),"INTEGER"),
                        new TypeMappingDefinition(typeof(int?),"INTEGER"),
                        new TypeMappingDefinition(typeof(uint),"UINTEGER"),
                        new TypeMappingDefinition(typeof(uint?),"UINTEGER"),
                        new TypeMappingDefinition(typeof(long),"BIGINT"),
                        new TypeMappingDefinition(typeof(long?),"BIGINT"),
                        new TypeMappingDefinition(typeof(ulong),"UBIGINT"),
                        new TypeMappingDefinition(typeof(ulong?),"UBIGINT"),

                        new TypeMappingDefinition(typeof(bool),"BIT"),
                        new TypeMappingDefinition(typeof(bool?),"BIT"),
                        new TypeMappingDefinition(typeof(double),"DOUBLE"),
                        new TypeMappingDefinition(typeof(double?),"DOUBLE"),
                        new TypeMappingDefinition(typeof(float),"FLOAT"),
                        new TypeMappingDefinition(typeof(float?),"FLOAT"),
                        new TypeMappingDefinition(typeof(decimal),"DECIMAL"),
                        new TypeMappingDefinition(typeof(decimal?),"DECIMAL"),

                        new TypeMappingDefinition(typeof(byte[]),"BINARY"),

                        new TypeMappingDefinition(typeof(DateTime),"DATETIME"),
                        new TypeMappingDefinition(typeof(DateTime?),"DATETIME"),
                        new TypeMappingDefinition(typeof(Guid),"UNIQUEIDENTIFIER",SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(Guid?),"UNIQUEIDENTIFIER",SqlSugarTypeOptions.Fixed)
                    };
                }
                return _typeMappings;
            }
        }

        public override bool UseExecuteStatementByDefault
        {
            get { return true; }
        }
        #endregion properties


        #region methods

        /// <summary>
        /// The value is stored in the inherited CompareCaseInsensitive, which
        /// PostFormatConditionValues reads to decide whether like conditions are lowercased.
        /// </summary>
        public PervasiveSugarFormatter(bool comeareCaseInsensitive)
        {
            CompareCaseInsensitive = comeareCaseInsensitive;
        }

        /// <summary>
        /// Defaults to case-insensitive comparison.
        /// </summary>
        public PervasiveSugarFormatter():this(true)
        {
        }

        public override void PostFormatConditionValues(SqlSugarCondition condition, SqlOperator currentOperator, ref FormatedSqlSugarValue currentLeftValue, ref FormatedSqlSugarValue currentRightValue)
        {
            // Pervasive is doing all things in binary collating sequence - strange.
            // https://psgswdev.pervasive.com/index.php/Knowledge_Base/SQL_Engine/Collating_Sequences/SQL_Collating_Issues
            base.PostFormatConditionValues(condition, currentOperator, ref currentLeftValue, ref currentRightValue);
            // Applies only when the left side is a field, the right side a plain string, and the
            // operator lies in either range Like to NotLike or Like_i to NotLike_i, so the test
            // depends on the declared order of SqlOperator members. The base call runs first, so
            // the wrapping works on already formatted SQL text.
            if (CompareCaseInsensitive && condition.LeftValue is SqlSugarField && condition.RightValue is string && ((currentOperator >= SqlOperator.Like && currentOperator <= SqlOperator.NotLike) || (currentOperator >= SqlOperator.Like_i && currentOperator <= SqlOperator.NotLike_i)))
            {
                // The field side is wrapped in lower(...) on the server, while the value side is
                // lowercased here with the current culture, so a formatted 'ABC%' is sent as
                // 'abc%'; empty values are left alone.
                if (!string.IsNullOrEmpty((string)currentLeftValue))
                    currentLeftValue = (FormatedSqlSugarValue)currentLeftValue.Jacket("lower({0})");
                if (!string.IsNullOrEmpty((string)currentRightValue))
                    currentRightValue = (FormatedSqlSugarValue)currentRightValue.ToString().ToLower(); // does the engine warns about possible conversion on the server?
            }
        }


        public override string FormatSelectHeader(SqlSelectSugar select)
        {
            // With Limit 5, the text Top 5 is appended directly after whatever header the base
            // produces.
            string selectTop = base.FormatSelectHeader(select);
            if (select.Options.Limit.HasValue)
                selectTop = selectTop + " Top " + select.Options.Limit.Value.ToString();

            return selectTop;
        }

        /// <summary>
        /// The limit is written as Top in the header, so the footer does not repeat it.
        /// </summary>
        public override string FormatSelectFooter(SqlSelectSugar select)
        {
            // Only a limit suppresses the footer; without one, the base footer is returned as is.
            return select.Options.Limit.HasValue ? string.Empty : base.FormatSelectFooter(select);
        }

        public override string GetFunctionFormat(SqlSugarFunction function)
        {
           
                // Pervasive reports the last generated identity through @@IDENTITY; every other
                // function uses the base template.
                if (function.Function == SqlSugarFunction.SqlFunctionType.LastIdentity)
                    return "@@IDENTITY";
            return base.GetFunctionFormat(function);
        }



        #endregion methods
    }
}
