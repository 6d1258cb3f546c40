/*
 * Searches a StringBuilder for a string without copying it to a string, optionally ignoring case.
 * One-character needles use a plain scan and longer ones a Knuth-Morris-Pratt search. Contains is
 * IndexOf compared with -1.
 */
using System;
using System.Text;

namespace Alrivel.Menhir.Base
{
    public static class StringBuilderHelper
    {
        public static bool Contains(this StringBuilder haystack, string needle, bool caseSensitive)
        {
            return (haystack.IndexOf(needle, caseSensitive) != -1);
        }

        public static int IndexOf(this StringBuilder haystack, string needle, bool caseSensitive)
        {
            if (haystack == null || needle == null)
                throw new ArgumentNullException();
            // An empty needle matches at position 0.
            if (needle.Length == 0)
                return 0;
            // One-character needles skip the table because BuildKMPTable writes table[1] and so
            // needs at least two characters. Ignoring case compares char.ToLower of both sides
            // under the current culture.
            if (needle.Length == 1)
            {
                char search = caseSensitive ? needle[0] : char.ToLower(needle[0]);

                for (int i = 0; i != haystack.Length; ++i)
                {
                    if (search == (caseSensitive ? haystack[i] : char.ToLower(haystack[i])))
                        return i;
                }
                return -1;
            }

            int m = 0;
            int j = 0;
            int[] table = BuildKMPTable(needle, caseSensitive);

            // m is where the current match attempt starts in the haystack, and j is how many
            // needle characters have matched so far.
            while (m + j < haystack.Length)
            {
                char c1 = caseSensitive ? needle[j] : char.ToLower(needle[j]);
                char c2 = caseSensitive ? haystack[m + j] : char.ToLower(haystack[m + j]);
                if (c1 == c2)
                {
                    if (j == needle.Length - 1)
                        return m;
                    ++j;
                }
                else
                {
                    // On a mismatch m jumps ahead by j - table[j] and j resumes after the prefix
                    // already known to match. At j = 0, table[0] is -1, so m moves on by one and j
                    // stays 0.
                    m = m + j - table[j];
                    j = table[j] > -1 ? table[j] : 0;
                }
            }
            return -1;
        }

        private static int[] BuildKMPTable(string sought, bool caseSensitive)
        {
            // table[i] is the length of the longest proper prefix of the needle that is also a
            // suffix of its first i characters, with -1 at position 0. For example, "abab" gives
            // [-1, 0, 0, 1].
            int[] table = new int[sought.Length];

            int pos = 2;
            int cnd = 0;

            table[0] = -1;
            table[1] = 0;
            while (pos < table.Length)
            {
                char c1 = caseSensitive ? sought[pos - 1] : char.ToLower(sought[pos - 1]);
                char c2 = caseSensitive ? sought[cnd] : char.ToLower(sought[cnd]);
                if (c1 == c2)
                    table[pos++] = ++cnd;
                else if (cnd > 0)
                    cnd = table[cnd];
                else
                    table[pos++] = 0;
            }

            return table;
        }
    }
}
