/*
 * Exception raised when a field path cannot be resolved on an object.
 */
using System;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public class FieldAccessorNotFoundException : ApplicationException
	{
		public FieldAccessorNotFoundException(string message) : base(message)
		{
		}
	}
}
