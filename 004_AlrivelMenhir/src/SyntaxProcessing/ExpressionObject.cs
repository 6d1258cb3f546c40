/*
 * Base type for the parsed pieces of a template string, plus the parser that splits such a string
 * into them. Create scans character by character, turning '$' into function expressions, '{' into
 * entry expressions and everything else into text, while single quotes switch that detection off.
 * CreateAndEvaluate runs Create and evaluates each piece with the given evaluator. It keeps a lone
 * value's own type and joins several values into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public abstract class ExpressionObject
	{
		public abstract object Evaluate(ExpressionEvaluator evaluator);
		public abstract List<ExpressionObject> TearDown();
		public List<T> TearDown<T>() where T : ExpressionObject
		{
			var result = new List<T>();
			foreach (var v in this.TearDown())
			{
				// The match is on the exact runtime type, so subclasses of T are left out.
				if (v.GetType().Equals(typeof(T)))
					result.Add((T)v);
			}
			return result;
		}

		/// <summary>
		/// 统一解析/转化，返回与content直接拼接的结果（注意TextExpression中content的处理问题）
		/// </summary>
		public static object CreateAndEvaluate(ExpressionEvaluator evaluator, string content, ExpressionParsingOptions options = ExpressionParsingOptions.None)
		{
			if (content == null)
				return null;

			var exprs = Create(content, options);
			var vals = new List<object>();
			foreach (var s in exprs)
			{
				var v = s.Evaluate(evaluator);
				// With AllOrNothing, a single null piece makes the whole result null.
				if (v == null && options.HasFlag(ExpressionParsingOptions.AllOrNothing))
					return null;

				vals.Add(v);
			}

			// Example: '{x}' with x = 5 returns the integer 5, while 'a{x}b' returns the string
			// 'a5b'. Empty content yields no pieces and returns an empty string.
			if (vals.Count == 1)
			{
				return vals[0];
			}
			else    // 将多个提取值（或其他文本）连接到一起
			{
				string result = string.Empty;
				foreach (var v in vals)
				{
					result += Convert.ToString(v);
				}
				return result;
			}
		}

		public static List<ExpressionObject> Create(string value, ExpressionParsingOptions options = ExpressionParsingOptions.None)
		{
			if (value == null)
				return new List<ExpressionObject>();

			if (options.HasFlag(ExpressionParsingOptions.RemoveNewLine))
				value = value.Replace(Environment.NewLine, string.Empty);

			var exprs = new List<ExpressionObject>();
			var buffer = new StringBuilder();
			bool inTag = false;
			bool ignoreTextTag = options.HasFlag(ExpressionParsingOptions.IgnoreTextIndicators);

			for (int i = 0; i < value.Length; i++)
			{
				var c = value[i];
				if (c == '$' && !inTag) // function expression
				{
					if (buffer.Length > 0)
					{
						exprs.Add(new TextExpression(buffer.ToString()));
						buffer = new StringBuilder();
					}

					string next = FunctionExpression.GetNext(value.Substring(i));
					if (next == null)
						throw new Exception(string.Format("Error near expression '{0}'. Can not parse next expression.", value));

					exprs.Add(FunctionExpression.Parse(next));
					// next holds the whole expression text starting at the current character; the
					// loop's own increment covers its last character.
					i += next.Length - 1;
				}
				else if (c == '{' && !inTag) // entry expression
				{
					if (buffer.Length > 0)
					{
						exprs.Add(new TextExpression(buffer.ToString()));
						buffer = new StringBuilder();
					}

					string next = EntryExpression.GetNext(value.Substring(i));
					if (next == null)
						throw new Exception(string.Format("Error near expression '{0}'. Can not parse next expression.", value));

					exprs.Add(EntryExpression.Parse(next));
					i += next.Length - 1;
				}
				else if (c == '\'')
				{
					// Quote characters stay in the text but toggle inTag, so '$' and '{' inside
					// quotes are kept as literal text unless IgnoreTextIndicators is set.
					if (!ignoreTextTag)
						inTag = !inTag;
					buffer.Append(c);
				}
				else
				{
					buffer.Append(c);
				}
			}

			if (buffer.Length > 0)
			{
				exprs.Add(new TextExpression(buffer.ToString()));
			}

			return exprs;
		}
	}
}
