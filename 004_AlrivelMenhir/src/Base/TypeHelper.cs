using System;
using System.ComponentModel;
using System.Reflection;

namespace Alrivel.Menhir.Base
{
    public static class TypeHelper
    {
        public static bool IsNumeric(object value)
        {
            if (value == null)
                return false;

            // Works on the runtime type code only. Enums report their underlying integer code and
            // so count as numeric; char and bool do not.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;

                default:
                    return false;
            }
        }

        public static bool IsNullable(this Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>
        /// True for any T that type is assignable to, including base classes and the type itself,
        /// not only interfaces.
        /// </summary>
        public static bool HasInterface<T>(this Type type)
        {
            return typeof(T).IsAssignableFrom(type);
        }

        /// <summary>
        /// Returns the first public indexer whose parameter types match exactly and in order, or
        /// null. No conversions or base-type matches are tried.
        /// </summary>
        public static PropertyInfo GetIndexerProperties(this Type type, params Type[] parameterTypes)
        {
            if (parameterTypes == null || parameterTypes.Length == 0)
                throw new ArgumentException("Argument parameterTypes must not be null and have at least one element");

            PropertyInfo[] properties = type.GetProperties();

            // count and search for all matched indexers
            foreach (var property in properties)
            {
                var indexParms = property.GetIndexParameters();
                if (indexParms.Length != 0 && indexParms.Length == parameterTypes.Length)
                {
                    bool indexerMatched = true;

                    for (int i = 0; i < indexParms.Length; ++i)
                    {
                        if (indexParms[i].ParameterType != parameterTypes[i])
                        {
                            indexerMatched = false;
                            break;
                        }
                    }

                    if (indexerMatched)
                        return property;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false instead of throwing for a missing or read-only property, null for a
        /// primitive, or a failed conversion. Exceptions thrown by the setter itself still
        /// propagate.
        /// </summary>
        public static bool SetPropertyValueAttempt(object target, string propertyName, object valueToSet)
        {
            if (target == null)
                return false;

            PropertyInfo prop = target.GetType().GetProperty(propertyName);

            if (prop == null || prop.CanWrite == false)
                return false;

            bool successfulSet = false;

            // Null can get passed which means the property should be set to its default value.
            if (valueToSet == null)
            {
                // Only primitives are refused; a non-primitive value type such as decimal still
                // reaches SetValue with null.
                if (prop.PropertyType.IsPrimitive == false)
                {
                    prop.SetValue(target, null, null);
                    successfulSet = true;
                }
            }
            // Same type? Sweet! Set and go.
            else if (prop.PropertyType == valueToSet.GetType())
            {
                prop.SetValue(target, valueToSet, null);
                successfulSet = true;
            }
            // Set any strings without trying to convert them
            else if (prop.PropertyType == typeof(string))
            {
                prop.SetValue(target, valueToSet.ToString(), null);
                successfulSet = true;
            }
            // Properties function on convertible objects
            else if (typeof(IConvertible).IsAssignableFrom(prop.PropertyType) && valueToSet is IConvertible)
            {
                // Obviously the property can't be set using either string or the object, so
                // we need to run some conversion code and test for 'booliness'.
                // Can we go from string to prop type? Or goodness forbid, the value type to prop type?
                if (Type.GetTypeCode(prop.PropertyType) != TypeCode.Object)
                {
                    // Go ahead and change the types
                    object propVal;
                    // Convert.ChangeType uses the current culture, so a string like "1,5" converts
                    // differently by locale. An enum target has a non-Object type code, but
                    // ChangeType cannot produce it and this returns false.
                    try
                    {
                        propVal = Convert.ChangeType(valueToSet, prop.PropertyType);
                    }
                    catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
                    {
                        return false;
                    }

                    // Finally - Success!
                    prop.SetValue(target, propVal, null);
                    successfulSet = true;
                }
            }

            return successfulSet;
        }
    }
}
