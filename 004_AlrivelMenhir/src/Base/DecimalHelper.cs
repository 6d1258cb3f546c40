/*
 * Decimal arithmetic extensions for truncating to a number of places, taking percentages of a
 * value, extracting the percentage share from a gross amount, and scaling by a rate given per
 * hundred or per one.
 */
using System;

namespace Alrivel.Menhir.Base
{
    public static class DecimalHelper
    {
        public static decimal TruncatePlaces(this decimal value, int precision)
        {
            // The scale factor comes from Math.Pow on doubles. Truncate then cuts toward zero:
            // precision 2 turns 1.2399 into 123.99, then 123, then 1.23, and -1.239 becomes -1.23.
            decimal temp = (decimal)Math.Pow(10D, (double)precision);
            return Math.Truncate(temp * value) / temp;
        }

        public static decimal CalcPercent(this decimal value, decimal percent)
        {
            if (value == decimal.Zero || percent == decimal.Zero) return decimal.Zero;
            if (percent == 100) return value;
            // Divides first, then multiplies: 250 at 8 percent gives 2.5 × 8 = 20.
            return decimal.Divide(value, 100) * percent;
        }

        public static decimal CalcPercentOrDefault(this decimal value, decimal? percent)
        {
            if (!percent.HasValue) return decimal.Zero;
            return CalcPercent(value, percent.Value);
        }

        public static decimal CalcPercentFromIncl(this decimal valueIncl, decimal percent)
        {
            if (valueIncl == decimal.Zero || percent == decimal.Zero) return decimal.Zero;
            // Treats valueIncl as base plus percentage and returns only the percentage part. For
            // 107.7 at 7.7, 107.7 / 107.7 × 7.7 = 7.7.
            return valueIncl / (100 + percent) * percent;
        }

        public static decimal CalcPercentFromInclOrDefault(this decimal valueIncl, decimal? percent)
        {
            if (!percent.HasValue) return decimal.Zero;
            return CalcPercentFromIncl(valueIncl, percent.Value);
        }

        public static decimal CalcStockExchangeHundertBased(this decimal value, double rate)
        {
            if (rate == 0d) return decimal.Zero;
            if (rate == 100d) return value;
            // The value goes through double, so the result carries double precision rather than
            // decimal precision. The per-one variant below does the same.
            return Convert.ToDecimal(((double)value / 100d) * rate);
        }

        public static decimal CalcStockExchangeOneBased(this decimal value, double rate)
        {
            if (rate == 0d) return decimal.Zero;
            if (rate == 1d) return value;
            return Convert.ToDecimal((double)value * rate);
        }
    }
}
