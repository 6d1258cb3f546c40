/*
 * Equality comparer that matches ITopalObject values by their id alone.
 */
using System.Collections.Generic;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    public class TopalObjectComparer<TObj, TKey> : IEqualityComparer<TObj>
        where TObj : ITopalObject<TKey>
        where TKey : struct
    {
        #region IEQualityComparer<ITopalObject>

        public bool Equals(TObj x, TObj y)
        {
            // Two nulls are equal and a single null never matches. Otherwise the ids are compared
            // with Equals.
            return x != null ? y != null && x.id.Equals(y.id) : y == null;
        }

        public int GetHashCode(TObj obj)
        {
            if (obj == null) return 0;

            // Hashes the runtime type's full name joined with the id, for example the TopalBank
            // type name followed by 5. A null object hashes to 0.
            return (obj.GetType().FullName + obj.id).GetHashCode();
        }

        #endregion IEQualityComparer<ITopalObject>
    }
}
