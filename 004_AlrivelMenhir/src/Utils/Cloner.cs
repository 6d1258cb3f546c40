/*
 * Returns new Dictionary and List instances holding the same entries as the input. Each value or
 * element that implements ICloneable is replaced by the result of its Clone call, and every other
 * item is copied as is. A null input yields null.
 */
using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Utils;

public static class Cloner
{
    public static Dictionary<TKey, TValue> CloneDictionary<TKey, TValue>(Dictionary<TKey, TValue> original)
    {
        if (original == null)
        {
            return null;
        }

        // Passing the original comparer keeps key lookups working the same way, so a
        // case-insensitive string dictionary stays case-insensitive.
        Dictionary<TKey, TValue> ret = new Dictionary<TKey, TValue>(original.Count, original.Comparer);

        foreach (KeyValuePair<TKey, TValue> entry in original)
        {
            if (entry.Value is ICloneable)
            {
                // The cast back to TValue throws if Clone returns an object of another type.
                ret.Add(entry.Key, (TValue)((ICloneable)entry.Value).Clone());
            }
            else
            {
                ret.Add(entry.Key, entry.Value);
            }
        }
        return ret;
    }

    public static List<T> CloneList<T>(List<T> original)
    {
        if (original == null)
        {
            return null;
        }

        List<T> ret = new List<T>(original.Count);

        foreach (T element in original)
        {
            if (element is ICloneable)
            {
                ret.Add((T)((ICloneable)element).Clone());
            }
            else
            {
                ret.Add(element);
            }
        }
        return ret;
    }
}
