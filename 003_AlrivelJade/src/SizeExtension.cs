/*
 * Converts sizes between the integer System.Drawing Size and the double WPF Size, and tests each
 * kind for emptiness.
 */
using System;
using System.Windows;
using D = System.Drawing;

namespace Alrivel.Jade
{
    public static class SizeExtension
    {
        public static Size ConvertToDoubleSize(this D.Size self)
        {
            return new Size(self.Width, self.Height);
        }

        public static D.Size ConvertToIntegerSize(this Size self)
        {
            Double validWidth = self.Width;
            // Out-of-range, infinite or NaN sides become int.MaxValue before the cast, so WPF
            // Size.Empty, whose sides are negative infinity, converts to int.MaxValue by
            // int.MaxValue; 300.9 truncates to 300.
            if (validWidth > int.MaxValue || validWidth < int.MinValue || Double.IsInfinity(validWidth) || Double.IsNaN(validWidth))
            {
                validWidth = int.MaxValue;
            }
            double validHeight = self.Height;
            if (validHeight > int.MaxValue || validHeight < int.MinValue || Double.IsInfinity(validHeight) || Double.IsNaN(validHeight))
            {
                validHeight = int.MaxValue;
            }
            return new D.Size((int)validWidth, (int)validHeight);
        }

        public static bool IsZero(this D.Size self)
        {
            return self == D.Size.Empty;
        }

        public static bool IsZero(this Size self)
        {
            // WPF Size.Empty has negative-infinity sides, so a 0 by 0 size returns false here.
            return self == Size.Empty;
        }
    }
}
