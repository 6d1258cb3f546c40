/*
 * Equality comparer built on T's own Equals and GetHashCode. Two nulls count as equal, and null
 * hashes to 0.
 */
using System.Collections.Generic;

namespace Alrivel.Menhir.Base
{
    public class ObjectEqualityComparer<T> : IEqualityComparer<T>
    {
        public bool Equals(T x, T y)
        {
            if (x != null)
                return y != null && x.Equals(y);
            return y == null;
        }

        public int GetHashCode(T obj)
        {
            if ((object) obj == null)
                return 0;

            return obj.GetHashCode();
        }
    }
}
