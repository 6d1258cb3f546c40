using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Utils
{
  public static class EnumHelper
  {
    /// <summary>
    /// Convert a string to an enum, similar to Enum.TryParse in .NET 4.0
    /// Ignores character case
    /// </summary>
    public static bool TryParse<T>(string value, out T output) where T : struct, IConvertible
    {
      if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
      output = default(T);

      if (String.IsNullOrEmpty(value))
        return false;

      // Only names are accepted, ignoring case; numeric strings such as "1" and comma lists are
      // rejected.
      bool isValid = Array.Exists(Enum.GetNames(typeof(T)), currentItem => currentItem.ToLower() == value.ToLower());

      if (isValid)
        output = (T)Enum.Parse(typeof(T), value, true);

      return isValid;
    }

    /// <summary>
    /// Convert any given string containing the enum values to the corresponding enum value.', such as:
    /// [Flags]
    /// public enum Animal
    /// {
    ///    None = 0,
    ///    Dog = 1,
    ///    Cat = 2,
    ///    Bird = 4,
    /// }
    ///
    /// EnumHelper.ToValues&lt;Animal&gt;("Dog", '.');        // Result: 1
    /// EnumHelper.ToValues&lt;Animal&gt;("CAT.bIrD", '.');   // Result 6
    ///
    /// </summary>
    /// <param name="value">The string to convert</param>
    /// <param name="separator">The seperator to split all enum values</param>
    /// <returns>The converted enum value</returns>
    public static int ToValues<T>(string value, char separator) where T : struct
    {
      // The Flags check is also needed because the result ORs members together.
      if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
      if(!HasFlagsAttribute<T>()) throw new ArgumentException("Parameter T must be of type Enum having the Flags-Attribute");

      int result = 0;
      Array resultValues = Enum.GetValues(typeof (T));
      // Names that match no member are ignored, and matching ignores case, e.g. "CAT.bIrD" gives
      // 6.
      string[] values = value.Split(separator);
      foreach (string s in values)
      {
        foreach (object resultValue in resultValues)
        {
          string resultName = Enum.GetName(typeof (T), resultValue);
          if (resultName.ToLower() == s.ToLower())
          {
            // The unboxing cast requires an int-backed enum.
            result |= (int) resultValue;
            break;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Generic Enum Parse.  Pass in the string value and it will attempt to return the
    /// Typed enumeration.
    /// </summary>
    /// <typeparam name="T">Enum type</typeparam>
    /// <param name="value">string value</param>
    /// <returns>default value of T if no match found</returns>
    public static T ToEnum<T>(string value) where T : struct
    {
      if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
      // The name must match exactly, including case; anything else, numbers included, gives
      // default(T).
      return (Enum.IsDefined(typeof(T), value)) ? (T)Enum.Parse(typeof(T), value) : default(T);
    }

    public static T[] ToEnum<T>(string[] values) where T : struct
    {
      T[] result = new T[values.Length];
      for (int i = 0; i < values.Length; ++i)
        result[i] = ToEnum<T>(values[i]);
      return result;
    }

    /// <summary>
    /// Returns a list of flagged values contained in a flags-value.
    /// </summary>
    /// <typeparam name="T">Type of enumartion</typeparam>
    /// <param name="filter">Filter of a flagged values</param>
    /// <returns>A list of contained flags</returns>
    public static List<T> FilterFlags<T>(T filter) where T : struct, IConvertible
    {
      if (!typeof(T).IsEnum) throw new ArgumentException("Parameter T must be of type Enum");
      if (!typeof (T).Equals(filter.GetType())) throw new ArgumentException("Parameter filter must be of type T");
      if (!HasFlagsAttribute<T>()) throw new ArgumentException("Parameter T must be of type Enum having the Flags-Attribute");

      List<T> result = new List<T>();

      long filterValue = filter.ToInt64(null);
      foreach (T current in Enum.GetValues(typeof(T)))
      {
        long currentValue = current.ToInt64(null);
        // Zero and negative members are never reported.
        if (currentValue <= 0) continue;

        double log = Math.Log(currentValue, 2);
        // Only single-bit members (powers of two) are kept, so a combined member like All = 7 is
        // skipped; e.g. Cat|Bird = 6 gives Cat and Bird.
        if ((log != 0 && log % Math.Floor(log) != 0)) continue;

        if ((filterValue & currentValue) == currentValue)
          result.Add(current);
      }

      return result;
    }

    /// <summary>
    /// Check whether the enumeration is declared with Flags-Attribute.  
    /// </summary>
    /// <typeparam name="T">Type of enumeration</typeparam>
    /// <returns>Whether the enumeration is declared with Flags-Attribute</returns>
    public static bool HasFlagsAttribute<T>()
    {
      object[] attributes = typeof(T).GetCustomAttributes(typeof(FlagsAttribute), false);
      return (attributes.Length != 0);
    }

  }
}
