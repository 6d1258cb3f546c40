using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// Represents an expression that is a pure text value.
	/// </summary>
	[DebuggerDisplay("Value = {Value}")]
	public class TextExpression : ExpressionObject
	{

		/// <summary>
		/// A quoted literal such as 'abc' is stored as abc. Only a single outer pair of quotes is
		/// removed, and only when both ends have one.
		/// </summary>
		public const char Indicator = '\'';
		
		/// <summary>
		/// Initializes a new instance of the TextExpression class.
		/// </summary>
		public TextExpression(string value)
		{
			// A value of length 1 that is just ' is not a pair of quotes, so it is kept as it
			// is.
			if (value != null && value.Length > 1)
			{
				if (value[0] == '\'' && value[value.Length - 1] == '\'')
				{
					value = value.Substring(1, value.Length - 2);
				}
			}
			Value = value;
		}

		/// <summary>
		/// Gets the Value.
		/// </summary>
		public string Value
		{
			get;
			private set;
		}
		
		public override object Evaluate(ExpressionEvaluator evaluator)
		{
			return Value; 
		}

		/// <summary>
		/// A text expression is atomic, so it tears down into itself.
		/// </summary>
		public override List<ExpressionObject> TearDown()
		{
			return new List<ExpressionObject>() { this };
		}
	}
}
