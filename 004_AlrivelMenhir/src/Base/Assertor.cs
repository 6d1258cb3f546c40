/*
 * Static guard helpers that check arguments, properties and files, throwing a matching exception
 * when a check fails and returning normally otherwise.
 */
using System;
using System.IO;

namespace Alrivel.Menhir.Base
{
    public static class Assertor
    {
        public static void CheckArgumentNull(string name, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name, $"Argument '{name}' must not be null");
            }
        }

        public static void CheckArgumentEmpty(string name, string value)
        {
            // Both null and empty strings throw ArgumentNullException here, not ArgumentException.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException(name, $"Argument '{name}' must not be null or empty");
            }
        }

        /// <summary>
        /// Null is rejected first with ArgumentNullException. Each bound is inclusive and is
        /// skipped when null. Example: minLength 3 accepts "abc" and rejects "ab".
        /// </summary>
        public static void CheckArgumentLength(string name, string value, int? minLength, int? maxLength)
        {
            CheckArgumentNull(name, value);
            if (minLength.HasValue && value.Length < minLength)
            {
                throw new ArgumentException($"Argument '{name}' must not be smaller than {minLength}", name);
            }
            if (maxLength.HasValue && value.Length > maxLength)
            {
                throw new ArgumentException($"Argument '{name}' must not be greater than {maxLength}", name);
            }
        }

        public static void CheckPropertyNull(string name, object value)
        {
            if (value == null)
            {
                // A failed check raises NullReferenceException, unlike the argument checks.
                throw new NullReferenceException($"Property '{name}' must not be null");
            }
        }

        public static void CheckFileExists(string file)
        {
            if (!File.Exists(file))
            {
                throw new FileNotFoundException($"File '{file}' does not exist.");
            }
        }
    }
}
