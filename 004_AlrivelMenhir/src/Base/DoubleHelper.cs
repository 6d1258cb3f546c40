/*
 * Culture-tolerant double handling: a convertibility check, an invariant-culture parse and an
 * invariant-culture format. Both parsing paths first pass their text through Prepare.
 */
using System;
using System.Globalization;

namespace Alrivel.Menhir.Base
{
    public static class DoubleHelper
    {
        public static bool CanConvert(object value)
        {
            if (value is null) return false;
            // Numeric values are accepted without parsing; anything else is converted to text.
            if (TypeHelper.IsNumeric(value)) return true;
            // After Prepare, the text is parsed with the current culture.
            return double.TryParse(Prepare(Convert.ToString(value)), out double d);
        }

        public static double ParseInvariant(object value)
        {
            // Unlike CanConvert, this throws on unparsable text. It parses with NumberStyles.Any,
            // so signs, currency symbols and exponents are also accepted.
            return double.Parse(Prepare(Convert.ToString(value, CultureInfo.InvariantCulture)), NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public static string ToInvariantString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Under de-CH and fr-CH, commas become dots; then the current culture's group separator is
        /// removed unless it is the invariant decimal point, e.g. "1'234.5" becomes "1234.5".
        /// </summary>
        private static string Prepare(string value)
        {
            bool hasAlternateSeperator = (CultureInfo.CurrentCulture.Name == "de-CH" || CultureInfo.CurrentCulture.Name == "fr-CH");
            if (value != null && hasAlternateSeperator)
            {
                value = value.Replace(',', '.');
            }
            var groupSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
            // The check stops a "." group separator from being stripped. Stripping it would delete
            // the decimal point that Prepare's comma replacement may just have produced.
            if (groupSeparator != CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator && value.Contains(groupSeparator))
            {
                value = value.Replace(groupSeparator, string.Empty);
            }
            return value;
        }
    }
}
