/*
 * Accumulates values and folds them into one order-sensitive int hash, either through the static
 * Combine overloads or by building an instance with Add/AddRange and calling ToHashCode. The
 * instance is only a builder: its own GetHashCode and Equals throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrivel.Menhir.Base
{
    /// <summary>
    ///   Provide various useful static functions to generate your hash code.
    /// </summary>
    public sealed class HashCode
    {
        private const int Prime1 = 17;
        private const int Prime2 = 23;

        /// <summary>
        /// May hold nulls; they hash as 0.
        /// </summary>
        private readonly List<object> _values = new List<object>();

        public HashCode()
        {
        }

        private HashCode(IEnumerable<object> values)
        {
            // ToList copies the values, so later changes to the source sequence do not affect the
            // result.
            _values = values.ToList();
        }

        private HashCode(object[] values)
        {
            _values = values.ToList();
        }

        public static int Combine(IEnumerable<object> values)
        {
            return new HashCode(values).ToHashCode();
        }

        public static int Combine(params object[] values)
        {
            return new HashCode(values).ToHashCode();
        }

        public void Add(object value)
        {
            _values.Add(value);
        }

        public void AddRange(IEnumerable<object> values)
        {
            _values.AddRange(values);
        }

        public int ToHashCode()
        {
            // An empty list returns the seed, 17.
            var hash = Prime1;
            foreach (var value in _values)
            {
                unchecked
                {
                    // Multiplication binds tighter than XOR. For one value hashing to 5: 17 × 23 =
                    // 391, and 391 ^ 5 = 386. Overflow wraps because of unchecked.
                    hash = hash * Prime2 ^ ((value != null) ? value.GetHashCode() : 0);
                }
            }
            return hash;
        }

        public override int GetHashCode()
        {
            // Throwing keeps the builder from being used as a dictionary key or compared by value.
            throw new NotSupportedException();
        }

        public override bool Equals(object obj)
        {
            throw new NotSupportedException();
        }
    }
}
