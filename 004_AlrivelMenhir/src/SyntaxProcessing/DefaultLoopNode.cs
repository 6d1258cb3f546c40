namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// The default implementation of ILoopNode.
	/// </summary>
	public class DefaultLoopNode : ILoopNode
	{
		
		/// <summary>
		/// Holds the attribute values copied from a ForEach tag: the scope key bound to each item,
		/// and the expression text that yields the items.
		/// </summary>
		private string _elementName;
		private string _elements;
		
		/// <summary>
		/// Gets or sets the ElementName.
		/// </summary>
		public string ElementName
		{
			get { return _elementName; }
			set { _elementName = value; }
		}
		
		/// <summary>
		/// Gets or sets the Elements.
		/// </summary>
		public string Elements
		{
			get { return _elements; }
			set { _elements = value; }
		}
	}
	
}
