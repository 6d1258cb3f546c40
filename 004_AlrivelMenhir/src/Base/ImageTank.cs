/*
 * Serializable holder pairing raw image bytes with a caller-supplied format string. Length is the
 * byte count, or 0 when Data is null.
 */
using System;

namespace Alrivel.Menhir.Base
{
    [Serializable]
    public class ImageTank
    {
        public string Format { get; set; }
        public byte[] Data { get; set; }

        public int Length => Data?.Length ?? 0;

        public static ImageTank Create(string format, byte[] data)
        {
            return new ImageTank { Format = format, Data = data };
        }
    }
}
