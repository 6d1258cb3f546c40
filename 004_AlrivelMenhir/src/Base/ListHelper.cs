/*
 * Removes duplicates either in place after sorting or lazily in original order, and copies the
 * items of type T out of a non-generic sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alrivel.Menhir.Base
{
    public static class ListHelper
    {
        public static void RemoveDuplicates<T>(ref List<T> list)
        {
            if (list == null || list.Count <= 1)
                return;

            // Sorting puts equal items next to each other so one pass over neighbours removes
            // them. This changes the list order. For example, [3, 1, 3] sorts to [1, 3, 3] and
            // ends as [1, 3].
            list.Sort();

            int i = 0;
            while (i < list.Count - 1)
            {
                // i advances only when the neighbours differ, so a run of equal items is shrunk by
                // repeated removals at the same index until one item is left.
                if (list[i].Equals(list[i + 1]))
                    list.RemoveAt(i);
                else
                    i++;
            }
        }

        public static IEnumerable<T> RemoveDuplicates<T>(IEnumerable<T> input)
        {
            if (input != null)
            {
                // Keeps the first occurrence of each item in input order. Each Contains call is a
                // linear scan over the items already yielded.
                List<T> passedValues = new List<T>();
                // Relatively simple dupe check alg used as example
                foreach (T item in input)
                {
                    if (passedValues.Contains(item) == false)
                    {
                        passedValues.Add(item);
                        yield return item; // value is not a dupe, return to caller
                    }
                }
            }
        }

        public static List<T> ToList<T>(IEnumerable input)
        {
            if (input == null) return null;

            List<T> result = new List<T>();

            foreach (object o in input)
            {
                // Items that are not of type T, nulls included, are skipped rather than cast.
                if (o is T)
                {
                    result.Add((T) (o));
                }
            }
            return result;
        }
    }
}
