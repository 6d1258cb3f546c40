/*
 * Picks a Windows event log to write to, and registers or removes an event source, through static
 * helpers on two EventLog subclasses. The older class turns an empty source into the entry
 * assembly's name. It then tries, in order, a log already bound to that source, the custom log if
 * its shared source is registered, and the Application log. The newer class defaults the source to
 * the custom log's name and falls back to the Application log when opening fails. Install and
 * uninstall return true on success and false on a swallowed failure, or rethrow when throwOnError
 * is set.
 */
using System;
using System.Diagnostics;
using Alrivel.Menhir.Log;

namespace Alrivel.Menhir.Base
{
    public class AlrivelAppEventLogObsolete : EventLog
    {
        /// <summary>
        /// The registration of this shared source is taken as the sign that the custom log exists:
        /// TryInstall creates it, and GetInstance and TryUninstall check for it.
        /// </summary>
        private const string RegistredEventSource = "AlrivelLog";
        private const string LogName = "Alrivel Applications";
        private const string DefaultEmptySource = "Alrivel.App";
        private const string DefaultApplicationLogName = "Application";

        public static EventLog GetInstance()
        {
            return GetInstance(null);
        }

        public static EventLog GetInstance(string source)
        {
            // For example, a null source with entry assembly "Foo" becomes "Foo", and a non-empty
            // source passes through unchanged.
            source = EvaluateSource(source);
            EventLog log = null;

            if (EventLogSourceExists(source))
            {
                // Only Source is set here, so the log name has to come from the source's
                // registration; the test below on Log catches the case where it stays empty.
                log = new EventLog { Source = source };
            }

            // Also reached when the source is not registered, because log is then still null.
            if (log == null || string.IsNullOrEmpty(log.Log))
            {
                if (EventLogSourceExists(RegistredEventSource))
                {
                    // The caller's source is paired with the custom log, not the shared registered
                    // source.
                    log = new EventLog(LogName) { Source = source };
                }
            }

            if (log == null)
            {
                // Last resort, used when neither the caller's source nor the shared source is
                // found.
                log = new EventLog(DefaultApplicationLogName) { Source = source };
            }

            return log;
        }

        /// <summary>
        /// A SecurityException is reported as a missing source, so a caller without permission
        /// falls through to the Application log instead of failing.
        /// </summary>
        private static bool EventLogSourceExists(string source)
        {
            try
            {
                return EventLog.SourceExists(source);
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
        }

        /// <summary>
        /// When no entry assembly exists, an empty source resolves to "Alrivel.App".
        /// </summary>
        private static string EvaluateSource(string source)
        {
            string sourceLocal = source;

            if (string.IsNullOrEmpty(sourceLocal))
            {
                sourceLocal = DefaultEmptySource;
                var currentAssembly = System.Reflection.Assembly.GetEntryAssembly();

                if (currentAssembly != null)
                {
                    sourceLocal = currentAssembly.GetName().Name;
                }
            }

            return sourceLocal;
        }

        public static bool TryInstall(bool throwOnError)
        {
            return TryInstall((string)null, throwOnError);
        }

        public static bool TryInstall(string source, bool throwOnError)
        {
            try
            {
                source = EvaluateSource(source);

                // When the source is already registered, the call only logs a verbose line and
                // still returns true, so repeated installs are harmless.
                if (!EventLogSourceExists(RegistredEventSource))
                {
                    // The source must be created before the log is opened and written to below.
                    EventLog.CreateEventSource(RegistredEventSource, LogName);
                    EventLog log = new EventLog(LogName) { Source = source };
                    // Lets old entries be overwritten when the log reaches its 2048 KB cap.
                    log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 10);
                    log.MaximumKilobytes = 2048;
                    // The confirmation entry is written under the caller's resolved source, not
                    // the shared one.
                    log.WriteEntry(string.Format("Created event source {0} as {1}.", RegistredEventSource, LogName), EventLogEntryType.Information);

                    TraceLog.Verbose("Created event source {0}.", RegistredEventSource);
                }
                else
                {
                    TraceLog.Verbose("Event source {0} already exist.", RegistredEventSource);
                }

                return true;
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original stack trace; otherwise the exception is handed
                // to TraceLog.IgnoreException and false is returned.
                if (throwOnError)
                    throw;

                TraceLog.IgnoreException(ex);
            }

            return false;
        }

        public static bool TryUninstall(bool throwOnError)
        {
            return TryUninstall((string)null, throwOnError);
        }

        public static bool TryUninstall(string source, bool throwOnError)
        {
            try
            {
                source = EvaluateSource(source);

                // Only the shared source is deleted; a missing one still counts as success.
                if (EventLogSourceExists(RegistredEventSource))
                {
                    EventLog.DeleteEventSource(RegistredEventSource);
                    TraceLog.Verbose("Deleted event source {0}.", RegistredEventSource);
                }
                else
                {
                    TraceLog.Verbose("Event source {0} not found.", RegistredEventSource);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (throwOnError)
                    throw;

                TraceLog.IgnoreException(ex);
            }

            return false;

        }
    }

    /// <summary>
    /// Uses the custom log name both as the log and as the default source, and opens the log with
    /// that name directly.
    /// </summary>
    public class AlrivelAppEventLog : EventLog
    {
        private const string SystemApplicationName = "Application";
        private const string DefaultName = "Alrivel Applications";

        public static EventLog GetInstance()
        {
            return GetInstance(null);
        }

        public static EventLog GetInstance(string source)
        {
            // With no source given, source and log share the name "Alrivel Applications".
            source = string.IsNullOrEmpty(source) ? DefaultName : source;

            try
            {
                EventLog log = new EventLog(DefaultName) { Source = source };

                //Previous framework versions do not throw any exception if the log is not created.
                //They simply adopt a default log file (Application) while the information is lost. 

                if (log.MaximumKilobytes > 0)
                {
                    // Reaching here means the size was read without error and was positive, which
                    // is taken as proof that the named log exists.
                    return log;
                }
            }
            catch
            { }

            // Any exception from the attempt above is swallowed, and the fallback always uses
            // "Application" as both log and source.
            return new EventLog(SystemApplicationName) { Source = SystemApplicationName };
        }

        public static bool TryInstall(bool throwOnError)
        {
            return TryInstall((string)null, throwOnError);
        }

        public static bool TryInstall(string source, bool throwOnError)
        {
            source = string.IsNullOrEmpty(source) ? DefaultName : source;

            try
            {
                //Security issue: System.Diagnostics Permission Set is required to use this code.

                if (!EventLog.SourceExists(source))
                {
                    // The source is created only when missing, and always under the custom log.
                    EventLog.CreateEventSource(source, DefaultName);
                }

                // Unlike the older class, the size and overflow settings are applied and a
                // confirmation entry is written on every successful call, even when the source
                // already existed.
                EventLog log = new EventLog(DefaultName) { Source = source };
                log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 10);
                log.MaximumKilobytes = 2048;
                log.WriteEntry(string.Format("Created event source {0} as {1}.", source, DefaultName), EventLogEntryType.Information);

                return true;
            }
            catch (Exception ex)
            {
                // Logged before the throwOnError check, so the message appears in both modes.
                TraceLog.Verbose("It was not possible to create the new event source {0}. It already exists or was forbidden by security issues.", source);

                if (throwOnError)
                    throw;

                TraceLog.IgnoreException(ex);
            }

            return false;
        }

        public static bool TryUninstall(bool throwOnError)
        {
            return TryUninstall((string)null, throwOnError);
        }

        public static bool TryUninstall(string source, bool throwOnError)
        {
            source = string.IsNullOrEmpty(source) ? DefaultName : source;

            try
            {
                //Security issue: System.Diagnostics Permission Set is required to use this code.

                EventLog.DeleteEventSource(source);
                // There is no existence check, so any failure of DeleteEventSource, including an
                // unregistered source, goes to the catch and gives false or a rethrow.
                TraceLog.Verbose("Deleted event source {0}.", source);
                return true;
            }
            catch (Exception ex)
            {
                TraceLog.Verbose("It was not possible to delete the event source {0}. It does not exists or was forbidden by security issues.", source);

                if (throwOnError)
                    throw;

                TraceLog.IgnoreException(ex);
            }

            return false;
        }
    }
}
