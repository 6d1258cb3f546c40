using System;

namespace Alrivel.Menhir.Security
{
    /// <summary>
    /// A random number source that can be shared between threads.
    /// </summary>
    public class RandomEngine
    {
        private readonly Random _random = new Random();

        public static RandomEngine Default { get; } = new RandomEngine();

        /// <summary>
        /// A random number from minValue up to, but not including, maxValue.
        /// </summary>
        public int Next(int minValue, int maxValue)
        {
            lock (_random)
                return _random.Next(minValue, maxValue);
        }
    }
}
