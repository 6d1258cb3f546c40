/*
 * Wraps TryGetTarget for weak references, to test whether the target is still alive and to read
 * it, with null once it has been collected.
 */
using System;

namespace Alrivel.Menhir.Utils
{
    public static class WeakReferenceExtensions
    {
        public static bool HasTarget<T>(this WeakReference<T> self) where T : class
        {
            return self.TryGetTarget(out _);
        }

        /// <summary>
        /// Returns object, so comparing the result with == checks reference identity.
        /// </summary>
        public static object GetTarget<T>(this WeakReference<T> self) where T : class
        {
            return self.TryGetTarget(out var target)
                ? target
                : null;
        }
    }
}
