namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// The kind of a condition node; member names equal the tag names.
	/// </summary>
	public enum SyntaxConditionType
	{
		If,
		ElseIf,
		Else
	}
}
