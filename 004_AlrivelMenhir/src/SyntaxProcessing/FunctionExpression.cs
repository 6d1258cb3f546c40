/*
 * Models a function call written as $name(arg, ...) inside an expression. GetNext finds the first
 * complete call in a larger string, and Parse splits it into a name and a list of arguments.
 * ParseParameters hands each argument's text to ExpressionObject.Create, so nested argument text
 * goes through that shared factory. Nothing about the name is resolved at parse time. Evaluate
 * maps the name to a FunctionType on every call and dispatches built-in names to the Functions
 * class, falling back to a function registered on the evaluator. TearDown flattens the resulting
 * tree into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Alrivel.Menhir.SyntaxProcessing
{
    /// <summary>
    /// A parsed function call holding the name text as written and its argument list; the name is
    /// not checked until evaluation.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Name = {Name}")]
    public class FunctionExpression : ExpressionObject
    {
        /// <summary>
        /// These tag characters are shared by ContainsTags, GetNext, Parse and ParseParameters, so
        /// changing one changes how all of them read text. The single quote that shields commas and
        /// brackets in ParseParameters is written there as a literal.
        /// </summary>
        public const char StartTag = '$';
        public const char StartParamTag = '(';
        public const char EndParamTag = ')';
        public const char ParamDelimiter = ',';

        /// <summary>
        /// Trimmed text between '$' and the first '(' as Parse found it; it may match no built-in
        /// function, in which case Evaluate looks it up on the evaluator.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Argument list built by ParseParameters, one entry per top-level comma-separated piece;
        /// Evaluate passes it unchanged to whichever function handles the name.
        /// </summary>
        public ExpressionParameter Parameters { get; private set; }

        /// <summary>
        /// Stores both values as given, with no checks; Parse is the method in this class that
        /// builds instances from text.
        /// </summary>
        public FunctionExpression(string name, ExpressionParameter parameters)
        {
            Name = name;
            Parameters = parameters;
        }

        /// <summary>
        /// Maps Name to a FunctionType case-insensitively, so "eq", "Eq" and "EQ" all give Eq.
        /// </summary>
        public FunctionType GetFunctionType()
        {
            FunctionType functionType = FunctionType.Undefined;

            // When parsing fails, TryParse sets the out value to the enum default, which is
            // Undefined because it is the first member, so the earlier assignment is overwritten
            // either way. Enum.TryParse also accepts numeric text, so a name made only of digits
            // maps to the member with that underlying value.
            Enum.TryParse(Name, true, out functionType);

            return functionType;
        }

        /// <summary>
        /// Presence test only: it checks that '$', '(' and ')' each occur somewhere, not their
        /// order or balance, so ")x($" returns true. Null gives false rather than throwing.
        /// </summary>
        public static bool ContainsTags(string value)
        {
            if (value == null)
                return false;

            return value.Contains(StartTag) && value.Contains(StartParamTag) && value.Contains(EndParamTag);
        }

        /// <summary>
        /// Returns the first complete function call in value, from the first '$' through the ')'
        /// that brings the bracket depth back to zero. For "x $a($b(1)) y" the '$' at index 2
        /// starts the call, depth rises to 2 and falls back to 0 at index 10, so the result is
        /// "$a($b(1))". Throws when no '$' appears or the call never closes.
        /// </summary>
        public static string GetNext(string value)
        {
            // functionStart is the scan position, functionEndTag an exclusive end index, and
            // parameterStartTag the running count of '(' minus ')'.
            int functionStart = 0;
            int functionStartTag = -1;
            int functionEndTag = -1;
            int parameterStartTag = 0;

            if (value == null)
                throw new ArgumentException("Parameter value for FunctionExpression.GetNext() must not be null", nameof(value));

            while (functionStart != value.Length)
            {
                char current = value[functionStart];

                if (functionStartTag == -1 && current == StartTag)
                    functionStartTag = functionStart;

                // Brackets are counted from the start of the string, including any before the '$'.
                // This scan does not track single quotes, so brackets inside quoted text also
                // change the depth.
                if (current == StartParamTag)
                    parameterStartTag++;

                if (current == EndParamTag)
                    parameterStartTag--;

                // The end is recorded only once a '$' has been seen and the depth is back to zero;
                // adding one makes the index exclusive for the Substring below.
                if (functionStartTag != -1 && current == EndParamTag && parameterStartTag == 0)
                    functionEndTag = functionStart + 1;

                functionStart++;

                // Returns as soon as both ends are known, so only the first call is taken and any
                // later text is left to the caller.
                if (functionStartTag != -1 && functionEndTag != -1)
                    return value.Substring(functionStartTag, functionEndTag - functionStartTag);
            }

            // Reaching here means the loop ended without a complete call; the checks below report
            // the first cause they match, a missing '$' before an unclosed call.
            if(functionStartTag == -1)
                throw new Exception($"Found no function in value '{value}'");

            if (functionEndTag == -1)
                throw new Exception($"Detected unfinished function in value '{value}'");

            if (parameterStartTag != 0)
                throw new Exception($"Detected too many function-brackets in value '{value}'");

            throw new Exception($"Undefined error in function parsing for value '{value}'");
        }

        /// <summary>
        /// Splits a call into name and arguments using the first '$', the first '(' and the last
        /// ')'. Using the last ')' keeps nested calls inside the argument text, and any text after
        /// it is dropped. For example, "$Eq($Lower(a), 'b')" gives the name "Eq" and the argument
        /// text "$Lower(a), 'b'".
        /// </summary>
        public static FunctionExpression Parse(string value)
        {
            if (value == null)
                throw new ArgumentException("Parameter value must not be null.", nameof(value));

            int functionStart = value.IndexOf(StartTag);
            int parameterStart = value.IndexOf(StartParamTag);
            int parameterEnd = value.LastIndexOf(EndParamTag);

            if (functionStart == -1)
                throw new Exception("No function start tag found");

            if (parameterStart == -1)
                throw new Exception("No paramter start tag found");

            if (parameterEnd == -1)
                throw new Exception("No paramter end tag found");

            // The three tags must appear in the order '$', '(', ')'. For "($f(x))" the first '('
            // comes before the '$', so this throws.
            if (!(functionStart < parameterStart && parameterStart < parameterEnd))
                throw new Exception("Invalid value");

            // Each index is moved past its tag so that neither '$' nor '(' ends up in the name or
            // the argument text. The name is trimmed, so "$ Lower (x)" gives "Lower".
            functionStart++;
            string functionName = value.Substring(functionStart, parameterStart - functionStart).Trim();

            // For "$Now()" the argument text has length zero, and ParseParameters then returns an
            // empty list.
            parameterStart++;
            ExpressionParameter functionParameters = ParseParameters(value.Substring(parameterStart, parameterEnd - parameterStart));

            return new FunctionExpression(functionName, functionParameters);
        }

        /// <summary>
        /// Splits argument text on commas that are outside any bracket pair and outside single
        /// quotes, and parses each trimmed piece with ExpressionObject.Create. For "a, $f(b, c),
        /// 'x,y'" the comma inside $f(...) is at depth 1 and the one in 'x,y' is quoted, so three
        /// arguments result.
        /// </summary>
        private static ExpressionParameter ParseParameters(string value)
        {
            ExpressionParameter parameters = new ExpressionParameter();
            StringBuilder parameter = new StringBuilder();
            // functionStartTag holds the bracket depth here, counted only outside quotes. inQuote
            // flips on every single quote, and the quote characters stay in the argument text.
            int functionStartTag = 0;
            bool inQuote = false;

            foreach (char current in value)
            {
                if (current == StartParamTag && !inQuote)
                {
                    functionStartTag++;
                    parameter.Append(current);
                }
                else if (current == EndParamTag && !inQuote)
                {
                    functionStartTag--;
                    parameter.Append(current);
                }
                else if (current == ParamDelimiter && functionStartTag == 0 && !inQuote)
                {
                    // The piece is added even when it is empty, so "a,,b" passes an empty string
                    // to Create for the middle argument.
                    parameters.Add(ExpressionObject.Create(parameter.ToString().Trim(), ExpressionParsingOptions.RemoveNewLine));
                    parameter = new StringBuilder();
                }
                else if (current == '\'')
                {
                    inQuote = !inQuote;
                    parameter.Append(current);
                }
                else
                {
                    parameter.Append(current);
                }
            }

            // Unbalanced brackets outside quotes reject the whole argument list.
            if (functionStartTag != 0)
                throw new Exception("Invalid Parameter Format");

            string lastValue = parameter.ToString().Trim();

            // A blank final piece is skipped, so empty parentheses give no arguments and a
            // trailing comma, as in "a,", gives one.
            if (lastValue.Length > 0)
                parameters.Add(ExpressionObject.Create(lastValue, ExpressionParsingOptions.RemoveNewLine));

            return parameters;
        }

        /// <summary>
        /// Resolves the function type from Name on every call and dispatches to the matching
        /// Functions method, passing the raw argument list and the evaluator, which may be null. A
        /// type with no branch here falls through to the end.
        /// </summary>
        public override object Evaluate(ExpressionEvaluator evaluator)
        {
            FunctionType functionType = GetFunctionType();

            if (functionType == FunctionType.And)
                return Functions.AndFunction(Parameters, evaluator);

            if (functionType == FunctionType.Or)
                return Functions.OrFunction(Parameters, evaluator);

            if (functionType == FunctionType.Not)
                return Functions.NotFunction(Parameters, evaluator);

            if (functionType == FunctionType.Eq)
                return Functions.EqFunction(Parameters, evaluator);

            if (functionType == FunctionType.EqAny)
                return Functions.EqAnyFunction(Parameters, evaluator);

            if (functionType == FunctionType.Neq)
                return Functions.NeqFunction(Parameters, evaluator);

            if (functionType == FunctionType.NeqAny)
                return Functions.NeqAnyFunction(Parameters, evaluator);

            if (functionType == FunctionType.Lt)
                return Functions.LtFunction(Parameters, evaluator);

            if (functionType == FunctionType.Lte)
                return Functions.LteFunction(Parameters, evaluator);

            if (functionType == FunctionType.Gt)
                return Functions.GtFunction(Parameters, evaluator);

            if (functionType == FunctionType.Gte)
                return Functions.GteFunction(Parameters, evaluator);

            if (functionType == FunctionType.Const)
                return Functions.ConstFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsNull)
                return Functions.IsNullFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsNotNull)
                return Functions.IsNotNullFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsSet)
                return Functions.IsSetFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsNotSet)
                return Functions.IsNotSetFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsEmpty)
                return Functions.IsEmptyFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsDateTime)
                return Functions.IsDateTimeFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsBoolean)
                return Functions.IsBooleanFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsNumber)
                return Functions.IsNumberFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsValid)
                return Functions.IsValidFunction(Parameters, evaluator);

            if (functionType == FunctionType.Lower)
                return Functions.LowerFunction(Parameters, evaluator);

            if (functionType == FunctionType.Upper)
                return Functions.UpperFunction(Parameters, evaluator);

            if (functionType == FunctionType.TitleCase)
                return Functions.TitleCaseFunction(Parameters, evaluator);

            if (functionType == FunctionType.Length)
                return Functions.LengthFunction(Parameters, evaluator);

            if (functionType == FunctionType.Trim)
                return Functions.TrimFunction(Parameters, evaluator);

            if (functionType == FunctionType.Contains)
                return Functions.ContainsFunction(Parameters, evaluator);

            if (functionType == FunctionType.StartsWith)
                return Functions.StartsWithFunction(Parameters, evaluator);

            if (functionType == FunctionType.EndsWith)
                return Functions.EndsWithFunction(Parameters, evaluator);

            if (functionType == FunctionType.Substr)
                return Functions.SubstrFunction(Parameters, evaluator);

            if (functionType == FunctionType.Split)
                return Functions.SplitFunction(Parameters, evaluator);

            if (functionType == FunctionType.Join)
                return Functions.JoinFunction(Parameters, evaluator);

            if (functionType == FunctionType.Replace)
                return Functions.ReplaceFunction(Parameters, evaluator);

            if (functionType == FunctionType.Compress)
                return Functions.CompressFunction(Parameters, evaluator);

            if (functionType == FunctionType.Crop)
                return Functions.CropFunction(Parameters, evaluator);

            if (functionType == FunctionType.RemSpcs)
                return Functions.RemoveSpacesFunction(Parameters, evaluator);

            if (functionType == FunctionType.Pinch)
                return Functions.PinchFunction(Parameters, evaluator);

            if (functionType == FunctionType.IsImageExt)
                return Functions.IsImageExtFunction(Parameters, evaluator);

            if (functionType == FunctionType.Today)
                return Functions.TodayFunction(Parameters, evaluator);

            if (functionType == FunctionType.Now)
                return Functions.NowFunction(Parameters, evaluator);

            if (functionType == FunctionType.Year)
                return Functions.YearFunction(Parameters, evaluator);

            if (functionType == FunctionType.DateTimeAdd)
                return Functions.DateTimeAddFunction(Parameters, evaluator);

            if (functionType == FunctionType.MathAdd)
                return Functions.MathAddFunction(Parameters, evaluator);

            if (functionType == FunctionType.MathSub)
                return Functions.MathSubFunction(Parameters, evaluator);

            if (functionType == FunctionType.MathMul)
                return Functions.MathMulFunction(Parameters, evaluator);

            if (functionType == FunctionType.MathDiv)
                return Functions.MathDivFunction(Parameters, evaluator);

            if (functionType == FunctionType.MathMod)
                return Functions.MathModFunction(Parameters, evaluator);

            if (functionType == FunctionType.MathRound)
                return Functions.MathRoundFunction(Parameters, evaluator);

            if (functionType == FunctionType.Any)
                return Functions.AnyFunction(Parameters, evaluator);

            if (functionType == FunctionType.Count)
                return Functions.CountFunction(Parameters, evaluator);

            if (functionType == FunctionType.Element)
                return Functions.ElementFunction(Parameters, evaluator);

            if (functionType == FunctionType.Skip)
                return Functions.SkipFunction(Parameters, evaluator);

            if (functionType == FunctionType.Take)
                return Functions.TakeFunction(Parameters, evaluator);

            if (functionType == FunctionType.ForEach)
                return Functions.ForEachFunction(Parameters, evaluator);

            if (functionType == FunctionType.Where)
                return Functions.WhereFunction(Parameters, evaluator);

            if (functionType == FunctionType.HasEqItem)
                return Functions.HasEqItemFunction(Parameters, evaluator);

            if (functionType == FunctionType.ToBoolean)
                return Functions.ToBooleanFunction(Parameters, evaluator);

            if (functionType == FunctionType.ToNumber)
                return Functions.ToNumberFunction(Parameters, evaluator);

            if (functionType == FunctionType.ToDateTime)
                return Functions.ToDateTimeFunction(Parameters, evaluator);

            if (functionType == FunctionType.ToString)
                return Functions.ToStringFunction(Parameters, evaluator);

            if (functionType == FunctionType.ToChar)
                return Functions.ToCharFunction(Parameters, evaluator);

            if (functionType == FunctionType.Guid)
                return Functions.GuidFunction(Parameters, evaluator);

            if (functionType == FunctionType.RandomNumber)
                return Functions.RandomNumberFunction(Parameters, evaluator);

            if (functionType == FunctionType.Hash)
                return Functions.HashFunction(Parameters, evaluator);

            if (functionType == FunctionType.Format)
                return Functions.FormatFunction(Parameters, evaluator);

            if (functionType == FunctionType.CanParse)
                return Functions.CanParseFunction(Parameters, evaluator);

            if (functionType == FunctionType.Parse)
                return Functions.ParseFunction(Parameters, evaluator);

            if (functionType == FunctionType.IfElse)
                return Functions.IfElseFunction(Parameters, evaluator);

            if (functionType == FunctionType.IfMatch)
                return Functions.IfMatchFunction(Parameters, evaluator);

            if (functionType == FunctionType.IfProp)
                return Functions.IfPropFunction(Parameters, evaluator);

            if (functionType == FunctionType.RegEx)
                return Functions.RegexFunction(Parameters, evaluator);

            if (functionType == FunctionType.PatternEx)
                return Functions.PatternexFunction(Parameters, evaluator);

            if (functionType == FunctionType.DetectNumber)
                return Functions.DetectNumberFunction(Parameters, evaluator);

            if (functionType == FunctionType.DetectDate)
                return Functions.DetectDateFunction(Parameters, evaluator);

            if (functionType == FunctionType.DetectEmail)
                return Functions.DetectEmailFunction(Parameters, evaluator);

            if (functionType == FunctionType.DetectCompanyId)
                return Functions.DetectCompanyIdFunction(Parameters, evaluator);

            if (functionType == FunctionType.DetectIban)
                return Functions.DetectIbanFunction(Parameters, evaluator);

            if (functionType == FunctionType.DetectAccount)
                return Functions.DetectAccountFunction(Parameters, evaluator);

            if (functionType == FunctionType.DetectAmount)
                return Functions.DetectAmountFunction(Parameters, evaluator);

            // Functions registered on the evaluator are tried only when the name matches no
            // FunctionType member. A custom function therefore cannot replace a built-in whose
            // name matches case-insensitively.
            if (functionType == FunctionType.Undefined && evaluator != null && evaluator.HasFunction(Name))
                return evaluator.CallFunction(Name, Parameters);

            // Unknown names throw only when an evaluator exists and asks for it; otherwise,
            // including when the evaluator is null, the result is null.
            if(evaluator != null && evaluator.ThrowOnMissingFunction)
                throw new FunctionException("Function name '" + Name + "' is unknown or not handled.");

            return null;
        }

        /// <summary>
        /// Flattens the expression tree in pre-order: this call first, then, for each entry in
        /// Parameters and each object in it, whatever that object's TearDown returns. For $And(x,
        /// y) the list starts with the And call, followed by everything beneath x and then
        /// everything beneath y.
        /// </summary>
        public override List<ExpressionObject> TearDown()
        {
            List<ExpressionObject> result = new List<ExpressionObject> {this};

            foreach (List<ExpressionObject> parameter in Parameters)
            foreach (ExpressionObject parameterValue in parameter)
                result.AddRange(parameterValue.TearDown());

            return result;
        }

        #region FunctionType enum
        /// <summary>
        /// Names are matched case-insensitively against Name. Undefined must stay first so that it
        /// keeps the value 0 a failed parse returns, and reordering members changes which numeric
        /// names map to which member. A new member also needs a branch in Evaluate; otherwise its
        /// name is neither dispatched nor passed to the evaluator's custom functions.
        /// </summary>
        public enum FunctionType
        {
            Undefined,
            Const,
            Not,
            And,
            Or,
            Eq,
            EqAny,
            Neq,
            NeqAny,
            Lt,
            Gt,
            Lte,
            Gte,
            IsSet,
            IsNotSet,
            IsNull,
            IsNotNull,
            IsEmpty,
            IsDateTime,
            IsNumber,
            IsBoolean,
            IsValid,
            Lower,
            Upper,
            TitleCase,
            Length,
            Trim,
            StartsWith,
            EndsWith,
            Contains,
            Substr,
            Split,
            Join,
            Replace,
            RemSpcs,
            Compress,
            Crop,
            Pinch,
            IsImageExt,
            Today,
            Now,
            Year,
            DateTimeAdd,
            MathMul,
            MathDiv,
            MathSub,
            MathAdd,
            MathMod,
            MathRound,
            Any,
            Count,
            Skip,
            Take,
            Element,
            ForEach,
            Where,
            HasEqItem,
            ToDateTime,
            ToNumber,
            ToBoolean,
            ToString,
            ToChar,
            Guid,
            RandomNumber,
            Hash,
            Format,
            CanParse,
            Parse,
            IfElse,
            IfMatch,
            IfProp,
            RegEx,
            PatternEx,
            DetectNumber,
            DetectDate,
            DetectEmail,
            DetectCompanyId,
            DetectIban,
            DetectAccount,
            DetectAmount,
        }
        #endregion
    }
}
