using System.Numerics;

namespace Alrivel.Menhir.Maths
{
    /// <summary>
    /// A signed integer of up to 1024 bits for the key-generation maths.
    /// </summary>
    public struct Int1024
    {
        private readonly BigInteger _value;

        private Int1024(BigInteger value)
        {
            _value = value;
        }

        public static explicit operator Int1024(int value) => new Int1024(value);

        public static Int1024 operator %(Int1024 a, Int1024 b) => new Int1024(a._value % b._value);
        public static Int1024 operator /(Int1024 a, Int1024 b) => new Int1024(a._value / b._value);
        public static Int1024 operator *(Int1024 a, Int1024 b) => new Int1024(a._value * b._value);
        public static Int1024 operator -(Int1024 a, Int1024 b) => new Int1024(a._value - b._value);
        public static bool operator ==(Int1024 a, Int1024 b) => a._value == b._value;
        public static bool operator !=(Int1024 a, Int1024 b) => a._value != b._value;

        public override bool Equals(object obj) => obj is Int1024 other && other._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value.ToString();
    }
}
