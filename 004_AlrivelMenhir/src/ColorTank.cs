/*
 * A serializable value type holding one color as four byte channels (alpha, red, green and blue),
 * each from 0 to 255. As a struct, it is copied on assignment.
 */
using System;

namespace Alrivel.Menhir
{
    [Serializable]
    public struct ColorTank
    {
        public ColorTank(byte alpha, byte red, byte green, byte blue)
        {
            Alpha = alpha;
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Alpha { get; set; }

        public byte Red { get; set; }

        public byte Green { get; set; }

        public byte Blue { get; set; }
    }
}
