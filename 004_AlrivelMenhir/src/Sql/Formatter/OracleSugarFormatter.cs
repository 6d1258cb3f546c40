using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql.Formatter
{
    /// <summary>
    /// Formatter for Oracle (12c and later, for the standard Offset/Fetch paging). Parameters
    /// are named with a colon, and a command takes one statement without a semicolon.
    /// </summary>
    public class OracleSugarFormatter : DefaultSqlSugarFormatter
    {
        public const string ManufacturerName = "Oracle";

        private List<TypeMappingDefinition> _typeMappings;
        private List<TypeMappingDefinition> _reverseTypeMappings;
        private List<TypeConversionMappingDefinition> _typeConversionMappings;

        public override string Manufacturer => ManufacturerName;

        public override List<TypeMappingDefinition> TypeMappingsDbToManaged
        {
            get
            {
                if (_reverseTypeMappings == null)
                {
                    _reverseTypeMappings = new List<TypeMappingDefinition>
                    {
                        new TypeMappingDefinition(typeof(string), "nvarchar2"),
                        new TypeMappingDefinition(typeof(string), "varchar2"),
                        new TypeMappingDefinition(typeof(string), "nchar"),
                        new TypeMappingDefinition(typeof(string), "nclob"),
                        new TypeMappingDefinition(typeof(string), "xmltype"),
                        new TypeMappingDefinition(typeof(decimal), "number"),
                        new TypeMappingDefinition(typeof(double), "binary_double"),
                        new TypeMappingDefinition(typeof(float), "binary_float"),
                        new TypeMappingDefinition(typeof(byte[]), "blob"),
                        new TypeMappingDefinition(typeof(DateTime), "timestamp"),
                        new TypeMappingDefinition(typeof(DateTime), "date"),
                        new TypeMappingDefinition(typeof(Guid), "raw(16)"),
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
                        new TypeMappingDefinition(typeof(string), "nvarchar2"),
                        new TypeMappingDefinition(typeof(string), "nchar", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(string), "nclob", SqlSugarTypeOptions.Largest),
                        new TypeMappingDefinition(typeof(string), "xmltype", SqlSugarTypeOptions.Xml),
                        new TypeMappingDefinition(typeof(char), "nchar", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(char?), "nchar", SqlSugarTypeOptions.Fixed),
                        new TypeMappingDefinition(typeof(byte), "number(3)"),
                        new TypeMappingDefinition(typeof(byte?), "number(3)"),
                        new TypeMappingDefinition(typeof(short), "number(5)"),
                        new TypeMappingDefinition(typeof(short?), "number(5)"),
                        new TypeMappingDefinition(typeof(int), "number(10)"),
                        new TypeMappingDefinition(typeof(int?), "number(10)"),
                        new TypeMappingDefinition(typeof(long), "number(19)"),
                        new TypeMappingDefinition(typeof(long?), "number(19)"),
                        new TypeMappingDefinition(typeof(bool), "number(1)"),
                        new TypeMappingDefinition(typeof(bool?), "number(1)"),
                        new TypeMappingDefinition(typeof(double), "binary_double"),
                        new TypeMappingDefinition(typeof(double?), "binary_double"),
                        new TypeMappingDefinition(typeof(float), "binary_float"),
                        new TypeMappingDefinition(typeof(float?), "binary_float"),
                        new TypeMappingDefinition(typeof(decimal), "number"),
                        new TypeMappingDefinition(typeof(decimal?), "number"),
                        new TypeMappingDefinition(typeof(byte[]), "blob"),
                        new TypeMappingDefinition(typeof(DateTime), "timestamp"),
                        new TypeMappingDefinition(typeof(DateTime?), "timestamp"),
                        new TypeMappingDefinition(typeof(Guid), "raw(16)"),
                        new TypeMappingDefinition(typeof(Guid?), "raw(16)"),
                    };
                }
                return _typeMappings;
            }
        }

        /// <summary>
        /// A Guid is kept as raw(16), so it is bound as its 16 bytes.
        /// </summary>
        public override List<TypeConversionMappingDefinition> TypeConversionMappings
        {
            get
            {
                if (_typeConversionMappings == null)
                {
                    _typeConversionMappings = new List<TypeConversionMappingDefinition>
                    {
                        new TypeConversionMappingDefinition(DbType.Guid, DbType.Binary)
                    };
                }
                return _typeConversionMappings;
            }
        }

        public override DatabaseElements SupportedElements => DatabaseElements.Schemas | DatabaseElements.Tables | DatabaseElements.Views | DatabaseElements.Indexes;

        public override string FormatParameterName(SqlSugarParameter parameter)
        {
            return ":" + parameter.Name;
        }

        /// <summary>
        /// Oracle reads a date and time literal only through a format.
        /// </summary>
        public override FormatedSqlSugarValue FormatValue(object value, SqlOperator oper)
        {
            if (value is DateTime dateTime)
                return "to_timestamp('" + dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS.FF3')";
            return base.FormatValue(value, oper);
        }

        public override string GetFunctionFormat(SqlSugarFunction function)
        {
            if (function.Function == SqlSugarFunction.SqlFunctionType.Uuid)
                return "sys_guid()";
            if (function.Function == SqlSugarFunction.SqlFunctionType.IsNumeric)
                return "(Case When regexp_like({0}, '^[0-9]+$') Then 1 Else 0 End)";
            if (function.Function == SqlSugarFunction.SqlFunctionType.CastAsChar)
                return "to_char({0})";
            if (function.Function == SqlSugarFunction.SqlFunctionType.LastIdentity)
                throw new NotSupportedException("Oracle has no last identity function; use a sequence.");
            return base.GetFunctionFormat(function);
        }
    }
}
