/*
 * Computes a case-insensitive edit distance between two strings: the minimum number of
 * single-character insertions, deletions and substitutions needed to turn one into the other. Both
 * strings are lowercased with the current culture before comparison.
 */
using System;

namespace Alrivel.Menhir.Utils
{
    public static class StringDistance
    {
        public static int Evaluate(string value1, string value2)
        {
            // Neither argument may be null, because ToLower is called on both.
            return LevenshteinDistance(value1.ToLower(), value2.ToLower());
        }

        private static int LevenshteinDistance(string value1, string value2)
        {
            int len1 = value1.Length;
            int len2 = value2.Length;
            int[,] table = new int[len1 + 1, len2 + 1];

            // With one string empty, the distance is the other string's length.
            if (len1 == 0) return len2;
            if (len2 == 0) return len1;

            // Row and column zero hold the cost of building a prefix from nothing, which is one
            // per character.
            int index = 0;
            while (index <= len1)
                table[index, 0] = index++;

            index = 0;
            while (index <= len2)
                table[0, index] = index++;

            // Each cell takes the cheapest of a deletion, an insertion, or a substitution (free
            // when the characters match). For "cat" and "cart" the last cell is 1, a single
            // inserted 'r'.
            for (int i = 1; i <= len1; i++)
                for (int j = 1; j <= len2; j++)
                    table[i, j] =
                        Math.Min(
                            Math.Min(table[i - 1, j] + 1, table[i, j - 1] + 1), 
                            table[i - 1, j - 1] + (value2[j - 1] == value1[i - 1] ? 0 : 1));

            return table[len1, len2];
        }

        /// <summary>
        /// Counts positions where the strings differ over value1's length, so value2 must be at
        /// least that long.
        /// </summary>
        private static int HammingDistance(string value1, string value2)
        {
            char[] one = value1.ToCharArray();
            char[] two = value2.ToCharArray();

            int distance = 0;
            for (int i = 0; i < one.Length; i++)
            {
                if (one[i] != two[i])
                {
                    distance++;
                }
            }

            return distance;
        }
    }
}
