namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// A condition node of an If/ElseIf/Else chain.
	/// </summary>
	public interface ISyntaxCondition
	{
		string Condition { get; set; }
		SyntaxConditionType Type { get; set; }
	}
}
