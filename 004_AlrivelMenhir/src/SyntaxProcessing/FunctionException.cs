/*
 * Application exception that carries only a message.
 */
using System;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public class FunctionException : ApplicationException
	{
		public FunctionException(string message) : base(message)
		{
		}
	}
}
