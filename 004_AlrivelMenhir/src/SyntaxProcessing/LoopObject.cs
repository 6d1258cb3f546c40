/*
 * Turns a loop node's Elements attribute into a sequence of items. It parses the attribute as an
 * expression and evaluates it with the shared ExpressionEvaluator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alrivel.Menhir.SyntaxProcessing
{

	public class LoopObject
	{
		
		public ExpressionEvaluator Evaluator { get; private set; }
		
		public LoopObject(ExpressionEvaluator evaluator)
		{
			Evaluator = evaluator;
		}
		
		private object EvaluateElements(string value)
		{
			try
			{
				List<ExpressionObject> elementExpressions = ExpressionObject.Create(value, ExpressionParsingOptions.RemoveNewLine);
				// Only the first parsed expression is used. An empty parse result throws here, and
				// the catch below rethrows that error with the attribute text.
				ExpressionObject elementExpression = elementExpressions[0];

				if (Evaluator.CanEvaluate(elementExpression))
				{
					return elementExpression.Evaluate(Evaluator);
				}
				
				return null;
			}
			catch (Exception ex)
			{
				throw new Exception("Evaluation of the elements '" + value + "' resulted in an exception '" + ex.Message + "'", ex);
			}
		}
		
		public IEnumerable<object> GetElements(ILoopNode node)
		{
			// A null result or a result that is not IEnumerable yields no items. A string result
			// is IEnumerable, so it yields its characters one by one.
			IEnumerable elements = EvaluateElements(node.Elements) as IEnumerable;
			if (elements != null)
			{
				IEnumerator enumerator = elements.GetEnumerator();
				while (enumerator.MoveNext())
				{
					yield return enumerator.Current;
				}
			}
		}
	}
}
