using System;
using System.Text;
using System.Collections.Generic;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// Applies the processing instructions against an input string.
	/// </summary>
	public class XmlSyntaxProcessor
	{
		private readonly ExpressionEvaluator _evaluator;
		/// <summary>
		/// Holds the active If chain. An If replaces it, while ElseIf and Else evaluate against it,
		/// so they rely on a preceding If at the same level.
		/// </summary>
		private ConditionObject _condition;

		/// <summary>
		/// Initializes a new instance of the XmlSyntaxProcessor class.
		/// </summary>
		public XmlSyntaxProcessor(ExpressionEvaluator evaluator)
		{
			_evaluator = evaluator;
		}

		/// <summary>
		/// Processes the elements by starting at the root. Includes all child elements.
		/// </summary>
		public string Execute(List<ProcessingElement> elements)
		{
			StringBuilder output = new StringBuilder();
			foreach (ProcessingElement element in elements)
			{
				output.Append(ExecuteElement(element));
			}
			return output.ToString();
		}
		
		private StringBuilder ExecuteElement(ProcessingElement element)
		{
			StringBuilder output = new StringBuilder();
			
			if (element == null)
			{
				return output;
			}
			
			if (element.IsText())
			{
				output.Append(element.Content);
			}
			else if (element.IsCondition())
			{
				ISyntaxCondition syntaxCondition = null;
				ConditionObject.EvaluationResult result = ConditionObject.EvaluationResult.Error;

				syntaxCondition = element.ConvertToCondition();
				
				if (element.Kind == ProcessingElement.InstructionKind.If)
				{
					// Each If starts a new chain object. ElseIf and Else reuse the one from the
					// last If.
					_condition = new ConditionObject(_evaluator);
				}

				if (_condition != null)
				{
					result = _condition.EvaluateCondition(syntaxCondition);
				}

				if (result == ConditionObject.EvaluationResult.ProcessTrue)
				{
					// Nested Ifs inside the body replace _condition, so the outer chain is
					// restored afterwards for its following ElseIf and Else.
					ConditionObject outerCondition = _condition;

					foreach (ProcessingElement childElement in element.Children)
					{
						output.Append(ExecuteElement(childElement));
					}
					
					_condition = outerCondition;
				}
			}
			else if (element.IsLoop())
			{
				ILoopNode node = null;
				
				node = element.ConvertToLoop();
				LoopObject loopObject = new LoopObject(_evaluator);
				
				foreach (object loopElement in loopObject.GetElements(node))
				{
					// Each item becomes the current scope and is also reachable by ElementName for
					// the duration of the body, then both are removed.
					_evaluator.ScopeManager.StoreScope(loopElement);
					_evaluator.ScopeManager.Scopes[node.ElementName] = loopElement;
					
					foreach (ProcessingElement childElement in element.Children)
					{
						output.Append(ExecuteElement(childElement));
					}
					
					_evaluator.ScopeManager.RestoreScope();
					_evaluator.ScopeManager.Scopes.Remove(node.ElementName);
				}
			}
			else if (element.Kind == ProcessingElement.InstructionKind.Output)
			{
				// A single text child is treated as expressions and written out. Expressions that
				// cannot be evaluated produce nothing, and null prints as an empty string.
				if (element.Children.Count == 1 && element.Children[0].IsText())
				{
					// This needs some simplification. We don't need to evaluate the whole output anymore, we only also need to 
					// output the content element as provided. Alternatively, we could have treated the Output flag in ConvertToCondition.
					
					List<ExpressionObject> expressions = ExpressionObject.Create(element.Children[0].Content, ExpressionParsingOptions.RemoveNewLine);
					foreach (ExpressionObject expression in expressions)
					{
						if (_evaluator.CanEvaluate(expression))
						{
							object tmpText = expression.Evaluate(_evaluator);
							string text = Convert.ToString(tmpText);
							output.Append(text);
						}
					}
				}
				else
				{
					foreach (ProcessingElement childElement in element.Children)
					{
						output.Append(ExecuteElement(childElement));
					}
				}
			}
			else
			{
				// The None kind is handled as text, so this is reached only by kinds added later
				// that are not handled here.
				throw new NotImplementedException(string.Format("Processing instruction element {0} is not supported.", element.Kind));
			}

			return output;
		}
	}
}
