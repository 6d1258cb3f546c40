/*
 * Keeps the objects that entry expressions can refer to: a current Scope object reached by the
 * name '_', named scopes, and globals, all with case-insensitive names. Scope-type expressions
 * look only at Scope and the named scopes; global-type ones look only at Globals. StoreScope and
 * RestoreScope swap the current Scope around a nested evaluation.
 */
using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public class ExpressionScopeManager
	{
		public const string CurrentScopeName = "_";
		public const string ElementScopeName = "_e";

		public object Scope { get; set; }
		private object _lastScope;

		public Dictionary<string, object> Globals { get; set; } = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
		public Dictionary<string, object> Scopes { get; set; } = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);

		/// <summary>
		/// Only one previous scope is kept, so a second StoreScope before RestoreScope overwrites
		/// the first saved one. A null argument still records the current scope but leaves it in
		/// place.
		/// </summary>
		public void StoreScope(object newScope = null)
		{
			_lastScope = Scope;
			if (newScope != null)
				Scope = newScope;
		}

		public void RestoreScope()
		{
			Scope = _lastScope;
		}

		public bool IsInAnyScope(EntryExpression expression)
		{
			if (expression.Type == ExpressionAccessType.Global)
				return Globals.ContainsKey(expression.Id);
			else
				return expression.Type == ExpressionAccessType.Scope && (Scopes.ContainsKey(expression.Id) || (Scope != null && expression.Id == CurrentScopeName));
		}

		public ScopeObject TryGetScope(EntryExpression expression)
		{
			if (expression != null && expression.Type == ExpressionAccessType.Scope)
			{
				if (Scope == null && Scopes.Count == 0)
					return null;

				// A named scope is checked before '_', so a named scope called '_' hides the
				// current Scope.
				if (Scopes.ContainsKey(expression.Id))
				{
					if (string.IsNullOrEmpty(expression.Field))
						return new ScopeObject(ExpressionAccessType.Scope, Scopes[expression.Id]);
					else
						return new ScopeObject(ExpressionAccessType.Scope, ExpressionHelper.GetObjectPropertyOrIndexerValue(expression, Scopes[expression.Id]));
				}
				else if (Scope != null && expression.Id == CurrentScopeName)
				{
					return new ScopeObject(ExpressionAccessType.Scope, ExpressionHelper.GetObjectPropertyOrIndexerValue(expression, Scope));
				}
			}

			return null;
		}

		public ScopeObject TryGetGlobal(EntryExpression expression)
		{
			if (expression != null && expression.Type == ExpressionAccessType.Global)
			{
				if (Globals.ContainsKey(expression.Id))
				{
					var val = Globals[expression.Id];
					// Globals always go through field access, which throws when the stored value
					// is null.
					return new ScopeObject(ExpressionAccessType.Global, ExpressionHelper.GetObjectPropertyOrIndexerValue(expression, val));
				}
			}

			return null;
		}
	}
}
