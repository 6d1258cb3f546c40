/*
 * Holds a function's arguments, each argument being a list of expression pieces. A one-piece
 * argument evaluates to that piece's own value, while several pieces are evaluated and joined into
 * a string. Enumerate flattens list-valued arguments into their items, and its generic form keeps
 * only values that convert to the requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.SyntaxProcessing
{
	public class ExpressionParameter : IEnumerable<List<ExpressionObject>>
	{
		private readonly List<List<ExpressionObject>> _parameters = new List<List<ExpressionObject>>();

		public int Count
		{
			get { return _parameters.Count; }
		}

		public List<ExpressionObject> this[int i]
		{
			get
			{
				return _parameters[i];
			}
		}

		public IEnumerator<List<ExpressionObject>> GetEnumerator()
		{
			return _parameters.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _parameters.GetEnumerator();
		}

		public void Add(List<ExpressionObject> value)
		{
			_parameters.Add(value);
		}

		public IEnumerable<object> Evaluate(ExpressionEvaluator evaluator)
		{
			foreach (var p in _parameters)
			{
				yield return Evaluate(p, evaluator);
			}
		}

		public T EvaluateByIndex<T>(int index, ExpressionEvaluator evaluator) where T : IConvertible
		{
			return EvaluateByIndex(index, evaluator).TryChangeType<T>();
		}

		public object EvaluateByIndex(int index, ExpressionEvaluator evaluator)
		{
			return Evaluate(_parameters[index], evaluator);
		}

		private object Evaluate(List<ExpressionObject> exprList, ExpressionEvaluator evaluator)
		{
			if (exprList.Count == 1)
				return exprList[0].Evaluate(evaluator);
			else
			{
				string res = string.Empty;
				foreach (var expr in exprList)
				{
					res += Convert.ToString(expr.Evaluate(evaluator));
				}
				return res;
			}
		}

		/// <summary>
		/// 遍历所有参数，只取可转换成指定类型的参数值
		/// </summary>
		public IEnumerable<T> Enumerate<T>(ExpressionEvaluator evaluator, int startIndex = 0, int? endIndex = null) where T : IConvertible
		{
			foreach (var val in Enumerate(evaluator, startIndex, endIndex))
			{
				var result = val.TryChangeType<T>();
				// Values whose conversion comes back null are skipped.
				if (result != null)
					yield return result;
			}
		}

		/// <summary>
		/// 遍历所有参数（对于列表结果类型，则取出列表元素逐个遍历）
		/// </summary>
		public IEnumerable<object> Enumerate(ExpressionEvaluator evaluator, int startIndex = 0, int? endIndex = null)
		{
			// endIndex is inclusive, so it is raised by one to serve as the loop bound; with null
			// the loop runs to the last argument. Example: startIndex 1 and endIndex 2 evaluate
			// arguments 1 and 2.
			if (endIndex == null)
				endIndex = _parameters.Count;
			else
				endIndex++;

			for (var i = startIndex; i < endIndex; i++)
			{
				var val = Evaluate(_parameters[i], evaluator);
				// Strings are checked first because they are also IEnumerable and would otherwise
				// be split into characters.
				if (val is string)
				{
					yield return val;
				}
				else if (val is System.Collections.IEnumerable it)
				{
					foreach (var item in it.Cast<object>())
					{
						yield return item;
					}
				}
				else
				{
					yield return val;
				}
			}
		}
	}
}
