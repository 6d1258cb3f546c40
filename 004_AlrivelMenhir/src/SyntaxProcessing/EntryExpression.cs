using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// A reference to a scope or global object, written {Id.Field.Field:format}. Id "_" is the
	/// current scope, a leading '@' marks a global ({@Id}). Parameters follow the first ':' and
	/// are separated by '|'; a single parameter is the format of an IFormattable value.
	/// </summary>
	[DebuggerDisplay("Entry = {Id}.{Field}")]
	public class EntryExpression : ExpressionObject
	{
		public const char StartTag = '{';
		public const char EndTag = '}';
		public const char GlobalTag = '@';
		public const char FieldDelimiter = '.';
		public const char ParameterTag = ':';
		public const char ParameterDelimiter = '|';

		public EntryExpression(string id, string field, ExpressionAccessType type, List<string> parameters)
		{
			Id = id;
			Field = field;
			Type = type;
			Parameters = parameters ?? new List<string>();
		}

		public string Id { get; private set; }
		public string Field { get; private set; }
		public ExpressionAccessType Type { get; private set; }
		public List<string> Parameters { get; private set; }

		public bool IsMultiField
		{
			get { return !string.IsNullOrEmpty(Field) && Field.IndexOf(FieldDelimiter) >= 0; }
		}

		public IEnumerable<string> GetMultiFields()
		{
			return Field.Split(FieldDelimiter).Select(x => x.Trim());
		}

		/// <summary>
		/// Returns the text from the first '{' up to its matching '}', or null when there is none.
		/// </summary>
		public static string GetNext(string value)
		{
			int start = value == null ? -1 : value.IndexOf(StartTag);
			if (start < 0)
				return null;

			int depth = 0;
			for (int i = start; i < value.Length; i++)
			{
				if (value[i] == StartTag)
					depth++;
				else if (value[i] == EndTag && --depth == 0)
					return value.Substring(start, i - start + 1);
			}
			return null;
		}

		public static EntryExpression Parse(string value)
		{
			string content = value.Trim().TrimStart(StartTag);
			if (content.EndsWith(EndTag.ToString()))
				content = content.Substring(0, content.Length - 1);

			var parameters = new List<string>();
			int parameterStart = content.IndexOf(ParameterTag);
			if (parameterStart >= 0)
			{
				parameters.AddRange(content.Substring(parameterStart + 1).Split(ParameterDelimiter));
				content = content.Substring(0, parameterStart);
			}

			content = content.Trim();
			var type = ExpressionAccessType.Scope;
			if (content.Length > 0 && content[0] == GlobalTag)
			{
				type = ExpressionAccessType.Global;
				content = content.Substring(1).Trim();
			}

			string field = null;
			int fieldStart = content.IndexOf(FieldDelimiter);
			if (fieldStart >= 0)
			{
				field = content.Substring(fieldStart + 1).Trim();
				content = content.Substring(0, fieldStart).Trim();
			}

			return new EntryExpression(content, field, type, parameters);
		}

		public override object Evaluate(ExpressionEvaluator evaluator)
		{
			return evaluator.Evaluate(this);
		}

		public override List<ExpressionObject> TearDown()
		{
			return new List<ExpressionObject>() { this };
		}
	}
}
