/*
 * String extension helpers for several jobs: defaulting empty values, case-insensitive or
 * culture-aware search and replace, counting, slicing and cropping. They also filter characters,
 * collapse runs of non-alphanumerics, normalize line breaks and split. Most of them pass null
 * through or return a neutral result, but the slicing helpers, Reverse and ToTitleCase need a
 * non-null string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Alrivel.Menhir.Base
{
    public static class StringHelper
    {
        private const string Default = "Default";

        /// <summary>
        /// Substitutes the literal "Default" for null or empty input.
        /// </summary>
        public static string GetValueOrDefault(this string value)
        {
            return GetValueOrDefault(value, Default);
        }

        public static string GetValueOrDefault(this string value, string defaultValue)
        {
            if (value == null || value.Length == 0)
                return defaultValue;

            return value;
        }

        public static string NullIfEmpty(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            return value;
        }

        /// <summary>
        /// Null and empty entries are dropped before joining, so ", " with "a", null, "" and "b"
        /// gives "a, b".
        /// </summary>
        public static string JoinIfNotNull(string separator, params string[] values)
        {
            return string.Join(separator, values.Where(x => !string.IsNullOrEmpty(x)).ToArray());
        }

        /// <summary>
        /// Case-insensitive equality under the invariant culture, where two nulls are equal.
        /// </summary>
        public static bool IsSame(this string source, string value)
        {
            return string.Equals(source, value, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool Contains(this string source, string needle, StringComparison comparisonType)
        {
            // An empty source or an empty needle gives false here, unlike string.IndexOf, which
            // finds an empty needle at 0.
            if (source == string.Empty || needle == string.Empty)
                return false;

            return source.IndexOf(needle, comparisonType) >= 0;
        }

        public static bool ContainsAny(this string source, char[] needles)
        {
            if (source == string.Empty || (needles != null && needles.Length == 0))
                return false;

            return source.IndexOfAny(needles) >= 0;
        }

        public static bool ContainsAny(this string source, string[] needles, StringComparison comparisonType)
        {
            if (source == string.Empty || (needles != null && needles.Length == 0))
                return false;

            foreach (string needle in needles)
            {
                if (source.IndexOf(needle, comparisonType) >= 0)
                    return true;
            }
            return false;
        }


        public static string Replace(this string source, string needle, string value, StringComparison comparisonType)
        {
            if (source != null)
            {
                // Each later search starts just past the inserted value, so a replacement that
                // contains the needle is not replaced again. For example, "a" to "aa" in "ab"
                // gives "aab" and stops. A null value removes each match.
                for (int index = source.IndexOf(needle, comparisonType); index != -1; index = source.IndexOf(needle, index + (value ?? string.Empty).Length, comparisonType))
                {
                    source = source.Substring(0, index) + value + source.Substring(index + needle.Length);
                }
            }
            return source;
        }

        public static string ReplaceAll(this string source, char[] needles, char value)
        {
            // When the ContainsAny pre-check finds no needle, the original string comes back.
            // Otherwise each char is replaced across the whole string in turn.
            if (source == string.Empty || (needles != null && needles.Length == 0) || !ContainsAny(source, needles))
                return source;

            return needles.Aggregate(source, (str, x) => str.Replace(x, value));
        }

        public static string ReplaceAll(this string source, char[] needles, string value)
        {
            if (source == string.Empty || (needles != null && needles.Length == 0) || !ContainsAny(source, needles))
                return source;

            // Needles are replaced in array order, so a later needle also hits characters inserted
            // by an earlier one. For example, "a" with needles 'a', 'b' and value "bb" becomes
            // "bb" and then "bbbb".
            return needles.Aggregate(source, (str, x) => str.Replace(x.ToString(), value));
        }

        public static string Remove(this string source, string[] needles)
        {
            if (source == null || needles == null || needles.Length == 0)
                return source;

            foreach (string needle in needles)
            {
                // Needles are removed one after another, so a removal can join pieces that form a
                // match for a later needle.
                source = source.Replace(needle, string.Empty);
            }
            return source;
        }

        public static int CountSequence(this string value, char sequence)
        {
            int occurCount = 0;

            if (value != null)
            {
                for (int i = 0; i < value.Length; i++)
                {
                    if (value[i] == sequence)
                        occurCount++;
                }
            }

            return occurCount;
        }

        public static int CountSequence(this string value, string sequence)
        {
            int occurCount = 0;
            int pos = 0;

            if (value != null)
            {
                do
                {
                    pos = value.IndexOf(sequence, pos);

                    if (pos != -1)
                    {
                        occurCount++;
                        // The next search starts one character after each hit, so overlapping
                        // matches count, and "aaa" holds "aa" twice. This IndexOf overload
                        // compares under the current culture.
                        pos++;
                    }
                } while (pos != -1 && pos < value.Length);
            }

            return occurCount;
        }

        public static string Reverse(this string value)
        {
            char[] cArray = value.ToCharArray();
            Array.Reverse(cArray);
            return new string(cArray);
        }

        public static bool StartsWith(this string self, char value)
        {
            // The empty string is caught before indexing and returns false, since it has no first
            // character.
            switch (self)
            {
                case "":
                    return false;
                default:
                    return (self[0] == value);
            }
        }

        public static bool EndsWith(this string self, char value)
        {
            switch (self)
            {
                case "":
                    return false;
                default:
                    return (self[self.Length - 1] == value);
            }
        }

        public static string Left(this string value, int length)
        {
            // A length past the end is clamped, so "abc".Left(5) is "abc".
            if (length > value.Length)
                length = value.Length;

            return value.Substring(0, length);
        }

        public static string Right(this string value, int length)
        {
            if (length > value.Length)
                length = value.Length;

            // Takes the last length characters, so "abcde".Right(2) is Substring(3, 2), which is
            // "de".
            return value.Substring(value.Length - length, length);
        }

        public static string Mid(this string value, int startIndex, int endIndex)
        {
            // endIndex is exclusive, and a larger startIndex is pulled down to it. So
            // "abcdef".Mid(1, 4) is "bcd" and Mid(5, 2) is empty.
            if (startIndex > endIndex)
                startIndex = endIndex;

            return value.Substring(startIndex, endIndex - startIndex);
        }

        public static string Crop(this string value, int maxLength, bool appendDots = false)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            if (value.Length <= maxLength)
                return value;

            // With dots, their three characters come out of maxLength, so "abcdefgh".Crop(6, true)
            // is "abc...".
            string dots = appendDots ? "..." : string.Empty;

            if (appendDots)
                maxLength -= dots.Length;

            if (maxLength > -1 && value.Length > maxLength)
                return value.Substring(0, maxLength) + dots;

            return value;
        }

        public static string ToTitleCase(this string value)
        {
            // Lower-casing comes first because TextInfo.ToTitleCase leaves all-caps words as they
            // are. Both steps use the current culture.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value.ToLower());
        }

        public static int SearchBeginOfNumber(this string text, int startPos)
        {
            // Moves left from startPos while the preceding character is a number and returns the
            // first digit's index. For example, "ab123" with startPos 5 gives 2.
            while (startPos > 0 && char.IsNumber(text[startPos - 1]))
                startPos--;

            return startPos;
        }

        public static string Compress(this string value, char? replaceChar = null, params char[] exceptionChars)
        {
            if (value == null)
                return null;

            StringBuilder stringBuilder = new StringBuilder();
            // inSpace records that the last appended char was replaceChar, so each run of other
            // characters becomes one replaceChar. With no replaceChar, such characters are simply
            // dropped.
            bool inSpace = false;

            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || ((exceptionChars != null) && (Array.IndexOf(exceptionChars, c) > -1)))
                {
                    inSpace = false;
                    stringBuilder.Append(c);
                }
                else if (replaceChar != null && !inSpace)
                {
                    inSpace = true;
                    stringBuilder.Append(replaceChar.Value);
                }
            }

            // Trimming removes replaceChar left by runs at either end, so "  a, b! " with '-'
            // builds "-a-b-" and returns "a-b".
            if (replaceChar != null)
                return stringBuilder.ToString().Trim(replaceChar.Value);

            return stringBuilder.ToString();
        }

        public static string ToLetterDigitOrDefined(this string value, params char[] defined)
        {
            if (value == null)
                return null;

            // Keeps letters, digits and any character listed in defined.
            return new string(value.Where(c => defined.Contains(c) || char.IsLetterOrDigit(c)).ToArray());
        }

        public static string ToLetterOrDigit(this string value)
        {
            if (value == null)
                return null;

            return new string(value.Where(c => char.IsLetterOrDigit(c)).ToArray());
        }

        public static string ToLetters(this string value)
        {
            if (value == null)
                return null;

            return new string(value.Where(c => char.IsLetter(c)).ToArray());
        }

        public static string ToDigits(this string value)
        {
            if (value == null)
                return null;

            return new string(value.Where(c => char.IsDigit(c)).ToArray());
        }

        public static bool HasDigitsOnly(this string value)
        {
            if (value == null)
                return false;

            // All returns true for an empty string. char.IsDigit accepts any Unicode decimal
            // digit, not only 0 to 9.
            return value.All(c => char.IsDigit(c));
        }

        public static string RemoveSurrogates(this string value)
        {
            if (value == null)
                return null;

            // Both halves of every surrogate pair are dropped, along with lone surrogates, so
            // characters outside the Basic Multilingual Plane vanish.
            return new string(value.Where(c => !char.IsLowSurrogate(c) && !char.IsHighSurrogate(c)).ToArray());
        }

        public static string NormalizeNewLines(this string value)
        {
            return NormalizeNewLines(value, Environment.NewLine);
        }

        public static string NormalizeNewLines(this string value, char newValue)
        {
            return NormalizeNewLines(value, newValue.ToString());
        }

        public static string NormalizeNewLines(this string value, string newValue)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Text with no CR or LF is returned as is.
            if (value.IndexOfAny(new[] { '\r', '\n' }) == -1)
                return value;

            // Environment.NewLine is folded first, then CRLF, then a lone CR, so every break
            // becomes one "\n" before newValue goes in. For example, "a\r\nb\rc" with "|" gives
            // "a|b|c".
            return value.Replace(Environment.NewLine, "\n").Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", newValue);
        }

        public static IEnumerable<string> GetSplits(this string source, params char[] needles)
        {
            // An empty source or an empty needle array yields nothing.
            if (source?.Length == 0 || needles?.Length == 0)
                yield break;

            int length = source.Length;
            int startPosition = 0;
            int needlePos = source.IndexOfAny(needles, 0, length);
            // With no separator present, the whole source is the only result.
            if (needlePos == -1)
            {
                yield return source;
                yield break;
            }

            while (needlePos != -1)
            {
                // Empty pieces between adjacent separators are skipped, so "a,,b," split on ','
                // yields "a" and "b".
                if (needlePos - startPosition > 0)
                    yield return source.Substring(startPosition, needlePos - startPosition);

                startPosition = needlePos + 1;
                needlePos = source.IndexOfAny(needles, startPosition, length - startPosition);
            }

            // Any text after the last separator is the final piece.
            if(startPosition < length)
                yield return source.Substring(startPosition, length - startPosition);
        }
    }
}
