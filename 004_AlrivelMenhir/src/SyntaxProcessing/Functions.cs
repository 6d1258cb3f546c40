/*
 * Supplies the built-in functions of an expression language, one public static method per
 * function, each taking the call's arguments (ExpressionParameter) and the ExpressionEvaluator
 * that resolves them. Each method first checks the argument count, throwing FunctionException on a
 * mismatch, then evaluates only the arguments it reads and returns a typed result. The functions
 * cover logic and comparison, list handling, strings, dates, conversions and type tests,
 * arithmetic, regex and Patternex extraction, text detectors, and Swiss payment and IBAN formats.
 * ForEach and Where share state with the evaluator: while evaluating their first argument for each
 * list item, they bind that item to the scope variable "_e". The mode and format names below are
 * shared by several functions and are matched with StringHelper.IsSame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Finance;
using Alrivel.Menhir.Formats;
using Alrivel.Menhir.Maths;
using Alrivel.Menhir.Net;
using Alrivel.Menhir.Security;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.SyntaxProcessing
{
    /// <summary>
    /// Holds no state besides constants, so every result depends only on the arguments, the
    /// evaluator's scopes and the clock or random source some functions read.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Separates the keywords passed to DetectAmount as one string, e.g. "Total|Sum" becomes
        /// ["Total","Sum"]; empty pieces are dropped there.
        /// </summary>
        private const char DefaultValueDelimiter = '|';

        /// <summary>
        /// Mode names: "all", "first" and "last" serve RegEx, PatternEx and DetectAmount, with
        /// Element also taking "first" and "last"; "eval" and "join" apply only to RegEx and
        /// PatternEx.
        /// </summary>
        private const string EvalMode = "eval";
        private const string JoinMode = "join";
        /// <summary>
        /// Format names for CanParse, Parse and IsValid. "spc" is handled only by CanParse and
        /// Parse, "esrref" only by IsValid, while "esr" and "iban" are handled by all three.
        /// </summary>
        private const string ParseFormatSpc = "spc";
        private const string ParseFormatEsr = "esr";
        private const string ParseFormatEsrRef = "esrref";
        private const string ParseFormatIban = "iban";
        private const string AllMode = "all";
        private const string FirstMode = "first";
        private const string LastMode = "last";
        // ReSharper disable UnusedMember.Global
        public static Guid GuidFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            // Takes no arguments; each evaluation returns a new GUID, so two Guid() calls in one
            // expression give different values.
            if (parameters.Count > 0)
                throw new FunctionException("Parameter mismatch on function: Guid()");
            return Guid.NewGuid();
        }

        public static int RandomNumberFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: RandomNumber(int, int)");
            // Both bounds go to Random.Next, whose lower bound is inclusive and upper bound
            // exclusive: RandomNumber(1, 6) yields 1 to 5, and from greater than to makes Next
            // throw ArgumentOutOfRangeException.
            var from = parameters.EvaluateByIndex<int>(0, evaluator);
            var to = parameters.EvaluateByIndex<int>(1, evaluator);
            var random = new Random();
            return random.Next(from, to);
        }
        
        /// <summary>
        /// The result type depends on the algorithm, which is why it is object: "int" gives the
        /// evaluated value's own GetHashCode, while the fnv1a, md5 and sha1 variants hash the
        /// value's Convert.ToString text.
        /// </summary>
        public static object HashFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Hash(algorithm, any)");
            var algorithm = parameters.EvaluateByIndex<string>(0, evaluator);
            var input = parameters.EvaluateByIndex(1, evaluator);

            // Algorithm names are matched with InvariantCultureIgnoreCase, so "MD5" and "md5" pick
            // the same branch; any other name reaches the throw at the end.
            if (string.Equals(algorithm, "int", StringComparison.InvariantCultureIgnoreCase))
                return input.GetHashCode();
            if (string.Equals(algorithm, "fnv1a32", StringComparison.InvariantCultureIgnoreCase))
                return HashCodeGenerator.GetFNV1aHashCode32(Convert.ToString(input));
            if (string.Equals(algorithm, "fnv1a64", StringComparison.InvariantCultureIgnoreCase))
                return HashCodeGenerator.GetFNV1aHashCode64(Convert.ToString(input));
            if (string.Equals(algorithm, "md5", StringComparison.InvariantCultureIgnoreCase))
                return Hasher.Md5.Calculate(Convert.ToString(input)).Replace("-", string.Empty);
            if (string.Equals(algorithm, "sha1", StringComparison.InvariantCultureIgnoreCase))
                return Hasher.Sha1.Calculate(Convert.ToString(input)).Replace("-", string.Empty);
            
            throw new FunctionException($"Function HashFunctions algorithm '{algorithm}' is unknown.");
        }

        public static int CountFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Count(list)");
            // Counts every item the argument enumeration produces; an empty list gives 0.
            return parameters.Enumerate(
                evaluator).Count();
        }

        public static bool AnyFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Any(list)");
            // Any stops at the first item, so only as much of the enumeration runs as needed to
            // find one.
            return parameters.Enumerate(
                evaluator).Any();
        }
        
        public static IEnumerable<object> SkipFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Skip(count, list)");
            // The count comes from argument 0 and the list from argument 1. LINQ Skip with a count
            // of zero or less returns the whole list, and a count beyond its length gives an empty
            // sequence.
            var count = parameters.EvaluateByIndex<int>(0, evaluator);
            return parameters.Enumerate(
                evaluator, 1, 1).Skip(count);
        }
        
        public static IEnumerable<object> TakeFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Take(count, list)");
            // LINQ Take with a count of zero or less yields nothing, and a count larger than the
            // list returns all items.
            var count = parameters.EvaluateByIndex<int>(0, evaluator);
            return parameters.Enumerate(
                evaluator, 1, 1).Take(count);
        }

        public static object ElementFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Element(mode, list)");
            // The mode is required, so a null or empty first argument throws before the list is
            // touched.
            var mode = parameters.EvaluateByIndex<string>(0, evaluator);
            if (string.IsNullOrEmpty(mode))
                throw new FunctionException("Parameter 1 of function Element must be set.");
            // Each branch enumerates the list once. On an empty list, first and last give null,
            // and min and max on these object items also give null. Min and max compare items with
            // the default comparer, so the items must be mutually comparable.
            var list = parameters.Enumerate(evaluator, 1);
            if (StringHelper.IsSame(mode, FirstMode))
                return list.FirstOrDefault();
            if (StringHelper.IsSame(mode, LastMode))
                return list.LastOrDefault();
            if (StringHelper.IsSame(mode, "min"))
                return list.Min();
            if (StringHelper.IsSame(mode, "max"))
                return list.Max();

            throw new FunctionException("Function Element parameter Mode='" + mode + "' is unknown.");
        }

        //No support for lambda expressions!
        public static IEnumerable<object> ForEachFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (parameters.Count != 2)
            {
                // The arity check sits inside an iterator method, so it and everything below run
                // only when the returned sequence is first enumerated, not when ForEach is called.
                throw new FunctionException("Parameter mismatch on function: ForEach(func, list)");
            }

            // The first argument's expression is kept unevaluated and re-evaluated once per item,
            // so it must refer to the current item through the "_e" scope variable.
            var exprToEvaluate = parameters[0][0];
            // The list comes from argument 1 onward; items are produced lazily as the caller
            // enumerates.
            var lIterable = parameters.Enumerate(evaluator, 1);

            foreach (var item in lIterable)
            {
                //Replace variable by the object that can be evaluated.
                evaluator.ScopeManager.Scopes["_e"] = item;
                // Evaluation happens between setting and removing "_e", so the expression sees the
                // current item. The indexer assignment overwrites any "_e" already present in the
                // scopes.
                var evaluatedValue = exprToEvaluate.Evaluate(evaluator);
                evaluator.ScopeManager.Scopes.Remove("_e");

                // Yields the evaluated value, not the item, so ForEach maps a list; e.g. a list
                // 1,2,3 with an expression doubling "_e" yields 2,4,6.
                yield return evaluatedValue;
            }
        }

        //No support for lambda expressions!
        public static IEnumerable<object> WhereFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (parameters.Count != 2)
            {
                // As with ForEach, this iterator defers the arity check and all evaluation until
                // the result is enumerated.
                throw new FunctionException("Parameter mismatch on function: Where(bool-func, list)");
            }

            // The predicate expression is taken unevaluated from argument 0 and evaluated once per
            // item with the item bound to "_e".
            var exprToEvaluate = parameters[0][0];
            var lIterable = parameters.Enumerate(evaluator, 1);

            foreach (var item in lIterable)
            {
                //Replace variable by the object that can be evaluated.
                evaluator.ScopeManager.Scopes["_e"] = item;
                var evaluatedValue = exprToEvaluate.Evaluate(evaluator);
                evaluator.ScopeManager.Scopes.Remove("_e");

                // Yields the original item, not the evaluated value, whenever
                // TryChangeType<bool>() on that value yields true; any other result drops the
                // item.
                if (evaluatedValue.TryChangeType<bool>())
                    yield return item;
            }
        }

        public static bool HasEqItemFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: HasEqItem(list, property, compareValue)");
            // Argument 0 is evaluated directly and type-tested as a non-generic IEnumerable. A
            // string therefore also passes, and with an empty property its characters are compared
            // one by one.
            if (!(parameters[0][0].Evaluate(evaluator) is IEnumerable enumerable))
                throw new FunctionException("Parameter 1 of function HasEqItem must be an IEnumerable.");
            var property = parameters.EvaluateByIndex<string>(1, evaluator);
            var compareValue = parameters.EvaluateByIndex<string>(2, evaluator);

            var enumerator = enumerable.GetEnumerator();
            // Looked up once from the first non-null item and reused for every later item, so the
            // list is expected to hold items of one type.
            PropertyInfo propertyInfo = null;

            while (enumerator.MoveNext())
            {
                // Null items are skipped, so they can never match, not even an empty compare
                // value.
                if (enumerator.Current == null)
                    continue;
                // With no property name, each item's ToString() is compared to the compare value,
                // ignoring case under the current culture.
                if (string.IsNullOrEmpty(property))
                {
                    if (string.Equals(enumerator.Current.ToString(), compareValue, StringComparison.CurrentCultureIgnoreCase))
                        return true;
                    continue;
                }

                if (propertyInfo == null)
                {
                    // GetProperty(string) matches the name case-sensitively among public
                    // properties. A missing name throws with the list of usable names rather than
                    // returning false.
                    propertyInfo = enumerator.Current.GetType().GetProperty(property);
                    if (propertyInfo == null)
                        throw new FunctionException($"Property '{property}' of the enumeration does not exist. Use one of the following: {GetPublicReadablePropertyNames(enumerator.Current)}");
                    // Requires a getter and a property type with PropertyType.IsPublic set; the
                    // message lists the names that pass the same filter.
                    if (!propertyInfo.CanRead || !propertyInfo.PropertyType.IsPublic)
                        throw new FunctionException($"Property '{property}' of the enumeration can not be read or is not public. Use one of the following: {GetPublicReadablePropertyNames(enumerator.Current)}");
                }
                var propertyValue = propertyInfo.GetValue(enumerator.Current, null);
                // Null property values are skipped. Otherwise the value's text is compared without
                // case, e.g. a property value "ab" matches compare value "AB", and the first match
                // ends the scan with true.
                if (propertyValue != null && string.Equals(propertyValue.ToString(), compareValue, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;   
        }

        /// <summary>
        /// Applies the same CanRead and PropertyType.IsPublic filter as HasEqItem's check, so every
        /// name it suggests would pass that check. The names are comma-separated.
        /// </summary>
        private static string GetPublicReadablePropertyNames(object value)
        {
            return string.Join(", ", value.GetType().GetProperties()
                .Where(x => x.CanRead && x.PropertyType.IsPublic)
                .Select(x => x.Name)
                .ToArray());
        }

        public static object IfElseFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: IfElse(bool, true-part, false-part)");
            // Both branches are evaluated before the test picks one, so any error or side effect
            // of the unused branch still happens.
            var test = parameters.EvaluateByIndex<bool>(0, evaluator);
            var trueValue = parameters.EvaluateByIndex(1, evaluator);
            var falseValue = parameters.EvaluateByIndex(2, evaluator);
            return test ? trueValue : falseValue;
        }

        /// <summary>
        /// Arguments after the needle are read as compare/result pairs. Example:
        /// IfMatch("b","a",1,"b",2,"#else",3) compares "a" at index 1, then "b" at index 3, which
        /// matches, and returns argument 4, the value 2.
        /// </summary>
        public static object IfMatchFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 2)
                throw new FunctionException("Parameter mismatch on function: IfMatch(needle, compare, result, ..., #else, result)");
            var needle = parameters.EvaluateByIndex<string>(0, evaluator);
            // The loop index moves twice per pair, once by the ++i below and once by the for step.
            // A compare value is evaluated only when reached, and a result only when chosen.
            for (var i = 1; i < parameters.Count; i++)
            {
                var compare = parameters.EvaluateByIndex<string>(i, evaluator);
                if (++i >= parameters.Count)
                    break; //If even parameter is missing, then no result to return.
                // "#else" matches any needle, so it only works as the last pair; pairs after it
                // are never reached.
                if (StringHelper.IsSame(needle, compare) || StringHelper.IsSame(compare, "#else"))
                    return parameters.EvaluateByIndex(i, evaluator);
            }
            // Reached when no pair matched or a trailing compare had no result.
            return null;
        }

        public static object IfPropFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: IfProp(any, property)");
            var value = parameters.EvaluateByIndex(0, evaluator);
            var property = parameters.EvaluateByIndex<string>(1, evaluator);
            // A null value or an empty property name gives null instead of an error.
            if (value == null || string.IsNullOrEmpty(property))
                return null;
            // The lookup ignores case and takes only public instance properties; a missing
            // property yields null through the null-conditional, unlike HasEqItem, which throws.
            var propertyInfo = value.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return propertyInfo?.GetValue(value);
        }

        public static bool AndFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 2)
                throw new FunctionException("Parameter mismatch on function: And(bool, bool, ...)");
            // Arguments are evaluated left to right and the first false returns at once. Later
            // arguments are not evaluated, so And(true, false, "x") returns false without the type
            // error.
            foreach (var argument in parameters)
            {
                // TryChangeToNullable<bool> yields null when the value can't be read as a bool;
                // that null is what triggers the type error.
                var check = argument[0].Evaluate(evaluator).TryChangeToNullable<bool>();
                if (check == null)
                    throw new FunctionException("Function And must contain all parameters type of bool.");
                if(check.Value == false)
                    return false;
            }
            return true;
        }

        public static bool OrFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 2)
                throw new FunctionException("Parameter mismatch on function: Or(bool, bool, ...)");
            // Mirrors And: the first true returns at once, and later arguments, including non-bool
            // ones, are never evaluated.
            foreach (var argument in parameters)
            {
                var check = argument[0].Evaluate(evaluator).TryChangeToNullable<bool>();
                if (check == null)
                    throw new FunctionException("Function Or must contain all parameters type of bool.");
                if (check.Value)
                    return true;
            }
            return false;
        }

        public static bool NotFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Not(bool)");
            // Only the first expression of the single argument is evaluated, and a value that
            // doesn't convert to bool throws.
            var check = parameters[0][0].Evaluate(evaluator).TryChangeToNullable<bool>();
            if (check == null)
                throw new FunctionException("Function Not must contain 1 parameters type of bool.");
            return !check.Value;
        }

        public static bool EqFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Eq(string, string)");
            var parameter1 = parameters.EvaluateByIndex<string>(0, evaluator);
            var parameter2 = parameters.EvaluateByIndex<string>(1, evaluator);
            // String comparison comes first, with a numeric fallback through IsEqAsNumber. For
            // example "1.0" and "1" differ as strings, but both parse to 1 and compare equal.
            var result = StringHelper.IsSame(parameter1, parameter2);
            if (!result)
                result = IsEqAsNumber(parameter1, parameter2);
            return result;
        }

        public static bool EqAnyFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 2)
                throw new FunctionException("Parameter mismatch on function: EqAny(string, string, ...)");
            // Unlike And and Or, every argument is evaluated up front into an array; element 0 is
            // the value compared against all the others.
            var nparameters = parameters.Evaluate(evaluator).ToArray();
            var parameter1 = Convert.ToString(nparameters[0]);
            for (int i = 1; i < nparameters.Length; i++)
            {
                var parameter2 = Convert.ToString(nparameters[i]);
                var isEq = StringHelper.IsSame(parameter1, parameter2);
                if (!isEq)
                    isEq = IsEqAsNumber(parameter1, parameter2);
                // Returns on the first equal value, e.g. EqAny(2, "1", "2.0") is true at index 2.
                if(isEq)
                    return true;
            }
            return false;
        }

        public static bool NeqFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Neq(string, string)");
            // Delegates to EqFunction, so Neq uses the same string-then-number rule; the count
            // check is repeated so errors name Neq.
            return !EqFunction(parameters, evaluator);
        }

        public static bool NeqAnyFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 2)
                throw new FunctionException("Parameter mismatch on function: NeqAny(string, string, ...)");
            // All arguments are evaluated first, as in EqAny.
            var nparameters = parameters.Evaluate(evaluator).ToArray();
            var parameter1 = Convert.ToString(nparameters[0]);
            for (int i = 1; i < nparameters.Length; i++)
            {
                var parameter2 = Convert.ToString(nparameters[i]);
                var isEq = StringHelper.IsSame(parameter1, parameter2);
                if (!isEq)
                    isEq = IsEqAsNumber(parameter1, parameter2);
                // Any equal value makes the result false, e.g. NeqAny(1, "3", "1.0") is false
                // because "1.0" equals 1 as a number.
                if (isEq)
                    return false;
            }
            return true;
        }

        public static bool LtFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Lt(number, number)");
            // Both sides are converted to double, so integers and decimals compare together, and
            // any comparison involving NaN is false.
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            return number1 < number2;
        }

        public static bool LteFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Lte(number, number)");
            // Same double conversion as Lt; equal values make Lte true.
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            return number1 <= number2;
        }

        public static bool GtFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Gt(number, number)");
            // Same double conversion as Lt, with the operands in the same order.
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            return number1 > number2;
        }

        public static bool GteFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Gte(number, number)");
            // Same double conversion as Lt; equal values make Gte true.
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            return number1 >= number2;
        }

        public static bool CanParseFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: CanParse(format, string)");
            var format = parameters.EvaluateByIndex<string>(0, evaluator);
            var valueToParse = parameters.EvaluateByIndex<string>(1, evaluator);
            // An unknown format returns false here, while Parse throws for the same format.
            if (StringHelper.IsSame(format, ParseFormatSpc))
                return SwissQrInvoice.CanParse(valueToParse);
            // For "esr", success means TryParse returned an object rather than null.
            if (StringHelper.IsSame(format, ParseFormatEsr))
                return SwissReferenceNumberPayInSlip.TryParse(valueToParse) != null;
            if (StringHelper.IsSame(format, ParseFormatIban))
                return Iban.CanParse(valueToParse);
            return false;
        }

        public static object ParseFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Parse(format, string)");
            var format = parameters.EvaluateByIndex<string>(0, evaluator);
            var valueToParse = parameters.EvaluateByIndex<string>(1, evaluator);
            // Returns what each TryParse returns, so a failed parse comes back as that method's
            // failure value (null for "esr", as CanParse relies on) instead of an exception.
            if (StringHelper.IsSame(format, ParseFormatSpc))
                return SwissQrInvoice.TryParse(valueToParse);
            if (StringHelper.IsSame(format, ParseFormatEsr))
                return SwissReferenceNumberPayInSlip.TryParse(valueToParse);
            if (StringHelper.IsSame(format, ParseFormatIban))
                return Iban.TryParse(valueToParse);
            
            throw new FunctionException("Function Parse parameter 1: Format '" + format + "' is unknown.");
        }

        public static object RegexFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            // Two or three arguments; without a mode, "all" is used.
            if (parameters.Count != 2 && parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: RegEx(string, pattern, [optional]mode)");
            var value = parameters.EvaluateByIndex<string>(0, evaluator);
            var pattern = parameters.EvaluateByIndex<string>(1, evaluator);
            var mode = AllMode;
            if (parameters.Count == 3)
                mode = parameters.EvaluateByIndex<string>(2, evaluator);

            // "all" lists the value of every group of every match. Example: "a1b2" with pattern
            // "([a-z])(\d)" gives a1, a, 1, b2, b, 2, because group 0 is the whole match.
            if (StringHelper.IsSame(mode, AllMode))
                return GetRegexGroupMatchValues(value, pattern).ToList();
            // "first" is group 0 of the first match ("a1" in the example above) and "last" is the
            // final group of the last match ("2"). When nothing matches, both give an empty
            // string, not null.
            if (StringHelper.IsSame(mode, FirstMode))
                return GetRegexGroupMatchValues(value, pattern).FirstOrDefault() ?? String.Empty;
            if (StringHelper.IsSame(mode, LastMode))
                return GetRegexGroupMatchValues(value, pattern).LastOrDefault() ?? String.Empty;
            // "eval" returns a bool, so the result type of RegEx depends on the mode.
            if (StringHelper.IsSame(mode, EvalMode))
                return Regex.IsMatch(value, pattern);
            if (StringHelper.IsSame(mode, JoinMode))
            {
                var sb = new StringBuilder();
                // "join" concatenates only whole-match values, so the example gives "a1b2"; no
                // separator is inserted.
                foreach (Match item in Regex.Matches(value, pattern))
                {
                    sb.Append(item.Value);
                }
                return sb.ToString();
            }
            throw new FunctionException("Function Regex parameter Mode='" + mode + "' is unknown.");
        }

        /// <summary>
        /// A lazy iterator over the matches in order and, within each match, its groups, starting
        /// with group 0.
        /// </summary>
        private static IEnumerable<string> GetRegexGroupMatchValues(string value, string pattern)
        {
            var matches = Regex.Matches(value, pattern);
            for (var matchIndex = 0; matchIndex < matches.Count; matchIndex++)
            {
                var groups = matches[matchIndex].Groups;
                for (var groupIndex = 0; groupIndex < groups.Count; groupIndex++)
                {
                    yield return groups[groupIndex].Value;
                }
            }
        }

        public static object PatternexFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            // Same argument shape and modes as RegEx, but the pattern goes to Patternex and only
            // each match's Value is used, with no groups.
            if (parameters.Count != 2 && parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: PatternEx(string, pattern, [optional]mode)");
            var value = parameters.EvaluateByIndex<string>(0, evaluator);
            var pattern = parameters.EvaluateByIndex<string>(1, evaluator);
            var mode = AllMode;
            if (parameters.Count == 3)
                mode = parameters.EvaluateByIndex<string>(2, evaluator);

            if (StringHelper.IsSame(mode, AllMode))
                return Patternex.Matches(value, pattern).Select(x => x.Value).ToList();
            // With no match, FirstOrDefault gives null, and the null-conditional and ?? turn that
            // into an empty string, as in RegEx.
            if (StringHelper.IsSame(mode, FirstMode))
                return Patternex.Matches(value, pattern).FirstOrDefault()?.Value ?? string.Empty;
            if (StringHelper.IsSame(mode, LastMode))
                return Patternex.Matches(value, pattern).LastOrDefault()?.Value ?? string.Empty;
            if (StringHelper.IsSame(mode, EvalMode))
                return Patternex.IsMatch(value, pattern);
            if (StringHelper.IsSame(mode, JoinMode))
            {
                var sb = new StringBuilder();
                foreach (var item in Patternex.Matches(value, pattern))
                {
                    sb.Append(item.Value);
                }
                return sb.ToString();
            }
            throw new FunctionException("Function Patternex parameter Mode='" + mode + "' is unknown.");
        }

        public static object DetectNumberFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            // Extra arguments beyond three aren't rejected, but the maximum length is read only
            // when exactly three arguments are given.
            if (parameters.Count < 1)
                throw new FunctionException("Parameter mismatch on function: DetectNumber(text, [optional]minLength, [optional]maxLength)");
            var text = parameters.EvaluateByIndex<string>(0, evaluator);
            // A null or empty text gives null, not an empty list; callers can test the result with
            // IsNull.
            if (string.IsNullOrEmpty(text))
                return null;
            // Defaults: a minimum of 1 and a maximum of 30, both passed to the detector as ushort.
            ushort minLength = 1;
            if (parameters.Count >= 2)
                minLength = parameters.EvaluateByIndex<ushort>(1, evaluator);
            ushort maxLength = 30;
            if (parameters.Count == 3)
                maxLength = parameters.EvaluateByIndex<ushort>(2, evaluator);

            var numberDetector = new NumberDetector();
            // The detector's results are materialised into a list, so the caller gets a fixed
            // collection rather than a lazy sequence.
            return numberDetector.Detect(text, minLength, maxLength).ToList();
        }

        public static object DetectDateFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: DetectDate(text)");
            var text = parameters.EvaluateByIndex<string>(0, evaluator);
            if (string.IsNullOrEmpty(text))
                return null;
            // A new detector per call; its results are returned as a list, with null for empty
            // text as in DetectNumber.
            var dateDetector = new DateDetector();
            return dateDetector.Detect(text).ToList();
        }

        public static object DetectEmailFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: DetectEmail(text)");
            var text = parameters.EvaluateByIndex<string>(0, evaluator);
            if (string.IsNullOrEmpty(text))
                return null;
            // Only each detected item's Address is returned, giving a list of address strings.
            return EmailDetector.Detect(text).Select(x => x.Address).ToList();
        }

        public static object DetectCompanyIdFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: DetectNumber(text)");
            var text = parameters.EvaluateByIndex<string>(0, evaluator);
            if (string.IsNullOrEmpty(text))
                return null;
            // Only the Text of each detected identification is returned.
            return CompanyIdentification.Detect(text).Select(x => x.Text).ToList();
        }

        public static object DetectIbanFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: DetectIban(text)");
            var text = parameters.EvaluateByIndex<string>(0, evaluator);
            if (string.IsNullOrEmpty(text))
                return null;
            // Each detected IBAN is returned as its ToFormatted() string.
            return Iban.Detect(text).Select(x => x.ToFormatted()).ToList();
        }

        public static object DetectAccountFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: DetectAccount(text)");
            var text = parameters.EvaluateByIndex<string>(0, evaluator);
            if (string.IsNullOrEmpty(text))
                return null;
            // Returns the Formatted text of each account number found; the second argument to
            // Detect is fixed at true.
            return SwissAccountNumber.Detect(text, true).Select(x => x.Formatted).ToList();
        }

        public static object DetectAmountFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            // Empty text, keywords or mode give null before any detection runs.
            if (parameters.Count < 3)
                throw new FunctionException("Parameter mismatch on function: DetectAmount(text, keywords, mode, [optional]minLength, [optional]maxLength)");
            var text = parameters.EvaluateByIndex<string>(0, evaluator);
            var keywords = parameters.EvaluateByIndex<string>(1, evaluator);
            var mode = parameters.EvaluateByIndex<string>(2, evaluator);
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(keywords) || string.IsNullOrEmpty(mode))
                return null;
            // Empty pieces are dropped, e.g. "Total||Sum" gives two keywords, so a string of only
            // delimiters leaves none and returns null below.
            var keywordsList = keywords.Split(new[] {DefaultValueDelimiter}, StringSplitOptions.RemoveEmptyEntries);

            if (keywordsList.Length == 0)
                return null;
            // Same defaults as DetectNumber; the maximum is read only when exactly five arguments
            // are given.
            ushort minLength = 1;
            if (parameters.Count >= 4)
                minLength = parameters.EvaluateByIndex<ushort>(3, evaluator);
            ushort maxLength = 30;
            if (parameters.Count == 5)
                maxLength = parameters.EvaluateByIndex<ushort>(4, evaluator);

            var amountDetector = new AmountDetector();
            var result = amountDetector.Detect(text, keywordsList, minLength, maxLength);

            // The mode is checked only after Detect has run, so an unknown mode still runs the
            // detector before throwing. "first" and "last" return null when nothing was found.
            if (StringHelper.IsSame(mode, AllMode))
                return result.ToList();
            if (StringHelper.IsSame(mode, FirstMode))
                return result.Cast<object>().FirstOrDefault();
            if (StringHelper.IsSame(mode, LastMode))
                return result.Cast<object>().LastOrDefault();

            throw new FunctionException("Function DetectAmount parameter Mode='" + mode + "' is unknown.");
        }

        public static DateTime TodayFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count > 1)
                throw new FunctionException("Parameter mismatch on function: Today([optional]daysToAdd)");
            // Days are a double, so fractions add time: Today(0.5) is noon of the local date, and
            // Today(-1) is yesterday at midnight.
            double daysToAdd = 0;
            if (parameters.Count == 1)
                daysToAdd = parameters.EvaluateByIndex<double>(0, evaluator);
            return DateTime.Today.AddDays(daysToAdd);
        }

        public static DateTime NowFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count > 1)
                throw new FunctionException("Parameter mismatch on function: Now([optional]secondsToAdd)");
            // Seconds are a double added to the local DateTime.Now, so Now(-90) is a minute and a
            // half ago.
            double secondsToAdd = 0;
            if (parameters.Count == 1)
                secondsToAdd = parameters.EvaluateByIndex<double>(0, evaluator);
            return DateTime.Now.AddSeconds(secondsToAdd);
        }

        public static int YearFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count > 1)
                throw new FunctionException("Parameter mismatch on function: Year([optional]yearsToAdd)");
            var yearsToAdd = 0;
            if (parameters.Count == 1)
                yearsToAdd = parameters.EvaluateByIndex<int>(0, evaluator);
            // Adds whole years to today and returns only the year number, e.g. Year(-1) is last
            // year.
            return DateTime.Today.AddYears(yearsToAdd).Year;
        }

        public static DateTime DateTimeAddFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: DateTimeAdd(date, type, value)");
            var input = parameters.EvaluateByIndex<DateTime>(0, evaluator);
            var type = parameters.EvaluateByIndex<string>(1, evaluator);
            var value = parameters.EvaluateByIndex<int>(2, evaluator);

            // The unit name picks the Add method. AddMonths clamps to the month's last day, so
            // adding 1 month to January 31 gives the end of February.
            if (StringHelper.IsSame(type, "years"))
                return input.AddYears(value);
            if (StringHelper.IsSame(type, "months"))
                return input.AddMonths(value);
            if (StringHelper.IsSame(type, "days"))
                return input.AddDays(value);
            if (StringHelper.IsSame(type, "hours"))
                return input.AddHours(value);
            if (StringHelper.IsSame(type, "minutes"))
                return input.AddMinutes(value);
            if (StringHelper.IsSame(type, "seconds"))
                return input.AddSeconds(value);

            throw new FunctionException("Function DateTimeAdd() does not support parameter type = '" + type + "'");
        }

        public static string ToStringFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: ToString(any)");
            // The conversion to string is done by EvaluateByIndex<string>, so ToString has no
            // logic of its own.
            return parameters.EvaluateByIndex<string>(0, evaluator);
        }

        public static char ToCharFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: ToChar(number)");
            // Convert.ToChar(int) maps a code to its UTF-16 character, e.g. 65 gives 'A', and
            // throws OverflowException outside 0 to 65535.
            return Convert.ToChar(parameters.EvaluateByIndex<int>(0, evaluator));
        }

        public static bool ToBooleanFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: ToBoolean(any)");
            var parameter1 = parameters.EvaluateByIndex<string>(0, evaluator);
            // bool.TryParse accepts only "true" or "false" in any case, with surrounding
            // whitespace allowed, so "1" or "yes" throws.
            if (bool.TryParse(parameter1, out var result))
                return result;
            throw new FunctionException("Function ToBoolean could not convert value '" + parameter1 + "'.");
        }

        public static double ToNumberFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: ToNumber(any)");
            var parameter1 = parameters.EvaluateByIndex<string>(0, evaluator);
            // NumberStyles.Any with a null provider parses with the current culture and allows
            // currency symbols, group separators, exponents and parentheses for negatives, e.g.
            // "(1,234.5)" becomes -1234.5 where "," groups digits.
            if (double.TryParse(parameter1, System.Globalization.NumberStyles.Any, null, out var result))
                return result;
            throw new FunctionException("Function ToNumber could not convert value '" + parameter1 + "'.");
        }

        public static DateTime ToDateTimeFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 1 || parameters.Count > 2)
                throw new FunctionException("Parameter mismatch on function: ToDateTime(any, [optional]format)");
            var value = parameters.EvaluateByIndex<string>(0, evaluator);
            if (parameters.Count == 2)
            {
                var format = parameters.EvaluateByIndex<string>(1, evaluator);
                // With a format, the text must match it exactly under the current culture; a
                // mismatch throws with both value and format in the message.
                if (DateTime.TryParseExact(value, format, null, System.Globalization.DateTimeStyles.None, out var resultF)) 
                    return resultF;
                throw new FunctionException("Function ToDateTime could not convert value '" + value + "' with format '" + format + "'.");
            }
            // Without a format, DateTime.TryParse uses the current culture's conventions.
            if (DateTime.TryParse(value, out var result)) 
                return result;
            throw new FunctionException("Function ToDateTime could not convert value '" + value + "'.");
        }

        public static bool IsBooleanFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsBoolean(any)");
            // Uses the same bool.TryParse call as ToBoolean, so IsBoolean is true exactly when
            // ToBoolean would succeed.
            return bool.TryParse(parameters.EvaluateByIndex<string>(0, evaluator), out _);
        }

        public static bool IsNumberFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsNumber(any)");
            // Same style and provider as ToNumber, so the two always agree.
            return double.TryParse(parameters.EvaluateByIndex<string>(0, evaluator), System.Globalization.NumberStyles.Any, null, out _);
        }

        public static bool IsDateTimeFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 1 || parameters.Count > 2)
                throw new FunctionException("Parameter mismatch on function: IsDateTime(any, [optional]format)");
            var value = parameters.EvaluateByIndex<string>(0, evaluator);
            if (parameters.Count == 2)
            {
                var format = parameters.EvaluateByIndex<string>(1, evaluator);
                // Same parse calls as ToDateTime with and without a format, so IsDateTime predicts
                // whether ToDateTime will succeed.
                return DateTime.TryParseExact(value, format, null, System.Globalization.DateTimeStyles.None, out _);
            }
            return DateTime.TryParse(value, out _);
        }

        public static bool IsNullFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsNull(any)");
            try
            {
                var result = true;
                // Every expression inside the single argument must evaluate to null; with no
                // expressions the result stays true.
                foreach (var item in parameters[0])
                {
                    result &= item.Evaluate(evaluator) == null;
                }
                return result;
            }
            catch (MissingExpressionObjectException)
            {
                return true;
            }
            catch (FieldAccessorNotFoundException)
            {
                return true;
            }
            catch (NullReferenceException)
            {
                return true;
            }
        }

        public static bool IsNotNullFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsNotNull(any)");
            // Negates IsNull, so an unresolvable path gives false.
            return !IsNullFunction(parameters, evaluator);
        }

        public static bool IsSetFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsSet(any)");
            try
            {
                // The && stops when IsNull returns true. IsNull has already turned resolution
                // errors into true, so the catches below see only errors raised while IsEmpty
                // evaluates the argument again.
                return !IsNullFunction(parameters, evaluator) && !IsEmptyFunction(parameters, evaluator);
            }
            catch (MissingExpressionObjectException)
            {
                return false;
            }
            catch (FieldAccessorNotFoundException)
            {
                return false;
            }
        }

        //Inverted IsSet.
        public static bool IsNotSetFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsNotSet(any)");
            try
            {
                // The || stops as soon as IsNull is true, which includes its caught resolution
                // errors, so the catch here applies only to an error raised inside IsEmpty.
                return IsNullFunction(parameters, evaluator) || IsEmptyFunction(parameters, evaluator);
            }
            catch (MissingExpressionObjectException)
            {
                return false;
            }
        }

        public static bool IsEmptyFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsEmpty(string)");
            var value = parameters.EvaluateByIndex(0, evaluator);
            // The value is evaluated once and converted to text; null, "" and whitespace-only text
            // count as empty, while 0 becomes "0" and is not empty.
            return value == null || Convert.ToString(value).Trim().Length == 0;
        }

        public static bool IsImageExtFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: IsImageExt(string)");
            var parameter1 = parameters.EvaluateByIndex<string>(0, evaluator);
            // Null or empty text is rejected before MimeTypes.IsImage is consulted.
            return !string.IsNullOrEmpty(parameter1) && MimeTypes.IsImage(parameter1);
        }

        private static bool IsEqAsNumber(string value1, string value2)
        {
            // Both strings must parse with double.TryParse under the current culture; if either
            // fails the result is false, so non-numeric strings are never numerically equal.
            return double.TryParse(value1, out var number1) && double.TryParse(value2, out var number2) &&
                   number1.Equals(number2);
        }

        public static bool IsValidFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: IsValid(format, string)");
            var format = parameters.EvaluateByIndex<string>(0, evaluator);
            var valueToParse = parameters.EvaluateByIndex<string>(1, evaluator);
            if (StringHelper.IsSame(format, ParseFormatEsrRef))
                return SwissReferenceNumber.Validate(valueToParse);
            if (StringHelper.IsSame(format, ParseFormatEsr))
                return SwissReferenceNumberPayInSlip.TryParse(valueToParse)?.ChecksumsCorrect ?? false;
            if(StringHelper.IsSame(format, ParseFormatIban))
                return Iban.TryParse(valueToParse)?.IsValid ?? false;

            return false;
        }

        public static double MathAddFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: MathAdd(number, number)");
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            // Double arithmetic, so large or fractional values lose precision rather than throw.
            return number1 + number2;
        }

        public static double MathSubFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: MathSub(number, number)");
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            return number1 - number2;
        }

        public static double MathMulFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: MathMul(number, number)");
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            return number1 * number2;
        }

        public static double MathDivFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: MathDiv(number, number)");
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            // Double division doesn't throw on zero: 1/0 gives Infinity and 0/0 gives NaN.
            return number1 / number2;
        }

        public static long MathModFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: MathMod(number, number)");
            var number1 = parameters.EvaluateByIndex<double>(0, evaluator);
            var number2 = parameters.EvaluateByIndex<double>(1, evaluator);
            // Convert.ToInt64 rounds halves to even before the remainder, so MathMod(7.5, 2)
            // becomes 8 % 2 = 0. The sign follows the dividend (-7 % 3 is -1), and a divisor
            // rounding to 0 throws DivideByZeroException.
            return Convert.ToInt64(number1) % Convert.ToInt64(number2);
        }

        public static decimal MathRoundFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: MathRound(number, places)");
            var input = parameters.EvaluateByIndex<decimal>(0, evaluator);
            var places = parameters.EvaluateByIndex<decimal>(1, evaluator);
            // Negative places throw NotSupportedException, not FunctionException.
            if(places < 0.0m)
                throw new NotSupportedException($"MathRound does not support places lower than zero.");
            // Whole-number places use Math.Round, which rounds halves to even (2.345 to 2 places
            // gives 2.34). Fractional places such as 0.05 go to RoundToFactor instead.
            if(places.IsIntegralNumber())
                return Math.Round(input, (int)places);
            return input.RoundToFactor(places);
        }

        public static string ReplaceFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: Replace(string, needle, replacement)");
            var input = parameters.EvaluateByIndex<string>(0, evaluator);
            var parameter2 = parameters.EvaluateByIndex<string>(1, evaluator);
            var parameter3 = parameters.EvaluateByIndex<string>(2, evaluator);
            // string.Replace replaces every occurrence case-sensitively; an empty needle makes it
            // throw ArgumentException.
            return input.Replace(parameter2, parameter3);
        }

        public static string LowerFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Lower(string)");
            // Parameterless ToLower and ToUpper follow the current culture's casing rules.
            return parameters.EvaluateByIndex<string>(0, evaluator).ToLower();
        }

        public static string UpperFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Upper(string)");
            return parameters.EvaluateByIndex<string>(0, evaluator).ToUpper();
        }

        public static string TitleCaseFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: TitleCase(string)");
            return parameters.EvaluateByIndex<string>(0, evaluator).ToTitleCase();
        }

        public static string CompressFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Compress(string)");
            return parameters.EvaluateByIndex<string>(0, evaluator).Compress();
        }

        public static string RemoveSpacesFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: RemSpcs(string)");
            // Removes only the plain space character; tabs, line breaks and non-breaking spaces
            // remain.
            return parameters.EvaluateByIndex<string>(0, evaluator).Replace(" ", "");
        }

        public static string TrimFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Trim(string)");
            // Trim removes all leading and trailing whitespace characters, not just spaces.
            return parameters.EvaluateByIndex<string>(0, evaluator).Trim();
        }

        public static bool ContainsFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Contains(string, needle)");
            var haystack = parameters.EvaluateByIndex<string>(0, evaluator);
            var needle = parameters.EvaluateByIndex<string>(1, evaluator);
            // Case-insensitive under the invariant culture, and the same holds for StartsWith and
            // EndsWith below.
            return haystack.Contains(needle, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool StartsWithFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: StartsWith(string, needle)");
            var haystack = parameters.EvaluateByIndex<string>(0, evaluator);
            var needle = parameters.EvaluateByIndex<string>(1, evaluator);
            // An empty needle always matches at the start.
            return haystack.StartsWith(needle, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool EndsWithFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: EndsWith(string, needle)");
            var haystack = parameters.EvaluateByIndex<string>(0, evaluator);
            var needle = parameters.EvaluateByIndex<string>(1, evaluator);
            return haystack.EndsWith(needle, StringComparison.InvariantCultureIgnoreCase);
        }

        public static string CropFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Crop(string, maxLength)");
            var input = parameters.EvaluateByIndex<string>(0, evaluator);
            var maxLength = parameters.EvaluateByIndex<int>(1, evaluator);
            return input.Crop(maxLength);
        }

        public static string PinchFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count < 1 || parameters.Count > 2)
                throw new FunctionException("Parameter mismatch on function: Pinch(string, [optional]maxLength)");
            var input = parameters.EvaluateByIndex<string>(0, evaluator);
            // Title-casing happens before Compress('-'), and cropping comes last, so the maximum
            // length limits the final text.
            input = input.ToTitleCase().Compress('-');
            if (parameters.Count == 2)
            {
                var maxLength = parameters.EvaluateByIndex<int>(1, evaluator);
                input = input.Crop(maxLength);
            }
            return input;
        }

        public static string SubstrFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: Substr(string, start, end)");
            var input = parameters.EvaluateByIndex<string>(0, evaluator);
            var start = parameters.EvaluateByIndex<int>(1, evaluator);
            // Argument 2 is used as a length, not an end index.
            var length = parameters.EvaluateByIndex<int>(2, evaluator);
            // The start is clamped to the text length and the length to what remains, so
            // "hello",3,10 gives "lo" and "hello",9,2 gives "". Negative values aren't clamped and
            // make Substring throw.
            var startSafe = Math.Min(start, input.Length);
            var lengthSafe = Math.Min(input.Length - startSafe, length);
            return input.Substring(startSafe, lengthSafe);
        }

        public static int LengthFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Length(string)");
            // Length counts UTF-16 code units.
            return parameters.EvaluateByIndex<string>(0, evaluator).Length;
        }

        public static string[] SplitFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2)
                throw new FunctionException("Parameter mismatch on function: Split(delimiter, string)");
            var delimiter = parameters.EvaluateByIndex<string>(0, evaluator);
            var input = parameters.EvaluateByIndex<string>(1, evaluator);
            // StringSplitOptions.None keeps empty entries, so Split(",", "a,,b") gives "a", "",
            // "b".
            return input.Split(new[] {delimiter}, StringSplitOptions.None);
        }

        public static string JoinFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count <= 1)
                throw new FunctionException("Parameter mismatch on function: Join(delimiter, any, ...)");
            var delimiter = parameters.EvaluateByIndex<string>(0, evaluator);
            // Arguments from index 1 on are read as strings, and null or empty ones are dropped,
            // so Join("-", "a", "", "b") gives "a-b" with no doubled delimiter.
            var content = parameters.Enumerate<string>(evaluator, 1).Where(x => !string.IsNullOrEmpty(x));
            return string.Join(delimiter, content);
        }

        public static object ConstFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 1)
                throw new FunctionException("Parameter mismatch on function: Const(name)");
            var parameter1 = parameters.EvaluateByIndex<string>(0, evaluator);
            // Names are matched with StringHelper.IsSame. An unknown name also returns null, so
            // the result alone doesn't tell it apart from "Null".
            if (StringHelper.IsSame(parameter1, "Null"))
                return null;
            if (StringHelper.IsSame(parameter1, "True"))
                return true;
            if (StringHelper.IsSame(parameter1, "False"))
                return false;
            if (StringHelper.IsSame(parameter1, "Math.Pi"))
                return Math.PI;
            if (StringHelper.IsSame(parameter1, "Math.E"))
                return Math.E;
            if (StringHelper.IsSame(parameter1, "DateTime.Min"))
                return DateTime.MinValue;
            if (StringHelper.IsSame(parameter1, "DateTime.Max"))
                return DateTime.MaxValue;
            // "Integer" means the 32-bit int range.
            if (StringHelper.IsSame(parameter1, "Integer.Min"))
                return int.MinValue;
            if (StringHelper.IsSame(parameter1, "Integer.Max"))
                return int.MaxValue;
            return null;
        }

        public static string FormatFunction(ExpressionParameter parameters, ExpressionEvaluator evaluator)
        {
            if (parameters.Count != 2 && parameters.Count != 3)
                throw new FunctionException("Parameter mismatch on function: Format(any, format, [optional]padding)");
            var value = parameters.EvaluateByIndex(0, evaluator);
            var format = parameters.EvaluateByIndex<string>(1, evaluator);
            // A composite format string is built around the value, e.g. Format(3.14159, "F2") uses
            // "{0:F2}" and gives "3.14" in the current culture.
            if (parameters.Count == 2)
                return string.Format("{0:" + format + "}", value);
            var padding = parameters.EvaluateByIndex<string>(2, evaluator);
            // The padding becomes the alignment: "8" gives "{0,8:F2}", producing "    3.14", and a
            // negative padding left-aligns.
            return string.Format("{0," + padding + ":" + format + "}", value);
        }
        // ReSharper restore UnusedMember.Global
    }

}
