using System;
using System.Text;
using System.Collections.Generic;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.SyntaxProcessing
{
	/// <summary>
	/// Parses a text with processing instruction tags into a tree of processing elements.
	/// </summary>
	public class XmlSyntaxParser
	{
		/// <summary>
		/// Null means tags carry no namespace prefix when they are checked and parsed.
		/// </summary>
		private const string DefaultNamespaceName = null;

		/// <summary>
		/// Gets the Elements.
		/// </summary>
		public List<ProcessingElement> Elements { get; set; } = new List<ProcessingElement>();

		/// <summary>
		/// Parses the text into processing elements.
		/// </summary>
		public void Parse(string value)
		{
			#region Initialize
			
			Elements.Clear();
			
			StringBuilder contentBuilder = new StringBuilder();
			StringBuilder tagBuilder = new StringBuilder();
			
			bool tagStarted = false;
			bool isClosingTag = false;
			bool inString = false;
			
			ProcessingElement root = new ProcessingElement()
			{
				Content = "Root"
			};
			
			// The stack holds the open instruction elements, with the root at the bottom. Each
			// opening tag is pushed and a closing tag pops it back.
			Stack<ProcessingElement> stack = new Stack<ProcessingElement>();
			stack.Push(root);
			
			#endregion Initialize
			
			#region Parse nodes, text and attributes
			
			ProcessingElement currentElement = root;
			
			foreach (char ch in value)
			{
				// Parsing stops early once nesting has emptied the stack or lost the current
				// element. The check after the loop then reports the null current element.
				if (stack.Count == 0 || currentElement == null)
				{
					break;
				}
				
				// A '<' always starts tag mode, even inside a tag or a quoted value, and the
				// characters already gathered stay in tagBuilder.
				if (ch == ProcessingElement.StartTag)
				{
					// start node
					tagBuilder.Append(ch);
					tagStarted = true;
				}
				else if (tagStarted)
				{
					// inside node

					tagBuilder.Append(ch);

					if (ch == ProcessingElement.AttributeValueTag) // toggle string
					{
						inString = !inString;
					}
					else if (!inString)
					{
						// A '>' inside a quoted attribute value does not end the tag.
						if (ch == ProcessingElement.EndTag)
						{
							// end node

							if (!ProcessingElement.CanParse(tagBuilder.ToString(), DefaultNamespaceName)) // parse node
							{
								// We're not sure if end of node was reached. If CanParse fails, we need to go back into node reading mode.
								
								contentBuilder.Append(tagBuilder); // Appending content instead of storing it in a processing element, because we don't know yet how it should be handled.
								tagBuilder.Clear();
								inString = false;
								isClosingTag = false;
								tagStarted = false;
							}
							else
							{
								// Text gathered before this tag is flushed as a child of the
								// current element, so the output keeps the original order.
								if (contentBuilder.Length > 0)
								{
									ProcessingElement text = new ProcessingElement()
									{
										Content = contentBuilder.ToString()
									};
									currentElement.Children.Add(text);
									
									contentBuilder.Clear();
								}

								currentElement = new ProcessingElement();
								currentElement.Parse(tagBuilder.ToString(), DefaultNamespaceName);
								
								if (isClosingTag)
								{
									// Any '/' outside quotes marks the tag as closing, so
									// self-closing tags also pop the top of the stack here.
									ProcessingElement completedElement = stack.Pop();
									
									bool isSelfClosed = currentElement.Content.EndsWith("/>");
									// A simple check that should be improved here and somewhere else, because it doesn't differentiate between commands in the <% and %> order.
									bool isEmbeddedClosingTag = currentElement.Content.StartsWith("</"); // This probably fails with an element that has attributes


									// A self-closed tag has no body. The element that was popped
									// is pushed back, and the tag becomes its child.
									if (isSelfClosed)
									{
										completedElement.Children.Add(currentElement);
										stack.Push(completedElement);
										currentElement = completedElement;
									}
									else if (isEmbeddedClosingTag)
									{
										// The finished element is attached to its parent only now,
										// when its end tag is reached. Until then its children
										// build up on the stack.
										ProcessingElement parent = stack.Count > 0 ? stack.Peek() : null;
										if (parent != null)
										{
											parent.Children.Add(completedElement);
										}
										currentElement = parent;
									}
									else
									{
										// It's probably the ending tag. Handled by code outside this block.
										// Alternatively, the root type of tag may also have no children. That hasn't been tested yet.
									}
								}
								else
								{
									// currentElement is the newly opened element, so the children
									// that follow are added to it.
									stack.Push(currentElement);
								}
								
								tagBuilder.Clear();
								inString = false;
								isClosingTag = false;
								tagStarted = false;
							}
						}
						else if (ch == ProcessingElement.ClosingTag)
						{
							isClosingTag = true;
						}
					}
				}
				else
				{
					// outside of node
					contentBuilder.Append(ch);
				}
			}
			
			#endregion Parse nodes, text and attributes
			
			#region Validation

			// A null current element means more closing tags than opening ones.
			if (currentElement == null)
			{
				throw new Exception("Syntax processor has no current element at the end. Something wrong with the nesting of instruction tags.");
			}
			contentBuilder.Append(tagBuilder);
			
			if (contentBuilder.Length > 0)
			{
				ProcessingElement element = new ProcessingElement()
				{
					Content = contentBuilder.ToString()
				};
				currentElement.Children.Add(element);
			}
			
			#endregion Validation
			
			// Only the children of the current element are returned. If tags are left unclosed,
			// this is the innermost open element and not the root.
			Elements.AddRange(currentElement.Children);
		}
	}
}
