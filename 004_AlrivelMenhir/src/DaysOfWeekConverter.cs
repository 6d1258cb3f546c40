/*
 * Maps a date or a DayOfWeek to the DaysOfWeek member with the same day name.
 */
using System;

namespace Alrivel.Menhir
{
    public class DaysOfWeekConverter
    {
        public static DaysOfWeek Convert(DateTime date)
        {
            return Convert(date.DayOfWeek);
        }

        public static DaysOfWeek Convert(DayOfWeek dayOfWeek)
        {
            if (dayOfWeek == DayOfWeek.Monday) return DaysOfWeek.Monday;
            if (dayOfWeek == DayOfWeek.Tuesday) return DaysOfWeek.Tuesday;
            if (dayOfWeek == DayOfWeek.Wednesday) return DaysOfWeek.Wednesday;
            if (dayOfWeek == DayOfWeek.Thursday) return DaysOfWeek.Thursday;
            if (dayOfWeek == DayOfWeek.Friday) return DaysOfWeek.Friday;
            if (dayOfWeek == DayOfWeek.Saturday) return DaysOfWeek.Saturday;
            if (dayOfWeek == DayOfWeek.Sunday) return DaysOfWeek.Sunday;

            // Reached only for a value outside the seven named days, such as one cast from an
            // integer above 6.
            return DaysOfWeek.None;
        }
    }
}
