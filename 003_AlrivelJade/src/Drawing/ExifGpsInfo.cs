/*
 * Reads a GPS latitude or longitude from an image's EXIF property items and gives it as signed
 * decimal degrees. Each instance pairs a ref item, whose first byte holds a hemisphere letter,
 * with a value item holding three rationals for degrees, minutes and seconds. GetLatitude and
 * GetLongitude first check that all four GPS property ids are present and then build an instance
 * from the matching pair.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;

namespace Alrivel.Jade.Drawing
{
    [System.Diagnostics.DebuggerDisplay("Exif Coordinate={Text}")]
    public class ExifGpsInfo
    {
        public const string North = "N";

        public const string East = "E";

        public const string South = "S";

        public const string West = "W";

        private readonly PropertyItem _propItemRef;
        private readonly PropertyItem _propItem;

        public ExifGpsInfo(PropertyItem propItemRef, PropertyItem propItem)
        {
            _propItemRef = propItemRef;
            _propItem = propItem;
        }

        public string Ref
        {
            get
            {
                // Only the first byte of the ref item is read, decoded as ASCII and upper-cased,
                // so a lowercase letter still compares equal to the constants.
                return Encoding.ASCII.GetString(new byte[] { _propItemRef.Value[0] }).ToUpper();
            }
        }

        public uint DegreesNumerator
        {
            get
            {
                // The value item holds six 32-bit unsigned integers: the numerator and denominator
                // for degrees, then for minutes, then for seconds. Each property reads one of them
                // at its byte offset.
                return BitConverter.ToUInt32(_propItem.Value, 0);  //0, 1, 2, 3
            }
        }

        public uint DegreesDenominator
        {
            get
            {
                return BitConverter.ToUInt32(_propItem.Value, 4);  //4, 5, 6, 7
            }
        }

        public uint MinutesNumerator
        {
            get
            {
                return BitConverter.ToUInt32(_propItem.Value, 8);  //8, 9, 10, 11
            }
        }

        public uint MinutesDenominator
        {
            get
            {
                return BitConverter.ToUInt32(_propItem.Value, 12);   //12, 13, 14, 15
            }
        }

        public uint SecondsNumerator
        {
            get
            {
                return BitConverter.ToUInt32(_propItem.Value, 16);   //16, 17, 18, 19
            }
        }

        public uint SecondsDenominator
        {
            get
            {
                return BitConverter.ToUInt32(_propItem.Value, 20);   //20, 21, 22, 23
            }
        }

        public string Text
        {
            get
            {
                return string.Format("{0} {1}", Ref, ToFloat());
            }
        }

        public float ToFloat()
        {
            var degrees = (float)DegreesNumerator / DegreesDenominator;
            var minutes = (float)MinutesNumerator / MinutesDenominator;
            var seconds = (float)SecondsNumerator / SecondsDenominator;

            // Degrees, minutes and seconds combine as d + m/60 + s/3600. For 35/1, 30/1 and 36/1
            // this gives 35 + 0.5 + 0.01 = 35.51.
            var result = degrees + minutes / 60f + seconds / 3600f;
            // South and West make the result negative, so the example above with ref "S" returns
            // -35.51 and Text shows "S -35.51".
            if (Ref == South || Ref == West)
            {
                result = -result;
            }

            return result;
        }

        /// <summary>
        /// Requires all four ids 1 to 4 together. An image holding only the latitude pair still
        /// fails this check, so GetLatitude returns null for it too.
        /// </summary>
        public static bool HasCoordinates(Image image)
        {
            return image != null
                && image.PropertyIdList.Contains(0x0001)
                && image.PropertyIdList.Contains(0x0002)
                && image.PropertyIdList.Contains(0x0003)
                && image.PropertyIdList.Contains(0x0004);
        }

        /// <summary>
        /// Latitude uses id 1 as the ref item and id 2 as the value item. Longitude uses ids 3 and
        /// 4.
        /// </summary>
        public static ExifGpsInfo GetLatitude(Image image)
        {
            if (!HasCoordinates(image))
            {
                return null;
            }
            return GetPropertyTag(image, 0x1, 0x2);
        }

        public static ExifGpsInfo GetLongitude(Image image)
        {
            if (!HasCoordinates(image))
            {
                return null;
            }
            return GetPropertyTag(image, 0x3, 0x4);
        }

        static ExifGpsInfo GetPropertyTag(Image image, int refTagId, int valueTagId)
        {
            return new ExifGpsInfo(image.GetPropertyItem(refTagId), image.GetPropertyItem(valueTagId));
        }
    }
}
