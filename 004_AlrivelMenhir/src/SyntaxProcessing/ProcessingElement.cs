/*
 * Represents one node of a parsed template, either plain text (Kind None) or a processing
 * instruction tag with its name, attributes and child nodes. CanParse decides whether a tag text
 * is a known instruction. Parse fills Name and Attributes through ProcessingInstructionParser and
 * sets Kind. ConvertToCondition and ConvertToLoop then turn the attributes into condition and loop
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.SyntaxProcessing
{

	[DebuggerDisplay("Content = {Content}")]
	public class ProcessingElement
	{
		#region Enums (1) 

		/// <summary>
		/// Indicates kind of processing instruction.
		/// </summary>
		public enum InstructionKind
		{
			None,
			ForEach,
			If,
			ElseIf,
			Else,
			Output
		}
		/// <summary>
		/// These characters are shared with ProcessingInstructionParser, so changing one changes
		/// how both parsers split tags.
		/// </summary>
		internal const char StartTag = '<';
		internal const char EndTag = '>';
		internal const char ClosingTag = '/';
		internal const char AttributeSplitTag = '=';
		internal const char AttributeValueTag = '"';

		#endregion Enums 
		
		#region Properties (3) 

		public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
		public List<ProcessingElement> Children { get; set; } = new List<ProcessingElement>();
		public string Name { get; set; }
		public string Content { get; set; }
		public InstructionKind Kind { get; set; }

		#endregion Properties 

		#region Methods (10) 

		public bool IsText()
		{
			return Kind == InstructionKind.None;
		}
		
		public bool IsCondition()
		{
			return Kind == InstructionKind.If || Kind == InstructionKind.ElseIf || Kind == InstructionKind.Else;
		}
		
		public bool IsLoop()
		{
			return Kind == InstructionKind.ForEach;
		}
		
		public void Parse(string value, string namespacePrefix)
		{
			Content = value;
			ProcessingInstructionParser parser = new ProcessingInstructionParser();
			parser.Parse(value);
			Name = parser.Name;
			// If the parsed name starts with no instruction kind, TryParseInstruction returns null
			// and Value throws InvalidOperationException. An invalid tag leaves Name empty and
			// fails here the same way.
			Kind = TryParseInstruction(Name, namespacePrefix).Value;
			Attributes = parser.Attributes;
		}
		
		public static bool CanParse(string value, string namespacePrefix)
		{
			// TrimStart(null) removes leading whitespace only.
			return TryParseInstruction(value.TrimStart(null), namespacePrefix).HasValue;
		}
		
		private static InstructionKind? TryParseInstruction(string value, string namespacePrefix)
		{
			// The following check could be done only once if it'd be separated into a single method.
			
			string prefix = null;
			if (!string.IsNullOrEmpty(namespacePrefix))
			{
				prefix = namespacePrefix + ":";
			}
				
			// Enum order matters because the first kind whose text is a prefix wins. ElseIf is
			// tested before Else, so "<ElseIf" is not taken for Else. The match is a
			// case-insensitive prefix test, so "<Iffy" also matches If. With prefix "x", the texts
			// tried are "x:If", "<x:If" and "</x:If".
			foreach (InstructionKind kind in Enum.GetValues(typeof(InstructionKind)))
			{
				// The value may be: [<][/][ns:][instruction instruction_content][/][>]
				
				if (value.StartsWith(string.Format("{0}{1}", prefix, kind), StringComparison.InvariantCultureIgnoreCase))
				{
					return kind;
				}
				else if (value.StartsWith(string.Format("{0}{1}{2}", StartTag, prefix, kind), StringComparison.InvariantCultureIgnoreCase))
				{
					return kind;
				}
				else if (value.StartsWith(string.Format("{0}{1}{2}{3}", StartTag, ClosingTag, prefix, kind), StringComparison.InvariantCultureIgnoreCase))
				{
					return kind;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Name, without its namespace prefix, must match a SyntaxConditionType value. A missing Condition attribute gives null,
		/// which is what Else needs.
		/// </summary>
		public ISyntaxCondition ConvertToCondition()
		{
			// When Name has no colon, IndexOf gives -1 and Substring(0) keeps the whole name.
			return new DefaultSyntaxCondition()
			{
				Type = EnumHelper.ToEnum<SyntaxConditionType>(Name.Substring(Name.IndexOf(':') + 1)),
				Condition = Attributes.ContainsKey("Condition") ? Attributes["Condition"] : null
			};
		}
		
		public ILoopNode ConvertToLoop()
		{
			// Both attributes are read through the indexer, so a missing ElementName or Elements
			// throws KeyNotFoundException.
			return new DefaultLoopNode()
			{
				ElementName = Attributes["ElementName"],
				Elements = Attributes["Elements"]
			};
		}

		#endregion Methods 
	}
}
