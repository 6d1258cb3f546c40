/*
 * Maps a date or a MonthOfYear value to the MonthsOfYear member with the same month name.
 */
using System;

namespace Alrivel.Menhir
{
    public class MonthsOfYearConverter
    {
        public static MonthsOfYear Convert(DateTime date)
        {
            // The cast from DateTime.Month, which runs from 1 to 12, requires MonthOfYear's
            // January to December to carry those same numbers.
            return Convert((MonthOfYear)date.Month);
        }

        public static MonthsOfYear Convert(MonthOfYear monthOfYear)
        {
            if (monthOfYear == MonthOfYear.January) return MonthsOfYear.January;
            if (monthOfYear == MonthOfYear.February) return MonthsOfYear.February;
            if (monthOfYear == MonthOfYear.March) return MonthsOfYear.March;
            if (monthOfYear == MonthOfYear.April) return MonthsOfYear.April;
            if (monthOfYear == MonthOfYear.May) return MonthsOfYear.May;
            if (monthOfYear == MonthOfYear.June) return MonthsOfYear.June;
            if (monthOfYear == MonthOfYear.July) return MonthsOfYear.July;
            if (monthOfYear == MonthOfYear.August) return MonthsOfYear.August;
            if (monthOfYear == MonthOfYear.September) return MonthsOfYear.September;
            if (monthOfYear == MonthOfYear.October) return MonthsOfYear.October;
            if (monthOfYear == MonthOfYear.November) return MonthsOfYear.November;
            if (monthOfYear == MonthOfYear.December) return MonthsOfYear.December;

            // Reached only for a value that matches none of the twelve named months.
            return MonthsOfYear.None;
        }
    }
}
