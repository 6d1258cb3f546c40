using System;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// The default implementation of a SyntaxCondition.
	/// </summary>
	public class DefaultSyntaxCondition : ISyntaxCondition
	{
		/// <summary>
		/// Gets or sets the Condition.
		/// </summary>
		public string Condition { get; set; }

		/// <summary>
		/// Gets or sets the Type.
		/// </summary>
		public SyntaxConditionType Type { get; set; }
	}
}
