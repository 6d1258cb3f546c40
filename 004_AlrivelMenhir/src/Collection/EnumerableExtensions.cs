using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Collection
{
    /// <summary>
    /// Extensions for sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action for each element of the sequence.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> self, Action<T> action)
        {
            foreach (T item in self)
                action(item);
        }
    }
}
