/*
 * Holds small string helpers for stripping characters, cutting text into fixed-size chunks, and
 * shortening text with an ellipsis.
 */
using System;

namespace Alrivel.Menhir.Utils
{
    public static class TextHelper
    {
        public static string RemoveCharacters(string text, char[] charToRemove)
        {
            int index = 0;
            while (true)
            {
                // After a removal the next character shifts into the same index, so the search
                // resumes there without skipping anything.
                index = text.IndexOfAny(charToRemove, index);
                if (index == -1)
                    break;

                text = text.Remove(index, 1);
            }

            return text;
        }
        public static string[] SplitStringLength(string text, int maxLength)
        {
            if (text == null)
                return new string[0];

            // A null text gives an empty array, and text no longer than maxLength comes back as a
            // single element.
            if (text.Length <= maxLength)
                return new[] { text };

            // Schleife zum aufteilen von langen Meldungen
            var strings = new string[(int)Math.Ceiling(text.Length / (double)maxLength)];
            for (int i = 0; i < strings.Length; i++)
            {
                int pos = (i * maxLength);
                // The last chunk takes whatever remains; for example, 10 characters with maxLength
                // 4 give chunks of 4, 4 and 2.
                int length = (pos + maxLength > text.Length) ? (text.Length - pos) : maxLength;
                strings[i] = text.Substring(pos, length);
            }

            return strings;
        }

        public static string Substring(string text, int maxLength)
        {
            // Text of length maxLength or more becomes maxLength - 3 characters plus "...". For
            // example, maxLength 10 keeps 7 characters, and text exactly 10 long is shortened too.
            if (text.Length >= maxLength)
            {
                string result = text.Substring(0, maxLength - 3) + "...";
                return result;
            }

            return text;
        }
    }
}
