/*
 * Folds a fixed set of easily confused characters onto a few target letters, so that two readings
 * of the same word become equal after both pass through it.
 */
using System;

namespace Alrivel.Menhir.Text
{
    public class FuzzyText
    {
        /// <summary>
        /// Wandelt OCR fehlinterpretierte Zeichen in Text um.
        /// </summary>
        /// <param name="value">Der konvertierende Text</param>
        /// <returns>Ein konvertierter Text</returns>
        public static string FuzzyOcr(string value)
        {
            // Null comes back unchanged instead of throwing; an empty string passes through the
            // replacements unchanged.
            if (value == null)
                return value;

            // Replacements run in this order and are case-sensitive, so uppercase letters are
            // untouched. For example, "la1f" becomes "ia1f", then "iaif", then "iait", and finally
            // "ioit".
            return value.Replace("l", "i")
                .Replace("1", "i")
                .Replace("j", "i")
                .Replace("]", "i")
                .Replace("[", "i")
                .Replace("{", "i")
                .Replace("}", "i")
                .Replace("(", "i")
                .Replace(")", "i")
                .Replace("|", "i")
                .Replace("/", "i")
                .Replace("\\", "i")
                .Replace("f", "t")
                .Replace("u", "v")
                .Replace("0", "o")
                .Replace("a", "o");
        }
    }
}
