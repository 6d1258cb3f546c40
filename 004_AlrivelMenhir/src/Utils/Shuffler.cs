using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrivel.Menhir.Utils
{
    public static class Shuffler
    {
        /// <summary>
        /// Mixes the elements of a list in place.
        /// </summary>
        /// <param name="list">List of items</param>
        public static void FisherYatesShuffle<T>(IList<T> list)
        {
            Random random = new Random();
            int arrLength = list.Count;

            while (arrLength > 1)
            {
                arrLength--;
                // k may equal arrLength, so an element can stay in place. Lists with fewer than
                // two items are left untouched.
                int k = random.Next(arrLength + 1);
                T tmp = list[k];
                list[k] = list[arrLength];
                list[arrLength] = tmp;
            }
        }

        /// <summary>
        /// Mixes the elements of an enumerable using Guids
        /// </summary>
        /// <param name="items">Enumerable list of objects</param>
        public static IEnumerable<T> GuidShuffle<T>(this IEnumerable<T> items)
        {
            return items.OrderBy(g => Guid.NewGuid());
        }
    }
}
