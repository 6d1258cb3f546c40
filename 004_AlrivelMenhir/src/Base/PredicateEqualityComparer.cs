/*
 * Equality comparer whose equality test, and optionally its hash, come from delegates given to the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Base
{
    public class PredicateEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _equalsPredicate;
        private readonly Func<T, int> _hashCodePredicate;

        public PredicateEqualityComparer(Func<T, T, bool> equalsPredicate, Func<T, int> hashCodePredicate = null)
        {
            _equalsPredicate = equalsPredicate;
            _hashCodePredicate = hashCodePredicate;
        }

        public bool Equals(T x, T y)
        {
            return _equalsPredicate.Invoke(x, y);
        }

        public int GetHashCode(T obj)
        {
            // Without a hash delegate the object's own GetHashCode is used. The equality delegate
            // must treat as equal only objects with equal hashes, or hashed collections will miss
            // matches.
            if (_hashCodePredicate != null)
                return _hashCodePredicate.Invoke(obj);
            return obj.GetHashCode();
        }
    }
}
