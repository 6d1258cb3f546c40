using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Alrivel.Grasshopper
{
	public class KeyValuePairReader : StreamReader
	{
		public KeyValuePairReader(Stream stream, string separator, bool trim) : base(stream)
		{
			IgnoreUnknown = true;
			this._separator = separator;
			this._trim = trim;
		}
		
		protected bool _trim;
		protected string _separator = "=";
		
		public KeyValuePair<string, string> Current { get; set; }
		public string CurrentLine { get; private set; }
		
		public bool IgnoreUnknown { get; set; }
		
		/// <summary>
		/// Consulted for every line when IgnoreUnknown is true, else only for lines without the
		/// separator. Empty lines and lines without the separator are skipped.
		/// </summary>
		protected virtual bool IgnoreLine(string line)
		{
			return line == string.Empty || !line.Contains(_separator);
		}
		
		public virtual bool ReadPair()
		{
			CurrentLine = ReadLine();
			while (CurrentLine != null)
			{
				// Reset for each line, so after a false return Current is a default pair with a
				// null key.
				Current = new KeyValuePair<string, string>();
				
				bool ignored = IgnoreUnknown ? IgnoreLine(CurrentLine) : false;
				if (!ignored)
				{
					// Splits at the first separator: "a=b=c" gives key "a" and value "b=c".
					int index = CurrentLine.IndexOf(_separator);
					
					if (index != -1)
					{
						string key = CurrentLine.Substring(0, index);
						string value = CurrentLine.Substring(index + _separator.Length, CurrentLine.Length - index - _separator.Length);
						
						if (_trim)
						{
							key = key.Trim();
							value = value.Trim();
						}
						Current = new KeyValuePair<string, string>(key, value);
						return true;
					}
					else if (!IgnoreLine(CurrentLine))
					{
						// A line kept without a separator, such as a comment, leaves Current a
						// default pair.
						return true;
					}
				}
				CurrentLine = ReadLine();
			}
			return false;
		}
	}
}
