/*
 * Holds helpers for expanding %NAME% environment variables in a string, testing a half-open range
 * with IComparable, and swapping two variables.
 */
using System;
using System.Text.RegularExpressions;

namespace Alrivel.Menhir.Utils
{
    public static class Utilities
    {
        public static string ExpandEnvironmentVariables(string value)
        {
            // Each percent-delimited token is looked up without its percent signs. Undefined
            // variables stay as written, and defined ones are replaced at every place they occur.
            var matches = Regex.Matches(value, "%([^%]?)*%");
            foreach (Match match in matches)
            {
                var variable = Environment.GetEnvironmentVariable(match.Value.Replace("%", string.Empty));
                if (variable != null)
                    value = value.Replace(match.Value, variable);
            }

            return value;
        }

        public static bool IsBetweenIndex<T>(T value, T min, T max) where T : IComparable
        {
            // The range includes min and excludes max; for example, min 0 and max 3 accept 0, 1
            // and 2.
            return min.CompareTo(value) <= 0 && max.CompareTo(value) > 0;
        }

        public static void Swap<T>(ref T value1, ref T value2)
        {
            var hold = value1;
            value1 = value2;
            value2 = hold;
        }
    }
}
