using System.Collections.Generic;

namespace Alrivel.Menhir.Collection
{
    /// <summary>
    /// Hands out the elements of a sequence in consecutive chunks.
    /// </summary>
    public class ElementTaker<T>
    {
        private readonly IEnumerator<T> _enumerator;

        public ElementTaker(IEnumerable<T> elements)
        {
            _enumerator = elements.GetEnumerator();
            HasElements = _enumerator.MoveNext();
        }

        /// <summary>
        /// True while elements are left to take.
        /// </summary>
        public bool HasElements { get; private set; }

        /// <summary>
        /// Takes the next elements, at most count of them.
        /// </summary>
        public IEnumerable<T> TakeNext(int count)
        {
            var result = new List<T>();
            while (HasElements && result.Count < count)
            {
                result.Add(_enumerator.Current);
                HasElements = _enumerator.MoveNext();
            }
            return result;
        }
    }
}
