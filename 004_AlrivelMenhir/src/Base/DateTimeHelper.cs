/*
 * Date helpers: format specifier constants, a fixed minimum storage date, tick-based Min/Max, a
 * convertibility check and millisecond trimming.
 */
using System;

namespace Alrivel.Menhir.Base
{
    public static class DateTimeHelper
    {
        public const string RFC1123Format = @"r";
        public const string ISO8601Format = @"o";
        public const string SortableFormat = @"s";
        /// <summary>
        /// Set once in the static constructor to 1970-01-01 with DateTimeKind.Unspecified.
        /// </summary>
        public static readonly DateTime MinDatabaseDateTime;

        static DateTimeHelper()
        {
            MinDatabaseDateTime = new DateTime(1970, 1, 1);
        }

        public static DateTime Min(DateTime value1, DateTime value2)
        {
            // Compares raw ticks and ignores Kind. The result is built from ticks alone, so it is
            // always DateTimeKind.Unspecified.
            return new DateTime(Math.Min(value1.Ticks, value2.Ticks));
        }

        public static DateTime Max(DateTime value1, DateTime value2)
        {
            return new DateTime(Math.Max(value1.Ticks, value2.Ticks));
        }

        public static bool CanConvert(object value)
        {
            if (value == null)
            {
                return false;
            }
            if (value is DateTime)
            {
                return true;
            }
            // Anything other than a DateTime is converted to text and parsed with the current
            // culture.
            return DateTime.TryParse(Convert.ToString(value), out DateTime temp);
        }

        public static DateTime WithoutMilliseconds(this DateTime self)
        {
            // Drops every sub-second tick while keeping Kind. For example, 10:15:30.789 becomes
            // 10:15:30.000.
            return new DateTime(self.Year, self.Month, self.Day, self.Hour, self.Minute, self.Second, self.Kind);
        }
    }
}
