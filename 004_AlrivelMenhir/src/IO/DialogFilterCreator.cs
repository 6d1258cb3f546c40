/*
 * Builds a file-dialog filter string from chained Add calls, one "Text (patterns)|patterns" pair
 * per entry. Each extension gets a "*." prefix, whether or not it was given with a leading dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Alrivel.Menhir.IO
{
	public class DialogFilterCreator
	{
		public DialogFilterCreator Add(string text, params string[] extensions)
		{
			_filters.Add(new KeyValuePair<string, string[]>(text, extensions));
			return this;
		}
		public string Create()
		{
			StringBuilder result = new StringBuilder();
			foreach (KeyValuePair<string, string[]> item in _filters)
			{
				// Entries with a null or empty extension list are skipped. For example,
				// Add("Images", "png", ".jpg") yields "Images (*.png;*.jpg)|*.png;*.jpg".
				if (item.Value != null && item.Value.Count() > 0)
				{
					string filter = string.Join(";", item.Value.Select(x => "*." + x.TrimStart('.')).ToArray());
					result.Append(item.Key + " (" + filter + ")|" + filter + "|");
				}
			}
			// Each pair ends with '|', so the final separator is trimmed off.
			return result.ToString().TrimEnd('|');
		}
		private List<KeyValuePair<string, string[]>> _filters = new List<KeyValuePair<string, string[]>>();
	}
}
