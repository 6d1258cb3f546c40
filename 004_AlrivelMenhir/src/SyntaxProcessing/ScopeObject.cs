/*
 * Pairs an object with the ExpressionAccessType it was reached by; both values are set only in the
 * constructor.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public enum ExpressionAccessType
	{
		Member, 
		IndexerMemberName,
		IntegerIndex,
		StringIndex,
		Scope,
		Global
	}
	
	[DebuggerDisplay("{Type}: {Object}")]
	public class ScopeObject
	{
		public ScopeObject(ExpressionAccessType type, object @object)
		{
			Type = type;
			Object = @object;
		}

		public ExpressionAccessType Type { get; private set; }
		public object Object { get; private set; }
	}
}
