/*
 * Wraps a named SQL parameter value and turns it into an ADO.NET parameter. The constructors
 * normalise the value first: null becomes DBNull.Value, enums are stored as int, and strings are
 * cut to the type's Length. SetDbParameter, which both CreateDbParameter overloads use, asks the
 * formatter for the name and lets SqlSugarType choose the DbType and convert the value. The static
 * helpers build parameter names, collect distinct parameters from values and condition trees, and
 * render parameter lists as text for logs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Security;

namespace Alrivel.Menhir.Sql.Meta
{
    [System.Diagnostics.DebuggerDisplay("Name = {Name} | Value = {Value}")]
    public class SqlSugarParameter
    {
        public string Name { get; protected internal set; }
        public object Value { get; protected internal set; }
        public SqlSugarType Type { get; protected internal set; }

        public SqlSugarParameter(string name)
            : this(name, null)
        {
        }
        public SqlSugarParameter(string name, object value)
            : this(name, value, null)
        {
        }
        /// <summary>
        /// Names the parameter with CreateRandomName and takes the field's type, so the field's
        /// Length and options govern truncation and the DbType.
        /// </summary>
        public SqlSugarParameter(SqlSugarField field, object value)
            : this(CreateRandomName(field), value, field.Type)
        {
        }

        public SqlSugarParameter(string name, object value, SqlSugarType type)
        {
            Name = name;
            // Null is stored as DBNull.Value so that the GetType call below and the ADO.NET value
            // never see null.
            Value = value == null ? DBNull.Value : value;

            Type t = Value.GetType();
            if (Value is Enum)
            {
                Value = (int)Value;
            }
            else if (t.IsGenericType)
            {
                if (t.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                {
                    var underlyingType = Nullable.GetUnderlyingType(t);
                    if (underlyingType != null && underlyingType.IsPrimitive)
                    {
                        Value = Convert.ChangeType(Value, underlyingType);
                    }
                }
            }
            else if (Value is string)
            {
                // Truncation applies only when a type with a Length is given; e.g. Length 5 turns
                // "abcdefgh" into "abcde", while "abc" is kept as is.
                if (type != null && type.Length != null)
                {
                    var str = (string)Value;
                    if (str.Length > type.Length)
                        Value = str.Substring(0, (int)type.Length);
                }
            }

            // Type may be null; SetDbParameter then passes the value through without a DbType or
            // any conversion.
            Type = type;

        }
        /// <summary>
        /// Concatenates, without separators, the field's prefixed name limited by StringHelper.Crop
        /// to 30, a RandomEngine number drawn with bounds 1 and 9999, and the current second and
        /// millisecond of the clock.
        /// </summary>
        public static string CreateRandomName(SqlSugarField field)
        {
            return string.Format("{0}{1}{2}{3}", StringHelper.Crop(field.PrefixedName, 30, false), RandomEngine.Default.Next(1, 9999), DateTime.Now.Second, DateTime.Now.Millisecond);
        }
        /// <summary>
        /// Joins the prefix, the first five characters of a new Guid in hyphenless form, and a
        /// RandomEngine number drawn with bounds 1 and 999.
        /// </summary>
        public static string CreateUniqueName(string prefix)
        {
            return prefix + GuidHelper.ToHyphenLess(Guid.NewGuid()).Substring(0, 5) + RandomEngine.Default.Next(1, 999);
        }
        public static string CreateUniqueName(DbCommand command)
        {
            string uniqueName = null;
            uniqueName = CreateUniqueName("P");
            return uniqueName;
        }

        /// <summary>
        /// Creates the parameter on the command and fills it through SetDbParameter. Only then is
        /// it added to the command's Parameters collection and returned for further changes.
        /// </summary>
        public IDbDataParameter CreateAndAddDbParameter(IDbCommand command, ISqlSugarFormatter formatter)
        {
            var param = CreateDbParameter(command, formatter);
            command.Parameters.Add(param);

            return param;
        }
        public IDbDataParameter CreateDbParameter(IDbCommand command, ISqlSugarFormatter formatter)
        {
            var param = command.CreateParameter();

            SetDbParameter(param, formatter);

            return param;
        }
        /// <summary>
        /// Works like the command overload, but a DbProviderFactory creates the parameter, so it is
        /// not tied to a command and is not added to one.
        /// </summary>
        public IDbDataParameter CreateDbParameter(DbProviderFactory factory, ISqlSugarFormatter formatter)
        {
            var param = factory.CreateParameter();

            SetDbParameter(param, formatter);

            return param;
        }
        /// <summary>
        /// The formatter decides the syntax of the parameter name and may remap the DbType through
        /// its TypeConversionMappings.
        /// </summary>
        public void SetDbParameter(IDbDataParameter param, ISqlSugarFormatter formatter)
        {
            param.ParameterName = formatter.FormatParameterName(this);

            if (Type != null)
            {
                // The DbType must be set before the value, because ConvertToDbValue converts the
                // value to whatever DbType was chosen; e.g. a Guid becomes a byte array when the
                // formatter maps Guid to Binary.
                param.DbType = Type.ConvertToDbType(formatter);
                param.Value = Type.ConvertToDbValue(param.DbType, Value);
                // Size is set only for fixed-length types that have a Length; e.g. Length 10 with
                // Fixed gives Size 10, and other parameters keep the provider's default size.
                if (Type.Length != null && Type.HasOption( SqlSugarTypeOptions.Fixed))
                {
                    param.Size = (int)Type.Length;
                }
            }
            else
            {
                param.Value = Value;
            }
        }

        /// <summary>
        /// Walks the values in order and keeps each SqlSugarParameter once. Contains uses the
        /// parameter's Equals, which this class does not override, so only the same instance counts
        /// as a duplicate. Condition objects are searched recursively and any other value is
        /// ignored; an empty input gives an empty list.
        /// </summary>
        public static List<SqlSugarParameter> ExtractParameters(IEnumerable<object> values)
        {
            var parameters = new List<SqlSugarParameter>();

            foreach (var value in values)
            {
                if (value is SqlSugarParameter)
                {
                    var parameter = value as SqlSugarParameter;
                    if (!parameters.Contains(parameter))
                    {
                        parameters.Add(parameter);
                    }
                    continue;
                }

                if (value is ISqlSugarConditionable)
                {
                    FillParameters(value as ISqlSugarConditionable, parameters);
                    continue;
                }
            }

            return parameters;
        }

        /// <summary>
        /// Descends into blocks condition by condition. For a single condition, only a
        /// SqlSugarParameter on its right side is collected, and other ISqlSugarConditionable kinds
        /// add nothing.
        /// </summary>
        private static void FillParameters(ISqlSugarConditionable conditionable, List<SqlSugarParameter> parameters)
        {
            switch (conditionable)
            {
                case SqlSugarConditionBlock block:
                    foreach (var condition in block.Conditions)
                    {
                        FillParameters(condition, parameters);
                    }
                    break;
                case SqlSugarCondition minicondition:
                    if (minicondition.RightValue is SqlSugarParameter parameter && !parameters.Contains(parameter))
                    {
                        parameters.Add(parameter);
                    }
                    break;
            }

        }

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it writes a leading newline,
        /// a "Parameters:" header and one line per parameter, such as "-&gt; name : value", with
        /// both parts rendered by the formatter.
        /// </summary>
        public static string ParametersToString(IEnumerable<SqlSugarParameter> parameters, ISqlSugarFormatter formatter)
        {
            var sb = new StringBuilder();

            if (parameters != null && parameters.Any())
            {
                sb.AppendLine();
                sb.Append("Parameters:");
                foreach (var parameter in parameters)
                {
                    sb.AppendLine();
                    sb.AppendFormat("-> {0} : {1}", formatter.FormatParameterName(parameter), formatter.FormatValue(parameter.Value, SqlOperator.None));
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Uses the same layout for provider parameters, printing their ParameterName and Value as
        /// they are currently set.
        /// </summary>
        public static string ParametersToString(IEnumerable<DbParameter> parameters)
        {
            var sb = new StringBuilder();

            if (parameters != null && parameters.Any())
            {
                sb.AppendLine();
                sb.Append("Parameters:");
                foreach (var parameter in parameters)
                {
                    sb.AppendLine();
                    sb.AppendFormat("-> {0} : {1}", parameter.ParameterName, parameter.Value);
                }
            }

            return sb.ToString();
        }
    }
}
