/*
 * Reports whether a value is a bool, or converts through Convert.ToString into text that
 * bool.TryParse accepts.
 */
using System;

namespace Alrivel.Menhir.Base
{
    public static class BooleanHelper
    {
        public static bool CanConvert(object value)
        {
            if (value is null)
            {
                return false;
            }

            if (value is bool)
            {
                return true;
            }

            // An int 1 becomes "1", which is rejected; only "true"/"false" texts pass, in any
            // letter case.
            return bool.TryParse(Convert.ToString(value), out bool temp);
        }
    }
}
