using System.Collections.Generic;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// Supplies custom functions that ExpressionEvaluator.Inject registers.
	/// </summary>
	public interface IExpressionInjectable
	{
		List<FunctionDefinition> Functions { get; }
	}
}
