/*
 * Recognizes and parses GUID text in the hyphenated 8-4-4-4-12 hex form, and formats a Guid as
 * bare hex digits.
 */
using System;
using System.Text.RegularExpressions;

namespace Alrivel.Menhir.Base
{
    public static class GuidHelper
    {
        private const string GuidPattern = "[a-fA-F0-9]{8}(-[a-fA-F0-9]{4}){3}-[a-fA-F0-9]{12}";

        public static bool IsGuid(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            Regex pattern = new Regex(GuidPattern);
            return pattern.IsMatch(value);
        }

        public static bool TryParseGuid(string str, out Guid value)
        {
            // value stays Guid.Empty on every false return.
            value = Guid.Empty;

            if (string.IsNullOrEmpty(str))
                return false;

            // Surrounding whitespace is removed before the pattern check and the parse.
            str = str.Trim();

            if (!IsGuid(str))
                return false;

            // The regex has no anchors and can match inside longer text, so the Guid constructor
            // is the final check. Its FormatException is turned into a false result.
            try
            {
                value = new Guid(str);
                return true;
            }
            catch (FormatException)
            {
                //Ignore invalid guid format
            }

            return false;
        }

        public static string ToHyphenLess(this Guid self)
        {
            // The "N" format gives 32 lowercase hex digits with no hyphens or braces.
            return self.ToString("N");
        }
    }
}
