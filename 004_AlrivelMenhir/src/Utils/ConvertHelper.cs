using Alrivel.Menhir.Base;
using Alrivel.Menhir.Security;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Alrivel.Menhir.Utils;

public static class ConvertHelper
{

    public static double ToDouble(object value)
    {
        // Null maps to 0; any other value is formatted and then parsed back with the invariant
        // parser.
        return value == null ? 0 : DoubleHelper.ParseInvariant(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
    }

    public static string ConvertListToString<T>(List<T> list, char separator, char? bracket)
    {
        string ret = string.Empty;

        if (list != null && list.Count > 0)
        {
            foreach (T str in list)
            {
                if (!bracket.HasValue)
                {
                    // Each item is followed by the separator, and the trailing run is trimmed off
                    // at the end.
                    ret = ret + str.ToString() + separator;
                }
                else
                {
                    ret = ret + bracket.ToString() + str.ToString() + bracket.ToString() + separator;
                }
            }
            // Remove trailing separators
            ret = ret.TrimEnd(separator);
        }

        return ret;
    }

    public static List<KeyValuePair<TKey, TValue>> ConvertDictionaryToList<TKey, TValue>(Dictionary<TKey, TValue> dict)
    {
        List<KeyValuePair<TKey, TValue>> list = new List<KeyValuePair<TKey, TValue>>();
        foreach (KeyValuePair<TKey, TValue> kvp in dict)
        {
            list.Add(kvp);
        }
        return list;
    }

    public static T[] ConvertToArray<T>(this System.Collections.ICollection collection)
    {
        return ConvertToArray<T>(collection, false);
    }

    public static T[] ConvertToArray<T>(System.Collections.ICollection collection, bool ignoreTypeMismatch)
    {
        if (collection == null)
            return null;

        // Sized for every element; with ignoreTypeMismatch each skipped element shrinks the array
        // by one so no default slots remain at the end.
        T[] arr = new T[collection.Count];
        System.Collections.IEnumerator iter = collection.GetEnumerator();
        int i = 0;
        while (iter.MoveNext())
        {
            if (ignoreTypeMismatch && !(iter.Current is T))
            {
                // Resizing copies the array each time, giving quadratic cost when many elements
                // are skipped.
                Array.Resize(ref arr, arr.Length - 1);
            }
            else
            {
                arr[i++] = (T)iter.Current;
            }
        }

        return arr;
    }

    public static List<T> ConvertToList<T>(this System.Collections.IEnumerable collection)
    {
        return ConvertToList<T>(collection, false);
    }

    public static List<T> ConvertToList<T>(System.Collections.IEnumerable collection, bool ignoreTypeMismatch)
    {
        if (collection == null)
            return null;

        List<T> list = new List<T>();
        foreach (object item in collection)
        {
            // Without ignoreTypeMismatch a mismatched item makes the cast throw; a null item
            // passes the cast only for reference or nullable T.
            if (!ignoreTypeMismatch || item is T)
                list.Add((T)item);
        }

        return list;
    }

    public static List<T> ConvertToList<T>(System.Collections.IEnumerable collection, string property)
    {
        if (collection == null)
            return null;

        List<T> list = new List<T>();
        PropertyInfo prop = null;
        foreach (object item in collection)
        {
            // The property is looked up once on the first item's type and reused, so all items
            // must share that property; a missing property or a null first item throws.
            if (prop == null)
                prop = item.GetType().GetProperty(property);

            list.Add((T)prop.GetValue(item, null));
        }

        return list;
    }

    public static Guid? ConvertToGuid(object data)
    {
        if (data is Guid)
        {
            return (Guid)data;
        }
        else if (data is Guid?)
        {
            return (Guid?)data;
        }
        else if (data is string)
        {
            // Strings must be in a format the Guid parser accepts, and byte arrays must be exactly
            // 16 bytes; other input throws.
            return new Guid((string)data);
        }
        else if (data is byte[])
        {
            return new Guid((byte[])data);
        }
        else if (data is char[])
        {
            return new Guid(new string((char[])data));
        }
        else if (data is DBNull || data is null)
        {
            return null;
        }
        else
        {
            // Unsupported types throw rather than returning null, unlike null and DBNull.
            throw new Exception(String.Format("Could not convert type {0} to Guid.", data.GetType().Name));
        }
    }

    /// <summary>
    /// Gives the same Guid for the same text, built from the 32 hex digits of the MD5 digest read
    /// in order as the Guid fields.
    /// </summary>
    public static Guid ConvertToMd5Guid(string data)
    {
        HashAlgorithmEngine hash = new HashAlgorithmEngine(HashAlgorithmEngine.HashType.MD5);
        // The hash text is stripped of dashes so the fixed offsets below cover all 32 hex digits.
        string md5 = hash.Calculate(data).Replace("-", String.Empty);
        return new Guid(
            int.Parse(md5.Substring(0, 8), System.Globalization.NumberStyles.HexNumber), // _a
            short.Parse(md5.Substring(8, 4), System.Globalization.NumberStyles.HexNumber), // _b
            short.Parse(md5.Substring(12, 4), System.Globalization.NumberStyles.HexNumber), // _c
            byte.Parse(md5.Substring(16, 2), System.Globalization.NumberStyles.HexNumber), // _d
            byte.Parse(md5.Substring(18, 2), System.Globalization.NumberStyles.HexNumber), // _e
            byte.Parse(md5.Substring(20, 2), System.Globalization.NumberStyles.HexNumber), // _f
            byte.Parse(md5.Substring(22, 2), System.Globalization.NumberStyles.HexNumber), // _g
            byte.Parse(md5.Substring(24, 2), System.Globalization.NumberStyles.HexNumber), // _h
            byte.Parse(md5.Substring(26, 2), System.Globalization.NumberStyles.HexNumber), // _i
            byte.Parse(md5.Substring(28, 2), System.Globalization.NumberStyles.HexNumber), // _j
            byte.Parse(md5.Substring(30, 2), System.Globalization.NumberStyles.HexNumber) // _k
        );
    }

    public static T ChangeTypeOrDefault<T>(object value)
    {
        return ChangeTypeOrDefault(value, default(T));
    }

    /// <summary>
    /// Never throws for a failed conversion: IConvertible targets use Convert.ChangeType, others a
    /// TypeConverter, and any failure yields defaultValue.
    /// </summary>
    public static T ChangeTypeOrDefault<T>(object value, T defaultValue)
    {
        if (value == null)
            return defaultValue;

        if (value is T)
            return (T)value;

        try
        {
            Type convertedType = typeof(T);
            if (typeof(IConvertible).IsAssignableFrom(convertedType))
                return (T)Convert.ChangeType(value, convertedType);

            System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(convertedType);
            if (converter != null && converter.CanConvertFrom(value.GetType()))
                return (T)converter.ConvertFrom(value);
        }
        catch (Exception) { }
        return defaultValue;
    }

    /// <summary>
    ///     Returns the value itself when it already is of the targeted type, converts it when it implements
    ///     <see cref="System.IConvertible" />, and returns the default value otherwise.
    /// </summary>
    /// <param name="value">The System.Object to convert, or null value.</param>
    /// <typeparam name="T">
    ///     <i>Targeted type must extend <see cref="System.IConvertible" /></i>
    /// </typeparam>
    /// <returns>The converted value, or the default value of the targeted type.</returns>
    public static T TryChangeType<T>(this object value) where T : IConvertible
    {
        if (value is T)
        {
            return (T)value;
        }
        else if (value is IConvertible)
        {
            // Unlike the non-generic overload, a failed conversion here throws instead of
            // returning the default.
            return (T)Convert.ChangeType(value, typeof(T));
        }
        return default(T);
    }

    /// <summary>
    /// Converts the value of a specified System.Object to an equivalent instance of a specified type, but won't cause exception.
    /// </summary>
    /// <param name="value">An System.Object that implements the System.IConvertible interface, or null.</param>
    /// <param name="type">The System.Type of object to get</param>
    /// <returns>An instance of type conversionType whose value is equivalent to value, return null if failed</returns>
    public static object TryChangeType(object value, Type type)
    {
        try
        {
            // A null value yields null for reference types and throws, then returns null, for
            // value types.
            return Convert.ChangeType(value, type);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    ///     Returns the value itself when it already is of the targeted type, converts it when it implements
    ///     <see cref="System.IConvertible" />, and returns null otherwise.
    /// </summary>
    /// <param name="value">The System.Object to convert, or null value.</param>
    /// <typeparam name="T">
    ///     <i>Targeted type must extend <see cref="System.ValueType"/> and <see cref="System.IConvertible"/></i>
    /// </typeparam>
    /// <returns>Converted type as <see cref="Nullable"/>, or null.</returns>
    public static T? TryChangeToNullable<T>(this object value) where T : struct, IConvertible
    {
        if (value is T)
        {
            return (T?)value;
        }
        else if (value is IConvertible)
        {
            // Conversion failures here propagate to the caller.
            return (T?)Convert.ChangeType(value, typeof(T));
        }
        return default(T?);
    }

    /// <summary>
    ///     Attempts to convert the value of a specified System.Object to an equivalent instance of specified type
    ///     and returns a value indicating whether the conversion succeeded. Nullable types are checked against
    ///     their underlying type. Note that this method swallows <see cref="Exception" />.
    /// </summary>
    /// <param name="value">The System.Object to convert, or null value.</param>
    /// <param name="type">The System.Type expected can convert to, not null type.</param>
    /// <returns><c>True</c> if convertion succeeded, <c>false</c> if failed.</returns>
    public static bool CanChangeType(object value, Type type)
    {
        try
        {
            Type nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null)
                type = nullable;

            // The converted result is discarded; only whether the conversion throws is reported.
            Convert.ChangeType(value, type);

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static uint ConvertToHash(Guid value)
    {
        // Hashes the default "D" text form of the Guid, so the result is stable across runs,
        // unlike Guid.GetHashCode.
        return Hasher.GetFNV1aHashCode32(value.ToString());
    }
}
