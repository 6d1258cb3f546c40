/*
 * Generic enum helpers for case-insensitive parsing of single names and flag lists, flag
 * decomposition and rotation, and attribute-driven metadata per enum value. The metadata methods
 * all pass value.ToString() to AttributeHelper as the member name, so they resolve the enum field
 * of that name. Most generic methods check that T is an enum, and flag methods also check for
 * FlagsAttribute, before doing any work.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrivel.Menhir.Base
{
    public static class EnumHelper
    {
        /// <summary>
        /// Succeeds only when the text equals a declared name, ignoring case. Numeric text such as
        /// "1", which Enum.Parse would accept, returns false.
        /// </summary>
        public static bool TryParse<T>(string value, out T output) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");

            output = default(T);
            if (string.IsNullOrEmpty(value)) return false;

            // The comparison uses ToLower under the current culture.
            Predicate<string> match = delegate (string currentItem) { return (currentItem.ToLower() == value.ToLower()); };
            bool result = Array.Exists(Enum.GetNames(typeof(T)), match);
            if (result)
            {
                output = (T)Enum.Parse(typeof(T), value, true);
            }

            return result;
        }

        /// <summary>
        /// Splits the text on the separator and ORs in each item that matches a member name,
        /// ignoring case. Items are not trimmed, so in "Read, Write" the " Write" part matches
        /// nothing. Unknown items are skipped silently.
        /// </summary>
        public static int ToValues<T>(string value, char separator) where T : struct
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
            if (!HasFlagsAttribute<T>()) throw new ArgumentException("Parameter T must be of type Enum having the Flags-Attribute");

            int result = 0;
            Array values = Enum.GetValues(typeof(T));

            foreach (string item in value.Split(new char[] { separator }))
            {
                foreach (object flag in values)
                {
                    if (Enum.GetName(typeof(T), flag).ToLower() == item.ToLower())
                    {
                        // The (int) cast unboxes the enum value, so this works only for enums
                        // whose underlying type is int.
                        result = result | (int)flag;
                        break;
                    }
                }
            }

            return result;
        }

        public static string ToFlagsString<T>(T value, char separator, params T[] ignoreValues) where T : struct, IConvertible
        {
            // ToArray forces the lazy iterator to run, so the argument checks throw here rather
            // than later.
            string[] values = ToFlagStrings<T>(value, ignoreValues).ToArray();
            return string.Join(separator.ToString(), values);
        }

        /// <summary>
        /// An iterator: its type checks run only when enumeration starts. A zero member is never
        /// yielded. A combined member is yielded as well as its parts: with A=1, B=2, AB=3 and
        /// value 3, it yields A, B and AB.
        /// </summary>
        public static IEnumerable<string> ToFlagStrings<T>(T value, params T[] ignoreValues) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
            if (!HasFlagsAttribute<T>()) throw new ArgumentException("Parameter T must be of type Enum having the Flags-Attribute");

            long testValue = value.ToInt64(null);
            foreach (T flag in Enum.GetValues(typeof(T)))
            {
                if (!(ignoreValues != null && ignoreValues.Contains(flag)))
                {
                    long flagValue = flag.ToInt64(null);
                    if ((flagValue != 0) && ((testValue & flagValue) == flagValue))
                    {
                        yield return flag.ToString();
                    }
                }
            }
        }

        public static bool IsDefined(Type enumType, string value, bool ignoreCase)
        {
            // Enum.IsDefined with a string matches names exactly; the loop below adds the
            // invariant case-insensitive pass.
            if (Enum.IsDefined(enumType, value)) return true;
            if (ignoreCase)
            {
                foreach (string s in Enum.GetNames(enumType))
                {
                    if (string.Equals(value, s, StringComparison.InvariantCultureIgnoreCase)) return true;
                }
            }
            return false;
        }

        public static T ToEnum<T>(string value) where T : struct
        {
            return ToEnum<T>(value, true);
        }

        public static T ToEnum<T>(string value, bool ignoreCase) where T : struct
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");

            // An unknown name, including numeric text, yields default(T). That is
            // indistinguishable from the member whose value is zero.
            if (!IsDefined(typeof(T), value, ignoreCase)) return default(T);
            return (T)Enum.Parse(typeof(T), value, ignoreCase);
        }

        public static T[] ToEnum<T>(params string[] values) where T : struct
        {
            var enums = new T[values.Length];
            for (int index = 0; index < values.Length; index++)
            {
                // Each element goes through the case-insensitive overload, so unknown names become
                // default(T) rather than failing.
                enums[index] = ToEnum<T>(values[index]);
            }

            return enums;
        }

        /// <summary>
        /// Returns only the single-bit members (powers of two) whose bit is set in the filter.
        /// Zero, negative and combined members are skipped.
        /// </summary>
        public static List<T> FilterFlags<T>(T filter) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
            if (!typeof(T).Equals(filter.GetType())) throw new ArgumentException("Parameter filter must be of type T");
            if (!HasFlagsAttribute<T>()) throw new ArgumentException("Parameter T must be of type Enum having the Flags-Attribute");

            var flags = new List<T>();
            long test = filter.ToInt64(null);
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                long val = value.ToInt64(null);
                if (val > 0)
                {
                    double logVal = Math.Log(val, 2);
                    // Tests for a power of two through log2. For val 1 the log is 0; 4 gives 2,
                    // and 2 % 2 = 0; 3 gives about 1.585, whose remainder mod 1 is not 0.
                    if ((logVal == 0) || ((logVal % Math.Floor(logVal)) == 0))
                    {
                        if ((test & val) == val)
                        {
                            flags.Add(value);
                        }
                    }
                }
            }

            return flags;
        }

        public static bool HasFlagsAttribute<T>()
        {
            // Only a FlagsAttribute declared on T itself counts.
            var attributes = typeof(T).GetCustomAttributes(typeof(FlagsAttribute), false);
            return (attributes.Length > 0);
        }


        public static bool HasDescription(object value)
        {
            // A combined flags value formats as "A, B", which names no field, so it reports false.
            // The getters below fall back in the same case.
            return AttributeHelper.HasAttribute<EnumDescriptionResourceAttribute>(value, value.ToString());
        }
        public static string GetDescription(object value)
        {
            return AttributeHelper.GetResourceAttribute<EnumDescriptionResourceAttribute, string>(value, value.ToString(), null, () => { return value.ToString(); });
        }

        public static bool HasAbbreviation(object value)
        {
            return AttributeHelper.HasAttribute<EnumAbbreviationResourceAttribute>(value, value.ToString());
        }
        public static string GetAbbreviation(object value)
        {
            return AttributeHelper.GetResourceAttribute<EnumAbbreviationResourceAttribute, string>(value, value.ToString(), null, () => { return value.ToString(); });
        }

        public static string[] GetLicenseFeatures(object value)
        {
            // With no attribute, an empty array is returned, never null.
            return AttributeHelper.GetAttribute<EnumLicenseFeaturesAttribute, string[]>(value, value.ToString(), null, (attrib) => { return attrib.Features; }, () => new string[] { });
        }

        public static int GetNamedIndex(object value, string name)
        {
            // Picks the attribute whose Name matches by StringHelper.IsSame; int.MinValue marks
            // "no such named index".
            return AttributeHelper.GetAttribute<EnumNamedIndexAttribute, int>(value, value.ToString(), (attribs) => attribs.FirstOrDefault(x => StringHelper.IsSame(x.Name, name)), (attrib) => attrib.Index, () => int.MinValue);
        }

        public static string GetForeColorName(object value)
        {
            return AttributeHelper.GetAttribute<EnumColorAttribute, string>(value, value.ToString(), (attribs) => attribs.FirstOrDefault(), (attrib) => attrib.ForeColorName, () => null);
        }

        public static bool HasCodeText(object value)
        {
            return AttributeHelper.HasAttribute<EnumCodeResourceAttribute>(value, value.ToString());
        }
        public static string GetCodeText(object value)
        {
            return AttributeHelper.GetResourceAttribute<EnumCodeResourceAttribute, string>(value, value.ToString(), null, () => { return value.ToString(); });
        }

        public static bool HasImage(object value)
        {
            return AttributeHelper.HasAttribute<EnumImageResourceAttribute>(value, value.ToString());
        }
        public static T GetImage<T>(object value, int size)
        {
            // There is no fallback, so a missing size or a non-T Value yields default(T).
            return AttributeHelper.GetResourceAttribute<EnumImageResourceAttribute, T>(value, value.ToString(), (attribs) => attribs.FirstOrDefault(x => x.Size == size), null);
        }

        /// <summary>
        /// Lazy as well: the enum check throws only on enumeration. Yields the numeric value of
        /// each member whose name or description contains the needle.
        /// </summary>
        public static IEnumerable<int> FindIdsByNameOrDescription<T>(string needle, StringComparison comparisonType) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");

            T[] values = Enum.GetValues(typeof(T)) as T[];
            foreach (T value in values)
            {
                if ((StringHelper.Contains(value.ToString(), needle, comparisonType))
                    || StringHelper.Contains(GetDescription(value), needle, comparisonType))

                    yield return Convert.ToInt32(value);
            }
        }
        /// <summary>
        /// Moves to the next higher bit and wraps. With min 1 and max 8, value 8 becomes 16, which
        /// is above max, so the result is 1. Value 0 stays 0, which is below min, so it becomes
        /// max. The casts unbox as int, so T must be int-based.
        /// </summary>
        public static T ShiftFlag<T>(T valueEnum, T minEnum, T maxEnum) where T : struct, IConvertible
        {
            int value = (int)(object)valueEnum << 1;
            int minValue = (int)(object)minEnum;
            int maxValue = (int)(object)maxEnum;

            if (value > maxValue) value = minValue;
            if (value < minValue) value = maxValue;

            return (T)(object)value;
        }
        /// <summary>
        /// ORs together every entry that Enum.TryParse accepts, ignoring case. Unparsable entries
        /// are dropped, so {"a","B","x"} gives A|B. Numeric or comma-separated entries are also
        /// accepted by TryParse.
        /// </summary>
        public static T WeakParseToFlags<T>(string[] values) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
            if (!HasFlagsAttribute<T>()) throw new ArgumentException("Parameter T must be of type Enum having the Flags-Attribute");

            if (values == null || values.Length == 0) return default(T);

            long result = Convert.ToInt64(default(T));
            foreach (string value in values)
            {
                if (Enum.TryParse<T>(value, true, out var parsed))
                {
                    result |= Convert.ToInt64(parsed);
                }
            }
            return (T)Enum.ToObject(typeof(T), result);
        }
        public static T WeakParse<T>(string value) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");

            // Returns default(T) instead of throwing for null, unknown or malformed text.
            if (Enum.TryParse<T>(value, true, out var parsed))
            {
                return parsed;
            }
            return default(T);
        }
    }
}
