/*
 * Writes key-value pairs one per line, with the separator padded by spaces.
 */
using System.Collections.Generic;
using System.IO;

namespace Alrivel.Grasshopper
{
	public class KeyValuePairWriter : StreamWriter
	{		
		public KeyValuePairWriter(Stream stream, string separator, bool trim) : base(stream)
		{
			this._separator = separator;
			this._trim = trim;
		}
		
		protected bool _trim;
		protected string _separator = "=";
		
		public void WritePair(KeyValuePair<string, string> pair)
		{
			WritePair<string, string>(pair);
		}
		
		public void WritePair<TKey, TValue>(KeyValuePair<TKey, TValue> pair)
		{
			// With "=", the pair (Name, Foo) is written as "Name = Foo", which a trimming reader
			// reads back as Name and Foo.
			WriteLine(string.Format("{0} {1} {2}", pair.Key, _separator, pair.Value));
		}
	}
}
