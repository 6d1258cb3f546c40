/*
 * Splits a single tag such as <ForEach ElementName="item" Elements="list"> into a Name and a
 * dictionary of attributes. Parse resets both values, rejects text that does not start with '<'
 * and end with '>', strips the tag characters, and takes the name up to the first space. It then
 * walks the rest character by character. Example: the tag above yields Name ForEach and attributes
 * ElementName=item and Elements=list.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public class ProcessingInstructionParser
	{
		public string Name { get; set; } = string.Empty;
		public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();

		public string GetNamespace()
		{
			int indexOfSeperator = Name.IndexOf(':');
			// The separator test is greater than zero, so a name that begins with a colon reports
			// an empty namespace.
			if (indexOfSeperator > 0)
			{
				return Name.Substring(0, indexOfSeperator);
			}
			return string.Empty;
		}
		
		public bool Parse(string value)
		{
			Name = string.Empty;
			Attributes.Clear();
			value = value.Trim();
			
			if (!IsValid(value))
			{
				return false;
			}

			// trim start/end tags
			value = value.Trim('<', '>', '/').Trim();

			int index = ParseName(value);
			value = value.Substring(index).Trim();

			if (!string.IsNullOrEmpty(value))
			{
				StringBuilder item = new StringBuilder();

				bool inString = false;
				string key = string.Empty;
				string content = string.Empty;

				foreach (char c in value)
				{
					// Quotes are dropped from the value and only switch quoting, so spaces and '='
					// inside quotes stay part of the value.
					if (c == ProcessingElement.AttributeValueTag) // toggle string
					{
						inString = !inString;
						continue;
					}

					if (!inString)
					{
						if (c == ProcessingElement.AttributeSplitTag)
						{
							key = item.ToString().Trim();
							item.Clear();
							continue;
						}
						else if (c == ' ')
						{
							content = item.ToString();
							item.Clear();
							// A token with no preceding '=' is discarded. A repeated key keeps its
							// last value.
							if (string.IsNullOrEmpty(key))
							{
								continue;
							}

							Attributes[key] = content;

							key = string.Empty;
							content = string.Empty;
							continue;
						}
					}

					item.Append(c);
				}

				// Add any content in cache
				content = item.ToString();
				// The last pair has no trailing space, so it is stored here.
				if (!string.IsNullOrEmpty(key))
				{
					Attributes[key] = content;
				}
			}

			return true;
		}
		
		private bool IsValid(string value)
		{
			return !string.IsNullOrEmpty(value) && value[0] == ProcessingElement.StartTag && value[value.Length - 1] == ProcessingElement.EndTag;
		}
		
		private int ParseName(string value)
		{
			int index = value.IndexOf(' ');
			if (index < 0)
			{
				Name = value;
				return value.Length;
			}

			Name = value.Substring(0, index);
			return index + 1;
		}
	}
}
