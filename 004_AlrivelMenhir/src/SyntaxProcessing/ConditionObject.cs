using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// Evaluates the conditions of one If/ElseIf/Else chain: only the first true branch runs, and
	/// Else runs when no branch before it did.
	/// </summary>
	public class ConditionObject
	{
		public enum EvaluationResult
		{
			Error,
			ProcessTrue,
			ProcessFalse
		}

		private readonly ExpressionEvaluator _evaluator;
		private bool _branchTaken;

		public ConditionObject(ExpressionEvaluator evaluator)
		{
			_evaluator = evaluator;
		}

		/// <summary>
		/// A condition that is empty or does not give a boolean results in Error, and the chain
		/// goes on as if it were false.
		/// </summary>
		public EvaluationResult EvaluateCondition(ISyntaxCondition condition)
		{
			if (condition == null)
				return EvaluationResult.Error;
			if (_branchTaken)
				return EvaluationResult.ProcessFalse;

			if (condition.Type == SyntaxConditionType.Else)
			{
				_branchTaken = true;
				return EvaluationResult.ProcessTrue;
			}

			if (string.IsNullOrWhiteSpace(condition.Condition))
				return EvaluationResult.Error;

			var value = ExpressionObject.CreateAndEvaluate(_evaluator, condition.Condition, ExpressionParsingOptions.RemoveNewLine);
			if (!(ConvertHelper.TryChangeType(value, typeof(bool)) is bool check))
				return EvaluationResult.Error;

			_branchTaken = check;
			return check ? EvaluationResult.ProcessTrue : EvaluationResult.ProcessFalse;
		}
	}
}
