/*
 * Pairs a function name with the delegate that computes its result from unevaluated arguments and
 * the calling evaluator.
 */
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public class FunctionDefinition
	{
		public delegate object ExpFunc(ExpressionParameter param, ExpressionEvaluator evaluator);

		public FunctionDefinition(string name, ExpFunc function)
		{
			this.Name = name;
			this.Function = function;
		}

		/// <summary>
		/// 函数名
		/// </summary>
		public string Name { get; private set; }

		public ExpFunc Function { get; private set; }
	}
}
