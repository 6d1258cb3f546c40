/*
 * Runs an action and retries it after a fixed sleep when it throws one of the configured exception
 * types. tryCount counts retries after the first attempt, so Try with the default runs the action
 * at most twice, while TryOnce runs it once. Once the retries are spent, the last exception is
 * rethrown, or false is returned when SuppressFinalThrow is set.
 */
using System;
using System.Linq;
using System.Threading;

namespace Alrivel.Menhir.Utils
{
    public class Tryer
    {
        /// <summary>
        /// One retry, so two attempts in total.
        /// </summary>
        public const int DefaultTryCount = 1;
        public const int DefaultSleepMilliseconds = 100;
        private readonly int _sleepMilliseconds;
        private readonly Type[] _catchedExceptionTypes;

        public Tryer(params Type[] catchedExceptionTypes) : this(DefaultSleepMilliseconds, catchedExceptionTypes)
        {
        }

        public Tryer(int sleepMilliseconds, params Type[] catchedExceptionTypes)
        {
            _sleepMilliseconds = sleepMilliseconds;
            _catchedExceptionTypes = catchedExceptionTypes;
            // With no types given, exceptions of the type Exception are retried.
            if (_catchedExceptionTypes == null || _catchedExceptionTypes.Length == 0)
                _catchedExceptionTypes = new[] { typeof(Exception) };
        }

        public bool SuppressFinalThrow { get; set; }

        public bool TryOnce(string name, Action action)
        {
            return Try(name, action, 0);
        }

        public bool Try(string name, Action action, int tryCount = DefaultTryCount)
        {
            int count = 0;
            while (true)
            {
                try
                {
                    Menhir.Log.TraceLog.Debug($"Tryer | Try action {tryCount} times.");
                    action();
                    return true;
                }
                catch (Exception ex)
                {
                    // Types are matched by exact runtime type, so derived types are not included.
                    // With SuppressFinalThrow set, every exception is retried regardless of type.
                    if (!SuppressFinalThrow && !_catchedExceptionTypes.Contains(ex.GetType()))
                        throw;

                    count++;
                    // With tryCount 1, the first failure gives count 1 and the action sleeps and
                    // retries; the second failure gives count 2, which exceeds 1 and ends the
                    // loop.
                    if (count > tryCount)
                    {
                        if (SuppressFinalThrow)
                            break;

                        // A bare throw keeps the original stack trace.
                        throw;
                    }

                    Menhir.Log.TraceLog.IgnoreException($"Tried action '{name}' for {count} times. Execution resulted in exception -> Sleep for {_sleepMilliseconds}ms.", ex);
                    Thread.Sleep(_sleepMilliseconds);
                }
            }

            // This is reached only through the break above, after the final failure when
            // SuppressFinalThrow is set.
            return false;
        }
    }
}
