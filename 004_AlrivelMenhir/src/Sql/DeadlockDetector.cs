/*
 * Runs a database action again when SQL Server chooses it as a deadlock victim, up to a set number
 * of runs. It also reports which isolation levels call for that retry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Alrivel.Menhir.Log;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// 提供死锁时的自动重试策略。
    /// </summary>
    public class DeadlockDetector
    {
        public DeadlockDetector()
        {
            RetryCount = DefaultRetryCount;
        }

        /// <summary>
        /// 死锁时的默认重试次数。值为 3。
        /// </summary>
        public const int DefaultRetryCount = 3;

        /// <summary>
        /// 死锁时的重试次数。
        /// </summary>
        public int RetryCount { get; set; }

        /// <summary>
        /// Returns false for a null level and for Chaos or ReadUncommitted, and true for every
        /// other level.
        /// </summary>
        public static bool IsNeeded(IsolationLevel? isoLevel)
        {
            return isoLevel.HasValue && isoLevel != IsolationLevel.Chaos && isoLevel != IsolationLevel.ReadUncommitted;
        }

        public void Execute(System.Action action)
        {
            if (action == null)
            {
                return;
            }

            // Runs are counted on a local copy, so RetryCount itself stays unchanged and means
            // total runs, not extra runs. With 3, the action runs at most three times. A value of
            // zero or less skips the loop, so the action never runs.
            var retryCount = RetryCount;
            while (retryCount > 0)
            {
                try
                {
                    action();
                    // A run that returns normally ends the loop at once.
                    break;
                }
                catch (SqlException ex)
                {
                    // Only deadlock victims (error 1205) are retried; any other SQL error, and a
                    // deadlock on the last try, is thrown.
                    if (ex.Number == 1205 && retryCount > 1) // 死锁错误代码
                    {
                        // A swallowed deadlock goes to TraceLog.IgnoreException before the next
                        // run.
                        TraceLog.IgnoreException(ex);
                        retryCount--;
                        continue;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }
    }
}
