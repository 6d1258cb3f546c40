using System.Diagnostics;
using System.Collections.Generic;
using Alrivel.Menhir.Base;
using System;

namespace Alrivel.Menhir.Log
{
    /// <summary>
    /// Trace Log utility.
    /// Trace Logユーティリティです。
    /// </summary>
    public static class TraceLog
    {
        /// <summary>
        /// Declare enum-TraceCategory.
        /// TraceCategory列挙を宣言します。
        /// </summary>
        public enum TraceCategory
        {
            Information,
            Success,
            Warning,
            Error,
            Verbose,
            Debug,
        }


        /// <summary>
        /// Writes data be appended the specified category string.
        /// 指定したカテゴリ文字列が末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        /// <param name="category">Logging TraceCategory.<br />ログに残すTraceCategory。</param>
        public static void WriteLine(object data, TraceCategory category)
        {
            // The category string is the enum name, for example "Warning". Listeners such as
            // EventLogTraceListener turn it back into a TraceCategory with TranslateCategory.
            Trace.WriteLine(data, category.ToString());
        }

        /// <summary>
        /// Writes data be appended the specified category.
        /// 指定したカテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="category">Logging category.<br />ログに残すカテゴリ。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Category(string category, string format, params object[] args)
        {
            // With no args the text is written unchanged, so braces in a plain message are not
            // read as placeholders: Category("X", "a{0}") writes "a{0}". Passing an explicit null
            // array throws NullReferenceException on args.Length.
            if (args.Length != 0) Trace.WriteLine(string.Format(format, args), category);
            else Trace.WriteLine(format, category);
        }

        /// <summary>
        /// Writes data be appended the specified TraceCategory.
        /// 指定したTraceCategoryが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="category">Logging category.<br />ログに残すTraceカテゴリ。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Category(TraceCategory category, string format, params object[] args)
        {
            // Same rule as the string overload. Formatting happens only when args are given.
            if (args.Length != 0) WriteLine(string.Format(format, args), category);
            else WriteLine(format, category);
        }


        /// <summary>
        /// Writes data be appended "Debug" category.
        /// "Debug"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void Debug(object data)
        {
            Trace.WriteLine(data, TraceCategory.Debug.ToString());
        }

        /// <summary>
        /// Writes data be appended "Debug" category.
        /// "Debug"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Debug(string format, params object[] args)
        {
            // The formatted string goes back through this overload with no args, so it is not
            // formatted twice and braces coming from args survive. The (object) cast selects
            // Debug(object). Without it, the call binds to this params overload again and recurses
            // without end.
            if (args.Length != 0) Debug(string.Format(format, args));
            else Debug((object)format);
        }

        /// <summary>
        /// Writes data be appended "Debug" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Debug"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void DebugIf(bool condition, object data)
        {
            // The condition and data are evaluated by the caller even when false; only the write
            // is skipped.
            if (condition) Debug(data);
        }

        /// <summary>
        /// Writes data be appended "Debug" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Debug"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void DebugIf(bool condition, string format, params object[] args)
        {
            // When the condition is false, string.Format never runs, so a bad format string only
            // throws when the condition is true.
            if (condition) Debug(format, args);
        }

        /// <summary>
        /// Writes data be appended "Verbose" category.
        /// "Verbose"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void Verbose(object data)
        {
            Trace.WriteLine(data, TraceCategory.Verbose.ToString());
        }

        /// <summary>
        /// Writes data be appended "Verbose" category.
        /// "Verbose"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Verbose(string format, params object[] args)
        {
            // The cast to object has the same purpose as in Debug: it avoids calling this overload
            // again.
            if (args.Length != 0) Verbose(string.Format(format, args));
            else Verbose((object)format);
        }

        /// <summary>
        /// Writes data be appended "Verbose" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Verbose"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void VerboseIf(bool condition, object data)
        {
            if (condition) Verbose(data);
        }

        /// <summary>
        /// Writes data be appended "Verbose" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Verbose"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void VerboseIf(bool condition, string format, params object[] args)
        {
            if (condition) Verbose(format, args);
        }

        /// <summary>
        /// Writes data be appended "Success" category.
        /// "Success"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void Success(object data)
        {
            Trace.WriteLine(data, TraceCategory.Success.ToString());
        }

        /// <summary>
        /// Writes data be appended "Success" category.
        /// "Success"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Success(string format, params object[] args)
        {
            // The cast to object has the same purpose as in Debug: it avoids calling this overload
            // again.
            if (args.Length != 0) Success(string.Format(format, args));
            else Success((object)format);
        }

        /// <summary>
        /// Writes data be appended "Success" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Success"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void SuccessIf(bool condition, object data)
        {
            if (condition) Success(data);
        }

        /// <summary>
        /// Writes data be appended "Success" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Success"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void SuccessIf(bool condition, string format, params object[] args)
        {
            if (condition) Success(format, args);
        }


        /// <summary>
        /// Writes data be appended "Information" category.
        /// "Information"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void Information(object data)
        {
            Trace.WriteLine(data, TraceCategory.Information.ToString());
        }

        /// <summary>
        /// Writes data be appended "Information" category.
        /// "Information"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Information(string format, params object[] args)
        {
            // The cast to object has the same purpose as in Debug: it avoids calling this overload
            // again.
            if (args.Length != 0) Information(string.Format(format, args));
            else Information((object)format);
        }

        /// <summary>
        /// Writes data be appended "Information" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Information"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void InformationIf(bool condition, object data)
        {
            if (condition) Information(data);
        }

        /// <summary>
        /// Writes data be appended "Information" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Information"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void InformationIf(bool condition, string format, params object[] args)
        {
            if (condition) Information(format, args);
        }


        /// <summary>
        /// Writes data be appended "Warning" category.
        /// "Warning"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void Warning(object data)
        {
            Trace.WriteLine(data, TraceCategory.Warning.ToString());
        }

        /// <summary>
        /// Writes data be appended "Warning" category.
        /// "Warning"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Warning(string format, params object[] args)
        {
            // The cast to object has the same purpose as in Debug: it avoids calling this overload
            // again.
            if (args.Length != 0) Warning(string.Format(format, args));
            else Warning((object)format);
        }

        /// <summary>
        /// Writes data be appended "Warning" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Warning"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void WarningIf(bool condition, object data)
        {
            if (condition) Warning(data);
        }

        /// <summary>
        /// Writes data be appended "Warning" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Warning"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void WarningIf(bool condition, string format, params object[] args)
        {
            if (condition) Warning(format, args);
        }


        /// <summary>
        /// Writes data be appended "Error" category.
        /// "Error"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void Error(object data)
        {
            Trace.WriteLine(data, TraceCategory.Error.ToString());
        }

        /// <summary>
        /// Writes data be appended "Error" category.
        /// "Error"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void Error(string format, params object[] args)
        {
            // The cast to object has the same purpose as in Debug: it avoids calling this overload
            // again.
            if (args.Length != 0) Error(string.Format(format, args));
            else Error((object)format);
        }

        /// <summary>
        /// Writes data be appended "Error" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Error"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="data">Data.<br />書き込むデータ。</param>
        public static void ErrorIf(bool condition, object data)
        {
            if (condition) Error(data);
        }

        /// <summary>
        /// Writes data be appended "Error" category.
        /// 指定した条件が真(true)の場合のみ、
        /// "Error"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="condition">Confirm conditions.<br />確認する条件。</param>
        /// <param name="format">Log.<br />ログ。</param>
        /// <param name="args">Parameters.<br />ログに残すパラメータ。</param>
        public static void ErrorIf(bool condition, string format, params object[] args)
        {
            if (condition) Error(format, args);
        }


        /// <summary>
        /// Writes Exception be appended "Error" category.
        /// "Error"カテゴリが末尾に付いた例外を書き込みます。
        /// </summary>
        /// <param name="data">Exception.<br />例外。</param>
        public static void Exception(Exception data)
        {
            // Exception.ToString includes the type, message, stack trace and inner exceptions. A
            // null exception throws NullReferenceException.
            Error(data.ToString());
        }

        /// <summary>
        /// Writes Exception be appended "Error" category.
        /// "Error"カテゴリが末尾に付いた例外を書き込みます。
        /// </summary>
        /// <param name="message">Exception log at the time of warning.<br />警告時の例外ログ。</param>
        /// <param name="data">Exception.<br />例外。</param>
        public static void Exception(string message, Exception data)
        {
            // Written as "message: exception text" under Error.
            Error(string.Format("{0}: {1}", message, data.ToString()));
        }


        /// <summary>
        /// Ignoring an exception and Writes data be appended "Warning" category.
        /// Exceptionを無視して、"Warning"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="data">Exception.<br />例外。</param>
        public static void IgnoreException(Exception data)
        {
            // Ignored exceptions go to Warning, not Error, so a listener filtered to Error alone
            // never sees them.
            Warning(string.Format("Ignored Exception: {0}", data.ToString()));
        }

        /// <summary>
        /// Ignoring an exception and Writes data be appended "Warning" category.
        /// Exceptionを無視して、避ける理由を含め、"Warning"カテゴリが末尾に付いたデータを書き込みます。
        /// </summary>
        /// <param name="reason">Reason to avoid.<br />避ける理由。</param>
        /// <param name="data">Exception.<br />例外。</param>
        public static void IgnoreException(string reason, Exception data)
        {
            // Written as "Ignored Exception because reason: exception text".
            Warning(string.Format("Ignored Exception because {0}: {1}", reason, data.ToString()));
        }


        // Utility methods

        /// <summary>
        /// Get an enum value of TraceCategory from the character string.
        /// 文字列からTraceCategory列挙型に変換します。
        /// </summary>
        /// <param name="category">Categorical logging category.<br />カテゴリ化するログのカテゴリ。</param>
        /// <returns>Enum valure of TraceCategory.<br />TraceCategory列挙型の値。</returns>
        public static TraceCategory TranslateCategory(string category)
        {
            TraceCategory result;

            // Any string that fails to parse becomes Debug. Custom categories given to
            // Category(string, ...) are therefore treated as Debug by listeners that translate
            // them.
            if (EnumHelper.TryParse(category, out result))
                return result;
            else
                return TraceCategory.Debug;
        }

        /// <summary>
        /// Get an enum value of TraceCategory from the TraceEventType enum.
        /// TraceEventType列挙を元にTraceCategory列挙型に変換します。
        /// </summary>
        /// <param name="traceType">TraceEventType enum.<br />TraceEventType列挙。</param>
        /// <returns>Enum valure of TraceCategory.<br />TraceCategory列挙型の値。</returns>
        public static TraceCategory TranslateCategory(TraceEventType traceType)
        {
            // Critical is folded into Error. Verbose, Start, Stop, Suspend, Resume and Transfer
            // all become Verbose. Success and Debug never come out of this mapping.
            switch (traceType)
            {
                case TraceEventType.Critical:
                case TraceEventType.Error:
                    return TraceCategory.Error;
                case TraceEventType.Warning:
                    return TraceCategory.Warning;
                case TraceEventType.Information:
                    return TraceCategory.Information;
                default:
                    return TraceCategory.Verbose;
            }
        }


        /// <summary>
        /// Parse the character string separated by commas.
        /// コンマで区切られた文字列を解析してカテゴリリストのリストを返します。
        /// </summary>
        /// <param name="categoryString">Character string formatted with commas.<br />コンマで区切られたフォーマットの文字列。</param>
        /// <returns>List of category list.<br />カテゴリリストのリスト。</returns>
        public static List<TraceCategory> ParseCategories(string categoryString)
        {
            var entries = new List<TraceCategory>();
            // Empty pieces are skipped, so "Error,,Warning" and a trailing comma are accepted.
            // Names match without regard to case, duplicates are kept, and an unknown name throws
            // ArgumentException. A null string throws NullReferenceException.
            foreach (var entry in categoryString.Split(','))
            {
                if (!string.IsNullOrEmpty(entry))
                {
                    // Enum.Parse also accepts numeric text such as "3" and casts it, even when no
                    // member has that value.
                    entries.Add((TraceCategory)Enum.Parse(typeof(TraceCategory), entry, true));
                }
            }
            return entries;
        }

        /// <summary>
        /// Retrieve TraceCategory from the character string.
        /// 文字列からTraceCategoryを取得します。
        /// </summary>
        /// <param name="categoryString">Character string.<br />文字列。</param>
        /// <param name="strict">Strictly evaluate the value of the character string.<br />文字列の値を厳しく評価するかどうか。</param>
        /// <returns>TraceCategory.<br />TraceCategory。</returns>
        public static TraceCategory? ParseCategoryByText(string categoryString, bool strict)
        {
            // Values are tested in declaration order and the first match wins. In strict mode the
            // text must start with the name: "Errors found" gives Error. Otherwise the name may
            // appear anywhere: "Warning: error" gives Warning, because Warning is tested before
            // Error. When nothing matches, the result is null.
            foreach (TraceCategory entry in Enum.GetValues(typeof(TraceCategory)))
            {
                if (strict && categoryString.ToLower().StartsWith(entry.ToString().ToLower()) ||
                    !strict && categoryString.ToLower().Contains(entry.ToString().ToLower()))
                    return entry;
            }
            return null;
        }


        /// <summary>
        /// Put all categories into an array.
        /// 全てのカテゴリを配列に入れて返します。
        /// </summary>
        /// <returns>All categories.<br />全てのカテゴリ。</returns>
        public static TraceCategory[] GetAllCategories()
        {
            // Listed from Error down to Debug, not in declaration order; callers that rely on the
            // order get this one.
            return new TraceCategory[]
            {
                TraceCategory.Error,
                TraceCategory.Warning,
                TraceCategory.Information,
                TraceCategory.Success,
                TraceCategory.Verbose,
                TraceCategory.Debug
            };
        }
    }
}
