using System;

namespace Alrivel.Menhir
{
    /// <summary>
    /// A set of week days.
    /// </summary>
    [Flags]
    public enum DaysOfWeek
    {
        None = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64
    }
}
