using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Alrivel.Menhir.Utils
{
    /// <summary>
    /// The flags of a command line, each written as -flag or -flag:value. Names are matched
    /// without regard to case; arguments that do not start with '-' are ignored.
    /// </summary>
    public class CommandLineParameter
    {
        private const char FlagPrefix = '-';
        private const char ValueSeparator = ':';

        private readonly List<string> _flags = new List<string>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Parses the arguments of the running program (without the program itself).
        /// </summary>
        public CommandLineParameter()
            : this(Environment.GetCommandLineArgs().Skip(1).ToArray())
        {
        }

        public CommandLineParameter(string[] args)
        {
            foreach (var arg in args)
            {
                if (string.IsNullOrEmpty(arg) || arg[0] != FlagPrefix)
                    continue;

                int index = arg.IndexOf(ValueSeparator);
                if (index < 0)
                    SetFlagValue(arg.Substring(1), null);
                else
                    SetFlagValue(arg.Substring(1, index - 1), arg.Substring(index + 1));
            }
        }

        public int Count
        {
            get { return _flags.Count; }
        }

        public bool HasFlag(string flag)
        {
            return _values.ContainsKey(flag);
        }

        /// <summary>
        /// True when the flag is given with a value that is not empty.
        /// </summary>
        public bool HasFlagValue(string flag)
        {
            return !string.IsNullOrEmpty(GetFlagValue(flag));
        }

        /// <summary>
        /// The value as written, null when the flag or its value is missing.
        /// </summary>
        public string GetFlagValue(string flag)
        {
            string value;
            return _values.TryGetValue(flag, out value) ? value : null;
        }

        /// <summary>
        /// The value; a mandatory flag without value throws, and decode reverses EncodeValue.
        /// </summary>
        public string GetFlagValue(string flag, bool mandatory, bool decode)
        {
            var value = GetFlagValue(flag);
            if (value == null)
            {
                if (mandatory)
                    throw new ArgumentException(string.Format("The command line has no value for the flag '{0}'.", flag), "flag");
                return null;
            }

            return decode ? DecodeValue(value) : value;
        }

        /// <summary>
        /// The value converted to T in the invariant culture.
        /// </summary>
        public T GetFlagValue<T>(string flag)
        {
            return (T)Convert.ChangeType(GetFlagValue(flag), typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds the flag or replaces its value; null gives a flag without value.
        /// </summary>
        public void SetFlagValue(string flag, string value)
        {
            if (!_values.ContainsKey(flag))
                _flags.Add(flag);
            _values[flag] = value;
        }

        public override string ToString()
        {
            return ToString(new string[0]);
        }

        /// <summary>
        /// The flags as a command line again, in their order, leaving out the excluded ones.
        /// Values with blanks are quoted.
        /// </summary>
        public string ToString(params string[] excludedFlags)
        {
            var parts = new List<string>();
            foreach (var flag in _flags)
            {
                if (excludedFlags.Contains(flag, StringComparer.OrdinalIgnoreCase))
                    continue;

                var value = _values[flag];
                if (value == null)
                    parts.Add(FlagPrefix + flag);
                else if (value.Contains(" "))
                    parts.Add(string.Format("{0}{1}{2}\"{3}\"", FlagPrefix, flag, ValueSeparator, value));
                else
                    parts.Add(string.Format("{0}{1}{2}{3}", FlagPrefix, flag, ValueSeparator, value));
            }
            return string.Join(" ", parts);
        }

        /// <summary>
        /// Escapes a value (e.g. a path with blanks) so that it stays one argument without quotes.
        /// </summary>
        public static string EncodeValue(string value)
        {
            return Uri.EscapeDataString(value);
        }

        private static string DecodeValue(string value)
        {
            return Uri.UnescapeDataString(value);
        }
    }
}
