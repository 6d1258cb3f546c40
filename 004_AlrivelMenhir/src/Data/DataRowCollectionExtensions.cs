/*
 * Sorts table rows by the value in one named column, for either a raw DataRowCollection or a typed
 * row sequence. A null source yields null, and an empty column name yields no rows.
 */
namespace Alrivel.Menhir.Data
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;

	public static class DataRowCollectionExtensions
	{
		public static IEnumerable<DataRow> OrderBy(this DataRowCollection rows, string column)
		{
			if (rows == null)
			{
				return null;
			}
			if (string.IsNullOrEmpty(column))
			{
				return Enumerable.Empty<DataRow>();
			}
			// OfType turns the non-generic collection into DataRow items so LINQ can sort them.
			// The sort runs only when the result is enumerated.
			return rows.OfType<DataRow>().OrderBy(r => r[column]);
		}

		public static IEnumerable<DataRow> OrderBy(this IEnumerable<DataRow> rows, string column)
		{
			if (rows == null)
			{
				return null;
			}
			if (string.IsNullOrEmpty(column))
			{
				return Enumerable.Empty<DataRow>();
			}
			return rows.OfType<DataRow>().OrderBy(r => r[column]);
		}
	}
}
