/*
 * Models the entries of a Java .properties file as a small hierarchy: comment lines keep their
 * text without the leading marker, and key/value lines keep a KeyValuePair. JavaPropertyReader
 * decides for each line which kind to create, and JavaPropertyWriter writes them back.
 */
using System;
using System.Collections.Generic;

namespace Alrivel.Grasshopper
{
    public abstract class JavaPropertyBase
    {
        protected JavaPropertyBase()
        { }
    }

    public class JavaPropertyComment : JavaPropertyBase
    {
        /// <summary>
        /// A line counts as a comment when it starts with ! or with two backslashes; the patterns
        /// are tried in this order, and the writer reuses the first one.
        /// </summary>
        public static readonly string[] CommentPattern = new string[] { "!", "\\\\" };

        public JavaPropertyComment()
            : this(String.Empty)
        { }

        public JavaPropertyComment(String value)
        {
            Value = CropPatternIfNeeded(value);
        }

        public string Value { get; set; }

        /// <summary>
        /// Strips only the matched marker, so "!note" gives "note"; null, empty and non-comment
        /// text come back unchanged. Setting Value directly skips this cropping.
        /// </summary>
        public static string CropPatternIfNeeded(String value)
	    {
            int patternLength;

            if (!String.IsNullOrEmpty(value) && IsComment(value, out patternLength))
	        {
                return value.Substring(patternLength);
	        }
	        
            return value;
	    }

        public static bool IsComment(String value)
        {
            int patternLength;
            return IsComment(value, out patternLength);
        }

        public static bool IsComment(String value, out int patternLength)
        {
            patternLength = -1;

            if (!String.IsNullOrEmpty(value))
	        {
                foreach (var pattern in CommentPattern)
	            {
                    if (value.StartsWith(pattern))
	                {
                        patternLength = pattern.Length;
                        return true;
	                }
	            }
	        }

            return false;
        }
    }

    public class JavaPropertyValue : JavaPropertyBase
    {
        public const string Separator = "=";

        public JavaPropertyValue()
            : this(String.Empty, String.Empty)
        { }

        public JavaPropertyValue(KeyValuePair<string, string> pair)
            : this(pair.Key, pair.Value)
        { }

        public JavaPropertyValue(String key, String value)
        {
            Pair = new KeyValuePair<string, string>(key, value);
        }

        public KeyValuePair<String, String> Pair { get; set; }
    }
}
