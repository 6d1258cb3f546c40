using System;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// Options for ExpressionObject.Create and CreateAndEvaluate.
	/// </summary>
	[Flags]
	public enum ExpressionParsingOptions
	{
		None = 0,
		RemoveNewLine = 1,
		AllOrNothing = 2,
		IgnoreTextIndicators = 4
	}
}
