namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// A ForEach node: the scope name bound to each item and the expression that yields the items.
	/// </summary>
	public interface ILoopNode
	{
		string ElementName { get; set; }
		string Elements { get; set; }
	}
}
