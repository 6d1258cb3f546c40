/*
 * Converts points between the integer System.Drawing Point and the double WPF Point, and tests
 * each kind for zero.
 */
using System;
using System.Windows;
using D = System.Drawing;

namespace Alrivel.Jade
{
    public static class PointExtension
    {
        public static Point ConvertToDoublePoint(this D.Point self)
        {
            return new Point(self.X, self.Y);
        }

        public static D.Point ConvertToIntegerPoint(this Point self)
        {
            double validX = self.X;
            // Out-of-range, infinite or NaN coordinates become 0 before the cast; e.g. (1e12, 5.7)
            // gives (0, 5), as the cast truncates.
            if (validX > int.MaxValue || validX < int.MinValue || Double.IsInfinity(validX) || Double.IsNaN(validX))
            {
                validX = 0;
            }
            double validY = self.Y;
            if (validY > int.MaxValue || validY < int.MinValue || Double.IsInfinity(validY) || Double.IsNaN(validY))
            {
                validY = 0;
            }
            return new D.Point((int)validX, (int)validY);
        }

        public static bool IsZero(this D.Point self)
        {
            return self == D.Point.Empty;
        }

        /// <summary>
        /// True when either coordinate is zero, e.g. (0, 7), whereas the integer overload needs
        /// both.
        /// </summary>
        public static bool IsZero(this Point self)
        {
            return self.X == 0 || self.Y == 0;
        }
    }
}
