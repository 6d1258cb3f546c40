using System;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// The exception that gets thrown if the expression object that indicates the type of expression is missing. Use it to force the first expression object to be the relevant indicator for a type of expression that you implement.
	/// </summary>
	public class MissingExpressionObjectException : ApplicationException
	{

		/// <summary>
		/// Initializes a new instance of the MissingExpressionObjectException class.
		/// </summary>
		public MissingExpressionObjectException(string message)
			: base(message)
		{
		}
	}
	
}
