/*
 * Reads a named member from an object by reflection, trying in turn a property, a named item of an
 * enumerable, a string indexer, an integer indexer and then a position within the enumerable. The
 * entry-expression overload walks multi-field paths one step at a time, feeding each result into
 * the next lookup, and turns a failed lookup into an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public static class ExpressionHelper
	{
		public static object GetObjectPropertyOrIndexerValue(EntryExpression expression, object @object)
		{
			if (@object == null)
			{
				throw new NullReferenceException($"Object {expression.Id} is null.");
			}
			else if (string.IsNullOrEmpty(expression.Field))
			{
				return @object;
			}

			bool success = false;
			object value = null;
			// Each step resolves on the previous step's value. On failure, @object is left at the
			// object where the step failed, and its type is the one named in the exception.
			if (expression.IsMultiField)
			{
				var fields = expression.GetMultiFields();
				foreach (var s in fields)
				{
					success = GetObjectPropertyOrIndexerValue(@object, s, out value);
					if (!success)
						break;
					@object = value;
				}
			}
			else
			{
				success = GetObjectPropertyOrIndexerValue(@object, expression.Field, out value);
			}
			if (success)
			{
				return value;
			}
			else
			{
				throw new FieldAccessorNotFoundException($"Field {expression.Field} of object {expression.Id} with type {@object.GetType().Name} not found.");
			}
		}

		public static bool GetObjectPropertyOrIndexerValue(object @object, string name, out object value)
		{
			value = null;
			Type type = @object.GetType();
			// Primitives and strings have no members to look up, so no name ever resolves on them.
			if (type.IsPrimitive || type == typeof(string))
			{
				return false; // is primitive
			}

			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.GetProperty;
			var property = type.GetProperty(name, flags);
			if (property != null)
			{
				value = property.GetValue(@object, null);
				return true;
			}

			var enumerable = @object as IEnumerable;
			if (enumerable != null)
			{
				foreach (var item in enumerable)
				{
					// The indexer name is trimmed and stripped of spaces, and the comparison
					// ignores case, so an item named 'Total Sales' matches 'totalsales'.
					if (item is INamedPropertyIndexer xpi && !string.IsNullOrEmpty(xpi.IndexerName)
						&& string.Equals(xpi.IndexerName.Trim().Replace(" ", string.Empty), name, StringComparison.InvariantCultureIgnoreCase))
					{
						value = item;
						return true;
					}
				}
			}

			property = type.GetIndexerProperties(typeof(string));
			if (property != null)
			{
				value = property.GetValue(@object, new[] { name });
				return true;
			}

			// Example: on a List with no matching property or string indexer, name '2' reads
			// list[2] through the integer indexer. Without such an indexer, the enumerable is
			// walked to its third item.
			if (int.TryParse(name, out int i))
			{
				if (i >= 0)
				{
					property = type.GetIndexerProperties(typeof(int));
					if (property != null)
					{
						value = property.GetValue(@object, new object[] { i });
						return true;
					}

					if (enumerable != null)
					{
						int index = 0;
						foreach (var item in enumerable)
						{
							if (index == i)
							{
								value = item;
								return true;
							}
							index++;
						}
					}
				}
			}

			return false;
		}
	}
}
