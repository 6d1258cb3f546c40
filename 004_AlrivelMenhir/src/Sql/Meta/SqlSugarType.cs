/*
 * Describes a column's data type as a managed CLR type plus an optional length, precision and
 * option flags, and maps it to ADO.NET DbType values. ConvertToDbType picks a DbType from the
 * managed type and options, then lets a formatter's TypeConversionMappings replace it.
 * ConvertToDbValue then reshapes a value to fit a chosen DbType. Two instances are equal when all
 * four settings match, whatever their concrete class, and the generic subclass fixes the managed
 * type from its type argument.
 */
using System;
using System.Data;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.Sql.Meta
{
    public class SqlSugarType
    {
        public SqlSugarType(Type managedType) : this(managedType, null, null, SqlSugarTypeOptions.None)
        { }
        public SqlSugarType(Type managedType, int length) : this(managedType, length, null, SqlSugarTypeOptions.None)
        { }
        public SqlSugarType(Type managedType, int length, int precision) : this(managedType, length, precision, SqlSugarTypeOptions.None)
        { }
        public SqlSugarType(Type managedType, SqlSugarTypeOptions options) : this(managedType, null, null, options)
        { }
        public SqlSugarType(Type managedType, int? length, int? precision, SqlSugarTypeOptions options)
        {
            Managed = managedType;
            Length = length;
            Precision = precision;
            Options = options;
        }
        public Type Managed { get; protected internal set; }
        public int? Length { get; protected internal set; }
        public int? Precision { get; protected internal set; }
        public SqlSugarTypeOptions Options { get; protected internal set; }

        /// <summary>
        /// Returns a SqlSugarType&lt;object&gt; whose Managed is then overwritten. Its runtime
        /// class is therefore the object variant while Managed reports the given type; equality and
        /// the conversions read only Managed.
        /// </summary>
        public static SqlSugarType Create(Type managedType)
        {
            return new SqlSugarType<object>() { Managed = managedType };
        }

        /// <summary>
        /// Null operands are handled by Equalality: two nulls are equal, and a single null is not.
        /// </summary>
        public static bool operator ==(SqlSugarType obj1, SqlSugarType obj2)
        {
            return Equalality(obj1, obj2);
        }
        public static bool operator !=(SqlSugarType obj1, SqlSugarType obj2)
        {
            return !Equalality(obj1, obj2);
        }

        /// <summary>
        /// Matches the exact type only, so an int? type is not TypeOf&lt;int&gt;.
        /// </summary>
        public bool TypeOf<T>()
        {
            return Managed.Equals(typeof(T));
        }
        /// <summary>
        /// Delegates to ConvertHelper.CanChangeType with the managed type; SqlSugarSelectable uses
        /// it to accept value types that differ from Managed.
        /// </summary>
        public bool CanConvert(object value)
        {
            return ConvertHelper.CanChangeType(value, Managed);
        }
        /// <summary>
        /// Treats options as bit flags. None matches only an Options of None; otherwise every bit
        /// of the requested value must be set, e.g. Options of Fixed combined with Xml has Fixed.
        /// </summary>
        public bool HasOption(SqlSugarTypeOptions value)
        {
            if(Options == value)
            {
                return true;
            }

            if(Options == SqlSugarTypeOptions.None || value == SqlSugarTypeOptions.None)
            {
                return false;
            }

            return (Options & value) == value;

        }
        /// <summary>
        /// Combines the same four settings that Equalality compares, so equal types hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Managed, Length, Precision, Options);
        }
        public override bool Equals(object obj)
        {
            return Equalality(this, obj);
        }

        /// <summary>
        /// Reference-equal operands, or two nulls, give true; a null or non-SqlSugarType operand
        /// gives false. The concrete class is not compared, so new SqlSugarType&lt;int&gt;() equals
        /// new SqlSugarType(typeof(int)).
        /// </summary>
        private static bool Equalality(object obj1, object obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (!(obj1 is SqlSugarType type1) || !(obj2 is SqlSugarType type2))
            {
                return false;
            }

            return type1.Managed == type2.Managed && type1.Length == type2.Length && type1.Precision == type2.Precision && type1.Options == type2.Options;
        }

        /// <summary>
        /// Without a formatter or mappings, the raw mapping stands. Otherwise the first mapping
        /// whose Source equals the raw type supplies the Target, e.g. a mapping from Guid to Binary
        /// turns a Guid type into Binary.
        /// </summary>
        public DbType ConvertToDbType(ISqlSugarFormatter formatter = null)
        {
            DbType rawType = this.ConvertToRawDbType();
            if (formatter != null && formatter.TypeConversionMappings != null)
            {
                TypeConversionMappingDefinition mc = formatter.TypeConversionMappings.Find((TypeConversionMappingDefinition x) => x.Source == rawType);
                if (mc != null)
                {
                    return mc.Target;
                }
            }
            return rawType;
        }

        /// <summary>
        /// Nullable types are unwrapped first, so int? maps like int. For strings, Xml wins over
        /// Fixed when both options are set. Any type not listed, such as an enum or DateTimeOffset,
        /// falls back to DbType.Object.
        /// </summary>
        private DbType ConvertToRawDbType()
        {
            Type type = Managed;
            if (type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                type = Nullable.GetUnderlyingType(type);
            }
            if (type == typeof(Guid))
                return DbType.Guid;
            if (type == typeof(string))
            {
                if (HasOption(SqlSugarTypeOptions.Xml))
                    return DbType.Xml;
                if (HasOption(SqlSugarTypeOptions.Fixed))
                    return DbType.StringFixedLength;
                return DbType.String;
            }
            if (type == typeof(char))
                return DbType.StringFixedLength;
            if (type == typeof(short))
                return DbType.Int16;
            if (type == typeof(int))
                return DbType.Int32;
            if (type == typeof(long))
                return DbType.Int64;
            if (type == typeof(bool))
                return DbType.Boolean;
            if (type == typeof(decimal))
                return DbType.Decimal;
            if (type == typeof(double))
                return DbType.Double;
            if (type == typeof(float))
                return DbType.Single;
            if (type == typeof(byte))
                return DbType.Byte;
            if (type == typeof(ushort))
                return DbType.UInt16;
            if (type == typeof(uint))
                return DbType.UInt32;
            if (type == typeof(ulong))
                return DbType.UInt64;
            if (type == typeof(byte[]))
                return DbType.Binary;
            if (type == typeof(DateTime))
                return DbType.DateTime;
            return DbType.Object;
        }
        /// <summary>
        /// Null and DBNull become DBNull.Value. A value is returned unchanged when its own DbType
        /// equals the target or is Object, meaning its runtime type is not in ConvertTypeToDbType's
        /// list, as with char.
        /// </summary>
        public object ConvertToDbValue(DbType targetDbType, object value)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;

            DbType valueDbType = ConvertTypeToDbType(value.GetType());
            if (valueDbType != DbType.Object && valueDbType != targetDbType)
            {
                // Guid values get special forms: bytes for Binary targets and their string form
                // for character targets.
                if (value is Guid && targetDbType == DbType.Binary)
                    return ((Guid)value).ToByteArray();

                if (value is Guid && this.IsCharacterType(targetDbType))
                    return value.ToString();

                // Targets that map to IConvertible types (strings, numbers, bool, DateTime) go
                // through ConvertHelper.TryChangeType. Guid, byte[] and object targets are not
                // IConvertible and skip this step; e.g. an int value for a String target is handed
                // to TryChangeType with typeof(string).
                Type targetType = ConvertDbTypeToType(targetDbType);
                if (typeof(IConvertible).IsAssignableFrom(targetType))
                {
                    return ConvertHelper.TryChangeType(value, targetType);
                }

                // Reached for a Guid target because Guid is not IConvertible; a string that does
                // not parse as a Guid is returned unchanged.
                if (value is string && targetDbType == DbType.Guid && Guid.TryParse((string)value, out Guid guid))
                    return guid;
            }

            return value;
        }

        /// <summary>
        /// Uses ConvertToDbType without a formatter, so formatter mappings do not affect this
        /// check; the same holds for the other parameterless Is checks.
        /// </summary>
        public bool IsCharacterType()
        {
            DbType type = ConvertToDbType();
            return IsCharacterType(type);
        }
        public bool IsCharacterType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                case DbType.Xml:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The raw mapping yields only DbType.DateTime among the date kinds, so this is true for
        /// DateTime and DateTime? managed types.
        /// </summary>
        public bool IsDateTimeType()
        {
            return IsDateTimeType(ConvertToDbType());
        }
        public static bool IsDateTimeType(DbType dbType)
        {
            return dbType == DbType.Date
                || dbType == DbType.DateTime
                || dbType == DbType.DateTime2
                || dbType == DbType.DateTimeOffset
                || dbType == DbType.Time;
        }

        public bool IsIntegralType()
        {
            return IsIntegralType(ConvertToDbType());
        }
        public static bool IsIntegralType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.Byte:
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                case DbType.SByte:
                case DbType.UInt16:
                case DbType.UInt32:
                case DbType.UInt64:
                    return true;
                default:
                    return false;
            }
        }

        public bool IsFloatingPointType()
        {
            return IsFloatingPointType(ConvertToDbType());
        }
        /// <summary>
        /// Decimal and VarNumeric count as floating point here, alongside Double and Single.
        /// </summary>
        public static bool IsFloatingPointType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.Decimal:
                case DbType.Double:
                case DbType.Single:
                case DbType.VarNumeric:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps a DbType to the CLR type that ConvertToDbValue converts into. Several DbTypes share
        /// a target: all string kinds give string, Currency and VarNumeric give decimal, and every
        /// date and time kind, DateTimeOffset and Time included, gives DateTime. Unlisted kinds
        /// give object.
        /// </summary>
        protected static Type ConvertDbTypeToType(DbType typeToConvert)
        {
            switch (typeToConvert)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                case DbType.Xml:
                    return typeof(string);
                case DbType.Guid:
                    return typeof(Guid);
                case DbType.Byte:
                    return typeof(Byte);
                case DbType.Binary:
                    return typeof(Byte[]);
                case DbType.Boolean:
                    return typeof(Boolean);
                case DbType.Decimal:
                case DbType.Currency:
                case DbType.VarNumeric:
                    return typeof(Decimal);
                case DbType.Date:
                case DbType.DateTime:
                case DbType.Time:
                case DbType.DateTime2:
                case DbType.DateTimeOffset:
                    return typeof(DateTime);
                case DbType.Double:
                    return typeof(Double);
                case DbType.Int16:
                    return typeof(Int16);
                case DbType.Int32:
                    return typeof(Int32);
                case DbType.Int64:
                    return typeof(Int64);
                case DbType.SByte:
                    return typeof(SByte);
                case DbType.Single:
                    return typeof(Single);
                case DbType.UInt16:
                    return typeof(UInt16);
                case DbType.UInt32:
                    return typeof(UInt32);
                case DbType.UInt64:
                    return typeof(UInt64);
                default:
                    return typeof(object);
            }
        }

        /// <summary>
        /// Classifies a value's runtime type for ConvertToDbValue. Unlike the managed-type mapping
        /// it has no options, so every string is String, while char, enums and other unlisted types
        /// become Object.
        /// </summary>
        protected static DbType ConvertTypeToDbType(Type typeToConvert)
        {
            if (typeToConvert.IsGenericType && typeToConvert.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                typeToConvert = Nullable.GetUnderlyingType(typeToConvert);
            }
            if (typeToConvert == typeof(string))
                return DbType.String;
            if (typeToConvert == typeof(Guid))
                return DbType.Guid;
            if (typeToConvert == typeof(byte))
                return DbType.Byte;
            if (typeToConvert == typeof(byte[]))
                return DbType.Binary;
            if (typeToConvert == typeof(bool))
                return DbType.Boolean;
            if (typeToConvert == typeof(decimal))
                return DbType.Decimal;
            if (typeToConvert == typeof(DateTime))
                return DbType.DateTime;
            if (typeToConvert == typeof(double))
                return DbType.Double;
            if (typeToConvert == typeof(short))
                return DbType.Int16;
            if (typeToConvert == typeof(int))
                return DbType.Int32;
            if (typeToConvert == typeof(long))
                return DbType.Int64;
            if (typeToConvert == typeof(sbyte))
                return DbType.SByte;
            if (typeToConvert == typeof(float))
                return DbType.Single;
            if (typeToConvert == typeof(ushort))
                return DbType.UInt16;
            if (typeToConvert == typeof(uint))
                return DbType.UInt32;
            if (typeToConvert == typeof(ulong))
                return DbType.UInt64;
            return DbType.Object;
        }
    }

    /// <summary>
    /// Fixes Managed to T; e.g. new SqlSugarType&lt;string&gt;(50) describes a string of length 50.
    /// </summary>
    public class SqlSugarType<T> : SqlSugarType
    {
        public SqlSugarType() : this(null, null, SqlSugarTypeOptions.None) { }
        public SqlSugarType(int length) : this(length, null, SqlSugarTypeOptions.None) { }
        public SqlSugarType(int length, int precision) : this(length, precision, SqlSugarTypeOptions.None) { }
        public SqlSugarType(SqlSugarTypeOptions options) : this(null, null, options) { }
        public SqlSugarType(int? length, int? precision, SqlSugarTypeOptions options) : base(typeof(T), length, precision, options) { }
    }
}
