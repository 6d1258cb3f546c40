/*
 * Resolves entry expressions against an ExpressionScopeManager and holds the function table that
 * function expressions call into. Evaluate tries the scope lookup and then the global lookup,
 * applies an optional format to the found object, and either throws or logs when nothing matches.
 * Functions arrive through Inject and are found by name. The evaluator hands itself to each
 * function it calls, so the function can evaluate its own parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrivel.Menhir.Utils;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Base;
using System.CodeDom.Compiler;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public class ExpressionEvaluator
	{
		public ExpressionScopeManager ScopeManager { get; } = new ExpressionScopeManager();
		public List<FunctionDefinition> Functions { get; } = new List<FunctionDefinition>();

		/// <summary>
		/// 指标无法获取到值时是否抛出异常
		/// </summary>
		public bool ThrowOnEvaluationFailure { get; set; } = true;

		/// <summary>
		/// 函数不存在时是否抛出异常
		/// </summary>
		public bool ThrowOnMissingFunction { get; set; } = true;

		/// <summary>
		/// True only if every entry expression inside the tree resolves to a known scope or global;
		/// a tree with no entry expressions counts as evaluable.
		/// </summary>
		public virtual bool CanEvaluate(ExpressionObject expression)
		{
			if (expression == null)
				return false;

			var entryExpressions = expression.TearDown<EntryExpression>();
			foreach (EntryExpression v in entryExpressions)
			{
				if (!ScopeManager.IsInAnyScope(v))
					return false;
			}

			return true;
		}

		public virtual object Evaluate(ExpressionObject expression)
		{
			object result = null;
			// Only entry expressions are resolved here; any other kind of expression returns null.
			if (expression is EntryExpression v)
			{
				// Each lookup answers only for its own access type, so at most one of the two can
				// match. Exceptions thrown during field access propagate whatever
				// ThrowOnEvaluationFailure is set to.
				var t = TryGetScope(v);
				if (t == null)
					t = TryGetGlobal(v);
				if (t != null)
				{
					result = t.Object;
					result = FormatResult(result, v);
				}
				else
				{
					if (ThrowOnEvaluationFailure)
						throw new MissingExpressionObjectException($"Object name '{v.Id}' not found in scope or globals.");
					else
						TraceLog.Debug("ExpressionEvaluator | Object name '{0}' not found in scope or globals.", v.Id);
				}
			}

			return result;
		}

		public void Inject(params IExpressionInjectable[] injectables)
		{
			if (injectables == null || injectables.Length == 0)
				return;

			foreach (var i in injectables)
			{
				if (i != null && i.Functions.Count > 0)
					Functions.AddRange(i.Functions);
			}
		}

		public virtual bool HasFunction(string name)
		{
			return this.Functions.Any(f => f.Name.IsSame(name));
		}

		public virtual FunctionDefinition GetFunction(string name)
		{
			// Returns the first match, so after duplicate injections the earliest definition wins;
			// returns null when nothing matches.
			return this.Functions.FirstOrDefault(f => f.Name.IsSame(name));
		}

		public virtual object CallFunction(string name, ExpressionParameter parameters)
		{
			var exprFunc = GetFunction(name);
			return exprFunc.Function(parameters, this);
		}

		protected virtual ScopeObject TryGetScope(EntryExpression expression)
		{
			return ScopeManager.TryGetScope(expression);
		}

		protected virtual ScopeObject TryGetGlobal(EntryExpression expression)
		{
			return ScopeManager.TryGetGlobal(expression);
		}

		protected object FormatResult(object result, EntryExpression expression)
		{
			// With exactly one parameter, that parameter is the format string: a DateTime with
			// parameter 'yyyy' becomes a year string. Otherwise the object passes through
			// unchanged.
			if (expression != null && result is IFormattable formattable)
			{
				if (expression.Parameters.Count == 1)
					return formattable.ToString(expression.Parameters[0], null);
			}
			return result;
		}
	}
}
